namespace MelnoNor.Algo.API.Internals{public enum LogMessageType{Info,Trading,Error,Warning}}
