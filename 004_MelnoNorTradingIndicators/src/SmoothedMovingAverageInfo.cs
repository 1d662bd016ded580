/*
 * Holds the input and output series of a smoothed moving average and exposes them through
 * ISmoothedMovingAverage. It also carries a public double named SMA, starting at zero, for calling
 * code to read and update. Result returns SMMAOutputSeries.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
  /// <summary/>
  public class SmoothedMovingAverageInfo : IndicatorCalculationInfoBase, ISmoothedMovingAverage
  {
    /// <summary>
    /// Readonly and per instance, so SMMAInputSeries always returns this one object.
    /// </summary>
    private readonly IndicatorInputSeries smmaInputSeries = new IndicatorInputSeries();
    /// <summary/>
    public double SMA = 0;

    /// <summary>
    /// Null until SMMAOutputSeries is assigned.
    /// </summary>
    private IIndicatorDataSeries smmaOutputSeries = null;
    /// <summary/>
    [OutputParameter("SMMA")]
    public IIndicatorDataSeries SMMAOutputSeries
    {
      get { return smmaOutputSeries; }
      set { smmaOutputSeries = value; }
    }

    /// <summary/>
    public IndicatorInputSeries SMMAInputSeries
    {
      get { return smmaInputSeries; }
    }

    int ISmoothedMovingAverage.Period
    {
      get { return CalculationPeriod; }
    }

    IChartDataSeries ISmoothedMovingAverage.MainSeries
    {
      get { return MainSeries; }
    }

    IIndicatorDataSeries ISmoothedMovingAverage.Result
    {
      get { return SMMAOutputSeries; }
    }
  }
}
