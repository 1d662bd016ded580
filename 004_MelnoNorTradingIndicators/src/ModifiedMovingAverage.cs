/*
 * Calculates a modified moving average of a selectable price source into the MMA series. Calculate
 * stores the inputs in a ModifiedMovingAverageInfo the first time it runs. On each call it updates
 * the bar limit and start index before invoking MovingAverage.ModifiedMovingAverage.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading.FinancialCalculators;

namespace MelnoNor.Trading.Indicators
{
    [Indicator("ModifiedMovingAverage", IsOverlay = true, IndicatorGroup = "MovingAverage")]
    public class ModifiedMovingAverage : AlgoIndicator
    {
        private CalculationSource _source;
        private int _period;
        private IIndicatorDataSeries _mma;
        private ModifiedMovingAverageInfo _calculationInfo;

        public ModifiedMovingAverage()
        {
            CalculationInfo = new ModifiedMovingAverageInfo();
        }

        [InputParameter("Source", DefaultValue = CalculationSource.Close)]
        public CalculationSource Source
        {
            get { return _source; }
            set { _source = value; }
        }

        [InputParameter("Periods", DefaultValue = 14)]
        public int Period
        {
            get { return _period; }
            set { _period = value; }
        }

        [OutputParameter("ModifiedMovingAverage", Color = "Yellow", Thickness = 1f)]
        public IIndicatorDataSeries MMA
        {
            get { return _mma; }
            set { _mma = value; }
        }

        public ModifiedMovingAverageInfo CalculationInfo
        {
            get { return _calculationInfo; }
            set { _calculationInfo = value; }
        }

        /// <summary>
        /// Only the first run, while IsResultHavingValue is false, copies Period, Source, the
        /// derived mode and both series references; CalculationLimitCount is refreshed from
        /// MainSeries.Count every time.
        /// </summary>
        public override void Calculate()
        {
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.CalculationPeriod = Period;
                CalculationInfo.CalculationSource = Source;
                CalculationInfo.CalculationMode = IndicatorDataInfo.GetMode(Source);
                CalculationInfo.MMAOutputSeries = MMA;
                CalculationInfo.MainSeries = MainSeries;
            }
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // The start index is the stored period on the first run and MMA.Count plus that period
            // later; a period of 14 with 20 values already in MMA yields 34.
            CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsResultHavingValue ? MMA.Count + CalculationInfo.CalculationPeriod : CalculationInfo.CalculationPeriod;            
            MovingAverage.ModifiedMovingAverage(CalculationInfo); 
            CalculationInfo.IsResultHavingValue = true;
        }
    }
}
