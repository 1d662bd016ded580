using System;
using System.ComponentModel;
using MelnoNor.Trading.FinancialCalculators;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using FCOscillators = MelnoNor.Trading.FinancialCalculators.Oscillators;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// Ichimoku 
    /// </summary>
    [Indicator("IchimokuKinkoHyo", IsOverlay = true, IndicatorGroup = "Oscillators")]
    public class IchimokuKinkoHyo : AlgoIndicator
    {
        /// <summary>
        /// Tenkan-sen period, passed to the calculator as CalculationPeriod.
        /// </summary>
        private int _tenkanSenPeriod;
        /// <summary>
        /// Kijun-sen period, passed as CalcualtionLongPeriod and also used as the start index on
        /// the first call.
        /// </summary>
        private int _kijunSenPeriod;
        /// <summary>
        /// Senkou Span B period, passed as CalcualtionSignalPeriod.
        /// </summary>
        private int _spanBPeriod;
        private IIndicatorDataSeries _iCH1;
        private IIndicatorDataSeries _iCH2;
        private IIndicatorDataSeries _iCH3;
        private IIndicatorDataSeries _iCH4;
        private IIndicatorDataSeries _iCH5;
        private IchimokukinkoHyoInfo _calculationInfo;


        /// <summary>
        /// Initializes a new instance of the <see cref="IchimokuKinkoHyo"/> class.
        /// </summary>
        public IchimokuKinkoHyo()
        {
            this.CalculationInfo = new IchimokukinkoHyoInfo();
        }


        /// <summary>
        /// Gets or sets the tenkan sen period.
        /// It is also called as Conversion Line
        /// </summary>
        /// <value>The tenkan sen period.</value>
        [InputParameter("Tenkan-sen", DefaultValue = 9)]
        public int TenkanSenPeriod
        {
            get { return _tenkanSenPeriod; }
            set { _tenkanSenPeriod = value; }
        }


        /// <summary>
        /// Gets or sets the kijun sen period.
        /// It is also called as Base Line
        /// </summary>
        /// <value>The kijun sen period.</value>
        [InputParameter("Kijun-sen", DefaultValue = 26)]
        public int KijunSenPeriod
        {
            get { return _kijunSenPeriod; }
            set { _kijunSenPeriod = value; }
        }


        /// <summary>
        /// Gets or sets the period span B.
        /// It is also called as Leading Span b
        /// </summary>
        /// <value>The period span B.</value>
        [InputParameter("Senkou Span B", DefaultValue = 52)]
        public int SpanBPeriod
        {
            get { return _spanBPeriod; }
            set { _spanBPeriod = value; }
        }


        /// <summary>
        /// Gets or sets the ICH1 result series.
        /// It is also called as Tenkan-sen(ConversionLine)
        /// </summary>
        /// <value>The ICH1 series.</value>
        [OutputParameter("Tenkan-sen(ConversionLine)", Color = "Blue", Thickness = 1)]
        public IIndicatorDataSeries ICH1
        {
            get { return _iCH1; }
            set { _iCH1 = value; }
        }


        /// <summary>
        /// Gets or sets the ICH2 result series.
        /// It is also called as Kijun-sen(BaseLine)
        /// </summary>
        /// <value>The ICH2 series.</value>
        [OutputParameter("Kijun-sen(BaseLine)", Color = "Red", Thickness = 1)]
        public IIndicatorDataSeries ICH2
        {
            get { return _iCH2; }
            set { _iCH2 = value; }
        }



        /// <summary>
        /// Gets or sets the ICH3 result series.
        /// It is also called as Senkou SpanA(leading Span)
        /// </summary>
        /// <value>The ICH3 series.</value>
        [OutputParameter("Senkou SpanA(leading Span)", Color = "Green", Thickness = 1)]
        public IIndicatorDataSeries ICH3
        {
            get { return _iCH3; }
            set { _iCH3 = value; }
        }



        /// <summary>
        /// Gets or sets the ICH4 result series.
        /// It is also called as Senkou Span B(leading Span B)
        /// </summary>
        /// <value>The ICH4 series.</value>
        [OutputParameter("Senkou Span B(leading Span B)", Color = "Orange", Thickness = 1)]
        public IIndicatorDataSeries ICH4
        {
            get { return _iCH4; }
            set { _iCH4 = value; }
        }

    

        /// <summary>
        /// Gets or sets the ICH5 result series.
        /// It is also called as Chikou Span B(Lagging Span )
        /// </summary>
        /// <value>The ICH5 series.</value>
        [OutputParameter("Chikou Span B(Lagging Span )", Color = "Cyan", Thickness = 1)]
        public IIndicatorDataSeries ICH5
        {
            get { return _iCH5; }
            set { _iCH5 = value; }
        }


        /// <summary>
        /// Gets or sets the calculation info.
        /// </summary>
        /// <value>The calculation info.</value>
        public IchimokukinkoHyoInfo CalculationInfo
        {
            get { return _calculationInfo; }
            set { _calculationInfo = value; }
        }


        /// <summary>
        /// Calculates this instance.
        /// </summary>
        public override void Calculate()
        {
            // Setup runs only before the first result exists, so the three periods and the five
            // output series are captured once. Later changes to them are not passed on by this
            // method.
            if (!this.CalculationInfo.IsResultHavingValue)
            {
                this.CalculationInfo.CalculationPeriod = this.TenkanSenPeriod;
                this.CalculationInfo.CalcualtionLongPeriod = this.KijunSenPeriod;
                this.CalculationInfo.CalcualtionSignalPeriod = this.SpanBPeriod;
                // Source and mode are fixed here rather than taken from a user input, since this
                // class exposes no Source parameter.
                this.CalculationInfo.CalculationSource = CalculationSource.Close;
                this.CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
                this.CalculationInfo.MainSeries = this.MainSeries;
                // ICH1 to ICH5 must stay wired to these five info slots in this order to match the
                // output names declared on the properties.
                this.CalculationInfo.ConvLineSeries = this.ICH1;
                this.CalculationInfo.BaseLineSeries = this.ICH2;
                this.CalculationInfo.LendingSpanASeries = this.ICH3;
                this.CalculationInfo.LendingSpanBSeries = this.ICH4;
                this.CalculationInfo.LaggingSpanSeries = this.ICH5; 
            }

            this.CalculationInfo.CalculationLimitCount = this.MainSeries.Count;
            // The first start index is KijunSenPeriod rather than the Tenkan-sen period. On later
            // calls the start is ICH3.Count with no period added, unlike the other indicators
            // here. Example: 26 by default on the first call; with 80 values in ICH3 the next call
            // starts at 80.
            this.CalculationInfo.CalcualtionRecordStartIndex = (this.CalculationInfo.IsResultHavingValue ? this.ICH3.Count : this.KijunSenPeriod);


            FCOscillators.Ichimoku(this.CalculationInfo);

            // Set after the calculator returns, so the check above sees false on the first call
            // only. An exception leaves it false and the next call repeats setup.
            this.CalculationInfo.IsResultHavingValue = true;
        }



    }
}
