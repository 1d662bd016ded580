/*
 * Hosts the WPF ticker inside a Windows Forms trading component through an ElementHost, and passes
 * symbol calls straight to it. InitializeComponent creates and places the host before
 * InitializeChildControls builds the ticker and puts it in the host, so the two must run in that
 * order. GetSerializationData captures the current symbols and the font size in a
 * TickerSerializationInfo.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

using MelnoNor.Trading.ComponentModel;
using MelnoNor.Trading.Serialization;
using MelnoNor.Trading.Data;
using MelnoNor.Trading.Components.Common;

namespace MelnoNor.Trading.Components.WPF.PriceTicker
{
    public class TickerControlWin : TradingUserControl
    {
        TickerControl tickerControl;
        ElementHost host;

        public TickerControlWin()
        {
            InitializeComponent();
            // Needs host, which InitializeComponent creates.
            InitializeChildControls();
        }

        public TickerControl TickerControl
        {
            get{return tickerControl;}
            set{tickerControl=value;}
        }

        public TickerSerializationInfo TickerSerializedInfo
        {
            get
            {
                return serializedInfo as TickerSerializationInfo;
            }
        }

        protected override bool MenuBarVisible
        {
            get
            {
                // The ticker component shows no menu bar.
                return false;
            }
        }

        private void InitializeChildControls()
        {
            tickerControl = new TickerControl();

            // Sets the ticker's DataContext to its binding context so that the XAML bindings see
            // the symbols.
            tickerControl.SetDealingRateItemSource();
                        
            host.Dock = System.Windows.Forms.DockStyle.Fill;

            host.Child = tickerControl;
        }

        public TickerSymbol AddTickerSymbol(ISymbol symbol)
        {            
            return tickerControl.AddTickerSymbol(symbol);
        }

        public void AddTickerSymbol(TickerSymbol tickerSymbol)
        {
            tickerControl.AddTickerSymbol(tickerSymbol);
        }

        public void RemoveTickerSymbol(ISymbol symbol)
        {
            tickerControl.RemoveTickerSymbol(symbol);
        }

        public ISymbol[] GetCurrentSymbols()
        {
            return tickerControl.GetCurrentSymbols();
        }

        public override TradingComponent ComponentType
        {
            get
            {
                return TradingComponent.Ticker;
            }
        }

        public List<TickerSymbol> GetCurrentTickerSymbols()
        {
            return tickerControl.GetCurrentTickerSymbols();
        }

        public void UpdateTickerSymbolSession(ISymbol symbol)
        {
            tickerControl.UpdateTickerSymbolSession(symbol);
        }

        protected override ComponentSerializationInfo CreateSerializationInfo()
        {
            return new TickerSerializationInfo();
        }

        public override ComponentSerializationInfo GetSerializationData()
        {
            // Builds a new info object on every call, with one TickerSymbolSerializationInfo for
            // each symbol on the ticker, in the order the ticker returns them.
            TickerSerializationInfo tsInfo = CreateSerializationInfo() as TickerSerializationInfo;

            List<TickerSymbolSerializationInfo> tickerSymbolInfoList = new List<TickerSymbolSerializationInfo>();

            TickerSymbolSerializationInfo symbolInfo;

            var tickerSymbolsInfo=tickerControl.GetCurrentTickerSymbols();

            foreach (TickerSymbol tickerSymbol in tickerSymbolsInfo)
            {
                symbolInfo = new TickerSymbolSerializationInfo(tickerSymbol);

                tickerSymbolInfoList.Add(symbolInfo);
            }

            tsInfo.TickerSymbolsInfo = tickerSymbolInfoList.ToArray();

            // The current font size is stored alongside the symbols.
            tsInfo.SymbolFontSize = tickerControl.GetControlFontSize();

            return tsInfo;
        }


        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Failures during clean-up go to HandleError, and the finally block still disposes
                // components and the base control.
                if (binder != null)
                {
                    binder.Dispose();
                }
                tickerControl.ClearSymbols();
            }
            catch (Exception ex)
            {
                HandleError(ex.Message, ex, null);
            }
            finally
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Creates the host and adds it at child index 0, the front of the z-order. WinForms docks
        /// that child last, so when InitializeChildControls sets Dock to Fill, the host takes only
        /// the space the other docked controls leave.
        /// </summary>
        private void InitializeComponent()
        {            
            host = new ElementHost();            

            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            this.SuspendLayout();

            this.barManager.MaxItemId = 1;
             
            this.menuBar.OptionsBar.MultiLine = true;
            this.menuBar.OptionsBar.UseWholeRow = true;

            this.host.Location = new System.Drawing.Point(0, 0);
            this.host.Name = "host";
            this.host.TabIndex = 4;
            this.host.Text = "host";
            this.host.Child = null;

            // 
            // TickerControlWin
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;            
            this.Controls.Add(this.host);            
            this.Name = "TickerControlWin";
            this.Controls.SetChildIndex(this.host, 0);

            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
