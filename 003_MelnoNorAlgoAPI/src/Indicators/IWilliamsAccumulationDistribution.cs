namespace MelnoNor.Algo.API.Indicators{public interface IWilliamsAccumulationDistribution{IChartDataSeries MainSeries{get;}IIndicatorDataSeries Result{get;}}}
