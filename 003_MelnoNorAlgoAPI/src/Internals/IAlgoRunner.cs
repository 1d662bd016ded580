namespace MelnoNor.Algo.API.Internals{public interface IAlgoRunner{void Start();void Stop();}}
