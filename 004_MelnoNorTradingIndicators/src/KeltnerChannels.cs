/*
 * Provides a Keltner Channels overlay whose values come from Bands.KeltnerChannels through a
 * KeltnerChannelsInfo created once in the constructor. Only Source and Period are configurable. On
 * the first Calculate call they are copied into the info along with the main series and the three
 * outputs. On every call the bar limit and start index are refreshed. The first-pass flag is
 * raised after each calculator run, so later calls reuse the stored settings and series.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.Algorithm;
using MelnoNor.Algo.API.Collections;
using MelnoNor.Algo.API.Indicators;
using MelnoNor.Algo.API.Data;

namespace MelnoNor.Trading.Indicators
{
    [Indicator("KeltnerChannels", IsOverlay = true, IndicatorGroup = "Bands")]
    public class KeltnerChannels : AlgoIndicator
    {
        public KeltnerChannels()
        {
            CalculationInfo = new KeltnerChannelsInfo();
        }

        CalculationSource _source;
        [InputParameter("Source", DefaultValue = CalculationSource.Typical)]
        public CalculationSource Source { get => _source; set => _source = value; }

        int _period;
        [InputParameter("Periods", DefaultValue = 14)]
        public int Period { get => _period; set => _period = value; }

        IIndicatorDataSeries _keltnerBase = null;
        [OutputParameter("keltnerBaseChannel", Color = "Red", Thickness = 1)]
        public IIndicatorDataSeries KeltnerBase { get => _keltnerBase; set => _keltnerBase = value; }

        IIndicatorDataSeries _keltnerUpper = null;
        [OutputParameter("keltnerUpperChannel", Color = "Blue", Thickness = 1)]
        public IIndicatorDataSeries keltnerUpper { get => _keltnerUpper; set => _keltnerUpper = value; }

        IIndicatorDataSeries _keltnerLower = null;
        [OutputParameter("keltnerLowerChannel", Color = "Green", Thickness = 1)]
        public IIndicatorDataSeries KeltnerLower { get => _keltnerLower; set => _keltnerLower = value; }

        KeltnerChannelsInfo _calculationInfo;
        public KeltnerChannelsInfo CalculationInfo
        {
            get { return _calculationInfo; }
            set { _calculationInfo = value; }
        }

        public override void Calculate()
        {
            if (!CalculationInfo.IsResultHavingValue)
            {
                CalculationInfo.CalculationPeriod = Period;
                CalculationInfo.CalculationSource = Source;
                // The mode follows from Source through IndicatorDataInfo.GetMode. No
                // moving-average type or width multiplier is passed to this calculator.
                CalculationInfo.CalculationMode = IndicatorDataInfo.GetMode(Source);

                CalculationInfo.MainSeries = MainSeries;
                CalculationInfo.UpperSeries = keltnerUpper;
                CalculationInfo.LowerSeries = KeltnerLower;
                // The base channel is handed over as the middle series of the info object.
                CalculationInfo.MiddleSeries = KeltnerBase;
            }

            CalculationInfo.CalculationLimitCount = MainSeries.Count;
            // Unlike the Bollinger and high/low indicators, the resume point counts KeltnerBase,
            // the middle output. Period 14 with 50 base values gives 64, and the first pass starts
            // at 14.
            CalculationInfo.CalcualtionRecordStartIndex =
                CalculationInfo.IsResultHavingValue ?
                KeltnerBase.Count + CalculationInfo.CalculationPeriod :
                CalculationInfo.CalculationPeriod;

            MelnoNor.Trading.FinancialCalculators.Bands.KeltnerChannels(CalculationInfo);
            // The flag is raised only after a successful run. A throwing calculator leaves it
            // false, so the next call binds the settings again.
            CalculationInfo.IsResultHavingValue = true;
        }
    }
}
