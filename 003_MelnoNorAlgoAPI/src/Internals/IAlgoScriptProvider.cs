using MelnoNor.Algo.API.Data;
namespace MelnoNor.Algo.API.Internals{public interface IAlgoScriptProvider{IInstrument CurrentInstrument{get;}IAlgoAccount CurrentAccount{get;}IInstrument GetInstrument(string instrumentCode);}}
