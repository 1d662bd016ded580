namespace MelnoNor.Algo.API.Indicators{public interface IKairiRelativeIndex{int Period{get;}IChartDataSeries MainSeries{get;}IIndicatorDataSeries Result{get;}}}
