/*
 * Keeps the series for a pivot point moving average and exposes them through
 * IPivotPointMovingAverage. It holds no IndicatorInputSeries. Instead it carries a public
 * TypicalPriceSeries that IndicatorDataHelper creates at construction, while Result forwards to
 * PPMAOutputSeries.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
  /// <summary/>
  public class PivotPointMovingAverageInfo : IndicatorCalculationInfoBase, IPivotPointMovingAverage
  {
    /// <summary/>
    public IIndicatorDataSeries TypicalPriceSeries = IndicatorDataHelper.CreateIndicatorDataSeries("TypicalPrice");

    /// <summary>
    /// Null until PPMAOutputSeries is set. TypicalPriceSeries, by contrast, exists from
    /// construction but is a non-readonly public field that callers can replace.
    /// </summary>
    private IIndicatorDataSeries ppmaOutputSeries = null;
    /// <summary/>
    [OutputParameter("PPMA")]
    public IIndicatorDataSeries PPMAOutputSeries
    {
      get { return ppmaOutputSeries; }
      set { ppmaOutputSeries = value; }
    }

    int IPivotPointMovingAverage.Period
    {
      get { return CalculationPeriod; }
    }

    IChartDataSeries IPivotPointMovingAverage.MainSeries
    {
      get { return MainSeries; }
    }

    IIndicatorDataSeries IPivotPointMovingAverage.Result
    {
      get { return PPMAOutputSeries; }
    }
  }
}
