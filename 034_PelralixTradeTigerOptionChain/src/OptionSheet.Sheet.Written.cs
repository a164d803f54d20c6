using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OptionChain
{
    /// <summary>
    /// Members of OptionSheet that its .xaml and its handlers (OptionSheet.xaml.cs, OptionSheet.Research.cs) read and no
    /// file holds, each written from its callers.
    /// </summary>
    public partial class OptionSheet : UserControl, INotifyPropertyChanged
    {
        /// <summary>The price details of the order the sheet opens (made fresh for each order, then filled with the contract's exchange, code and product).</summary>
        private PriceDetails ez;

        /// <summary>The sheet's row menu, shown on the row cells of both grids (grdViewOptionChain_ShowGridMenu).</summary>
        private OptionSheetContextMenu ey = new OptionSheetContextMenu();

        /// <summary>
        /// Whether the user may act on the contract in the module (an order through the chain, its LTP, its market watch).
        /// It asks the program's module check (GeneralEvents.RaiseOnUnlockProcess), which refuses when nothing answers.
        /// </summary>
        private bool CheckAccessRights(DerivativeOptionChain contract, TTModules module)
        {
            return GeneralEvents.Reference.RaiseOnUnlockProcess(module);
        }

        /// <summary>
        /// Opens the order entry for the price details with the side and order type of the clicked cell or shortcut
        /// (OrderTypeRights.PlaceOrder, with its session, socket and rights checks).
        /// </summary>
        private void RaiseShowOrderWindow(PriceDetails priceDetails, BuySellType buySellType, Constants.IgOrderType igOrderType, bool isSAM)
        {
            OrderServices.OrderTypeRights.PlaceOrder(priceDetails, buySellType, igOrderType, isSAM);
        }

        /// <summary>
        /// Shows the sheet for the scrip, expiry and range chosen in the header (Return in its combo boxes and spin edit):
        /// the same as the Show button.
        /// </summary>
        private void SelectScrip(object sender, RoutedEventArgs e)
        {
            btnShow_Click(sender, e);
        }

        /// <summary>Records whether the total row is on, on the switch that shows it (tsViewChainDepth), without raising its handlers again.</summary>
        private void ToggleTotalRowVisibility(bool isVisible)
        {
            if (tsViewChainDepth.IsChecked != isVisible)
            {
                tsViewChainDepth.Checked -= ToggleSwitch_Checked;
                tsViewChainDepth.IsChecked = isVisible;
                tsViewChainDepth.Checked += ToggleSwitch_Checked;
            }
        }

        /// <summary>Shows (true) or hides the fixed total row of both grids (it takes the place of the grids' own total summary).</summary>
        private void SetTotalRowVisibility(bool isVisible)
        {
            grdViewOptionChainCall.ShowFixedTotalSummary = isVisible;
            grdViewOptionChainPuts.ShowFixedTotalSummary = isVisible;
        }

        /// <summary>Wired by the sheet's .xaml on load: the sheet fills itself when the host asks for a scrip, so nothing is done here.</summary>
        private void UCOptionSheet_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>Wired by both grids: the menu is chosen in grdViewOptionChain_ShowGridMenu, so nothing is done here.</summary>
        private void grdOptionChain_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
        }

        /// <summary>Wired by both grid views: the clicks are handled by the grids (grdOptionChain_MouseUp / _MouseDoubleClick).</summary>
        private void grdViewOptionChainCall_MouseUp(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>Wired by both grid views: the clicks are handled by the grids (grdOptionChain_MouseUp / _MouseDoubleClick).</summary>
        private void grdViewOptionChainCall_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>Wired by both grid views; the sheet does nothing on a move.</summary>
        private void grdViewOptionChainCall_MouseMove(object sender, MouseEventArgs e)
        {
        }

        /// <summary>The sheet's helpers for orders and grids.</summary>
        private static class Utils
        {
            /// <summary>Sets the exchange of the order's price details.</summary>
            public static void SetExchange(PriceDetails priceDetails, string exchange)
            {
                priceDetails.Exchange = exchange;
            }

            /// <summary>The exchange's code as text (Utility.GetExchangeCode), the prefix of the contract's key.</summary>
            public static string GetExchangeCode(string exchange)
            {
                return Utility.GetExchangeCode(exchange).ToString();
            }

            /// <summary>The product type a product code names (a ProductType name); an unknown or missing code gives None, which the order rights turn into their default.</summary>
            public static ProductType GetProductTypeFromProductCode(string productCode)
            {
                ProductType productType;
                return Enum.TryParse(productCode, true, out productType) ? productType : ProductType.None;
            }

            /// <summary>The nearest parent of type T of the element in the visual tree, or null.</summary>
            public static T FindVisualParent<T>(DependencyObject child) where T : DependencyObject
            {
                DependencyObject parent = child == null ? null : VisualTreeHelper.GetParent(child);
                while (parent != null && !(parent is T))
                    parent = VisualTreeHelper.GetParent(parent);
                return parent as T;
            }
        }
    }
}
