/*
 * On every tick the strategy builds two simple moving averages and checks the three bars before
 * the newest against the band between them. It opens a market order when price breaks out of that
 * band, then trails the stop of every open position on this instrument. Entry orders block until
 * they complete, and DoModifyPosition then attaches take profit and stop loss in ticks. After an
 * entry attempt, tradeOpened blocks new entries until OnPositionClosed clears it.
 */
using System;
using System.Linq;
using MelnoNor.Algo.API;
using MelnoNor.Algo.API.Collections;
using MelnoNor.Algo.API.Data;
using MelnoNor.Algo.API.Indicators;

namespace MelnoNor.Trading.Indicators.Samples
{
    public class VegasStrategy : AlgoStrategy
    {
        private IPosition position1;
        /// <summary>
        /// Zero allows a new entry. It is set to 1 as soon as an entry order has been sent, and
        /// back to 0 only in OnPositionClosed.
        /// </summary>
        private int tradeOpened;
        /// <summary>
        /// Upper and lower of the two averages at three bar offsets. These persist across ticks, so
        /// when both averages are equal a pair keeps its previous value.
        /// </summary>
        private double up1;
        private double down1;
        private double up2;
        private double down2;
        private double up3;
        private double down3;
        private int vol;
        /// <summary>
        /// SL, TP, Tral_Start and Tral_Stop are counts of price ticks. The trailing check
        /// multiplies them by PriceTickSize, and ModifyPositionAsync receives them as integers.
        /// </summary>
        private int stopLoss;
        private int takeProfit;
        private int tralStart;
        private int tralStop;
        private CalculationSource vegasPrice1;
        private int vegasPeriod1;
        private CalculationSource vegasPrice2;
        private int vegasPeriod2;
        [InputParameter("Vol", DefaultValue = 10000)]
        public int Vol { get { return vol; } set { vol = value; } }

        [InputParameter("SL", DefaultValue = 200)]
        public int SL { get { return stopLoss; } set { stopLoss = value; } }

        [InputParameter("TP", DefaultValue = 200)]
        public int TP { get { return takeProfit; } set { takeProfit = value; } }

        [InputParameter("Tral_Start", DefaultValue = 200)]
        public int Tral_Start { get { return tralStart; } set { tralStart = value; } }

        [InputParameter("Tral_Stop", DefaultValue = 100)]
        public int Tral_Stop { get { return tralStop; } set { tralStop = value; } }

        [InputParameter("MA_price1", DefaultValue = CalculationSource.ClosePrice)]
        public CalculationSource MA_price1
        {
            get { return vegasPrice1; }
            set { vegasPrice1 = value; }
        }

        [InputParameter("MA_period1", DefaultValue = 144)]
        public int MA_period1
        {
            get { return vegasPeriod1; }
            set { vegasPeriod1 = value; }
        }

        [InputParameter("MA_price2", DefaultValue = CalculationSource.ClosePrice)]
        public CalculationSource MA_price2
        {
            get { return vegasPrice2; }
            set { vegasPrice2 = value; }
        }

        [InputParameter("MA_period2", DefaultValue = 169)]
        public int MA_period2
        {
            get { return vegasPeriod2; }
            set { vegasPeriod2 = value; }
        }

        public IInstrument Symbol => Instrument;

