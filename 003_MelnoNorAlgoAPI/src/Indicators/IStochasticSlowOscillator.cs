namespace MelnoNor.Algo.API.Indicators{public interface IStochasticSlowOscillator{int Period{get;}IChartDataSeries MainSeries{get;}IIndicatorDataSeries Result{get;}}}
