namespace Pelralix.TradeTiger.Global.DFT
{
    /// <summary>
    /// Stored as short, so every code must fit in 16 bits. Codes below 10 are plain sides, the 1x
    /// codes add the MIS variants.
    /// </summary>
    public enum BuySellTypeCode : short
    {
        B = 1,
        S = 2,
        BM = 11,  //MIS Buy
        SM = 12,  //MIS sell
        SAM = 22,  //Offline MIS sell
        SS = 32,
        /// <summary>
        /// Classic login sends these two codes instead of BM and SM for the MIS product type.
        /// </summary>
        BMP = 114,  //identifies MIS product type when user is logged in classic, BMP-BUY_MARKET_POSION
        SMP = 124  //identifies MIS product type when user is logged in classic, SMP-SELL_MARKET_POSION
    }
}
