namespace Pelralix.TradeTiger.StockBoard
{
    public partial class FundamentalViewVM
    {
        // The refresh proxy of FundamentalViewData: NotifyPropertyChanged(name), as MarketViewVM calls it for its views.
        // Nested here because Notifier's method is protected.
        private static class RCN
        {
            internal static void A(FundamentalViewVM model, string propertyName) { model.NotifyPropertyChanged(propertyName); }
        }
    }
}
