/*
 * Holds the parameters, working series and two output series of a stochastic momentum index
 * calculation and exposes them through IStochasticMomentumIndex. The four periods are spread over
 * two places: KPeriod reads the base CalculationPeriod, while KSmooth, KDoubleSmooth and DPeriod
 * read CalcualtionPeriod2, 3 and 4, each defaulting to 0. IndicatorDataHelper creates eleven
 * readonly intermediate series per instance, so those references cannot be swapped after
 * construction. The outputs DINSeries and DOutSeries start null, and R2Scale defaults to 0.65.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
  /// <summary/>
  public class StochasticMomentumIndexInfo : IndicatorCalculationInfoBase, IStochasticMomentumIndex
  {
    /// <summary/>
    public double R2Scale = 0.65;

    /// <summary/>
		public readonly IIndicatorDataSeries CHLLkSmoothSeries = IndicatorDataHelper.CreateIndicatorDataSeries("CHLLkSmoothSeries");
    /// <summary/>
    public readonly IIndicatorDataSeries CHLLkdoubleSmoothSeries = IndicatorDataHelper.CreateIndicatorDataSeries("CHLLkdoubleSmoothSeries");
    /// <summary/>
    public readonly IIndicatorDataSeries HHLLkSmoothSeries = IndicatorDataHelper.CreateIndicatorDataSeries("HHLLkSmoothSeries");
    /// <summary/>
    public readonly IIndicatorDataSeries HHLLkdoubleSmoothSeries = IndicatorDataHelper.CreateIndicatorDataSeries("HHLLkdoubleSmoothSeries");
    /// <summary/>
    public readonly IIndicatorDataSeries HHLLSeries = IndicatorDataHelper.CreateIndicatorDataSeries("HHLLSeries");
    /// <summary/>
    public readonly IIndicatorDataSeries CHHLLSeries = IndicatorDataHelper.CreateIndicatorDataSeries("CHHLLSeries");
    /// <summary/>
    public readonly IIndicatorDataSeries CalculationSeries1 = IndicatorDataHelper.CreateIndicatorDataSeries("CalculationSeries1");
    /// <summary/>
    public readonly IIndicatorDataSeries CalculationSeries2 = IndicatorDataHelper.CreateIndicatorDataSeries("CalculationSeries2");
    /// <summary/>
    public readonly IIndicatorDataSeries CalculationSeries3 = IndicatorDataHelper.CreateIndicatorDataSeries("CalculationSeries3");
    /// <summary/>
    public readonly IIndicatorDataSeries CalculationSeries4 = IndicatorDataHelper.CreateIndicatorDataSeries("CalculationSeries4");
    /// <summary/>
    public readonly IIndicatorDataSeries CalculationSeries5 = IndicatorDataHelper.CreateIndicatorDataSeries("CalculationSeries5");

    /// <summary>
    /// MAType and DMAType are separate settings. Each starts at the default value of
    /// MovingAverageType, and no explicit IStochasticMomentumIndex member in this class returns
    /// either one.
    /// </summary>
    private MovingAverageType maType;
    /// <summary/>
    public MovingAverageType MAType
    {
      get { return maType; }
      set { maType = value; }
    }

    private MovingAverageType dmaType;
    /// <summary/>
    public MovingAverageType DMAType
    {
      get { return dmaType; }
      set { dmaType = value; }
    }

    /// <summary>
    /// The property is spelled CalcualtionPeriod2 while the field is calculationPeriod2, so callers
    /// must use the property spelling. If nothing is assigned, KSmooth reports the default of 0.
    /// </summary>
    private int calculationPeriod2 = 0;
    /// <summary/>
    public int CalcualtionPeriod2
    {
      get { return calculationPeriod2; }
      set { calculationPeriod2 = value; }
    }

    /// <summary>
    /// Backs CalcualtionPeriod3, which the interface reports as KDoubleSmooth; it stays 0 until
    /// set.
    /// </summary>
    private int calculationPeriod3 = 0;
    /// <summary/>
    public int CalcualtionPeriod3
    {
      get { return calculationPeriod3; }
      set { calculationPeriod3 = value; }
    }

    /// <summary>
    /// Backs CalcualtionPeriod4, which the interface reports as DPeriod; it stays 0 until set.
    /// </summary>
    private int calculationPeriod4 = 0;
    /// <summary/>
    public int CalcualtionPeriod4
    {
      get { return calculationPeriod4; }
      set { calculationPeriod4 = value; }
    }

    /// <summary>
    /// Null until DINSeries is assigned, and the interface getter of the same name returns this
    /// reference, so an unset output shows up as null.
    /// </summary>
    private IIndicatorDataSeries dinSeries = null;
    /// <summary/>
    [OutputParameter("DINSeries")]
    public IIndicatorDataSeries DINSeries
    {
      get { return dinSeries; }
      set { dinSeries = value; }
    }

    /// <summary>
    /// Follows the same null-until-set rule as dinSeries, surfacing through
    /// IStochasticMomentumIndex.DOutSeries.
    /// </summary>
    private IIndicatorDataSeries dOutSeries = null;
    /// <summary/>
    [OutputParameter("DOutSeries")]
    public IIndicatorDataSeries DOutSeries
    {
      get { return dOutSeries; }
      set { dOutSeries = value; }
    }

    /// <summary>
    /// For example, with CalculationPeriod 14 and CalcualtionPeriod2 3, KPeriod returns 14 and
    /// KSmooth returns 3, while DPeriod returns 0 if CalcualtionPeriod4 was never set.
    /// </summary>
    int IStochasticMomentumIndex.KPeriod
    {
      get { return CalculationPeriod; }
    }

    int IStochasticMomentumIndex.KSmooth
    {
      get { return CalcualtionPeriod2; }
    }

    int IStochasticMomentumIndex.KDoubleSmooth
    {
      get { return CalcualtionPeriod3; }
    }

    int IStochasticMomentumIndex.DPeriod
    {
      get { return CalcualtionPeriod4; }
    }

    IChartDataSeries IStochasticMomentumIndex.MainSeries
    {
      get { return MainSeries; }
    }

    IIndicatorDataSeries IStochasticMomentumIndex.DINSeries
    {
      get { return DINSeries; }
    }

    IIndicatorDataSeries IStochasticMomentumIndex.DOutSeries
    {
      get { return DOutSeries; }
    }
  }
}
