/*
 * Shows dealing-rate cells for a set of symbols and passes nearly every symbol, group, style,
 * factory and command operation to a DealingRateBindingDataContext built from the mode given to
 * the constructor. That mode also picks the item template and whether the vertical scrollbar can
 * appear. It also decides what pressing a cell does. In panel mode the press records the cell and
 * the pointer offset, so that ending a drag outside the control raises OnDetachDealingRateCell
 * with a screen location. In window mode the press starts a native drag of OwnerWindow. Bindings
 * only see the data context after SetDealingRateItemSource is called.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MelnoNor.Trading.Chart;
using MelnoNor.Trading.Commands;
using MelnoNor.Trading.Components.WPF.SkinSupport;
using MelnoNor.Trading.DealingRates;
using MelnoNor.Trading.Components.WPF.Depth;
using MelnoNor.Trading.Components.WPF.Chart;
using MelnoNor.Trading.Data;
using MelnoNor.Trading.Native;
using MelnoNor.Trading.Security;
using MelnoNor.Trading.Trade;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.LayoutControl;
using Color = System.Windows.Media.Color;
using ICommand = MelnoNor.Trading.Commands.ICommand;
using UserControl = System.Windows.Controls.UserControl;

namespace MelnoNor.Trading.Components.WPF.DealingRates
{
	/// <summary>
	/// Interaction logic for DealingRateControl.xaml
	/// </summary>
	public partial class DealingRateControl : UserControl,IThemeSupport
	{
		/// <summary>
		/// Sent together, these make Windows treat the press as a left click on the owner form's
		/// title bar, so the form follows the mouse until the button is released.
		/// </summary>
		private const int WM_NCLBUTTONDOWN = 0xA1;
		private const int HT_CAPTION = 0x2;

		public event EventHandler<DetachDealingRateCellEventArgs> OnDetachDealingRateCell;
		public event EventHandler ChildCellLevelChanged;

		/// <summary>
		/// Pointer offset inside the pressed cell, set on mouse-down in panel mode; subtracted
		/// later so a detached window opens with the cell at the same spot under the pointer.
		/// </summary>
		private double mouseDiffX;
		private double mouseDiffY;
		/// <summary>
		/// Set only by a panel-mode mouse-down and cleared only by ExpandOrCollapseDealingRateCell
		/// once it gets past its guard; ending a drag leaves it set.
		/// </summary>
		private DealingRateCellViewModel currentSelectedCellViewModel;
		private DealingRateBindingDataContext bindingDataContext;
		private IDealingRateControlProperty property;
		private FlowLayoutControl flowLayoutControl;

		public DealingRateControl( DealingRateControlMode mode )
		{
            // Merged before InitializeComponent so resources the XAML refers to are found while it
            // loads.
            this.Resources.MergedDictionaries.Add( SharedResourceDictionary.SharedDictionary );
			InitializeComponent();
		
			this.property = DealingRateControlFactory.GetControlProperty( mode );
			this.bindingDataContext = new DealingRateBindingDataContext( mode );

			// Must follow creation of bindingDataContext, because ControlContainerMode reads the
			// mode from it.
			InitializeControl();
			this.Loaded += DealingRateControl_Loaded;
			this.Unloaded += DealingRateControl_Unloaded;
		}

		public System.Windows.Forms.Form OwnerWindow { get; set; }

		private void InitializeControl()
		{
			// GetDataTemplate throws for a mode it does not list, so such a mode makes the
			// constructor fail.
			PanelControl.ItemTemplate = GetDataTemplate( ControlContainerMode );
			ScrollViewer.VerticalScrollBarVisibility = property.CanShowVerticalScrollbar ? ScrollBarVisibility.Auto : ScrollBarVisibility.Hidden;
		}

		private void DealingRateControl_Unloaded(object sender, RoutedEventArgs e)
		{
			SkinSupportManager.UnRegister( this );
		}

		private void DealingRateControl_Loaded(object sender, RoutedEventArgs e)
		{
			SkinSupportManager.Register( this );
		}

		private void FlowLayoutControl_Loaded(object sender, RoutedEventArgs e)
		{
			flowLayoutControl = (FlowLayoutControl)sender;
			var helper = new FlowLayoutControlHelper( this, flowLayoutControl, bindingDataContext );
		}
		public string CurrentTheme { get; set; }

		public DealingRateControlMode ControlContainerMode
		{
			get
			{
				return bindingDataContext.ControlMode;
			}
		}

		public DealingRatesCellStyleLevel EnabledCellStyleLevel
		{
			get
			{
				return bindingDataContext.EnabledCellStyleLevel;
			}
		}

		public void Initialize()
		{
			ApplySkin();
		}

		public void OnSkinChanged(ThemeChangedEventArgs e)
		{
			this.CurrentTheme = e.CurrentWPFThemeName;
			ApplySkin();
		}

		/// <summary>
		/// Takes the manager's theme only when no theme has been set yet; if both are null the
		/// control keeps its current look.
		/// </summary>
		public void ApplySkin()
		{
			if ( CurrentTheme == null )
			{
				CurrentTheme = SkinSupportManager.CurrentTheme;
			}

			if( CurrentTheme != null )
			{
				ThemeManager.SetThemeName( this, CurrentTheme );
			}
		}

		/// <summary>
		/// Until this runs the control's DataContext is not the binding context, so the item
		/// template has no items to show.
		/// </summary>
		public void SetDealingRateItemSource()
		{
			this.DataContext = bindingDataContext;
		}

		public DealingRateBindingDataContext BindingDataContext
		{
			get
			{
				return bindingDataContext;
			}
		}

		public void SetDealingRateCellStyle( DealingRateCellStyle cellStyle )
		{
			bindingDataContext.CellStyle = cellStyle;
		}

		public void RemoveDealingRateSymbol( ISymbol symbol )
		{
			bindingDataContext.RemoveDealingRateSymbol( symbol );
		}

		public void RemoveDealingRateSymbol( DealingRateCellViewModel dealingRateCellViewModel )
		{
			bindingDataContext.RemoveDealingRateSymbol( dealingRateCellViewModel );	
		}

		public ISymbol[] GetCurrentSymbols()
		{
			return bindingDataContext.GetSymbols();
		}

		public IEnumerable<DealingRateCellViewModel> GetCurrentCellViewModels()
		{
			return bindingDataContext.GetCurrentDealingRateSymbols();			
		}

		public void ClearSymbols()
		{
			bindingDataContext.ClearSymbols();
		}

		public int SymbolsCount
		{
			get
			{
				return bindingDataContext.SymbolsCount;
			}
		}

		public bool ContainsSymbol( ISymbol symbol )
		{
			return bindingDataContext.Contains( symbol );
		}

		public DealingRateCellViewModel AddDealingRateSymbol( ISymbol symbol )
		{
			return bindingDataContext.AddDealingRateSymbols( symbol );
		}

		public void AddDealingRateSymbol( DealingRateCellViewModel dealingRateCellViewModel )
		{
			bindingDataContext.AddDealingRateSymbols( dealingRateCellViewModel );
		}

		public IMarketDepthControlFactory MarketDepthFactory
		{
			get
			{
				return bindingDataContext.MarketDepthFactory;
			}
			set
			{
				bindingDataContext.MarketDepthFactory = value;
			}
		}

		public IBidAskChartControlFactory BidAskChartFactory
		{
			get
			{
				return bindingDataContext.BidAskChartFactory;
			}
			set
			{
				bindingDataContext.BidAskChartFactory = value;
			}
		}

		public ICommand TraditionalPlaceOrder
		{
			get { return bindingDataContext.TraditionalPlaceOrderCommand; }
			set { bindingDataContext.TraditionalPlaceOrderCommand = value; }

		}
		public ICommand PlaceOrderCommand
		{
			get { return bindingDataContext.PlaceOrderCommand; }
			set { bindingDataContext.PlaceOrderCommand = value; }
		}

		public IDisclaimerService DisclaimerService
		{
			get
			{
				return bindingDataContext.DisclaimerService;
			}
			set
			{
				bindingDataContext.DisclaimerService = value;
			}
		}

		public IDealingRateControlProperty Property
		{
			get
			{
				return property;
			}
		}
		

		/// <summary>
		/// Fires a detach only when a cell was pressed in panel mode and the pointer is released
		/// outside the control. Example: pressed 10,5 inside a cell and released at screen 500,300,
		/// so the new window is placed at 490,295.
		/// </summary>
		private void MyFlowLayoutControl_EndDrag(object sender, EventArgs e)
		{
			if ( currentSelectedCellViewModel == null )
				return;

			if ( IsMousePointerInsideDealingRateControl() )
				return;
		
			var location = GetDetachDealingRateWindowLocation();

			var args = new DetachDealingRateCellEventArgs( currentSelectedCellViewModel, bindingDataContext.CellStyle, location );
			try
			{
				// Exceptions thrown by subscribers go to HandleError and do not reach the layout
				// control.
				if ( OnDetachDealingRateCell != null )
					OnDetachDealingRateCell( this, args );
			}
			catch ( Exception ex )
			{
				HandleError( ex );
			}
		}

		private void DealingRateControl_OnCellClosed( object sender, DealingRateCellViewModelEventArgs e )
		{
			// A null argument or a null cell does nothing.
			if ( e != null && e.CellViewModel != null )
			{
				RemoveDealingRateSymbol( e.CellViewModel );
			}
		}

		private void DealingRateCell_MouseDown(object sender, MouseButtonEventArgs e)
		{
			// Only panel and window modes react to a press; the three order-ticket modes ignore
			// it.
			switch ( ControlContainerMode )
			{
				case DealingRateControlMode.PanelMode:
					RegisterSelectedSymbolAndMousePosition( sender as DealingRateCell );
					break;
				case DealingRateControlMode.WindowMode:
					MoveOwnerWindowAsWithMouseControl();
					break;
				case DealingRateControlMode.OrderTicketMode:
					break;
                case DealingRateControlMode.OrderTicketOrderPlaceMode:
				    break;
                case DealingRateControlMode.OrderTicketAdvanceMode:
				    break;
			}
		}

		private void MoveOwnerWindowAsWithMouseControl()
		{
			if ( OwnerWindow == null )
				return;
			try
			{
				// The WPF element holds mouse capture after the press; releasing it first lets the
				// system move loop started by the message take over the mouse.
				NativeMethods.ReleaseCapture();
				NativeMethods.SendMessage( OwnerWindow.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0 );
			}
			catch ( Exception ex )
			{
				HandleError( ex );
			}
		}

		/// <summary>
		/// Acts on the cell recorded by the mouse-down that comes before the double-click, so in
		/// modes other than panel mode this changes nothing.
		/// </summary>
		private void Cell_MouseDoubleClick( object sender, MouseButtonEventArgs e )
		{
			ExpandOrCollapseDealingRateCell();
		}

		private void RegisterSelectedSymbolAndMousePosition( DealingRateCell cell )
		{
			var point = Mouse.GetPosition( cell );
			mouseDiffX = point.X;
			mouseDiffY = point.Y;

			// The cell's DataContext is cast directly, so a cell bound to any other type throws
			// here.
			currentSelectedCellViewModel = (DealingRateCellViewModel)cell.DataContext;
		}

		private void ExpandOrCollapseDealingRateCell()
		{
			// An early return here leaves the selection as it is; past this check it is always
			// cleared.
			if ( currentSelectedCellViewModel == null || !currentSelectedCellViewModel.CellProperty.CanChangeCellStyleLevel )
				return;

			// Only Level1 and Level2 toggle, and each toggle raises ChildCellLevelChanged; any
			// other level stays as it is and raises nothing.
			switch ( currentSelectedCellViewModel.CurrentCellStyleLevel )
			{
				case DealingRatesCellStyleLevel.Level1:
					currentSelectedCellViewModel.CurrentCellStyleLevel = DealingRatesCellStyleLevel.Level2;
					OnChildCellLevelChanged();
					break;

				case DealingRatesCellStyleLevel.Level2:
					currentSelectedCellViewModel.CurrentCellStyleLevel = DealingRatesCellStyleLevel.Level1;
					OnChildCellLevelChanged();
					break;
			}

			// Clearing the selection also means a drag ending after the double-click does not
			// detach the cell.
			currentSelectedCellViewModel = null;
		}

		public void OnChildCellLevelChanged()
		{
			try
			{
				if ( ChildCellLevelChanged != null )
				{
					ChildCellLevelChanged( this, EventArgs.Empty );
				}
			}
			catch ( Exception ex )
			{
				HandleError( ex );
			}
		}

		public void SortSymbolsBasedOnGrouping( SymbolGroupingMode mode )
		{
			bindingDataContext.SortSymbolsBasedOnGrouping( mode );
		}

		/// <summary>
		/// Compares the numeric enum values and ignores a level above the enabled one. Example:
		/// enabled casts to 1 and the request casts to 2, so nothing is applied.
		/// </summary>
		public void SetCellStyleLevelToDealingRateControl( DealingRatesCellStyleLevel styleLevel )
		{
			var level = (int)styleLevel;
			var enabledLevel = (int)EnabledCellStyleLevel;

			if ( level <= enabledLevel )
			{
				bindingDataContext.SetCellStyleLevelToGroupCollection( styleLevel );
			}
		}

		public void AddDealingRateGroup( DealingRateGroup dealingRateGroup )
		{
			bindingDataContext.AddDealingRateGroup( dealingRateGroup );
		}

		public DealingRateGroup[] GetCurrentDealingRateGroups()
		{
			return bindingDataContext.GetDealingRateGroupCollection();
		}

		public void SetPlaceOrderTriggerMode( OrderTriggerMode mode )
		{
			bindingDataContext.SetPlaceOrderTriggerMode( mode );
		}

		/// <summary>
		/// The body is empty, so exceptions routed here from event raising and the native drag stop
		/// at this point.
		/// </summary>
		private void HandleError( Exception ex )
		{
		}

		public void Localize()
		{
			ISymbol[] symbols	   = GetCurrentSymbols();

			foreach ( var symbol in symbols )
			{
				// The returned view model is used without a null check, so each symbol from
				// GetCurrentSymbols is expected to have one.
				var viewModel = bindingDataContext.GetDealingRateSymbol( symbol );
				viewModel.NotifyLanguageChanged();
			}
		}

		public void UpdateDealingRateSymbolSession(ISymbol symbol)
		{
			// A symbol that is not present gives null and is skipped.
			var viewModel = bindingDataContext.GetDealingRateSymbol(symbol);
			if (viewModel != null)
			{
				viewModel.SessionUpdated();
			}
		}

		public List<IFinancialChart> GetCurrentCharts()
		{
			return bindingDataContext.GetCurrentCharts();
		}

		/// <summary>
		/// The three order-ticket modes share one template. The lookup uses "as", so a missing or
		/// wrongly typed resource gives null instead of an exception.
		/// </summary>
		private DataTemplate GetDataTemplate( DealingRateControlMode mode )
		{
			switch ( mode )
			{
				case DealingRateControlMode.PanelMode:
					return Resources[ "PanelDealingRateControlStyle" ] as DataTemplate;
				
				case DealingRateControlMode.WindowMode:
					return Resources[ "DetachWindowDealingRateControlStyle" ] as DataTemplate;

                case DealingRateControlMode.OrderTicketMode:
                case DealingRateControlMode.OrderTicketOrderPlaceMode:
                case DealingRateControlMode.OrderTicketAdvanceMode:
					return Resources[ "OrderTicketDealingRateControlStyle" ] as DataTemplate;
				
				default:
					throw new NotImplementedException( "mode" );
			}
		}

		private Point GetDetachDealingRateWindowLocation()
		{
			var controlMousePointer = Mouse.GetPosition( this );
			// Converts the pointer from control coordinates to screen coordinates, because the
			// detached window is placed in screen coordinates.
			Point screenMousePosition = this.PointToScreen( controlMousePointer );
			screenMousePosition.X -= mouseDiffX;
			screenMousePosition.Y -= mouseDiffY;

			return screenMousePosition;
		}

		private bool IsMousePointerInsideDealingRateControl()
		{
			var mousePositionInDealingRateControlCoordinate = Mouse.GetPosition( this );

		

			// Bounds are inclusive. With ActualWidth 200, X = 200 counts as inside and X = -1
			// counts as outside.
			bool result = mousePositionInDealingRateControlCoordinate.X >= 0.0 &&
				 mousePositionInDealingRateControlCoordinate.Y >= 0.0 &&
				 this.ActualWidth - mousePositionInDealingRateControlCoordinate.X >= 0.0 &&
				 this.ActualHeight - mousePositionInDealingRateControlCoordinate.Y >= 0.0;

			return result;
		}
	}
}
