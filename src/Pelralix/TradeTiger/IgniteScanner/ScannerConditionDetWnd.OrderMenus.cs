/*
 * Handles the scanner results grid's context-menu actions and the mentor-scan editing controls.
 * Order shortcuts read the selected `lvScrips` row. When `Constants.IsNewOrderControl` is set, an
 * `IOrder` comes from `GetOrder`, the handler overrides its product type, variety or Sam flag, and
 * then passes it to `ConfirmOrder`. In the other mode, handlers that have that path fill the
 * shared `orderInfo` field from the row instead. Option chain, heat map and chart-book actions
 * copy row data into the `optionChainInfo`, `lstSbwGraph` or a local list before handing it on.
 * `LoadScanControls` fills the segment, exchange and index combos and must set `cmbSegmentType`
 * before `LoadIndex` reads it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.CustomMessageBox;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.OrderServices;
using Constants = Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Indicators;
namespace Pelralix.TradeTiger.IgniteScanner
{
    /// <summary>
    /// Interaction logic for ScannerConditionDetWnd.xaml
    /// </summary>
    public partial class ScannerConditionDetWnd : UserControl
    {
        /// <summary>
        /// Buy shortcut for the BigTrade product as a simple advanced order, with neither the
        /// Ignite nor the Sam flag. Any exception becomes a published error event instead of
        /// reaching the UI.
        /// </summary>
        private void mnuBuyBigTradePlus_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                InitializeOrderFromShortCut(BuySellType.Buy, AdvOrderType.SimpleAdvOrder, ProductType.BigTrade, false, false);
            }
            catch (Exception ex)
            {
                GeneralEvents.PublishEvent(GeneralEvents.Reference, this, "Error in ScannerConditionDetWnd.xaml.cs, mnuBuyIntraDay_Click method: " + ex.Message);
            }
        }
        /// <summary>
        /// Sell counterpart of the BigTrade buy shortcut, with the same flags and error handling.
        /// </summary>
        private void mnuSellBigTradePlus_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                InitializeOrderFromShortCut(BuySellType.Sell, AdvOrderType.SimpleAdvOrder, ProductType.BigTrade, false, false);
            }
            catch (Exception ex)
            {
                GeneralEvents.PublishEvent(GeneralEvents.Reference, this, "Error in ScannerConditionDetWnd.xaml.cs, mnuBuyIntraDay_Click method: " + ex.Message);
            }
        }
        /// <summary>
        /// Trailing-stop-loss BigTrade buy. This handler has no try of its own and relies on the
        /// catch inside InitializeOrderFromShortCut.
        /// </summary>
        private void mnuBuyBigTradePlusTSL_Click(object sender, RoutedEventArgs e)
        {
            InitializeOrderFromShortCut(BuySellType.Buy, AdvOrderType.TrailingSlAdvOrder, ProductType.BigTrade, false, false);
        }
        private void mnuSellBigTradePlusTSL_Click(object sender, RoutedEventArgs e)
        {
            InitializeOrderFromShortCut(BuySellType.Sell, AdvOrderType.TrailingSlAdvOrder, ProductType.BigTrade, false, false);
        }
        /// <summary>
        /// Always builds a Buy order. In the new order control the side is fixed here, and in the
        /// other mode OrderInfo carries no side at all. If no row is selected, scanItem is null and
        /// the first property read throws, which the catch turns into a published error event.
        /// </summary>
        private void mnuTrailingSL_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Constants.IsNewOrderControl)
                {
                    IOrder order = GetOrder(BuySellType.Buy,AdvOrderType.TrailingSlOrder, false);
                    if (order == null)
                        return;
                    ConfirmOrder(order);
                }
                else
                {
                    // The cast requires the selected grid item to be a MarketWatchItem; any other
                    // type throws InvalidCastException into the catch.
                    MarketWatchItem scanItem = (MarketWatchItem)this.lvScrips.SelectedItem;
                    // orderInfo is a field, so the last order built this way stays reachable after
                    // the handler returns.
                    orderInfo = new OrderInfo();
                    orderInfo.Token = scanItem.Token;
                    orderInfo.ExchangeType = scanItem.ExchangeType;
                    orderInfo.ProdType = scanItem.ExchangeType;
                    // The underlying token is looked up from the row's own token, not taken from
                    // the row.
                    orderInfo.UnderLyingToken = Common.GetUnderLyingTokenForToken(orderInfo.Token);
                    orderInfo.OrderType = Pelralix.TradeTiger.Global.Constants.OrderType.OPTIONLIMIT;
                    orderInfo.ProductType = Pelralix.TradeTiger.Global.Constants.OrderTradeType.TSLADVORDER;
                    ConfirmOrder(orderInfo);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.PublishEvent(GeneralEvents.Reference, this, "Error in ScannerConditionDetWnd.xaml.cs, mnuBuyIntraDay_Click method: " + ex.Message);
            }
        }

        /// <summary>
        /// Public entry point shared by every shortcut handler in this class. When
        /// Constants.IsNewOrderControl is false, nothing past the selection check runs, so the
        /// shortcut has no effect in that mode. isIgnite is handed to GetOrder, while pType and
        /// isSam are applied to the order it returns.
        /// </summary>
        public void InitializeOrderFromShortCut(BuySellType buySell, AdvOrderType advOrderType, ProductType pType, bool isIgnite,bool isSam)
        {
            try
            {
                // Order shortcuts act on one row only. With no row selected, GetOrder
                // decides and may return null, which aborts the order.
                if (lvScrips.SelectedItems.Count > 1)
                {
                    // A warning with only an OK button; the handler then returns without building
                    // an order.
                    var messageBoxResult = CustomMessageBox.CustomMessageBox.Show("Please select single row cannot proceed with multiple row selection.", Constants.MessageBoxTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    return;
                }
                if (Constants.IsNewOrderControl)
                {
                    IOrder order = GetOrder(buySell,advOrderType,isIgnite);
                    if (order == null)
                        return;
                    // Product type and the Sam flag are set after GetOrder, so they override
                    // whatever the order object was built with.
                    order.ProductType = pType;
                    order.IsSamOrder = isSam;
                    ConfirmOrder(order);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.PublishEvent(GeneralEvents.Reference, this, "Error in ScannerConditionDetWnd.xaml.cs, InitializeOrderFromShortCut method: " + ex.Message);
            }
        }

        /// <summary>
        /// Bracket buy. In the new control, the product is forced to Bracket after GetOrder. In the
        /// other mode, the BO trade type is used and, unlike the sell handler, no
        /// RecommendedVariety is set.
        /// </summary>
        private void mnuBracketOrder_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Constants.IsNewOrderControl)
                {
                    IOrder order = GetOrder(BuySellType.Buy,AdvOrderType.SimpleAdvOrder, false);
                    if (order == null)
                        return;
                    order.ProductType = ProductType.Bracket;
                    ConfirmOrder(order);
                }
                else
                {
                    MarketWatchItem scanItem = (MarketWatchItem)this.lvScrips.SelectedItem;
                    orderInfo = new OrderInfo();
                    orderInfo.Token = scanItem.Token;
                    orderInfo.ExchangeType = scanItem.ExchangeType;
                    orderInfo.ProdType = scanItem.ExchangeType;
                    orderInfo.UnderLyingToken = Common.GetUnderLyingTokenForToken(orderInfo.Token);
                    orderInfo.OrderType = Pelralix.TradeTiger.Global.Constants.OrderType.OPTIONLIMIT;
                    orderInfo.ProductType = Pelralix.TradeTiger.Global.Constants.OrderTradeType.BO;
                    ConfirmOrder(orderInfo);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.PublishEvent(GeneralEvents.Reference, this, "Error in ScannerConditionDetWnd.xaml.cs, mnuBuyIntraDay_Click method: " + ex.Message);
            }
        }
        /// <summary>
        /// Bracket sell, mirroring the buy handler but with the BOSELL trade type in the legacy
        /// path.
        /// </summary>
        private void mnuBracketOrderSell_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Constants.IsNewOrderControl)
                {
                    IOrder order = GetOrder(BuySellType.Sell,AdvOrderType.SimpleAdvOrder, false);
                    if (order == null)
                        return;
                    order.ProductType = ProductType.Bracket;
                    ConfirmOrder(order);
                }
                else
                {
                    MarketWatchItem scanItem = (MarketWatchItem)this.lvScrips.SelectedItem;
                    orderInfo = new OrderInfo();
                    orderInfo.Token = scanItem.Token;
                    orderInfo.ExchangeType = scanItem.ExchangeType;
                    orderInfo.ProdType = scanItem.ExchangeType;
                    orderInfo.UnderLyingToken = Common.GetUnderLyingTokenForToken(orderInfo.Token);
                    orderInfo.OrderType = Pelralix.TradeTiger.Global.Constants.OrderType.OPTIONLIMIT;
                    orderInfo.ProductType = Pelralix.TradeTiger.Global.Constants.OrderTradeType.BOSELL;
                    // Only this legacy sell path tags the variety as Bracket; the legacy buy path
                    // leaves it at its default.
                    orderInfo.RecommendedVariety = Constants.NewOrderStatus.Bracket;
                    ConfirmOrder(orderInfo);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.PublishEvent(GeneralEvents.Reference, this, "Error in ScannerConditionDetWnd.xaml.cs, mnuBuyIntraDay_Click method: " + ex.Message);
            }
        }
        /// <summary>
        /// Starts a fresh OptionChainInfo in the shared field and copies the row's exchange and
        /// symbol. ExchangeType is filled only for the NSEIDX and NSEEQ exchanges, and
        /// InstrumentName only for NSEEQ. For any other exchange both stay unset before the request
        /// is sent.
        /// </summary>
        private void mnuOptionChain_Click(object sender, RoutedEventArgs e)
        {
            optionChainInfo = new OptionChainInfo();
            MarketWatchItem scanItem = (MarketWatchItem)this.lvScrips.SelectedItem;

            optionChainInfo.Exchange = scanItem.Exchange;
            optionChainInfo.Symbol = scanItem.Symbol;

            // string.Equals is ordinal and case-sensitive, so "nseidx" would fall through to the
            // other branches.
            if (optionChainInfo.Exchange.Equals("NSEIDX"))
            {
                optionChainInfo.ExcType = scanItem.ExchangeType;
            }
            else if (optionChainInfo.Exchange.Equals("NSEEQ"))
            {
                optionChainInfo.ExcType = scanItem.ExchangeType;
                // The interpolation turns the underlying token into its string form, because
                // InstrumentName is set from it.
                optionChainInfo.InstrumentName = $"{Common.GetUnderLyingTokenForToken(scanItem.Token)}";
            }

            db.RequestCustomSearch(optionChainInfo);
        }
        /// <summary>
        /// Ignite buy. It passes isIgnite = true to GetOrder and then marks the order as Bracket
        /// from the Screener source. The legacy path uses the BO trade type with the Ignite
        /// variety.
        /// </summary>
        private void mnuIgniteBuy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Constants.IsNewOrderControl)
                {
                    IOrder order = GetOrder(BuySellType.Buy,AdvOrderType.SimpleAdvOrder, true);
                    if (order == null)
                        return;
                    order.ProductType = ProductType.Bracket;
                    order.RecommendedVariety = RecommendedSource.Screener;
                    ConfirmOrder(order);
                }
                else
                {
                    MarketWatchItem scanItem = (MarketWatchItem)this.lvScrips.SelectedItem;
                    orderInfo = new OrderInfo();
                    orderInfo.Token = scanItem.Token;
                    orderInfo.ExchangeType = scanItem.ExchangeType;
                    orderInfo.ProdType = scanItem.ExchangeType;
                    orderInfo.UnderLyingToken = Common.GetUnderLyingTokenForToken(orderInfo.Token);
                    orderInfo.OrderType = Pelralix.TradeTiger.Global.Constants.OrderType.OPTIONLIMIT;
                    orderInfo.ProductType = Pelralix.TradeTiger.Global.Constants.OrderTradeType.BO;
                    orderInfo.RecommendedVariety = Constants.NewOrderStatus.Ignite;
                    ConfirmOrder(orderInfo);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.PublishEvent(GeneralEvents.Reference, this, "Error in ScannerConditionDetWnd.xaml.cs, mnuBuyIntraDay_Click method: " + ex.Message);
            }
        }
        /// <summary>
        /// Ignite sell, identical to the buy handler apart from the side and the BOSELL trade type
        /// in the legacy path.
        /// </summary>
        private void mnuIgniteSell_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Constants.IsNewOrderControl)
                {
                    IOrder order = GetOrder(BuySellType.Sell,AdvOrderType.SimpleAdvOrder,true);
                    if (order == null)
                        return;
                    order.ProductType = ProductType.Bracket;
                    order.RecommendedVariety = RecommendedSource.Screener;
                    ConfirmOrder(order);
                }
                else
                {
                    MarketWatchItem scanItem = (MarketWatchItem)this.lvScrips.SelectedItem;
                    orderInfo = new OrderInfo();
                    orderInfo.Token = scanItem.Token;
                    orderInfo.ExchangeType = scanItem.ExchangeType;
                    orderInfo.ProdType = scanItem.ExchangeType;
                    orderInfo.UnderLyingToken = Common.GetUnderLyingTokenForToken(orderInfo.Token);
                    orderInfo.OrderType = Pelralix.TradeTiger.Global.Constants.OrderType.OPTIONLIMIT;
                    orderInfo.ProductType = Pelralix.TradeTiger.Global.Constants.OrderTradeType.BOSELL;
                    orderInfo.RecommendedVariety = Constants.NewOrderStatus.Ignite;
                    ConfirmOrder(orderInfo);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.PublishEvent(GeneralEvents.Reference, this, "Error in ScannerConditionDetWnd.xaml.cs, mnuBuyIntraDay_Click method: " + ex.Message);
            }
        }
       
        /// <summary>
        /// Reacts only in mentor mode, and only when both scan-name combos have text. Tab, Space,
        /// Delete, Backspace and Escape are ignored. KeyDown fires before the key's character
        /// reaches the text box, so every lookup uses the text as it was before this keystroke.
        /// </summary>
        private void CmbScanName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Tab && e.Key != Key.Space && e.Key != Key.Delete && e.Key != Key.Back && e.Key != Key.Escape)
            {
                if (IsMentor)
                {
                    if (cmbScanName.Text != null && !string.IsNullOrEmpty(cmbScanName.Text) && !string.IsNullOrEmpty(cmbScanNameCus.Text))
                    {
                        // The details tab is disabled first and turned back on only when an
                        // existing scan matches.
                        tabCondDet.IsEnabled = false;
                        // The segment is picked by matching its Exchange to the exchange combo's
                        // text, and the first match wins.
                        var segment = igMain.AllScanMasterData.Where(s => s.Exchange == CmbExc.Text).FirstOrDefault();
                        ConditionCollection condCollection = null;
                        // Keystrokes from the editable combo's inner TextBox match on ScanName
                        // against that box's text. Other sources match the collection's ToString
                        // against cmbScanName.Text.
                        if (e.OriginalSource is TextBox)
                        {
                            condCollection = segment.ScanConditions.Where(s => s.ScanName == ((TextBox)e.OriginalSource).Text).FirstOrDefault();
                            // Marking the event handled blocks the key once the text already
                            // exceeds 25 characters. At 25 characters one more key is let through,
                            // making 26, and the next is blocked. Backspace and Delete are
                            // excluded earlier, so they keep working.
                            if (((TextBox)e.OriginalSource).Text.Length > 25)
                                e.Handled = true;
                        }
                        else
                            condCollection = segment.ScanConditions.Where(s => s.ToString() == cmbScanName.Text).FirstOrDefault();
                        if (condCollection != null)
                        {
                            // A match loads that scan's conditions and unlocks editing of an
                            // existing scan.
                            ctlConditions.BoundDataModel = condCollection.Conditions;
                            // The assignment's value is the new rbStock state, and rbCustom gets
                            // its negation. For example, IsStockScan true checks Stock and
                            // unchecks Custom.
                            rbCustom.IsChecked = !(rbStock.IsChecked = condCollection.IsStockScan);
                            ctlConditions.IsEnabled = true;
                            btnGenerate.IsEnabled = true;
                            btnRealign.IsEnabled = true;
                            btnRealign.IsHitTestVisible = true;
                            gridMentorScan.IsEnabled = true;
                            tabCondDet.IsEnabled = true;
                            btnMentorProductSettings.IsEnabled = true;
                            // IsEditing is set only here. The no-match branch leaves its previous
                            // value alone.
                            IsEditing = true;
                        }
                        else
                        {
                            // No match: the form is reset to an empty condition list with the same
                            // control states that the Add button's new-scan mode produces.
                            ctlConditions.BoundDataModel = new ObservableCollection<Condition>();
                            gridMentorScan.IsEnabled = false;
                            tabCondDet.IsEnabled = false;
                            btnMentorProductSettings.IsEnabled = false;
                            btnGenerate.IsEnabled = true;
                            ctlConditions.IsEnabled = true;
                            btnRealign.IsEnabled = true;
                            btnRealign.IsHitTestVisible = true;
                            btnMentorIntraDaySettings.IsEnabled = true;
                            btnMentorPositionSettings.IsEnabled = true;
                            btnMentorCncSettings.IsEnabled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Acts only when the newly selected tab is the one named tabConditions. The advanced block
        /// is hidden for the "Mentor Scan" header and shown for any other header.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                if (((TabItem)e.AddedItems[0]).Name.Equals("tabConditions"))
                {
                    if (((HeaderedContentControl)e.AddedItems[0]).Header.ToString().Equals("Mentor Scan"))
                    {
                        try
                        {
                            ConditionCollection selectedCondition = this.cmbMentorScan.SelectedItem as ConditionCollection;
                            // Outside new-STP mode, selecting the mentor scan named "Trending"
                            // clears the bound model so that the reload check below treats it as
                            // empty.
                            if (!IsNewStp && selectedCondition != null)
                            {
                                if (selectedCondition.Name.Equals("Trending"))
                                {
                                    this.ctlConditions.BoundDataModel = null;
                                }
                            }
                            ObservableCollection<Condition> conditions = this.ctlConditions.BoundDataModel as ObservableCollection<Condition>;
                            // Conditions are reloaded through ConditionSet_Changed only when no
                            // new scan name is typed and the model is null or an empty
                            // ObservableCollection. A model of any other collection type makes
                            // conditions null and skips the reload.
                            if (txtScanName.Text.Length == 0)
                            {
                                if (null == this.ctlConditions.BoundDataModel || (null != this.ctlConditions.BoundDataModel && conditions != null && conditions.Count == 0))
                                {
                                    ConditionSet_Changed(this, null, null);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.PublishEvent(GeneralEvents.Reference, this, "Error in ScannerConditionDetWnd.xaml.cs , TabControl_SelectionChanged : " + ex.ToString());
                        }
                        // This visibility change sits outside the try, so it still runs after a
                        // logged exception.
                        rctAdvancedBlock.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    else
                        rctAdvancedBlock.Visibility = System.Windows.Visibility.Visible;
                }
            }
        }
        /// <summary>
        /// The button's caption doubles as the mode flag: "Add" enters new-scan mode and relabels
        /// the button "Save", and "Save" returns to the scan list and relabels it "Add". The
        /// caption is trimmed before comparing. Any other caption skips both branches, but the
        /// shared tail below still runs.
        /// </summary>
        private void btnMentorAdd_Click(object sender, RoutedEventArgs e)
        {
            if (btnMentorAdd.Content.ToString().Trim().Equals("Add"))
            {
                IsEditing = false;
                btnMentorAdd.Content = "Save";
                cmbScanNameCus.Visibility = Visibility.Collapsed;
                txtScanName.Visibility = Visibility.Visible;
                // An index of -1 clears the selection so that no existing scan stays highlighted
                // while a new name is typed.
                cmbScanNameCus.SelectedIndex = -1;
                txtScanName.Text = string.Empty;
                this.ctlConditions.BoundDataModel = new ObservableCollection<Condition>();
                gridMentorScan.IsEnabled = false;
                tabCondDet.IsEnabled = false;
                btnMentorProductSettings.IsEnabled = false;
                // New scans start as stock scans.
                rbStock.IsChecked = true;
            }
            else if (btnMentorAdd.Content.ToString().Trim().Equals("Save"))
            {
                btnMentorAdd.Content = "Add";
                cmbScanNameCus.Visibility = Visibility.Visible;
                txtScanName.Visibility = Visibility.Collapsed;
                // Leaving new-scan mode selects the first entry in both name combos.
                cmbScanName.SelectedIndex = 0;
                cmbScanNameCus.SelectedIndex = 0;
                gridMentorScan.IsEnabled = true;
                tabCondDet.IsEnabled = true;
                btnMentorProductSettings.IsEnabled = true;
            }
            // These controls are enabled on every click, in either mode.
            btnGenerate.IsEnabled = true;
            ctlConditions.IsEnabled = true;
            btnRealign.IsEnabled = true;
            btnRealign.IsHitTestVisible = true;
            btnMentorIntraDaySettings.IsEnabled = true;
            btnMentorPositionSettings.IsEnabled = true;
            btnMentorCncSettings.IsEnabled = true;
            // The interval combo is reset to its eighth entry on every click, whichever branch
            // ran.
            cmbScanInterval.SelectedIndex = 7;
        }
        /// <summary>
        /// Bracket buy with a trailing stop loss. It goes through the shared shortcut path, so it
        /// acts only in the new order control.
        /// </summary>
        private void mnuBracketOrderBuyTsl_Click(object sender, RoutedEventArgs e)
        {
            InitializeOrderFromShortCut(BuySellType.Buy, AdvOrderType.TrailingSlAdvOrder, ProductType.Bracket, false, false);
        }
        /// <summary>
        /// Bracket sell counterpart of the trailing-stop-loss shortcut.
        /// </summary>
        private void mnuBracketOrderSellTsl_Click(object sender, RoutedEventArgs e)
        {
            InitializeOrderFromShortCut(BuySellType.Sell, AdvOrderType.TrailingSlAdvOrder, ProductType.Bracket, false, false);
        }
        
        /// <summary>
        /// Needs at least one selected row. Each selected row is copied into a fresh
        /// MarketWatchItem holding only ExchangeType, Exchange and Symbol, and the list goes to the
        /// chart service under the chosen screener's name. If dbGraphCall is null, the list is
        /// built but nothing is shown.
        /// </summary>
        private void mnuViewHeatMap_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (lvScrips.SelectedItems.Count == 0)
                {
                    var messageBoxResult = CustomMessageBox.CustomMessageBox.Show("Please select atleast one row to view heatmap.", Constants.MessageBoxTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    return;
                }
                lstSbwGraph = new List<MarketWatchItem>();
                // If no screener is selected, SelectedItem is null and ToString throws into the
                // general catch.
                var symbolName = cmbScreenerName.SelectedItem.ToString();
                var indexOf = 0;
                // Rows are copied in selection order, not grid order.
                while (indexOf < this.lvScrips.SelectedItems.Count)
                {
                    var exchangeType = ((MarketWatchItem)lvScrips.SelectedItems[indexOf]).ExchangeType;
                    var exchange = ((MarketWatchItem)lvScrips.SelectedItems[indexOf]).Exchange;
                    var symbol = ((MarketWatchItem)lvScrips.SelectedItems[indexOf]).Symbol;
                    lstSbwGraph.Add(new MarketWatchItem { ExchangeType = exchangeType, Exchange = exchange, Symbol = symbol });

                    indexOf += 1;
                }

                if (dbGraphCall != null)
                    dbGraphCall.ViewScreener(symbolName, lstSbwGraph);
            }
            catch (InvalidOperationException ex)
            {
                GeneralEvents.PublishEvent(GeneralEvents.Reference, this, "Error in ScannerConditionDetWnd.xaml.cs, mnuViewInChartBook_Click method." + ex.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.PublishEvent(GeneralEvents.Reference, this, "Error in ScannerConditionDetWnd.xaml.cs, mnuViewInChartBook_Click method: " + ex.ToString());
            }
        }

        /// <summary>
        /// The symbol starts from the first bound row, is replaced by the selected row's symbol,
        /// and is finally replaced at the graph-key step by the first row after sorting. If
        /// listBind is empty, the first line throws into the catch.
        /// </summary>
        private void mnuViewInChartBook_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string symbol = this.listBind[0].Symbol;
                if (this.lvScrips.SelectedItem != null)
                {
                    MarketWatchItem selectedItem = ((Pelralix.TradeTiger.Global.MarketWatchItem)this.lvScrips.SelectedItem);
                    symbol = selectedItem.Symbol;
                }
                // The interval combo's item text must match an IgniteScannerTimeFrame name, or the
                // parse fails into the catch.
                Constants.IgniteScannerTimeFrame timeFrame = Pelralix.TradeTiger.Global.EnumHelper.Parse<Pelralix.TradeTiger.Global.Constants.IgniteScannerTimeFrame>(this.cmbScanInterval.SelectedItem.ToString());
                // Any time frame without a case below keeps this "1Day" default.
                string timeInterval = "1Day";
                switch (timeFrame)
                {
                    case Constants.IgniteScannerTimeFrame.None:
                        timeInterval = "1Day";
                        break;
                    case Constants.IgniteScannerTimeFrame.EodBody:
                        timeInterval = "1DayNOHA";
                        break;
                    case Constants.IgniteScannerTimeFrame.EodLite:
                        timeInterval = "1DayHierarchy";
                        break;
                    case Constants.IgniteScannerTimeFrame.EodStyle:
                        timeInterval = "1DayHA";
                        break;
                    case Constants.IgniteScannerTimeFrame.FiveMinutes:
                        timeInterval = "5Minutes";
                        break;
                    case Constants.IgniteScannerTimeFrame.FifteenMinutes:
                        timeInterval = "15Minutes";
                        break;
                    // Interday and ThirtyMinutes both map to "30Minutes", so they produce the same
                    // graph key.
                    case Constants.IgniteScannerTimeFrame.Interday:
                        timeInterval = "30Minutes";
                        break;
                    case Constants.IgniteScannerTimeFrame.OneMinutes:
                        timeInterval = "1Minutes";
                        break;
                    case Constants.IgniteScannerTimeFrame.ThirtyMinutes:
                        timeInterval = "30Minutes";
                        break;
                    case Constants.IgniteScannerTimeFrame.TwentyfiveMinutes:
                        timeInterval = "25Minutes";
                        break;
                }
                List<MarketWatchItem> selectedItems = new List<MarketWatchItem>();
                if (this.lvScrips.SelectedItems.Count > 0)
                {
                    // Rows are sorted by their Index property so that the chart receives them in
                    // grid order. The sort is added to the collection's shared default view, not
                    // to a private copy.
                    var collectionView = (System.Windows.Data.CollectionView)CollectionViewSource.GetDefaultView(this.lvScrips.SelectedItems);
                    collectionView.SortDescriptions.Add(new SortDescription("Index", ListSortDirection.Ascending));
                    foreach (MarketWatchItem item in collectionView)
                    {
                        selectedItems.Add(item);
                    }
                }
                else
                {
                    // With no selection, every bound row is charted, sorted the same way.
                    var collectionView = (System.Windows.Data.CollectionView)CollectionViewSource.GetDefaultView(this.listBind);
                    collectionView.SortDescriptions.Add(new SortDescription("Index", ListSortDirection.Ascending));
                    foreach (MarketWatchItem item in collectionView)
                    {
                        selectedItems.Add(item);
                    }
                }
                symbol = selectedItems[0].Symbol;
                // The key is the concatenation "G" + symbol + "Black" + interval + "300". For
                // example, symbol ABC on FiveMinutes gives "GABCBlack5Minutes300".
                GraphKey graphKey = Common.GetGraphkey("G" + symbol + "Black" + timeInterval + "300");
                // The single SelectedItem, which is null when nothing is selected, is passed
                // together with the full sorted list.
                Common.CallGraph(dbChart, (MarketWatchItem)this.lvScrips.SelectedItem, graphKey, "AnalyzeScan", selectedItems);
            }
            catch (Exception ex)
            {
                GeneralEvents.PublishEvent(GeneralEvents.Reference, this, "Error in ScannerConditionDetWnd.xaml.cs, mnuViewInChartBook_Click method: " + ex.Message + "Stack----------" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Non-mentor users load the common DLL info first. Scan conditions for every segment are
        /// then fetched into this control. Segment names are appended from Constants.lstVExchange,
        /// and the first one is selected.
        /// </summary>
        public void LoadScanControls()
        {
            try
            {
                if (!IsMentor)
                {
                    LoadCommonDllInfo();
                }
                Common.GetAllSegmantsConditionFromDB(this);
                foreach (Exchange exVM in Constants.lstVExchange)
                {
                    this.BoundCmbSegment.Add(exVM.ToString());
                }
                this.cmbSegment.ItemsSource = this.BoundCmbSegment;
                this.cmbSegment.SelectedIndex = 0;
                // The selected segment's name is converted by Utility.GetSegmentExchange into the
                // exchange value that LoadIndex reads, so both steps must run before LoadIndex.
                this.cmbSegmentType = Common.GetSelectedIndexName(this.cmbSegment).ToString();
                this.cmbSegmentType = Utility.GetSegmentExchange(this.cmbSegmentType);
                this.CmbExc.ItemsSource = this.BoundCmbExchange;
                this.CmbExc.DisplayMemberPath = "DisplayName";
                // ApplyTemplate and UpdateLayout force the combo's template and layout to be built
                // immediately, rather than waiting for the next layout pass.
                this.CmbExc.ApplyTemplate();
                this.CmbExc.UpdateLayout();
                LoadIndex();
            }
            catch (Exception ex)
            {
                GeneralEvents.PublishEvent(GeneralEvents.Reference, this, ex.ToString());
            }
        }
        /// <summary>
        /// Loads the index list for cmbSegmentType and appends a "-ALL-" entry with Name "0" at the
        /// end of that list. lstVIndex and lstVIndexCodes refer to the same collection, so the
        /// appended entry appears in the combo.
        /// </summary>
        private void LoadIndex()
        {
            try
            {
                var lstVIndexCodes = Constants.GetIndices(cmbSegmentType);
                ObservableCollection<IndexCode> lstVIndex = lstVIndexCodes;
                IndexCode item = new IndexCode();
                item.Name = "0";
                item.DisplayName = "-ALL-";
                item.ExchangeType = "-ALL-";
                lstVIndex.Add(item);
                this.cmbIndex.ItemsSource = lstVIndexCodes;
                this.cmbIndex.DisplayMemberPath = "DisplayName";
                this.cmbIndex.ApplyTemplate();
                this.cmbIndex.UpdateLayout();
            }
            catch (Exception ex)
            {
                GeneralEvents.PublishEvent(GeneralEvents.Reference, this, "Error in ScannerConditionDetWnd.xaml.cs, LoadIndex method: " + ex.ToString());
            }
        }

    }
}
