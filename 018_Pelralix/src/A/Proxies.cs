using System;
using Pelralix.TradeTiger.Global;

// This part's call proxies under the obfuscator's names: each makes the one call its callers make.
namespace A
{
    internal static class QGD { internal static string A(object value) { return value.ToString(); } }

    internal static class YJD { internal static bool A(string first, string second) { return first == second; } }

    internal static class PGD { internal static void A(GeneralEvents events, object sender, string message) { events.Raise_LogSendMsgs(sender, message); } }

    internal static class WKD { internal static Exception A() { return new NotImplementedException(); } }
}
