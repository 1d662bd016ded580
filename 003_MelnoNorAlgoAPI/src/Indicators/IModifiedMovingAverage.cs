namespace MelnoNor.Algo.API.Indicators{public interface IModifiedMovingAverage{int Period{get;}IChartDataSeries MainSeries{get;}IIndicatorDataSeries Result{get;}}}
