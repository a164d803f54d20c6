namespace A
{
    // The calls StringHash and CS make through proxies, read off their callers: a string's length
    // and character, and a formatted text.
    internal static class BU { internal static int A(string text) { return text.Length; } }
    internal static class PZ { internal static char A(string text, int index) { return text[index]; } }
    // The settings' default instance, as the program's other settings classes make it in the open.
    internal static class EBB { internal static Pelralix.TradeTiger.AddScrip.Properties.Settings A() { return new Pelralix.TradeTiger.AddScrip.Properties.Settings(); } }
    internal static class DBB { internal static System.Configuration.SettingsBase A(System.Configuration.SettingsBase settings) { return System.Configuration.ApplicationSettingsBase.Synchronized(settings); } }
    internal static class SPrintf { internal static string A(System.IFormatProvider provider, string format, object[] args) { return string.Format(provider, format, args); } }
}
