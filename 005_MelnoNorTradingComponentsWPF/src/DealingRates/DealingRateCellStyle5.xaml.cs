/*
 * Shows a dealing-rate cell whose Buy and Sell are composite controls. The base class is given
 * their inner buttons, the lots combo box and the close button, and loading binds the data.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MelnoNor.Trading.DealingRates;
namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    /// <summary>
    /// Interaction logic for DealingRateCellStyle5.xaml
    /// </summary>
    public partial class DealingRateCellStyle5 : DealingRateCell
    {
        public DealingRateCellStyle5()
        {
            this.Resources.MergedDictionaries.Add(SharedResourceDictionary.SharedDictionary);
            InitializeComponent();
            
            // The command parameters are set on the inner buttons, the same ones BuyButton and
            // SellButton return, so the side reaches whatever command those buttons run.
            Buy.CustomButton.CommandParameter = ButtonMode.Buy;
            Sell.CustomButton.CommandParameter = ButtonMode.Sell;
           
        }

        public override IDealingRateComboBox LotsCombobox
        {
            get
            {
                return Lots;
            }
        }
        public override Button BuyButton
        {
            get
            {
                return Buy.CustomButton;
            }
        }

        public override Button SellButton
        {
            get
            {
                return Sell.CustomButton;
            }
        }

        public override Button CloseButton
        {
            get
            {
                return btnClose;
            }
        }

		
		protected override void OnLoaded()
		{
	
			InitializeBindings();
		}

        private void Control_MouseEnter(object sender, MouseEventArgs e)
        {
        }

        private void Control_MOuseLeft(object sender, MouseEventArgs e)
        {
       
          
        }
    }
}
