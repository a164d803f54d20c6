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
namespace A
{
    // The order window's current order, and the parts of it the margin and validation steps read
    // (IOrder: Exchange, AdvOrderType, BuySell, OrderType, Quantity, DisclosedQty, OrderPrice,
    // TriggerPrice, ProductType, ScripCode); a scrip code's text trimmed and its length.
    internal static class UCEB { internal static Pelralix.TradeTiger.OrderServices.IOrder A(Pelralix.TradeTiger.Order.OrderControlNew control) { return control.CurrentOrder; } }
    internal static class EZDB { internal static Pelralix.TradeTiger.Global.Exchange A(Pelralix.TradeTiger.OrderServices.IOrder order) { return order.Exchange; } }
    internal static class CZDB { internal static Pelralix.TradeTiger.Global.AdvOrderType A(Pelralix.TradeTiger.OrderServices.IOrder order) { return order.AdvOrderType; } }
    internal static class DZDB { internal static Pelralix.TradeTiger.Global.BuySellType A(Pelralix.TradeTiger.OrderServices.IOrder order) { return order.BuySell; } }
    internal static class AZDB { internal static Pelralix.TradeTiger.Global.OrderType A(Pelralix.TradeTiger.OrderServices.IOrder order) { return order.OrderType; } }
    internal static class XDEB { internal static int A(Pelralix.TradeTiger.OrderServices.IOrder order) { return order.Quantity; } }
    internal static class KIEB { internal static int A(Pelralix.TradeTiger.OrderServices.IOrder order) { return order.DisclosedQty; } }
    internal static class FIEB { internal static decimal A(Pelralix.TradeTiger.OrderServices.IOrder order) { return order.OrderPrice; } }
    internal static class NJEB { internal static decimal A(Pelralix.TradeTiger.OrderServices.IOrder order) { return order.TriggerPrice; } }
    internal static class EEEB { internal static Pelralix.TradeTiger.Global.ProductType A(Pelralix.TradeTiger.OrderServices.IOrder order) { return order.ProductType; } }
    internal static class LHEB { internal static string A(Pelralix.TradeTiger.OrderServices.IOrder order) { return order.ScripCode; } }
    internal static class FRDB { internal static string A(string value) { return value.Trim(); } }
    internal static class IJEB { internal static int A(string value) { return value.Length; } }
}
namespace A
{
    // The decimal steps of the margin, price-band and tick checks, as their comments give them: a value
    // equal to zero falls back; a price not a whole number of ticks (remainder not zero) fails; a
    // percentage is divided by 100 and multiplied by the price; the band moves the price up and down
    // by it (200 at 5 percent gives 210 and 190), rounded to 2 places; a quantity is the whole part of
    // an amount over the margin per share; counts enter the products as decimals.
    internal static class AEEB { internal static bool A(decimal first, decimal second) { return first == second; } }
    internal static class OJEB { internal static bool A(decimal first, decimal second) { return first != second; } }
    internal static class PJEB { internal static bool A(decimal first, decimal second) { return first > second; } }
    internal static class BTEB { internal static decimal A(decimal first, decimal second) { return first % second; } }
    internal static class SDEB { internal static decimal A(decimal first, decimal second) { return first / second; } }
    internal static class MQDB { internal static decimal A(decimal first, decimal second) { return first * second; } }
    internal static class FKEB { internal static decimal A(decimal first, decimal second) { return first + second; } }
    internal static class MJEB { internal static decimal A(decimal first, decimal second) { return first - second; } }
    internal static class CKEB { internal static decimal A(decimal value, int decimals) { return System.Math.Round(value, decimals); } }
    internal static class RDEB { internal static int A(decimal value) { return (int)value; } }
    internal static class JIEB { internal static decimal A(int value) { return value; } }
    internal static class VDEB { internal static decimal A(int value) { return value; } }
}
namespace A
{
    // An editor's text read and set (the scrip, price and quantity editors), and two texts joined
    // (an exchange code and a scrip name, as the readable members build the scrip master key).
    internal static class STEB { internal static string A(DevExpress.Xpf.Editors.TextEdit editor) { return editor.Text; } }
    internal static class DOEB { internal static void A(DevExpress.Xpf.Editors.TextEdit editor, string text) { editor.Text = text; } }
    internal static class XYDB { internal static string A(string first, string second) { return string.Concat(first, second); } }
}
