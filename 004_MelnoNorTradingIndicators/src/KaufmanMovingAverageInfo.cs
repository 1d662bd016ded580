/*
 * Holds the input and output series for one Kaufman adaptive moving average run and exposes them
 * through IKaufmanAdaptiveMovingAverage. Period, MainSeries and Result forward to
 * CalculationPeriod, the base MainSeries and KAMAOutputSeries.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
  /// <summary/>
  public class KaufmanMovingAverageInfo : IndicatorCalculationInfoBase, IKaufmanAdaptiveMovingAverage
  {
    private readonly IndicatorInputSeries kamaInputSeries = new IndicatorInputSeries();

    /// <summary>
    /// Null until KAMAOutputSeries is assigned, and Result returns whatever reference is stored
    /// here.
    /// </summary>
    private IIndicatorDataSeries kamaOutputSeries = null;
    /// <summary/>
    [OutputParameter("KAMA")]
    public IIndicatorDataSeries KAMAOutputSeries
    {
      get { return kamaOutputSeries; }
      set { kamaOutputSeries = value; }
    }

    /// <summary/>
    public IndicatorInputSeries KAMAInputSeries
    {
      get { return kamaInputSeries; }
    }

    int IKaufmanAdaptiveMovingAverage.Period
    {
      get { return CalculationPeriod; }
    }

    IChartDataSeries IKaufmanAdaptiveMovingAverage.MainSeries
    {
      get { return MainSeries; }
    }

    IIndicatorDataSeries IKaufmanAdaptiveMovingAverage.Result
    {
      get { return KAMAOutputSeries; }
    }
  }
}
