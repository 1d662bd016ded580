using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading.FinancialCalculators;

namespace MelnoNor.Trading.Indicators
{
    /// <summary>
    /// The FCO indicator is useful because it gives us a picture of the overall price action for the currency that we are trading and it can also act as a momentum indicator.
    /// Use of the FCO to enter the market:
    /// The FCO crosses above 50 and turns upwards, this indicates that the market is trending upward / bullishly and that it is an opportunity to buy.
    /// The FCO crosses below 50 and turns downwards, this indicates that the market is trending downward / bearishly and that it is an opportunity to sell.
    /// The FCO can also denote that momentum is getting stronger. The rate at which the FCO rises or falls can indicate how fast the price of the currency’s increasing or decreasing.
    /// This can be useful to know when you are deciding whether or not to take profit on your open positions.
    /// </summary>
    [Indicator("FractalChaosOscllator", IsOverlay = false, IndicatorGroup = "Volatality")]
    abstract class FractalChaosOscllator : AlgoIndicator
    {
        #region Private Variables 
        int period =0;

        IIndicatorDataSeries chaosOscllator;

        IndicatorCalculationInfo_9Result calculationInfo;
        #endregion 

        #region Default Constructor 
        public FractalChaosOscllator()
        {
            Initialize();
            // Assigned before CalculationPeriod is copied, so the calculator sees 8. A later
            // change to Period is not passed on, because Calculate never recopies it.
            Period = 8;
            CalculationInfo = new IndicatorCalculationInfo_9Result();
            CalculationInfo.IsCalculatedFully = false;
            CalculationInfo.CalculationPeriod = Period;
            CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
        }
        #endregion 

        #region Input-Output Parameters 
        [InputParameter("Period", DefaultValue = 8)]
        public int Period { get => period; set => period =value; }
         
        [OutputParameter("FractalChaosOscllator", Color = "Red", Thickness = 1)]
        public IIndicatorDataSeries ChaosOscllator { get => chaosOscllator; set => chaosOscllator = value; }

        public IndicatorCalculationInfo_9Result CalculationInfo { get => calculationInfo; set => calculationInfo = value; } 

        #endregion  
        #region Calculate 
        public override void Calculate()
        { 
            // Inputs and output are rebound on every call rather than only on the first pass.
            CalculationInfo.MainSeries = MainSeries;
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            CalculationInfo.Result1 = ChaosOscllator;
            // Reset to false on every call, so the main bar series is always the input here.
            CalculationInfo.IsExternalRefernce = false;
            // Starts at record 2 on the first pass, then resumes at the output count with no
            // period offset.
            CalculationInfo.CalcualtionRecordStartIndex = (CalculationInfo.IsCalculatedFully) ? ChaosOscllator.Count : 2;
            Volatality.FractalChaosOscillators(CalculationInfo);
            // Later calls resume from the current output count.
            CalculationInfo.IsCalculatedFully = true;
        }
        #endregion 
    }
}
