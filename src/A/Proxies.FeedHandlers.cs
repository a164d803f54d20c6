using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Threading;
using Pelralix.TradeTiger.DataModel;

namespace A
{
    // Call forwarders of FeedServerExchanges' RN feed handlers (RNExchange_OnIVTickDataUpdation,
    // RNExchange_OnAdvMarketSummaryCompletedByte and the others): CHU.A the client (its BulkOrderControl,
    // MasterDownloaderWindow, AddScripWindow ... are TradeTigerClient fields), JIU.A the client's feed exchanges (their
    // DicGraphCollection); QHU.A the main window (TradeTigerClient.AddScripControl_OnAddScrip's FTW.A(QHU.A(), exchange, token)
    // is MainWindow.Reference.UpdateLinkedGraphsByScripCode(exchange, token));
    // WWU.A, ODV.A, KDU.A and CCV.A the check "not on the UI thread" and the work queued to the dispatcher at the priority
    // given, returning at once (Dispatcher != Dispatcher.CurrentDispatcher ...
    // BeginInvoke(DispatcherPriority.Normal, (ThreadStart)...)); EJU.A and CEU.A the
    // joins of two and four texts (the depth key "exchange followed by token with no separator", the log lines),
    // PEU.A and MEU.A an exception's stack trace and message ("Error: " + ex.StackTrace + " : " + ex.Message);
    // KVV.A, EVV.A (the A part's EVV), JVV.A and GVV.A the loop over a dictionary and each entry's value; QHAB.A and RHAB.A
    // a depth's exchange and token; NVX.A, UHU.A, THU.A and SHU.A the update thread made, named, set to background
    // and started; TIU.A and GKX.A the text of a count and of a flag; WXU.A the user settings (EnableResearch,
    // DoNotShowMsgOrderConfirmation, DefaultLay are UserSettings members); YKU.A the L master's file path
    // (Path.Combine(folder + name, file)).
    internal static partial class CHU { internal static Pelralix.TradeTiger.TradeTigerClient A() { return Pelralix.TradeTiger.TradeTigerClient.Reference; } }
    internal static partial class JIU { internal static Pelralix.TradeTiger.FeedServerExchanges A(Pelralix.TradeTiger.TradeTigerClient client) { return client.FeedServerExchanges; } }
    internal static partial class QHU { internal static Pelralix.TradeTiger.MainWindow A() { return Pelralix.TradeTiger.MainWindow.Reference; } }
    internal static partial class WWU { internal static Dispatcher A(DispatcherObject owner) { return owner.Dispatcher; } }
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
    internal static partial class YKU { internal static string A(string first, string second) { return System.IO.Path.Combine(first, second); } }
    internal static partial class WXU { internal static Pelralix.TradeTiger.Global.UserSettings A() { return Pelralix.TradeTiger.Global.UserSettings.Reference; } }
}

namespace A
{
    using Pelralix.TradeTiger.TraderLibrary;

