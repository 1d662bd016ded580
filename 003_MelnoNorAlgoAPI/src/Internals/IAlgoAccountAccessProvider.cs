namespace MelnoNor.Algo.API.Internals{public interface IAlgoAccountAccessProvider{IAlgoAccount GetAccount(int accountId);}}
