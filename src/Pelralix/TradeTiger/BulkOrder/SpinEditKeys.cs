using System.Windows.Input;
using DevExpress.Xpf.Editors;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.BulkOrder
{
    /// <summary>
    /// Key filters for the bulk order grid's spin editors (BulkOrderComposer.SpinEdit_PreviewKeyDown):
    /// integer keys for quantities, decimal keys for the CF rows' values, through the program's
    /// integer box check (Utility.IntegerCheck); Enter passes so the grid takes the edit.
    /// </summary>
    internal static class SpinEditKeys
    {
        internal static void HandleIntegerSpinKeys(this SpinEdit spin, KeyEventArgs e)
        {
            if (e.Key != Key.Enter)
                Utility.IntegerCheck(spin.Text, 0, e);
        }

        internal static void HandleDecimalSpinKeys(this SpinEdit spin, KeyEventArgs e)
        {
            // One decimal point at most.
            if (e.Key == Key.Decimal || e.Key == Key.OemPeriod)
                e.Handled = (spin.Text ?? string.Empty).Contains(".");
            else
                spin.HandleIntegerSpinKeys(e);
        }
    }
}
