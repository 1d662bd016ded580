/*
 * Provides a high/low band overlay with one Period input and upper, middle and lower outputs,
 * computed by Bands.HighLowBands from a HighLowBandsInfo created once in the constructor. Unlike
 * the other band indicators, it does not expose the source as an input: it is fixed to closing
 * price on the first call.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.Algorithm;
using MelnoNor.Algo.API.Collections;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    [Indicator("HighLowBands", IsOverlay = true, IndicatorGroup = "Bands")]
    public class HighLowBands : AlgoIndicator
    {
        public HighLowBands()
        {
            CalculationInfo = new HighLowBandsInfo();
        }

        int period;
        [InputParameter("Periods", DefaultValue = 14)]
        public int Period { get { return period; } set { period = value; } }

        IIndicatorDataSeries _hlUpper = null;
        [OutputParameter("HighLowBandsUpperBand", Color = "Red", Thickness = 1)]
        public IIndicatorDataSeries HLUpper { get => _hlUpper; set => _hlUpper = value; }

        IIndicatorDataSeries _hlLower = null;
        [OutputParameter("HighLowBandsLowerBand", Color = "Red", Thickness = 1)]
        public IIndicatorDataSeries HLLower { get => _hlLower; set => _hlLower = value; }

        IIndicatorDataSeries _hlMiddle = null;
        [OutputParameter("HighLowBandsMiddleBand", Color = "Red", Thickness = 1)]
        public IIndicatorDataSeries HLMiddle { get => _hlMiddle; set => _hlMiddle = value; }

        HighLowBandsInfo calculationInfo;
        public HighLowBandsInfo CalculationInfo { get => calculationInfo; set => calculationInfo = value; }


        public override void Calculate()
        {
            // Period and the three series are copied only on this first pass, while the source and
            // mode are hard-coded to Close and ClosePrice.
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.CalculationPeriod = Period;
                CalculationInfo.CalculationSource = CalculationSource.Close;
                CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
                CalculationInfo.MainSeries = MainSeries;
                // The info object names its outputs Top, Middle and Bottom; they map to HLUpper,
                // HLMiddle and HLLower.
                CalculationInfo.TopSeries = HLUpper;
                CalculationInfo.MiddleSeries = HLMiddle;
                CalculationInfo.BottomSeries = HLLower;
            }
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // The resume point counts HLUpper. Period 10 with 40 upper values gives 50, and the
            // first pass starts at 10.
            CalculationInfo.CalcualtionRecordStartIndex =
                CalculationInfo.IsResultHavingValue ?
                (HLUpper.Count + CalculationInfo.CalculationPeriod) :
                CalculationInfo.CalculationPeriod;

            MelnoNor.Trading.FinancialCalculators.Bands.HighLowBands(CalculationInfo);
            // Setting the flag last means that if the calculator throws, the next call binds the
            // settings again.
            CalculationInfo.IsResultHavingValue = true;
        }
    }
}
