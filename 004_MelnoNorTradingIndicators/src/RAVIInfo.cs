/*
 * Holds the parameters, working series and result of a RAVI calculation and exposes them through
 * IRAVI. The short period comes from the base CalculationPeriod and the long period from
 * CalculationLongPeriod, which defaults to zero and must be set separately. IndicatorDataHelper
 * creates five intermediate series per instance. RSquaredSeries1 and RSquaredSeries2 are readonly,
 * the other three can be reassigned, and R2Scale defaults to 0.65.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
  /// <summary/>
  public class RAVIInfo : IndicatorCalculationInfoBase, IRAVI
  {
    /// <summary/>
    public double R2Scale = 0.65;

    private readonly IndicatorInputSeries raviInputSeries = new IndicatorInputSeries();
    /// <summary/>
    public IIndicatorDataSeries ShortSeries = IndicatorDataHelper.CreateIndicatorDataSeries("ShortSeries");
    /// <summary/>
    public IIndicatorDataSeries TrueRangeSeries = IndicatorDataHelper.CreateIndicatorDataSeries("TrueRangeSeries");
    /// <summary/>
    public IIndicatorDataSeries LongSeries = IndicatorDataHelper.CreateIndicatorDataSeries("LongSeries");
    /// <summary/>
    public readonly IIndicatorDataSeries RSquaredSeries1 = IndicatorDataHelper.CreateIndicatorDataSeries("RSquaredSeries1");
    /// <summary/>
    public readonly IIndicatorDataSeries RSquaredSeries2 = IndicatorDataHelper.CreateIndicatorDataSeries("RSquaredSeries2");

    /// <summary>
    /// Zero until set, so IRAVI.LongPeriod reports 0 for an instance whose long period was never
    /// configured.
    /// </summary>
    private int calculationLongPeriod = 0;
    /// <summary/>
    public int CalculationLongPeriod
    {
      get { return calculationLongPeriod; }
      set { calculationLongPeriod = value; }
    }

    /// <summary>
    /// Null until RAVISeries is assigned, and IRAVI.Result returns this same reference.
    /// </summary>
    private IIndicatorDataSeries raviSeries = null;
    /// <summary/>
    [OutputParameter("RAVI")]
    public IIndicatorDataSeries RAVISeries
    {
      get { return raviSeries; }
      set { raviSeries = value; }
    }

    /// <summary/>
    public IndicatorInputSeries RAVIInputSeries
    {
      get { return raviInputSeries; }
    }

    /// <summary>
    /// The short and long periods live in different places: the short one in the base class, the
    /// long one in this class.
    /// </summary>
    int IRAVI.ShortPeriod
    {
      get { return CalculationPeriod; }
    }

    int IRAVI.LongPeriod
    {
      get { return CalculationLongPeriod; }
    }

    IChartDataSeries IRAVI.MainSeries
    {
      get { return MainSeries; }
    }

    IIndicatorDataSeries IRAVI.Result
    {
      get { return RAVISeries; }
    }
  }
}
