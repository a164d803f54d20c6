using System.Reflection;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;

namespace A
{
    // Call forwarders of the browser windows (PMT, VMT) and the start: each one hands its arguments to the member named in its body.
    internal static class TWD { internal static bool IsAssemblyx86(Assembly assembly) { return assembly.GetName().ProcessorArchitecture == ProcessorArchitecture.X86; } }
    internal static class A4B { internal static string B() { return Constants.ProductName; } }
    internal static class WB5Log { internal static void Reference(string message) { GeneralEvents.Reference.LogEvent(message); } }
    // The main window's menu items and buttons switched on and off (the theme menu's pairs in MainWindow.ApplyTheme and
    // Ribbon_Clone, the layout load's busy item in LoadLayout1_Click): the element's IsEnabled.
    internal static class YQU { internal static void A(System.Windows.UIElement element, bool isStay) { element.IsEnabled = isStay; } }
    internal sealed class CSR
    {
        internal static readonly CSR Instance = new CSR();
        // The user's Yes to the question; No (or Yes when defaultYes) has the focus.
        internal bool IsConfirmed(string question, bool defaultYes)
        {
            return CustomMessageBox.Show(question, A4B.B(), CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.MessageBoxIcon.Question, defaultYes ? CustomMessageBox.SetButtonFocus.First : CustomMessageBox.SetButtonFocus.Second) == CustomMessageBox.MessageBoxResult.Yes;
        }
    }
}

namespace A
{
    // Call forwarders of the main window's shortcut labels (MainWindow.SetShortcutGesture): the shortcut's caption, modifier and key
    // texts, the string comparisons, replace and joins the label is built with, and the menu item's gesture text.
    internal static class HVDB { internal static string A(ShortCuts shortCut) { return shortCut.EventCaption; } }
    internal static class GVDB { internal static string A(ShortCuts shortCut) { return shortCut.ModifierName; } }
    internal static class FVDB { internal static string A(ShortCuts shortCut) { return shortCut.KeyCaption; } }
    internal static class DKU { internal static bool A(string left, string right) { return left == right; } }
    internal static class SKU { internal static bool A(string left, string right) { return left != right; } }
    internal static class UQW { internal static string A(string text, string oldValue, string newValue) { return text.Replace(oldValue, newValue); } }
    internal static class YEU { internal static string A(string[] parts) { return string.Concat(parts); } }
    internal static class LEU { internal static string A(string first, string second, string third) { return string.Concat(first, second, third); } }
    internal sealed partial class ARU { internal static void A(System.Windows.Controls.MenuItem item, string gestureText) { item.InputGestureText = gestureText; } }

    // The hash a string switch is compiled to (the compiler's ComputeStringHash, 32-bit FNV-1a).
    internal static class PCU
    {
        internal static uint A(string text)
        {
            uint hash = 2166136261u;
            if (text != null)
            {
                foreach (char c in text)
                    hash = (c ^ hash) * 16777619u;
            }
            return hash;
        }
    }
    // TradeTigerClient.RequestPosition and EnsureATViewConfirm: LHU.B(client).A sends a request on the client's trading link (primary), SDU.A the text of what it is
    // given (an exception's is its message and stack trace), VQZ.A raises a program event with its sender, name and flag, WQZ.A makes the alert-to-trade view.
    internal static class LHU
    {
        internal static Link B(Pelralix.TradeTiger.TradeTigerClient client) { return new Link(client.TradingServer); }

        internal struct Link
        {
            private readonly Pelralix.TradeTiger.TradingServer server;
            internal Link(Pelralix.TradeTiger.TradingServer server) { this.server = server; }
            internal void A(string request, bool flag) { server.SendToPrimary(request, flag); }
        }
    }
    internal static class SDU { internal static string A(object value) { return System.Convert.ToString(value); } }
    internal static class VQZ { internal static void A(GeneralEvents events, object sender, string name, bool flag) { events.Raise(sender, name, flag); } }
    internal static class WQZ { internal static Pelralix.TradeTiger.AlertToTrade.UCATViewConfirm A() { return new Pelralix.TradeTiger.AlertToTrade.UCATViewConfirm(); } }
}
