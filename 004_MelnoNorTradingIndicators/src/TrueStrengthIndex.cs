/*
 * Computes a true strength index into the TSI series from a single period input. Calculate fills a
 * TrueStrengthIndexInfo on the first run, with source Open and mode ClosePrice. It then refreshes
 * the bar limit and start index on each call and passes the info to Index.TrueStrengthIndex.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading.FinancialCalculators;

namespace MelnoNor.Trading.Indicators
{
    [Indicator("TrueStrengthIndex", IsOverlay = false, IndicatorGroup = "Index")]
    public class TrueStrengthIndex : AlgoIndicator
    {
        private int _period;
        private IIndicatorDataSeries _tsi;
        private TrueStrengthIndexInfo _calculationInfo;

        public TrueStrengthIndex()
        {
            CalculationInfo = new TrueStrengthIndexInfo();
        }

        [InputParameter("Periods", DefaultValue = 8)]
        public int Period
        {
            get { return _period; }
            set { _period = value; }
        }
        
        [OutputParameter("TrueStrengthIndex", Color = "Red", Thickness = 1f)]
        public IIndicatorDataSeries TSI
        {
            get { return _tsi; }
            set { _tsi = value; }
        }

        public TrueStrengthIndexInfo CalculationInfo
        {
            get { return _calculationInfo; }
            set { _calculationInfo = value; }
        }

        public override void Calculate()
        {
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.CalculationPeriod = Period;
                CalculationInfo.CalculationSource = CalculationSource.Open;
                CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;               
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.OutputSeries = TSI;
            }
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // The first run starts at the stored period; later runs start at TSI.Count plus that
            // period, so the default period of 8 with 40 existing values gives 48.
            CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsResultHavingValue ? TSI.Count + CalculationInfo.CalculationPeriod : CalculationInfo.CalculationPeriod;            
            Index.TrueStrengthIndex(CalculationInfo); 
            // Raising the flag afterwards makes later calls skip the setup block.
            CalculationInfo.IsResultHavingValue = true;
        }
    }
}
