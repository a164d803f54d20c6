using System;
using System.Collections.Generic;
using System.Text;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TS.Commodity;

namespace A
{
    // The call each proxy of the commodity trading server's OrderResponse stands for, read off its caller.
    internal sealed class LHCB { internal static string[] A(string text, char[] separators) { return text.Split(separators); } }
    internal sealed class JICB { internal static void A(OrderResponse reply, bool parsed) { reply.IsParsed = parsed; } }
    internal sealed class OICB { internal static void A(OrderResponse reply, string value) { reply.ServerTime = value; } }
    internal sealed class NICB { internal static void A(OrderResponse reply, string value) { reply.OrderID = value; } }
    internal sealed class MICB { internal static void A(OrderResponse reply, string value) { reply.RMSCode = value; } }
    internal sealed class LICB { internal static void A(OrderResponse reply, string value) { reply.Status = value; } }
    internal sealed class KICB { internal static void A(OrderResponse reply, string value) { reply.ErrorMsg = value; } }

    // The report rows' proxies (TradeReportResponse, TOReportResponse, ULWiseMarginReport): each hands on to the
    // framework member its arguments and use name.
    internal sealed class EHCB { internal static void A(Dictionary<string, string> fields, string key, string value) { fields[key] = value; } }
    internal sealed class NHCB { internal static string A(Dictionary<string, string> fields, string key) { return fields[key]; } }
    internal sealed class EICB { internal static Dictionary<string, string> A() { return new Dictionary<string, string>(); } }
    internal sealed class MHCB { internal static bool A(string text, string value) { return text.Contains(value); } }
    internal sealed class KHCB { internal static string A(string text) { return text.Trim(); } }
    internal sealed class OHCB { internal static long A(string text) { return Convert.ToInt64(text); } }
    internal sealed class PHCB { internal static string A(ref long value, string format) { return value.ToString(format); } }
    internal sealed class QHCB { internal static float A(string text) { return Convert.ToSingle(text); } }
    internal sealed class RHCB { internal static string A(ref float value, string format) { return value.ToString(format); } }
    internal sealed class QICB { internal static void A(TradeReportResponse reply, bool parsed) { reply.IsParsed = parsed; } }
    internal sealed class PICB { internal static void A(TOReportResponse reply, bool parsed) { reply.IsParsed = parsed; } }
    internal sealed class RICB { internal static void A(ULWiseMarginReport reply, bool parsed) { reply.IsParsed = parsed; } }
    internal sealed class SICB { internal static Type A(object value) { return value.GetType(); } }
    internal sealed class SHCB { internal static string A(object value) { return value.ToString(); } }
    internal sealed class BICB { internal static StringBuilder A() { return new StringBuilder(); } }
    internal sealed class WHCB { internal static StringBuilder A(StringBuilder builder, string text) { return builder.Append(text); } }
    internal sealed class UHCB { internal static int A(StringBuilder builder) { return builder.Length; } }
    internal sealed class THCB { internal static StringBuilder A(StringBuilder builder, int start, int length) { return builder.Remove(start, length); } }
    internal sealed class AICB { internal static Dictionary<string, string>.Enumerator A(Dictionary<string, string> fields) { return fields.GetEnumerator(); } }
    internal sealed class VHCB { internal static bool A(ref Dictionary<string, string>.Enumerator enumerator) { return enumerator.MoveNext(); } }
    internal sealed class ZHCB { internal static KeyValuePair<string, string> A(ref Dictionary<string, string>.Enumerator enumerator) { return enumerator.Current; } }
    internal sealed class YHCB { internal static string A(ref KeyValuePair<string, string> pair) { return pair.Key; } }
    internal sealed class XHCB { internal static string A(ref KeyValuePair<string, string> pair) { return pair.Value; } }
    internal sealed class FHCB { internal static void A(GeneralEvents events, object sender, string message) { events.OnException(sender, message); } }
}
