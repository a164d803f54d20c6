using System.Collections.Generic;
using Pelralix.TradeTiger.Global;

namespace A
{
    // TradeTigerClient.22's market watch branch (TradeTigerClient.22.MarketWatch.cs): JIU.B the client's feed exchanges
    // (the members .22 reads on it: NCExchange, NFExchange ... DicGraphCollection, as JIU.A gives them), VSW.A their add of
    // a scrip list for a module (the call of that shape on them in TradeTigerClient.38:
    // FeedServerExchanges.AddScrip(newMWItems, true, Constants.TTModules.RelativeStrength)).
    internal static partial class JIU { internal static Pelralix.TradeTiger.FeedServerExchanges B(Pelralix.TradeTiger.TradeTigerClient client) { return client.FeedServerExchanges; } }
    internal static partial class VSW { internal static void A(Pelralix.TradeTiger.FeedServerExchanges exchanges, List<MarketWatchItem> items, bool isSubscribe, Constants.TTModules module) { exchanges.AddScrip(items, isSubscribe, module); } }
}
