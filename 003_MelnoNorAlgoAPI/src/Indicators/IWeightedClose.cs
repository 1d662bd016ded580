namespace MelnoNor.Algo.API.Indicators{public interface IWeightedClose{IChartDataSeries MainSeries{get;}IIndicatorDataSeries Result{get;}}}
