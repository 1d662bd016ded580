/*
 * Feeds the main bar series to Volatality.ChaikinVolatalityInidcator through a
 * ChaikinVolatalityInidcatorInfo object that lives as long as the indicator. Calculate fills in
 * the object's settings and the Chaikin output series on the first pass. On every call it then
 * refreshes the bar count and the record to start from, runs the calculator, and marks the object
 * as having results. Because of that flag, later calls carry on from where the output ends instead
 * of starting over.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading.FinancialCalculators;

namespace MelnoNor.Trading.Indicators
{
    [Indicator("ChaikinVolatalityInidcator", IsOverlay = false, IndicatorGroup = "Volatality")]
    public class ChaikinVolatalityInidcator : AlgoIndicator
    {
        #region Private Variables 
        int period;
        int roc;
        MovingAverageType maType;
        IIndicatorDataSeries chaikin;
        /// <summary>
        /// Holds the settings and the has-results flag between Calculate calls; the incremental
        /// restart depends on this state.
        /// </summary>
        ChaikinVolatalityInidcatorInfo calculationInfo;
        #endregion 

        #region Default Constructor 
        public ChaikinVolatalityInidcator()
        {
            CalculationInfo = new ChaikinVolatalityInidcatorInfo();
        }
        #endregion 

        #region Input-Output Parameters 

        [InputParameter("Periods", DefaultValue = 14)]
        public int Period { get => period; set => period = value; }

        [InputParameter("Rate Of Change", DefaultValue = 10)]
        public int ROC { get => roc; set => roc = value; }

        [InputParameter("MAType", DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType MAType { get => maType; set => maType = value; }

        [OutputParameter("ChaikinVolatality", Color = "Red", Thickness = 1)]
        public IIndicatorDataSeries Chaikin { get => chaikin; set => chaikin = value; }

        public ChaikinVolatalityInidcatorInfo CalculationInfo { get => calculationInfo; set => calculationInfo = value; }
        #endregion  
        #region Calculate 
        public override void Calculate()
        {
            // Inputs are copied only while the flag is clear, so changing Period, ROC or MAType
            // after a successful pass does not reach the calculator.
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.CalculationPeriod = Period;
                CalculationInfo.CalculationSource = CalculationSource.MainBarData;
                CalculationInfo.CalculationMode = IndicatorCalculationMode.HML;
                CalculationInfo.ROC = ROC;
                CalculationInfo.MAType = MAType;
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.OutputSeries = Chaikin;
            }
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // The first pass starts at record 0. Later passes start at the number of values
            // already in Chaikin, so with 100 values written the next run starts at record 100.
            CalculationInfo.CalcualtionRecordStartIndex = (CalculationInfo.IsResultHavingValue) ? Chaikin.Count : 0;
            //perform the Required Calculations 
            Volatality.ChaikinVolatalityInidcator(CalculationInfo);
            // This is set only after the calculator returns, so if it throws, the next call redoes
            // the setup and starts again from record 0.
            CalculationInfo.IsResultHavingValue = true;
        }
        #endregion 
    } 
}
