using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using CustomMessageBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

namespace A
{
    // The obfuscated call proxies of DpTransfer: each hands on to the framework or program member its
    // arguments and use name.
    internal sealed class FFIB { internal static void A(DpTransfer window) { window.InitializeComponent(); } }
    internal sealed class GFIB { internal static void A(TextBox box, string text) { box.Text = text; } }
    internal sealed class ZRHB { internal static void B(FrameworkElement element, object source) { element.DataContext = source; } }
    internal sealed class VPHB { internal static void A(Window window, bool result) { window.DialogResult = result; } }
    internal sealed class HFIB { internal static void A(Window window) { window.Close(); } }
    internal sealed class ZXGB { internal static Dispatcher B(DispatcherObject element) { return element.Dispatcher; } }
    internal sealed class CYHB { internal static Thread A(Dispatcher dispatcher) { return dispatcher.Thread; } }
    internal sealed class BYHB { internal static Thread A() { return Thread.CurrentThread; } }
    internal sealed class JFIB { internal static void A(Dispatcher dispatcher, DispatcherPriority priority, ThreadStart action) { dispatcher.BeginInvoke(priority, action); } }
    internal sealed class IFIB { internal static void A(TextBox box) { box.SelectAll(); } }
    internal sealed class WPHB { internal static bool A(UIElement element) { return element.Focus(); } }
    internal sealed class TEGB { internal static void A(GeneralEvents events, object sender, string message) { events.OnException(sender, message); } }
    internal sealed class UEGB { internal static string A(Exception ex) { return ex.ToString(); } }
    internal sealed class GQHB { internal static string A(TextBox box) { return box.Text; } }
    internal sealed class HRGB { internal static long A(string text) { return Convert.ToInt64(text); } }
    internal sealed class IQHB { internal static int A(TextBox box) { return box.CaretIndex; } }
    internal sealed class HQHB { internal static void A(string text, int caretIndex, KeyEventArgs e) { Utility.IntegerCheck(text, caretIndex, e); } }
    internal sealed class JQHB { internal static Key A(KeyEventArgs e) { return e.Key; } }
    internal sealed class XIHB
    {
        internal static CustomMessageBox.MessageBoxResult A(string text, string title, CustomMessageBox.MessageBoxButton button, CustomMessageBox.MessageBoxIcon icon, CustomMessageBox.SetButtonFocus focus)
        {
            return CustomMessageBox.Show(text, title, button, icon, focus);
        }
    }
}
