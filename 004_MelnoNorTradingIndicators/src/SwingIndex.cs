/*
 * Computes a swing index into the SI series, with a limit-move value as its only input. On the
 * first run Calculate stores that value as CalculationPeriod in a SwingIndexInfo, with mode None
 * and source Open. On each call it then updates the bar limit and start index and calls
 * Index.SwingIndex.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading.FinancialCalculators;

namespace MelnoNor.Trading.Indicators
{
    [Indicator("SwingIndex", IsOverlay = false, IndicatorGroup = "Index")]
    public class SwingIndex : AlgoIndicator
    {
        private int _limitMoveValue;
        private IIndicatorDataSeries _si;
        private SwingIndexInfo _calculationInfo;

        public SwingIndex()
        {
            CalculationInfo = new SwingIndexInfo();
        }

        [InputParameter("LimitMoveValue", DefaultValue = 12)]
        public int LimitMoveValue
        {
            get { return _limitMoveValue; }
            set { _limitMoveValue = value; }
        }
        
        [OutputParameter("SwingIndex", Color = "Red", Thickness = 1f)]
        public IIndicatorDataSeries SI
        {
            get { return _si; }
            set { _si = value; }
        }

        public SwingIndexInfo CalculationInfo
        {
            get { return _calculationInfo; }
            set { _calculationInfo = value; }
        }

        public override void Calculate()
        {
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.CalculationPeriod = LimitMoveValue;
                CalculationInfo.CalculationSource = CalculationSource.Open;
                CalculationInfo.CalculationMode = IndicatorCalculationMode.None;
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.OutputSeries = SI;
            }
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // The start index uses a fixed offset of 2, not the limit-move value: it is 2 on the
            // first run and SI.Count + 2 afterwards, for example 52 when SI already holds 50
            // values.
            CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsResultHavingValue ? SI.Count + 2 : 2;
            Index.SwingIndex(CalculationInfo);
            CalculationInfo.IsResultHavingValue = true;
        }
    }
}
