using System.Windows;

namespace A
{
    // Call forwarders of MainWindow.54's stock view handler and header help button, named by the readable handlers of the same
    // shape in MainWindow.Method.Research (ToolsRsrchPerformance_Click: UATLog.WriteUAT(this, key, ""); bool webResult =
    // UpdateUserActivity(this, key, true)): dLV.C the activity note, FAD.A the activity update. dLV.A is the general learn view
    // that the help button named LearnIcon opens; no file holds that view, so it opens nothing.
    internal static partial class dLV
    {
        internal static void C(Pelralix.TradeTiger.MainWindow window, string key, string detail) { Pelralix.TradeTiger.UATLog.WriteUAT(window, key, detail); }
        internal static void A(Window owner) { }
    }
    internal static partial class FAD { internal static bool A(Pelralix.TradeTiger.MainWindow window, string key, bool isOpen) { return window.UpdateUserActivity(window, key, isOpen); } }
}
