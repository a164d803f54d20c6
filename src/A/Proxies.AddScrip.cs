using System.Collections.Generic;
using Pelralix.TradeTiger.Global;

namespace A
{
    // TradeTigerClient.AddScripControl_OnAddScrip's market watch branch: JIU.B the client's feed exchanges
    // (the members AddScripControl_OnAddScrip reads on it: NCExchange, NFExchange ... DicGraphCollection, as JIU.A gives them),
    // VSW.A their add of a scrip list for a module (the call of that shape in TradeTigerClient.UcRelativeStrength_OnAddToMWandSaveScripList:
    // FeedServerExchanges.AddScrip(newMWItems, true, Constants.TTModules.RelativeStrength)).
    internal static partial class JIU { internal static Pelralix.TradeTiger.FeedServerExchanges B(Pelralix.TradeTiger.TradeTigerClient client) { return client.FeedServerExchanges; } }
    internal static partial class VSW { internal static void A(Pelralix.TradeTiger.FeedServerExchanges exchanges, List<MarketWatchItem> items, bool isSubscribe, Constants.TTModules module) { exchanges.AddScrip(items, isSubscribe, module); } }
}
