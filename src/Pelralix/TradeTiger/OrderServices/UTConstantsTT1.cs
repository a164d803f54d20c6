namespace Pelralix.TradeTiger.OrderServices
{
    /// <summary>
    /// The recommended order types a tracked order carries and the side text the messenger summary shows for them.
    /// </summary>
    public static class UTConstantsTT1
    {
        public const string BuyOrderType = "BUY";
        public const string SellOrderType = "SELL";
        public const string BuyS = "Buy";
        public const string SellS = "Sell";
    }
}
