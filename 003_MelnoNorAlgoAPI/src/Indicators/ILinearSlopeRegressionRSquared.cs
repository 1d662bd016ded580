namespace MelnoNor.Algo.API.Indicators{public interface ILinearRegressionRSquared{int Period{get;}IChartDataSeries MainSeries{get;}IIndicatorDataSeries Result{get;}}}
