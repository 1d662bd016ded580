namespace MelnoNor.Algo.API.Internals{public interface IAlgoAccountInfoProvider{IPendingOrders PendingOrders{get;}IPositions Positions{get;}}}
