// The Ignite business objects' call proxies under the obfuscator's names: each makes the one call
// its callers make.
using System;
using System.Collections.Generic;
using System.Reflection;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite.Model;

namespace A
{
    // The error log of the feed-subscription code: the sender and the message go to the exception log.
    internal static class XUM { internal static void A(GeneralEvents events, object sender, string message) { events.HandleException(sender, message); } }

    // The four parts of an error message joined.
    internal static class TZM { internal static string A(string a, string b, string c, string d) { return string.Concat(a, b, c, d); } }

    // A feed (un)subscription request for the Ignite module.
    internal static class TVO { internal static void A(GeneralEvents events, List<MarketWatchItem> items, bool subscribe, Constants.TTModules module) { events.SubscribeOrUnSubscribe(items, subscribe, module); } }

    // The two halves of a compared subscription list: to subscribe and to unsubscribe.
    internal static class VDR { internal static List<MarketWatchItem> A(Tuple<List<MarketWatchItem>, List<MarketWatchItem>> lists) { return lists.Item1; } }

    internal static class UDR { internal static List<MarketWatchItem> A(Tuple<List<MarketWatchItem>, List<MarketWatchItem>> lists) { return lists.Item2; } }

    // The user action id of a hit list tag: the business objects' own tag index.
    internal static class OTQ { internal static int B(IgniteBusinessObjects businessObjects, string tag) { return businessObjects.GetStrikeTagIndex(tag); } }

    // The business objects' instance (FKN.A().anv and .anw are its first and second performance keys).
    internal static class FKN { internal static IgniteBusinessObjects A() { return IgniteBusinessObjects.IgcBusinessObjects; } }

    // Logs an exception of the order code with its method.
    internal static class CSDN
    {
        internal static void WriteLog(GeneralEvents events, MethodBase method, Exception ex) { events.HandleException(method?.Name, ex); }

        internal static void WriteLog(GeneralEvents events, object sender, string message) { events.HandleException(sender, message); }
    }
}

namespace A
{
    // The exchange segment of a hit list row or call as the feed takes it: a row with a segment is
    // subscribed, under that segment as its exchange and segment.
    internal static class FPQ { internal static bool A(string exchangeSegment) { return !string.IsNullOrEmpty(exchangeSegment); } }

    internal static class DON { internal static string A(string exchangeSegment) { return exchangeSegment; } }

    internal static class EPQ { internal static string A(string exchangeSegment) { return exchangeSegment; } }
}
