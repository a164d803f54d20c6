namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The parameters the session starts with; RightManager holds the user's trading rights per
    /// segment, which the main window reads to enable its order buttons.
    /// </summary>
    public class PrimaryParams
    {
        public static readonly PrimaryParams Reference = new PrimaryParams();

        public RightManager RightManager { get; } = new RightManager();
    }

    /// <summary>
    /// The user's trading right per segment; a right marked Hidden turns its order buttons off.
    /// </summary>
    public class RightManager
    {
        public Constants.TradeStatus OwnerTradeStatus { get; set; }
        public Constants.TradeStatus BuyCallTradeStatus { get; set; }
        public Constants.TradeStatus SellPutTradeStatus { get; set; }
        public Constants.TradeStatus CommodityTradeStatus { get; set; }
        public Constants.TradeStatus CurrencyTradeStatus { get; set; }
        public Constants.TradeStatus OptionStategyTradeStatus { get; set; }
        public Constants.TradeStatus MFTradeStatus { get; set; }
    }
}
