using System;
using System.Collections.Generic;
using System.Text;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TS.MutualFund;

namespace A
{
    // The call each proxy stands for, read off its callers. StaticClassVariablesSetter would bind
    // the proxies' fields from metadata tokens of the original build; these make the calls directly.
    internal sealed partial class AVCB { internal static string A(Exception ex) { return ex.Message; } }
    internal sealed partial class CVCB { internal static string A(string text) { return text.Trim(); } }
    internal sealed partial class CWCB { internal static bool A(SIPOrderReportResponce reply) { return reply.IsParsed; } }
    internal sealed class DUCB { internal static string A(int offset) { return Pelralix.TradeTiger.TS.MutualFund.StringTable.Get(offset); } }
    internal sealed partial class DVCB { internal static string[] A(string text, char[] separators) { return text.Split(separators); } }
    internal sealed partial class DWCB { internal static void A(SIPOrderReportResponce reply, bool parsed) { reply.IsParsed = parsed; } }
    internal sealed partial class EVCB { internal static bool A(string text, string part) { return text.Contains(part); } }
    internal sealed partial class EWCB { internal static OrderReportHeader A(TermsnCondition request) { return request.Header; } }
    internal sealed partial class FVCB { internal static double A(string text) { return Convert.ToDouble(text); } }
    internal sealed partial class FWCB { internal static void A(TermsnConditionResponce reply, bool parsed) { reply.IsParsed = parsed; } }
    internal sealed partial class HUCB { internal static void A(Dictionary<string, string> values, string key, string value) { values[key] = value; } }
    internal sealed partial class IUCB { internal static string A(Dictionary<string, string> values, string key) { return values[key]; } }
    internal sealed partial class JUCB { internal static string A(object value) { return value.ToString(); } }
    internal sealed partial class KUCB { internal static double A(string text) { return Convert.ToDouble(text); } }
    internal sealed partial class LUCB { internal static string A(ref double value) { return value.ToString(); } }
    internal sealed partial class MUCB { internal static void A(GeneralEvents reference, object sender, string message) { reference.CreateLog(sender, message); } }
    internal sealed partial class NUCB { internal static StringBuilder A(StringBuilder builder, int start, int length) { return builder.Remove(start, length); } }
    internal sealed partial class OUCB { internal static int A(StringBuilder builder) { return builder.Length; } }
    internal sealed partial class PUCB { internal static StringBuilder A(StringBuilder builder, string text) { return builder.Append(text); } }
    internal sealed partial class QUCB { internal static bool A(ref Dictionary<string, string>.Enumerator enumerator) { return enumerator.MoveNext(); } }
    internal sealed partial class RUCB { internal static string A(ref KeyValuePair<string, string> pair) { return pair.Value; } }
    internal sealed partial class RVCB { internal static DateTime A(string text) { return Convert.ToDateTime(text); } }
    internal sealed partial class SUCB { internal static string A(ref KeyValuePair<string, string> pair) { return pair.Key; } }
    internal sealed partial class SVCB { internal static string A(ref DateTime value) { return value.ToString(); } }
    internal sealed partial class TUCB { internal static KeyValuePair<string, string> A(ref Dictionary<string, string>.Enumerator enumerator) { return enumerator.Current; } }
    internal sealed partial class UUCB { internal static Dictionary<string, string>.Enumerator A(Dictionary<string, string> values) { return values.GetEnumerator(); } }
    internal sealed partial class WUCB { internal static StringBuilder A() { return new StringBuilder(); } }
    internal sealed partial class YUCB { internal static string A(string a, string b, string c, string d) { return string.Concat(a, b, c, d); } }
    internal sealed partial class ZUCB { internal static string A(Exception ex) { return ex.StackTrace; } }
}
