using System;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Algo.API;
using MelnoNor.Trading.Indicators;
using MelnoNor.Algo.Internal.Tools;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// AccumulativeSwingIndex.html
    /// </summary>
    [Indicator("AccumulativeSwingIndex", IsOverlay = false, IndicatorGroup = "Index")]
    public class AccumulativeSwingIndex : AlgoIndicator
    {
        private int limitValue;
        [InputParameter("LimitValue", DefaultValue = 12)]
        public int LimitValue { get { return limitValue; } set { limitValue = value; } }

        private IIndicatorDataSeries asi;
        [OutputParameter("AccumulativeSwingIndex", Color = "Red", Thickness = 1)]
        public IIndicatorDataSeries ASI { get { return asi; } set { asi = value; } }


        
        /// <summary>
        /// Persists across Calculate calls; its IsResultHavingValue flag separates the first full
        /// pass from later incremental passes.
        /// </summary>
        private AccumulativeSwingIndexInfo calculationInfo;
        public AccumulativeSwingIndexInfo CalculationInfo { get { return calculationInfo; } set { calculationInfo = value; } }
        
        public AccumulativeSwingIndex()
        {
            CalculationInfo = new AccumulativeSwingIndexInfo();
        }

        /// <summary>
        /// On the first call, inputs are bound and the calculation starts at record 2. Later calls
        /// start two rows past the output count, which keeps the same two-row offset.
        /// </summary>
        public override void Calculate()
        {
            if (!CalculationInfo.IsResultHavingValue)
            {
                // Inputs are copied only before the first result, so changing LimitValue
                // afterwards does not affect this instance.
                CalculationInfo.CalculationPeriod = LimitValue;
                CalculationInfo.CalculationSource = CalculationSource.Candle;
                CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.OutputSeries = ASI;

            }
            ///The record last row to calcualte is the last row of Main Series Record.
            CalculationInfo.CalculationLimitCount = MainSeries.Count;

            ///For First Calcualtion, the calculating procdure must pass through one row in order to carry out the next calcuation.  So this calcualtion always starts with 2 records.
            CalculationInfo.CalcualtionRecordStartIndex = CalculationInfo.IsResultHavingValue ? ASI.Count + 2 : 2;

            FinancialCalculators.Index.AccumulativeSwingIndex(CalculationInfo);

            // Set after the calculator returns, so an exception there leaves the next call to
            // retry from the first-pass state.
            CalculationInfo.IsResultHavingValue = true;
        }
    }
}
