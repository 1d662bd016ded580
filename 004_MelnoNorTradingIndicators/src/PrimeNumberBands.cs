/*
 * Defines a prime-number band overlay with upper and lower outputs, computed by
 * Bands.PrimeNumberbands from a PrimeNumberBandsInfo created in the constructor. The class is
 * abstract and has default internal access, so it runs only through a subclass in the same
 * assembly. It takes no inputs: the source is fixed to Close and no period is set.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.Algorithm;
using MelnoNor.Algo.API.Collections;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    [Indicator("PrimeNumberBands", IsOverlay = true, IndicatorGroup = "Bands")]
    abstract class PrimeNumberBands : AlgoIndicator
    {
        public PrimeNumberBands()
        {
            CalculationInfo = new PrimeNumberBandsInfo();
        }

        IIndicatorDataSeries _primUpper = null;
        [OutputParameter("PrimeNumberBandsUpperBand", Color = "Red", Thickness = 1)]

        public IIndicatorDataSeries PrimeUpper
        {
            get { return _primUpper; }
            set { _primUpper = value; }
        }

        IIndicatorDataSeries _primLower = null;
        [OutputParameter("PrimeNumberBandsLowerBand", Color = "Red", Thickness = 1)]

        public IIndicatorDataSeries PrimLower
        {
            get { return _primLower; }
            set { _primLower = value; }
        }

        PrimeNumberBandsInfo _calculationInfo;
        public PrimeNumberBandsInfo CalculationInfo
        {
            get { return _calculationInfo; }
            set { _calculationInfo = value; }
        }

        public override void Calculate()
        {
            if (!CalculationInfo.IsResultHavingValue)
            {
                // Only the source, mode and series are bound here; CalculationPeriod is never
                // assigned by this class.
                CalculationInfo.CalculationSource = CalculationSource.Close;
                CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;

                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.UpperSeries = PrimeUpper;
                CalculationInfo.LowerSeries = PrimLower;
            }

            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // The first pass starts at 0, and later passes start at PrimeUpper.Count, so 75 stored
            // upper values give 75.
            CalculationInfo.CalcualtionRecordStartIndex =
                CalculationInfo.IsResultHavingValue ?
                PrimeUpper.Count :
                0;

            MelnoNor.Trading.FinancialCalculators.Bands.PrimeNumberbands(CalculationInfo);
            // The flag is set after the calculator returns, so a failed first run leaves the
            // binding to be repeated.
            CalculationInfo.IsResultHavingValue = true;

        }
    }
}
