using System;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.StockBoard;

namespace A
{
    // The stock board's logging proxies.
    internal static class GDN { internal static void A(GeneralEvents reference, string text, string message) { reference.Log(text, message); } }
    internal static class YFN
    {
        internal static string A(Exception ex) { return ex.Message; }
        internal static string A(object row) { return (row as MarketView)?.ViewLink; }
    }
}
