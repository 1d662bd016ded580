using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Interactivity;

namespace MelnoNor.Trading.Components.WPF.DealingRates
{
	using Grid = System.Windows.Controls.Grid;
	public partial class DealingRateCellStyle2 : DealingRateCell, System.Windows.Markup.IComponentConnector
	{
		public DealingRateCellStyle2()
		{
			Resources.MergedDictionaries.Add(SharedResourceDictionary.SharedDictionary);
			InitializeComponent();
			Buy.CustomButton.CommandParameter = ButtonMode.Buy;
			Sell.CustomButton.CommandParameter = ButtonMode.Sell;
		}

		public override IDealingRateComboBox LotsCombobox { get { return Lots; } }
		public override Button BuyButton { get { return Buy.CustomButton; } }
		public override Button SellButton { get { return Sell.CustomButton; } }
		public override Button CloseButton { get { return btnClose; } }

		protected override void OnLoaded()
		{			
			InitializeBindings();
		}

		private void ComboBoxItems_TargetUpdated( object sender, DataTransferEventArgs e )
		{
			Lots.UpdateMinMax();
		}
	}
}
