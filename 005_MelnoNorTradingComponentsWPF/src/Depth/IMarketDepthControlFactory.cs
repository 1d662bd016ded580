using MelnoNor.Trading.Data;
using MelnoNor.Trading.Serialization;

namespace MelnoNor.Trading.Components.WPF.Depth
{
    /// <summary>
    /// Creates depth controls for each symbol.
    /// </summary>
    public interface IMarketDepthControlFactory
    {
        #region Methods

        /// <returns>
        /// Retuns the control <see cref="MelnoNor.Trading.Components.WPF.Depth.IMarketDepthControl"/> 
        /// if the specified symbol support MelnoNor.Trading.Depth.IMarketDepth or otherwise null
        /// </returns>
        IMarketDepthControl CreateMarketDepthControl(ISymbol symbol);

        #endregion

    }

}
