/*
 * Carries the state of a relative strength index calculation and exposes it through
 * IRelativeStrengthIndex. AverageGain and AverageLoss are public values that start at zero for
 * calling code to read and update. Period forwards to CalculationPeriod, and the RSI member
 * returns OutputSeries.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
  /// <summary/>
  public class RelativeStrengthIndexInfo : IndicatorCalculationInfoBase, IRelativeStrengthIndex
  {
    private readonly IndicatorInputSeries relativeStrengthIndexInputSeries = new IndicatorInputSeries();
    /// <summary/>
    public double AverageGain = 0.0;
    /// <summary/>
    public double AverageLoss = 0.0;

    /// <summary>
    /// Null until OutputSeries is assigned, so IRelativeStrengthIndex.RSI returns null before then.
    /// </summary>
    private IIndicatorDataSeries outputSeries = null;
    /// <summary/>
    [OutputParameter("RelativeStrengthIndex")]
    public IIndicatorDataSeries OutputSeries
    {
      get { return outputSeries; }
      set { outputSeries = value; }
    }

    /// <summary/>
    public IndicatorInputSeries RelativeStrengthIndexInputSeries
    {
      get { return relativeStrengthIndexInputSeries; }
    }

    int IRelativeStrengthIndex.Period
    {
      get { return CalculationPeriod; }
    }

    IChartDataSeries IRelativeStrengthIndex.MainSeries
    {
      get { return MainSeries; }
    }

    IIndicatorDataSeries IRelativeStrengthIndex.RSI
    {
      get { return this.OutputSeries; }
    }
  }
}
