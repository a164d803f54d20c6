namespace Pelralix.TradeTiger.DataModel
{
    /// <summary>
    /// Five-level order book of one scrip: index 0 is the best level.
    /// </summary>
    public class Depth
    {
        public const int Levels = 5;

        public double[] BuyPrice { get; } = new double[Levels];
        public long[] BuyQty { get; } = new long[Levels];
        public long[] BuyOrders { get; } = new long[Levels];
        public double[] SellPrice { get; } = new double[Levels];
        public long[] SellQty { get; } = new long[Levels];
        public long[] SellOrders { get; } = new long[Levels];

        // Level 1 has no number in these names; GetBuyPrice1 is level 2 and GetBuyPrice4 is level 5.
        public double GetBuyPrice() => BuyPrice[0];
        public double GetBuyPrice1() => BuyPrice[1];
        public double GetBuyPrice2() => BuyPrice[2];
        public double GetBuyPrice3() => BuyPrice[3];
        public double GetBuyPrice4() => BuyPrice[4];
        public double GetSellPrice() => SellPrice[0];
        public double GetSellPrice1() => SellPrice[1];
        public double GetSellPrice2() => SellPrice[2];
        public double GetSellPrice3() => SellPrice[3];
        public double GetSellPrice4() => SellPrice[4];
        public long GetBidQty() => BuyQty[0];
        public long GetBidQty1() => BuyQty[1];
        public long GetBidQty2() => BuyQty[2];
        public long GetBidQty3() => BuyQty[3];
        public long GetBidQty4() => BuyQty[4];
        public long GetAskQty() => SellQty[0];
        public long GetAskQty1() => SellQty[1];
        public long GetAskQty2() => SellQty[2];
        public long GetAskQty3() => SellQty[3];
        public long GetAskQty4() => SellQty[4];
    }
}
