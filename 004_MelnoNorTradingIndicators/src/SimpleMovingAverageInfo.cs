/*
 * Bundles the input and output series of a simple moving average under ISimpleMovingAverage and
 * IMovingAverage. SMA and Result both return the same SMAOutputSeries, while Period and MainSeries
 * forward to the base class.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
  /// <summary/>
  public class SimpleMovingAverageInfo : IndicatorCalculationInfoBase, ISimpleMovingAverage, IMovingAverage
  {
    /// <summary>
    /// Readonly and built with the instance, so SMAInputSeries never returns null.
    /// </summary>
    private readonly IndicatorInputSeries smaInputSeries = new IndicatorInputSeries();

    /// <summary>
    /// Starts null, and both SMA and Result stay null until SMAOutputSeries is set.
    /// </summary>
    private IIndicatorDataSeries smaOutputSeries = null;
		/// <summary/>
		[OutputParameter("SMA")]
		public IIndicatorDataSeries SMAOutputSeries
		{
			get { return smaOutputSeries; }
			set { smaOutputSeries = value; }
		}

		/// <summary/>
		public IndicatorInputSeries SMAInputSeries
    {
      get { return smaInputSeries; }
    }

    int IMovingAverage.Period
    {
      get { return CalculationPeriod; }
    }

    IChartDataSeries IMovingAverage.MainSeries
    {
      get { return MainSeries; }
    }

    IIndicatorDataSeries ISimpleMovingAverage.SMA
    {
      get { return SMAOutputSeries; }
    }

    IIndicatorDataSeries IMovingAverage.Result
    {
      get { return SMAOutputSeries; }
    }
  }
}
