/*
 * Drives a three-band channel over the main bar series by handing a DonChainChannelInidcatorInfo
 * object to Volatality.DonChainChannelInidcator. The first Calculate call wires the period, the
 * bar series and the upper, lower and middle output series into that object. Every call then sets
 * the bar count and a start record and runs the calculator. Finally it sets the flag that makes
 * later calls resume instead of recomputing from the start.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Trading.FinancialCalculators;

namespace MelnoNor.Trading.Indicators
{
    [Indicator("DonChainChannelInidcator", IsOverlay = true, IndicatorGroup = "Volatality")]
    public class DonChainChannelInidcator : AlgoIndicator
    {
        #region Private Variables 
        int period;
        IIndicatorDataSeries middleDonChain;
        IIndicatorDataSeries upperDonChain;
        IIndicatorDataSeries lowerDonChain; 
        DonChainChannelInidcatorInfo calculationInfo;
        #endregion 

        #region Default Constructor 
        public DonChainChannelInidcator()
        {
            CalculationInfo = new DonChainChannelInidcatorInfo();
        }
        #endregion 

        #region Input-Output Parameters 
        [InputParameter("Periods", DefaultValue = 20)]
        public int Period { get => period; set => period = value; }

        [OutputParameter("DonChainChanneMiddle", Color = "Yellow", Thickness = 1)]
        public IIndicatorDataSeries MiddleDonChain { get => middleDonChain; set => middleDonChain = value; }

        [OutputParameter("DonChainChanneUpper", Color = "Red", Thickness = 1)]
        public IIndicatorDataSeries UpperDonChain { get => upperDonChain; set => upperDonChain = value; }

        [OutputParameter("DonChainChanneLower", Color = "Blue", Thickness = 1)]
        public IIndicatorDataSeries LowerDonChain { get => lowerDonChain; set => lowerDonChain = value; }
        public DonChainChannelInidcatorInfo CalculationInfo { get => calculationInfo; set => calculationInfo = value; }

        #endregion  
        #region Calculate 
        public override void Calculate()
        {
            // Setup runs only while the flag is clear, so a Period changed after the first
            // successful pass is not copied into the calculation object.
            if (!CalculationInfo.IsResultHavingValue)
            {
                //initialize the indicator with required values 
                CalculationInfo.CalculationPeriod = Period;
                CalculationInfo.CalculationSource = CalculationSource.MainBarData;
                CalculationInfo.CalculationMode = IndicatorCalculationMode.ClosePrice;
                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.UpperSeries = UpperDonChain;
                CalculationInfo.LowerSeries = LowerDonChain;
                CalculationInfo.MiddleSeries = MiddleDonChain;
            }
            // This is refreshed on every call so that each run can reach the newest bar.
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // The start record is offset by the period. With Period 20 the first pass starts at
            // 20, and once UpperDonChain holds 50 values the next pass starts at 70. Only the
            // upper series is counted, so the resume point follows that series alone.
            CalculationInfo.CalcualtionRecordStartIndex = (CalculationInfo.IsResultHavingValue) ? UpperDonChain.Count + CalculationInfo.CalculationPeriod : CalculationInfo.CalculationPeriod;
            //Perform the Required Calculations 
            Volatality.DonChainChannelInidcator(CalculationInfo);
            CalculationInfo.IsResultHavingValue = true;
        }
        #endregion 
    } 
}
