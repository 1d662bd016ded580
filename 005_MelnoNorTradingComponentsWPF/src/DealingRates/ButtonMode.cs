/*
 * Marks whether a dealing rate button acts as buy or sell.
 */
namespace MelnoNor.Trading.Components.WPF.DealingRates
{
    public enum ButtonMode { Buy, Sell }
}
