using System.Collections.Generic;
using Pelralix.TradeTiger.StockBoard;

namespace A
{
    // The proxies MarketViewVM reads.
    // The call each proxy of the stock board stands for, read off its callers.
    internal static class IFN { internal static StockViewCoreData A() { return StockViewCoreData.Reference; } }
    internal static class ERN { internal static IEnumerable<MarketView> A(StockViewCoreData data) { return data.GetMarketView(); } }
    internal static class FRN { internal static IEnumerable<MarketView> A(MarketViewVM model) { return model.MarketViews; } }
    internal static class YAO { internal static float A(MarketView view) { return view.Target; } }
    internal static class KHP { internal static string A(MarketView view) { return view.RecoType; } }
    internal static class LHP { internal static string A(StockRecoTypeMapping mapping) { return mapping.RecoName; } }
    internal static class JHP { internal static int A(StockRecoTypeMapping mapping) { return mapping.GroupId; } }
    // The views' refresh: MarketViewVM and FundamentalViewVM listen for the company data being refreshed.
    internal static class HKN { internal static void A(OnRefreshCompanyDataHandler handler) { StockViewCoreData.OnRefreshCompanyData += handler; } }
}
