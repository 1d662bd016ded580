/*
 * Provides a single HighMinusLow series drawn in its own pane rather than over price, computed by
 * Bands.HighMinusLow from a HighMinusLowInfo created in the constructor. There are no input
 * parameters: source and mode are fixed on the first call, and no period is involved.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.Algorithm;
using MelnoNor.Algo.API.Collections;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators.Predefined.Indicators.Bands
{
    [Indicator("HighMinusLow", IsOverlay = false, IndicatorGroup = "Bands")]
    public class HighMinusLow : AlgoIndicator
    {
        public HighMinusLow()
        {
            CalculationInfo = new HighMinusLowInfo();
        }

        IIndicatorDataSeries _HML = null;
        [OutputParameter("HighMinusLow", Color = "Red", Thickness = 1)]
        public IIndicatorDataSeries HML
        {
            get { return _HML; }
            set { _HML = value; }
        }

        HighMinusLowInfo _calculationInfo;
        public HighMinusLowInfo CalculationInfo
        {
            get { return _calculationInfo; }
            set { _calculationInfo = value; }
        }

        public override void Calculate()
        {
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.CalculationSource = CalculationSource.Close;
                // The mode is set to HML here, whereas the other band indicators use a price mode.
                CalculationInfo.CalculationMode = IndicatorCalculationMode.HML;

                CalculationInfo.HMLSeries = HML;
            }

            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // With no period, the first pass starts at 0, and later passes start at the count
            // already in HML, so 120 stored values give 120.
            CalculationInfo.CalcualtionRecordStartIndex =
                CalculationInfo.IsResultHavingValue ?
                HML.Count :
                0;

            MelnoNor.Trading.FinancialCalculators.Bands.HighMinusLow(CalculationInfo);
            // Because the flag is raised only after the calculator returns, the series binding
            // runs again if that call throws.
            CalculationInfo.IsResultHavingValue = true;

        }
    }
}
