/*
 * Holds the periods, two named series and the outputs for a MACD histogram calculation. The short
 * period is the inherited CalculationPeriod, while the long and signal periods are stored here.
 * The interface maps all three as ShortPeriod, LongPeriod and SignalPeriod. ShortSeries and
 * LongSeries are created with the object through IndicatorDataHelper. MACDSeries and SignalSeries
 * are null until assigned.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class MACDHistogramInfo : IndicatorCalculationInfoBase,IMacdHistogram
    {

        /// <summary>
        /// Readonly references made once at construction, so code can fill them but never replace
        /// them. IMacdHistogram exposes neither.
        /// </summary>
        public readonly IIndicatorDataSeries ShortSeries=IndicatorDataHelper.CreateIndicatorDataSeries("ShortSeries");
        public readonly IIndicatorDataSeries LongSeries=IndicatorDataHelper.CreateIndicatorDataSeries("LongSeries");
        private  readonly IndicatorInputSeries macdHistogramInputSeries = new IndicatorInputSeries();
        public IndicatorInputSeries MACDHistogramInputSeries
        {
            get
            {
                return macdHistogramInputSeries;
            }
        }

        /// <summary>
        /// Stored as given with no check; IMacdHistogram reads it as SignalPeriod.
        /// </summary>
        private int calcualtionSignalPeriods;
        public int CalcualtionSignalPeriods
        {
            get { return calcualtionSignalPeriods; }
            set { calcualtionSignalPeriods = value; }
        }

        private int calcualtionLongPeriod;
        public int CalcualtionLongPeriod
        {
            get { return calcualtionLongPeriod; }
            set { calcualtionLongPeriod = value; }
        }

        private IIndicatorDataSeries macdSeries;


        /// <summary>
        /// Published under the label HistogramMACDSeries and handed out as Histogram through the
        /// interface below.
        /// </summary>
        [OutputParameter("HistogramMACDSeries")]
        public IIndicatorDataSeries MACDSeries
        {
            get { return macdSeries; }
            set { macdSeries = value; }
        }

        private IIndicatorDataSeries signalSeries;
        [OutputParameter("SignalSeries")]
        public IIndicatorDataSeries SignalSeries
        {
            get { return signalSeries; }
            set { signalSeries = value; }
        }

        int IMacdHistogram.LongPeriod { get { return CalcualtionLongPeriod; } }
        /// <summary>
        /// Comes from the base CalculationPeriod, so setting the base period is how a caller sets
        /// the short period here.
        /// </summary>
        int IMacdHistogram.ShortPeriod { get { return CalculationPeriod; } }
        int IMacdHistogram.SignalPeriod { get { return CalcualtionSignalPeriods; } }

        IChartDataSeries IMacdHistogram.MainSeries { get { return MainSeries; } }
        IIndicatorDataSeries IMacdHistogram.Histogram { get { return MACDSeries; } }
        IIndicatorDataSeries IMacdHistogram.Signal { get { return SignalSeries; } }

    } 
    

}
