/*
 * Event data that carries one dealing-rate cell view model. The constructor stores it through the
 * property, which can still be set afterwards.
 */
namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    using System;

    public class DealingRateCellViewModelEventArgs : EventArgs {

        private DealingRateCellViewModel cellViewModel;

        public DealingRateCellViewModelEventArgs(DealingRateCellViewModel cellViewModel) { 
            this.CellViewModel = cellViewModel;
        }

        public DealingRateCellViewModel CellViewModel {
            get {
                return this.cellViewModel;
            }
            set {
                this.cellViewModel = value;
            }
        }
    }
}
