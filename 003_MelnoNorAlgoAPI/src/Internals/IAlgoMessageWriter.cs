using System;
namespace MelnoNor.Algo.API.Internals{public interface IAlgoMessageWriter{void WriteTrade(string tradeMessage);void WriteInfo(string message);void WriteWarning(string message);void WriteError(string message,Exception ex);}}
