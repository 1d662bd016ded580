namespace MelnoNor.Algo.API.Indicators{public interface ILinearRegressionForecast{int Period{get;}IChartDataSeries MainSeries{get;}IIndicatorDataSeries Result{get;}}}
