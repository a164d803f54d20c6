using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        private void MFMarketWatch_OnRowMouseUp(object sender, MFMarketDepthEventArgs args, MouseButtonEventArgs evt)
        {
            try
            {
                // A left click opens the scheme graph for the scheme selected in the last-focused
                // MF watch. It does nothing if that watch is no longer registered or the scheme
                // code is empty.
                if (evt.ChangedButton == MouseButton.Left)
                {
                    if (args.IsSchemeSelected)
                    {
                        if (TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection.Contains(Constants.LastFocusedMFMarketWatch))
                        {
                            string schemeCode = string.Empty;
                            schemeCode = Convert.ToString(TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection[Constants.LastFocusedMFMarketWatch].SelectedSchemeCode);
                            GraphKey graphKeyMapDetails = new GraphKey();
                            graphKeyMapDetails.GraphType = Constants.GRAPH_TYPE_MF_SCHEME;
                            graphKeyMapDetails.GraphId = schemeCode;
                            graphKeyMapDetails.Title = Constants.MF_SCHEME_TITLE;
                            if (!string.IsNullOrEmpty(graphKeyMapDetails.GraphType))
                            {
                                if (!string.IsNullOrEmpty(graphKeyMapDetails.GraphId))
                                {
                                    Utility.OpenGraphWindow(MainProcess.Reference, graphKeyMapDetails.GraphType, graphKeyMapDetails.GraphId, false, false, false, false, null, null);
                                }
                            }
                        }
                    }
                }
                if (evt.ChangedButton == MouseButton.Right)
                {
                    if (TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection.Contains(Constants.LastFocusedMFMarketWatch))
                    {
                        MFMarketWatchControl mfControl = TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection[Constants.LastFocusedMFMarketWatch];
                        if (mfControl != null)
                        {
                            if (mfControl.gridView1.ShowHorizontalLines)
                            {
                                contextMenu.mnuItemMFShowGridLine.Header = Constants.HIDE_GRID_LINES;
                            }
                            else
                            {
                                contextMenu.mnuItemMFShowGridLine.Header = Constants.SHOW_GRID_LINES;
                            }
                            // Buy, SIP and Flexi SIP are offered only when the grid has visible
                            // rows and a focused data row. A negative handle means no data row is
                            // focused.
                            if (mfControl.gridControl1.VisibleRowCount == 0 || mfControl.gridView1.FocusedRowHandle < 0)
                            {
                                contextMenu.mnuItemBuyScheme.IsEnabled = false;
                                contextMenu.mnuItemSIP.IsEnabled = false;
                                contextMenu.mnuItemFlexiSIP.IsEnabled = false;
                            }
                            else
                            {
                                contextMenu.mnuItemBuyScheme.IsEnabled = true;
                                contextMenu.mnuItemSIP.IsEnabled = true;
                                contextMenu.mnuItemFlexiSIP.IsEnabled = true;
                            }
                        }
                    }
                }
                // This runs after every mouse-up, whichever button was used.
                ribbonMain.SelectedItem = aan;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SaveLog(ex.StackTrace);
            }
        }

        /// <summary>
        /// A double click takes the scheme code from the event args, not from the control's
        /// selection, and honours the request to open a new window.
        /// </summary>
        private void MFMarketWatch_OnRowDoubleClicked(object sender, MFMarketDepthEventArgs args, MouseButtonEventArgs evt)
        {
            try
            {
                if (evt.ChangedButton == MouseButton.Left)
                {
                    if (args.IsSchemeSelected)
                    {
                        if (TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection.Contains(Constants.LastFocusedMFMarketWatch))
                        {
                            GraphKey graphKeyMapDetails = new GraphKey();
                            graphKeyMapDetails.GraphType = Constants.GRAPH_TYPE_MF_SCHEME;
                            graphKeyMapDetails.GraphId = args.SchemeCode;
                            graphKeyMapDetails.Title = Constants.MF_SCHEME_TITLE;
                            if (!string.IsNullOrEmpty(graphKeyMapDetails.GraphType))
                            {
                                if (!string.IsNullOrEmpty(graphKeyMapDetails.GraphId))
                                {
                                    Utility.OpenGraphWindow(MainProcess.Reference, graphKeyMapDetails.GraphType, graphKeyMapDetails.GraphId, args.OpenInNewWindow, false, false, false, null, null);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SaveLog(ex.StackTrace);
            }
        }

        void ProcessBulkOrder(List<OrderInfo> orders)
        {
            try
            {
                // The first order's segment selects the order API for the whole batch, so every
                // order in the list is expected to share that segment. An empty list throws here,
                // and the catch only logs it.
                IOrderAPI currentOrder = configureOrderForExchange(orders[0].OrderSegment.ToString());

                OrderWindowControl(currentOrder.BulkOrder(orders));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SaveLog(ex.StackTrace);
            }
        }

        private void ProcessBulkOrderRequest(BulkOrderRequestCommodity objBulkOrderRequest)
        {
            try
            {
                // Only direct and app users can send bulk orders, and an empty list is ignored.
                if (objBulkOrderRequest.Orders.Count > 0)
                {
                    if (Constants.UserTypeVal == Constants.UserType.USER_TYPE_DIRECT || Constants.UserTypeVal == Constants.UserType.USER_TYPE_APP)//DIRECT OR APP USER
                    {
                        // The batch is processed only when this is called from a thread other than
                        // the dispatcher's. It is marshalled there synchronously with Invoke.
                        // Called on the dispatcher thread, the request is not processed.
                        if (Utility.WPFParent.Dispatcher.Thread != Thread.CurrentThread)//Thread Check
                        {
                            Utility.WPFParent.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate
                            {
                                ProcessBulkOrder(objBulkOrderRequest.Orders);
                            }));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SaveLog(ex.StackTrace);
            }
        }

        /// <summary>
        /// Validation and placement must run on the UI thread. From another thread both calls are
        /// marshalled with a blocking Invoke and the method returns after they finish.
        /// </summary>
        private void ProcessSingleItemOfBulkOrder(TTAPIBulkOrder obj)
        {
            if (Utility.WPFParent.Dispatcher.Thread != Thread.CurrentThread)//Thread Check
            {
                Utility.WPFParent.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate
                {
                    obj.ValidateBulkOrder();
                    obj.NormalCoveredOrder();
                }));
                return;
            }
            obj.ValidateBulkOrder();
            bool? isOrderPlaced = obj.NormalCoveredOrder();
        }

        /// <summary>
        /// Returns true only when every check passes. The first failing rule sets ErrorMessage and
        /// stops, so the order of the checks decides which message the user sees.
        /// </summary>
        public bool OrderValidation(out string ErrorMessage, OrderInfo orderItm, string exchange, string orderType, Object scripmaster)
        {
            try
            {
                ErrorMessage = string.Empty;
                if (orderItm.DisclosedQty == 0)
                {
                    orderItm.DisclosedQty = 0;
                }
                // A zero session id is rejected before anything else, so checks on an order never
                // run without a session.
                if (Constants.SessionID == 0)
                {
                    ErrorMessage = Constants.INVALID_SESSION_ID;
                    return false;
                }
                if (orderItm.Quantity == 0)
                {
                    ErrorMessage = Constants.OrderRequestMessage.BRK_QUANTITY_ZERO;
                    return false;
                }
                if (exchange != null)
                {
                    // Each exchange code is checked against its own trading-status flag. A code
                    // not listed here skips the market-open check.
                    switch (exchange)
                    {
                        case Constants.N:
                        case Constants.NSE:
                            if (Constants.TRADE_STATUS != Constants.TradeStatus.OPEN_MKT)
                            {
                                ErrorMessage = Constants.MARKET_CLOSED;
                                return false;
                            }
                            break;

                        case Constants.BSE:
                        case Constants.NC:
                            if (Constants.TRADS_STATUS_BSE != Constants.TradeStatus.OPEN_MKT)
                            {
                                ErrorMessage = Constants.BSE_MARKET_CLOSED;
                                return false;
                            }
                            break;

                        case Constants.NDXC:
                        case Constants.NDX:
                            if (Constants.TRADS_STATUS_NDX != Constants.TradeStatus.OPEN_MKT)
                            {
                                ErrorMessage = Constants.NDX_MARKET_CLOSED;
                                return false;
                            }
                            break;

                        case Constants.NCOM:
                        case Constants.NCX:
                            if (Constants.TRADS_STATUS_NCX != Constants.TradeStatus.OPEN_MKT)
                            {
                                ErrorMessage = Constants.NCX_MARKET_CLOSED;
                                return false;
                            }
                            break;

                        case Constants.NCOMC:
                        case Constants.NCXC:
                            if (Constants.TRADS_STATUS_NCXC != Constants.TradeStatus.OPEN_MKT)
                            {
                                ErrorMessage = Constants.NCXC_MARKET_CLOSED;
                                return false;
                            }
                            break;
                    }
                }
                CommScripMaster commScripMaster = null;
                DerScripMaster derRefObj = null;
                // A scrip master is required. If its runtime type does not match the exchange, the
                // cast throws, and the catch below returns BRK_ORDERREQUEST_FAILED instead of a
                // specific message.
                if (scripmaster != null)
                {
                    if (exchange.ToUpper() == Constants.N || exchange.ToUpper() == Constants.NC)
                    {
                        CashScripMaster refObj = (CashScripMaster)scripmaster;
                    }
                    else if (exchange.ToUpper() == Constants.NDX)
                    {
                        derRefObj = (DerScripMaster)scripmaster;
                    }
                    else if (exchange.ToUpper() == Constants.NCX || exchange.ToUpper() == Constants.NCXC)
                    {
                        commScripMaster = (CommScripMaster)scripmaster;
                    }
                }
                else
                {
                    ErrorMessage = Constants.OrderRequestMessage.BRK_SCRIPMASTER_NULL;
                    return false;
                }
                if (orderItm.Quantity != 0)
                {
                    if (orderItm.DisclosedQty != 0)
                    {
                        // Integer division sets the floor for the disclosed quantity at one tenth
                        // of the quantity, rounded down. A quantity of 95 gives 95 / 10 = 9, so a
                        // disclosed quantity of 8 is rejected and 9 passes. A disclosed quantity
                        // of zero skips every disclosed-quantity check.
                        if (orderItm.Quantity / 10 > orderItm.DisclosedQty)
                        {
                            ErrorMessage = Constants.OrderRequestMessage.BRK_DISCLOSED_QTY;
                            return false;
                        }
                    }
                }
                if (orderItm.Quantity != 0)
                {
                    if (string.Compare(exchange.ToUpper(), Constants.NDX, true) == 0)
                    {
                        if (orderItm.DisclosedQty != 0)
                        {
                            // For the NDX segment the disclosed quantity must also be a whole
                            // number of market lots and no more than the quantity. With a lot of
                            // 50 and a quantity of 500, a disclosed 75 fails on the lot and 600
                            // fails on the quantity. The lot test runs only when a DerScripMaster
                            // was cast above.
                            if (orderItm.Quantity / 10 > orderItm.DisclosedQty || (derRefObj != null && orderItm.DisclosedQty % derRefObj.MARKET_LOT > 0) || orderItm.DisclosedQty > orderItm.Quantity)
                            {
                                ErrorMessage = Constants.OrderRequestMessage.BRK_DISCLOSED_QTY_ZERO;
                                return false;
                            }
                        }
                    }
                }
                if (orderItm.Quantity != 0)
                {
                    if (orderItm.DisclosedQty != 0)
                    {
                        // This applies to every exchange: the disclosed quantity must lie between
                        // quantity / 10 (rounded down) and the quantity itself.
                        if (orderItm.Quantity / 10 > orderItm.DisclosedQty || orderItm.DisclosedQty > orderItm.Quantity)
                        {
                            ErrorMessage = Constants.OrderRequestMessage.BRK_DISCLOSED_QTY_TEN_PERC;
                            return false;
                        }
                    }
                }
                if (orderItm.Quantity != 0)
                {
                    if (string.Compare(exchange.ToUpper(), Constants.NCXC, true) == 0 || string.Compare(exchange.ToUpper(), Constants.NCX, true) == 0)
                    {
                        if (commScripMaster != null)
                        {
                            // For NCX and NCXC the quantity must be an exact multiple of the
                            // market lot. A lot of 100 accepts 300 and rejects 250. The lot size
                            // is appended to the message so the user sees the required step.
                            if (orderItm.Quantity % commScripMaster.LotSize != 0)//MARKET_LOT
                            {
                                ErrorMessage = Constants.OrderRequestMessage.BRK_QTY_NOT_EQUAL_MARKETLOT + commScripMaster.LotSize.ToString();
                                return false;
                            }
                        }
                    }
                }
                // For order types L and G the trigger may not be below the price. The check runs
                // only when both values are non-zero and the price is positive, so market-style
                // orders with a zero price pass.
                if (orderType.ToUpper() == Constants.L || orderType.ToUpper() == Constants.G)
                {
                    if (Convert.ToDouble(orderItm.TriggerPrice) != 0 && Convert.ToDouble(orderItm.Price) != 0 && Convert.ToDouble(orderItm.Price) > 0)//CHECK
                    {
                        if (Convert.ToDouble(orderItm.TriggerPrice) < Convert.ToDouble(orderItm.Price))
                        {
                            ErrorMessage = Constants.OrderRequestMessage.BRK_TRIGGER_PRICE_LT_PRICE;
                            return false;
                        }
                    }
                }
                // For SL, M and MCX the rule is reversed: the trigger may not exceed the price,
                // under the same non-zero guard.
                if (orderType.ToUpper() == Constants.SL || orderType.ToUpper() == Constants.M || orderType.ToUpper() == Constants.MCX)
                {
                    if (Convert.ToDouble(orderItm.TriggerPrice) != 0 && Convert.ToDouble(orderItm.Price) != 0 && Convert.ToDouble(orderItm.Price) > 0)//CHECK
                    {
                        if (Convert.ToDouble(orderItm.TriggerPrice) > Convert.ToDouble(orderItm.Price))
                        {
                            ErrorMessage = Constants.OrderRequestMessage.BRK_TRIGGER_PRICE_GT_PRICE;
                            return false;
                        }
                    }
                }

                if (exchange.ToUpper() == Constants.NCX || exchange.ToUpper() == Constants.NCXC)
                {
                    if (orderItm.ExpiryDtVal != null)
                    {
                        // The expiry is read as day/month/year and rebuilt as one year-month-day
                        // number, so it can be compared as an integer. A value without two '/'
                        // separators throws here and ends in the generic failure message.
                        string[] dateStatus = orderItm.ExpiryDtVal.Split('/');
                        string dates = dateStatus[2] + dateStatus[1] + dateStatus[0];
                        if (Utility.IsExpiryDateToday(exchange.ToUpper(), Convert.ToInt32(dates)))
                        {
                            ErrorMessage = Constants.OrderRequestMessage.BRK_EXPIRYDATE_NOT_TODAY;
                            return false;
                        }
                    }
                    else
                    {
                        ErrorMessage = Constants.OrderRequestMessage.BRK_EXPIRYDATE_EMPTY;
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.SaveLog(ex.StackTrace);
                ErrorMessage = Constants.OrderRequestMessage.BRK_ORDERREQUEST_FAILED;
                return false;
            }
        }

        public int MessengerTop()
        {
            // ActualHeight is rounded to the nearest whole number, with halves going to the even
            // neighbour: 120.5 gives 120 and 121.5 gives 122. Convert.ToInt16 throws
            // OverflowException above 32767.
            return Convert.ToInt16(this.iq.ActualHeight);
        }
    }
}
