/*
 * Holds the periods, two construction-time series and three output series for a MACD calculation.
 * The short period is the inherited CalculationPeriod, and the long and signal periods are stored
 * here as given. MACDSeries, SignalSeries and MACDHistogramSeries stay null until calculating code
 * assigns them. The explicit IMACD members return those same objects, so interface readers see
 * whatever was last set. Compared with the histogram info class, it adds a separate histogram
 * output.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class MACDInfo : IndicatorCalculationInfoBase,IMACD
    {

        /// <summary>
        /// Created through IndicatorDataHelper under fixed names when the object is built. The
        /// readonly references cannot be swapped, and IMACD exposes neither of them.
        /// </summary>
        public readonly IIndicatorDataSeries ShortSeries=IndicatorDataHelper.CreateIndicatorDataSeries("ShortSeries");
        public readonly IIndicatorDataSeries LongSeries=IndicatorDataHelper.CreateIndicatorDataSeries("LongSeries");
        private  readonly IndicatorInputSeries macdInputSeries = new IndicatorInputSeries();
        public IndicatorInputSeries MACDInputSeries
        {
            get
            {
                return macdInputSeries;
            }
        }

        /// <summary>
        /// Stored as given with no range check; IMACD reads it as SignalPeriod.
        /// </summary>
        private int calcualtionSignalPeriods;
        public int CalcualtionSignalPeriods
        {
            get { return calcualtionSignalPeriods; }
            set { calcualtionSignalPeriods = value; }
        }

        /// <summary>
        /// Stored as given; no check ties it to the short period, so a long period below the short
        /// one is kept.
        /// </summary>
        private int calcualtionLongPeriod;
        public int CalcualtionLongPeriod
        {
            get { return calcualtionLongPeriod; }
            set { calcualtionLongPeriod = value; }
        }

        private IIndicatorDataSeries macdSeries;


        [OutputParameter("MACDSeries")]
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

        private IIndicatorDataSeries macdHistogramSeries;
        [OutputParameter("MACDHistogramSeries")]
        public IIndicatorDataSeries MACDHistogramSeries
        {
            get { return macdHistogramSeries; }
            set { macdHistogramSeries = value; }
        }

        /// <summary>
        /// Maps to the base CalculationPeriod, not to a field of this class.
        /// </summary>
        int IMACD.ShortPeriod { get { return CalculationPeriod; } }
        int IMACD.LongPeriod { get { return CalcualtionLongPeriod; } }
        int IMACD.SignalPeriod { get { return CalcualtionSignalPeriods; } }

        IChartDataSeries IMACD.MainSeries { get { return MainSeries; } }
        IIndicatorDataSeries IMACD.MACDSeries { get { return MACDSeries; } }
        IIndicatorDataSeries IMACD.SignalSeries { get { return SignalSeries; } }
        /// <summary>
        /// HistogramSeries on the interface is the same object as MACDHistogramSeries, published
        /// under the label MACDHistogramSeries.
        /// </summary>
        IIndicatorDataSeries IMACD.HistogramSeries { get { return MACDHistogramSeries; } }

    } 
    

}
