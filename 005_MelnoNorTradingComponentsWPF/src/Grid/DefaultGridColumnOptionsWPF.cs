/*
 * Wraps a DevExpress GridControl and exposes automatic column generation as a single boolean.
 */
namespace MelnoNor.Trading.Components.WPF.Grid
{
    using System.Windows;
    using System.Windows.Controls;
    using DevExpress.Xpf.Core;
    using DevExpress.Xpf.Grid;

    /// <summary>
    /// Defining Default GridColumn Options
    /// </summary>
    public class DefaultGridColumnOptionsWPF
    {
        private GridControl grid;

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultGridColumnOptionsWPF"/> class.
        /// </summary>
        /// <param name="grid">Gridcontrol</param>
        public DefaultGridColumnOptionsWPF(GridControl grid)
        {
            this.grid = grid;
        }

        public bool AutoPopulateColumns
        {
            get
            {
                // Every mode other than None reads as true.
                return this.grid.AutoGenerateColumns != AutoGenerateColumnsMode.None;
            }

            set
            {
                if (value)
                {
                    // Setting true always chooses AddNew, so a grid that was in another non-None
                    // mode is switched to AddNew.
                    this.grid.AutoGenerateColumns = AutoGenerateColumnsMode.AddNew;
                }
                else
                {
                    this.grid.AutoGenerateColumns = AutoGenerateColumnsMode.None;
                }
            }
        }
    }
}
