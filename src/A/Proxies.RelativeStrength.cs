using System;
using System.Windows;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.RelativeStrength;

namespace A
{
    // The calls the relative strength windows make through proxies, read off their arguments.
    internal static class OWB { internal static ResourceDictionary A() { return Themes.ResourceDictionary; } }
    internal static class DXB { internal static void A(GeneralEvents events, string text, Exception ex) { events.LogException(text, ex); } }
    internal static class VWB { internal static void A(Window window) { window.Close(); } }
    internal static class WWB { internal static void A(Window window) { window.Hide(); } }
    internal static class LXB { internal static string A(RSIDataSelective data) { return data.ScripName; } }
    internal static class KXB { internal static void A(RSScripDetails item, string value) { item.ScripName = value; } }
    internal static class QXB { internal static string A(RSScripDetails item) { return item.ScripName; } }
    internal static class JXB { internal static void A(RSScripDetails item, string value) { item.DisplayText = value; } }
    internal static partial class IXB { internal static void A(RSScripDetails item, string value) { item.Description = value; } }
    internal static partial class HXB { internal static void A(RSScripDetails item, bool value) { item.IsSelected = value; } }
}
