namespace MelnoNor.Algo.API.Indicators{public interface IIndicator{void Calculate();}}
