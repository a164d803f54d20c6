using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The market depth's price details helper that MainWindow's order shortcut (MainWindow.AddInBasketExchWindow) calls,
    /// with the member it uses.
    /// </summary>
    public static class HelperMarketDepth
    {
        /// <summary>Fills the order's price details from the price entered: its exchange and scrip.</summary>
        public static void FillPriceDetails(PriceDetails priceDetails, PriceDetails priceEntered)
        {
            priceDetails.Exchange = priceEntered.Exchange;
            priceDetails.ScripCode = priceEntered.ScripCode;
        }
    }
}
