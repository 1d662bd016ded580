namespace MelnoNor.Algo.API {
  /// <summary>
  /// error codes for trade requests.
  /// </summary>
  public enum ErrorCode {
    /// <summary>
    /// Zero, so default(ErrorCode) is None; a null Error on a response also means no error.
    /// </summary>
    None = 0,

    /// <summary>
    /// The trading server refused the request; the reason is the message of the response's failure.
    /// </summary>
    Refused = 1,
  }
}
