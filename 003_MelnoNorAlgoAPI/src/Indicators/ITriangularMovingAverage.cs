namespace MelnoNor.Algo.API.Indicators{public interface ITriangularMovingAverage:IMovingAverage{[OutputParameter("TMA")]IIndicatorDataSeries TMA{get;}}}
