/*
 * Fills and configures a bulk-order screen from previously executed orders. OrderHandle passes an
 * incoming order to getOrderBookDataForApiOrder, which stores it in _currentOrderInformation and,
 * for bulk orders only, copies its exchange, order-type label and symbol into the input controls
 * through BulkOrderDataBound. FillBulkOrderFromDataBase turns the shared _executedOrderList into
 * rows of BulkOrderDataTable, using GetGtdValidityDate for the upper GTD date of some exchanges,
 * then rebinds the grid and reapplies the first checked filter. ResetOrderBook clears that shared
 * state, so a later fill reports false until a new list is assigned. Several methods log
 * exceptions instead of throwing them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using static Pelralix.TradeTiger.Global.GeneralEvents;
using Pelralix.TradeTiger.Order;

namespace Pelralix.TradeTiger.BulkOrder
{
    /// <summary>
    /// Interaction logic for BulkOrderComposer.xaml
    /// </summary>
    public partial class BulkOrderComposer : UserControl
    {
        /// <summary>
        /// Reads the exchange of the focused grid row and, for each exchange group, finds where its
        /// own set of markers sits in the buy-value text; IndexOf gives -1 for a marker that is
        /// absent.
        /// </summary>
        private void CalculateOrderValues()
        {
            try
            {
                BuyOrderValueTextBox.Text.Trim();
                // DevExpress gives data rows handles of zero or more and uses negative handles for
                // group rows or for no focused row, so those cases skip the lookup.
                if (Convert.ToInt32(gvBulkOrder.FocusedRowHandle) >= 0)
                {
                    // If the Exchg cell is empty, ToString throws and the catch below logs the
                    // error.
                    string excode = OrderBookDataGrid.GetCellValue(Convert.ToInt32(gvBulkOrder.FocusedRowHandle), "Exchg").ToString();
                    // The exchange code is upper-cased before matching, so lower-case cell values
                    // still reach their case.
                    switch (excode.ToUpper())
                    {
                        case Exchanges.NSE:
                        case Exchanges.BSE:
                            {
                                int BuyPrice = BuyOrderValueTextBox.Text.IndexOf(Strings.CNCString);
                                int BuyQty = BuyOrderValueTextBox.Text.IndexOf("BuyPrice");
                                int OrderValue = BuyOrderValueTextBox.Text.IndexOf("OrderValue");
                                break;
                            }
                        case Exchanges.CDS:
                        case Exchanges.BCD:
                        case Exchanges.BFO:
                            {
                                int BuyPrice = BuyOrderValueTextBox.Text.IndexOf(Strings.CNCString);
                                int BuyQty = BuyOrderValueTextBox.Text.IndexOf("BuyPrice");
                                break;
                            }
                        case Exchanges.UNO:
                        case Exchanges.MCX:
                            {
                                int BuyPrice = BuyOrderValueTextBox.Text.IndexOf(Strings.CNCString);
                                int BuyDisclosedQty = BuyOrderValueTextBox.Text.IndexOf("BuyDisclosedQty");
                                int SellQty = BuyOrderValueTextBox.Text.IndexOf("SellQty");
                                int BuyQty = BuyOrderValueTextBox.Text.IndexOf("BuyPrice");
                                break;
                            }
                        case Exchanges.NCOM:
                            {
                                int BuyPrice = BuyOrderValueTextBox.Text.IndexOf(Strings.CNCString);
                                int BuyQty = BuyOrderValueTextBox.Text.IndexOf("BuyPrice");
                                break;
                            }
                    }
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.LogError(this, "CalculateOrderValues : " + e.Message + " : " + e.StackTrace);
            }
        }
        /// <summary>
        /// Clears every filter checkbox once the number of visible grid rows equals the number of
        /// table rows flagged in CheckReplay.
        /// </summary>
        private void CheckIfNoItems()
        {
            isAllChecked = false;
            // The interpolation produces the filter text "CheckReplay=1". It runs over every table
            // row, not only the ones the grid currently shows.
            DataRow[] drArray = BulkOrderDataTable.Select($"CheckReplay={1}");
            // With 5 visible rows and 5 flagged rows the checkboxes are cleared. With 5 visible
            // and 3 flagged nothing changes. An empty grid with no flagged rows gives 0 == 0, so
            // the checkboxes are cleared as well.
            if (OrderBookDataGrid.VisibleRowCount == drArray.Count())
            {
                ExchangeCompositeCheckBox.IsChecked = false;
                ExchangeCheckBox.IsChecked = false;
                DayCheckBox.IsChecked = false;
                IOCCheckBox.IsChecked = false;
                ExchangeCompositeNoneCheckBox.IsChecked = false;
                DayNoneCheckBox.IsChecked = false;
                IOCNoneCheckBox.IsChecked = false;
                StockNameCheckBox.IsChecked = false;
                BuyCheckBox.IsChecked = false;
                SellCheckBox.IsChecked = false;
                StockNameNoneCheckBox.IsChecked = false;
                SelectAllCheckBox.IsChecked = false;
            }
        }
        /// <summary>
        /// Works out the latest allowed good-till-date for a symbol. When no rule applies or
        /// parsing fails, it returns the current local time.
        /// </summary>
        private DateTime GetGtdValidityDate(string exchange, string symbol)
        {
            DateTime gtdDate = default(DateTime);
            // Start value and fallback result. Because later comparisons use only its date part, a
            // GTD entry must fall after today to replace it.
            DateTime validityDate = DateTime.Now;
            try
            {
                switch (exchange)
                {
                    case Exchanges.UNO:
                    case Exchanges.IRF:
                    case Exchanges.NFO:
                    case Exchanges.BFO:
                        {
                            // For these exchanges the expiry is the second space-separated token
                            // of the symbol, in ddMMMyyyy form: a two-digit day, a three-letter
                            // month and a four-digit year, parsed with the invariant culture. A
                            // symbol with one token returns the current time. A token in another
                            // format makes ParseExact throw, and the outer catch then returns the
                            // current time.
                            string[] symbolParts = symbol.Split(new char[] { ' ' });
                            if (symbolParts.Length > 1)
                            {
                                return DateTime.ParseExact(symbolParts[1], "ddMMMyyyy", CultureInfo.InvariantCulture);
                            }
                            return validityDate;
                        }
                    case Exchanges.MCX:
                    case Exchanges.ICEX:
                    case Exchanges.NCDEX:
                        {
                            // For commodity exchanges the expiry text is the second part of the
                            // symbol after splitting on Strings.ColonString and dropping empty
                            // parts. With fewer than two parts it stays empty.
                            string[] expiryParts = symbol.Split(new string[] { Strings.ColonString }, StringSplitOptions.RemoveEmptyEntries);
                            string expiryText = string.Empty;
                            if (expiryParts.Length > 1)
                            {
                                expiryText = expiryParts[1];
                            }
                            else
                            {
                                expiryText = string.Empty;
                            }
                            // The list is searched only while the exchange date is on or before
                            // its first entry. If the list is empty, indexing it throws and the
                            // outer catch returns the current time.
                            if (ExchangeTime.Date <= Convert.ToDateTime(GtdDates[0]))
                            {
                                for (int index = 0; index < GtdDates.Count(); index++)
                                {
                                    // Each entry is read as day/month/year split on '/'. Index 2
                                    // gives the year, index 1 the month and index 0 the day.
                                    string[] dateParts = GtdDates[index].Split(new char[] { '/' });
                                    try
                                    {
                                        gtdDate = new DateTime(Convert.ToInt32(dateParts[2]), Convert.ToInt32(dateParts[1]), Convert.ToInt32(dateParts[0]));
                                        DateTime gtdDay = gtdDate.Date;
                                        // An empty or unparsable expiry text throws here. The
                                        // inner catch logs it and the loop moves to the next
                                        // entry, so the result stays the current time.
                                        DateTime expiryDate = DateTime.Parse(expiryText);
                                        // Keeps the latest entry that is on or before expiry and
                                        // after the current best. For example, with expiry on day
                                        // 25 and entries for days 10, 20 and 30 of the same month,
                                        // day 30 is rejected and day 20 wins. The result is then
                                        // midnight of that day.
                                        if (gtdDay <= expiryDate.Date)
                                        {
                                            if (gtdDate.Date > validityDate.Date)
                                            {
                                                validityDate = gtdDate.Date;
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        LogMessage("GetGtdValidityDate : " + ex.ToString());
                                    }
                                }
                                return validityDate;
                            }
                            return validityDate;
                        }
                    default:
                        return validityDate;
                }
            }
            catch (Exception E)
            {
                GeneralEvents.Reference.LogError(this, "GetGtdValidityDate : " + E.Message + " : " + E.StackTrace);
                return validityDate;
            }
        }
        /// <summary>
        /// Copies an order's exchange, symbol and a display label for its trade type into the entry
        /// controls. Trade types not listed here leave OrderTypeComboBox as it was.
        /// </summary>
        internal void BulkOrderDataBound(OrderInfo orderInfo)
        {
            try
            {
                ExchangeComboBox.Text = orderInfo.Exchange;
                switch (orderInfo.OrderTradeType)
                {
                    case OrderTradeType.Orders:
                        // ProductType is held as text, so it is compared with the enum member's
                        // name to pick the MTF variant of the label.
                        if (orderInfo.ProductType == ProductType.MTF.ToString())
                        {
                            OrderTypeComboBox.Text = "MTF Order";
                        }
                        else
                        {
                            OrderTypeComboBox.Text = "Regular Order";
                        }
                        break;
                    case OrderTradeType.Bracket:
                        OrderTypeComboBox.Text = "Bracket Order";
                        break;
                    case OrderTradeType.SquareOff:
                        if (orderInfo.ProductType == ProductType.MTF.ToString())
                        {
                            OrderTypeComboBox.Text = "MTF Square Off";
                        }
                        else
                        {
                            OrderTypeComboBox.Text = "Square Off";
                        }
                        break;
                    case OrderTradeType.Cover:
                        OrderTypeComboBox.Text = "Cover Order";
                        break;
                    case OrderTradeType.AfterMarket:
                        OrderTypeComboBox.Text = "After Market Order";
                        // Only the after-market case also ticks AfterMarketCheckBox. No other case
                        // clears it, so a tick from an earlier order stays.
                        AfterMarketCheckBox.IsChecked = true;
                        break;
                }
                ScripTextBox.Text = orderInfo.Symbol;
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.LogError(this, e.ToString());
            }
        }
        /// <summary>
        /// Sets which order-book combo boxes are shown and enabled for the logged-in user type.
        /// Only TRADER and SUBADMIN users are changed.
        /// </summary>
        public void IsCallFromResearch(bool isSqrOff, bool isAllVisible)
        {
            if (isSqrOff)
            {
                if (GeneralGlobal.LoggedInUserType == UserType.TRADER)
                {
                    OrderBookComboBox.Visibility = Visibility.Visible;
                    SquareOffOrderBookComboBox.Visibility = Visibility.Visible;
                    CustomerOrderBookComboBox.Visibility = Visibility.Collapsed;
                    OrderBookComboBox.IsEnabled = false;
                    SubBrokerOrderBookComboBox.Visibility = Visibility.Collapsed;
                }
                else if (GeneralGlobal.LoggedInUserType == UserType.SUBADMIN)
                {
                    CustomerOrderBookComboBox.Visibility = Visibility.Visible;
                    CustomerOrderBookComboBox.IsEnabled = false;
                    OrderBookComboBox.Visibility = Visibility.Collapsed;
                    SubBrokerOrderBookComboBox.Visibility = Visibility.Visible;
                    SubBrokerOrderBookComboBox.IsEnabled = false;
                    SquareOffOrderBookComboBox.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                if (GeneralGlobal.LoggedInUserType == UserType.TRADER)
                {
                    CustomerOrderBookComboBox.Visibility = Visibility.Collapsed;
                    OrderBookComboBox.Visibility = Visibility.Visible;
                    OrderBookComboBox.IsEnabled = false;
                    SubBrokerOrderBookComboBox.Visibility = Visibility.Collapsed;
                    SquareOffOrderBookComboBox.Visibility = Visibility.Visible;
                }
                else if (GeneralGlobal.LoggedInUserType == UserType.SUBADMIN)
                {
                    CustomerOrderBookComboBox.Visibility = Visibility.Visible;
                    CustomerOrderBookComboBox.IsEnabled = true;
                    OrderBookComboBox.IsEnabled = true;
                    OrderBookComboBox.Visibility = Visibility.Collapsed;
                    SubBrokerOrderBookComboBox.Visibility = Visibility.Visible;
                    SubBrokerOrderBookComboBox.IsEnabled = true;
                    SquareOffOrderBookComboBox.Visibility = Visibility.Collapsed;
                }
            }
            // This block runs after the one above and overrides it for the same user type. For a
            // trader with both flags true, OrderBookComboBox is first disabled and then enabled
            // again. For a sub-admin, OrderBookComboBox keeps whatever enabled state it had
            // before.
            if (isAllVisible)
            {
                if (GeneralGlobal.LoggedInUserType == UserType.TRADER)
                {
                    CustomerOrderBookComboBox.Visibility = Visibility.Collapsed;
                    OrderBookComboBox.Visibility = Visibility.Visible;
                    OrderBookComboBox.IsEnabled = true;
                    SubBrokerOrderBookComboBox.Visibility = Visibility.Collapsed;
                    SquareOffOrderBookComboBox.Visibility = Visibility.Visible;

                }
                else if (GeneralGlobal.LoggedInUserType == UserType.SUBADMIN)
                {
                    CustomerOrderBookComboBox.Visibility = Visibility.Collapsed;
                    CustomerOrderBookComboBox.IsEnabled = true;
                    OrderBookComboBox.Visibility = Visibility.Visible;
                    SubBrokerOrderBookComboBox.Visibility = Visibility.Visible;
                    SubBrokerOrderBookComboBox.IsEnabled = true;
                    SquareOffOrderBookComboBox.Visibility = Visibility.Collapsed;
                }

            }
        }
        /// <summary>
        /// Switches between the customer and the plain order-book combo boxes. When isvalid is
        /// false, isSqrOff is ignored and the result matches the non-square-off case.
        /// </summary>
        public void IsResearchCall(bool isvalid, bool isSqrOff)
        {
            if (isvalid)
            {
                if (isSqrOff)
                {
                    CustomerOrderBookComboBox.Visibility = Visibility.Visible;
                    OrderBookComboBox.Visibility = Visibility.Collapsed;
                }
                else
                {
                    OrderBookComboBox.Visibility = Visibility.Visible;
                    CustomerOrderBookComboBox.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                CustomerOrderBookComboBox.Visibility = Visibility.Collapsed;
                OrderBookComboBox.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Public entry point for an order arriving from elsewhere. It hands the order to
        /// getOrderBookDataForApiOrder.
        /// </summary>
        public void OrderHandle(OrderInfo orderBook)
        {
            getOrderBookDataForApiOrder(orderBook);
        }

        private void getOrderBookDataForApiOrder(OrderInfo orderBook)
        {
            try
            {
                // A null order is ignored, so the previously stored order stays in
                // _currentOrderInformation.
                if (orderBook == null)
                {
                    return;
                }
                // Every non-null order is stored, but only bulk orders are copied into the
                // controls.
                _currentOrderInformation = orderBook;
                if (_currentOrderInformation.OrderType == OrderType.Bulk)
                {
                    BulkOrderDataBound(orderBook);
                }
            }
            catch (Exception E)
            {
                GeneralEvents.Reference.LogError(this, "getOrderBookDataForApiOrder : " + E.Message + " : " + E.StackTrace);
            }
        }


        /// <summary>
        /// Drops the stored order and the executed-order list. After this,
        /// FillBulkOrderFromDataBase returns false until a new list is set.
        /// </summary>
        public void ResetOrderBook()
        {
            try
            {
                _currentOrderInformation = null;
                if (_executedOrderList != null)
                {
                    // Clear empties the list object itself, so any other holder of the same list
                    // reference sees it empty too, before this field is set to null.
                    _executedOrderList.Clear();
                }

                _executedOrderList = null;
            }
            catch (Exception E)
            {
                GeneralEvents.Reference.LogError(this, "ResetOrderBook : " + E.Message + " : " + E.StackTrace);
            }
        }

        /// <summary>
        /// Builds a pipe-separated line of customer id, strategy name, side and segment. For
        /// example, customer C1, strategy S, transaction "Long" and segment X give "C1|S|BUY|X".
        /// </summary>
        public string MessengerOrderInfo(OrderInfo orderInfo)
        {
            StringBuilder _stringBuild;
            string orderInfoString;

            try
            {
                _stringBuild = new StringBuilder();
                _stringBuild.Append(orderInfo.CustomerId).Append("|");
                _stringBuild.Append(StrategyGlobal.StrategyName).Append("|");

                switch (orderInfo.TransactionType)
                {
                    case "Long":
                        _stringBuild.Append("BUY").Append("|");
                        break;
                    case "Short":
                        _stringBuild.Append("SELL").Append("|");
                        break;
                    // Any transaction type other than Long or Short writes an empty side field, so
                    // the line always has four fields.
                    default:
                        _stringBuild.Append("").Append("|");
                        break;
                }


                // No separator follows the segment, so the line does not end with a pipe.
                _stringBuild.Append(orderInfo.Segment);

                orderInfoString = _stringBuild.ToString();
            }
            catch (Exception E)
            {
                GeneralEvents.Reference.LogError(this, "MessengerOrderInfo : " + E.Message + " : " + E.StackTrace);
                // A failure here, such as a null orderInfo, gives an empty string instead of a
                // partial line.
                orderInfoString = String.Empty;
            }
            return orderInfoString;

        }

        /// <summary>
        /// Rebuilds the grid rows from _executedOrderList. Returns true only when the list is
        /// non-empty and every row, the rebinding and the filter reapplication finish without an
        /// exception.
        /// </summary>
        private bool FillBulkOrderFromDataBase()
        {
            string expiry = string.Empty;
            bool isFilled = false;
            try
            {
                if (_executedOrderList != null)
                {
                    if (_executedOrderList.Count != 0)
                    {
                        // Existing rows are cleared and the grid is detached, so it is rebound
                        // once after all the new rows are added.
                        BulkOrderDataTable.Rows.Clear();
                        OrderBookDataGrid.ItemsSource = null;
                        foreach (OrderInfo orderInfo in _executedOrderList)
                        {
                            // Both GTD bounds default to one minute after the exchange time. The
                            // upper bound keeps that value for exchanges with no rule below.
                            DateTime lowerGtdTime = ExchangeTime.AddMinutes(1);
                            DateTime higherGtdTime = ExchangeTime.AddMinutes(1);

                            string validity = string.Empty;
                            string orderedByCode = string.Empty;
                            string orderedByName = string.Empty;
                            switch (orderInfo.Exchange)
                            {
                                case Exchanges.UNO:
                                case Exchanges.IRF:
                                case Exchanges.BFO:
                                    {
                                        validity = Strings.CNCString;
                                        // If the symbol has no space, indexing [1] throws. The
                                        // outer catch then stops the whole fill, leaving rows
                                        // already added with the grid still detached, and the
                                        // method returns false.
                                        higherGtdTime = DateTime.ParseExact(orderInfo.Symbol.Split(new char[] { ' ' })[1], "ddMMMyyyy", CultureInfo.InvariantCulture);
                                        break;
                                    }
                                case Exchanges.MCX:
                                case Exchanges.ICEX:
                                    {
                                        validity = Strings.CNCString;
                                        // Commodity symbols get the latest GTD list date not past
                                        // their expiry, or the current time, from
                                        // GetGtdValidityDate.
                                        higherGtdTime = GetGtdValidityDate(orderInfo.Exchange, orderInfo.Symbol);
                                        break;
                                    }
                                default:
                                    {
                                        validity = string.Empty;
                                        break;
                                    }
                            }
                            long scripToken = GetScripToken(orderInfo.Exchange, orderInfo.Symbol);
                            // expiry holds the scrip token as text and fills the table's last
                            // column.
                            expiry = scripToken.ToString();

                            // Ordered-by details are filled only for orders that carry a dealer
                            // id. User kinds not listed below leave both values empty.
                            if (!string.IsNullOrEmpty(orderInfo.DealerId))
                            {
                                switch (GeneralGlobal.LoggedInUser)
                                {
                                    case User.Dealer:
                                        {
                                            orderedByName = GeneralGlobal.UserName;
                                            // The code joins branch code, dealer code and login id
                                            // with Strings.ColonString.
                                            orderedByCode = string.Concat(GeneralGlobal.BranchCode, Strings.ColonString, GeneralGlobal.DealerCode, Strings.ColonString, GeneralGlobal.LoginId);
                                            break;
                                        }
                                    case User.Admin:
                                        {
                                            // The admin user's details are used only when the
                                            // dealer id belongs to an admin user. Otherwise both
                                            // values stay empty.
                                            if (GeneralGlobal.IsAdminUser(orderInfo.DealerId))
                                            {
                                                AdminUserInfo adminUser = GeneralGlobal.GetAdminUserInfo(orderInfo.DealerId.Trim());
                                                orderedByName = adminUser.UserName;
                                                orderedByCode = adminUser.UserCode;
                                            }
                                            break;
                                        }
                                    case User.SubBroker:
                                        {
                                            orderedByName = GeneralGlobal.SubBrokerName;
                                            orderedByCode = GeneralGlobal.SubBrokerCode;
                                            break;
                                        }
                                }
                            }
                            // The values are positional and must follow BulkOrderDataTable's
                            // column order: two leading true flags, then 23 order and display
                            // values, 25 in all. Adding or moving a column means changing this
                            // list in the same place.
                            BulkOrderDataTable.Rows.Add(true, true, orderInfo.Exchange, orderInfo.Token, orderInfo.Symbol, orderInfo.InstrumentName, Strings.HWBOBlankString, orderInfo.Price, Strings.HWBOBlankString, orderInfo.OrderedQuantity.ToUpper(), Strings.HWBOTagString1, string.Empty, orderInfo.DisclosedQuantity, orderInfo.DealerId, orderedByCode, orderedByName, Strings.HWBOBlankString, GeneralGlobal.DefaultAccountType, Strings.HWBOBlankString, Strings.HWBOBlankString, validity, string.Empty, lowerGtdTime, higherGtdTime, expiry);
                        }
                        OrderBookDataGrid.ItemsSource = BulkOrderDataTable;

                        // The select-all box is ticked only when the rebound grid shows at least
                        // one row.
                        if (OrderBookDataGrid.VisibleRowCount > 0)
                        {
                            SelectAllCheckBox.IsChecked = true;
                        }
                        // Only the first checked filter in this order is reapplied.
                        // IOCNoneCheckBox and the stock and side checkboxes are not reapplied
                        // here. A null IsChecked makes .Value throw, and the catch below handles
                        // it.
                        if (ExchangeCompositeCheckBox.IsChecked.Value)
                        {
                            ApplyFilterSelection(ExchangeCompositeCheckBox);
                        }
                        else if (ExchangeCheckBox.IsChecked.Value)
                        {
                            ApplyFilterSelection(ExchangeCheckBox);
                        }
                        else if (DayCheckBox.IsChecked.Value)
                        {
                            ApplyFilterSelection(DayCheckBox);
                        }
                        else if (IOCCheckBox.IsChecked.Value)
                        {
                            ApplyFilterSelection(IOCCheckBox);
                        }
                        else if (ExchangeCompositeNoneCheckBox.IsChecked.Value)
                        {
                            ApplyFilterSelection(ExchangeCompositeNoneCheckBox);
                        }
                        else if (DayNoneCheckBox.IsChecked.Value)
                        {
                            ApplyFilterSelection(DayNoneCheckBox);
                        }
                        RefreshControls();
                        isFilled = true;
                    }
                }
            }
            catch (Exception E)
            {
                // Failures are written with LogMessage, and isFilled stays false.
                LogMessage(E.ToString());
            }
            return isFilled;
        }
    }

}