    // FeedServerExchanges.InitializeNFExchange, the NF feed link set-up: ZIAB.A the new link (as
    // `this.RNExchange = new RNExchange();` makes RN's), and each forwarder below adds the handler it is given to the
    // FeedExchange event of that delegate type, in the order the RN set-up wires the same events
    // (`RNExchange.OnX += new FeedExchange.OnXHandler(...)`). Absent: OCAB (Initialize), WBAB (Connect) and YIAB
    // (SetTradeStatus), which no compiled FeedExchange or Constants member matches; XIAB, UIAB (OnPCRDataUpdate,
    // OnAggregateOIResponse: declared only in a FeedExchange file that is not compiled); YBAB/XBAB (two events,
    // OnTotalOIDataCompleted and OnTotalOIDataAdded, share their delegate type, so which is meant is not known).
    internal static partial class ZIAB { internal static Pelralix.TradeTiger.NFExchange A() { return new Pelralix.TradeTiger.NFExchange(); } }
    internal static partial class LFAB { internal static void A(FeedExchange exchange, FeedExchange.OnIndicesCompleteHandler handler) { exchange.OnIndicesComplete += handler; } }
    internal static partial class JFAB { internal static void A(FeedExchange exchange, FeedExchange.OnLoggerHandler handler) { exchange.OnLogger += handler; } }
    internal static partial class IFAB { internal static void A(FeedExchange exchange, FeedExchange.OnMarketDepthHandler handler) { exchange.OnMarketDepth += handler; } }
    internal static partial class HFAB { internal static void A(FeedExchange exchange, FeedExchange.OnMarketStatusChangeHandler handler) { exchange.OnMarketStatusChange += handler; } }
    internal static partial class GFAB { internal static void A(FeedExchange exchange, FeedExchange.OnMarketSummaryCompletedHandler handler) { exchange.OnMarketSummaryCompleted += handler; } }
    internal static partial class FFAB { internal static void A(FeedExchange exchange, FeedExchange.OnAdvMarketSummaryCompletedHandler handler) { exchange.OnAdvMarketSummaryCompleted += handler; } }
    internal static partial class CFAB { internal static void A(FeedExchange exchange, FeedExchange.OnAdvMarketSummaryCompletedHandlerByte handler) { exchange.OnAdvMarketSummaryCompletedByte += handler; } }
    internal static partial class EFAB { internal static void A(FeedExchange exchange, FeedExchange.OnErrorMessageHandler handler) { exchange.OnErrorMessage += handler; } }
    internal static partial class BFAB { internal static void A(FeedExchange exchange, FeedExchange.OnBasicMarketSummaryCompletedHandlerByte handler) { exchange.OnBasicMarketSummaryCompletedByte += handler; } }
    internal static partial class HIAB { internal static void A(FeedExchange exchange, FeedExchange.OnOIDataUpdateHandler handler) { exchange.OnOIDataUpdate += handler; } }
    internal static partial class UHAB { internal static void A(FeedExchange exchange, FeedExchange.OnAllDFTServerResponseCompletedHandler handler) { exchange.OnAllDFTServerResponseCompleted += handler; } }
    internal static partial class ZBAB { internal static void A(FeedExchange exchange, FeedExchange.OnOISRDataCompletedHandler handler) { exchange.OnOISRDataCompleted += handler; } }
    internal static partial class ZEAB { internal static void A(FeedExchange exchange, FeedExchange.OnMarketWatchHandler handler) { exchange.OnMarketWatch += handler; } }
    internal static partial class YEAB { internal static void A(FeedExchange exchange, FeedExchange.OnMasterCompletedHandler handler) { exchange.OnMasterCompleted += handler; } }
    internal static partial class XEAB { internal static void A(FeedExchange exchange, FeedExchange.OnMasterCompletedFromFileHandler handler) { exchange.OnMasterCompletedFromFile += handler; } }
    internal static partial class WEAB { internal static void A(FeedExchange exchange, FeedExchange.OnMasterProgressHandler handler) { exchange.OnMasterProgress += handler; } }
    internal static partial class NCAB { internal static void A(FeedExchange exchange, FeedExchange.OnScripMasterVersionUpdateHandler handler) { exchange.OnScripMasterVersionUpdate += handler; } }
    internal static partial class VEAB { internal static void A(FeedExchange exchange, FeedExchange.OnADSCompleteHandler handler) { exchange.OnADSComplete += handler; } }
    internal static partial class TEAB { internal static void A(FeedExchange exchange, FeedExchange.OnLMasterCompletedHandler handler) { exchange.OnLMasterCompleted += handler; } }
    internal static partial class SEAB { internal static void A(FeedExchange exchange, FeedExchange.OnLMasterProgressHandler handler) { exchange.OnLMasterProgress += handler; } }
    internal static partial class REAB { internal static void A(FeedExchange exchange, FeedExchange.OnAddInMasterWindowHandler handler) { exchange.OnAddInMasterWindow += handler; } }
    internal static partial class AFAB { internal static void A(FeedExchange exchange, FeedExchange.OnActionWatchdHandler handler) { exchange.OnActionWatch += handler; } }
    internal static partial class QEAB { internal static void A(FeedExchange exchange, FeedExchange.OnTickQueryDataHandler handler) { exchange.OnTickQueryData += handler; } }
    internal static partial class PEAB { internal static void A(FeedExchange exchange, FeedExchange.OnGraphHeadDataHanlder handler) { exchange.OnGraphHeadData += handler; } }
    internal static partial class HCAB { internal static void A(FeedExchange exchange, FeedExchange.OnExchangeMessageHanlder handler) { exchange.OnExchangeMessage += handler; } }
    internal static partial class OEAB { internal static void A(FeedExchange exchange, FeedExchange.OnGraphIntradayRequestHandler handler) { exchange.OnGraphIntradayRequest += handler; } }
    internal static partial class NEAB { internal static void A(FeedExchange exchange, FeedExchange.OnRelativeStrengthHandler handler) { exchange.OnRelativeStrength += handler; } }
    internal static partial class MEAB { internal static void A(FeedExchange exchange, FeedExchange.OnAlertToTradeHandler handler) { exchange.OnAlertToTrade += handler; } }
    internal static partial class LEAB { internal static void A(FeedExchange exchange, FeedExchange.OnIVTickDataUpdationHandler handler) { exchange.OnIVTickDataUpdation += handler; } }
    internal static partial class CCAB { internal static void A(FeedExchange exchange, FeedExchange.OnHeckylDataUpdatedHandler handler) { exchange.OnHeckylDataUpdated += handler; } }
    internal static partial class DFAB { internal static void A(FeedExchange exchange, FeedExchange.OnDOCFCompletedHandler handler) { exchange.OnDOCFCompleted += handler; } }
    internal static partial class WIAB { internal static void A(FeedExchange exchange, FeedExchange.OnFOBigTradeDataHanlder handler) { exchange.OnFOBigTradeData += handler; } }
    internal static partial class VIAB { internal static void A(FeedExchange exchange, FeedExchange.OnFOCircuitDataHanlder handler) { exchange.OnFOCircuitData += handler; } }
}
