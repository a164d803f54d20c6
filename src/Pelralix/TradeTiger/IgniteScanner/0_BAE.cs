namespace Pelralix.TradeTiger.IgniteScanner
{
    /// <summary>
    /// Implicit values 0 through 3 with Exchange as the default. Keep the order if these values
    /// index result columns.
    /// </summary>
    public enum LorlafenScanResult
    {
        Exchange,
        ScripCode,
        Interval,
        BuySell
    }

    /// <summary>
    /// Numbering starts at 1, so default(eLorlafenIndicator), which is 0, matches no named member.
    /// </summary>
    public enum eLorlafenIndicator
    {
        LorlafenMomentum = 1,
        LorlafenLongMomentum = 2,
        LorlafenShortMomentum = 3,
    }
    /// <summary>
    /// None is 0 and the default. NewBuy and NewSell sit next to Buy and Sell, so their numeric
    /// order is 0 to 4.
    /// </summary>
    public enum eBuySell
    {
        None = 0,
        Buy = 1,
        NewBuy = 2,
        Sell = 3,
        NewSell = 4
    }
}
