/*
 * Produces a double exponential moving average of a chosen price source and writes it into the
 * DEMA output series. Calculate records the inputs into a DoubleExponentialMovingAverageInfo on
 * the first run. On every run it then updates the bar limit and start index before handing the
 * info to MovingAverage.DoubleExponentialMovingAverage.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading.FinancialCalculators;

namespace MelnoNor.Trading.Indicators
{
    [Indicator("DoubleExponentialMovingAverage", IsOverlay = true, IndicatorGroup = "MovingAverage")]
    public class DoubleExponentialMovingAverage : AlgoIndicator
    {
        private CalculationSource _source;
        private int _period;
        private IIndicatorDataSeries _dema;
        private DoubleExponentialMovingAverageInfo _calculationInfo;

        public DoubleExponentialMovingAverage()
        {
            CalculationInfo = new DoubleExponentialMovingAverageInfo();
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

        [OutputParameter("doubleExponentialMovingAverage", Color = "Blue", Thickness = 1f)]
        public IIndicatorDataSeries DEMA
        {
            get { return _dema; }
            set { _dema = value; }
        }

        public DoubleExponentialMovingAverageInfo CalculationInfo
        {
            get { return _calculationInfo; }
            set { _calculationInfo = value; }
        }

        /// <summary>
        /// Period and Source are copied only while IsResultHavingValue is false, so changing them
        /// after the first run does not reach the calculation through this method.
        /// </summary>
        public override void Calculate()
        {
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.CalculationPeriod = Period;
                CalculationInfo.CalculationSource = Source;
                CalculationInfo.CalculationMode = IndicatorDataInfo.GetMode(Source);
                CalculationInfo.DEMAOutputSeries = DEMA;
                CalculationInfo.MainSeries = MainSeries;

            }
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // The start index is the stored period on the first run and the output count plus the
            // period afterwards; with a period of 14 and 100 values already in DEMA, the next run
            // starts at 114.
            CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsResultHavingValue ? DEMA.Count + CalculationInfo.CalculationPeriod : CalculationInfo.CalculationPeriod;            
            MovingAverage.DoubleExponentialMovingAverage(CalculationInfo); 
            CalculationInfo.IsResultHavingValue = true;
        }
    }
}
