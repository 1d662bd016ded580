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
	public class DealingRateCellStyle2 : DealingRateCell, System.Windows.Markup.IComponentConnector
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

		/// <summary>
		/// InitializeComponent
		/// </summary>
		[DebuggerNonUserCode]
		[GeneratedCode( "PresentationBuildTasks", "4.0.0.0" )]
		public void InitializeComponent()
		{
			if( _contentLoaded )
			{
				return;
			}
			_contentLoaded = true;
			Uri resourceLocater =
				new Uri( "/MelnoNor.Trading.Components.WPF;component/dealingrates/dealingratecellstyle2.xaml",
						UriKind.Relative );
			Application.LoadComponent( this, resourceLocater );
		}

		[DebuggerNonUserCode]
		[GeneratedCode( "PresentationBuildTasks", "4.0.0.0" )]
		internal Delegate _CreateDelegate( Type delegateType, string handler )
		{
			return Delegate.CreateDelegate( delegateType, this, handler );
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		[DebuggerNonUserCode]
		[GeneratedCode( "PresentationBuildTasks", "4.0.0.0" )]
		void System.Windows.Markup.IComponentConnector.Connect( int connectionId, object target )
		{
			switch( connectionId )
			{
				case 1:
					ControlCanvas = (Grid) target;
					break;
				case 2:
					Sell = (CustomTraderButton) target;
					break;
				case 3:
					Buy = (CustomTraderButton) target;
					break;
				case 4:
					Time = (Label) target;
					break;
				case 5:
					btnClose = (Button) target;
					break;
				case 6:
					SymbolName = (Label) target;
					break;
				case 7:
					Lots = (SpinModelComboBox) target;
					break;
				case 8:
					Spread = (Label) target;
					break;
				case 9:
					HighTextBlock = (TextBlock) target;
					break;
				case 10:
					LowTextBlock = (TextBlock) target;
					break;
				default:
					_contentLoaded = true;
					break;
			}
		}

		internal Grid ControlCanvas;
		internal CustomTraderButton Sell;
		internal CustomTraderButton Buy;
		internal Label Time;
		internal Button btnClose;
		internal Label SymbolName;
		internal SpinModelComboBox Lots;
		internal Label Spread;
		internal TextBlock HighTextBlock;
		internal TextBlock LowTextBlock;
		private bool _contentLoaded;
	}
}
