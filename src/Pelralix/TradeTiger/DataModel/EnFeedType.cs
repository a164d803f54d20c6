namespace Pelralix.TradeTiger.DataModel
{
    /// <summary>
    /// The feed types the commodity tick (MXTick) tells apart by their description (GetDescription),
    /// and the one a parsed NCTick or MXTick records (FULL_MARKET_BY_SCRIP); each
    /// is described by its own name.
    /// </summary>
    public enum EnFeedType
    {
        PING_RESPONSE,
        FULL_MARKET_INDEX,
        FULL_MARKET_SCRIP,
        FULL_MARKET_BY_SCRIP
    }
}
