// Namespaces that files of this library name in a using directive but take no type from.
namespace ClassResources { }
namespace MelnoNor.Shared { }
namespace MelnoNor.Utility { }
namespace MelnoNor.Algo.Algorithm { }
namespace MelnoNor.Algo.Chart { }
namespace MelnoNor.Algo.Internal.Tools { }
namespace MelnoNor.Algo.API.Logging { }
namespace MelnoNor.Algo.API.Indicators.Helpers { }
namespace MelnoNor.Algo.API.Indicators.Settings { }
namespace MelnoNor.Trading.FinancialCalculators.ParameterInfo.Oscillators { }
namespace MelnoNor.Trading.FinancialCalculators.ParameterInfo.Others { }
