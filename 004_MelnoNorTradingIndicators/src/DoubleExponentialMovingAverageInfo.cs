/*
 * Carries the state of one double exponential moving average calculation and exposes it through
 * IDoubleExponentialMovingAverage. The public running values EMA and EMAofEMA start at zero and
 * are left for calling code to read and update. The interface reports the base CalculationPeriod
 * as Period and DEMAOutputSeries as Result.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
  /// <summary/>
  public class DoubleExponentialMovingAverageInfo : IndicatorCalculationInfoBase, IDoubleExponentialMovingAverage
  {
    private readonly IndicatorInputSeries demaInputSeries = new IndicatorInputSeries();
    /// <summary/>
    public double EMA = 0.0;
    /// <summary/>
    public double EMAofEMA = 0.0;

    /// <summary>
    /// Null until DEMAOutputSeries is set, so Result returns null before then.
    /// </summary>
    private IIndicatorDataSeries demaOutputSeries = null;
    /// <summary/>
    [OutputParameter("DEMA")]
    public IIndicatorDataSeries DEMAOutputSeries
    {
      get { return demaOutputSeries; }
      set { demaOutputSeries = value; }
    }

    /// <summary/>
    public IndicatorInputSeries DEMAInputSeries
    {
      get { return demaInputSeries; }
    }

    int IDoubleExponentialMovingAverage.Period
    {
      get { return CalculationPeriod; }
    }

    IChartDataSeries IDoubleExponentialMovingAverage.MainSeries
    {
      get { return MainSeries; }
    }

    IIndicatorDataSeries IDoubleExponentialMovingAverage.Result
    {
      get { return DEMAOutputSeries; }
    }
  }
}
