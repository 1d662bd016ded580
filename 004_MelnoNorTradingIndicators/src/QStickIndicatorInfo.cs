/*
 * Holds the input and output series of a QStick calculation and exposes them through
 * IQStickIndicator. Period reads the base CalculationPeriod, and Result returns
 * QStickOutputSeries.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
  /// <summary/>
  public class QStickIndicatorInfo : IndicatorCalculationInfoBase, IQStickIndicator
  {
    /// <summary>
    /// Readonly and created per instance, so QStickInputSeries always hands back the same object.
    /// </summary>
    private readonly IndicatorInputSeries qstickInputSeries = new IndicatorInputSeries();

    /// <summary>
    /// Null until QStickOutputSeries is assigned.
    /// </summary>
    private IIndicatorDataSeries qstickOutputSeries = null;
    /// <summary/>
    [OutputParameter("QStick")]
    public IIndicatorDataSeries QStickOutputSeries
    {
      get { return qstickOutputSeries; }
      set { qstickOutputSeries = value; }
    }

    /// <summary/>
    public IndicatorInputSeries QStickInputSeries
    {
      get { return qstickInputSeries; }
    }

    int IQStickIndicator.Period
    {
      get { return CalculationPeriod; }
    }

    IChartDataSeries IQStickIndicator.MainSeries
    {
      get { return MainSeries; }
    }

    IIndicatorDataSeries IQStickIndicator.Result
    {
      get { return QStickOutputSeries; }
    }
  }
}
