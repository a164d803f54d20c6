using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.Global;

// The exchange indices' call proxies under the obfuscator's names: each makes the one call its callers make.
namespace A
{
    internal static class QGD { internal static string A(object value) { return value.ToString(); } }

    internal static class YJD { internal static bool A(string first, string second) { return first == second; } }

    internal static class PGD { internal static void A(GeneralEvents events, object sender, string message) { events.Raise_LogSendMsgs(sender, message); } }

    internal static class WKD { internal static Exception A() { return new NotImplementedException(); } }

    // PopUpIndices' proxies. The constructor: InitializeComponent, then InitialIndexValue.
    internal static class BLD { internal static void A(PopUpIndices control) { control.InitializeComponent(); } }

    internal static class ALD { internal static void A(PopUpIndices control) { control.InitialIndexValue(); } }

    // InitialIndexValue's placeholders, set as IndicesControl.ValueChange sets the same popups' first values
    // (IndexName, ClosePrice, ChgIndicator, LTP on the index, in this order and of these types; LTP alone on
    // the turnover) and the advance, decline and unchanged counts on the ADS, in MarketADS' order.
    internal static class EHD { internal static MarketIndex A() { return new MarketIndex(); } }

    internal static class DHD { internal static void A(MarketIndex index, string value) { index.IndexName = value; } }

    internal static class CHD { internal static void A(MarketIndex index, float value) { index.ClosePrice = value; } }

    internal static class BHD { internal static void A(MarketIndex index, string value) { index.ChgIndicator = value; } }

    internal static class LID { internal static void A(MarketIndex index, float value) { index.LTP = value; } }

    internal static class MKD { internal static MarketADS A() { return new MarketADS(); } }

    internal static class PKD { internal static void A(MarketADS ads, string value) { ads.Advance = value; } }

    internal static class OKD { internal static void A(MarketADS ads, string value) { ads.Decline = value; } }

    internal static class NKD { internal static void A(MarketADS ads, string value) { ads.Same = value; } }

    // The UI-thread hand-over and binding, as CURRIndices and ExchIndices write them.
    internal static class IHD { internal static Dispatcher A(DispatcherObject element) { return element.Dispatcher; } }

    internal static class HHD { internal static DispatcherOperation A(Dispatcher dispatcher, DispatcherPriority priority, ThreadStart method) { return dispatcher.BeginInvoke(priority, method); } }

    internal static class GHD { internal static void A(FrameworkElement element, object value) { element.DataContext = value; } }

    // The points colour: negative net change (CURRIndices/ExchIndices: Convert.ToDecimal(text) < 0) and Foreground.
    internal static class OHD { internal static string A(TextBlock textBlock) { return textBlock.Text; } }

    internal static class NHD { internal static decimal A(string value) { return Convert.ToDecimal(value); } }

    internal static class MHD { internal static bool A(decimal first, decimal second) { return first < second; } }

    internal static class LHD { internal static void A(TextBlock textBlock, Brush brush) { textBlock.Foreground = brush; } }

    // The status colour: the text against Constants.Status.Close, an exact match as ExchIndices makes it.
    internal static class SID { internal static string A(TextBlock textBlock) { return textBlock.Text; } }

    internal static class RID { internal static bool A(string first, string second) { return first == second; } }

    // The error texts: message and stack trace joined, passed to the control's RaiseOnLogger (ExchIndices:
    // RaiseOnLogger("Error in ExchIndices: " + ex.Message + ex.StackTrace)).
    internal static class ZGD { internal static string A(Exception ex) { return ex.Message; } }

    internal static class YGD { internal static string A(Exception ex) { return ex.StackTrace; } }

    internal static class QHD { internal static string A(string first, string second, string third) { return string.Concat(first, second, third); } }

    internal static class ELD { internal static void A(PopUpIndices control, string message) { control.RaiseOnLogger(message); } }

    // The two brushes, as CURRIndices (the currency popup's tile) pairs them: its fore brush
    // IndicesHelper.decreaseBrush and, for a negative change, IndicesHelper.lockBrush.
    internal static class UGD { internal static Brush A() { return IndicesHelper.decreaseBrush; } }

    internal static class TGD { internal static Brush A() { return IndicesHelper.lockBrush; } }
}
