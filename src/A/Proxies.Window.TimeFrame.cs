// The scanner window's time frame read through a proxy: the window's scan step ScannerConditionDetWnd.DRR.A reads it
// (ONS hands on to ScannerConditionDetWnd.GetScannerTimeFrame).
using Pelralix.TradeTiger.IgniteScanner;

namespace A
{
    // The window's time frame (GetScannerTimeFrame, in BasicScan).
    internal static class ONS { internal static Pelralix.TradeTiger.Global.Constants.IgniteScannerTimeFrame A(ScannerConditionDetWnd window) { return window.GetScannerTimeFrame(); } }
}
