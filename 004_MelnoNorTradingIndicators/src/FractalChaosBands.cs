using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading.FinancialCalculators;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// The FCB effectively tell us when the market is going to change direction and if the current trend is about to slow down or not.
    /// how to interpret the Indicator
    /// Buy signal executes when the high price of a candle is lower than the low of an up fractal.
    /// Sell signal executes when the low price of a candle is greater than the high of a down fractal.
    /// </summary>
    [Indicator("FractalChaosBands", IsOverlay = true, IndicatorGroup = "Volatality")]
    abstract class FractalChaosBands : AlgoIndicator
    {
        #region Private Variables 
        int period;
        IIndicatorDataSeries chaosHighBands;
        IIndicatorDataSeries chaosLowBands;
        IndicatorCalculationInfo_2Output_20SeriesRequired calculationInfo;
        #endregion 

        #region Default Constructor 
        public FractalChaosBands()
        {
            Initialize();
            // Set before CalculationPeriod is copied below, so the calculator gets 14 regardless
            // of any later input.
            Period = 14;
            CalculationInfo = new IndicatorCalculationInfo_2Output_20SeriesRequired();
            CalculationInfo.IsCalculatedFully = false;
            CalculationInfo.CalculationPeriod = Period;
            CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
        }
        #endregion 

        #region Input-Output Parameters 
        [InputParameter("Period", DefaultValue = 14)]
        public int Period { get => period; set => period = value; }

        [OutputParameter("FractalChaosHighBands", Color = "Red", Thickness = 1)]
        public IIndicatorDataSeries ChaosHighBands { get => chaosHighBands; set => chaosHighBands = value; }

        [OutputParameter("FractalChaosLowBands", Color = "Blue", Thickness = 1)]
        public IIndicatorDataSeries ChaosLowBands { get => chaosLowBands; set => chaosLowBands = value; }

        public IndicatorCalculationInfo_2Output_20SeriesRequired CalculationInfo { get => calculationInfo; set => calculationInfo = value; }

        #endregion  
        #region Calculate 
        public override void Calculate()
        {
            // Series and limits are rebound on every call, but the period is only read in the
            // constructor, so changing Period later does not change CalculationPeriod.
            CalculationInfo.MainSeries = MainSeries;
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            CalculationInfo.Result1 = ChaosHighBands;
            CalculationInfo.Result2 = ChaosLowBands;
            // The start index is offset by the period. For example, Period 14 with 10 values
            // output resumes at record 24. It is keyed to the High band count only.
            CalculationInfo.CalcualtionRecordStartIndex = (CalculationInfo.IsCalculatedFully) ? ChaosHighBands.Count + CalculationInfo.CalculationPeriod : CalculationInfo.CalculationPeriod;
            Volatality.FractalChaosBands(CalculationInfo);
            // This class uses IsCalculatedFully rather than IsResultHavingValue to switch to
            // incremental mode.
            CalculationInfo.IsCalculatedFully = true;
        }
        #endregion
    } 
}
