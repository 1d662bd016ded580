/*
 * A plain mutable holder for the three capability flags of IDealingRateControlProperty, with no
 * logic of its own. Each flag starts false until it is set, as DealingRateControlFactory does for
 * each mode.
 */
namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    

    public class DealingRateControlProperty : IDealingRateControlProperty {

        private bool canShowVerticalScrollbar;
        private bool canPopulateSymbolsFromTemplate;
        private bool isElligibleToSerialize;

        public bool CanShowVerticalScrollbar
        {
            get
            {
                return this.canShowVerticalScrollbar;
            }

            set
            {
                this.canShowVerticalScrollbar = value;
            }
        }

        public bool CanPopulateSymbolsFromTemplate
        {
            get
            {
                return this.canPopulateSymbolsFromTemplate;
            }

            set
            {
                this.canPopulateSymbolsFromTemplate = value;
            }
        }

        public bool IsElligibleToSerialize
        {
            get
            {
                return this.isElligibleToSerialize;
            }

            set
            {
                this.isElligibleToSerialize = value;
            }
        }
    }
}
