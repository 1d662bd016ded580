/*
 * Carries the settings and five output series for an Ichimoku Kinko Hyo calculation. Two periods
 * are stored here beside the inherited calculation period. Each output series is a null field
 * until calculating code assigns it through its setter. The explicit IIchimokuKinkoHyo members
 * hand back the same objects as the public properties, plus the inherited MainSeries. Interface
 * users get read access with no way to swap a series, and the class builds no input series of its
 * own.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class IchimokukinkoHyoInfo : IndicatorCalculationInfoBase,IIchimokuKinkoHyo
    {
        private int calcualtionLongPeriod;
        
        /// <summary>
        /// Neither this period nor the signal period below is forwarded by an explicit interface
        /// member, so only code holding the concrete class can read or set them. Values are kept as
        /// given, with no range check, so zero or a negative number is stored unchanged.
        /// </summary>
        public int CalcualtionLongPeriod
        {
            get { return calcualtionLongPeriod; }
            set { calcualtionLongPeriod = value; }
        }

        private int calcualtionSignalPeriod;
        public int CalcualtionSignalPeriod
        {
            get { return calcualtionSignalPeriod; }
            set { calcualtionSignalPeriod = value; }
        }
       
        private IIndicatorDataSeries convLineSeries;
        [OutputParameter("ConvLineSeries")]
        public IIndicatorDataSeries ConvLineSeries
        {
            get { return convLineSeries; }
            set { convLineSeries = value; }
        }

        private IIndicatorDataSeries baseLineSeries;
        [OutputParameter("BaseLineSeries")]
        public IIndicatorDataSeries BaseLineSeries
        {
            get { return baseLineSeries; }
            set { baseLineSeries = value; }
        }

        private IIndicatorDataSeries lendingSpanASeries;
        [OutputParameter("LendingSpanASeries")]
        public IIndicatorDataSeries LendingSpanASeries
        {
            get { return lendingSpanASeries; }
            set { lendingSpanASeries = value; }
        }

        private IIndicatorDataSeries lendingSpanBSeries;
        [OutputParameter("LendingSpanBSeries")]
        public IIndicatorDataSeries LendingSpanBSeries
        {
            get { return lendingSpanBSeries; }
            set { lendingSpanBSeries = value; }
        }

        private IIndicatorDataSeries laggingSpanSeries;
        [OutputParameter("LaggingSpanSeries")]
        public IIndicatorDataSeries LaggingSpanSeries
        {
            get { return laggingSpanSeries; }
            set { laggingSpanSeries = value; }
        }

        /// <summary>
        /// Each forwarder reads the current field on every call. A series assigned after a caller
        /// obtained the interface is therefore seen on that caller's next read.
        /// </summary>
        IChartDataSeries IIchimokuKinkoHyo.MainSeries { get { return MainSeries; } }
        IIndicatorDataSeries IIchimokuKinkoHyo.ConvLineSeries { get { return ConvLineSeries; } }
        IIndicatorDataSeries IIchimokuKinkoHyo.BaseLineSeries { get { return BaseLineSeries; } }
        IIndicatorDataSeries IIchimokuKinkoHyo.LendingSpanASeries { get { return LendingSpanASeries; } }
        IIndicatorDataSeries IIchimokuKinkoHyo.LendingSpanBSeries { get { return LendingSpanBSeries; } }
        IIndicatorDataSeries IIchimokuKinkoHyo.LaggingSpanSeries { get { return LaggingSpanSeries; } }
    } 
    

}
