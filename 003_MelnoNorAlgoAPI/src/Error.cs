namespace MelnoNor.Algo.API {
  using MelnoNor.Algo.API.Internals;

  /// <summary>
  /// Links an ErrorCode to the response of the request that caused it.
  /// </summary>
  internal interface Error {
    /// <summary>
    /// Error code
    /// </summary>
    ErrorCode Code { get; }

    /// <summary>
    /// The request which caused the error
    /// </summary>
    TradeResponse TradeResult { get; }
  }
}
