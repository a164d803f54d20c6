namespace FeedStructures
{
    /// <summary>
    /// Market watch column numbers that GetPropertyValueNew of the market picture structures answers (the same
    /// numbers NC7208, NF7208 and BC7208 use in their switch).
    /// </summary>
    public enum FieldIndex
    {
        LastTradePrice = 4,
        LastRate = 5,
        AverageTradePrice = 6,
        RecentTradedQty = 8,
        RecentTradedPrice = 9,
        TotBuyQty1 = 10,
        BestBuyRate = 11,
        BestSellRate1 = 12,
        TotSellQty1 = 13,
        OpenPrice = 14,
        HighPrice = 15,
        LowPrice = 16,
        ClosePrice = 17,
        LifetimeLow = 18,
        LifetimeHigh = 19,
        LastTradedTime = 21,
        LastUpdateTime = 22,
        TotalTradedQuantity = 23,
        TotalBuyQuantity = 24,
        TotalSellQuantity = 25,
        OIDifference = 26,
        OIDiffPercentage = 27,
        Volume = 34,
        DailyPriceRangePrice = 36,
        DailyPriceRangePrice1 = 37,
        TotalOpenInterest = 39,
        SettlementPrice = 54,
        // No column of the other structures shows it; it follows the last one.
        RecentLastTradedTime = 55
    }
}
