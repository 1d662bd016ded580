/*
 * Exposes the output of a swing index calculation through ISwingIndex and holds no input series of
 * its own. LimitMoveValue has no field of its own and returns the base CalculationPeriod, so
 * setting that period is how the limit move value is configured.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
  /// <summary/>
  public class SwingIndexInfo : IndicatorCalculationInfoBase, ISwingIndex
  {
    /// <summary>
    /// Null until OutputSeries is set.
    /// </summary>
    private IIndicatorDataSeries outputSeries = null;
    /// <summary/>
    [OutputParameter("SwingIndex")]
    public IIndicatorDataSeries OutputSeries
    {
      get { return outputSeries; }
      set { outputSeries = value; }
    }

    int ISwingIndex.LimitMoveValue
    {
      get { return CalculationPeriod; }
    }

    IChartDataSeries ISwingIndex.MainSeries
    {
      get { return MainSeries; }
    }

    IIndicatorDataSeries ISwingIndex.Result
    {
      get { return OutputSeries; }
    }
  }
}
