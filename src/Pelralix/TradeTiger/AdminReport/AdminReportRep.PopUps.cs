/*
 * Turns report rows into order requests and message pop-ups for the admin report. Row handlers
 * build orders through PrepareOrder, send single orders through PopUpInvoker, and send batches
 * through OnProcessAllOrderNew after FilterPendingOrders has dropped any order whose client fails
 * the KYC check. Informational text goes through PopUpInvoker as a tuple with a true flag, the
 * message and no order, while order requests use a false flag and an empty message. Most handlers
 * catch every exception and log it through GeneralEvents instead of letting it reach the UI.
 */
namespace Pelralix.TradeTiger.AdminReport
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows;
    using System.Windows.Controls;

    using DevExpress.Xpf.Grid;

    using Pelralix.TradeTiger.CustomMessageBox;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.OrderServices;
    using Pelralix.TradeTiger.ReportServices;

    /// <summary>Interaction logic for AdminReportRep.xaml</summary>
    public partial class AdminReportRep
    {
        #region Events Handlers
        /// <summary>The btn Click_Click.</summary>
        /// <param name="sender">The sender parameter.</param>
        /// <param name="e">The e parameter.</param>
        private void btnClick_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Button and RadioButton are tested separately because a RadioButton is not a
                // Button, and a sender of any other type is ignored.
                var buttonSource = sender as Button;
                if (buttonSource != null)
                {
                    // The Tag must hold the exact name of a ReportOptions member; a missing Tag,
                    // or text that is not a member name, throws and is only logged by the catch
                    // below.
                    var reportName = (ReportOptions)Enum.Parse(typeof(ReportOptions), buttonSource.Tag.ToString());
                    this.HandleDataContext(reportName);
                }
                else
                {
                    var radioSource = sender as RadioButton;
                    if (radioSource != null)
                    {
                        var reportName = (ReportOptions)Enum.Parse(typeof(ReportOptions), radioSource.Tag.ToString());
                        this.HandleDataContext(reportName);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log("Error", ex.Message + "--" + ex.StackTrace);
            }
        }

        /// <summary>The invoke pop up order handler.</summary>
        /// <param name="order">The order parameter.</param>
        /// <param name="popUpOrderInvoke">The pop up order invoke parameter.</param>
        private void PopUpInvoker(IOrder order, OrderInvoke popUpOrderInvoke = OrderInvoke.Click)
        {
            // The call goes ahead only when both the handler and the order are non-null; otherwise
            // nothing happens and nothing is reported.
            if (this.u != null)
            {
                if (order != null)
                {
                    this.u(order, popUpOrderInvoke);
                }
            }
        }

        /// <summary>The gv ShowGridMenu event handler.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="GridMenuEventArgs"/> instance containing the event data.</param>
        private void gv_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            try
            {
                // Only column header menus are changed; for any other menu type, or no type at
                // all, the menu is left as it is.
                GridMenuType? gridMenuType = e.MenuType;
                if (!(
                          gridMenuType == GridMenuType.Column) ||
                          !gridMenuType.HasValue)
                {
                    return;
                }

                for (int i = 0; i < e.Items.Count; i++)
                {
                    // Items are matched by the exact text of their Content, so the check depends
                    // on the grid's menu captions as they are; an item with different text stays
                    // visible.
                    if (e.Items[i].Content.ToString() == "New Column" ||
                        e.Items[i].Content.ToString() == "New Band" ||
                        e.Items[i].Content.ToString() == "Hide Group By Box" ||
                        e.Items[i].Content.ToString() == "Select Fields..." ||
                        e.Items[i].Content.ToString() == "Summary Editor..." ||
                        e.Items[i].Content.ToString() == "Display Filter Editor...")
                    {
                        // Matching items are hidden rather than removed, so the loop index stays
                        // valid while it walks e.Items.
                        e.Items[i].IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log("Error", ex.Message + "--" + ex.StackTrace);
            }
        }
        #endregion

        #region Other Methods
        private void DoDeliveryTakeDelivery()
        {
        }

        /// <summary>The combobox position type selection changed.</summary>
        private void CBPositionTypeSelectionChanged()
        {
            try
            {
                int selectedIndex = this.bv.SelectedIndex;
                // Index 0 and every index other than 1 lead to no action.
                if (0 != selectedIndex)
                {
                    switch (selectedIndex)
                    {
                        case 1:
                            this.DoDeliveryTakeDelivery();
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log("Error", ex.Message + "--" + ex.StackTrace);
            }
        }

        /// <summary>Prepares the order of the row and shows it in the pop up.</summary>
        /// <param name="testQDrRow">The test QDrRow.</param>
        /// <param name="testQDrOrderType">The test QDr order type.</param>
        private void syncModifyCancelUserClickPopUp(DataRow testQDrRow, OrderType testQDrOrderType)
        {
            try
            {
                // PrepareOrder may return null, and then no pop-up is shown.
                var order = this.PrepareOrder(testQDrRow, testQDrOrderType, OrderInvoke.Click);
                if (order != null)
                {
                    // The OnModifyCancelOrder check only gates the call; the order itself is sent
                    // through PopUpInvoker, not through that event.
                    if (OnModifyCancelOrder != null)
                    {
                        // A false flag with an empty message marks the tuple as an order request
                        // rather than a text message.
                        Tuple<bool, string, IOrder> tupleMsg = Tuple.Create<bool, string, IOrder>(false, string.Empty, order);
                        this.PopUpInvoker(tupleMsg, OrderInvoke.Click);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log("Error", ex.ToString() + ex.StackTrace);
            }
        }

        /// <summary>Modifies all outstanding open and stop loss orders of the given rows.</summary>
        /// <param name="dataRows">The data rows.</param>
        private void ProcessAllOutstanding(DataRow[] dataRows)
        {
            try
            {
                // Check whether rows are selected or not
                if (dataRows.Length == 0)
                {
                    // An empty selection ends the method with no request and no message; a null
                    // array throws and is caught below.
                    return;
                }

                // Process and prepare order
                List<IOrder> orders = new List<IOrder>();
                foreach (DataRow testQDrRow in dataRows)
                {
                    // A null row ends the whole method, so the orders collected so far are never
                    // sent.
                    if (testQDrRow == null)
                    {
                        return;
                    }

                    var orderType = testQDrRow[AdminReportField.OrderDisplayTypeText.ConvertToString()].ToString().Trim();
                    IOrder orderNew = null;
                    // Only rows whose display type is open or stop loss, market or limit, are
                    // prepared as modify orders, and all other rows are skipped; for example, a
                    // row with OpenLmt is prepared and a row with any other text is not.
                    if (orderType.Equals(OrderDisplayTypesText.OpenMkt) ||
                         orderType.Equals(OrderDisplayTypesText.OpenLmt) ||
                         orderType.Equals(OrderDisplayTypesText.StopLossMkt) ||
                         orderType.Equals(OrderDisplayTypesText.StopLossLmt))
                    {
                        orderNew = this.PrepareOrder(testQDrRow, OrderType.ModifyOrder, OrderInvoke.Click, true);
                    }

                    if (orderNew != null)
                    {
                        orders.Add(orderNew);
                    }
                }

                // Send Request
                if (this.OnProcessAllOrderNew != null)
                {
                    // When no row qualifies, the user is told that every order is already
                    // processed, even if the selection held no open or stop loss orders.
                    if (orders.Count > 0)
                    {
                        var filteredOrderList = FilterPendingOrders(orders);
                        // Equal counts mean every order passed the KYC check, so the full list is
                        // sent without asking the user.
                        if (orders.Count == filteredOrderList.Count)
                        {
                            this.OnProcessAllOrderNew(orders, OrderType.ModifyOrder, OrderInvoke.Click);
                        }
                        else
                        {
                            // The user is asked only when some orders were dropped; answering No
                            // sends nothing, and Yes sends only the orders that passed the filter.
                            var msgboxResult = CustomMessageBox.Show("Some of your orders are already processed, do you want to retry for pending orders?", "Info", CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.MessageBoxIcon.Question);
                            if (msgboxResult == CustomMessageBox.MessageBoxResult.Yes)
                            {
                                this.OnProcessAllOrderNew(filteredOrderList, OrderType.ModifyOrder, OrderInvoke.Click);
                            }
                        }
                    }
                    else
                    {
                        var tupleMsg = Tuple.Create<bool, string, IOrder>(true, "All the orders have been processed already.", null);
                        this.PopUpInvoker(tupleMsg, OrderInvoke.Click);
                    }
                }
            }
            catch (ArgumentOutOfRangeException ex)
            {
                GeneralEvents.Reference.Log("Error", ex.ToString());
            }
            catch (ArgumentNullException ex)
            {
                GeneralEvents.Reference.Log("Error", ex.ToString());
            }
            catch (ArgumentException ex)
            {
                GeneralEvents.Reference.Log("Error", ex.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log("Error", ex.ToString());
            }
        }

        /// <summary>The handle common row double click.</summary>
        /// <param name="testQDrRow">The sender parameter.</param>
        private void WindowAdminReportDoubleMouseClick(DataRow testQDrRow)
        {
            if (testQDrRow != null)
            {
                // The exchange comes from the row's exchange text through GetExchange.
                Exchange exchange = testQDrRow[AdminReportField.Exch.ConvertToString()].ToString().GetExchange();
                if (exchange == Exchange.MCX || exchange == Exchange.NCDEX)
                {
                    // A CNC row on MCX or NCDEX gets a warning pop-up and no cancel order.
                    if (testQDrRow[AdminReportField.ProductType.ConvertToString()].ToString().Equals("CNC"))
                    {
                        var tupleMsg = Tuple.Create<bool, string, IOrder>(true, "Can not cancel MCX or NCDEX CNC orders in Product 'Delivery', Please cancel the order one by one.", null);
                        this.PopUpInvoker(tupleMsg, OrderInvoke.Click);
                        return;
                    }
                }

                // Any other row is prepared as a cancel order with server invocation and sent
                // without a null check on the order. This method has no try block, so an exception
                // from row access or PrepareOrder reaches the caller.
                var order = this.PrepareOrder(testQDrRow, OrderType.Cancel, OrderInvoke.Server);
                var tupleMessage = Tuple.Create<bool, string, IOrder>(false, string.Empty, order);
                this.PopUpInvoker(tupleMessage, OrderInvoke.Server);
            }
        }

        /// <summary>The common modify cancel user click popup.</summary>
        /// <param name="testQDrRow">The test qdr row.</param>
        private void ShowModifyCancelPopUp(List<DataRow> testQDrRow)
        {
            try
            {
                // An empty list ends the method with no message; a null list throws and is logged
                // below.
                if (testQDrRow.Count == 0)
                {
                    return;
                }

                // Check whether any MCX, CNC or Unbilled/Unconfirmed order exist if yes, show them
                // separate popi up because they can not be modified, process other all order
                List<IOrder> orders = new List<IOrder>();
                // Records that at least one MCX or NCDEX CNC row was skipped, so that the warning
                // is shown once however many such rows there are.
                bool isAlreadyMarkItem = false;
                foreach (DataRow dataRow in testQDrRow)
                {
                    // As in ProcessAllOutstanding, a null row ends the method and discards the
                    // orders gathered so far.
                    if (dataRow == null)
                    {
                        return;
                    }

                    var exchange = dataRow[AdminReportField.Exch.ConvertToString()].ToString().GetExchange();
                    // Rows whose broker status is exactly "Unconfirmed" are left out entirely: no
                    // order is prepared and the CNC flag is not set.
                    if (!dataRow[AdminReportField.BrokerStatus.ConvertToString()].ToString().Equals("Unconfirmed"))
                    {
                        if (dataRow[AdminReportField.ProductType.ConvertToString()].ToString().Equals("CNC"))
                        {
                            if (exchange == Exchange.MCX || exchange == Exchange.NCDEX)
                            {
                                // Both branches skip the row; the flag only needs setting the
                                // first time.
                                if (isAlreadyMarkItem)
                                {
                                    continue;
                                }

                                isAlreadyMarkItem = true;
                                continue;
                            }
                        }

                        IOrder order = null;
                        // The fourth argument passed to PrepareOrder here is the same true value
                        // used in ProcessAllOutstanding.
                        order = this.PrepareOrder(dataRow, OrderType.Cancel, OrderInvoke.Server, true);

                        if (order != null)
                        {
                            // The && binds tighter than ||, so an order is kept when its delivery
                            // type is "TD" and it is square-off or bracket, or when it is pro-plus
                            // with any delivery type. For example, a pro-plus order with a
                            // delivery type other than "TD" is kept, while a bracket order with
                            // that delivery type is dropped.
                            if (order.GetDeliveryType().Equals("TD") && (order.GetProductType().IsSquareOff() || order.GetProductType().IsBracketOrder()) || order.GetProductType().IsProPlusOrder())
                            {
                                orders.Add(order);
                            }
                        }
                    }
                }

                // The batch path runs only when a handler is attached and at least one order was
                // kept; otherwise the else branch shows text instead.
                if (this.OnProcessAllOrderNew != null && orders.Count > 0)
                {
                    // The CNC warning is shown before the request is sent, so the user sees why
                    // some selected rows were not included.
                    if (isAlreadyMarkItem)
                    {
                        var tupleMessage = Tuple.Create<bool, string, IOrder>(true, "Can not cancel MCX or NCDEX CNC orders in Product 'Delivery', Please cancel the order one by one.", null);
                        this.PopUpInvoker(tupleMessage, OrderInvoke.Click);
                    }

                    var filteredOrderList = FilterPendingOrders(orders);
                    if (orders.Count == filteredOrderList.Count)
                    {
                        this.OnProcessAllOrderNew(orders, OrderType.Cancel, OrderInvoke.Server);
                    }
                    else
                    {
                        // Without braces, the if statement covers only the single send call; No
                        // sends nothing.
                        if (CustomMessageBox.Show("Some of your orders are already cancelled, do you want to retry for pending orders?", "Info", CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.MessageBoxIcon.Question) == CustomMessageBox.MessageBoxResult.Yes)
                        this.OnProcessAllOrderNew(filteredOrderList, OrderType.Cancel, OrderInvoke.Server);
                    }
                }
                else
                {
                    // When no order was kept but CNC rows were skipped, only the CNC warning is
                    // shown, not the "already cancelled" message. The else branch also runs when
                    // orders were kept but no handler is attached.
                    if (isAlreadyMarkItem)
                    {
                        var tupleMessage = Tuple.Create<bool, string, IOrder>(true, "Can not cancel MCX or NCDEX CNC orders in Product 'Delivery', Please cancel the order one by one.", null);
                        this.PopUpInvoker(tupleMessage, OrderInvoke.Click);
                        return;
                    }

                    var tupleMessage1 = Tuple.Create<bool, string, IOrder>(true, "All the orders have been cancelled already.", null);
                    this.PopUpInvoker(tupleMessage1, OrderInvoke.Click);
                }
            }
            catch (ArgumentOutOfRangeException ex)
            {
                GeneralEvents.Reference.Log("Error", ex.ToString());
            }
            catch (ArgumentNullException ex)
            {
                GeneralEvents.Reference.Log("Error", ex.ToString());
            }
            catch (ArgumentException ex)
            {
                GeneralEvents.Reference.Log("Error", ex.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log("Error", ex.ToString());
            }
        }

        /// <summary>The is kyc mandatory.</summary>
        /// <param name="strClientCode">The str client code.</param>
        /// <returns>The is kyc mandatory.</returns>
        private bool IsKYCMandatory(string strClientCode)
        {
            try
            {
                // An empty or null client code skips the check and counts as passing.
                if (!string.IsNullOrEmpty(strClientCode))
                {
                    // The KYC lookup is called with false here, while FilterPendingOrders uses
                    // true for the same lookup.
                    if (!CKSValidationModuleHelper.GetKYCStatus(strClientCode, false, null).IsValid)
                    {
                        if (this.OnShowKYCMsg != null)
                        {
                            this.OnShowKYCMsg.Invoke(strClientCode);
                        }

                        // Returns false only after a failed KYC check, after raising OnShowKYCMsg
                        // when it has subscribers; every other path, including a caught exception,
                        // returns true.
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log("Error", ex.Message + "--" + ex.StackTrace);
            }

            return true;
        }

        /// <summary>The filter pending orders.</summary>
        /// <param name="orders">The orders.</param>
        /// <returns>The <see cref="List" />.</returns>
        private static List<IOrder> FilterPendingOrders(List<IOrder> orders)
        {
            // The result list is created before the try block, so an exception partway through
            // returns the orders that passed so far instead of throwing.
            List<IOrder> orderList = new List<IOrder>();
            try
            {
                for (int index = 0; index < orders.Count; index++)
                {
                    IOrder item = orders[index];
                    // Null entries are dropped, so a list that held nulls comes back shorter even
                    // when every client passes, and the callers then treat it as partly filtered.
                    if (item == null)
                    {
                        continue;
                    }

                    // Each order's client code is checked separately, so several orders for one
                    // client cause several lookups.
                    if (CKSValidationModuleHelper.GetKYCStatus(item.GetClientCode(), true, null).IsValid)
                    {
                        orderList.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log("Error", ex.Message + "--" + ex.StackTrace);
            }

            return orderList;
        }
        #endregion
    }
}
