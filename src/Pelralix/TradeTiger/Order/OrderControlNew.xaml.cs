/*
 * Handles events for an order-entry user control and keeps its fields in step with the chosen
 * exchange, product type, validity and advance order type. Changes to the product type or validity
 * combo boxes refill the order details through FillOrderDetail, then enable or disable quantity
 * fields for limit orders. Market-depth requests and the pre-open order command go out through
 * RaiseOnAction to any onActionHandler subscriber. Link clicks go out through onOpenLink or
 * OnOpenBigTradeTnC, and note links open information boxes. Key handlers treat Space like a click
 * and pass Return to EnterKeyIdentification, and most handlers log exceptions through ErrorLogger
 * instead of throwing them.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Automation.Peers;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using System.Windows.Forms.Integration;
using System.ComponentModel;
using Pelralix.TradeTiger.ReportServices;
using System.Windows.Markup;
using System.Windows.Controls.Primitives;
using Pelralix.TradeTiger.CustomMessageBox;
using System.Windows.Threading;
using DevExpress.Xpf.Core;
using SSMessageBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// Interaction logic for OrderControlNew.xaml
    /// </summary>
    public partial class OrderControlNew : UserControl, INotifyPropertyChanged, IComponentConnector
    {
        /// <summary>
        /// Shows the plan window for the current exchange and loads its result into the form as a
        /// Plan-type order. A null tuple means the window gave nothing back, so the method returns
        /// before the try block.
        /// </summary>
        private void OpenBigTrade()
        {
            Tuple<IPlan, PlanWindow> res = PlanService.Main.ShowPlanOrderWindow(this.m_value, null);
            if (res == null)
            {
                return;
            }

            try
            {
                IPlan ord = res.Item1;
                #region Initialize Plan window properties
                // With no plan returned, the window outcome decides what happens. Create loads an
                // empty plan, PlaceOrder and UpdateOrder return without touching the form, and any
                // other outcome matches no case and changes nothing.
                if (ord == null)
                {
                    PlanWindow planWindow = res.Item2;
                    switch (planWindow)
                    {
                        case PlanWindow.Create:
                            {
                                this.FillOrderDetail(this.m_value, AdvOrderType.Normal, MessageConstants.Type_Plan, null, false, false, null);
                                break;
                            }

                        case PlanWindow.PlaceOrder:
                        case PlanWindow.UpdateOrder:
                            {
                                return;
                            }
                    }
                }
                else
                {
                    // A returned plan is passed as the source object, so the form is filled from
                    // that plan rather than left empty.
                    this.FillOrderDetail(this.m_value, AdvOrderType.Normal, MessageConstants.Type_Plan, ord, false, false, null);
                }

                #endregion
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Write(Pelralix.TradeTiger.Global.GeneralEvents.Reference, "Order OpenBigTrade", ex.Message + "  --  " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Clearing depends on the context. For a normal-invoked limit order that is not a bracket,
        /// only FirstDelvDate is blanked and focus comes back to the control, and
        /// ResetInitialBracket is not called. Bracket limit orders, every other order type and
        /// every other invocation source go through ResetInitialBracket.
        /// </summary>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.InvokedFrom == OrderInvoke.Normal)
                {
                    if (this.OrderType == OrderType.Limit)
                    {
                        if (m_AdvanceOrderType == AdvOrderType.Bracket)
                        {
                            ResetInitialBracket();
                            return;
                        }
                        // The return after this step matters: without it the quantities and prices
                        // would also be zeroed by the ResetInitialBracket call below.
                        FirstDelvDate = string.Empty;
                        this.Focus();
                        return;
                    }
                }
                ResetInitialBracket();
            }
            catch (Exception ex)
            {
                ErrorLogger.Log(GeneralEvents.Reference, "btnClear_Click", ex.Message + "  --  " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Does nothing while the terminal is locked. Quantity, trigger price, disclosed quantity
        /// and limit price are zeroed only when the trigger-price editor is visible, but the popup
        /// is hidden in every case that is not locked.
        /// </summary>
        private void ResetInitialBracket()
        {
            try
            {
                if (Constants.IsTerminalLocked)
                    return;

                //To reset trigger price when clear clicked
                if (spinEditTriggerPrice.IsVisible)
                {
                    this.Quantity = 0;
                    this.TriggerPrice = decimal.Zero;
                    this.DisclosedQuantity = 0;
                    this.LimitPrice = decimal.Zero;
                }
                HidePopupOnClear();
            }
            catch (Exception ex)
            {
                ErrorLogger.Log(GeneralEvents.Reference, "btnClear_Click", ex.Message + "  --  " + ex.StackTrace);
            }
        }

        private void cmbValiditity_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Selection changes raised while IsChangingTheme is true are ignored, so applying
                // a theme does not re-run the advance order type logic or move focus.
                if (this.IsChangingTheme == true)
                    return;
                this.AdvOrderTypeChanged();
                FindTotalQtyValueFocus();
            }
            catch (Exception ex)
            {
                ErrorLogger.Log(GeneralEvents.Reference, "cmbValiditity_SelectionChanged : Problem occured in combobox selection changed event", ex.Message + "  --  " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Handles a product type change in one of two ways. The first way covers ROBO or iceberg
        /// orders on NSE CF/FO, or any product on MCX, NCDEX or BSECF: the form is refilled based
        /// on the product that was just left. Every other case moves focus, may force Day validity
        /// and reports the new layout through onToolWindowSizeChanged. Both paths then close the
        /// product popup when the highlight index is non-zero, and both reload the customer IDs.
        /// </summary>
        private void cmbProductType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (this.IsChangingTheme == true)
                    return;
                if ((this.ProductType == ProductType.ROBO && (m_value == Exchange.NSECF || m_value == Exchange.NSEFO))
                    || (IsIceBerg() == true && (m_value == Exchange.NSECF || m_value == Exchange.NSEFO))
                    || m_value == Exchange.MCX || m_value == Exchange.NCDEX || m_value == Exchange.BSECF)
                {
                    // The previous product defaults to MIS when RemovedItems is empty, as on the
                    // first selection. In that case switching to MIS causes no refill.
                    ProductType pt = ProductType.MIS;
                    if (e.RemovedItems.Count > 0)
                    {
                        pt = (ProductType)e.RemovedItems[0];
                    }
                    if (e.AddedItems.Count > 0)
                    {
                        // Refilling happens only when the product really changes and the control
                        // is not being resized. Re-selecting the same product, or a change raised
                        // during a resize, only applies the CNC rule and RememberMISLock below.
                        if ((ProductType)e.AddedItems[0] != pt && IsResizing == false)
                        {
                            // Example: on MCX, moving from BO to MIS refills with Normal, or with
                            // CoverOrder when advance types are visible and CoverOrder is the
                            // current one. A limit order then gets quantity rules: with complexity
                            // visible, disclosed quantity is set to 0, the plain quantity editor
                            // is turned off and the total and minimum quantity editors are turned
                            // on.
                            if (pt == ProductType.BO)
                            {
                                Exchange exg = m_value;
                                AdvOrderType advType = AdvOrderType.Normal;
                                if (IsAdvanceOrderTypeVisible(m_value) == true && m_AdvanceOrderType == AdvOrderType.CoverOrder)
                                {
                                    advType = m_AdvanceOrderType;
                                }
                                FillOrderDetail(exg, advType, MessageConstants.Type_Order, m_sliceOrder_obj, false, true, null);

                                if (this.OrderType == OrderType.Limit)
                                {
                                    if (ExchangeServices.IsComplexityVisible(m_value) == true)
                                    {
                                        ValidationsWhileChangingBoundToNormal(false, false);
                                        this.DisclosedQuantity = 0;
                                        spinEditQty.IsEnabled = false;
                                        spinEditTotalQty.IsEnabled = true;
                                        spinEditMinQty.IsEnabled = true;
                                    }
                                    else
                                    {
                                        ValidationsWhileChangingBoundToNormal(true, false);
                                    }
                                }
                            }
                            else if (pt == ProductType.ROBO)
                            {
                                // Leaving ROBO always refills with AdvOrderType.None and keeps no
                                // advance type.
                                FillOrderDetail(m_value, AdvOrderType.None, MessageConstants.Type_Order, m_sliceOrder_obj, false, false, null);

                                if (this.OrderType == OrderType.Limit)
                                {
                                    ValidationsWhileChangingBoundToNormal(true, false);
                                }
                            }
                            else
                            {
                                // For any other previous product, the current advance type is kept
                                // only if the exchange shows advance order types; otherwise None
                                // is used.
                                FillOrderDetail(m_value, IsAdvanceOrderTypeVisible(m_value) == true ? m_AdvanceOrderType : AdvOrderType.None, MessageConstants.Type_Order, m_sliceOrder_obj, false, false, null);

                                if (this.OrderType == OrderType.Limit)
                                {
                                    ValidationsWhileChangingBoundToNormal(true, false);
                                }
                            }
                        }

                    }
                    // CNC orders are forced to Day validity on this path as well as on the else
                    // path.
                    if (this.ProductType == ProductType.CNC)
                    {
                        this.ValidityType = OrderValidity.Day;
                    }
                    RememberMISLock();
                }
                else
                {
                    FindTotalQtyValueFocus();
                    if (this.ProductType == ProductType.CNC)
                    {
                        this.ValidityType = OrderValidity.Day;
                    }
                    onToolWindowSizeChanged(m_value, this.m_AdvanceOrderType, this.ProductType, this.OrderType, GetSelectedAdvanceOrderType(), ProductTypeCmbHighlightIndex);
                }
                // A non-zero highlight index means the product-type popup is open, so it is
                // destroyed once the selection is applied.
                if (ProductTypeCmbHighlightIndex != 0)
                {
                    DestroyProductTypePopup();
                }
                PBCustIDLoad();
            }
            catch (Exception ex)
            {
                ErrorLogger.Log(GeneralEvents.Reference, "cmbProducttype_SelectionChanged : Problem occured in producttype combobox selection changed event", ex.Message + "  --  " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Builds a market-depth key and raises it as an action. The key is the name of m_value
        /// followed by the symbol property for the given exchange, for example MCX with MCXSymbol
        /// "GOLD" gives "MCXGOLD". The symbol argument is overwritten on every path that continues.
        /// If the needed symbol property is null or empty, the method returns and no event is
        /// raised.
        /// </summary>
        private void RecallAndSetPosition(Exchange exchange, string symbol)
        {
            try
            {
                if (exchange == Exchange.MCX)
                {
                    if (string.IsNullOrEmpty(this.MCXSymbol))
                        return;
                    symbol = string.Concat(m_value.ToString(), this.MCXSymbol);
                }
                else if (exchange == Exchange.NCDEX)
                {
                    if (string.IsNullOrEmpty(this.NCDEXSymbol))
                        return;
                    symbol = string.Concat(m_value.ToString(), this.NCDEXSymbol);
                }
                else
                {
                    if (string.IsNullOrEmpty(this.DepthSymbol))
                        return;
                    symbol = string.Concat(m_value.ToString(), this.DepthSymbol);
                }
                // The event carries the exchange parameter's name, while the key prefix comes from
                // m_value. Callers here pass m_value for both, so the two agree.
                OrderEventArgs args = new OrderEventArgs(exchange.ToString(), symbol, Constants.MarketDepth);
                RaiseOnAction(this, args);
            }
            catch (Exception ex)
            {
                ErrorLogger.Log(GeneralEvents.Reference, "RecallAndSetPosition", ex.Message + "  --  " + ex.StackTrace);
            }
        }

        private void hyperMktDepth_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A mouse click, a Space press and a mouse-down on the depth text all lead to the
                // same RecallAndSetPosition call.
                RecallAndSetPosition(this.m_value, this.m_symbol);
            }
            catch (Exception ex)
            {
                ErrorLogger.Log(GeneralEvents.Reference, "hyperMktDepth_Click", ex.Message + "  --  " + ex.StackTrace);
            }
        }

        /// <summary>
        /// With no subscriber attached, the action is silently dropped.
        /// </summary>
        private void RaiseOnAction(object sender, OrderEventArgs e)
        {
            if (onActionHandler != null)
            {
                onActionHandler(sender, e);
            }
        }


        private void mkPreLod_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Space sends the pre-open order request, unless the terminal is locked. Non-B2B users
        /// raise the SetOrderType action and also run the same command through GeneralEvents, while
        /// B2B users only get an information box. Return goes to EnterKeyIdentification.
        /// </summary>
        private void mkPreLod_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Space)
                {
                    if (Constants.IsTerminalLocked == true)
                    {
                        return;
                    }
                    #region UserInfo Validation
                    if (StockInfo.UserType != Constants.UserType.B2B)
                    {
                        RaiseOnAction(this, new OrderEventArgs(string.Empty, string.Empty, AppConstants.SetOrderType));
                        GeneralEvents.Reference.ExecuteCommand(this, AppConstants.SetOrderType, true);
                    }
                    else
                    {
                        SSMessageBox.MessageBoxResult res = SSMessageBox.Show(Language.SendingMKTPRELOD, Language.Exchangewise, SSMessageBox.MessageBoxButton.OK, SSMessageBox.MessageBoxIcon.Information);
                    }

                    #endregion
                }
                else if (e.Key == Key.Return)
                {
                    EnterKeyIdentification(e, true);
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.Log(GeneralEvents.Reference, "mkPreLod_PreviewKeyDown", ex.Message + "  --  " + ex.StackTrace);
            }
        }

        private void hyperMktDepth_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Space)
                {
                    RecallAndSetPosition(this.m_value, this.m_symbol);
                }
                else if (e.Key == Key.Return)
                {
                    EnterKeyIdentification(e, true);
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.Log(GeneralEvents.Reference, "hyperMktDepth_PreviewKeyDown", ex.Message + "  --  " + ex.StackTrace);
            }
        }

        private void txtMktDepth_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                RecallAndSetPosition(this.m_value, this.m_symbol);
            }
            catch (Exception ex)
            {
                ErrorLogger.Log(GeneralEvents.Reference, "txtMktDepth_MouseDown", ex.Message + "  --  " + ex.StackTrace);
            }
        }

        /// <summary>
        /// KeyEventArgs derives from RoutedEventArgs, so the key event can be passed straight to
        /// the click handler.
        /// </summary>
        private void tbNoteLink_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                tbNoteLink_Click(sender, e);
            }
        }

        /// <summary>
        /// Picks a note to show. Bracket and cover orders get the bracket note. Normal orders on
        /// NSE CF/FO get the IOC note when validity is IOC, and otherwise the two-part note
        /// separated by a blank line. Normal orders on other exchanges get the note for other
        /// exchanges. Any other advance type shows nothing.
        /// </summary>
        private void tbNoteLink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.m_AdvanceOrderType == AdvOrderType.Bracket || this.m_AdvanceOrderType == AdvOrderType.CoverOrder)
                {
                    SSMessageBox.Show(Language.BracketOrderNote, Language.PelralixTradeTiger, SSMessageBox.MessageBoxButton.OK, SSMessageBox.MessageBoxIcon.Information);
                    return;
                }

                if (m_AdvanceOrderType == AdvOrderType.Normal)
                {
                    if (this.m_value == Exchange.NSECF || this.m_value == Exchange.NSEFO)
                    {
                        if (this.validity == OrderValidity.IOC)
                        {
                            // The three IOC note parts are joined with a line feed and a tab
                            // before each of the second and third parts, so they show as indented
                            // lines.
                            SSMessageBox.Show(String.Concat(new string[] { AppConstants.NoteIOCLink1, MessageConstants.lf, MessageConstants.tab, AppConstants.NoteIOCLink2, MessageConstants.lf, MessageConstants.tab, AppConstants.NoteIOCLink3 }), Language.PelralixTradeTiger, SSMessageBox.MessageBoxButton.OK, SSMessageBox.MessageBoxIcon.Information);
                        }
                        else
                        {
                            SSMessageBox.Show(String.Concat(String.Concat(AppConstants.NoteForLink1, Environment.NewLine, Environment.NewLine), AppConstants.NoteForLink2), Language.PelralixTradeTiger, SSMessageBox.MessageBoxButton.OK, SSMessageBox.MessageBoxIcon.Information);
                        }
                    }
                    else
                    {
                        SSMessageBox.Show(String.Concat(String.Concat(AppConstants.NoteForLinkOthers1, Environment.NewLine, Environment.NewLine), AppConstants.NoteForLinkOthers2), Language.PelralixTradeTiger, SSMessageBox.MessageBoxButton.OK, SSMessageBox.MessageBoxIcon.Information);
                    }
                }
            }

            catch (Exception ex)
            {
                ErrorLogger.Log(GeneralEvents.Reference, "tbNoteLink_Click", ex.Message + "  --  " + ex.StackTrace);
            }
        }

        private void tbNoteMargin_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                tbNoteMargin_Click(sender, e);
            }
        }

        private void tbNoteMargin_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SSMessageBox.Show(Language.MarginNote, Language.PelralixTradeTiger, SSMessageBox.MessageBoxButton.OK, SSMessageBox.MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                ErrorLogger.Log(GeneralEvents.Reference, "tbNoteMargin_Click", ex.Message + "  --  " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Each link handler passes a fixed link name with the Normal browser option to onOpenLink.
        /// With no subscriber, the click does nothing.
        /// </summary>
        private void tbBktLink_Click(object sender, RoutedEventArgs e)
        {
            if (onOpenLink != null)
            {
                onOpenLink(Constants.LinkName.BracketOrder, Constants.BrowserOption.Normal);
            }
        }

        /// <summary>
        /// Null sender and args are safe here because the click handler does not read them.
        /// </summary>
        private void tbBktLink_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
                tbBktLink_Click(null, null);
        }

        private void mkMax_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                mkMax_Click(sender, e);
            }
        }

        /// <summary>
        /// Passes the current ProductType to the OnOpenBigTradeTnC subscriber, if there is one.
        /// </summary>
        private void mkMax_Click(object sender, RoutedEventArgs e)
        {
            if (OnOpenBigTradeTnC != null)
            {
                OnOpenBigTradeTnC(ProductType);
            }
        }

        private void linkVTD_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                linkeVTD_Click(sender, e);
            }
        }

        private void linkeVTD_Click(object sender, RoutedEventArgs e)
        {
            if (onOpenLink != null)
            {
                onOpenLink(Constants.LinkName.ValueToday, Constants.BrowserOption.Normal);
            }
        }

        private void linkBKT_Click(object sender, RoutedEventArgs e)
        {
            if (onOpenLink != null)
            {
                onOpenLink(Constants.LinkName.BKTOrder, Constants.BrowserOption.Normal);
            }
        }

        private void linkBKT_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                linkBKT_Click(null, null);
            }
        }

        private void hypertsl_Click(object sender, RoutedEventArgs e)
        {
            if (onOpenLink != null)
            {
                onOpenLink(Constants.LinkName.TSLOrder, Constants.BrowserOption.Normal);
            }
        }

        private void hypertsl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
                hypertsl_Click(null, null);
        }

        private void tbTSLLink_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
                tbTSLLink_Click(null, null);
        }

        private void tbTSLLink_Click(object sender, RoutedEventArgs e)
        {
            if (onOpenLink != null)
            {
                onOpenLink(Constants.LinkName.TrailingStopLossOrder, Constants.BrowserOption.Normal);
            }
        }

        /// <summary>
        /// Only TextBox senders are filtered. The key check itself is done by
        /// CommonHelper.AllowOnlyNonDecimal, and any other sender type passes through unchanged.
        /// </summary>
        private void PriceValidation_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                TextBox TB = sender as TextBox;
                if (TB != null)
                {
                    CommonHelper.AllowOnlyNonDecimal(TB, e);

                }
            }
            catch (Exception ex)
            {
                ErrorLogger.Log(GeneralEvents.Reference, null, ex);
            }
        }

        /// <summary>
        /// Clearing PressedKey on focus loss and on mouse-down means the next key press in the
        /// customer-ID box starts from an empty value.
        /// </summary>
        private void cmbPBCustID_LostFocus(object sender, RoutedEventArgs e)
        {
            cmbPBCustID.PressedKey = string.Empty;
        }

        private void cmbPBCustID_MouseDown(object sender, MouseButtonEventArgs e)
        {
            cmbPBCustID.PressedKey = string.Empty;
        }

        /// <summary>
        /// Scrolls the customer-ID list with the key. Function keys are also converted by name to
        /// WinForms Keys, so Key.F5 becomes "F5" and then Keys.F5, and sent to the global
        /// function-key handler. A key name with no matching WinForms value makes Enum.Parse throw,
        /// and the exception is logged.
        /// </summary>
        private void cmbPBCustID_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                CommonHelper.ScrollingWith_KeyDown(cmbPBCustID, e, false);
                if (DifferentiationHelper.IsFunctionKeys(e) == true)
                {
                    System.Windows.Forms.Keys keys = (System.Windows.Forms.Keys)Enum.Parse(typeof(System.Windows.Forms.Keys), e.Key.ToString());
                    bool handled = GeneralEvents.Reference.ExecuteFunctionKeys(this, keys);
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.Log(GeneralEvents.Reference, "cmbPBCustID_KeyDown", ex.Message + "  --  " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Wraps RefreshControls so that a failure is logged and does not reach the caller.
        /// </summary>
        private void RefreshOrderWindow()
        {
            try
            {
                RefreshControls();
            }
            catch (Exception ex)
            {
                ErrorLogger.Log(GeneralEvents.Reference, "RefreshOrderWindow", ex.Message + "  --  " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Sets which advance order types can be picked for an exchange. NSE CF/FO allow all but
        /// Bracket, MCX and NCDEX allow all but Bracket and CoverOrder, and other exchanges allow
        /// only None. Each item must be a ComboBoxItem with an AdvOrderType tag. A failed cast is
        /// logged and stops the loop, so items already visited keep their new state.
        /// </summary>
        private void SpecificExchangeChange(Exchange exchange)
        {
            try
            {
                if (exchange == Exchange.NSECF || exchange == Exchange.NSEFO)
                {
                    foreach (ComboBoxItem item in cmbAdavanceOrderTypes.Items)
                    {
                        if ((AdvOrderType)item.Tag == AdvOrderType.Bracket)
                        {
                            item.IsEnabled = false;
                        }
                        else
                        {
                            item.IsEnabled = true;
                        }
                    }
                }
                else if (exchange == Exchange.MCX || exchange == Exchange.NCDEX)
                {
                    foreach (ComboBoxItem item in cmbAdavanceOrderTypes.Items)
                    {
                        AdvOrderType advType = (AdvOrderType)item.Tag;
                        if (advType == AdvOrderType.Bracket || advType == AdvOrderType.CoverOrder)
                        {
                            item.IsEnabled = false;
                        }
                        else
                        {
                            item.IsEnabled = true;
                        }
                    }
                }
                else
                {
                    foreach (ComboBoxItem item in cmbAdavanceOrderTypes.Items)
                    {
                        if ((AdvOrderType)item.Tag == AdvOrderType.None)
                        {
                            item.IsEnabled = true;
                        }
                        else
                        {
                            item.IsEnabled = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.Log(GeneralEvents.Reference, "SpecificExchangeChange", ex.Message + "  --  " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Gets the order's symbol in the order-book context and fills the form through the
        /// symbol-only FillOrderDetail overload.
        /// </summary>
        public void SquareOffBKTCOVOrder(OrderServices.IOrder ord)
        {
            try
            {
                string symbol = OrderService.GetSymbol(ord, OrderInvoke.OrderBook, false);
                FillOrderDetail(symbol);
            }
            catch (Exception ex)
            {
                ErrorLogger.Log(GeneralEvents.Reference, "SquareOffBKTCOVOrder", ex.Message + "  --  " + ex.StackTrace);
            }
        }

        /// <summary>
        /// The setter is private and only stores the field. No PropertyChanged is raised here, so
        /// bindings see a new value only if a notification is raised somewhere else.
        /// </summary>
        public bool IsPrevEnabled
        {
            get { return isPrevEnabled; }
            private set { isPrevEnabled = value; }
        }
        public bool IsMarginEnabled
        {
            get { return isMarginEnabled; }
            private set { isMarginEnabled = value; }
        }
    }
}
