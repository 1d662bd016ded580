using System.Linq;
using MelnoNor.Algo.API;

namespace MelnoNor.Trading.Indicators.Samples
{
    /// <summary>
    /// This strategy closes out all open positions when the total unrealized profit exceeds the 'Expected Profit'
    /// This Strategy shows how to iterate the Positions in an <see cref="AlgoStrategy"/> and close them.
    /// </summary>
    public class ClosePositionsWhenAverageProfitStrategy : AlgoStrategy
    {
        /// <summary>
        /// Gets or sets the total Expected total profit
        /// </summary>
        [InputParameter("ExpectedProfit", DefaultValue = 0.0, MinValue = 0)]
        public double ExpectedProfit { get; set; }

        /// <summary>
        /// This method iterates the <see cref="AlgoStrategy.Positions"/> and close them if the total Profit From Positions is above the Expected profit.
        /// This method is called when the strategy is started. 
        /// Override this method to add your own actions for OnStart event.
        /// </summary>        
        protected override void OnStart()
        {
            // iterate the Positions
            var totalProfit = this.Positions.Sum(x => x.UnrealizedProfit);

            // Strict comparison: with no positions the sum is 0, and since ExpectedProfit cannot
            // be negative nothing is closed; a total equal to the target also leaves all open.
            if (totalProfit > this.ExpectedProfit)
            {
                // Runs once, at start only; each close covers the whole quantity and is not
                // awaited.
                foreach (var p in this.Positions)
                {
                    // close one by one
                    this.ClosePositionAsync(p, p.Quantity);
                }
            }
        }
    }
}
