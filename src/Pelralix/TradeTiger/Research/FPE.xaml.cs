/*
 * Shows one closed research call in a taskbar-style popup and turns a click on it into order
 * requests for the rest of the application. ShowClosedCall fills the text fields and the
 * previous/next state from a ClosePopUpItem and keeps that item in currentPopupItem.
 * PlaceSquareOffOrder later reads the same field, converts its square-off rows into OrderInfo
 * objects through CreateOrderInfo, and hands them out through OnOrder or OnBulkOrder. The
 * close-call status string, mapped by GetCloseCallStatus, decides both the text and colour shown
 * and the price picked for each order. UI work is marshalled onto the dispatcher thread, and
 * errors in the display and order paths are caught and written to the log rather than thrown.
 */
using A;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Research
{
    internal partial class ClosedCallPopup : WPFTaskBar_Library.WPFTaskBarNotifier
    {
        /// <summary>
        /// Set on each ShowClosedCall and read by PlaceSquareOffOrder, so a click before any item
        /// has been shown finds null and only logs.
        /// </summary>
        private ClosePopUpItem currentPopupItem;
        /// <summary>
        /// Handler for a single order: the order plus the market-watch action, which is Buy, Sell
        /// or SquareOff as raised here.
        /// </summary>
        public delegate void OrderHandler(OrderInfo orderInfo, Pelralix.TradeTiger.Global.Constants.MarketWatchAction mktAction);
        /// <summary>
        /// Handler for a batch: a template order, the orders themselves and a square-off flag;
        /// every raise in this class passes true for the flag.
        /// </summary>
        public delegate void BulkOrderHandler(OrderInfo orderInfo, List<OrderInfo> OrderInfoList, bool isSqrOff);

        /// <summary>
        /// Raised for single orders unless the user type is SIL or CIL; with no subscriber the
        /// order is dropped.
        /// </summary>
        public event OrderHandler OnOrder;
        /// <summary>
        /// Raised for multi-row square-offs and, for CIL users, for single orders wrapped in a
        /// one-item list.
        /// </summary>
        public event BulkOrderHandler OnBulkOrder;

        public ClosedCallPopup()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Logs the exception message and stack trace, then the inner exception's, as two separate
        /// entries; it leaves e.Handled untouched, so the dispatcher's default handling still
        /// follows.
        /// </summary>
        private void Dispatcher_UnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            if (e.Exception != null)
            {
                GeneralEvents.Reference.WriteLog(this, YRE.A(23801) + e.Exception.Message + YRE.A(2530) + e.Exception.StackTrace);
            }

            if (e.Exception.InnerException != null)
            {
                GeneralEvents.Reference.WriteLog(this, YRE.A(23886) + e.Exception.InnerException.Message + YRE.A(2530) + e.Exception.InnerException.StackTrace);
            }
        }

        /// <summary>
        /// Fills the popup for one item; count is the number of items being paged through and
        /// popUpIndex the zero-based position of this one, used only to enable the previous and
        /// next links.
        /// </summary>
        internal void ShowClosedCall(ClosePopUpItem currentItem, int count, int popUpIndex)
        {
            try
            {
                // Off the UI thread the call is queued with BeginInvoke and returns at once, so
                // the caller cannot rely on the fields being filled when this returns.
                if (!Dispatcher.CheckAccess())
                {
                    Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(() => this.ShowClosedCall(currentItem, count, popUpIndex)));
                }
                else
                {
                    try
                    {
                        StringBuilder stringBuilder = new StringBuilder();
                        // Stored before any formatting, so a later click acts on this item even if
                        // the steps below fail part way.
                        this.currentPopupItem = currentItem;
                        this.scripNameText.Text = currentItem.ScripName.ToUpper();
                        // The product type's name is appended to most of the status lines below.
                        string closeCallStatus = currentItem.ProductType.ToString();
                        stringBuilder.Append(YRE.A(23983));
                        // The date is turned into a string and parsed back with Convert.ToDateTime
                        // under the current culture; a value that will not parse throws, the inner
                        // catch logs it, and labels already set keep their new values while the
                        // rest keep the previous item's.
                        stringBuilder.Append(Convert.ToDateTime(Convert.ToString(currentItem.CreatedDateTime)).ToString(YRE.A(24014)) + YRE.A(19290) + Convert.ToString(currentItem.BuySellRange));
                        stringBuilder.Append(YRE.A(19287) + Convert.ToString(currentItem.Recommendation));
                        // An empty message adds nothing, so no separator is left without text
                        // after it.
                        if (Convert.ToString(currentItem.Message).Length > 0)
                        {
                            stringBuilder.Append(YRE.A(24037) + Convert.ToString(currentItem.Message));
                        }

                        stringBuilder.Append(YRE.A(19287));
                        // Same round trip through a string as the created date, here for the
                        // update time.
                        this.closeDateText.Text = Convert.ToDateTime(Convert.ToString(currentItem.UpdatedDateTime)).ToString(YRE.A(24014));
                        // A missing or unknown result string comes back as EX, so it displays the
                        // same as an explicit EX.
                        switch (this.GetCloseCallStatus(currentItem.Result))
                        {

                            // Only this branch appends the status text without the product type.
                            case ResearchUtility.CloseCallStatus.T1:
                                this.statusText.Text = YRE.A(5026);
                                stringBuilder.Append(YRE.A(5026));
                                this.headerText.Foreground = System.Windows.Media.Brushes.Gainsboro;
                                break;

                            case ResearchUtility.CloseCallStatus.TA:
                                this.statusText.Text = YRE.A(5061);
                                stringBuilder.Append(YRE.A(24042) + closeCallStatus);
                                this.headerText.Foreground = System.Windows.Media.Brushes.Gainsboro;
                                break;

                            case ResearchUtility.CloseCallStatus.SL1:
                                this.statusText.Text = YRE.A(19868);
                                stringBuilder.Append(YRE.A(24079) + closeCallStatus);
                                this.headerText.Foreground = System.Windows.Media.Brushes.Gainsboro;
                                break;

                            case ResearchUtility.CloseCallStatus.SL:
                                this.statusText.Text = YRE.A(5092);
                                stringBuilder.Append(YRE.A(24126) + closeCallStatus);
                                // Yellow marks SL, EX, ES, BL and the fallback; the other statuses
                                // keep Gainsboro.
                                this.headerText.Foreground = System.Windows.Media.Brushes.Yellow;
                                break;

                            case ResearchUtility.CloseCallStatus.EX:
                                this.statusText.Text = YRE.A(5129);
                                stringBuilder.Append(YRE.A(24169) + closeCallStatus);
                                this.headerText.Foreground = System.Windows.Media.Brushes.Yellow;
                                break;

                            case ResearchUtility.CloseCallStatus.ES:
                                this.statusText.Text = YRE.A(24184);
                                stringBuilder.Append(YRE.A(24211) + closeCallStatus);
                                this.headerText.Foreground = System.Windows.Media.Brushes.Yellow;
                                break;

                            case ResearchUtility.CloseCallStatus.BP:
                                this.statusText.Text = YRE.A(5138);
                                stringBuilder.Append(YRE.A(24244) + closeCallStatus);
                                this.headerText.Foreground = System.Windows.Media.Brushes.Gainsboro;
                                break;

                            case ResearchUtility.CloseCallStatus.BL:
                                this.statusText.Text = YRE.A(5161);
                                stringBuilder.Append(YRE.A(24273) + closeCallStatus);
                                this.headerText.Foreground = System.Windows.Media.Brushes.Yellow;
                                break;

                            // Same text and colour as EX; reached only for a parsed value that
                            // matches none of the cases above.
                            default:
                                this.statusText.Text = YRE.A(5129);
                                stringBuilder.Append(YRE.A(24169) + closeCallStatus);
                                this.headerText.Foreground = System.Windows.Media.Brushes.Yellow;
                                break;
                        }

                        this.detailsText.Text = stringBuilder.ToString();
                        // Example: with count 3, index 0 disables previous and enables next, and
                        // index 2 enables previous and disables next; with count 1 both are
                        // disabled.
                        if (popUpIndex <= 0)
                        {
                            this.previousText.IsEnabled = false;
                            this.previousText.FontWeight = FontWeights.Normal;
                        }
                        else
                        {
                            this.previousText.IsEnabled = true;
                            this.previousText.FontWeight = FontWeights.Bold;
                        }

                        // For count 0 the bound is -1, so next is disabled for any index of -1 or
                        // more.
                        if (popUpIndex >= count - 1)
                        {
                            this.nextText.IsEnabled = false;
                            this.nextText.FontWeight = FontWeights.Normal;
                        }
                        else
                        {
                            this.nextText.IsEnabled = true;
                            this.nextText.FontWeight = FontWeights.Bold;
                        }

                        this.F();
                    }
                    catch (Exception excep)
                    {
                        // Covers errors while filling the fields; the outer handler below logs
                        // with a different prefix for errors in the thread check or the queuing.
                        GeneralEvents.Reference.WriteLog(this, YRE.A(24298) + excep.Message + YRE.A(2537) + excep.StackTrace);
                    }
                }
            }
            catch (Exception excep)
            {
                GeneralEvents.Reference.WriteLog(this, YRE.A(24397) + excep.Message + YRE.A(2530) + excep.StackTrace);
            }
        }

        /// <summary>
        /// Maps a status string to the enum with Enum.Parse, which is case-sensitive and also
        /// accepts a numeric string even when no member has that number; null, empty or unmatched
        /// text yields EX, and the outer catch logs only errors the inner one does not cover.
        /// </summary>
        private ResearchUtility.CloseCallStatus GetCloseCallStatus(string position)
        {
            try
            {
                if (!string.IsNullOrEmpty(position))
                {
                    try
                    {
                        return (ResearchUtility.CloseCallStatus)Enum.Parse(typeof(ResearchUtility.CloseCallStatus), position);
                    }
                    catch (Exception)
                    {
                        // A string that names no member ends here, without a log entry.
                        return ResearchUtility.CloseCallStatus.EX;
                    }
                }
                else
                {
                    return ResearchUtility.CloseCallStatus.EX;
                }
            }
            catch (Exception excep)
            {
                GeneralEvents.Reference.WriteLog(this, YRE.A(24549) + excep.Message + YRE.A(2530) + excep.StackTrace);
                return ResearchUtility.CloseCallStatus.EX;
            }
        }

        /// <summary>
        /// Classifies free text by lowercasing it and testing for two marker substrings in turn;
        /// the first test wins, so text containing both yields BUY, anything else yields NA, and
        /// any exception is logged and also gives NA.
        /// </summary>
        private static Pelralix.TradeTiger.Global.Constants.OrderTradeType GetOrderTradeType(string orderType)
        {
            try
            {
                if (Convert.ToString(orderType).ToLower().Contains(YRE.A(16370)))
                {
                    return Pelralix.TradeTiger.Global.Constants.OrderTradeType.BUY;
                }
                else if (Convert.ToString(orderType).ToLower().Contains(YRE.A(16377)))
                {
                    return Pelralix.TradeTiger.Global.Constants.OrderTradeType.SELL;
                }
                else
                {
                    return Pelralix.TradeTiger.Global.Constants.OrderTradeType.NA;
                }
            }
            catch (Exception excep)
            {
                // Static, so it logs with no sender.
                GeneralEvents.Reference.WriteLog(null, YRE.A(24717) + excep.Message + YRE.A(2530) + excep.StackTrace);
                return Pelralix.TradeTiger.Global.Constants.OrderTradeType.NA;
            }
        }

        /// <summary>
        /// Both branches end in G: off the UI thread Invoke blocks until HidePopup, which only
        /// calls G, has run, and on the UI thread G runs directly.
        /// </summary>
        private void Border_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (!Dispatcher.CheckAccess())
                {
                    object result = Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(HidePopup));
                }
                else
                {
                    G();
                }
            }
            catch (Exception excep)
            {
                GeneralEvents.Reference.WriteLog(this, YRE.A(24887) + excep.Message + YRE.A(2530) + excep.StackTrace);
            }
        }

        /// <summary>
        /// Any mouse button on the grid places the order; the only prompt on this path is the lock
        /// warning.
        /// </summary>
        private void Grid_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.PlaceSquareOffOrder();
        }

        /// <summary>
        /// Turns the shown item's square-off rows into orders: one row goes out as a single order,
        /// several as one bulk request.
        /// </summary>
        private void PlaceSquareOffOrder()
        {
            try
            {
                // A locked terminal shows a warning and sends nothing.
                if (Constants.IsTerminalLocked)
                {
                    Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult rslt = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(YRE.A(25055), Constants.MessageBoxCaption, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return;
                }
                else
                {
                    // SIL users get no order at all; RaiseOrder and RaiseBulkOrder check this
                    // again on their own.
                    if (UserInfo.UserType != Constants.UserType.SIL)
                    {
                        ClosePopUpItem detailInfo = currentPopupItem;
                        // The three checks below log the same message for a missing item, a
                        // missing list or an empty list.
                        if (detailInfo == null)
                        {
                            GeneralEvents.Reference.WriteLog(this, YRE.A(25108));
                            return;
                        }

                        if (detailInfo.ResSqOffDataList == null)
                        {
                            GeneralEvents.Reference.WriteLog(this, YRE.A(25108));
                            return;
                        }

                        if (detailInfo.ResSqOffDataList.Count == 0)
                        {
                            GeneralEvents.Reference.WriteLog(this, YRE.A(25108));
                            return;
                        }

                        // Exactly one row is sent as a single order; two or more go to the bulk
                        // branch.
                        if (detailInfo.ResSqOffDataList.Count == 1)
                        {
                            ResSqOffData ros = null;
                            // Takes the first element through enumeration, which with one row is
                            // that row.
                            foreach (ResSqOffData o in detailInfo.ResSqOffDataList)
                            {
                                ros = o;
                                break;
                            }

                            // A null entry in the list ends the click without a log entry.
                            if (ros == null)
                            {
                                return;
                            }

                            OrderInfo singleOrderInfo = CreateOrderInfo(ros);
                            // CreateOrderInfo returns null only after logging its own error, so
                            // nothing more is logged here.
                            if (singleOrderInfo == null)
                            {
                                return;
                            }

                            // CreateOrderInfo sets this from GetOrderTradeType, which yields only
                            // BUY, SELL or NA, so on this path NA is the case that ends without an
                            // order.
                            switch (singleOrderInfo.OrderTradeType)
                            {
                                case Constants.OrderTradeType.LONG:
                                case Constants.OrderTradeType.LONGEXIT:
                                case Constants.OrderTradeType.SHORT:
                                case Constants.OrderTradeType.SHORTEXIT:
                                case Constants.OrderTradeType.BOTH:
                                case Constants.OrderTradeType.NA:
                                    break;
                                case Constants.OrderTradeType.BUY:
                                    this.RaiseOrder(singleOrderInfo, Pelralix.TradeTiger.Global.Constants.MarketWatchAction.Buy);
                                    break;
                                case Constants.OrderTradeType.SELL:
                                    this.RaiseOrder(singleOrderInfo, Pelralix.TradeTiger.Global.Constants.MarketWatchAction.Sell);
                                    break;
                                case Constants.OrderTradeType.SQUAREOFF:
                                    // SQUAREOFF passes the SquareOff action; RaiseOrder decides
                                    // per user type whether the action reaches a subscriber.
                                    this.RaiseOrder(singleOrderInfo, Pelralix.TradeTiger.Global.Constants.MarketWatchAction.SquareOff);
                                    break;
                            }
                        }
                        else
                        {
                            // The template is built from the first row's scrip code alone.
                            OrderInfo modifyorder = CreateBlankOrderInfo(detailInfo.ResSqOffDataList[0].ScripCode);
                            ObservableCollection<OrderInfo> ordInfo = this.CreateOrderInfoList(detailInfo.ResSqOffDataList);
                            // CreateBlankOrderInfo never returns null, so this condition rests on
                            // the list, and nothing is raised when every item failed to convert.
                            if (modifyorder != null && ordInfo.Count != 0)
                            {
                                this.RaiseBulkOrder(modifyorder, ordInfo.ToList(), true);
                            }
                        }
                    }
                }
            }
            catch (Exception excep)
            {
                // Also catches exceptions thrown by subscribers of OnOrder or OnBulkOrder, since
                // they are invoked synchronously inside this try.
                GeneralEvents.Reference.WriteLog(this, YRE.A(25167) + excep.Message + YRE.A(2530) + excep.StackTrace);
            }
        }

        /// <summary>
        /// Builds a new order from one square-off row: identity and trade side from the row,
        /// quantity 1, and a price and price type chosen by the row's close-call type; any
        /// exception is logged and gives null.
        /// </summary>
        private OrderInfo CreateOrderInfo(ResSqOffData itemToProcess)
        {
            string displayName;
            OrderInfo newOIArgs;

            // Each price is parsed with double.TryParse under the current culture; text that will
            // not parse becomes 0, and 0 later means no price, which gives a Market order.
            double triStrPrice, hitECMlPrice, hitShortPrice, hitLongPrice, aTLPrice;
            try
            {
                displayName = itemToProcess.ScripName.Trim();
                newOIArgs = new OrderInfo();
                newOIArgs.Symbol = displayName;
                newOIArgs.ScripCode = itemToProcess.ScripCode;
                newOIArgs.ScripName = itemToProcess.ScripName;
                newOIArgs.Exchange = itemToProcess.Exchange;
                newOIArgs.OrderType = Constants.OrderType.New;
                // Only BUY, SELL or NA can come from the row's trade-type text.
                newOIArgs.OrderTradeType = GetOrderTradeType(itemToProcess.OrderTradeType);
                newOIArgs.ChartCallingDate = Utils.GetSanitizedDateFromStringOrNow(Convert.ToString(itemToProcess.CreatedDate));
                newOIArgs.ChartCallingMsg = itemToProcess.Message;
                if (!double.TryParse(Convert.ToString(itemToProcess.Target1), out triStrPrice))
                {
                    triStrPrice = 0;
                }

                if (!double.TryParse(Convert.ToString(itemToProcess.ExitPrice), out hitECMlPrice))
                {
                    hitECMlPrice = 0;
                }

                if (!double.TryParse(Convert.ToString(itemToProcess.StopLoss1), out hitShortPrice))
                {
                    hitShortPrice = 0;
                }

                if (!double.TryParse(Convert.ToString(itemToProcess.BuySellRate1), out hitLongPrice))
                {
                    hitLongPrice = 0;
                }

                // aTLPrice, like hitECMlPrice, is read from ExitPrice, so both hold the same
                // number.
                if (!double.TryParse(Convert.ToString(itemToProcess.ExitPrice), out aTLPrice))
                {
                    aTLPrice = 0;
                }

                // Price by type: T1 uses Target1; TA uses ExitPrice then Target1; SL1 uses
                // StopLoss1; SL uses ExitPrice then StopLoss1; EX, BP and BL use ExitPrice; ES and
                // any other value go to Market. The first nonzero candidate sets a Limit price,
                // and if none is nonzero the order is Market with Price left unset.
                switch (this.GetCloseCallStatus(itemToProcess.CloseCallType))
                {
                    case ResearchUtility.CloseCallStatus.T1:
                        if (triStrPrice != 0)
                        {
                            newOIArgs.Price = FormatPrice(triStrPrice.ToString());
                            newOIArgs.OrderPriceType = Pelralix.TradeTiger.Global.Constants.OrderPriceType.Limit;
                        }
                        else
                        {
                            newOIArgs.OrderPriceType = Pelralix.TradeTiger.Global.Constants.OrderPriceType.Market;
                        }

                        break;

                    case ResearchUtility.CloseCallStatus.TA:
                        if (aTLPrice != 0)
                        {
                            newOIArgs.Price = FormatPrice(aTLPrice.ToString());
                            newOIArgs.OrderPriceType = Pelralix.TradeTiger.Global.Constants.OrderPriceType.Limit;
                        }
                        else if (hitECMlPrice != 0)
                        {
                            newOIArgs.Price = FormatPrice(hitECMlPrice.ToString());
                            newOIArgs.OrderPriceType = Pelralix.TradeTiger.Global.Constants.OrderPriceType.Limit;
                        }
                        else if (triStrPrice != 0)
                        {
                            newOIArgs.Price = FormatPrice(triStrPrice.ToString());
                            newOIArgs.OrderPriceType = Pelralix.TradeTiger.Global.Constants.OrderPriceType.Limit;
                        }
                        else
                        {
                            newOIArgs.OrderPriceType = Pelralix.TradeTiger.Global.Constants.OrderPriceType.Market;
                        }

                        break;

                    case ResearchUtility.CloseCallStatus.SL1:
                        if (hitShortPrice != 0)
                        {
                            newOIArgs.Price = FormatPrice(hitShortPrice.ToString());
                            newOIArgs.OrderPriceType = Pelralix.TradeTiger.Global.Constants.OrderPriceType.Limit;
                        }
                        else
                        {
                            newOIArgs.OrderPriceType = Pelralix.TradeTiger.Global.Constants.OrderPriceType.Market;
                        }

                        break;

                    // Example: ExitPrice "0" and StopLoss1 "245.5" give aTLPrice 0 and
                    // hitShortPrice 245.5, so Price becomes FormatPrice("245.5") and the type
                    // Limit; if both were 0 the order would be Market.
                    case ResearchUtility.CloseCallStatus.SL:
                        if (aTLPrice != 0)
                        {
                            newOIArgs.Price = FormatPrice(aTLPrice.ToString());
                            newOIArgs.OrderPriceType = Pelralix.TradeTiger.Global.Constants.OrderPriceType.Limit;
                        }
                        else if (hitShortPrice != 0)
                        {
                            newOIArgs.Price = FormatPrice(hitShortPrice.ToString());
                            newOIArgs.OrderPriceType = Pelralix.TradeTiger.Global.Constants.OrderPriceType.Limit;
                        }
                        else
                        {
                            newOIArgs.OrderPriceType = Pelralix.TradeTiger.Global.Constants.OrderPriceType.Market;
                        }

                        break;

                    case ResearchUtility.CloseCallStatus.EX:
                        if (aTLPrice != 0)
                        {
                            newOIArgs.Price = FormatPrice(aTLPrice.ToString());
                            newOIArgs.OrderPriceType = Pelralix.TradeTiger.Global.Constants.OrderPriceType.Limit;
                        }
                        else
                        {
                            newOIArgs.OrderPriceType = Pelralix.TradeTiger.Global.Constants.OrderPriceType.Market;
                        }

                        break;

                    case ResearchUtility.CloseCallStatus.BP:
                        if (aTLPrice != 0)
                        {
                            newOIArgs.Price = FormatPrice(aTLPrice.ToString());
                            newOIArgs.OrderPriceType = Pelralix.TradeTiger.Global.Constants.OrderPriceType.Limit;
                        }
                        else
                        {
                            newOIArgs.OrderPriceType = Pelralix.TradeTiger.Global.Constants.OrderPriceType.Market;
                        }

                        break;

                    case ResearchUtility.CloseCallStatus.BL:
                        if (aTLPrice != 0)
                        {
                            newOIArgs.Price = FormatPrice(aTLPrice.ToString());
                            newOIArgs.OrderPriceType = Pelralix.TradeTiger.Global.Constants.OrderPriceType.Limit;
                        }
                        else
                        {
                            newOIArgs.OrderPriceType = Pelralix.TradeTiger.Global.Constants.OrderPriceType.Market;
                        }

                        break;

                    default:
                        newOIArgs.OrderPriceType = Pelralix.TradeTiger.Global.Constants.OrderPriceType.Market;
                        break;
                }

                // Quantity is fixed at one; the identity fields below are written again with the
                // same values as at the start.
                newOIArgs.Quantity = 1;
                newOIArgs.Userid = Constants.LoginID;
                newOIArgs.ScripCode = itemToProcess.ScripCode;
                newOIArgs.ScripName = itemToProcess.ScripName;
                newOIArgs.Symbol = displayName;
                // The side is stored a second time as its enum name.
                newOIArgs.StockType = GetOrderTradeType(itemToProcess.OrderTradeType).ToString();
                newOIArgs.MarketWatchName = YRE.A(14256);
                return newOIArgs;
            }
            catch (Exception excep)
            {
                GeneralEvents.Reference.WriteLog(this, YRE.A(25323) + excep.Message + YRE.A(2530) + excep.StackTrace);
            }

            // Reached only after the catch above has logged.
            return null;
        }

        /// <summary>
        /// Converts each row in order and drops any that fail, so the result can be shorter than
        /// the input or empty; an empty input gives an empty list.
        /// </summary>
        private ObservableCollection<OrderInfo> CreateOrderInfoList(ObservableCollection<ResSqOffData> popupItems)
        {
            ObservableCollection<OrderInfo> ordInfo = new ObservableCollection<OrderInfo>();
            foreach (ResSqOffData item in popupItems)
            {
                OrderInfo newOrderObj = this.CreateOrderInfo(item);
                if (newOrderObj != null)
                {
                    ordInfo.Add(newOrderObj);
                }
            }

            return ordInfo;
        }

        /// <summary>
        /// Parses the text again, converts it through its string form to decimal, and formats it
        /// with a fixed format string; text that does not parse comes back unchanged.
        /// </summary>
        private static string FormatPrice(string enteredValue)
        {
            double enteredVal;
            if (double.TryParse(enteredValue, out enteredVal))
            {
                return string.Format(YRE.A(1525), Convert.ToDecimal(enteredVal.ToString()));
            }

            return enteredValue;
        }

        /// <summary>
        /// Template for the bulk request: only quantity 1, the login ID, the given scrip code and
        /// the market-watch name are set, with the name and stock-type fields empty.
        /// </summary>
        private static OrderInfo CreateBlankOrderInfo(string WLToken)
        {
            OrderInfo newOIArgs = new OrderInfo();
            newOIArgs.Quantity = 1;
            newOIArgs.Userid = Constants.LoginID;
            newOIArgs.ScripCode = WLToken;
            newOIArgs.ScripName = string.Empty;
            newOIArgs.Symbol = string.Empty;
            newOIArgs.StockType = string.Empty;
            newOIArgs.MarketWatchName = YRE.A(14256);
            return newOIArgs;
        }

        /// <summary>
        /// Routes one order by user type: SIL sends nothing; CIL wraps it in a one-item list and
        /// raises OnBulkOrder with the square-off flag true, dropping mktAction; all others raise
        /// OnOrder with the action.
        /// </summary>
        private void RaiseOrder(OrderInfo order, Pelralix.TradeTiger.Global.Constants.MarketWatchAction mktAction)
        {
            if (UserInfo.UserType == Constants.UserType.SIL)
            {
                return;
            }

            if (UserInfo.UserType == Constants.UserType.CIL)
            {
                List<OrderInfo> singleItem = new List<OrderInfo>();
                singleItem.Add(order);
                if (this.OnBulkOrder != null)
                {
                    this.OnBulkOrder(order, singleItem, true);
                }
            }
            else
            {
                if (this.OnOrder != null)
                {
                    this.OnOrder(order, mktAction);
                }
            }
        }

        /// <summary>
        /// Passes the batch on unchanged to OnBulkOrder, except for SIL users, who get nothing.
        /// </summary>
        private void RaiseBulkOrder(OrderInfo order, List<OrderInfo> combinedOrdList, bool isSquareOff)
        {
            if (UserInfo.UserType == Constants.UserType.SIL)
            {
                return;
            }

            if (this.OnBulkOrder != null)
            {
                this.OnBulkOrder(order, combinedOrdList, isSquareOff);
            }
        }

        /// <summary>
        /// Delegate target for the cross-thread path in Border_MouseDown.
        /// </summary>
        private void HidePopup()
        {
            this.G();
        }
    }
}
