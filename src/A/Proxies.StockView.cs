using System.Windows;

namespace A
{
    // Call forwarders of MainWindow.ToolsStockView_Click and the header help button (AddLearnIconInHeader). dLV.C is the activity note, as
    // the readable handlers of the same shape write it (MainWindow.ToolsRsrchPerformance_Click: UATLog.WriteUAT(this,
    // key, "")). FAD.A is what the stock view item does after it: its arguments (the main window, the stock view's menu key,
    // true) and its result (isWindowVisible) name the stock view window shown, which is MainWindow.ShowStockView. dLV.A is
    // the general learn view that the help button named LearnIcon opens; the program has no such view, so it opens nothing.
    internal static partial class dLV
    {
        internal static void C(Pelralix.TradeTiger.MainWindow window, string key, string detail) { Pelralix.TradeTiger.UATLog.WriteUAT(window, key, detail); }
        internal static void A(Window owner) { }
    }
    internal static partial class FAD { internal static bool A(Pelralix.TradeTiger.MainWindow window, string key, bool isOpen) { return window.ShowStockView(key, isOpen); } }
}
