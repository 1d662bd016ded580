/*
 * Declares how to create a bid/ask chart control for one symbol, with its component serialization
 * info passed alongside.
 */
using MelnoNor.Trading.Data;
using MelnoNor.Trading.Serialization;

namespace MelnoNor.Trading.Components.WPF.Chart
{
    public interface IBidAskChartControlFactory
    {
        #region Methods

        IBidAskChartControl CreateBidAskChartControl(ISymbol symbol, ComponentSerializationInfo info);

        #endregion
    }
}
