namespace MelnoNor.Algo.API.Indicators{public interface IRelativeStrengthIndex{int Period{get;}IChartDataSeries MainSeries{get;}IIndicatorDataSeries RSI{get;}}}
