// Call proxies of Themes for its own messenger theme: the current one (get/set) and the default.
using Pelralix.TradeTiger.Global;

namespace A
{
    internal static class LFH { internal static string A() { return Themes.CurrentMsgrTheme; } }
    internal static class MFH { internal static void A(string theme) { Themes.CurrentMsgrTheme = theme; } }
    internal static class NFH { internal static string A() { return Themes.InitialMsgrTheme(); } }
}
