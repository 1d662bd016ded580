/*
 * Exposes one variable moving average calculation through IVariableMovingAverage. Period and
 * MainSeries come from the base class, and Result returns the series assigned to VMAOutputSeries.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
    public class VariableMovingAverageInfo : IndicatorCalculationInfoBase, IVariableMovingAverage
    {
        IIndicatorDataSeries vma;
        /// <summary>
        /// Tagged as the output named VMA. It is null until assigned.
        /// </summary>
        [OutputParameter("VMA")]
        public IIndicatorDataSeries VMAOutputSeries
        {
            set
            {
                vma = value;
            }
            get
            {
                return vma;
            }
        }

        readonly IndicatorInputSeries vmaInputSeries = new IndicatorInputSeries();

        public IndicatorInputSeries VMAInputSeries
        {
            get { return vmaInputSeries; }
        }

        /// <summary>
        /// Intermediate series created with each instance under the name CMO. It is public and
        /// writable, so callers can replace it.
        /// </summary>
        public IIndicatorDataSeries CMOSeries = IndicatorDataHelper.CreateIndicatorDataSeries("CMO");
        

        int IVariableMovingAverage.Period
        {
            get { return CalculationPeriod; }
        }


        IChartDataSeries IVariableMovingAverage.MainSeries
        {
            get { return MainSeries; }
        }

        IIndicatorDataSeries IVariableMovingAverage.Result
        {
            get { return VMAOutputSeries; }
        }
    }
}
