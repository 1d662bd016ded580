namespace MelnoNor.Algo.API
{
    /// <summary>
    /// See <see cref="IPosition.TradeSide"/>
    /// </summary>
    public enum TradeSide
    {
        /// <summary>
        ///  Buy trade side
        /// </summary>
        Buy,

        /// <summary>
        /// sell trade side
        /// </summary>
        Sell
    }
}
