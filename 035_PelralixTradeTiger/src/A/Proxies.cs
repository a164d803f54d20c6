using System;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;

namespace A
{
    // The order windows' call proxies under the obfuscator's names: each makes the one call its callers make.
    // The key of a key event, and the modifier keys held with it (the shortcut handlers compare them to Key.D1 …, ModifierKeys.Control …).
    internal static class GFEB { internal static Key A(KeyEventArgs e) { return e.Key; } }
    internal static class TFEB { internal static ModifierKeys A() { return Keyboard.Modifiers; } }
    // A value's text (an exception's whole text, a combo box's selected value).
    internal static class UODB { internal static string A(object value) { return value.ToString(); } }
    // Text tests: two texts equal, an empty text, where one text stands in another.
    internal static class EPDB { internal static bool A(string first, string second) { return first == second; } }
    internal static class ASDB { internal static bool A(string value) { return string.IsNullOrEmpty(value); } }
    internal static class UZDB { internal static int A(string value, string part) { return value.IndexOf(part); } }
    // Texts joined into one log line.
    internal static class QODB { internal static string A(string first, string second) { return string.Concat(first, second); } }
    internal static class KWDB { internal static string A(string first, string second, string third) { return string.Concat(first, second, third); } }
    internal static class NODB { internal static string A(string first, string second, string third, string fourth) { return string.Concat(first, second, third, fourth); } }
    // An exception's message and stack trace, which the log lines join.
    internal static class PODB { internal static string A(Exception ex) { return ex.Message; } }
    internal static class OODB { internal static string A(Exception ex) { return ex.StackTrace; } }
    // A failure written to the program's log: where it happened, and its text or the exception.
    internal static class MODB { internal static void A(GeneralEvents events, string where, string text) { events.LogException(where, text); } }
    internal static class XGEB { internal static void A(GeneralEvents events, string where, Exception ex) { events.LogException(where, ex); } }
}
namespace A
{
    // A key's name read back as a WinForms key (Enum.Parse of the type and the name).
    internal static class GZDB { internal static object A(System.Type type, string name) { return System.Enum.Parse(type, name); } }
}
