/*
 * Computes a Kaufman adaptive moving average of closing prices into the KAMA series. Unlike the
 * other moving averages here, it offers no source input: first-run setup fixes the source to Close
 * and the mode to ClosePrice. On every call it then passes its KaufmanMovingAverageInfo to
 * MovingAverage.KaufManAdaptiveMovingAverage.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading.FinancialCalculators;

namespace MelnoNor.Trading.Indicators
{
    [Indicator("KaufmanAdaptiveMovingAverage", IsOverlay = true, IndicatorGroup = "MovingAverage")]
    public class KaufmanAdaptiveMovingAverage : AlgoIndicator
    {
        private int _period;
        private IIndicatorDataSeries _kama;
        private KaufmanMovingAverageInfo _calculationInfo;

        public KaufmanAdaptiveMovingAverage()
        {
            CalculationInfo = new KaufmanMovingAverageInfo();
        }

        [InputParameter("Periods", DefaultValue = 14)]
        public int Period
        {
            get { return _period; }
            set { _period = value; }
        }

        [OutputParameter("KaufmanAdaptiveMovingAverage", Color = "Violet", Thickness = 1f)]
        public IIndicatorDataSeries KAMA
        {
            get { return _kama; }
            set { _kama = value; }
        }

        public KaufmanMovingAverageInfo CalculationInfo
        {
            get { return _calculationInfo; }
            set { _calculationInfo = value; }
        }

        public override void Calculate()
        {
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.CalculationPeriod = Period;
                CalculationInfo.CalculationSource = CalculationSource.Close;
                CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
                CalculationInfo.KAMAOutputSeries = KAMA;
                CalculationInfo.MainSeries = MainSeries;
            }
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // On the first run the start index equals the period; afterwards it is KAMA.Count plus
            // the stored period, so a period of 14 with 30 existing values gives 44.
            CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsResultHavingValue ? KAMA.Count + CalculationInfo.CalculationPeriod : CalculationInfo.CalculationPeriod;            
            MovingAverage.KaufManAdaptiveMovingAverage(CalculationInfo);
            // Raising the flag after the calculation makes the next call skip setup and use the
            // incremental start index.
            CalculationInfo.IsResultHavingValue = true;
        }
    }
}
