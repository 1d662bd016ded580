namespace MelnoNor.Algo.API.Indicators{public interface ISwingIndex{int LimitMoveValue{get;}IChartDataSeries MainSeries{get;}IIndicatorDataSeries Result{get;}}}
