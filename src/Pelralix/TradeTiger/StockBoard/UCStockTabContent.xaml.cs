/*
 * Hosts the stock dashboard grid and turns clicks on it into scrip detail, chart, net position,
 * peers and order window requests. It also tracks which rows are on screen so their tokens can be
 * subscribed. Opening the row context menu first builds a fresh PriceDetails from the focused row,
 * and most menu handlers then pass that object to Common. Scroll stops feed
 * ProcessSubscribeUnSubScribe, which builds MarketWatchItem lists from the rows between the top
 * row and the last row on screen. That work uses instance lists and a static dictionary shared by
 * all instances, and the scroll-stop handler stores the old and new lists on StockViewCoreData
 * before calling Common.SubscribeStockInStockview.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>
    /// Interaction logic for UCStockTabContent.xaml
    /// </summary>
    public partial class UCStockTabContent : System.Windows.Controls.UserControl
    {
        #region Members
        /// <summary>
        /// Hit information from the latest left click or double click; each such click overwrites
        /// it, and only the handler that set it reads it.
        /// </summary>
        DevExpress.Xpf.Grid.TableViewHitInfo tableviewHitInfo = null;
        /// <summary>
        /// Rebuilt each time the row context menu opens and filled from the focused row; it stays
        /// null until the first opening, so a handler that dereferences it before then throws into
        /// its own catch block and only logs.
        /// </summary>
        PriceDetails priceDetails = null;
        /// <summary>
        /// Its menu items are wired to this control's handlers in the constructor, and its
        /// cmStock360 menu becomes the table view's context menu when a row cell menu is requested.
        /// </summary>
        public Stock360ContextMenu contextMenu = new Stock360ContextMenu();
        /// <summary>
        /// Items for the rows last found on screen, each tagged with field name "DocNoteValidity",
        /// status Constants.NEW and the row's token and key; both Process methods return this same
        /// list object rather than a copy, so a caller that keeps the result sees later changes
        /// until the field is reassigned.
        /// </summary>
        public List<MarketWatchItem> lstExistingItems = new List<MarketWatchItem>();
        /// <summary>
        /// Scratch list that ProcessSubscribeUnSubScribe clears and refills with the on-screen rows
        /// when lstExistingItems already holds items, so the two sets can be compared.
        /// </summary>
        public List<MarketWatchItem> lstTempItems = new List<MarketWatchItem>();
        /// <summary>
        /// Static, so every instance of this control shares it; ProcessSubscribeUnSubScribe looks
        /// it up by row key, dropping the row when the key's list holds more than one entry and
        /// dropping the key itself when it holds one or none.
        /// </summary>
        private static Dictionary<string, List<string>> prevdict = new Dictionary<string, List<string>>();
        #endregion

        #region Constructor
        /// <summary>
        /// Starts the grid at its top row, routes the listed Stock360ContextMenu items' Click
        /// events to the handlers of the same names, then hooks the two static StockViewCoreData
        /// events.
        /// </summary>
        public UCStockTabContent()
        {
            InitializeComponent();
            tableview.TopRowIndex = 0;
            contextMenu.mnuItemBuy.Click += new System.Windows.RoutedEventHandler(mnuItemBuy_Click);
            contextMenu.mnuItemSell.Click += new System.Windows.RoutedEventHandler(mnuItemSell_Click);
            contextMenu.mnuBuyMax.Click += new System.Windows.RoutedEventHandler(mnuBuyMax_Click);
            contextMenu.mnuSellMax.Click += new System.Windows.RoutedEventHandler(mnuSellMax_Click);
            contextMenu.mnuBuyEMF.Click += new System.Windows.RoutedEventHandler(mnuBuyEMF_Click);
            contextMenu.mnuSellEMF.Click += new System.Windows.RoutedEventHandler(mnuSellEMF_Click);
            contextMenu.mnuSellBigTradePlus.Click += new System.Windows.RoutedEventHandler(mnuSellBigTradePlus_Click);
            contextMenu.mnuBuyBigTaradePlus.Click += new System.Windows.RoutedEventHandler(mnuBuyBigTaradePlus_Click);
            contextMenu.mnuBuyBigTaradePlusTSL.Click += new System.Windows.RoutedEventHandler(mnuBuyBigTaradePlusTSL_Click);
            contextMenu.mnuSellBigTradePlusTSL.Click += new System.Windows.RoutedEventHandler(mnuSellBigTradePlusTSL_Click);
            contextMenu.mnuBracketOrder.Click += new System.Windows.RoutedEventHandler(mnuBracketOrder_Click);
            contextMenu.mnuBracketOrderSell.Click += new System.Windows.RoutedEventHandler(mnuBracketOrderSell_Click);
            contextMenu.mnuBktTSLOrderBuy.Click += new System.Windows.RoutedEventHandler(mnuBktTSLOrderBuy_Click);
            contextMenu.mnuBktTSLOrderSell.Click += new System.Windows.RoutedEventHandler(mnuBktTSLOrderSell_Click);
            contextMenu.mnuIgniteBuy.Click += new System.Windows.RoutedEventHandler(mnuIgniteBuy_Click);
            contextMenu.mnuIgniteSell.Click += new System.Windows.RoutedEventHandler(mnuIgniteSell_Click);
            contextMenu.mnuItemScripDetailsInfo.Click += new System.Windows.RoutedEventHandler(mnuItemScripDetailsInfo_Click);
            contextMenu.mnuItemBulkOrdersContractInfo.Click += new System.Windows.RoutedEventHandler(mnuItemBulkOrdersContractInfo_Click);
            contextMenu.mnuItemSAM.Click += new System.Windows.RoutedEventHandler(mnuItemSAM_Click);
            contextMenu.mnuItemAddToMarketWatch.Click += new System.Windows.RoutedEventHandler(mnuItemAddToMarketWatch_Click);
            contextMenu.mnuItemViewChart.Click += new System.Windows.RoutedEventHandler(mnuItemViewChart_Click);
            contextMenu.mnuItemUpdateNetPosition.Click += new System.Windows.RoutedEventHandler(mnuItemUpdateNetPosition_Click);
            // Both handlers are attached to the data holder's static events in the constructor
            // and are never detached here.
            StockViewCoreData.OnFavLimitReached += new OnFavouriteLimitReachedHandler(this.eventSubscriptionMain_OnFavouriteLimitReached);
            StockViewCoreData.OnSendSubscriptionRequest += new OnSendStockViewSubscriptionRequest(this.SendSubscriptionRequest);
            
        }

        /// <summary>
        /// Raised through StockViewCoreData.OnSendSubscriptionRequest; with the dashboard feed
        /// current it queues ResubscribeItems on the dispatcher of Utility.WPFParent with
        /// BeginInvoke, so this method returns at once and the grid work runs later on that
        /// dispatcher's thread. Exceptions while checking or queueing are logged with the
        /// "Resubscribe " prefix; the queued work runs after this try block has ended, so its
        /// exceptions are not caught here.
        /// </summary>
        private void SendSubscriptionRequest()
        {
            try
            {
                // For any other feed the request is ignored by this control.
                if (StockViewCoreData.Reference.CurrentFeed == eStockViewFeed.DashBoard)
                {
                    DispatcherOperation opeartions = Utility.WPFParent.Dispatcher.BeginInvoke(new Action(ResubscribeItems));                   
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionLog("Resubscribe ", ex);
            }

        }

        private void eventSubscriptionMain_OnFavouriteLimitReached()
        {
        }

        /// <summary>
        /// Runs on the dispatcher queue set up by SendSubscriptionRequest and makes the same call
        /// as the grid's Loaded handler, passing null for both sender and event arguments.
        /// </summary>
        private void ResubscribeItems()
        {
            InitialProcesses(null, null);
        }

        #endregion
        #region Event Handlers
        #region Context menu Events
        /// <summary>
        /// Like the other order menu handlers below, it opens the order window through
        /// Common.OnOrderWindowOpen with the PriceDetails built when the menu opened, plus a side
        /// and an order type; most of these handlers differ only in side and type, and each logs
        /// any exception with message and stack trace instead of letting it reach WPF.
        /// </summary>
        private void mnuItemBuy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Common.OnOrderWindowOpen(StockViewCoreData.Reference, this.priceDetails, BuySellType.Buy, Constants.IgOrderType.RegularBuy);
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.OnExceptionLog(this, "Exception:: " + ex.Message + "Stack Trace:" + ex.StackTrace);
            }

        }
        private void mnuItemSell_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Common.OnOrderWindowOpen(StockViewCoreData.Reference, this.priceDetails, BuySellType.Sell, Constants.IgOrderType.RegularSell);
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.OnExceptionLog(this, "Exception:: " + ex.Message + "Stack Trace:" + ex.StackTrace);
            }

        }

        private void mnuSellEMF_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Common.OnOrderWindowOpen(StockViewCoreData.Reference, this.priceDetails, BuySellType.Sell, Constants.IgOrderType.EMFSell);
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.OnExceptionLog(this, "Exception:: " + ex.Message + "Stack Trace:" + ex.StackTrace);
            }

        }

        private void mnuBuyEMF_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Common.OnOrderWindowOpen(StockViewCoreData.Reference, this.priceDetails, BuySellType.Buy, Constants.IgOrderType.EMFBuy);
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.OnExceptionLog(this, "Exception:: " + ex.Message + "Stack Trace:" + ex.StackTrace);
            }

        }

        /// <summary>
        /// The four BigTradePlus handlers set the product type to MIS on the menu's PriceDetails
        /// before opening the window; if no menu opening has run yet, priceDetails is null, the
        /// assignment throws a NullReferenceException and the catch only logs it.
        /// </summary>
        private void mnuSellBigTradePlus_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.priceDetails.PType = ProductType.MIS;
                Common.OnOrderWindowOpen(StockViewCoreData.Reference, this.priceDetails, BuySellType.Sell, Constants.IgOrderType.BigTradePlusSell);
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.OnExceptionLog(this, "Exception:: " + ex.Message + "Stack Trace:" + ex.StackTrace);
            }
        }

        private void mnuBuyBigTaradePlus_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.priceDetails.PType = ProductType.MIS;
                Common.OnOrderWindowOpen(StockViewCoreData.Reference, this.priceDetails, BuySellType.Buy, Constants.IgOrderType.BigTradePlusBuy);
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.OnExceptionLog(this, "Exception:: " + ex.Message + "Stack Trace:" + ex.StackTrace);
            }
        }

        private void mnuSellBigTradePlusTSL_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.priceDetails.PType = ProductType.MIS;
                Common.OnOrderWindowOpen(StockViewCoreData.Reference, this.priceDetails, BuySellType.Sell, Constants.IgOrderType.BigTradePlusWithTSLSell);
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.OnExceptionLog(this, "Exception:: " + ex.Message + "Stack Trace:" + ex.StackTrace);
            }
        }

        private void mnuBuyBigTaradePlusTSL_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.priceDetails.PType = ProductType.MIS;
                Common.OnOrderWindowOpen(StockViewCoreData.Reference, this.priceDetails, BuySellType.Buy, Constants.IgOrderType.BigTradePlusWithTSLBuy);
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.OnExceptionLog(this, "Exception:: " + ex.Message + "Stack Trace:" + ex.StackTrace);
            }
        }

        private void mnuBuyMax_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Common.OnOrderWindowOpen(StockViewCoreData.Reference, this.priceDetails, BuySellType.Buy, Constants.IgOrderType.MAXpBuy);
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.OnExceptionLog(this, "Exception:: " + ex.Message + "Stack Trace:" + ex.StackTrace);
            }

        }

        private void mnuSellMax_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Common.OnOrderWindowOpen(StockViewCoreData.Reference, this.priceDetails, BuySellType.Sell, Constants.IgOrderType.MAXpSell);
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.OnExceptionLog(this, "Exception:: " + ex.Message + "Stack Trace:" + ex.StackTrace);
            }

        }

        private void mnuBracketOrder_Click(object sender, RoutedEventArgs e)
        {
            try
            {
               
                Common.OnOrderWindowOpen(StockViewCoreData.Reference, this.priceDetails, BuySellType.Buy, Constants.IgOrderType.BracketBuy);
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.OnExceptionLog(this, "Exception:: " + ex.Message + "Stack Trace:" + ex.StackTrace);
            }

        }
        private void mnuBracketOrderSell_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Common.OnOrderWindowOpen(StockViewCoreData.Reference, this.priceDetails, BuySellType.Sell, Constants.IgOrderType.BracketSell);
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.OnExceptionLog(this, "Exception:: " + ex.Message + "Stack Trace:" + ex.StackTrace);
            }

        }
        private void mnuBktTSLOrderBuy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Common.OnOrderWindowOpen(StockViewCoreData.Reference, this.priceDetails, BuySellType.Buy, Constants.IgOrderType.BracketWithTSLBuy);
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.OnExceptionLog(this, "Exception:: " + ex.Message + "Stack Trace:" + ex.StackTrace);
            }

        }
        private void mnuBktTSLOrderSell_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Common.OnOrderWindowOpen(StockViewCoreData.Reference, this.priceDetails, BuySellType.Sell, Constants.IgOrderType.BracketWithTSLSell);
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.OnExceptionLog(this, "Exception:: " + ex.Message + "Stack Trace:" + ex.StackTrace);
            }

        }

        private void mnuIgniteBuy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Common.OnOrderWindowOpen(StockViewCoreData.Reference, this.priceDetails, BuySellType.Buy, Constants.IgOrderType.IgniteBuy);
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.OnExceptionLog(this, "Exception:: " + ex.Message + "Stack Trace:" + ex.StackTrace);
            }

        }

        private void mnuIgniteSell_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Common.OnOrderWindowOpen(StockViewCoreData.Reference, this.priceDetails, BuySellType.Sell, Constants.IgOrderType.IgniteSell);
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.OnExceptionLog(this, "Exception:: " + ex.Message + "Stack Trace:" + ex.StackTrace);
            }

        }

        /// <summary>
        /// The token is read straight from the focused row's token cell while the key comes from
        /// priceDetails, so both describe the same row only while focus has not moved since the
        /// menu opened; the Position tab is requested.
        /// </summary>
        private void mnuItemScripDetailsInfo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int iToken = Utility.ConvertToInt(Convert.ToString(grdControlStockData.GetFocusedRowCellValue(stocktokenCol)));
                Common.CallScripDetailsInfo(StockViewCoreData.Reference, iToken, priceDetails.BuildPriceDetailsKey(), eCompanyTab.Position);
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.OnExceptionLog(this, "Exception:: " + ex.Message + "Stack Trace:" + ex.StackTrace);
            }

        }
        /// <summary>
        /// Uses the regular sell order type like mnuItemSell_Click but passes an extra true
        /// argument to Common.OnOrderWindowOpen, which is the only difference between the two
        /// handlers.
        /// </summary>
        private void mnuItemSAM_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Common.OnOrderWindowOpen(StockViewCoreData.Reference, this.priceDetails, BuySellType.Sell, Constants.IgOrderType.RegularSell, true);
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.OnExceptionLog(this, "Exception:: " + ex.Message + "Stack Trace:" + ex.StackTrace);
            }

        }

        /// <summary>
        /// Passes false and the menu's PriceDetails to Common.AddToPeersControl; this item is
        /// disabled when the menu opened with no focused row.
        /// </summary>
        private void mnuItemAddToMarketWatch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Common.AddToPeersControl(StockViewCoreData.Reference, false, this.priceDetails);
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.OnExceptionLog(this, "Exception:: " + ex.Message + "Stack Trace:" + ex.StackTrace);
            }

        }

        /// <summary>
        /// Does nothing until a menu opening has built priceDetails, and sends a Trade360 request
        /// with status Constants.NEW only when Common.IsTokenExists reports the row's key as
        /// absent; the instrument detail fields from Common are sent as a string.
        /// </summary>
        private void mnuItemViewChart_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.priceDetails != null)
                {
                    if (!(Common.IsTokenExists(priceDetails.BuildPriceDetailsKey())))
                    {
                        GeneralEvents.OnTrade360Request(GeneralEvents.Reference, priceDetails.BuildPriceDetailsKey(), Common.GetInstrumentDetailFields(StockViewCoreData.Reference, priceDetails.BuildPriceDetailsKey()).ToString(), false, Constants.NEW);
                    }
                }
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.OnExceptionLog(this, "Exception:: " + ex.Message + "Stack Trace:" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Hands the menu's PriceDetails to Common.CallBulkOrderDetailsInfo; like the chart and
        /// peers items, this item is disabled when no row was focused at menu opening.
        /// </summary>
        private void mnuItemBulkOrdersContractInfo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Common.CallBulkOrderDetailsInfo(StockViewCoreData.Reference, this.priceDetails);

            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.OnExceptionLog(this, "Exception:: " + ex.Message + "Stack Trace:" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Does not use priceDetails: while Constants.IsTerminalLocked is true it shows the
        /// terminal-lock message box, and otherwise it calls Common.CallNetPositionInfo only when
        /// Utility.GetPortfolioCount gives more than zero for the selected portfolio.
        /// </summary>
        private void mnuItemUpdateNetPosition_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Constants.IsTerminalLocked == true)
                {
                    CustomMessageBox.CustomMessageBox.Show(Constants.TerminalLockTitle, Constants.AppTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    // Returning here keeps the portfolio check and the net position call from
                    // running while the terminal is locked.
                    return;
                }
                if (Utility.GetPortfolioCount(Constants.SelectedPortfolioId) > 0)
                {
                    Common.CallNetPositionInfo(StockViewCoreData.Reference);
                }
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.OnExceptionLog(this, "Exception:: " + ex.Message + "Stack Trace:" + ex.StackTrace);
            }
        }
        #endregion

        #region TradeTiger Tableview Events
        /// <summary>
        /// Clears the context menu's items source on every mouse button press. For a left press on
        /// a column, it opens the News tab of the scrip details only when the hit column's field
        /// name is "limiitopChange1MinCol"; every other column does nothing here.
        /// </summary>
        private void gcStockData_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                contextMenu.ClearItemsSource();
                if (e.ChangedButton == MouseButton.Left)
                {
                    // Note that a row could not be focused in the grid, for example, when the grid is empty.
                    this.tableviewHitInfo = tableview.CalcHitInfo(e.OriginalSource as DependencyObject);
                    // A hit outside any column leaves Column null and the handler stops.
                    if (this.tableviewHitInfo.Column != null)
                    {
                        // Symbol and token come from the focused row, not from the hit row; the
                        // token goes through its string form into Utility.ConvertToInt.
                        string symbol = Convert.ToString(grdControlStockData.GetCellValue(tableview.FocusedRowHandle, symbolCol));
                        int token = Utility.ConvertToInt(Convert.ToString(grdControlStockData.GetCellValue(tableview.FocusedRowHandle, stocktokenCol)));

                        if (tableviewHitInfo.Column.FieldName == "limiitopChange1MinCol")
                        {
                            Common.CallScripDetailsInfo(StockViewCoreData.Reference, token, symbol, eCompanyTab.News);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionLog(this, ex.ToString());
            }
        }

        /// <summary>
        /// When the focused handle is not negative and its token cell holds a value, it sets that
        /// same handle as focused again and scrolls the view so the row is visible. The direct
        /// (int) cast throws if the token cell holds a value of another type, and that exception is
        /// logged.
        /// </summary>
        private void grdGridClick()
        {
            try
            {
                int rowHandle = tableview.FocusedRowHandle;
                // A negative focused handle skips all work.
                if (rowHandle >= 0)
                {
                    var dataRow = grdControlStockData.GetCellValue(rowHandle, stocktokenCol);
                    if (dataRow != null && rowHandle >= 0)
                    {
                        if (grdControlStockData.GetCellValue(rowHandle, stocktokenCol) != null)
                        {
                            int token = (int)grdControlStockData.GetCellValue(rowHandle, stocktokenCol);
                            tableview.FocusedRowHandle = rowHandle;
                            tableview.ScrollIntoView(rowHandle);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionLog(this, ex.ToString());
            }
        }

        /// <summary>
        /// Returns the symbol text of the focused row, or null when the focused handle is negative
        /// or when reading the cell throws, in which case the exception is logged first.
        /// </summary>
        internal string GetSymbolView()
        {
            try
            {
                if (tableview.FocusedRowHandle >= 0)
                {
                    string symbolname = Convert.ToString(grdControlStockData.GetCellValue(tableview.FocusedRowHandle, symbolCol));

                    return symbolname;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionLog(this, ex.ToString());
            }
            return null;
        }

        private void gcStockData_ShowFilterPopup(object sender, DevExpress.Xpf.Grid.FilterPopupEventArgs e)
        {
            bool IsCloseToLimitUpDown = string.Equals((e.Column).FieldName, "changeClosePrecentCol");
        }

        private void gcStockData_FocusedRowChanged(object sender, DevExpress.Xpf.Grid.FocusedRowChangedEventArgs e)
        {
            int rowHandle = tableview.FocusedRowHandle;
        }

        /// <summary>
        /// A left double-click on a column, for a row whose symbol StockViewCoreData knows, opens
        /// the scrip details on a tab chosen by the column. "limiitopChange1MinCol" gives News,
        /// "fundamentalViewCol" gives FundamentalView, technicalViewCol gives TechnicalView and
        /// marketViewCol gives MarketView. The three position quantity columns give Position.
        /// </summary>
        private void gcStockData_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (e.ChangedButton == MouseButton.Left)
                {
                    // Note that a row could not be focused in the grid, for example, when the grid is empty.
                    this.tableviewHitInfo = tableview.CalcHitInfo(e.OriginalSource as DependencyObject);
                    if (this.tableviewHitInfo.Column != null)
                    {
                        // Hits that Common.IsDocNoteLableClicked reports are left alone, so none
                        // of the tabs below opens for them and no unknown-symbol message appears.
                        if (!Common.IsDocNoteLableClicked(tableviewHitInfo))
                        {
                            string symbol = Convert.ToString(grdControlStockData.GetCellValue(tableview.FocusedRowHandle, symbolCol));
                            int token = Utility.ConvertToInt(Convert.ToString(grdControlStockData.GetCellValue(tableview.FocusedRowHandle, stocktokenCol)));

                            if (StockViewCoreData.Reference.IsStockExists(symbol))
                            {
                                // The news, fundamental and position tests compare the column's
                                // FieldName, while the technical and market view tests compare the
                                // column's Name, so renaming a field or a column name affects
                                // different branches.
                                if (tableviewHitInfo.Column.FieldName == "limiitopChange1MinCol")
                                {
                                    Common.CallScripDetailsInfo(StockViewCoreData.Reference, token, symbol, eCompanyTab.News);
                                }
                                else if (tableviewHitInfo.Column.FieldName == "fundamentalViewCol")
                                {
                                    Common.CallScripDetailsInfo(StockViewCoreData.Reference, token, symbol, eCompanyTab.FundamentalView);
                                }
                                else if (tableviewHitInfo.Column.Name == "technicalViewCol")
                                {
                                    Common.CallScripDetailsInfo(StockViewCoreData.Reference, token, symbol, eCompanyTab.TechnicalView);
                                }
                                else if (tableviewHitInfo.Column.Name == "marketViewCol")
                                {
                                    Common.CallScripDetailsInfo(StockViewCoreData.Reference, token, symbol, eCompanyTab.MarketView);
                                }
                                else if (tableviewHitInfo.Column.FieldName == "netpositionqtyCol" || tableviewHitInfo.Column.FieldName == "dayPosqtyCol" || tableviewHitInfo.Column.FieldName == "carryForwardPosQtyCol")
                                {
                                    // Only the position columns are gated by the terminal lock;
                                    // the news and view tabs still open while it is locked.
                                    if (Constants.IsTerminalLocked == true)
                                    {
                                        CustomMessageBox.CustomMessageBox.Show(Constants.TerminalLockTitle, Constants.AppTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                        return;
                                    }

                                    Common.CallScripDetailsInfo(StockViewCoreData.Reference, token, symbol, eCompanyTab.Position);
                                }
                            }
                            else
                            {
                                // The SM19 message appears for any column when the symbol is not
                                // found, including columns that would do nothing for a known
                                // symbol.
                                CustomMessageBox.CustomMessageBox.Show(SendMessage.SM19, Constants.AppTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionLog(this, ex.ToString());
            }

        }

        /// <summary>
        /// Column and band header menus are suppressed by clearing the table view's context menu
        /// and marking the event handled, while a row cell menu installs the Stock360 menu. Any
        /// other menu type leaves whichever context menu the last of these two cases set.
        /// </summary>
        private void gcStockData_ShowGridMenu(object sender, DevExpress.Xpf.Grid.GridMenuEventArgs e)
        {
            try
            {
                //To disable default Group by columnHeader in context menu.
                if (e.MenuType == GridMenuType.Column || e.MenuType == GridMenuType.Band)
                {
                    tableview.ContextMenu = null;
                    e.Handled = true;
                }
                //Context menu for gridRow.
                else if (e.MenuType == GridMenuType.RowCell)
                {
                    tableview.ContextMenu = contextMenu.cmStock360;
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionLog(this, ex.ToString());
            }

        }

        public void SetDataContext()
        {
        }
        #endregion

        #region Context Menu Opening

        /// <summary>
        /// Runs before the row menu appears and replaces priceDetails with a new object, so the
        /// menu handlers act on the row focused at this moment rather than on an earlier one.
        /// </summary>
        private void cmStock360_ContextMenuOpening(object sender, System.Windows.Controls.ContextMenuEventArgs e)
        {
            try
            {
                this.priceDetails = new PriceDetails();
                // The "DocNoteValidity" instrument property is added through Common before any row
                // values are set, and this happens even when no row is focused.
                Common.AddInstrumentDetailsProperty(this.priceDetails, "DocNoteValidity");
                // With a focused row, Common.SetPriceDetailsValues fills the object from the
                // symbol, Globals.GetExchange maps the exchange cell text, and the four
                // row-specific items are enabled. With no focused row, those four items are
                // disabled and the object keeps only what the two lines above gave it. The order
                // items are not enabled or disabled here.
                if (tableview.FocusedRowHandle >= 0)
                {
                    Common.SetPriceDetailsValues(this.priceDetails, Convert.ToString(grdControlStockData.GetFocusedRowCellValue(symbolCol)));
                    this.priceDetails.Exchange = Globals.GetExchange(Convert.ToString(grdControlStockData.GetFocusedRowCellValue(exchangeCol)));

                    contextMenu.mnuItemScripDetailsInfo.IsEnabled = true;
                    contextMenu.mnuItemViewChart.IsEnabled = true;
                    contextMenu.mnuItemAddToMarketWatch.IsEnabled = true;
                    contextMenu.mnuItemBulkOrdersContractInfo.IsEnabled = true;
                }
                else
                {
                    contextMenu.mnuItemScripDetailsInfo.IsEnabled = false;
                    contextMenu.mnuItemViewChart.IsEnabled = false;
                    contextMenu.mnuItemAddToMarketWatch.IsEnabled = false;
                    contextMenu.mnuItemBulkOrdersContractInfo.IsEnabled = false;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionLog(this, ex.ToString());
            }
        }

        #endregion

        #region Subscribe And Unsubscribe Helper Methods

        /// <summary>
        /// Finds the rows from the top row to the last row on screen and builds MarketWatchItems
        /// for those with a positive token. When lstExistingItems is empty, the items go straight
        /// into it; otherwise they go into lstTempItems, which is compared with the existing set
        /// and, if it still holds items, replaces it. Returns the lstExistingItems field itself, or
        /// null when the grid has no visible rows, its view is not a TableView, or an exception is
        /// logged.
        /// </summary>
        public List<MarketWatchItem> ProcessSubscribeUnSubScribe(bool FrmGridViewScroll)
        {
            try
            {
                // An empty grid returns null, which tableview_ScrollStop then stores as the new
                // DashBoardSubscribe.
                if (grdControlStockData.VisibleRowCount == 0)
                {
                    return null;
                }

                //Get the first and The Last Focused Row Index..
                TableView view = grdControlStockData.View as TableView;
                if (view == null)
                {
                    return null;
                }

                //first visible row handle                
                int first = grdControlStockData.GetRowVisibleIndexByHandle(view.TopRowIndex);

                // With a ScrollContentPresenter panel, the scroll viewer's vertical offset plus
                // viewport height is rounded to a visible index and turned into a row handle; with
                // any other panel, the last visible index is used.
                int lastVisible = 0;
                if (tableview.Panel is ScrollContentPresenter)
                    lastVisible = grdControlStockData.GetRowHandleByVisibleIndex(Convert.ToInt32(GetScrollViewer().VerticalOffset + GetScrollViewer().ViewportHeight));
                else
                    lastVisible = grdControlStockData.VisibleRowCount - 1;

                //if first focused handle is none then get ad top handle from the tableview.
                if (!grdControlStockData.IsValidRowHandle(first))
                {
                    first = view.TopRowIndex;
                }
                // How last is chosen decides the loop below. A valid lastVisible becomes last and
                // the loop includes it; an invalid one makes last the visible row count and the
                // loop stops before it. For example, with 40 visible rows and another panel type,
                // lastVisible is 39, so rows from first through 39 are read. If the offset-based
                // handle is not valid, last becomes 40 and the loop again ends at 39.
                int last;
                if (grdControlStockData.IsValidRowHandle(lastVisible))
                {
                    last = lastVisible;
                }
                else
                {
                    last = grdControlStockData.VisibleRowCount;
                }

                //if there's no prev values exists in the List then move the values to existing list.
                if (lstExistingItems == null || lstExistingItems.Count <= 0)
                {
                    if (last == lastVisible)
                    {
                        // for scrolling from top to bottom
                        for (int i = first; i <= last; i++)
                        {
                            var dr = (StockViewDashBoard)grdControlStockData.GetRow(i);
                            if (dr.Token > 0)
                            {
                                lstExistingItems.Add(new MarketWatchItem()
                                {
                                    FieldName = "DocNoteValidity",
                                    Status = Constants.NEW,
                                    Token = dr.Token.ToString(),
                                    Key = dr.Key
                                });
                            }
                        }
                    }
                    else if (last == grdControlStockData.VisibleRowCount)
                    {
                        //for scrolling from bottom to top

                        for (int i = first; i < last; i++)
                        {
                            var dr = (StockViewDashBoard)grdControlStockData.GetRow(i);
                            if (dr.Token > 0)
                            {
                                lstExistingItems.Add(new MarketWatchItem()
                                {
                                    FieldName = "DocNoteValidity",
                                    Status = Constants.NEW,
                                    Token = dr.Token.ToString(),
                                    Key = dr.Key
                                });
                            }
                        }
                    }
                }
                else
                {
                    //Clear all previous entries.
                    lstTempItems.Clear();

                    // The same two loops fill lstTempItems, which was just cleared, so
                    // lstExistingItems stays untouched until the comparison below.
                    if (last == lastVisible)
                    {
                        // for scrolling from top to bottom
                        for (int i = first; i <= last; i++)
                        {
                            var dr = (StockViewDashBoard)grdControlStockData.GetRow(i);
                            if (dr != null)
                            {
                                if (dr.Token > 0)
                                {
                                    lstTempItems.Add(new MarketWatchItem() { FieldName = "DocNoteValidity", Status = Constants.NEW, Token = dr.Token.ToString(), Key = dr.Key });
                                }
                            }
                        }
                    }
                    else if (last == grdControlStockData.VisibleRowCount)
                    {
                        //for scrolling from bottom to top

                        for (int i = first; i < last; i++)
                        {
                            var dr = (StockViewDashBoard)grdControlStockData.GetRow(i);
                            if (dr.Token > 0)
                            {
                                lstTempItems.Add(new MarketWatchItem() { FieldName = "DocNoteValidity", Status = Constants.NEW, Token = dr.Token.ToString(), Key = dr.Key });
                            }
                        }
                    }
                }

                // The comparison runs only when both lists hold items.
                if (lstExistingItems.Count > 0)
                {
                    if (lstTempItems.Count > 0)
                    {
                        try
                        {
                            TradeHunter.ItemCompare comparer = new TradeHunter.ItemCompare();
                            // boolresult ends true only when every existing item has a match in
                            // lstTempItems under TradeHunter.ItemCompare and both lists have the
                            // same length, that is, when the on-screen set looks unchanged. For
                            // example, existing {A,B} against temp {A,B,C} passes the All test but
                            // fails the length test, giving false.
                            bool boolresult = lstExistingItems.All(extrA => lstTempItems.Contains(extrA, comparer));
                            if (boolresult)
                            {
                                if (lstExistingItems.Count == lstTempItems.Count)
                                {
                                    boolresult = true;
                                }
                                else if (lstExistingItems.Count != lstTempItems.Count)
                                {
                                    boolresult = false;
                                }
                            }

                            // Only a call not triggered by a scroll, and with an unchanged set,
                            // consults prevdict; tableview_ScrollStop passes true and skips this
                            // block.
                            if (FrmGridViewScroll == false && boolresult.Equals(true))
                            {
                                // The loops walk the copies tempItems and dict while removing from
                                // lstTempItems and prevdict, since changing a List during its own
                                // foreach enumeration throws InvalidOperationException.
                                List<MarketWatchItem> tempItems = new List<MarketWatchItem>();
                                tempItems.AddRange(lstTempItems);

                                Dictionary<string, List<string>> dict = new Dictionary<string, List<string>>();
                                foreach (var prev in prevdict)
                                {
                                    dict.Add(prev.Key, prev.Value);
                                }

                                foreach (var current in dict)
                                {
                                    foreach (var temp in tempItems)
                                    {
                                        if (current.Key.Equals(temp.Key))
                                        {
                                            List<string> tempList = new List<string>();
                                            tempList.AddRange(current.Value);

                                            // For each matching key, a list with more than one
                                            // entry takes the row out of lstTempItems, so it is
                                            // left out of the set that replaces lstExistingItems.
                                            // A list with one entry or none removes the key from
                                            // prevdict instead, so the row stays. For example, a
                                            // key mapped to ["x","y"] drops its row, while one
                                            // mapped to ["x"] keeps the row and forgets the key.
                                            if (tempList.Count > 1)
                                            {
                                                {
                                                    lstTempItems.Remove(temp);
                                                }
                                            }
                                            else if (tempList.Count <= 1)
                                            {
                                                prevdict.Remove(temp.Key);
                                            }
                                        }
                                    }
                                }
                            }
                            // If filtering left lstTempItems empty, the replacement is skipped and
                            // the previous set is kept.
                            if (lstTempItems != null)
                            {
                                if (lstTempItems.Count > 0)
                                {
                                    // lstExistingItems takes a copy of the list, so the next
                                    // lstTempItems.Clear() leaves it intact.
                                    lstExistingItems = new List<MarketWatchItem>(lstTempItems);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.OnExceptionLog(this, ex.ToString());
                        }
                    }
                }
                // Every path past the early returns ends here, and the caller receives the field
                // object itself, not a copy.
                return lstExistingItems;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionLog(this, ex.ToString());
            }
            return null;
        }

        /// <summary>
        /// Rebuilds lstExistingItems from the rows now on screen with the same top and last row
        /// rules as ProcessSubscribeUnSubScribe, but with no comparison and no use of prevdict.
        /// Returns the field itself, or null on an empty grid, a view that is not a TableView, or a
        /// logged exception.
        /// </summary>
        public List<MarketWatchItem> ProcessSubUnSub(bool FrmGridViewScroll)
        {
            try
            {
                // Clearing comes before the row-count check, so an early null return leaves the
                // list empty, and every call that gets past the checks takes the "no previous
                // values" branch below.
                lstExistingItems.Clear();
                {
                    if (grdControlStockData.VisibleRowCount == 0)
                    {
                        return null;
                    }
                    //Get the first and The Last Focused Row Index..
                    TableView view = grdControlStockData.View as TableView;
                    if (view == null)
                    {
                        return null;
                    }

                    //first visible row handle                
                    int first = grdControlStockData.GetRowVisibleIndexByHandle(view.TopRowIndex);

                    int lastVisible = 0;
                    //last visible row handle
                    if (tableview.Panel is ScrollContentPresenter)
                        lastVisible = grdControlStockData.GetRowHandleByVisibleIndex(Convert.ToInt32(GetScrollViewer().VerticalOffset + GetScrollViewer().ViewportHeight));
                    else
                        lastVisible = grdControlStockData.VisibleRowCount - 1;

                    //if first focused handle is none then get ad top handle from the tableview.
                    if (!grdControlStockData.IsValidRowHandle(first))
                    {
                        first = view.TopRowIndex;
                    }
                    int last;
                    if (grdControlStockData.IsValidRowHandle(lastVisible))
                    {
                        last = lastVisible;
                    }
                    else
                    {
                        last = grdControlStockData.VisibleRowCount;
                    }

                    //if there's no prev values exists in the List then move the values to existing list.
                    if (lstExistingItems == null || lstExistingItems.Count <= 0)
                    {
                        if (last == lastVisible)
                        {
                            // for scrolling from top to bottom
                            for (int i = first; i <= last; i++)
                            {
                                var dr = grdControlStockData.GetRow(i) as StockViewDashBoard;
                                if (dr != null)
                                {
                                    if (dr.Token > 0)
                                    {
                                        lstExistingItems.Add(new MarketWatchItem()
                                        {
                                            FieldName = "DocNoteValidity",
                                            Status = Constants.NEW,
                                            Token = dr.Token.ToString(),
                                            Key = dr.Key
                                        });
                                    }
                                }
                            }
                        }
                        else if (last == grdControlStockData.VisibleRowCount)
                        {
                            //for scrolling from bottom to top

                            for (int i = first; i < last; i++)
                            {
                                var dr = grdControlStockData.GetRow(i) as StockViewDashBoard;
                                if (dr != null)
                                {
                                    if (dr.Token > 0)
                                    {
                                        lstExistingItems.Add(new MarketWatchItem()
                                        {
                                            FieldName = "DocNoteValidity",
                                            Status = Constants.NEW,
                                            Token = dr.Token.ToString(),
                                            Key = dr.Key
                                        });
                                    }
                                }
                            }
                        }
                    }

                }

                // This is the same list object held in the field, so a later Clear here also
                // empties any list a caller kept from an earlier call.
                return lstExistingItems;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionLog(this, ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Order matters here: the old subscription list is copied into DashBoardSubscribeExisting
        /// before DashBoardSubscribe is replaced, so StockViewCoreData holds both the previous and
        /// the new on-screen sets when Common.SubscribeStockInStockview is called.
        /// </summary>
        private void tableview_ScrollStop(object sender, System.Windows.RoutedEventArgs e)
        {
            StockViewCoreData.Reference.DashBoardSubscribeExisting.Clear();
            // DashBoardSubscribe is null after a call that returned null, such as on an empty
            // grid, and then nothing is copied. AddRange copies the items, so the saved set stays
            // as it was even if ProcessSubUnSub later clears the list object that
            // DashBoardSubscribe may share with lstExistingItems.
            if (StockViewCoreData.Reference.DashBoardSubscribe != null)
            {
                StockViewCoreData.Reference.DashBoardSubscribeExisting.AddRange(StockViewCoreData.Reference.DashBoardSubscribe);
            }
            // Passing true marks the call as coming from a scroll, which skips the prevdict
            // filtering.
            StockViewCoreData.Reference.DashBoardSubscribe = ProcessSubscribeUnSubScribe(true);
            Common.SubscribeStockInStockview(StockViewCoreData.Reference, eStockViewFeed.DashBoard, true);
        }

        #endregion

        #region Loaded and Selection Events
        /// <summary>
        /// Loaded can fire more than once for the same control, for instance when it is removed
        /// from and added back to the visual tree. Each time the dashboard feed is current,
        /// InitialProcesses is called with null arguments, as ResubscribeItems also does.
        /// </summary>
        private void grdControlStockData_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                if (StockViewCoreData.Reference.CurrentFeed == eStockViewFeed.DashBoard)
                {
                    InitialProcesses(null, null);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionLog("Clear popup queue ", ex.ToString());
            }
        }
        private void SelectDataView_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                // Marking the selection change handled stops this routed event from reaching
                // handlers on ancestor elements, unless they ask for handled events.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionLog(this, ex.ToString());
            }
        }
        #endregion
        #endregion
    }
}
