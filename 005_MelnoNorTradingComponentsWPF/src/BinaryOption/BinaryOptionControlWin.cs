/*
 * WinForms wrapper that presents the WPF BinaryOptionControl inside an ElementHost and exposes its
 * view-model's cell list to WinForms callers. The designer code creates a host that fills the
 * control. The constructor then attaches the WPF view and sets its DataContext to ViewModel, so
 * cells added through AddCell appear in the bound view.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using MelnoNor.Trading.Commands;
using MelnoNor.Trading.ComponentModel;
using MelnoNor.Trading.Components.Common;
namespace MelnoNor.Trading.Components.WPF.BinaryOption
{
    public class BinaryOptionControlWin : ValidationUserControl
    {
        private ElementHost elementHost1;

        /// <summary>
        /// Reports this control as the simple binary-options component.
        /// </summary>
        public override TradingComponent ComponentType
        {
            get
            {
                return TradingComponent.BinaryOptionsSimple;
            }
        }

        public readonly BinaryOptionControlViewModel ViewModel = new BinaryOptionControlViewModel();
        private readonly BinaryOptionControl view = new BinaryOptionControl();
        private System.ComponentModel.IContainer components = null;

        public BinaryOptionControlWin()
        {
            InitializeComponent();
            // Must run after InitializeComponent, which is what creates elementHost1.
            InitializeChildControls();
        }
        private void InitializeChildControls()
        {
            elementHost1.Child = view;
            view.DataContext = ViewModel;
        }
        public void AddCell(BinaryOptionCellViewModel cell)
        {
            ViewModel.BinaryOptionCells.Add(cell);
        }
        /// <summary>
        /// Returns the live collection rather than a copy, so callers also see cells added later.
        /// </summary>
        public IEnumerable<BinaryOptionCellViewModel> GetBinaryOptionCells()
        {
            return ViewModel.BinaryOptionCells;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            this.SuspendLayout();
            // 
            // menuBar
            // 
            this.menuBar.OptionsBar.MultiLine = true;
            this.menuBar.OptionsBar.UseWholeRow = true;
            // 
            // elementHost1
            // 
            this.elementHost1.AutoSize = true;
            this.elementHost1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementHost1.Location = new System.Drawing.Point(0, 0);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.TabIndex = 4;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = null;
            // 
            // BinaryOptionControlWin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.elementHost1);
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Name = "BinaryOptionControlWin";
            this.Controls.SetChildIndex(this.barDockControlTop, 0);
            this.Controls.SetChildIndex(this.barDockControlBottom, 0);
            this.Controls.SetChildIndex(this.barDockControlRight, 0);
            this.Controls.SetChildIndex(this.barDockControlLeft, 0);
            this.Controls.SetChildIndex(this.elementHost1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
