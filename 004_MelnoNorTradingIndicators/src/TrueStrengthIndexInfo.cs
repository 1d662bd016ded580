/*
 * Holds the input, intermediate and output series of a true strength index calculation and exposes
 * them through ITrueStrengthIndex. IndicatorDataHelper creates six readonly working series per
 * instance, in plain and absolute pairs, so their references stay fixed for the object's life.
 * Period forwards to CalculationPeriod, and Result forwards to OutputSeries, which starts null.
 */
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators
{
  /// <summary/>
  public class TrueStrengthIndexInfo : IndicatorCalculationInfoBase, ITrueStrengthIndex
  {
		/// <summary>
		/// The field name trueStrengthIndexnputSeries differs from the property
		/// TrueStrengthIndexInputSeries. The property is the only public access and returns this
		/// one object.
		/// </summary>
		private readonly IndicatorInputSeries trueStrengthIndexnputSeries = new IndicatorInputSeries();

		/// <summary/>
		public readonly IIndicatorDataSeries PriceChangeSeries = IndicatorDataHelper.CreateIndicatorDataSeries("PriceChangeSeries");
		/// <summary/>
		public readonly IIndicatorDataSeries AbsolutePriceChangeSeries = IndicatorDataHelper.CreateIndicatorDataSeries("AbsolutePriceChangeSeries");
		/// <summary/>
		public readonly IIndicatorDataSeries _25EMASeries = IndicatorDataHelper.CreateIndicatorDataSeries("_25EMASeries");
		/// <summary/>
		public readonly IIndicatorDataSeries _25EMAAbsoluteSeries = IndicatorDataHelper.CreateIndicatorDataSeries("_25EMAAbsoluteSeries");
		/// <summary/>
		public readonly IIndicatorDataSeries _13EMASeries = IndicatorDataHelper.CreateIndicatorDataSeries("_13EMASeries");
		/// <summary/>
		public readonly IIndicatorDataSeries _13EMAAbsoluteSeries = IndicatorDataHelper.CreateIndicatorDataSeries("_13EMAAbsoluteSeries");

		/// <summary>
		/// Null until OutputSeries is assigned, so Result returns null before then.
		/// </summary>
		private IIndicatorDataSeries outputSeries = null;
    /// <summary/>
    [OutputParameter("TrueStrengthIndex")]
    public IIndicatorDataSeries OutputSeries
    {
      get { return outputSeries; }
      set { outputSeries = value; }
    }

		/// <summary/>
		public IndicatorInputSeries TrueStrengthIndexInputSeries
		{
			get { return trueStrengthIndexnputSeries; }
		}

		/// <summary>
		/// Only the single base CalculationPeriod is exposed as a period, and no other period
		/// setting exists in this class.
		/// </summary>
		int ITrueStrengthIndex.Period
    {
      get { return CalculationPeriod; }
    }

    IChartDataSeries ITrueStrengthIndex.MainSeries
    {
      get { return MainSeries; }
    }

    IIndicatorDataSeries ITrueStrengthIndex.Result
    {
      get { return OutputSeries; }
    }
  }
}
