namespace MelnoNor.Algo.API.Indicators{public interface IParabolicSAR{double MinAF{get;}double MaxAF{get;}IChartDataSeries MainSeries{get;}IIndicatorDataSeries Result{get;}}}
