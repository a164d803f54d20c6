using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;

namespace A
{
    // The calls the research watch selector's obfuscated proxies stand for, read off their callers.
    internal static class MCH { internal static char[] A(string separators) { return separators.ToCharArray(); } }
    internal static class JSE { internal static string A(string text) { return text.Trim(); } }
    internal static class CXE
    {
        internal static string A(object value) { return Convert.ToString(value); }
    }
    internal static class NCH { internal static object A(HeaderedContentControl item) { return item.Header; } }
    internal static class QUE { internal static void B(UIElement element, Visibility visibility) { element.Visibility = visibility; } }
    internal static class DYE { internal static Dispatcher B(DispatcherObject owner) { return owner.Dispatcher; } }
    internal static class WVE { internal static void A(GeneralEvents events, object sender, string text) { events.SendLog(sender, text); } }
}
