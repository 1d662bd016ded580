/*
 * Bundles the input and output series of an exponential moving average and presents them under two
 * interfaces. IMovingAverage.Result and IExponentialMovingAverage.EMA both return the same
 * EMAOutputSeries, so code written against either interface sees identical data. Period and Source
 * forward to the base CalculationPeriod and CalculationSource.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
  /// <summary/>
  public class ExponentialMovingAverageInfo : IndicatorCalculationInfoBase, IExponentialMovingAverage, IMovingAverage
  {
    /// <summary>
    /// Readonly and built with the instance, so EMAInputSeries never returns null.
    /// </summary>
    private readonly IndicatorInputSeries emaInputSeries = new IndicatorInputSeries();

    /// <summary>
    /// Starts null, and both interface getters return null until EMAOutputSeries is assigned.
    /// </summary>
    private IIndicatorDataSeries emaOutputSeries = null;
		/// <summary/>
		[OutputParameter("EMA")]
		public IIndicatorDataSeries EMAOutputSeries
		{
			get { return emaOutputSeries; }
			set { emaOutputSeries = value; }
		}

		/// <summary/>
		public IndicatorInputSeries EMAInputSeries
    {
      get { return emaInputSeries; }
    }

    int IMovingAverage.Period
    {
      get { return CalculationPeriod; }
    }

    CalculationSource IExponentialMovingAverage.Source
    {
      get { return CalculationSource; }
    }

    IChartDataSeries IMovingAverage.MainSeries
    {
      get { return MainSeries; }
    }

    IIndicatorDataSeries IExponentialMovingAverage.EMA
    {
      get { return EMAOutputSeries; }
    }

    IIndicatorDataSeries IMovingAverage.Result
    {
      get { return EMAOutputSeries; }
    }
  }
}
