/*
 * Drives a smoothed moving average indicator by filling a SmoothedMovingAverageInfo object and
 * passing it to MovingAverage.SmoothedMovingAverage on every Calculate. The constructor creates
 * the info object and gives it a ClosePrice mode. The first Calculate replaces that mode with the
 * one derived from Source and stores Period, Source, the SMMA output and MainSeries. A flag keeps
 * that setup from repeating, while the bar limit and start index change on each call.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Collections;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    using MelnoNor.Trading.FinancialCalculators;

    [Indicator("SmoothedMovingAverage", IsOverlay = true, IndicatorGroup = "MovingAverage")]
    public class SmoothedMovingAverage : AlgoIndicator
    {
        private CalculationSource _Source;
        private int _Period;
        private IIndicatorDataSeries _SmoothedMovingAverage;
        private SmoothedMovingAverageInfo calculationInfo;


        public SmoothedMovingAverage()
        {
            this.CalculationInfo = new SmoothedMovingAverageInfo();
            // This mode holds only until the first Calculate, which overwrites it from Source.
            this.CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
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

        [OutputParameter("SmoothedMovingAverage", Color = "Green", Thickness = 1F)]
        public IIndicatorDataSeries SMMA
        {
            get { return _SmoothedMovingAverage; }
            set { _SmoothedMovingAverage = value; }
        }

        public SmoothedMovingAverageInfo CalculationInfo
        {
            get { return calculationInfo; }
            set { calculationInfo = value; }
        }

        public override void Calculate()
        {

            // This block is skipped once the flag is set, so the info object keeps the settings
            // seen on the first call.
            if (!this.CalculationInfo.IsResultHavingValue)
            {
                this.CalculationInfo.CalculationPeriod = this.Period;
                this.CalculationInfo.CalculationSource = this.Source;
                this.CalculationInfo.CalculationMode = IndicatorDataInfo.GetMode(this.Source);

                this.CalculationInfo.SMMAOutputSeries = this.SMMA;
                this.CalculationInfo.MainSeries = this.MainSeries;
            }

            this.CalculationInfo.CalculationLimitCount = this.MainSeries.Count;
            // Period 10 starts at 10 on the first call; with 40 SMMA values, the next call starts
            // at 50.
            this.CalculationInfo.CalcualtionRecordStartIndex = this.CalculationInfo.IsResultHavingValue ? this.SMMA.Count + this.CalculationInfo.CalculationPeriod : this.CalculationInfo.CalculationPeriod;

            MovingAverage.SmoothedMovingAverage(this.CalculationInfo);
            this.CalculationInfo.IsResultHavingValue = true;

        }
    }
}
