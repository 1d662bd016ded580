/*
 * Shows a plain dealing-rate cell that gives the base class only its close button and binds the
 * data once it has loaded.
 */
using System.Windows;
using System.Windows.Controls;
using MelnoNor.Trading.DealingRates;
namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    /// <summary>
    /// Interaction logic for DealingRateCellStyle6.xaml
    /// </summary>
    public partial class DealingRateCellStyle6 : DealingRateCell
    {
		public DealingRateCellStyle6()
        {
            this.Resources.MergedDictionaries.Add(SharedResourceDictionary.SharedDictionary);
			InitializeComponent();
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
	}
}
