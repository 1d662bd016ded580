namespace MelnoNor.Algo.API.Indicators{public interface IMovingAverage{int Period{get;}IChartDataSeries MainSeries{get;}IIndicatorDataSeries Result{get;}}}
