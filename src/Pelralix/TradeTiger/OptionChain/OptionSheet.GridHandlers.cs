using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OptionChain
{
    /// <summary>
    /// Members of OptionSheet that its .xaml and its handlers (its code-behind and its research handlers) read, each
    /// as its callers use it.
    /// </summary>
    public partial class OptionSheet : UserControl, INotifyPropertyChanged
    {
        /// <summary>Builds the sheet's elements from its .xaml.</summary>
        public OptionSheet()
        {
            InitializeComponent();
        }

        /// <summary>The price details of the order the sheet opens (made fresh for each order, then filled with the contract's exchange, code and product).</summary>
        private PriceDetails ez;

        /// <summary>The sheet's row menu, shown on the row cells of both grids (grdViewOptionChain_ShowGridMenu).</summary>
        private OptionSheetContextMenu ey = new OptionSheetContextMenu();

        /// <summary>
        /// Whether the user may act on the contract in the module (an order through the chain, its LTP, its market watch,
        /// its depth): a row is chosen and the session is signed in (the log-in reply sets it). There are no rights of a
        /// contract per module, so every module asks the same.
        /// </summary>
        private bool CheckAccessRights(DerivativeOptionChain contract, TTModules module)
        {
            return contract != null && TradeTigerClient.Reference != null && TradeTigerClient.Reference.IsLoggedIn;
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

        /// <summary>
        /// Wired by the sheet's .xaml on load: the feed's ticks of the chain (OnTickUpdateOptionChain, which the feed raises
        /// for every tick) go to the sheet's rows, and the refresh timer that Show restarts is made.
        /// </summary>
        private void UCOptionSheet_Loaded(object sender, RoutedEventArgs e)
        {
            OnTickUpdateOptionChain = UpdateTouchline;
            if (optionChainTimer == null)
                optionChainTimer = CreateOptionChainTimer();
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

        /// <summary>The width of the columns that are not resized (taken from the sheet's width for the dummy column); 0 until a layout sets it.</summary>
        private double U;

        private double columnToResizeWidth, dummyColumnWidth;

        /// <summary>The width each of the two resized columns gets (SetGridWidth).</summary>
        public double ColumnToResizeWidth
        {
            get { return columnToResizeWidth; }
            set { columnToResizeWidth = value; bfx("ColumnToResizeWidth"); }
        }

        /// <summary>The width of the dummy column that fills the rest of the sheet (SetGridWidth).</summary>
        public double DummyColumnWidth
        {
            get { return dummyColumnWidth; }
            set { dummyColumnWidth = value; bfx("DummyColumnWidth"); }
        }

        /// <summary>The put grid's scroll viewer, or null before it is drawn.</summary>
        private ScrollViewer ScrollOwnerPuts
        {
            get { return GetScrollViewer(grdOptionChainPuts); }
        }

        /// <summary>The put grid's vertical scroll bar, or null before it is drawn.</summary>
        private ScrollBar VerticalScrollBar
        {
            get { return FindVisualChild<ScrollBar>(grdOptionChainPuts, bar => bar.Orientation == Orientation.Vertical); }
        }

        /// <summary>The time of the last cutover of the sheet; reset by Show so the next refresh takes the data as fresh.</summary>
        private DateTime ShowCutoverTimer { get; set; }

        /// <summary>The spot (underlying) row of the chain; Show resets its tick time.</summary>
        private SpotRow spotOptionChain = new SpotRow();

        /// <summary>The chain shown before the last Show, which the next build compares against (cleared by Show).</summary>
        private List<DerivativeOptionChain> previousOptionChain;

        /// <summary>The Uid of the strike price text block of a row.</summary>
        private const string CDSCAN_STRIKEPRICE = "CDSCAN_STRIKEPRICE";

        /// <summary>Hands the host the contracts of the chain to subscribe when the head scrip is shown again.</summary>
        private void ToggleScollBar(string headSecurityName, OptionChainChange change)
        {
            WatchCompletelist(true, LegItems());
        }

        /// <summary>Refreshes the column widths once the call grid has been laid out (Show wires it).</summary>
        private void grdOptionChainCall_LayoutUpdated(object sender, EventArgs e)
        {
            SetGridWidth(sender, e);
        }

        /// <summary>The first scroll viewer inside the element, or null.</summary>
        private static ScrollViewer GetScrollViewer(object element)
        {
            return FindVisualChild<ScrollViewer>(element as DependencyObject);
        }

        /// <summary>The first element of type T (that passes the test, if one is given) below the element in the visual tree, or null.</summary>
        private static T FindVisualChild<T>(DependencyObject element, Func<T, bool> test = null) where T : DependencyObject
        {
            if (element == null)
                return null;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(element, i);
                T found = child as T;
                if (found != null && (test == null || test(found)))
                    return found;
                found = FindVisualChild(child, test);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>The spot row of the chain: the time of its last tick.</summary>
        private class SpotRow
        {
            public DateTime LastTickTime { get; set; }
        }

        /// <summary>A column's width as the sheet's width code reads it (its value in pixels).</summary>
        private struct GridColumnWidth
        {
            public double Value;

            public static implicit operator GridColumnWidth(double width)
            {
                return new GridColumnWidth { Value = width };
            }
        }

        /// <summary>The sheet's shared services as its handlers name them, each handing on to the program's own.</summary>
        private static class g
        {
            /// <summary>The sheet's texts by key: each text is its key (as OptionSheet's Messages).</summary>
            internal static readonly Texts TTResourceManagerr = new Texts();
            /// <summary>The user action records (GlobalLogger.LogUAT).</summary>
            internal static readonly UserActions UAT = new UserActions();
            /// <summary>Opening a scrip in its module.</summary>
            internal static readonly Modules GEVT = new Modules();
            /// <summary>The scrip masters (MarketData.FetchScrip).</summary>
            internal static readonly ScripLookup MarketData = new ScripLookup();

            internal class ScripLookup
            {
                internal object GetScripDetails(string exchange, string scripCode) { return Pelralix.TradeTiger.Global.MarketData.FetchScrip(exchange, scripCode); }
            }

            internal class Texts
            {
                internal string GetString(string key) { return key; }
            }

            internal class UserActions
            {
                internal T CreateUATByEvent<T>() where T : new() { return new T(); }
                internal void SendUATRecordToServer(object record) { GlobalLogger.LogUAT(record); }
            }

            internal class Modules
            {
                /// <summary>Opens the scrip as the chain's double click does (RaiseCacheScrip: name, token, Ctrl held, exchange).</summary>
                internal void RequestTTModule(GeneralEvents events, string scripName, int token, bool isCtrlDown, string exchange)
                {
                    events.RaiseCacheScrip(scripName, token, isCtrlDown, exchange);
                }
            }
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
