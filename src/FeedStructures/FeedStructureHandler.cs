namespace FeedStructures
{
    /// <summary>
    /// Reads the binary market picture of NCDEX (NC7208) and MCX (MX7208) for the commodity ticks
    /// (NCTick and MXTick ParseFeedByte): UnPack fills the structure from the packet, and each
    /// Flip returns the structure's field its name names. A name whose field the structure does
    /// not carry (the deeper bid/offer levels, the previous open/high, the expiry, the change
    /// percent, the quote times of NC) reads zero (empty for text).
    /// </summary>
    public static class FeedStructureHandler
    {
        public static void UnPackNC(NC7208 nc, byte[] bdata) { nc.ByteToStruct(bdata); }

        public static void UnPackMX(MX7208 mx, byte[] bdata) { mx.ByteToStruct(bdata); }

        #region NC7208
        public static int FlipScripName(NC7208 nc) { return nc.ScripCode; }
        public static int FlipExpiry(NC7208 nc) { return 0; }
        public static int FlipPrevClose(NC7208 nc) { return nc.ClosePrice; }
        public static int FlipOpen(NC7208 nc) { return nc.OpenPrice; }
        public static string FlipPrevOpen(NC7208 nc) { return string.Empty; }
        public static int FlipHigh(NC7208 nc) { return nc.HighPrice; }
        public static int FlipPrevHigh(NC7208 nc) { return 0; }
        public static int FlipLow(NC7208 nc) { return nc.LowPrice; }
        public static int FlipBid1(NC7208 nc) { return nc.BestBuyRate; }
        public static int FlipBid2(NC7208 nc) { return 0; }
        public static int FlipBid3(NC7208 nc) { return 0; }
        public static int FlipBid4(NC7208 nc) { return 0; }
        public static double FlipLTP_Time(NC7208 nc) { return nc.LastTradedTime; }
        public static int FlipValueChange(NC7208 nc) { return nc.PriceDifference; }
        public static int FlipPerChange(NC7208 nc) { return 0; }
        public static double FlipBid_QTime(NC7208 nc) { return 0; }
        public static long FlipOffer_QTime(NC7208 nc) { return 0; }
        #endregion

        #region MX7208
        public static long FlipBid(MX7208 mx) { return mx.BestBuyRate; }
        public static long FlipBidQty(MX7208 mx) { return mx.TotBuyQty1; }
        public static long FlipOffer(MX7208 mx) { return mx.BestSellRate1; }
        public static long FlipPrevClose(MX7208 mx) { return mx.ClosePrice; }
        public static long FlipBid1(MX7208 mx) { return mx.BestBuyRate; }
        public static long FlipBid2(MX7208 mx) { return 0; }
        public static long FlipBid3(MX7208 mx) { return 0; }
        public static long FlipBid4(MX7208 mx) { return 0; }
        public static long FlipOffer1(MX7208 mx) { return mx.BestSellRate1; }
        public static long FlipOffer2(MX7208 mx) { return 0; }
        public static long FlipLTP(MX7208 mx) { return mx.LastTradePrice; }
        public static long FlipLTP_PerChange(MX7208 mx) { return 0; }
        public static long FlipLTP_Change(MX7208 mx) { return mx.NetChangeFromPrevClose; }
        public static long FlipValueChange(MX7208 mx) { return mx.NetChangeFromPrevClose; }
        public static long FlipPerChange(MX7208 mx) { return 0; }
        public static double FlipBid_QTime(MX7208 mx) { return mx.LastUpdateTime; }
        public static long FlipOffer_QTime(MX7208 mx) { return (long)mx.LastUpdateTime; }
        #endregion
    }
}
