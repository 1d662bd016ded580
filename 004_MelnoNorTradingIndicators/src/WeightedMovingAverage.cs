/*
 * Runs a weighted moving average indicator by passing a WeightedMovingAverageInfo object to
 * MovingAverage.WeightedMovingAverage whenever Calculate is called. The constructor sets Period
 * and creates the info object. The first Calculate copies Period, Source, the derived mode, the
 * WMA output and MainSeries into it. A flag set after each run skips that copy on later calls,
 * which only refresh the bar limit and start index.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Collections;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    using MelnoNor.Trading.FinancialCalculators;

    [Indicator("WeightedMovingAverage", IsOverlay = true, IndicatorGroup = "MovingAverage")]
    public class WeightedMovingAverage : AlgoIndicator
    {
        private CalculationSource _Source;
        private int _Period;
        private IIndicatorDataSeries _SimpeMovingAverage;
        private WeightedMovingAverageInfo calculationInfo;


        public WeightedMovingAverage()
        {
            // The constructor assigns 8, while the input attribute declares 14; the first
            // Calculate uses whatever Period holds at that point.
            this.Period = 8;
            this.CalculationInfo = new WeightedMovingAverageInfo();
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

        [OutputParameter("WeightedMovingAverage", Color = "Violet", Thickness = 1F)]
        public IIndicatorDataSeries WMA
        {
            get { return _SimpeMovingAverage; }
            set { _SimpeMovingAverage = value; }
        }

        public WeightedMovingAverageInfo CalculationInfo
        {
            get { return calculationInfo; }
            set { calculationInfo = value; }
        }

        public override void Calculate()
        {

            if (!this.CalculationInfo.IsResultHavingValue)
            {
                this.CalculationInfo.CalculationPeriod = this.Period;
                this.CalculationInfo.CalculationSource = this.Source;
                this.CalculationInfo.CalculationMode = IndicatorDataInfo.GetMode(this.Source);

                this.CalculationInfo.WMAOutputSeries = this.WMA;
                this.CalculationInfo.MainSeries = this.MainSeries;
            }

            this.CalculationInfo.CalculationLimitCount = this.MainSeries.Count;
            // Period 8 gives a first start of 8; with 70 WMA values stored, later calls start at
            // 78.
            this.CalculationInfo.CalcualtionRecordStartIndex = this.CalculationInfo.IsResultHavingValue ? this.WMA.Count + this.CalculationInfo.CalculationPeriod : this.CalculationInfo.CalculationPeriod;

            MovingAverage.WeightedMovingAverage(this.CalculationInfo);
            // Later calls see the flag and keep the setup from the first run.
            this.CalculationInfo.IsResultHavingValue = true;

        }
    }
}
