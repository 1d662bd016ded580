/*
 * Runs a time series moving average by handing a TimeSeriesMovingAverageInfo object to
 * MovingAverage.TimeSeriesMovingAverage each time Calculate is called. The constructor creates
 * that object. The first Calculate copies Period, Source, the matching mode, MainSeries and the
 * TSMA output into it. After the call the IsResultHavingValue flag is set, so later calls skip
 * that copy and only refresh the bar limit and start index.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Collections;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    using MelnoNor.Trading.FinancialCalculators;

    [Indicator("TimeSeriesMovingAverage", IsOverlay = true, IndicatorGroup = "MovingAverage")]
    public class TimeSeriesMovingAverage : AlgoIndicator
    {
        private CalculationSource _Source;
        private int _Period;
        private IIndicatorDataSeries _TimeSeriesMovingAverage;
        private TimeSeriesMovingAverageInfo calculationInfo;


        public TimeSeriesMovingAverage()
        {
            this.CalculationInfo = new TimeSeriesMovingAverageInfo();
        }

        [InputParameter("Source", DefaultValue = CalculationSource.Ohlc4)]
        public CalculationSource Source
        {
            get { return _Source; }
            set { _Source = value; }
        }

        [InputParameter("Period", DefaultValue = 14)]
        public int Period
        {
            get { return _Period; }
            set { _Period = value; }
        }

        [OutputParameter("TimeSeriesMovingAverage", Color = "Red", Thickness = 1F)]
        public IIndicatorDataSeries TSMA
        {
            get { return _TimeSeriesMovingAverage; }
            set { _TimeSeriesMovingAverage = value; }
        }

        public TimeSeriesMovingAverageInfo CalculationInfo
        {
            get { return calculationInfo; }
            set { calculationInfo = value; }
        }

        public override void Calculate()
        {

            // This guards one-time setup: changes to Period or Source after the first call do not
            // reach the info object.
            if (!this.CalculationInfo.IsResultHavingValue)
            {
                this.CalculationInfo.CalculationPeriod = this.Period;
                // CalculationSource is taken from the Source input, as is the mode below, so the
                // two agree.
                this.CalculationInfo.CalculationSource = this.Source;
                this.CalculationInfo.CalculationMode = IndicatorDataInfo.GetMode(this.Source);

                this.CalculationInfo.MainSeries = this.MainSeries;
                this.CalculationInfo.TSMAOutputSeries = this.TSMA;
            }

            // The limit is taken from MainSeries.Count on each call, so it follows the bars
            // currently loaded.
            this.CalculationInfo.CalculationLimitCount = this.MainSeries.Count;
            // The first call starts at Period, say 20; later calls add Period to TSMA.Count, so 60
            // values give 80.
            this.CalculationInfo.CalcualtionRecordStartIndex = this.CalculationInfo.IsResultHavingValue ? this.TSMA.Count + this.CalculationInfo.CalculationPeriod : this.CalculationInfo.CalculationPeriod;

            MovingAverage.TimeSeriesMovingAverage(this.CalculationInfo);
            this.CalculationInfo.IsResultHavingValue = true;

        }
    }
}
