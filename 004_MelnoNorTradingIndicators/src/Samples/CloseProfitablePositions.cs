using MelnoNor.Algo.API;

namespace MelnoNor.Trading.Indicators.Samples
{
    /// <summary>
    /// This Strategy shows how to iterate the Positions in an <see cref="AlgoStrategy"/> and close them.
    /// </summary>
    public class CloseProfitablePositions : AlgoStrategy
    {
        /// <summary>
        /// This method iterates the <see cref="AlgoStrategy.Positions"/> and close them if they are in Profit.
        /// This method is called when the strategy is started. 
        /// Override this method to add your own actions for OnStart event.
        /// </summary>        
        protected override void OnStart()
        {
            // iterate the Positions
            foreach (var p in Positions)
            {
                // Close only that are Profitable
                if (p.UnrealizedProfit > 0)
                {
                    // Break-even positions (profit exactly 0) stay open; the close takes the full
                    // quantity and is not awaited.
                    this.ClosePositionAsync(p, p.Quantity);
                }
            }
        }
    }
}
