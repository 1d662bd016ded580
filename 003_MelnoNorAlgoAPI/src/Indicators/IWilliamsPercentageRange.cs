namespace MelnoNor.Algo.API.Indicators{public interface IWilliamsPercentageRange{int Period{get;}IChartDataSeries MainSeries{get;}IIndicatorDataSeries WilliamsPercentage{get;}}}
