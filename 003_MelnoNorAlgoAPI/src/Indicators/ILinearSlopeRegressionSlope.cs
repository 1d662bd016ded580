namespace MelnoNor.Algo.API.Indicators{public interface ILinearRegressionSlope{int Period{get;}IChartDataSeries MainSeries{get;}IIndicatorDataSeries Result{get;}}}