        protected override void OnTick(IAlgoPriceUpdate priceUpdate)
        {
            // Indicators are requested again on each tick with the current input values.
            var ma = Indicators.SimpleMovingAverage(MA_price1, MA_period1);
            var ma1 = Indicators.SimpleMovingAverage(MA_price2, MA_period2);
            // Reads start one value back from the end, at Count-2, Count-3 and Count-4, so each
            // average needs at least four values.
            var m48 = ma.SMA[ma.SMA.Count - 2].Value;
            var m69 = ma1.SMA[ma1.SMA.Count - 2].Value;
            var n48 = ma.SMA[ma.SMA.Count - 3].Value;
            var n69 = ma1.SMA[ma1.SMA.Count - 3].Value;
            var o48 = ma.SMA[ma.SMA.Count - 4].Value;
            var o69 = ma1.SMA[ma1.SMA.Count - 4].Value;
            // The closes at s-1, s-2 and s-3 use the same offsets from the end as the average
            // reads, so close pairs with up1/down1 and c6 with up3/down3.
            var s = MainSeries.Count - 1;
            var close = MainSeries[s - 1].ClosePrice;
            var a4 = MainSeries[s - 2].ClosePrice;
            var c6 = MainSeries[s - 3].ClosePrice;
            var bid = Symbol.Bid;
            var ask = Symbol.Ask;
            var tickSize = Symbol.PriceTickSize;
            // Each pair is ordered into upper and lower band. If the two values are equal, neither
            // branch runs.
            if (m48 > m69)
            {
                up1 = m48;
                down1 = m69;
            }
            if (m48 < m69)
            {
                up1 = m69;
                down1 = m48;
            }
            if (n48 > n69)
            {
                up2 = n48;
                down2 = n69;
            }
            if (n48 < n69)
            {
                up2 = n69;
                down2 = n48;
            }
            if (o48 > o69)
            {
                up3 = o48;
                down3 = o69;
            }
            if (o48 < o69)
            {
                up3 = o69;
                down3 = o48;
            }

            // Buy when price has just broken above the band: the bar three back closed below up3
            // and the next two closed above up2 and up1. Example: c6 1.0990 < up3 1.1000, a4
            // 1.1010 > up2 1.1001, close 1.1015 > up1 1.1002 gives a buy.
            if (close > up1 && a4 > up2 && c6 < up3 && tradeOpened == 0)
            {
                CreateBuyMarketOrder(Vol);
                tradeOpened = 1;
            }
            // Mirror of the buy rule: the third-back close is above down3, and the two later
            // closes are below down2 and down1.
            if (close < down1 && a4 < down2 && c6 > down3 && tradeOpened == 0)
            {
                CreateSellMarketOrder(Vol);
                tradeOpened = 1;
            }
            // Trailing runs on every tick, whether or not an entry fired on that tick.
            var arrp = Positions.Where(x => x.InstrumentCode == InstrumentCode);
            foreach (var p in arrp)
            {

                if (p.TradeSide == TradeSide.Buy)
                {
                    // Buy trailing needs the profit to reach Tral_Start ticks and the new stop not
                    // to be lower than the current one. Example: tick 0.0001, entry 1.1000,
                    // Tral_Start 200 needs bid ≥ 1.1200; Tral_Stop 100 then puts the stop at bid −
                    // 0.0100.
                    if (bid - p.EntryPrice >= Tral_Start * tickSize && (bid - Tral_Stop * tickSize) >= p.StopLoss)
                    {
                        // ModifyPositionAsync takes distances in ticks from the current price,
                        // not prices, so the stop goes in as Tral_Stop ticks.
                        int? tp = FindPipDifference(p.EntryPrice, p.TakeProfit, tickSize);
                        int? sl = Tral_Stop;

                        // tp resends the existing take profit as its tick distance from entry, so
                        // it goes in together with the new stop.
                        ModifyPositionAsync(p, tp, sl);
                    }
                }
                if (p.TradeSide == TradeSide.Sell)
                {
                    // Sell trailing needs ask at least Tral_Start ticks below entry, and ask plus
                    // Tral_Stop ticks must not be above the current stop.
                    if (p.EntryPrice - ask >= Tral_Start * tickSize && (ask + Tral_Stop * tickSize) <= p.StopLoss)
                    {
                        int? tp = FindPipDifference(p.EntryPrice, p.TakeProfit, tickSize);
                        int? sl = Tral_Stop;
                        ModifyPositionAsync(p, tp, sl);
                    }
                }
            }

		}

		private void CreateSellMarketOrder(double quantity)
		{
			// Result blocks the tick handler until the order completes. If the order fails, no
			// stops are attached.
			var result = PlaceMarketOrderAsync(Instrument, TradeSide.Sell, quantity).Result;
			if (result.IsSuccessful)
			{
                DoModifyPosition(result.Position);
			}
		}

		private void CreateBuyMarketOrder(double quantity)
		{
			var result = PlaceMarketOrderAsync(Instrument, TradeSide.Buy, quantity).Result;
			if (result.IsSuccessful)
			{
                DoModifyPosition(result.Position);
			}
		}
		/// <summary>
		/// Returns the absolute price gap in ticks, truncated toward zero: 1.1000 to 1.1200 at
		/// 0.0001 gives 200. A missing second price gives null.
		/// </summary>
		private int? FindPipDifference(double price, double? price2, double pointSize)
		{
			if (price2 == null) return null;
			return (int)Math.Abs((price2.Value - price) / pointSize);
		}
        protected override void OnPositionClosed(IPosition pos)
        {
            // Clearing the flag lets the next breakout open a trade.
            tradeOpened = 0;
        }
        /// <summary>
        /// Keeps the new position and applies the TP and SL inputs. A value of zero or less becomes
        /// null. Both sides use the same values.
        /// </summary>
        private void DoModifyPosition(IPosition openedPosition)
        {
            position1 = openedPosition;
            if (position1.TradeSide == TradeSide.Buy)
            {
                var t = TP <=0 ? (int?) null : (int?) TP;
                var s = SL <= 0 ? (int?)null : (int?)SL;
                ModifyPositionAsync(position1, t, s);
            }
            if (position1.TradeSide == TradeSide.Sell)
            {
                var t = TP <= 0 ? (int?)null : (int?)TP;
                var s = SL <= 0 ? (int?)null : (int?)SL;
                ModifyPositionAsync(position1, t, s);
            }
        }
    }
}
