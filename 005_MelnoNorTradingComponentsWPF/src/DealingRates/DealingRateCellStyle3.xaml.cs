/*
 * Shows a dealing-rate cell that can expand to show a market depth control and a bid/ask chart for
 * its symbol. On load it registers with SkinSupportManager, reads the skin, builds the embedded
 * controls for the view model's current level and binds the data. On unload it unregisters. The
 * expand button switches the view model between Level1 and Level2 and rebuilds both embedded
 * controls, which go into ControlCanvas only at Level2. The depth control is created again on
 * every build, while the chart is kept on the view model and reused as long as it stays set there.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using MelnoNor.Trading.Chart;
using MelnoNor.Trading.DealingRates;
using MelnoNor.Trading.Components.WPF.SkinSupport;
namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    using Grid = System.Windows.Controls.Grid;
    /// <summary>
    /// Interaction logic for DealingRateCellStyle3.xaml
    /// </summary>
    public partial class DealingRateCellStyle3 : DealingRateCell, IThemeSupport
    {
        /// <summary>
        /// Market depth control now in ControlCanvas, or null when the cell is not at Level2; each
        /// Level2 build replaces it with a new instance.
        /// </summary>
        private FrameworkElement embedControl1;
        /// <summary>
        /// Bid/ask chart now in ControlCanvas, or null below Level2; at Level2 it is the same
        /// object as the view model's Chart.
        /// </summary>
        private FrameworkElement embedControl2;
        private string currentTheme;
        public DealingRateCellStyle3()
        {
            // The shared dictionary is merged before InitializeComponent so the resources the XAML
            // refers to can already be found while it loads.
            this.Resources.MergedDictionaries.Add(SharedResourceDictionary.SharedDictionary);
            InitializeComponent();
            // Each button carries a ButtonMode as its command parameter, so one command can tell
            // which side was pressed.
            Buy.CommandParameter = ButtonMode.Buy;
            Sell.CommandParameter = ButtonMode.Sell;
            // Pairs with Bind in OnLoaded: each load registers with SkinSupportManager and each
            // unload removes that registration.
            Unloaded += DealingRateCellStyle3_Unloaded;
        }

        public FrameworkElement EmbedControl1
        {
            get { return embedControl1; }
        }

        public FrameworkElement EmbedControl2
        {
            get { return embedControl2; }
        }

        public override IDealingRateComboBox LotsCombobox
        {
            get
            {

                return Lots;
            }
        }
        public override Button  BuyButton
        {
            get
            {
                return Buy;
            }
        }

        public override Button SellButton
        {
            get
            {
                              return Sell;
            }
        }

        public override Button CloseButton
        {
            get
            {
                return BtnClose;
            }
        }

        private void DealingRateCellStyle3_Unloaded(object sender,RoutedEventArgs e)
        {
            UnBind();
        }

		protected override void OnLoaded()
		{
            Bind();
        }

        /// <summary>
        /// Order: register for theme changes, apply the current skin, build the depth view for the
        /// current level (and the bid/ask chart), then bind the data.
        /// </summary>
        private void Bind()
        {
            SkinSupportManager.Register(this);
            ApplySkin();
            // DataContext must already be a DealingRateCellViewModel here, because the Update
            // methods cast it directly: a null context ends in a NullReferenceException and any
            // other type in an InvalidCastException.
            InitializeEmbededControls();
			InitializeBindings();
        }

        private void UnBind()
        {
            SkinSupportManager.UnRegister(this);
        }

        public void InitializeEmbededControls()
        {
            UpdateDepthControl();
            UpdateChartControl();
        }

        public virtual void ApplySkin()
		{
        	// Reads the panel back color of the default look-and-feel skin and copies its ARGB
        	// channels into a WPF Color.
        	Skin skin = CommonSkins.GetSkin(UserLookAndFeel.Default);
            System.Drawing.Color color = skin[CommonSkins.SkinGroupPanel].Color.BackColor;
            System.Windows.Media.Color backgroundColor = System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        private void ExpandButton_Click(object sender, RoutedEventArgs e)
        {
            DealingRateCellViewModel cellViewModel = DataContext as DealingRateCellViewModel;

            if (cellViewModel == null)
            {
                return;
            }

        	// Only Level1 and Level2 flip into each other, and any other level is left as it is,
        	// though both embedded controls are still rebuilt below. For example, Level1 becomes
        	// Level2, so a depth control and a chart are added.
        	switch (cellViewModel.CurrentCellStyleLevel)
            {
                case DealingRatesCellStyleLevel.Level1:
                    cellViewModel.CurrentCellStyleLevel = DealingRatesCellStyleLevel.Level2;
                    break;
                case DealingRatesCellStyleLevel.Level2:
                    cellViewModel.CurrentCellStyleLevel = DealingRatesCellStyleLevel.Level1;
                    break;
            }

            UpdateDepthControl();
            UpdateChartControl();
        }

        private void UpdateDepthControl()
        {
            DealingRateCellViewModel cellViewModel = (DealingRateCellViewModel)DataContext;
            switch (cellViewModel.CurrentCellStyleLevel)
            {
                case DealingRatesCellStyleLevel.Level0:
                case DealingRatesCellStyleLevel.Level1:
                    
                    RemoveMarketDepthControl();
                    break;
                case DealingRatesCellStyleLevel.Level2:
                    AddMarketDepthControl(cellViewModel);
                    break;
               
            }
        }

        private void AddMarketDepthControl(DealingRateCellViewModel cellViewModel)
        {
            // Clearing first keeps at most one depth control from this cell in ControlCanvas.
            RemoveMarketDepthControl();
            embedControl1 = cellViewModel.CellProperty.MarketDepthFactory.CreateMarketDepthControl(cellViewModel.Symbol).Control;
            SetMarketDepthControlProperties();
            ControlCanvas.Children.Add(embedControl1);
          
        }

        private void SetMarketDepthControlProperties()
        {
            embedControl1.Margin = new Thickness(0);
            embedControl1.SetValue(Grid.ColumnSpanProperty,9);
            embedControl1.SetValue(Grid.RowProperty, 2);
            // ZIndex 1 draws the depth control above the chart. The chart uses the same row, span
            // and height but keeps the default ZIndex.
            embedControl1.SetValue (Canvas.ZIndexProperty, 1);     
            embedControl1.Height = 122;
        }

        private void RemoveMarketDepthControl()
        {
            if (ControlCanvas.Children.Contains(embedControl1))
            {
                ControlCanvas.Children.Remove(embedControl1);
            }
            embedControl1 = null;
        }

        private void UpdateChartControl()
        {
            DealingRateCellViewModel cellViewModel = (DealingRateCellViewModel)DataContext;
            switch (cellViewModel.CurrentCellStyleLevel)
            {
                case DealingRatesCellStyleLevel.Level0:
                case DealingRatesCellStyleLevel.Level1:
                    if (ControlCanvas.Children.Contains(embedControl2))
                    {
                        ControlCanvas.Children.Remove(embedControl2);
                    }
                    // Clearing the view model's chart makes the next Level2 build ask the factory
                    // for a new one.
                    cellViewModel.Chart = null;
                    embedControl2 = null;
                    break;
                case DealingRatesCellStyleLevel.Level2:
                    // A chart left from before the cell was unloaded is taken out before one is
                    // added.
                    if (ControlCanvas.Children.Contains(embedControl2))
                    {
                        ControlCanvas.Children.Remove(embedControl2);
                    }
                    // A chart already on the view model is reused. Otherwise the factory builds
                    // one for the symbol, and its control must be both an IFinancialChart and a
                    // FrameworkElement for the two casts to succeed.
                    if (cellViewModel.Chart == null)
                        cellViewModel.Chart = (IFinancialChart)cellViewModel.CellProperty.BidAskChartFactory.CreateBidAskChartControl(cellViewModel.Symbol, null).Control;
                    embedControl2 = (FrameworkElement) cellViewModel.Chart;
                    embedControl2.SetValue(Grid.ColumnSpanProperty, 9);
                    embedControl2.SetValue(Grid.RowProperty, 2);
                    // When the chart leaves the visual tree, the view model drops it, so a later
                    // Level2 build makes a new chart instead of reusing the unloaded one.
                    embedControl2.Unloaded += (sender, e) => cellViewModel.Chart = null;
                    // Mouse input passes through the chart to whatever lies beneath it.
                    embedControl2.IsHitTestVisible = false;
                    embedControl2.Height = 122;
                    ControlCanvas.Children.Add(embedControl2);
                    break;
            }
        }
        public string CurrentTheme
        {
            get { return currentTheme; }
            set { currentTheme = value; }
        }

        public void OnSkinChanged(ThemeChangedEventArgs e)
        {
            ApplySkin();
        }
    }
}
