// The scanner window's time frame read through a proxy, moved unchanged out of Proxies.Window.cs (which stays out, for HNS):
// ScannerConditionDetWnd.12 reads it; GetScannerTimeFrame now stands in ScannerConditionDetWnd.ScanText.cs.
using Pelralix.TradeTiger.IgniteScanner;

namespace A
{
    // The window's time frame (GetScannerTimeFrame, in BasicScan).
    internal static class ONS { internal static Pelralix.TradeTiger.Global.Constants.IgniteScannerTimeFrame A(ScannerConditionDetWnd window) { return window.GetScannerTimeFrame(); } }
}
