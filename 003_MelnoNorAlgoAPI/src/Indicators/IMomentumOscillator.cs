namespace MelnoNor.Algo.API.Indicators{public interface IMomentumOscillator{int Period{get;}IChartDataSeries MainSeries{get;}IIndicatorDataSeries Momentum{get;}}}
