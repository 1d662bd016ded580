/*
 * Holds the input and four result series of one Alligator calculation and exposes them read-only
 * through IAlligator. Each output series carries an OutputParameter name, starts null and must be
 * assigned through its setter before the interface getters return anything but null. The interface
 * members only forward to the public properties here and to MainSeries from the base class.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
  /// <summary/>
  public class AlligatorInfo : IndicatorCalculationInfoBase, IAlligator
  {
    /// <summary>
    /// Created with the instance and readonly, so every read of AlligatorInputSeries returns this
    /// same object.
    /// </summary>
    private readonly IndicatorInputSeries alligatorInputSeries = new IndicatorInputSeries();

    /// <summary>
    /// Stays null until AlligatorSeries is assigned; jaws, teeth and lips follow the same
    /// null-until-set rule.
    /// </summary>
    private IIndicatorDataSeries alligatorSeries = null;
    /// <summary/>
    [OutputParameter("Alligator")]
    public IIndicatorDataSeries AlligatorSeries
    {
      get { return alligatorSeries; }
      set { alligatorSeries = value; }
    }

    private IIndicatorDataSeries jaws = null;
    /// <summary/>
    [OutputParameter("Jaws")]
    public IIndicatorDataSeries Jaws
    {
      get { return jaws; }
      set { jaws = value; }
    }

    private IIndicatorDataSeries teeth = null;
    /// <summary/>
    [OutputParameter("Teeth")]
    public IIndicatorDataSeries Teeth
    {
      get { return teeth; }
      set { teeth = value; }
    }

    private IIndicatorDataSeries lips = null;
    /// <summary/>
    [OutputParameter("Lips")]
    public IIndicatorDataSeries Lips
    {
      get { return lips; }
      set { lips = value; }
    }

    /// <summary/>
    public IndicatorInputSeries AlligatorInputSeries
    {
      get { return alligatorInputSeries; }
    }

    /// <summary>
    /// This explicit implementation is reachable only through an IAlligator reference and returns
    /// the base class series unchanged.
    /// </summary>
    IChartDataSeries IAlligator.MainSeries
    {
      get { return MainSeries; }
    }

    IIndicatorDataSeries IAlligator.AlligatorSeries
    {
      get { return AlligatorSeries; }
    }

    IIndicatorDataSeries IAlligator.Jaws
    {
      get { return Jaws; }
    }

    IIndicatorDataSeries IAlligator.Teeth
    {
      get { return Teeth; }
    }

    IIndicatorDataSeries IAlligator.Lips
    {
      get { return Lips; }
    }
  }
}
