/*
 * Snapshot of a cell's stake, payout, symbol and expiry text taken at construction. The properties
 * do not follow later changes in the cell, and passing a null cell throws.
 */
using MelnoNor.Trading.Data;
namespace MelnoNor.Trading.Components.WPF.BinaryOption
{
    public class BinaryOptionConfirmationEventArgs
    {
        public BinaryOptionConfirmationEventArgs(BinaryOptionCellViewModel cellViewModel)
        {
            Amount = cellViewModel.SelectedAmount;
            PayoutAmount = cellViewModel.PayoutAmount;
            Symbol = cellViewModel.SelectedSymbol;
            ExpiryTime = cellViewModel.Expirytime;
        }

        public double Amount { get; private set; }
        public double PayoutAmount { get; private set; }
        public ISymbol Symbol { get; private set; }
        public string ExpiryTime { get; private set; }
    }
}
