/*
 * Holds the input and output series of a modified moving average and exposes them through
 * IModifiedMovingAverage. Period and MainSeries come from the base class, and Result returns
 * MMAOutputSeries.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
  /// <summary/>
  public class ModifiedMovingAverageInfo : IndicatorCalculationInfoBase, IModifiedMovingAverage
  {
    private readonly IndicatorInputSeries mmaInputSeries = new IndicatorInputSeries();

    /// <summary>
    /// Starts null, so Result stays null until MMAOutputSeries is assigned.
    /// </summary>
    private IIndicatorDataSeries mmaOutputSeries = null;
		/// <summary/>
		[OutputParameter("MMA")]
		public IIndicatorDataSeries MMAOutputSeries
		{
			get { return mmaOutputSeries; }
			set { mmaOutputSeries = value; }
		}

		/// <summary/>
		public IndicatorInputSeries MMAInputSeries
    {
      get { return mmaInputSeries; }
    }

    int IModifiedMovingAverage.Period
    {
      get { return CalculationPeriod; }
    }

    IChartDataSeries IModifiedMovingAverage.MainSeries
    {
      get { return MainSeries; }
    }

    IIndicatorDataSeries IModifiedMovingAverage.Result
    {
      get { return MMAOutputSeries; }
    }
  }
}
