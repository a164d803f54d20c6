/*
 * A WPF dialog that shows an order for the user to confirm, then closes with DialogResult true on
 * confirm and returns false from the Back button. Before showing it, the caller sets the Order,
 * TrailStartPrice, Orderinvoke and CurrentTick properties. Window_Loaded reads them to choose the
 * title, size the mandate rows, and add an underlying-mismatch warning with a contract hyperlink.
 * When Constants.IsNewOrderControl is set, Window_Loaded also chooses label visibility and builds
 * the bound OrderConfirmation itself. Otherwise callers use SetData and UpdateVisibility for those
 * jobs. Most handlers log exceptions through TraceWriter rather than letting them escape.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Navigation;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// Interaction logic for OrderConfirmationWindow.xaml
    /// </summary>
    public partial class OrderConfirmationWindow : Window
    {
        #region Variable

        /// <summary>
        /// Kept from construction and used in Window_Loaded, where it is passed to the
        /// OrderConfirmation built there, but only when Constants.IsNewOrderControl is set.
        /// </summary>
        private string _splitOrderDetails;

        #endregion Variable

        #region Constructor

        /// <summary>
        /// The split details are stored before InitializeComponent. Nothing reads them until
        /// Window_Loaded, so their order relative to the XAML setup does not matter.
        /// </summary>
        public OrderConfirmationWindow(string splitOrderDetails)
        {
            _splitOrderDetails = splitOrderDetails;
            InitializeComponent();


            // Only the GalvetroModel user keeps the first mandate row at its XAML Auto height;
            // every other user gets a zero-height row, so nothing placed in that row shows.
            if (Constants.MyUser != Constants.User.GalvetroModel)
                rwPhysicalInternetMandate.Height = new GridLength(0);
        }

        #endregion Constructor

        #region Public Property

        /// <summary>
        /// The order being confirmed. Window_Loaded reads it for the title, the mandate rows and
        /// the labels, so set it before the window is shown. If it is null, the inner try in
        /// Window_Loaded catches and logs the dereference, and SetLabelVisibility returns early.
        /// </summary>
        public OrderServices.IOrder Order { private get; set; }

        /// <summary>
        /// Passed to OrderConfirmation, and in SetLabelVisibility used as the stop-loss when a
        /// BracketSLTP order's ChildSLPrice is 0.
        /// </summary>
        public decimal TrailStartPrice { private get; set; }

        /// <summary>
        /// Chooses the title, and decides whether the second mandate row is shown at all. Order,
        /// BracketEdit and OCOEdit collapse that row.
        /// </summary>
        public OrderInvoke Orderinvoke { private get; set; }

        /// <summary>
        /// Optional. Only read for BFO/NFO new orders, where a trimmed UniqueID equal to "532"
        /// brings up the mismatch warning. When it is null, the warning is skipped.
        /// </summary>
        public TickDetail CurrentTick { private get; set; }

        #endregion Public Property

        #region Public Method

        /// <summary>
        /// Set data Order confirmation window
        /// </summary>
        /// <param name="orderConfirmation"></param>
        public void SetData(OrderConfirmation orderConfirmation)
        {
            // Call Dispatcher to assign label data into Order confirmation window
            if (Dispatcher.CheckAccess() == false)
                Dispatcher.BeginInvoke((ThreadStart)delegate()
                {
                    // Called off the UI thread, the assignment is queued with BeginInvoke and not
                    // awaited. DataContext may therefore change after SetData has returned.
                    DataContext = orderConfirmation;
                });
            else
                DataContext = orderConfirmation;
        }

        /// <summary>
        /// Method for visibility design update form order type
        /// </summary>
        /// <param name="OrderType"></param>       
        /// /// <param name="validity"></param>
        public void UpdateVisibility(Constants.OrderTradeType OrderType, string validity,Constants.NewOrderStatus newOrderStatus, decimal trailingStartPrice)
        {
            // Order types with no case here leave every price, trigger and worst-price row at its
            // current visibility. The Dealer and validity checks below still run for them.
            switch (OrderType)
            {
                case Constants.OrderTradeType.Ordinary:
                case Constants.OrderTradeType.OCO:
                case Constants.OrderTradeType.TSL:
                case Constants.OrderTradeType.Cover:
                case Constants.OrderTradeType.OverNightOrder:
                case Constants.OrderTradeType.AMO:
                    {
                        txtPrice.Visibility = Visibility.Collapsed;
                        txtPriceAmt.Visibility = Visibility.Collapsed;
                        txtTrigPrice.Visibility = Visibility.Collapsed;
                        txtTrigPriceAmt.Visibility = Visibility.Collapsed;
                        txtDiscLive.Visibility = Visibility.Collapsed;
                        txtDiscLiveAmt.Visibility = Visibility.Collapsed;
                        txtWorstprice.Visibility = Visibility.Collapsed;
                        txtWorstPriceAmt.Visibility = Visibility.Collapsed;
                        txtTradeDetailsMsg.Visibility = Visibility.Collapsed;
                        txtTradeDetailsMsg1.Visibility = Visibility.Collapsed;
                        break;
                    }
                case Constants.OrderTradeType.Bracket:
                    {
                        txtPrice.Visibility = Visibility.Visible;
                        txtPriceAmt.Visibility = Visibility.Visible;
                        txtTrigPrice.Visibility = Visibility.Collapsed;
                        txtTrigPriceAmt.Visibility = Visibility.Collapsed;
                        txtDiscLive.Visibility = Visibility.Visible;
                        txtDiscLiveAmt.Visibility = Visibility.Visible;
                        txtWorstprice.Visibility = Visibility.Collapsed;
                        txtWorstPriceAmt.Visibility = Visibility.Collapsed;
                        txtTradeDetailsMsg.Visibility = Visibility.Collapsed;
                        txtTradeDetailsMsg1.Visibility = Visibility.Collapsed;
                        break;
                    }
                case Constants.OrderTradeType.BracketSLTP:
                    {
                        // Revise always shows the price row. Edit shows it only when a trailing
                        // start price was given, so Edit with 0 falls to the collapsed branch.
                        if (newOrderStatus == Constants.NewOrderStatus.Revise)
                        {
                            txtPrice.Visibility = Visibility.Visible;
                            txtPriceAmt.Visibility = Visibility.Visible;
                        }

                        else if (trailingStartPrice != 0 && newOrderStatus == Constants.NewOrderStatus.Edit)
                        {
                            txtPrice.Visibility = Visibility.Visible;
                            txtPriceAmt.Visibility = Visibility.Visible;

                        }
                        else
                        {
                            txtPrice.Visibility = Visibility.Collapsed;
                            txtPriceAmt.Visibility = Visibility.Collapsed;
                        }


                        txtTrigPrice.Visibility = Visibility.Visible;
                        txtTrigPriceAmt.Visibility = Visibility.Visible;
                        txtDiscLive.Visibility = Visibility.Collapsed;
                        txtDiscLiveAmt.Visibility = Visibility.Collapsed;
                        txtWorstprice.Visibility = Visibility.Visible;
                        txtWorstPriceAmt.Visibility = Visibility.Visible;
                        txtTradeDetailsMsg.Visibility = Visibility.Visible;
                        txtTradeDetailsMsg1.Visibility = Visibility.Visible;
                        break;
                    }
            }

            // The disclosed-quantity row is hidden for Dealer users and shown for every other
            // user, whatever the order type.
            if (Constants.MyUser == Constants.User.Dealer)
            {
                txtPriceDisclosedQty.Visibility = Visibility.Collapsed;
                txtPriceDisclosedQtyAmt.Visibility = Visibility.Collapsed;
            }
            else
            {
                txtPriceDisclosedQty.Visibility = Visibility.Visible;
                txtPriceDisclosedQtyAmt.Visibility = Visibility.Visible;
            }

            // The validity rows are shown only for the three literal strings below. Null and any
            // other text collapse them.
            if (validity != null)
            {
                if (validity == "Language.GTC" || validity == "Language.GTCMultiDays" || validity == "Language.GTCMonthly")
                {
                    txtValidity.Visibility = Visibility.Visible;
                    txtValidityMsg.Visibility = Visibility.Visible;
                }
                else
                {
                    txtValidity.Visibility = Visibility.Collapsed;
                    txtValidityMsg.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                txtValidity.Visibility = Visibility.Collapsed;
                txtValidityMsg.Visibility = Visibility.Collapsed;
            }
        }
        #endregion Public Method

        #region Control

        /// <summary>
        /// To re-start timer on mouse move
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdOrderConfirmation_MouseMove(object sender, MouseEventArgs e)
        {
            // Each mouse move over the grid resets TimeoutHelper, so moving the mouse over the
            // dialog keeps the timer from running out.
            TimeoutHelper.Reset(0);
        }

        /// <summary>
        /// Apply selected theme
        /// </summary>
        /// <param name="themeData"></param>
        public void ApplyTheme(ResourceDictionary themeData)
        {
            // Clearing first leaves exactly one merged theme dictionary, so an earlier theme's
            // resources do not linger under the new one.
            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(themeData);
        }

        /// <summary>
        /// On Back button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a dialog shown with ShowDialog makes WPF close it. The open
            // check guards that assignment, and an exception from it is logged.
            try
            {
                if (WindowExtension.IsWindowOpen(this))
                {
                    DialogResult = false;
                }
            }
            catch (Exception ex)
            {
                TraceWriter.WriteTrace(GeneralEvents.Reference, this, Convert.ToString(ex));
            }

        }

        /// <summary>
        /// On Confirm button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnConfirm_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (WindowExtension.IsWindowOpen(this))
                {
                    // DialogResult true is what the caller of ShowDialog sees as a confirmation.
                    DialogResult = true;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                TraceWriter.WriteTrace(GeneralEvents.Reference, this, Convert.ToString(ex));
            }

        }

        #endregion Control

        #region Window Events

        /// <summary>
        /// Works on the preview event, so the keys are handled before the focused button sees them.
        /// Return confirms unless the Back button has focus, in which case it only closes. Escape
        /// closes without setting DialogResult.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                switch (e.Key)
                {
                    case Key.Return:
                        {
                            if (WindowExtension.IsWindowOpen(this))
                            {
                                // With Back focused, Return closes the window without confirming,
                                // which matches pressing Back.
                                if (!btnBack.IsFocused)
                                    DialogResult = true;

                                this.Close();
                            }
                            break;
                        }

                    case Key.Escape:
                        {
                            if (WindowExtension.IsWindowOpen(this))
                                this.Close();

                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                TraceWriter.WriteTrace(GeneralEvents.Reference, this, Convert.ToString(ex));
            }
        }

        /// <summary>
        /// The outer try covers the labels, data context and focus. The inner try lets a failure in
        /// the title or mandate layout be logged while the rest of the setup still runs.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                try
                {
                    #region Update Header

                    // Order and Modify get fixed titles. Every other invoke kind goes to the
                    // default, which reads Order.OrderType and so needs Order to be set.
                    switch (Orderinvoke)
                    {
                        case OrderInvoke.Order:
                            this.Title = "lang_Order_Confirmation";
                            break;
                        case OrderInvoke.Modify:
                            this.Title = "lang_Order_Modify_Confirmation";
                            break;
                        default:
                            this.Title = string.Format("Language.Group_Order_Confirmation", Order.OrderType.ToString(), "Language.Version");
                            break;
                    }
                    #endregion Update Header

                    //Update color
                    this.Background = ThemeConstant.CONFIRMORDER_WINDOW_BACKGROUND;

                    ////To resize the coloumn
                    if (Orderinvoke != OrderInvoke.Order && Orderinvoke != OrderInvoke.BracketEdit && Orderinvoke != OrderInvoke.OCOEdit)
                    {
                        // New CS or DS orders get a 50-high second mandate row. The exchange then
                        // chooses the note text. For exchanges other than NSE, BSE, BFO, NFO and
                        // NSECD, the row opens but tIpManual keeps its previous text.
                        if (Order.OrderType == OrderType.New && (Order.ProductType == ProductType.CS || (Order.ProductType == ProductType.DS)))
                        {
                            // Set physical internet mandate visibility
                            wrpPhysicalInternetMandateTwo.Height = new GridLength(50);

                            // NSE, BSE, BFO and NFO share one note built from the product type. Of
                            // these, only BFO and NFO can add the mismatch warning.
                            if (Order.Exchange == Exchange.NSE || Order.Exchange == Exchange.BSE || Order.Exchange == Exchange.BFO || Order.Exchange == Exchange.NFO)
                            {
                                tIpManual.Text = "lang_Manual_Check" + Order.ProductType.ToString() + "lang_underlay_holding" + Environment.NewLine +
                                                  "lang_SkipUDId" + Environment.NewLine + "lang_manual_follow";
                                // IsNullOrEmpty is checked first so that Trim is never called on a
                                // null UniqueID. A value such as " 532 " still matches after
                                // trimming.
                                if ((Order.Exchange == Exchange.BFO || Order.Exchange == Exchange.NFO) && CurrentTick != null && string.IsNullOrEmpty(CurrentTick.UniqueID) == false && CurrentTick.UniqueID.Trim() == "532")
                                {
                                    UnderlyingMaterialmistmatchWarning();
                                }
                            }
                            else if (Order.Exchange == Exchange.NSECD)
                            {
                                tIpManual.Text = "lang_Manual_Check" + Order.ProductType.ToString() + "lang_underlay_holding" + Environment.NewLine +
                                                  "lang_SkipUDId" + Environment.NewLine + "lang_manual_follow";
                            }
                        }
                        else if (Order.OrderType == OrderType.New && Order.ProductType == ProductType.MTF && Order.BuySell == BuySellType.Buy)
                        {
                            // A new MTF buy needs a taller row, 145, for the eight-line note set
                            // just below.
                            wrpPhysicalInternetMandateTwo.Height = new GridLength(145);

                            tIpManual.Text = "lang_Buy_Note_Line1" + Environment.NewLine + "lang_Buy_Note_Line2" + Environment.NewLine +
                                              "lang_Buy_Note_Line3" + Environment.NewLine + "lang_Buy_Note_Line4" + Environment.NewLine +
                                              "lang_Buy_Note_Line5" + Environment.NewLine + "lang_Buy_Note_Line6" + Environment.NewLine +
                                              "lang_Buy_Note_Line7" + Environment.NewLine + "lang_Buy_Note_Line8";
                        }
                        else if (Order.OrderType == OrderType.New && (Order.Exchange == Exchange.BFO || Order.Exchange == Exchange.NFO) && CurrentTick != null && string.IsNullOrEmpty(CurrentTick.UniqueID) == false && CurrentTick.UniqueID.Trim() == "532")
                        {
                            // Reached for new BFO/NFO orders whose product is neither CS/DS nor
                            // MTF buy. Here the warning is added without changing the second
                            // mandate row's height.
                            UnderlyingMaterialmistmatchWarning();
                        }
                    }
                    else
                    {
                        // Order, BracketEdit and OCOEdit invocations never show the second mandate
                        // row.
                        wrpPhysicalInternetMandateTwo.Height = new GridLength(0);
                    }
                }
                catch (Exception ex)
                {
                    // Logging here rather than rethrowing lets label setup, binding and focus
                    // below still happen after a layout failure.
                    TraceWriter.WriteTrace(GeneralEvents.Reference, this, Convert.ToString(ex));
                }

                #region With IsNewOrderControl

                //Create base price label line for with IsNewOrderControl
                if (Constants.IsNewOrderControl)
                {
                    // Labels are set before DataContext is assigned. SetLabelVisibility reads the
                    // Order property directly, and that is the same object passed in here.
                    SetLabelVisibility(Order);

                    // This replaces whatever SetData assigned earlier. A SetData call still queued
                    // on the dispatcher could later overwrite it.
                    this.DataContext = new OrderConfirmation(Order, TrailStartPrice, _splitOrderDetails);
                }

                #endregion With IsNewOrderControl

                //Focus on confirm button
                if (Dispatcher.CheckAccess() == false)
                    Dispatcher.BeginInvoke((ThreadStart)delegate()
                    {
                        // Focus goes to Confirm, so that is the button under the keyboard when the
                        // dialog opens.
                        btnConfirm.Focus();
                    });
                else
                    btnConfirm.Focus();
            }
            catch (Exception ex)
            {
                TraceWriter.WriteTrace(GeneralEvents.Reference, this, Convert.ToString(ex));
            }
        }

        #endregion Window Events
        /// <summary>
        /// Builds the mismatch message in tblkmandate as plain text followed by a hyperlink to
        /// WebLinks.PhysicalMandateContract. Clicks on the link are routed to
        /// hyperlink_RequestNavigate.
        /// </summary>
        private void UnderlyingMaterialmistmatchWarning()
        {
            try
            {
                // GridLength(0, Auto) gives an Auto row; the 0 is ignored for Auto. The row then
                // sizes to the warning text.
                rwMismatchWarning.Height = new GridLength(0, GridUnitType.Auto);
                Run warningText = new Run("lang_Underlying_Mismatch_Warning");
                Hyperlink contractLink = new Hyperlink(new Run("lang_Click_Here"));
                // new Uri throws if the configured link is not an absolute URI. The catch below
                // logs it, and the row may then be open without its text.
                contractLink.NavigateUri = new Uri(WebLinks.PhysicalMandateContract);
                contractLink.RequestNavigate += hyperlink_RequestNavigate;
                // Inlines are cleared first, so calling this twice, as both Window_Loaded branches
                // can, does not duplicate the message.
                tblkmandate.Inlines.Clear();
                tblkmandate.Inlines.Add(warningText);
                tblkmandate.Inlines.Add(contractLink);
            }
            catch (Exception ex)
            {
                TraceWriter.WriteTrace(GeneralEvents.Reference, this, Convert.ToString(ex));
            }
        }
        #region Assistant Methods

        /// <summary>
        /// To update visibility of the line
        /// </summary>
        /// <param name="e"></param>
        private void SetLabelVisibility(OrderServices.IOrder e)
        {
            // With no order there is nothing to decide, and every row keeps its XAML visibility,
            // including the TnC message.
            if (e == null)
                return;

            // Hidden by default. Only the GTC branches at the end of this method show it again.
            txtTncMsg.Visibility = Visibility.Collapsed;

            decimal StopLoss;
            switch (e.AdvOrderType)
            {
                case AdvOrderType.Bracket:
                case AdvOrderType.TSL:
                case AdvOrderType.BracketSLTP:
                    StopLoss = 0;
                    if (e.AdvOrderType == AdvOrderType.BracketSLTP)
                    {
                        var bracketTSLOrder = e as IBracketTSLOrder;
                        // Example: ChildSLPrice 0 with TrailStartPrice 12.5 gives StopLoss 12.5,
                        // and the price row shows. If both are 0, or the order is not an
                        // IBracketTSLOrder, StopLoss stays 0 and the price row collapses.
                        if (bracketTSLOrder != null) StopLoss = bracketTSLOrder.ChildSLPrice == 0 ? TrailStartPrice : bracketTSLOrder.ChildSLPrice;
                    }

                    // For Bracket and TSL, StopLoss is always 0 here, so this condition is false
                    // and their price rows collapse.
                    if (e.AdvOrderType == AdvOrderType.BracketSLTP && StopLoss != 0)
                    {
                        txtPrice.Visibility = Visibility.Visible;
                        txtPriceAmt.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        txtPrice.Visibility = Visibility.Collapsed;
                        txtPriceAmt.Visibility = Visibility.Collapsed;
                    }

                    txtDiscLive.Visibility = Visibility.Collapsed;
                    txtTrigPrice.Visibility = Visibility.Visible;
                    txtWorstprice.Visibility = Visibility.Visible;
                    txtTradeDetailsMsg.Visibility = Visibility.Visible;
                    txtDiscLiveAmt.Visibility = Visibility.Collapsed;
                    txtTrigPriceAmt.Visibility = Visibility.Visible;
                    txtWorstPriceAmt.Visibility = Visibility.Visible;
                    txtTradeDetailsMsg1.Visibility = Visibility.Visible;
                    // On NFO and BFO the trade-detail messages and disclosed rows are hidden. TSL
                    // also hides the trigger rows, but its worst-price rows stay visible.
                    if (e.Exchange == Exchange.NFO || e.Exchange == Exchange.BFO)
                    {
                        txtDiscLive.Visibility = Visibility.Collapsed;
                        txtTradeDetailsMsg.Visibility = Visibility.Collapsed;
                        txtTradeDetailsMsg1.Visibility = Visibility.Collapsed;
                        txtDiscLiveAmt.Visibility = Visibility.Collapsed;
                        if (e.AdvOrderType == AdvOrderType.TSL)
                        {
                            txtDiscLive.Visibility = Visibility.Collapsed;
                            txtTrigPrice.Visibility = Visibility.Collapsed;
                            txtTradeDetailsMsg.Visibility = Visibility.Collapsed;
                            txtTradeDetailsMsg1.Visibility = Visibility.Collapsed;
                            txtTrigPriceAmt.Visibility = Visibility.Collapsed;
                            txtDiscLiveAmt.Visibility = Visibility.Collapsed;
                        }
                        // This break leaves the switch, so derivative orders never reach the
                        // equity DS check below.
                        break;
                    }

                    // Reads the Order property rather than e. From Window_Loaded, both refer to
                    // the same order.
                    if (Utility.IsEquityExchange(Order.Exchange) && Order.ProductType == ProductType.DS)
                    {
                        txtTradeDetailsMsg.Visibility = Visibility.Collapsed;
                        txtTradeDetailsMsg1.Visibility = Visibility.Collapsed;
                    }
                    break;


                case AdvOrderType.Ordinary:
                    txtPrice.Visibility = Visibility.Collapsed;
                    txtDiscLive.Visibility = Visibility.Collapsed;
                    txtTrigPrice.Visibility = Visibility.Collapsed;
                    txtWorstprice.Visibility = Visibility.Collapsed;
                    txtTradeDetailsMsg.Visibility = Visibility.Collapsed;
                    txtPriceAmt.Visibility = Visibility.Collapsed;
                    txtDiscLiveAmt.Visibility = Visibility.Collapsed;
                    txtTrigPriceAmt.Visibility = Visibility.Collapsed;
                    txtWorstPriceAmt.Visibility = Visibility.Collapsed;
                    txtTradeDetailsMsg1.Visibility = Visibility.Collapsed;
                    break;

                // OCO shows the price and disclosed-live rows and hides the trigger, worst-price
                // and trade-detail rows. This is the reverse of the bracket family's layout.
                case AdvOrderType.OCO:
                    txtPrice.Visibility = Visibility.Visible;
                    txtDiscLive.Visibility = Visibility.Visible;
                    txtTrigPrice.Visibility = Visibility.Collapsed;
                    txtWorstprice.Visibility = Visibility.Collapsed;
                    txtTradeDetailsMsg.Visibility = Visibility.Collapsed;
                    txtPriceAmt.Visibility = Visibility.Visible;
                    txtDiscLiveAmt.Visibility = Visibility.Visible;
                    txtTrigPriceAmt.Visibility = Visibility.Collapsed;
                    txtWorstPriceAmt.Visibility = Visibility.Collapsed;
                    txtTradeDetailsMsg1.Visibility = Visibility.Collapsed;
                    break;
            }

            // Applied after the order-type switch, so every order type ends with the
            // disclosed-quantity row set by user role alone.
            if (Constants.MyUser == Constants.User.Dealer)
            {
                txtPriceDisclosedQtyAmt.Visibility = Visibility.Collapsed;
                txtPriceDisclosedQty.Visibility = Visibility.Collapsed;
            }
            else
            {
                txtPriceDisclosedQtyAmt.Visibility = Visibility.Visible;
                txtPriceDisclosedQty.Visibility = Visibility.Visible;
            }

            // Order validities other than GTC and GTDate fall to the default, which hides both
            // validity rows.
            switch (e.Validity)
            {
                case OrderValidity.GTC:
                case OrderValidity.GTDate:
                    txtValidity.Visibility = Visibility.Visible;
                    txtValidityMsg.Visibility = Visibility.Visible;
                    // GTDate shows the validity rows but never the TnC link. Only GTC goes on to
                    // the exchange checks.
                    if (e.Validity == OrderValidity.GTC)
                    {
                        if (e.Exchange == Exchange.NSE || e.Exchange == Exchange.BSE)
                        {
                            // For NSE or BSE, the equity TnC link is used only when EQMYGTDMaxDays
                            // is exactly 180 and the link is non-empty. Otherwise control goes on
                            // to the NFO check, which fails for these exchanges.
                            if (Constants.EQMYGTDMaxDays == 180)
                            {
                                if (!string.IsNullOrEmpty(WebLinks.EQTNCLink))
                                {
                                    hpTNC.Tag = WebLinks.EQTNCLink;
                                    txtTncMsg.Visibility = Visibility.Visible;
                                    // Return and break have the same effect here, because the
                                    // switch is the method's last statement.
                                    return;
                                }
                            }
                        }
                        // NFO GTC orders use the separate TNCLink. BFO, NSECD and the rest never
                        // show the TnC message.
                        if (e.Exchange == Exchange.NFO)
                        {
                            if (!string.IsNullOrEmpty(WebLinks.TNCLink))
                            {
                                hpTNC.Tag = WebLinks.TNCLink;
                                txtTncMsg.Visibility = Visibility.Visible;
                                return;
                            }
                        }
                    }
                    break;
                // The default case also covers validities with no case here, so any new validity
                // value is collapsed.
                default:
                    txtValidity.Visibility = Visibility.Collapsed;
                    txtValidityMsg.Visibility = Visibility.Collapsed;
                    break;
            }
        }

        /// <summary>
        /// Hyperlink Navigate event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Opens the link's absolute URI through the shell. Unlike the other handlers, this one
            // has no try, so a failure from Process.Start goes to WPF's own handling.
            Process.Start(e.Uri.AbsoluteUri);
        }

        /// <summary>
        /// To manage tnc link click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void hpTNC_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The target comes from the Tag set in SetLabelVisibility, not from NavigateUri. A
                // sender that is not a Hyperlink is ignored.
                var link = sender as Hyperlink;
                if (link != null) Process.Start(Convert.ToString(link.Tag));
            }
            catch (Exception ex)
            {
                TraceWriter.WriteTrace(GeneralEvents.Reference, this, Convert.ToString(ex));
            }
        }


        #endregion Assistant Methods
    }
}
