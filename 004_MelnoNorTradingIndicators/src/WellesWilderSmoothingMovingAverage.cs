/*
 * Draws a Welles Wilder smoothing average over the price chart, computed from a chosen price
 * source. One WellesWilderSmoothingAverageInfo object persists across calls. The first call loads
 * it with the period, source, derived mode, the WWSMA output and the main series. Every call then
 * refreshes the bar limit and start index and calls
 * FinancialCalculators.MovingAverage.WellesWilderSmoothingMovingAverage. The object's flag
 * distinguishes the first full pass from incremental ones.
 */
using System;
using System.Linq;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Algo.API.Data;
using MelnoNor.Trading;


namespace MelnoNor.Trading.Indicators
{
    [IndicatorAttribute("WellesWilderSmoothingAverage", IsOverlay = true, IndicatorGroup = "MovingAverage")]
    public class WellesWilderSmoothingMovingAverage : AlgoIndicator
    {

        private CalculationSource _CalculationSource_;
        private int _CalculationPeriod_;
        private IIndicatorDataSeries _WWSMA_;
        private WellesWilderSmoothingAverageInfo _CalculationInfo_;

        public WellesWilderSmoothingMovingAverage()
        {
            CalculationInfo = new WellesWilderSmoothingAverageInfo();
        }

        [InputParameterAttribute("Source", DefaultValue = CalculationSource.Close)]
        public CalculationSource Source { get { return _CalculationSource_; } set { _CalculationSource_ = value; } }

        [InputParameterAttribute("Period", DefaultValue = 14)]
        public int Period { get { return _CalculationPeriod_; } set { _CalculationPeriod_ = value; } }


        [OutputParameterAttribute("WellesWilderSmoothingAverage", Color = "Pink", Thickness = 1)]
        public IIndicatorDataSeries WWSMA { get { return _WWSMA_; } set { _WWSMA_ = value; } }


        public WellesWilderSmoothingAverageInfo CalculationInfo
        {
            get
            {
                return _CalculationInfo_;
            }

            set
            {
                _CalculationInfo_ = value;
            }
        }



        public override void Calculate()
        {
            // Inputs are copied only on the first pass. Changing Source or Period later has no
            // effect on the calculation.
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.CalculationPeriod = Period;
                CalculationInfo.CalculationSource = Source;
                // The mode is derived from the selected Source, so the two cannot disagree.
                CalculationInfo.CalculationMode = IndicatorDataInfo.GetMode(Source);
                // This info type takes its output through WWSMMAOutputSeries.
                CalculationInfo.WWSMMAOutputSeries = WWSMA;
                CalculationInfo.MainSeries = MainSeries;
            }
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // With Period 14, the first pass starts at 14. Once WWSMA holds 50 values, the next
            // pass starts at 64.
            CalculationInfo.CalcualtionRecordStartIndex = (CalculationInfo.IsResultHavingValue) ? ((CalculationInfo.CalculationPeriod) + WWSMA.Count) : CalculationInfo.CalculationPeriod;
            FinancialCalculators.MovingAverage.WellesWilderSmoothingMovingAverage(CalculationInfo);


            // The flag is raised only after the calculator returns, so a failed run repeats the
            // full setup next time.
            CalculationInfo.IsResultHavingValue = true;

        }
    }


}
