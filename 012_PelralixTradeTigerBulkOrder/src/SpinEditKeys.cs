using System.Windows.Input;
using DevExpress.Xpf.Editors;

namespace Pelralix.TradeTiger.BulkOrder
{
    /// <summary>
    /// Key filters for the bulk order grid's spin editors (BulkOrderComposer.SpinEdit_PreviewKeyDown):
    /// integer keys for quantities, decimal keys for the CF rows' values. A key the editor must not
    /// take is marked handled.
    /// </summary>
    internal static class SpinEditKeys
    {
        internal static void HandleIntegerSpinKeys(this SpinEdit spin, KeyEventArgs e)
        {
            e.Handled = !IsDigitOrEditKey(e.Key);
        }

        internal static void HandleDecimalSpinKeys(this SpinEdit spin, KeyEventArgs e)
        {
            // One decimal point at most.
            bool point = e.Key == Key.Decimal || e.Key == Key.OemPeriod;
            e.Handled = point ? (spin.Text ?? string.Empty).Contains(".") : !IsDigitOrEditKey(e.Key);
        }

        static bool IsDigitOrEditKey(Key key)
        {
            return (key >= Key.D0 && key <= Key.D9) || (key >= Key.NumPad0 && key <= Key.NumPad9)
                || key == Key.Back || key == Key.Delete || key == Key.Tab || key == Key.Enter
                || key == Key.Left || key == Key.Right || key == Key.Home || key == Key.End;
        }
    }
}
