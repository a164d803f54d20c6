using System.Collections.Generic;

namespace Pelralix.TradeTiger.MarketWatch
{
    /// <summary>The key and value pairs a load-scrip-list shortcut hands on.</summary>
    public class DynamicDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
    }

    /// <summary>The futures order type a market watch buy or sell names.</summary>
    public enum iOrderType_Future
    {
    }
}
