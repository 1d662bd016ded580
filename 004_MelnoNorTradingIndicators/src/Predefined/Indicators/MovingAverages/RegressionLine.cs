/*
 * Declares RegressionLine, an empty internal class with no members or behavior.
 */
namespace MelnoNor.Trading.Indicators.Predefined.Indicators.MovingAverages
{
    class RegressionLine
    {
    }
}
