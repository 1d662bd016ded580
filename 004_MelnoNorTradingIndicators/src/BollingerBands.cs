/*
 * Provides a Bollinger Bands overlay with four inputs and three output series, and hands all of
 * the arithmetic to Bands.BollingerBands in the financial calculators. A single BollingerBandsInfo
 * is kept for the indicator's lifetime. The first Calculate call loads the settings and series
 * into it, and those values carry over to every later call. On each call the bar limit and start
 * index are refreshed. The IsResultHavingValue flag separates the first pass from later ones.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.Algorithm;
using MelnoNor.Algo.API.Collections;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Algo.API.Data;

namespace MelnoNor.Trading.Indicators
{
    [Indicator("BollingerBands", IsOverlay = true, IndicatorGroup = "Bands")]
    public class BollingerBands : AlgoIndicator
    {
        /// <summary>
        /// The info object is created once here and reused by every Calculate call, which is what
        /// lets its first-pass flag survive between calls.
        /// </summary>
        public BollingerBands()
        {
            CalculationInfo = new BollingerBandsInfo();
        }

        CalculationSource _source;
        [InputParameter("Source", DefaultValue = CalculationSource.Typical)]
        public CalculationSource Source { get => _source; set => _source = value; }

        int _period;
        [InputParameter("Periods", DefaultValue = 14)]
        public int Period { get => _period; set => _period = value; }

        /// <summary>
        /// This is an int, so only whole numbers can be entered; the declared default is 2.
        /// </summary>
        int _standardDeviation;
        [InputParameter("StandardDeviation", DefaultValue = 2)]
        public int StandardDeviation { get => _standardDeviation; set => _standardDeviation = value; }


        MovingAverageType _maType;
        [InputParameter("MAType", DefaultValue = MovingAverageType.EMA)]
        public MovingAverageType MAType { get => _maType; set => _maType = value; }


        IIndicatorDataSeries _bbUpper = null;
        [OutputParameter("BollingerUpperBand",Color="Red",Thickness=1)]
        public IIndicatorDataSeries BBUpper { get => _bbUpper; set => _bbUpper = value; }

        IIndicatorDataSeries _bbLower = null;
        [OutputParameter("BollingerLowerBand", Color="Red",Thickness=1)]
        public IIndicatorDataSeries BBLower { get => _bbLower; set => _bbLower = value; }


        IIndicatorDataSeries _bbMiddle = null;
        [OutputParameter("BollingerMiddleBand",Color="Red",Thickness=1)]
        public IIndicatorDataSeries BBMiddle { get => _bbMiddle; set => _bbMiddle = value; }

        private BollingerBandsInfo _calculationInfo;

        public BollingerBandsInfo CalculationInfo
        {
            get { return _calculationInfo; }
            set { _calculationInfo = value; }
        }

        public override void Calculate()
        {
            // Settings are bound only before the first result exists. Changing Period, Source,
            // StandardDeviation or MAType afterwards does not reach CalculationInfo, because this
            // instance keeps the values it copied.
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.CalculationPeriod = Period;
                CalculationInfo.CalculationSource = Source;
                // The mode is not a separate input but is derived from Source by
                // IndicatorDataInfo.GetMode.
                CalculationInfo.CalculationMode = IndicatorDataInfo.GetMode(Source);
                CalculationInfo.MAType = MAType;
                CalculationInfo.StandardDeviation = StandardDeviation;

                CalculationInfo.MainSeries = MainSeries;
                // The band outputs are interface references, so the info object holds the same
                // series instances the indicator exposes.
                CalculationInfo.UpperSeries = BBUpper;
                CalculationInfo.LowerSeries = BBLower;
                CalculationInfo.MiddleSeries = BBMiddle;
            }

            // This is refreshed on every call, unlike the settings, so it follows the current
            // number of bars in MainSeries.
            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // On the first pass the start is CalculationPeriod, which is 14 with the default.
            // Later passes add the values already held in BBUpper, so Period 14 with 100 upper
            // values gives 114.
            CalculationInfo.CalcualtionRecordStartIndex =
                CalculationInfo.IsResultHavingValue ?
                BBUpper.Count + CalculationInfo.CalculationPeriod :
                CalculationInfo.CalculationPeriod;

           MelnoNor.Trading.FinancialCalculators.Bands.BollingerBands(CalculationInfo);
            // The flag is raised only after the calculator returns. If the calculator throws, the
            // flag stays false and the next call rebinds everything.
            CalculationInfo.IsResultHavingValue = true;
        }
    }
}
