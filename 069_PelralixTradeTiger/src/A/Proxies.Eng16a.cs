using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Pelralix.TradeTiger.DataModel;

namespace A
{
    // Call forwarders of the feed handlers of FeedServerExchanges.10, each named by the same handler's readable copy in
    // FeedServerExchanges.11 or by the members read on its result: CHU.A the client (its BulkOrderControl,
    // MasterDownloaderWindow, AddScripWindow ... are TradeTigerClient fields), JIU.A the client's feed exchanges (their
    // DicGraphCollection); QHU.A, WWU.A, ODV.A, KDU.A and CCV.A the check "not on the application's UI thread" and the work
    // queued to its dispatcher at the priority given, returning at once (FeedServerExchanges.11:
    // Application.Current.Dispatcher ... BeginInvoke(DispatcherPriority.Normal, (ThreadStart)...)); EJU.A and CEU.A the
    // joins of two and four texts (the depth key "exchange followed by token with no separator", the log lines),
    // PEU.A and MEU.A an exception's stack trace and message ("Error: " + ex.StackTrace + " : " + ex.Message);
    // KVV.A, EVV.A (054's EVV), JVV.A and GVV.A the loop over a dictionary and each entry's value; QHAB.A and RHAB.A
    // a depth's exchange and token; NVX.A, UHU.A, THU.A and SHU.A the update thread made, named, set to background
    // and started; TIU.A and GKX.A the text of a count and of a flag; WXU.A the user settings (EnableResearch,
    // DoNotShowMsgOrderConfirmation, DefaultLay are UserSettings members).
    internal static partial class CHU { internal static Pelralix.TradeTiger.TradeTigerClient A() { return Pelralix.TradeTiger.TradeTigerClient.Reference; } }
    internal static partial class JIU { internal static Pelralix.TradeTiger.FeedServerExchanges A(Pelralix.TradeTiger.TradeTigerClient client) { return client.FeedServerExchanges; } }
    internal static partial class QHU { internal static Application A() { return Application.Current; } }
    internal static partial class WWU { internal static Dispatcher A(Application application) { return application.Dispatcher; } }
    internal static partial class ODV { internal static Thread A(Dispatcher dispatcher) { return dispatcher.Thread; } }
    internal static partial class KDU { internal static Thread A() { return Thread.CurrentThread; } }
    internal sealed partial class CCV { internal static DispatcherOperation A(Dispatcher dispatcher, DispatcherPriority priority, ThreadStart method) { return dispatcher.BeginInvoke(priority, method); } }
    internal static partial class EJU { internal static string A(string first, string second) { return string.Concat(first, second); } }
    internal static partial class CEU { internal static string A(string first, string second, string third, string fourth) { return string.Concat(first, second, third, fourth); } }
    internal static partial class PEU { internal static string A(Exception exception) { return exception.StackTrace; } }
    internal static partial class MEU { internal static string A(Exception exception) { return exception.Message; } }
    internal static partial class KVV { internal static Dictionary<TKey, TValue>.Enumerator A<TKey, TValue>(Dictionary<TKey, TValue> dictionary) { return dictionary.GetEnumerator(); } }
    internal sealed partial class EVV { internal static bool A<TKey, TValue>(ref Dictionary<TKey, TValue>.Enumerator enumerator) { return enumerator.MoveNext(); } }
    internal static partial class JVV { internal static KeyValuePair<TKey, TValue> A<TKey, TValue>(ref Dictionary<TKey, TValue>.Enumerator enumerator) { return enumerator.Current; } }
    internal static partial class GVV { internal static TValue A<TKey, TValue>(ref KeyValuePair<TKey, TValue> pair) { return pair.Value; } }
    internal static partial class QHAB { internal static string A(MarketDepthVO depth) { return depth.Exchange; } }
    internal static partial class RHAB { internal static string A(MarketDepthVO depth) { return depth.Token; } }
    internal static partial class NVX { internal static Thread A(ThreadStart start) { return new Thread(start); } }
    internal static partial class UHU { internal static void A(Thread thread, string name) { thread.Name = name; } }
    internal static partial class THU { internal static void A(Thread thread, bool isBackground) { thread.IsBackground = isBackground; } }
    internal static partial class SHU { internal static void A(Thread thread) { thread.Start(); } }
    internal static partial class TIU { internal static string A(ref int value) { return value.ToString(); } }
    internal static partial class GKX { internal static string A(ref char value) { return value.ToString(); } }
    internal static partial class WXU { internal static Pelralix.TradeTiger.Global.UserSettings A() { return Pelralix.TradeTiger.Global.UserSettings.Reference; } }
}
