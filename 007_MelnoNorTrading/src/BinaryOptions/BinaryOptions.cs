using System;
using MelnoNor.Trading.Data;
using MelnoNor.Trading.Trade;

namespace MelnoNor.Trading.BinaryOptions
{
    public enum BinaryOptionContractStatus { Active, Closed }

    /// <summary>The direction a binary option bets on.</summary>
    public enum BinaryOptionTradingMode { Up, Down }

    /// <summary>A symbol traded as binary options of a fixed length.</summary>
    public class BinaryOptionInstrument
    {
        public BinaryOptionInstrument(ISymbol symbol, int interval)
        {
            Symbol = symbol;
            Interval = interval;
        }

        public ISymbol Symbol { get; }
        /// <summary>The length of a contract in seconds.</summary>
        public int Interval { get; }
    }

    /// <summary>A binary option contract open for orders until its expiry, less its lock-out.</summary>
    public class BinaryOptionContract
    {
        public BinaryOptionContract(BinaryOptionInstrument instrument, DateTime expiryTime, double payoutPercentage, double lockOutInterval)
        {
            BinaryOptionInstrument = instrument;
            ExpiryTime = expiryTime;
            PayoutPercentage = payoutPercentage;
            LockOutInterval = lockOutInterval;
        }

        /// <summary>The trading server's number of the contract.</summary>
        public int Id { get; set; }
        public BinaryOptionInstrument BinaryOptionInstrument { get; }
        public DateTime ExpiryTime { get; }
        /// <summary>The payout in percent of the stake, paid on top of it when the option wins.</summary>
        public double PayoutPercentage { get; }
        /// <summary>The seconds before the expiry during which no order is taken.</summary>
        public double LockOutInterval { get; }
        public BinaryOptionContractStatus Status { get; set; }

        /// <summary>The contract's price now: the bid of its symbol.</summary>
        public double Price { get { return BinaryOptionInstrument.Symbol.Bid; } }
    }

    public class BinaryOptionOrder
    {
        public int AccountId { get; set; }
        public BinaryOptionContract BinaryOptionContract { get; set; }
        public double Amount { get; set; }
        /// <summary>The price the option is measured against at its expiry.</summary>
        public double StrikePrice { get; set; }
        public DateTime ExpiryTime { get; set; }
        public BinaryOptionTradingMode TradingMode { get; set; }
        /// <summary>The server's time when the order was made.</summary>
        public DateTime OrderTime { get; set; }
    }

    /// <summary>An order about to be placed and how to place it.</summary>
    public class BinaryOptionOrderPlaceInfo
    {
        public BinaryOptionOrderPlaceInfo(BinaryOptionOrder order) { BinaryOptionOrder = order; }

        public BinaryOptionOrder BinaryOptionOrder { get; set; }
        public bool ShowTradeConfirmation { get; set; }
        /// <summary>True when the trader confirms the order before it is sent.</summary>
        public bool AskConfirmationB4Placing { get; set; } = true;
        /// <summary>True for an order sent again after a failure; it isn't confirmed again.</summary>
        public bool Retry { get; set; }
    }

    /// <summary>Makes the binary option orders of an account.</summary>
    public class BinaryOptionOrderGenerator
    {
        private readonly IAccount account;

        public BinaryOptionOrderGenerator(IAccount account) { this.account = account; }

        public BinaryOptionOrder GenerateBinaryOptionOrder(BinaryOptionContract contract, double amount, double price,
            DateTime expiryTime, BinaryOptionTradingMode mode, DateTime serverTime)
        {
            return new BinaryOptionOrder
            {
                AccountId = account.AccountId,
                BinaryOptionContract = contract,
                Amount = amount,
                StrikePrice = price,
                ExpiryTime = expiryTime,
                TradingMode = mode,
                OrderTime = serverTime,
            };
        }
    }
}
