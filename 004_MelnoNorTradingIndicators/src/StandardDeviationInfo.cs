/*
 * Holds the settings and output of a standard deviation calculation and exposes them through
 * IStandardDeviation. Period and Source come from the base class, while StdDev and MaType come
 * from this class's own properties. Until set, StdDev is 0 and MAType is the default value of
 * MovingAverageType.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
  /// <summary/>
  public class StandardDeviationInfo : IndicatorCalculationInfoBase, IStandardDeviation
  {
    private readonly IndicatorInputSeries standardDeviationInputSeries = new IndicatorInputSeries();

    private MovingAverageType maType;
    /// <summary/>
    public MovingAverageType MAType
    {
      get { return maType; }
      set { maType = value; }
    }

    /// <summary>
    /// This is an int, so only whole numbers can be stored, and IStandardDeviation.StdDev returns
    /// that int unchanged.
    /// </summary>
    private int stdDev;
    /// <summary/>
    public int StdDev
    {
      get { return stdDev; }
      set { stdDev = value; }
    }

    /// <summary>
    /// Null until OutputSeries is assigned, so Result returns null before then.
    /// </summary>
    private IIndicatorDataSeries outputSeries = null;
    /// <summary/>
    [OutputParameter("StandardDeviation")]
    public IIndicatorDataSeries OutputSeries
    {
      get { return outputSeries; }
      set { outputSeries = value; }
    }

    /// <summary/>
    public IndicatorInputSeries StandardDeviationInputSeries
    {
      get { return standardDeviationInputSeries; }
    }

    int IStandardDeviation.Period
    {
      get { return CalculationPeriod; }
    }

    CalculationSource IStandardDeviation.Source
    {
      get { return CalculationSource; }
    }

    int IStandardDeviation.StdDev
    {
      get { return StdDev; }
    }

    /// <summary>
    /// The interface member is spelled MaType and the class property MAType; both yield the same
    /// stored value.
    /// </summary>
    MovingAverageType IStandardDeviation.MaType
    {
      get { return MAType; }
    }

    IChartDataSeries IStandardDeviation.MainSeries
    {
      get { return MainSeries; }
    }

    IIndicatorDataSeries IStandardDeviation.Result
    {
      get { return OutputSeries; }
    }
  }
}
