// The tools' call proxies (Pelralix.TradeTiger.Tools and its neighbours) under the obfuscator's names: each makes the one call its callers make.
namespace A
{
    // The search handlers' Dispose, as the readable ones write it: GC.SuppressFinalize(this).
    internal static class QTQB { internal static object A(object value) { return value; } }

    internal static class DPRB { internal static void A(object value) { System.GC.SuppressFinalize(value); } }
}
