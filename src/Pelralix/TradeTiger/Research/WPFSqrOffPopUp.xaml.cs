/*
 * Shows one research close call in a notifier popup and turns a click on it into square-off orders
 * that are handed to subscribers through events. ShowPopUp stores the item in closePopUpItem,
 * fills the text blocks and enables Prev/Next from the caller's index and count, then shows the
 * window. A click on the grid runs ClosePopUp, which reads that stored item, converts its
 * ResSqOffData entries to OrderInfo objects with GenerateOrderInfo, and raises OnOrder or
 * OnBulkOrder depending on the entry count and Constants.Usertype. ShowPopUp must therefore run
 * before a click can produce an order. Retail users never get an event, a locked terminal only
 * gets a message, and exceptions are logged through GeneralEvents and not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Media;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.ResearchDataTypes;

namespace Pelralix.TradeTiger.Research
{
    internal partial class WPFSqrOffPopUp : WPFTaskBar_Library.WPFTaskBarNotifier
    {
        #region EventHandlersAndObject

        /// <summary>
        /// The item last passed to ShowPopUp, written there and read by ClosePopUp; it stays null
        /// until the first ShowPopUp call, and ClosePopUp then only logs and returns.
        /// </summary>
        private ClosePopUpItem closePopUpItem;

        /// <summary>
        /// Single-order callback: the built order plus the market-watch action that ClosePopUp
        /// picks from the order's trade type.
        /// </summary>
        public delegate void OnOrderEventHandler(OrderInfo orderInfo, Constants.MarketWatchAction mktAction);

        /// <summary>
        /// Bulk callback: a header order, the per-entry orders and a square-off flag; every call in
        /// this class passes true for the flag.
        /// </summary>
        public delegate void OnBulkOrderEventHandler(OrderInfo orderInfo, List<OrderInfo> OrderInfoList, bool isSqrOff);
        
        #endregion
      
        #region Constructors

        public WPFSqrOffPopUp()
        {
            // Creates the named elements (tbBill, tbRate, PrevButton, NextButton and the rest)
            // that ShowPopUp writes to, so it must run before any ShowPopUp call.
            InitializeComponent();
           
        }
      
        #endregion

        #region EventHandlers

        /// <summary>
        /// Raised only for users who are neither RETAIL nor DEALER, and only for a close call with
        /// exactly one square-off entry.
        /// </summary>
        public event OnOrderEventHandler OnOrder;

        /// <summary>
        /// Raised for a dealer's single order, wrapped in a one-element list, and for any close
        /// call with more than one entry whose conversion produced at least one order.
        /// </summary>
        public event OnBulkOrderEventHandler OnBulkOrder;


        /// <summary>
        /// Writes the message and stack trace of the exception and of its inner exception to the
        /// log; it does not set e.Handled, so WPF's normal handling of the exception goes on after
        /// this.
        /// </summary>
        void Dispatcher_UnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            if (e.Exception != null)
            {
                GeneralEvents.Reference.Log(this, "Exception occurred: " + e.Exception.Message + " , Details-[" + e.Exception.StackTrace);
            }
            if (e.Exception.InnerException != null)
            {
                GeneralEvents.Reference.Log(this, "Exception occurred: " + e.Exception.InnerException.Message + " , Details-[" + e.Exception.InnerException.StackTrace);
            }
        }

        #endregion
        #region ClosepopupFunctionalities

        /// <summary>
        /// Fills the popup for closePopUp and shows it; closecallssq is the number of close calls
        /// being browsed and indexOfclosecalls the zero-based position of this one, and both are
        /// used only to enable Prev and Next.
        /// </summary>
        internal void ShowPopUp(ClosePopUpItem closePopUp, int closecallssq, int indexOfclosecalls)
        {
            try
            {
                // Off the UI thread, BeginInvoke queues the whole fill-and-show step and returns
                // at once, so the caller does not wait; the queued code has its own try because
                // the outer catch is no longer on the stack when it runs.
                if (!Dispatcher.CheckAccess())
                {
                    Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        StringBuilder Billnumber;
                        try
                        {
                            Billnumber = new StringBuilder();
                            ResearchUtility.CloseCallStatus status;
                            // The item is stored before any formatting, so if a later conversion
                            // throws, ClosePopUp still acts on this item although the popup was
                            // never shown with it.
                            closePopUpItem = closePopUp;
                            tbCloseCallScriptCode.Text = closePopUp.ScriptCode;
                            string tradeprice = Convert.ToString(closePopUp.TradePrice);
                            Billnumber.Append(Labels.VALUE_CLOSECALL_TITLE);
                            // Bill text starts with the title, the trade date in DATE_FORMAT, a
                            // comma and the trade time; Convert.ToDateTime throws on an unparsable
                            // date, which ends this step in the catch before Show is reached.
                            Billnumber.Append(Convert.ToDateTime(closePopUp.TradeDate).ToString(ResearchConstants.DATE_FORMAT)).Append(ResearchConstants.COMMA).Append(closePopUp.TradeTime);

                            Billnumber.Append(ResearchConstants.NEWLINE).Append(closePopUp.ContractName);
                            // The expiry is appended only when it converts to a positive integer,
                            // so zero or negative values leave it out and a non-numeric value
                            // throws into the catch.
                            if (Convert.ToInt32(closePopUp.Expiry) > 0)
                                Billnumber.Append(Labels.SPACED_OPEN_BRACE).Append(closePopUp.Expiry);

                            Billnumber.Append(ResearchConstants.NEWLINE);
                            tbCloseCallDate.Text = Convert.ToDateTime(closePopUp.CloseCallDate).ToString(ResearchConstants.DATE_FORMAT);

                            // Blank, unknown or unparsable status text comes back as EX, so the
                            // default case below is not where bad text lands.
                            status = CheckIsClosedCall(closePopUp.CloseCallStatus);
                           

                            // Each case sets the type label, appends its state label followed by
                            // the raw trade price, and colours the rate: green for T1, TA, SL1 and
                            // BP, red for SL, EX, ES, BL and any other value.
                            switch (status)
                            {
                                case ResearchUtility.CloseCallStatus.T1:
                                    tbSqoffType.Text = Labels.VALUE_CLOSECALL_HALFSQF;

                                    Billnumber.Append(Labels.VALUE_CLOSECALL_HALFSQUAREOFF).Append(tradeprice);
                                    tbRate.Foreground = Brushes.Green;
                                    break;

                                case ResearchUtility.CloseCallStatus.TA:
                                    tbSqoffType.Text = Labels.VALUE_CLOSECALL_FULLSQF;

                                    Billnumber.Append(Labels.VALUE_CLOSECALL_FULLSQUAREOFF).Append(tradeprice);
                                    tbRate.Foreground = Brushes.Green;
                                    break;

                                case ResearchUtility.CloseCallStatus.SL1:
                                    tbSqoffType.Text = Labels.VALUE_CLOSECALL_TRAILSL1;

                                    Billnumber.Append(Labels.VALUE_CLOSECALL_TRAILSL1STATE).Append(tradeprice);
                                    tbRate.Foreground = Brushes.Green;
                                    break;

                                case ResearchUtility.CloseCallStatus.SL:
                                    tbSqoffType.Text = Labels.VALUE_CLOSECALL_SL;

                                    Billnumber.Append(Labels.VALUE_CLOSECALL_SLSTATE).Append(tradeprice);
                                    tbRate.Foreground = Brushes.Red;
                                    break;

                                case ResearchUtility.CloseCallStatus.EX:
                                    tbSqoffType.Text = Labels.VALUE_CLOSECALL_CLOSED;

                                    Billnumber.Append(Labels.VALUE_CLOSECALL_CLOSEDSTATE).Append(tradeprice);
                                    tbRate.Foreground = Brushes.Red;
                                    break;

                                case ResearchUtility.CloseCallStatus.ES:
                                    tbSqoffType.Text = Labels.VALUE_CLOSECALL_ENTRYSTOP;

                                    Billnumber.Append(Labels.VALUE_SQUAREOFF_ENTRYSTOP).Append(tradeprice);
                                    tbRate.Foreground = Brushes.Red;
                                    break;

                                case ResearchUtility.CloseCallStatus.BP:
                                    tbSqoffType.Text = Labels.VALUE_CLOSECALL_BOOKPROFIT;

                                    Billnumber.Append(Labels.VALUE_SQUAREOFF_BOOKPROFIT).Append(tradeprice);
                                    tbRate.Foreground = Brushes.Green;
                                    break;

                                case ResearchUtility.CloseCallStatus.BL:
                                    tbSqoffType.Text = Labels.VALUE_CLOSECALL_BOOKLOSS;

                                    Billnumber.Append(Labels.VALUE_SQUAREOFF_BOOKLOSS).Append(tradeprice);
                                    tbRate.Foreground = Brushes.Red;
                                    break;


                                // Reached by enum values CheckIsClosedCall can return but that are
                                // not listed above, such as a numeric string that Enum.Parse
                                // accepted; they are shown exactly like EX.
                                default:
                                    tbSqoffType.Text = Labels.VALUE_CLOSECALL_CLOSED;

                                    Billnumber.Append(Labels.VALUE_CLOSECALL_CLOSEDSTATE).Append(tradeprice);
                                    tbRate.Foreground = Brushes.Red; break;
                            }

                            tbBill.Text = Billnumber.ToString();

                            // Navigation example: with closecallssq 3, index 0 disables Prev and
                            // enables Next, index 1 enables both, and index 2 disables Next; with
                            // closecallssq 1 both are disabled.
                            if (indexOfclosecalls <= 0)
                            {
                                PrevButton.IsEnabled = false;
                            }
                            else
                            {
                                PrevButton.IsEnabled = true;
                            }

                            if (indexOfclosecalls >= closecallssq - 1)
                            {
                                NextButton.IsEnabled = false;
                            }
                            else
                            {
                                NextButton.IsEnabled = true;
                            }
                            // Called only after every field is set, so the window never appears
                            // half-filled.
                            Show();
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.Log(this, "Exception occurred: " + ex.Message + " , Details-[" + ex.StackTrace);
                        }
                    }));
                }
                else
                {
                    // On the UI thread the same steps run synchronously, so any exception from
                    // them is logged before ShowPopUp returns.
                    StringBuilder Billnumber;
                    try
                    {
                        Billnumber = new StringBuilder();
                        ResearchUtility.CloseCallStatus status;
                        closePopUpItem = closePopUp;
                        tbCloseCallScriptCode.Text = closePopUp.ScriptCode;
                        string tradeprice = Convert.ToString(closePopUp.TradePrice);
                        Billnumber.Append(Labels.VALUE_CLOSECALL_TITLE);
                        Billnumber.Append(Convert.ToDateTime(closePopUp.TradeDate).ToString(ResearchConstants.DATE_FORMAT)).Append(ResearchConstants.COMMA).Append(closePopUp.TradeTime);

                        Billnumber.Append(ResearchConstants.NEWLINE).Append(closePopUp.ContractName);
                        if (Convert.ToInt32(closePopUp.Expiry) > 0)
                            Billnumber.Append(Labels.SPACED_OPEN_BRACE).Append(closePopUp.Expiry);

                        Billnumber.Append(ResearchConstants.NEWLINE);
                        tbCloseCallDate.Text = Convert.ToDateTime(closePopUp.CloseCallDate).ToString(ResearchConstants.DATE_FORMAT);

                        status = CheckIsClosedCall(closePopUp.CloseCallStatus);

                        switch (status)
                        {
                            case ResearchUtility.CloseCallStatus.T1:
                                tbSqoffType.Text = Labels.VALUE_CLOSECALL_HALFSQF;

                                Billnumber.Append(Labels.VALUE_CLOSECALL_HALFSQUAREOFF).Append(tradeprice);
                                tbRate.Foreground = Brushes.Green;
                                break;

                            case ResearchUtility.CloseCallStatus.TA:
                                tbSqoffType.Text = Labels.VALUE_CLOSECALL_FULLSQF;

                                Billnumber.Append(Labels.VALUE_CLOSECALL_FULLSQUAREOFF).Append(tradeprice);
                                tbRate.Foreground = Brushes.Green;
                                break;

                            case ResearchUtility.CloseCallStatus.SL1:
                                tbSqoffType.Text = Labels.VALUE_CLOSECALL_TRAILSL1;

                                Billnumber.Append(Labels.VALUE_CLOSECALL_TRAILSL1STATE).Append(tradeprice);
                                tbRate.Foreground = Brushes.Green;
                                break;

                            case ResearchUtility.CloseCallStatus.SL:
                                tbSqoffType.Text = Labels.VALUE_CLOSECALL_SL;

                                Billnumber.Append(Labels.VALUE_CLOSECALL_SLSTATE).Append(tradeprice);
                                tbRate.Foreground = Brushes.Red;
                                break;

                            case ResearchUtility.CloseCallStatus.EX:
                                tbSqoffType.Text = Labels.VALUE_CLOSECALL_CLOSED;

                                Billnumber.Append(Labels.VALUE_CLOSECALL_CLOSEDSTATE).Append(tradeprice);
                                tbRate.Foreground = Brushes.Red;
                                break;

                            case ResearchUtility.CloseCallStatus.ES:
                                tbSqoffType.Text = Labels.VALUE_CLOSECALL_ENTRYSTOP;

                                Billnumber.Append(Labels.VALUE_SQUAREOFF_ENTRYSTOP).Append(tradeprice);
                                tbRate.Foreground = Brushes.Red;
                                break;

                            case ResearchUtility.CloseCallStatus.BP:
                                tbSqoffType.Text = Labels.VALUE_CLOSECALL_BOOKPROFIT;

                                Billnumber.Append(Labels.VALUE_SQUAREOFF_BOOKPROFIT).Append(tradeprice);
                                tbRate.Foreground = Brushes.Green;
                                break;

                            case ResearchUtility.CloseCallStatus.BL:
                                tbSqoffType.Text = Labels.VALUE_CLOSECALL_BOOKLOSS;

                                Billnumber.Append(Labels.VALUE_SQUAREOFF_BOOKLOSS).Append(tradeprice);
                                tbRate.Foreground = Brushes.Red;
                                break;

                            default:
                                tbSqoffType.Text = Labels.VALUE_CLOSECALL_CLOSED;

                                Billnumber.Append(Labels.VALUE_CLOSECALL_CLOSEDSTATE).Append(tradeprice);
                                tbRate.Foreground = Brushes.Red; break;
                        }

                        tbBill.Text = Billnumber.ToString();

                        // Unlike the queued branch, this branch also sets the buttons' text to
                        // gray when disabled and white when enabled.
                        if (indexOfclosecalls <= 0)
                        {
                            PrevButton.IsEnabled = false;
                            PrevButton.Foreground = Brushes.Gray;
                        }
                        else
                        {
                            PrevButton.IsEnabled = true;
                            PrevButton.Foreground = Brushes.White;
                        }

                        if (indexOfclosecalls >= closecallssq - 1)
                        {
                            NextButton.IsEnabled = false;
                            NextButton.Foreground = Brushes.Gray;
                        }
                        else
                        {
                            NextButton.IsEnabled = true;
                            NextButton.Foreground = Brushes.White;
                        }
                        Show();
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.Log(this, "Exception occurred: " + ex.Message + " , Details-[" + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures of this thread's own work, such as the CheckAccess or
                // BeginInvoke call; it never sees exceptions from the queued delegate.
                GeneralEvents.Reference.Log(this, "Exception occurred: " + ex.Message + " , Details-[" + ex.StackTrace);
            }
            
        }

        /// <summary>
        /// Maps status text to the enum, with EX as the single fallback for blank input, text
        /// Enum.Parse rejects, or any other exception.
        /// </summary>
        private ResearchUtility.CloseCallStatus CheckIsClosedCall(string closeCallStatus)
        {
            try
            {
                ResearchUtility.CloseCallStatus sqrStatus;
                if (!string.IsNullOrWhiteSpace(closeCallStatus))
                {
                    try
                    {
                        // Enum.Parse here is case-sensitive, so "t1" fails and becomes EX, while a
                        // numeric string such as "3" parses to whatever value that number has,
                        // defined member or not.
                        sqrStatus = (ResearchUtility.CloseCallStatus)Enum.Parse(typeof(ResearchUtility.CloseCallStatus), (string)closeCallStatus);
                    }

                    catch (Exception)
                    {
                        sqrStatus = ResearchUtility.CloseCallStatus.EX;
                    }
                }
                else
                {
                    sqrStatus = ResearchUtility.CloseCallStatus.EX;
                }
                return sqrStatus;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, "Exception occurred: " + ex.Message + " , Details-[" + ex.StackTrace);
                return ResearchUtility.CloseCallStatus.EX;
            }
        }

        /// <summary>
        /// Maps "BUY" or "SELL" to the trade type by comparing the upper-cased input with the
        /// research constants; any other text gives None.
        /// </summary>
        private static Constants.OrderTradeType GetOrderTradeType(string trade_type)
        {
            try
            {
                // A null trade_type throws inside the try, which logs it and returns None, so
                // callers always get a value.
                if (trade_type.ToUpper().Equals(ResearchConstants.TRADE_TYPE_SELL))
                {
                    return Constants.OrderTradeType.Sell;
                }
                else if (trade_type.ToUpper().Equals(ResearchConstants.TRADE_TYPE_BUY))
                {
                    return Constants.OrderTradeType.Buy;
                }
                else
                {
                    return Constants.OrderTradeType.None;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(null, "Exception occurred: " + ex.Message + " , Details-[" + ex.StackTrace);
                return Constants.OrderTradeType.None;
            }
        }
        /// <summary>
        /// Hides the notifier without raising any order; a call from another thread is marshalled
        /// with Invoke, which blocks until the hide has run.
        /// </summary>
        private void Border_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {

            try
            {
                if (!Dispatcher.CheckAccess())
                {
                    Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate
                    {

                        HideNotifier();
                    }));
                }
                else
                {
                    HideNotifier();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, "Exception occurred: " + ex.Message + " , Details-[" + ex.StackTrace);
            }
        }

        /// <summary>
        /// A click on the grid is what raises the square-off order for the shown close call.
        /// </summary>
        private void Grid_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ClosePopUp();
        }

        /// <summary>
        /// Function to raise the square off order for the shown close call
        /// called from the xaml
        /// </summary>
        private void ClosePopUp()
        {
            try
            {
                // With the terminal locked, the user only gets an information box and no order is
                // built.
                if (Constants.IsTerminalLocked)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(Labels.VALUE_AUTOMOVEMENT_STOPTRAILING, ResearchConstants.VALUE_TERMINAL_LOCKED, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                    return;
                }
                // Retail users fall through this check, so a click does nothing for them.
                if (Constants.Usertype != Constants.UserType.RETAIL)
                {
                    // Read once into a local so every check and the conversion below work on the
                    // same item.
                    ClosePopUpItem popUpItem = this.closePopUpItem;
                    if (popUpItem == null)
                    {
                        GeneralEvents.Reference.Log(this, "Order Info object is NULL , cannot continue");
                        return;
                    }

                    // A null list, an empty list and a null item all log the same message and
                    // return without raising anything.
                    if (popUpItem.ResSqOffDataList == null)
                    {
                        GeneralEvents.Reference.Log(this, "Order Info object is NULL , cannot continue");
                        return;
                    }

                    if (popUpItem.ResSqOffDataList.Count == 0)
                    {
                        GeneralEvents.Reference.Log(this, "Order Info object is NULL , cannot continue");
                        return;
                    }

                    else if (popUpItem.ResSqOffDataList.Count == 1)
                    {
                        // The loop just takes the first and only entry of the collection.
                        ResSqOffData objectForSingleOrderPopUp = null;
                        foreach (var sqoffdataitem in popUpItem.ResSqOffDataList)
                        {
                            objectForSingleOrderPopUp = sqoffdataitem;
                            break;
                        }
                        if (objectForSingleOrderPopUp == null)
                        {
                            return;
                        }

                        // Null here means the conversion threw and was logged, in which case no
                        // event is raised.
                        OrderInfo sqorderInfo = GenerateOrderInfo(objectForSingleOrderPopUp);

                        if (sqorderInfo != null)
                        {
                            // Trade type picks the action; None, which GetOrderTradeType returns
                            // for unknown text, matches no case, so no order is raised.
                            switch (sqorderInfo.TradeType)
                            {
                                case Constants.OrderTradeType.Sell:
                                    {
                                        RaiseOnOrderEvent(sqorderInfo, Constants.MarketWatchAction.Sell);
                                        break;
                                    }
                                case Constants.OrderTradeType.Buy:
                                    {
                                        RaiseOnOrderEvent(sqorderInfo, Constants.MarketWatchAction.Buy);
                                        break;
                                    }
                                case Constants.OrderTradeType.Proceed:
                                    {
                                        RaiseOnOrderEvent(sqorderInfo, Constants.MarketWatchAction.Proceed);
                                        break;
                                    }
                                default:
                                    break;
                            }

                        }
                        return;
                    }
                    else
                    {
                        // The bulk header takes only the first entry's trade account, while each
                        // entry keeps its own account on its own OrderInfo.
                        OrderInfo sqorderInfo = GenerateOrderInfo(popUpItem.ResSqOffDataList[0].TradeAccount);
                        
                        ObservableCollection<OrderInfo> sqoffordersInfo = GenerateOrderInfoList(popUpItem.ResSqOffDataList);
                        // The header returned by GenerateOrderInfo(string) is never null, so the
                        // bulk event rests on the list and is not raised when every entry failed.
                        if (sqorderInfo != null && sqoffordersInfo.Count > 0)
                        {
                            // ToList hands subscribers a List copy of the collection, in the same
                            // order as ResSqOffDataList minus entries that failed to convert.
                            RaiseOnBulkOrderEvent(sqorderInfo, sqoffordersInfo.ToList(), true);
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, "Exception occurred: " + ex.Message + " , Details-[" + ex.StackTrace);
            }

        }

        /// <summary>
        /// Function to generate the order info object from   the resquareoffdata model
        /// </summary>
        /// <param name="resSquareoffData"></param>
        /// <returns></returns>
        private OrderInfo GenerateOrderInfo(ResSqOffData resSquareoffData)
        {
            // Builds one new order from a square-off entry and picks its price from the rates that
            // suit the entry's close-call type; any exception, such as a quantity Convert.ToInt32
            // cannot handle, is logged and gives null.
            try
            {
                // The same unique reference is written to both DPID and NarrationID below.
                String uniqueOrderRef = Utilities.ComposeUniqueOrderRef(resSquareoffData.NarrationID);
                OrderInfo sqrOffOrderInfo = new OrderInfo();
                sqrOffOrderInfo.DPID = uniqueOrderRef;
                sqrOffOrderInfo.ScripCode = resSquareoffData.ScripCode;
                sqrOffOrderInfo.Contract = resSquareoffData.Contract;
                sqrOffOrderInfo.Qty = Convert.ToInt32(resSquareoffData.Quantity);
                sqrOffOrderInfo.ValidityType = Utilities.GetValidityType(sqrOffOrderInfo.Contract);
                sqrOffOrderInfo.OrderType = Constants.OrderType.New;
                sqrOffOrderInfo.TradeType = GetOrderTradeType(resSquareoffData.OrderTradeType);
                sqrOffOrderInfo.ClientId = resSquareoffData.ClientCode;

                // A missing or unparsable rate becomes 0, and 0 means "not supplied" in the switch
                // below, so a rate that really is zero is treated the same as no rate.
                double activePrice = 0, closePrice = 0, bookLossPrice = 0, bookProfitPrice = 0, slPrice = 0;

                if (!Double.TryParse(resSquareoffData.ActiveRate, out activePrice))
                {
                    activePrice = 0;
                }

                if (!Double.TryParse(resSquareoffData.BookProfitRate, out bookProfitPrice))
                {
                    bookProfitPrice = 0;
                }

                if (!Double.TryParse(resSquareoffData.StopLoss1, out slPrice))
                {
                    slPrice = 0;
                }


                if (!Double.TryParse(resSquareoffData.BookLossRate, out bookLossPrice))
                {
                    bookLossPrice = 0;
                }

                if (!Double.TryParse(resSquareoffData.ExitPrice, out closePrice))
                {
                    closePrice = 0;
                }

                // This switch uses the entry's CloseCallType, which is a different field from the
                // CloseCallStatus that ShowPopUp displays, and unknown text maps to EX.
                ResearchUtility.CloseCallStatus callStatus = CheckIsClosedCall(resSquareoffData.CloseCallType);

                // Each case tries its rates in a fixed order and places a limit order at the first
                // non-zero one, otherwise a market-with-protection order with no OrderPrice set.
                switch (callStatus)
                {
                    case ResearchUtility.CloseCallStatus.T1:
                        {
                            if (activePrice != 0)
                            {
                                sqrOffOrderInfo.OrderPrice = FormatPrice(Convert.ToString(activePrice));
                                sqrOffOrderInfo.PriceType = Constants.OrderPriceType.Limit;
                            }
                            else
                            {
                                sqrOffOrderInfo.PriceType = Constants.OrderPriceType.MarketWithProtection;

                            }

                            break;
                        }

                    // TA tries exit, then book-profit, then active rate; for example ExitPrice
                    // "abc", BookProfitRate "105.5" and ActiveRate "100" gives a limit order at
                    // FormatPrice("105.5").
                    case ResearchUtility.CloseCallStatus.TA:
                        {
                            if (closePrice != 0)
                            {
                                sqrOffOrderInfo.OrderPrice = FormatPrice(Convert.ToString(closePrice));
                                sqrOffOrderInfo.PriceType = Constants.OrderPriceType.Limit;
                            }
                            else if (bookProfitPrice != 0)
                            {
                                sqrOffOrderInfo.OrderPrice = FormatPrice(Convert.ToString(bookProfitPrice));
                                sqrOffOrderInfo.PriceType = Constants.OrderPriceType.Limit;
                            }
                            else if (activePrice != 0)
                            {
                                sqrOffOrderInfo.OrderPrice = FormatPrice(Convert.ToString(activePrice));
                                sqrOffOrderInfo.PriceType = Constants.OrderPriceType.Limit;
                            }
                            else
                            {
                                sqrOffOrderInfo.PriceType = Constants.OrderPriceType.MarketWithProtection;

                            }

                            break;
                        }

                    case ResearchUtility.CloseCallStatus.SL1:
                        {
                            if (slPrice != 0)
                            {
                                sqrOffOrderInfo.OrderPrice = FormatPrice(Convert.ToString(slPrice));
                                sqrOffOrderInfo.PriceType = Constants.OrderPriceType.Limit;
                            }
                            else
                            {
                                sqrOffOrderInfo.PriceType = Constants.OrderPriceType.MarketWithProtection;

                            }
                            break;

                        }
                    // SL prefers the exit price and falls back to stop-loss 1 when no exit price
                    // was given.
                    case ResearchUtility.CloseCallStatus.SL:
                        {
                            if (closePrice != 0)
                            {
                                sqrOffOrderInfo.OrderPrice = FormatPrice(Convert.ToString(closePrice));
                                sqrOffOrderInfo.PriceType = Constants.OrderPriceType.Limit;
                            }
                            else if (slPrice != 0)
                            {
                                sqrOffOrderInfo.OrderPrice = FormatPrice(Convert.ToString(slPrice));
                                sqrOffOrderInfo.PriceType = Constants.OrderPriceType.Limit;
                            }
                            else
                            {
                                sqrOffOrderInfo.PriceType = Constants.OrderPriceType.MarketWithProtection;

                            }

                            break;
                        }
                    case ResearchUtility.CloseCallStatus.EX:
                        {
                            if (closePrice != 0)
                            {
                                sqrOffOrderInfo.OrderPrice = FormatPrice(Convert.ToString(closePrice));
                                sqrOffOrderInfo.PriceType = Constants.OrderPriceType.Limit;
                            }
                            else
                            {
                                sqrOffOrderInfo.PriceType = Constants.OrderPriceType.MarketWithProtection;

                            }
                            break;
                        }

                    case ResearchUtility.CloseCallStatus.BP:
                        {
                            if (closePrice != 0)
                            {
                                sqrOffOrderInfo.OrderPrice = FormatPrice(Convert.ToString(closePrice));
                                sqrOffOrderInfo.PriceType = Constants.OrderPriceType.Limit;
                            }
                            else
                            {
                                sqrOffOrderInfo.PriceType = Constants.OrderPriceType.MarketWithProtection;

                            }
                            break;
                        }
                    case ResearchUtility.CloseCallStatus.BL:
                        {
                            if (closePrice != 0)
                            {
                                sqrOffOrderInfo.OrderPrice = FormatPrice(Convert.ToString(closePrice));
                                sqrOffOrderInfo.PriceType = Constants.OrderPriceType.Limit;
                            }
                            else
                            {
                                sqrOffOrderInfo.PriceType = Constants.OrderPriceType.MarketWithProtection;

                            }
                            break;
                        }
                    // ES has no case here, so it lands in this default, as does any other unlisted
                    // value, and always gets a market-with-protection order.
                    default:
                        {
                            sqrOffOrderInfo.PriceType = Constants.OrderPriceType.MarketWithProtection;
                            break;
                        }
                }
                // These fields are set the same way for every type, after the price has been
                // chosen.
                sqrOffOrderInfo.IOCFlag = 1;
                sqrOffOrderInfo.LoginId = Constants.LoginID;
                sqrOffOrderInfo.TradeAccount = resSquareoffData.TradeAccount;
                // RMSErrorCode is given the contract, the same value as Contract.
                sqrOffOrderInfo.RMSErrorCode = resSquareoffData.Contract;
                sqrOffOrderInfo.NarrationID = uniqueOrderRef;
                // ExchangeType gets the trade type's enum name, so it reads "Buy", "Sell" or
                // "None".
                sqrOffOrderInfo.ExchangeType = Convert.ToString(GetOrderTradeType(resSquareoffData.OrderTradeType));
                sqrOffOrderInfo.Remarks = ResearchConstants.RESEARCH_CLOSECALL_QUERY_APP;

                return sqrOffOrderInfo;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, "Exception occurred: " + ex.Message + " , Details-[" + ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Converts each entry in order and skips those whose conversion returned null, so the
        /// result can be shorter than the input or empty.
        /// </summary>
        private ObservableCollection<OrderInfo> GenerateOrderInfoList(ObservableCollection<ResSqOffData> resSquareoffDataList)
        {
            ObservableCollection<OrderInfo> sqroffordersInfo = new ObservableCollection<OrderInfo>();

            foreach (var item in resSquareoffDataList)
            {
                OrderInfo siglesqroffinfo = GenerateOrderInfo(item);
                if (siglesqroffinfo != null)
                {
                    sqroffordersInfo.Add(siglesqroffinfo);
                }
            }

            return sqroffordersInfo;
        }

        /// <summary>
        /// Function to format a numeric price string for the order; other text is returned unchanged
        /// </summary>
        /// <param name="price"></param>
        /// <returns></returns>
        private static string FormatPrice(String price)
        {
            // A parsable price is written out as a double, read back as a decimal and formatted
            // with MMTFourstring; text that does not parse is returned unchanged.
            double dValue;
            if (Double.TryParse(price, out dValue))
            {
                return string.Format(ResearchConstants.MMTFourstring, Convert.ToDecimal(dValue.ToString()));
            }
            else
            {
                return price;
            }
        }

        /// <summary>
        /// Function to generate the header OrderInfo object of a bulk square off
        /// </summary>
        /// <returns></returns>
        private static OrderInfo GenerateOrderInfo(string tradeAccount)
        {
            // The bulk header carries only the login, the trade account, IOC 1 and the remarks;
            // scrip, quantity and price are left at their defaults, and the method never returns
            // null.
            OrderInfo orderInfo = new OrderInfo();
            orderInfo.IOCFlag = 1;
            orderInfo.LoginId = Constants.LoginID;
            orderInfo.TradeAccount = tradeAccount;
            orderInfo.RMSErrorCode = string.Empty;
            orderInfo.NarrationID = string.Empty;
            orderInfo.ExchangeType = string.Empty;
            orderInfo.Remarks = ResearchConstants.RESEARCH_CLOSECALL_QUERY_APP;
            return orderInfo;
        }

        /// <summary>
        /// Function to Raise OnOrder event
        /// </summary>
        /// <param name="order"></param>
        /// <param name="action"></param>
        private void RaiseOnOrderEvent(OrderInfo order, Constants.MarketWatchAction action)
        {

            // Second retail guard, so this method raises nothing for retail users even if it is
            // reached from another path.
            if (Constants.Usertype == Constants.UserType.RETAIL)
            {
                return;
            }
            // A dealer's single order goes out as a one-element bulk order marked as a square-off;
            // if OnBulkOrder has no subscriber nothing is raised, because OnOrder sits only in the
            // else branch.
            if (Constants.Usertype == Constants.UserType.DEALER)
            {
                List<OrderInfo> orderList = new List<OrderInfo>();
                orderList.Add(order);
                if (OnBulkOrder != null)
                {
                    OnBulkOrder(order, orderList, true);
                    return;
                }
            }
            else if (OnOrder != null)
            {
                OnOrder(order, action);
            }
        }

        /// <summary>
        /// Function to Raise OnBulkOrder event
        /// </summary>
        /// <param name="orderInfo"></param>
        /// <param name="orderList"></param>
        private void RaiseOnBulkOrderEvent(OrderInfo orderInfo, List<OrderInfo> orderList, bool isSqrOff)
        {

            // Retail users get no bulk event either; for everyone else the arguments are passed to
            // subscribers as given.
            if (Constants.Usertype == Constants.UserType.RETAIL)
            {
                return;
            }

            if (OnBulkOrder != null)
            {
                OnBulkOrder(orderInfo, orderList, isSqrOff);
            }


        }


        #endregion
    }

}
