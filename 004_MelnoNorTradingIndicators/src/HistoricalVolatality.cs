/*
 * Computes a volatility series from closing prices by passing a HistoricalVolatilityInfo object to
 * Volatality.HistoricalVolatility. The first Calculate call loads the period, the bar series and
 * the output series into the object. Each call then updates the bar count and start record, runs
 * the calculation, and flags the object as holding results. The resume point is read from the
 * object's intermediate series rather than from the output.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading.FinancialCalculators;

namespace MelnoNor.Trading.Indicators
{
    [Indicator("HistoricalVolatality", IsOverlay = false, IndicatorGroup = "Volatality")]
    public class HistoricalVolatality : AlgoIndicator
    {
        #region Private Variables 
        int period;
        IIndicatorDataSeries historicalVolatalityData;
        /// <summary>
        /// This object is kept for the indicator's lifetime; its intermediate series and
        /// has-results flag decide where each later call resumes.
        /// </summary>
        HistoricalVolatilityInfo calculationInfo;
        #endregion 

        #region Default Constructor 
        public HistoricalVolatality()
        {
            CalculationInfo = new HistoricalVolatilityInfo();
        }
        #endregion 

        #region Input-Output Parameters 
        [InputParameter("Periods", DefaultValue = 8)]
        public int Period { get => period; set => period = value; }


        [OutputParameter("HistoricalVolatality", Color = "Red", Thickness = 1)]
        public IIndicatorDataSeries HistoricalVolatalityData { get => historicalVolatalityData; set => historicalVolatalityData = value; }

        public HistoricalVolatilityInfo CalculationInfo { get => calculationInfo; set => calculationInfo = value; }
        #endregion  
        #region Calculate 
        public override void Calculate()
        {
            // Period is copied only while the flag is clear, so a change after the first
            // successful pass is not seen.
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.CalculationPeriod = Period;
                CalculationInfo.CalculationSource = CalculationSource.MainBarData;
                CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.OutputSeries = HistoricalVolatalityData;
            }
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // Starts at record 2 on the first pass, then at the count of log returns plus 2. For
            // example, 30 returns already worked out resume at record 32.
            CalculationInfo.CalcualtionRecordStartIndex = (CalculationInfo.IsResultHavingValue) ? CalculationInfo.InterMediateseries.Count + 2 : 2;
            //perform the Required Calculations 
            Volatality.HistoricalVolatility(CalculationInfo);
            // This is reached only if the calculation returns normally; an exception leaves the
            // flag clear, so the next call starts again at record 2.
            CalculationInfo.IsResultHavingValue = true;
        }
        #endregion 
    } 
}
