namespace MelnoNor.Algo.API.Indicators{public interface ITriangularMACD{int Period1{get;}int Period2{get;}IChartDataSeries MainSeries{get;}IIndicatorDataSeries Result{get;}}}
