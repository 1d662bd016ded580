/*
 * Computes an exponential moving average over the selected price source into the EMA series. A
 * single ExponentialMovingAverageInfo holds the settings and the series references. Calculate
 * fills it on the first run, refreshes the bar limit and start index on every run, and calls
 * MovingAverage.ExponentialMovingAverage with it.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading.FinancialCalculators;

namespace MelnoNor.Trading.Indicators
{
    [Indicator("ExponentialMovingAverage", IsOverlay = true, IndicatorGroup = "MovingAverage")]
    public class ExponentialMovingAverage : AlgoIndicator
    {
        private CalculationSource _source;
        private int _period;
        private IIndicatorDataSeries _ema;
        private ExponentialMovingAverageInfo _calculationInfo;

        public ExponentialMovingAverage()
        {
            CalculationInfo = new ExponentialMovingAverageInfo();
        }

        [InputParameter("Source", DefaultValue = CalculationSource.Close)]
        public CalculationSource Source
        {
            get {  return _source; }
            set {  _source = value; }
        }
       
        [InputParameter("Periods", DefaultValue = 14)]
        public int Period
        {
            get { return _period; }
            set { _period = value; }
        }

        [OutputParameter("ExponentialMovingAverage", Color = "Blue", Thickness = 1f)]
        public IIndicatorDataSeries EMA
        {
            get { return _ema; }
            set { _ema = value; }
        }

        public ExponentialMovingAverageInfo CalculationInfo
        {
            get { return _calculationInfo; }
            set { _calculationInfo = value; }
        }

        public override void Calculate()
        {
            // Setup is skipped once IsResultHavingValue is set, so the period and source captured
            // on the first run stay in force; GetMode derives the calculation mode from the chosen
            // source.
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.CalculationPeriod = Period;
                CalculationInfo.CalculationSource = Source;
                CalculationInfo.CalculationMode = IndicatorDataInfo.GetMode(Source);
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.EMAOutputSeries = EMA;

            }
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // Uses the stored CalculationPeriod, not the Period property. The first run starts at
            // the period and later runs at EMA.Count plus the period, so a period of 14 with 60
            // existing values gives 74.
            CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsResultHavingValue ? EMA.Count + CalculationInfo.CalculationPeriod : CalculationInfo.CalculationPeriod;            
            MovingAverage.ExponentialMovingAverage(CalculationInfo); 
            CalculationInfo.IsResultHavingValue = true;
        }
    }
}
