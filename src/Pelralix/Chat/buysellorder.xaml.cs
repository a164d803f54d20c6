/*
 * A WPF user control for composing a buy or sell order recommendation in a chat window and passing
 * it to the host through events. The host sets the recipient's contact, group and IM code through
 * set-only properties. On Send, one check makes sure every field is filled in, a second checks
 * that the prices are ordered correctly for the chosen side, and then the order leaves by one of
 * two paths. For most IM codes it goes out as one line of text through OnSendMessageIM. When the
 * IM code equals "sski" ignoring case, it is built into a MessengerBuySellOrder with headers and
 * its string goes out through OnSendMessageClick. Exceptions go to OnRaiseError and user-facing
 * validation messages go to OnSendErrorMessage.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Pelralix.TradeTiger.Global;

namespace Pelralix.Chat
{
    /// <summary>
    /// Interaction logic for BuySellOrder.xaml
    /// </summary>
    public partial class BuySellOrder : UserControl
    {
        /// <summary>
        /// Static, so every BuySellOrder shares these two commands and their key gestures;
        /// InitializeRCommand adds the gestures only while each list is still empty.
        /// </summary>
        public static RoutedCommand BuyRoutedCommand = new RoutedCommand();
        public static RoutedCommand SellRoutedCommand = new RoutedCommand();
        
        /// <summary>
        /// Backs ScripCode, which the host sets; it is passed with the exchange label when market
        /// depth is requested.
        /// </summary>
        string mScripCode;

        /// <summary>
        /// Receives diagnostic text with the method name, message and stack trace from the catch
        /// blocks; the message is silently dropped when no handler is attached.
        /// </summary>
        public event OnRaiseErrorHandler OnRaiseError;
        public delegate void OnRaiseErrorHandler(string message);

        public event OnShowScripHandler OnShowScripClick;
        public delegate void OnShowScripHandler();

        public event OnSendMsgHandler OnSendMessageClick;
        public delegate void OnSendMsgHandler(string e);

        public event OnSendMsgIMHandler OnSendMessageIM;
        public delegate void OnSendMsgIMHandler(string IMCode, string Group, string Contact, string Message);

        /// <summary>
        /// Carries validation messages meant for the user, such as a missing price or wrongly
        /// ordered targets, as opposed to the diagnostic text sent through OnRaiseError.
        /// </summary>
        public event OnSendErrorMsgHandler OnSendErrorMessage;
        public delegate void OnSendErrorMsgHandler(string e);

        public event OnMarketDepthHandler OnMarketDepthClick;
        public delegate void OnMarketDepthHandler(string Exchange, string scripCode);

        public event OnCloseHandler OnCloseClick;
        public delegate void OnCloseHandler();

        #region variables
        /// <summary>
        /// These three fields are written only by the host through the set-only properties below.
        /// imCode must be set before Send is clicked, because btnSend_Click calls ToLower on it
        /// outside any try block.
        /// </summary>
        private string contactName;
        private string groupName;
        private string imCode;

        #endregion

        #region properties

        public string ContactName
        {
            set { contactName = value; }
        }

        public string GroupName
        {
            set { groupName = value; }
        }

        public string IMCode
        {
            set { imCode = value; }
        }
        #endregion

        public BuySellOrder()
        {
            InitializeComponent();
            InitializeRCommand();
        }

        /// <summary>
        /// Binds F1 to the buy command and F2 to the sell command. Because the commands are static,
        /// the Count checks stop every new instance from adding another copy of the same gesture.
        /// </summary>
        private void InitializeRCommand()
        {
            try
            {
                //Buy
                var gesture = new KeyGesture(Key.F1);
                if (BuySellOrder.BuyRoutedCommand.InputGestures.Count == 0)
                    BuySellOrder.BuyRoutedCommand.InputGestures.Add(gesture);

                //Sell
                var sellGesture = new KeyGesture(Key.F2);
                if (BuySellOrder.SellRoutedCommand.InputGestures.Count == 0)
                    BuySellOrder.SellRoutedCommand.InputGestures.Add(sellGesture);
            }
            catch (Exception err)
            {
                this.RaiseError("InitializeRCommand: " + err.Message + "-->" + err.StackTrace);
            }
        }

        /// <summary>
        /// Index 0 of cboOrderType is buy and index 1 is sell. Changing the index raises
        /// cboOrderType_SelectionChanged, which recolors the control and shows or hides the margin
        /// box.
        /// </summary>
        public void BuyCommand(object sender, ExecutedRoutedEventArgs e)
        {
            this.cboOrderType.SelectedIndex = 0;
        }
        /// <summary>
        /// The command is allowed only when the routed source is a WPF Control; any other source,
        /// or none, disables it.
        /// </summary>
        public void CanExecuteBuyCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            var control = e.Source as Control;

            if (control == null)
                e.CanExecute = false;
            else
                e.CanExecute = true;
        }
        public void SellCommand(object sender, ExecutedRoutedEventArgs e)
        {
            this.cboOrderType.SelectedIndex = 1;
        }
        public void CanExecuteSellCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            var control = e.Source as Control;

            if (control == null)
                e.CanExecute = false;
            else
                e.CanExecute = true;
        }

        #region Error Handlers

        void RaiseError(string message)
        {
            if (this.OnRaiseError != null)
                OnRaiseError(message);
        }

        /// <summary>
        /// Any exception thrown by an OnSendErrorMessage handler is caught here and passed to
        /// RaiseError, so it does not escape into the validation code.
        /// </summary>
        void RaiseErrorMessage(string message)
        {
            try
            {
                if (OnSendErrorMessage != null)
                    this.OnSendErrorMessage(message);
            }
            catch (Exception err)
            {
                this.RaiseError("RaiseErrorMessage: " + err.Message + "-->" + err.StackTrace);
            }
        }

        #region OnMarketDepthInvoke
        /// <summary>
        /// The event fires only when the exchange is non-empty and the scrip code is neither null
        /// nor empty, so market depth is never requested for an unselected scrip.
        /// </summary>
        private void RaiseOnMarketDepthInvoke(string exchange, string scripCode)
        {
            if (exchange.Length > 0)
            {
                if (scripCode != null && scripCode.Length > 0)
                {
                    if (this.OnMarketDepthClick != null)
                        this.OnMarketDepthClick(exchange, scripCode);
                }
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// The presence check runs first so that the decimal comparisons in IsNotValidEntry2 never
        /// see a blank field; either check returning true stops the send.
        /// </summary>
        private void btnSend_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.IsNotValidEntry())
                return;

            if (this.IsNotValidEntry2())
                return;

            // The comparison ignores case. Any code other than "sski" sends the readable text from
            // ConstructOrderInfo, and "sski" builds the structured messenger order below.
            if (imCode.ToLower() != "sski")
            {
                if (this.OnSendMessageIM != null)
                    this.OnSendMessageIM(imCode, groupName, contactName, this.ConstructOrderInfo());
            }
            else
            {
                MessengerBuySellOrder messengerBuySellOrder = null;
                try
                {
                    //Construct Messenger Header
                    string transCode = "10031";
                    // The same transCode goes into both the inner OrderReportHeader and the outer
                    // MessengerHeader. The unique message id comes from RequestIDMsgr, and the
                    // header's request id comes from RequestIDGen.
                    string msgUniqueID = RequestIDMsgr.RequestID(UserInfo.LoginID);
                    
                    // Every header value is a fixed literal describing a single record, except the
                    // session id, the two request ids and the transaction code.
                    OrderReportHeader headers = new OrderReportHeader();
                    headers.SessionId = Constants.SessionID.ToString();
                    headers.TranCode = transCode;
                    headers.RequestId = RequestIDGen.RequestID(transCode, "GE");
                    headers.CompressStatus = "U";
                    headers.NoOfRec = "1";
                    headers.TotalNoOfRec = "1";
                    headers.Error = "";
                    headers.Exchange = "GE";

                    MessengerHeader hdr = new MessengerHeader();
                    hdr.Header = headers;
                    hdr.Channel = "MSNGR";
                    hdr.TransCode = transCode;
                    hdr.MsgUniqueId = msgUniqueID;
                    hdr.Compression = "U";
                    hdr.NoOfRec = "1";
                    hdr.TotNoOfRec = "1";
                    hdr.Error = "";
                    hdr.ISP = "0";
                    hdr.UsrCatg = "0";
                    hdr.ServerCatg = "0";
                    hdr.AckReq = "N";
                    hdr.RepeatFlag = "N";
                    hdr.TimeInterval = "";
                    hdr.MaxTime = "";

                    messengerBuySellOrder = new MessengerBuySellOrder();
                    //Construct Buy Sell Header
                    messengerBuySellOrder.Header = hdr;
                    messengerBuySellOrder.ToLoginId = contactName;
                    messengerBuySellOrder.ToGroupId = groupName;
                    messengerBuySellOrder.FromLoginId = UserInfo.LoginID;
                    // The exchange is read from the label's content, so the label must hold a
                    // value before Send; a null Content throws and is caught below.
                    messengerBuySellOrder.Exchange = lblExchange.Content.ToString();

                    // This choice must stay in step with ConstructOrderInfo. Buy uses the combo
                    // text; sell becomes "ShortSell" when the margin box is ticked and the combo
                    // text otherwise.
                    if (cboOrderType.SelectedIndex == 0) //Buy
                        messengerBuySellOrder.OrderType = cboOrderType.Text;
                    else
                    {
                        if (chkAgstMargin.IsChecked.Value)
                            messengerBuySellOrder.OrderType = "ShortSell";
                        else
                            messengerBuySellOrder.OrderType = cboOrderType.Text; //Sell
                    }

                    messengerBuySellOrder.Price = txtPrice.Text;
                    messengerBuySellOrder.Scrip = txtScrip.Text;
                    messengerBuySellOrder.StopLoss = txtStopLoss.Text;
                    messengerBuySellOrder.Target1 = txtTarget1.Text;
                    messengerBuySellOrder.Target2 = txtTarget2.Text;
                    messengerBuySellOrder.Message = txtMessage.Text;
                }
                catch (Exception err)
                {
                    this.RaiseError("sendMessage1_OnSendClick: " + err.Message + "-->" + err.StackTrace);
                    // Nulling the order on failure makes sure a half-built message is never passed
                    // to OnSendMessageClick.
                    messengerBuySellOrder = null;
                }

                if (messengerBuySellOrder != null)
                {
                    if (this.OnSendMessageClick != null)
                        this.OnSendMessageClick(messengerBuySellOrder.ToString());
                }
            }
        }

        /// <summary>
        /// Joins the fields with spaces in a fixed order: side, exchange, scrip@price, TGT1, TGT2,
        /// SL and the trimmed note. For example, a buy of ABC on exchange EX at 100 with targets
        /// 110 and 120, stop loss 95 and note "go" gives "Buy EX ABC@100 TGT1 110 TGT2 120 SL 95
        /// go", if the combo text reads Buy.
        /// </summary>
        private string ConstructOrderInfo()
        {
            StringBuilder buildOrderInfo = new StringBuilder();
            string orderType = string.Empty;

            try
            {
                if (this.cboOrderType.SelectedIndex == 0)
                    orderType = cboOrderType.Text;
                else
                {
                    if (chkAgstMargin.IsChecked.Value)
                        orderType = "ShortSell";
                    else
                        orderType = cboOrderType.Text;
                }

                buildOrderInfo.Append(orderType).Append(" ");
                buildOrderInfo.Append(lblExchange.Content.ToString()).Append(" ");
                buildOrderInfo.Append(txtScrip.Text).Append("@").Append(txtPrice.Text).Append(" ");
                buildOrderInfo.Append("TGT1").Append(" ").Append(txtTarget1.Text).Append(" ");
                buildOrderInfo.Append("TGT2").Append(" ").Append(txtTarget2.Text).Append(" ");
                buildOrderInfo.Append("SL").Append(" ").Append(txtStopLoss.Text).Append(" ");
                buildOrderInfo.Append(txtMessage.Text.Trim());

            }
            catch (Exception err)
            {
                this.RaiseError("ConstructOrderInfo: " + err.Message + "-->" + err.StackTrace);
                // On error the result is an empty string, and btnSend_Click still passes that
                // string to OnSendMessageIM.
                return string.Empty;
            }

            return buildOrderInfo.ToString();
        }

        /// <summary>
        /// Returns true when the entry is invalid, even though the local is named valid. Only the
        /// first rule that fails is reported, and the comparisons are strict, so equal values pass.
        /// For buy the rule is stop loss ≤ price ≤ target 1 ≤ target 2; for example, price 100, T1
        /// 110, T2 105 gives "Target 2 must be greater than Target 1." Sell mirrors it: target 2 ≤
        /// target 1 ≤ price ≤ stop loss.
        /// </summary>
        private bool IsNotValidEntry2()
        {
            bool valid = false;
            try
            {
                if (this.cboOrderType.SelectedIndex == 0)
                {
                    // Convert.ToDecimal parses with the current culture. Text it cannot parse
                    // throws, and the catch below treats the entry as invalid.
                    if (Convert.ToDecimal(this.txtTarget1.Text.Trim()) < Convert.ToDecimal(this.txtPrice.Text.Trim()))
                    {
                        this.RaiseErrorMessage("Target 1 must be greater than price.");
                        valid = true;
                    }
                    else if (Convert.ToDecimal(this.txtTarget2.Text.Trim()) < Convert.ToDecimal(this.txtTarget1.Text.Trim()))
                    {
                        this.RaiseErrorMessage("Target 2 must be greater than Target 1.");
                        valid = true;
                    }
                    else if (Convert.ToDecimal(this.txtTarget2.Text.Trim()) < Convert.ToDecimal(this.txtPrice.Text.Trim()))
                    {
                        this.RaiseErrorMessage("Target 2 must be greater than price.");
                        valid = true;
                    }
                    else if (Convert.ToDecimal(this.txtStopLoss.Text.Trim()) > Convert.ToDecimal(this.txtPrice.Text.Trim()))
                    {
                        this.RaiseErrorMessage("Stoploss must be less than price.");
                        valid = true;
                    }
                    else if (Convert.ToDecimal(this.txtStopLoss.Text.Trim()) > Convert.ToDecimal(this.txtTarget1.Text.Trim()))
                    {
                        this.RaiseErrorMessage("Stoploss must be less than Target 1.");
                        valid = true;
                    }
                    else if (Convert.ToDecimal(this.txtStopLoss.Text.Trim()) > Convert.ToDecimal(this.txtTarget2.Text.Trim()))
                    {
                        this.RaiseErrorMessage("Stoploss must be less than Target 2.");
                        valid = true;
                    }
                    else valid = false;

                }
                else
                {
                    if (Convert.ToDecimal(this.txtTarget1.Text.Trim()) > Convert.ToDecimal(this.txtPrice.Text.Trim()))
                    {
                        this.RaiseErrorMessage("Target 1 must be less than price.");
                        valid = true;
                    }
                    else if (Convert.ToDecimal(this.txtTarget2.Text.Trim()) > Convert.ToDecimal(this.txtTarget1.Text.Trim()))
                    {
                        this.RaiseErrorMessage("Target 2 must be less than Target 1.");
                        valid = true;
                    }
                    else if (Convert.ToDecimal(this.txtTarget2.Text.Trim()) > Convert.ToDecimal(this.txtPrice.Text.Trim()))
                    {
                        this.RaiseErrorMessage("Target 2 must be less than price.");
                        valid = true;
                    }
                    else if (Convert.ToDecimal(this.txtStopLoss.Text.Trim()) < Convert.ToDecimal(this.txtPrice.Text.Trim()))
                    {
                        this.RaiseErrorMessage("Stoploss must be greater than price.");
                        valid = true;
                    }
                    else if (Convert.ToDecimal(this.txtStopLoss.Text.Trim()) < Convert.ToDecimal(this.txtTarget1.Text.Trim()))
                    {
                        this.RaiseErrorMessage("Stoploss must be greater than Target 1.");
                        valid = true;
                    }
                    else if (Convert.ToDecimal(this.txtStopLoss.Text.Trim()) < Convert.ToDecimal(this.txtTarget2.Text.Trim()))
                    {
                        this.RaiseErrorMessage("Stoploss must be greater than Target 2.");
                        valid = true;
                    }
                    else valid = false;
                }

            }
            catch (Exception err)
            {
                // A parse failure reaches the user only through RaiseError, not through
                // OnSendErrorMessage, but the send is still blocked because valid is set to true.
                this.RaiseError("IsNotValidEntry2: " + err.Message + "-->" + err.StackTrace);
                valid = true;
            }

            return valid;
        }

        /// <summary>
        /// Also returns true when invalid. It checks scrip, price, target 1, target 2 and stop loss
        /// in that order, skipping values that are only whitespace, and reports only the first
        /// empty one. If an exception occurs the result stays false.
        /// </summary>
        private bool IsNotValidEntry()
        {
            bool valid = false;
            try
            {
                if (this.txtScrip.Text.Trim().Length == 0)
                {
                    this.RaiseErrorMessage("Select the Scrip...");
                    valid = true;
                }
                else if (this.txtPrice.Text.Trim().Length == 0)
                {
                    this.RaiseErrorMessage("Enter the Price...");
                    valid = true;
                }
                else if (this.txtTarget1.Text.Trim().Length == 0)
                {
                    this.RaiseErrorMessage("Enter the Target1...");
                    valid = true;
                }
                else if (this.txtTarget2.Text.Trim().Length == 0)
                {
                    this.RaiseErrorMessage("Enter the Target2...");
                    valid = true;
                }
                else if (this.txtStopLoss.Text.Trim().Length == 0)
                {
                    this.RaiseErrorMessage("Enter the Stoploss...");
                    valid = true;
                }
                else
                    valid = false;
            }
            catch (Exception err)
            {
                this.RaiseError("IsNotValidEntry: " + err.Message + "-->" + err.StackTrace);
            }

            return valid;
        }

        /// <summary>
        /// Only forwards the request to the host through OnShowScripClick; this control does not
        /// fill txtScrip itself.
        /// </summary>
        private void btnScrip_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                if (this.OnShowScripClick != null)
                    this.OnShowScripClick();
            }
            catch (Exception err)
            {
                this.RaiseError("btnScrip_Click: " + err.Message + "-->" + err.StackTrace);
            }
        }

        /// <summary>
        /// Green for buy and red for sell. The margin box, which turns a sell into "ShortSell", is
        /// hidden for buy and shown for sell. Only the buy branch checks chkAgstMargin for null.
        /// </summary>
        private void cboOrderType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (this.cboOrderType.SelectedIndex == 0)
                {
                    this.Background = new SolidColorBrush(System.Windows.Media.Colors.Green);
                    if (this.chkAgstMargin != null)
                        this.chkAgstMargin.Visibility = System.Windows.Visibility.Hidden;
                }
                else
                {
                    this.Background = new SolidColorBrush(System.Windows.Media.Colors.Red);
                    this.chkAgstMargin.Visibility = System.Windows.Visibility.Visible;
                }

            }
            catch (Exception err)
            {
                this.RaiseError("cboOrderType_SelectionChanged: " + err.Message + "-->" + err.StackTrace);
            }
        }

        private void btnCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                if (this.OnCloseClick != null)
                    this.OnCloseClick();
            }
            catch (Exception err)
            {
                this.RaiseError("btnCancel_Click: " + err.Message + "-->" + err.StackTrace);
            }
        }

        /// <summary>
        /// Each of the four price boxes passes its own TextBox and the key event to
        /// Validator.PriceValidator. Any exception it throws is caught and reported instead of
        /// breaking key input.
        /// </summary>
        private void txtPrice_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                Validator.PriceValidator(this.txtPrice, e);
            }
            catch (Exception err)
            {
                this.RaiseError("txtPrice_PreviewKeyDown: " + err.Message + "-->" + err.StackTrace);
            }
        }

        private void txtTarget1_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                Validator.PriceValidator(this.txtTarget1, e);
            }
            catch (Exception err)
            {
                this.RaiseError("txtTarget1_PreviewKeyDown: " + err.Message + "-->" + err.StackTrace);
            }
        }

        private void txtTarget2_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                Validator.PriceValidator(this.txtTarget2, e);
            }
            catch (Exception err)
            {
                this.RaiseError("txtTarget2_PreviewKeyDown: " + err.Message + "-->" + err.StackTrace);
            }
        }

        private void txtStopLoss_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                Validator.PriceValidator(this.txtStopLoss, e);
            }
            catch (Exception err)
            {
                this.RaiseError("txtStopLoss_PreviewKeyDown: " + err.Message + "-->" + err.StackTrace);
            }
        }

        /// <summary>
        /// The dictionaries are cleared before the messenger theme is added, so calling this again
        /// replaces the theme instead of stacking several copies.
        /// </summary>
        public void ApplyTheme()
        {
            try
            {
                this.Resources.MergedDictionaries.Clear();
                this.Resources.MergedDictionaries.Add(Themes.GetMsgrResourceDictionary());
            }
            catch (Exception err)
            {
                this.RaiseError("Apply Themes: " + err.Message + "-->" + err.StackTrace);
            }
        }

        private void btnScrip_PreviewKeyDown(object sender, KeyEventArgs e)
        { }

        /// <summary>
        /// Uses the exchange label's content and ScripCode. RaiseOnMarketDepthInvoke drops the
        /// request unless both hold a value.
        /// </summary>
        private void mkdep_Click(object sender, RoutedEventArgs e)
        {
            this.RaiseOnMarketDepthInvoke(this.lblExchange.Content.ToString(), this.ScripCode);
        }
        #region FOR HANDHELD
        /// <summary>
        /// to get scrip code
        /// </summary>
        public string ScripCode
        {
            get { return mScripCode; }
            set { mScripCode = value; }
        }
        #endregion      
        /// <summary>
        /// Pressing Space on the market depth element does the same as clicking it; every other key
        /// is ignored.
        /// </summary>
        private void mkdep_PreviewKeyDown(object sender, KeyEventArgs e)
        {
             if (e.Key == System.Windows.Input.Key.Space)
                this.RaiseOnMarketDepthInvoke(this.lblExchange.Content.ToString(), this.ScripCode);
        } 
    }
}
