/*
 * Handles the context menu and column setup of the cash order report grid. Cancel builds an order
 * from the grid row and hands it to ModifyOrder. Save exports the grid to a file and then puts the
 * grid's layout back. The column-populated handler restores a saved XML layout or applies a
 * default column order, then hides and pins columns. ModifyOrder reads the chosen row, fills in
 * bracket orders from the shared order report table, picks a channel and status, and passes the
 * result to the fw delegate: false for cancel, true for modify.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.CustomMessageBox;
using System.Data;
using System.Drawing.Printing;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using Constants = Pelralix.TradeTiger.Global.Constants;
using MessageBoxDialog = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;
using System.Xml.Serialization;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
using System.Windows.Controls.Primitives;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for CashReportWindowRep.xaml
    /// </summary>
    public partial class CashReportWindowRep : UserControl
    {
        #region UI Events

        /// <summary>
        /// Gets the grid by walking up from the menu item to the ContextMenu and then to the
        /// GridControl, so the menu must be that grid's own context menu. Any other parent gives a
        /// null reference, which the catch below logs. The order built by ModifyOrder is not used
        /// here.
        /// </summary>
        private void mnuCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MenuItem menuItem = sender as MenuItem;
                ContextMenu contextMenu = menuItem.Parent as ContextMenu;
                GridControl gridControl = contextMenu.Parent as GridControl;

                // The Constants.IsNewOrderControl flag picks the path. When set, the current row
                // is read as a DataRowView and converted with CreateMyCash. Otherwise the old
                // ModifyOrder overload reads the focused row handle of the grid directly.
                if (Pelralix.TradeTiger.Global.Constants.IsNewOrderControl)
                {
                    // If the current item is not a DataRowView, for example when no row is
                    // selected, nothing happens and no message is shown.
                    DataRowView dRowview = gridControl.CurrentItem as DataRowView;
                    if (dRowview != null)
                        ModifyOrder(dRowview.CreateMyCash(), Pelralix.TradeTiger.Global.OrderType.CANCEL);
                }
                else
                    ModifyOrder(Constants.OrderType.CANCEL, gridControl.View.FocusedRowHandle, gridControl);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.HandleError("CashOrderReportWindow.mnuCancel_Click" + ex.ToString());
            }
        }


        private void BuySell_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
          
        }

        private void mnuSave_ItemClick(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // Uses the same parent chain as the cancel handler to find the grid whose context
                // menu was clicked.
                MenuItem menuItem = sender as MenuItem;
                ContextMenu contextMenu = menuItem.Parent as ContextMenu;
                GridControl gridControl = contextMenu.Parent as GridControl;

                DirectoryInfo objDirectoryInfo;
                // Creates the Save folder under the report path first if it is missing, so that a
                // later export into it does not fail.
                objDirectoryInfo = new DirectoryInfo(ReportPath.GetDateDetailsForPrint() + @"\Save");
                if (!objDirectoryInfo.Exists)
                {
                    objDirectoryInfo.Create();
                }

                // The dialog opens in the Save folder under the application startup path. The
                // suggested file name is a full path under the report path, so the dialog starts
                // there instead.
                System.Windows.Forms.SaveFileDialog objSaveFileDialog = new System.Windows.Forms.SaveFileDialog();
                objSaveFileDialog.DefaultExt = "xls";
                objSaveFileDialog.InitialDirectory = System.Windows.Forms.Application.StartupPath + @"\Save";
                // The time stamp uses dashes between every part, from year to second. This keeps
                // colons out of the file name and gives each save a different default name.
                objSaveFileDialog.FileName = ReportPath.GetDateDetailsForPrint() + @"\OrderReport_" + Constants.ExchangeTime.ToString("yyyy-MM-dd-HH-mm-ss");
                objSaveFileDialog.Filter = "Excel File (*.xls)|*.xls";

                if (objSaveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The filter only offers .xls, but a name typed by the user that ends in .pdf
                    // (in any letter case) is saved as a document through the printable link.
                    // Every other name goes to the Excel export.
                    PrintableControlLink prt = new PrintableControlLink((TableView)this.gridControl.View);

                    // Print
                    if (objSaveFileDialog.FileName.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase))
                        prt.SaveDocument(objSaveFileDialog.FileName);
                    else
                    {
                        TableView tableView = gridControl.View as TableView;
                        // Saves the grid layout to memory before exporting, so that any layout
                        // change made during the export can be undone afterwards.
                        using (MemoryStream stream = new MemoryStream())
                        {
                            gridControl.SaveLayoutToStream(stream);
                            // Moves the stream back to the start. Without this,
                            // RestoreLayoutFromStream would start reading at the end and find
                            // nothing.
                            long i = stream.Seek(0, SeekOrigin.Begin);

                            // Sorting is turned off during the export, and CloseEditor commits any
                            // cell that is still being edited so its value appears in the file.
                            tableView.AllowSorting = false;
                            try
                            {
                                tableView.CloseEditor();
                                tableView.ExportToXls(objSaveFileDialog.FileName, new DevExpress.XtraPrinting.XlsExportOptions() { ShowGridLines = true });
                            }
                            finally
                            {
                                // The finally block runs even if the export throws. It turns
                                // sorting back on, restores the saved layout and hides the
                                // unticked columns again, because restoring the layout can show
                                // them.
                                tableView.AllowSorting = true;

                                gridControl.RestoreLayoutFromStream(stream);
                                HideUnTickedColumns(gridControl);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.HandleError("CashOrderReportWindow.mnuSave_ItemClick:" + ex.Message + "\r\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Runs when the grid has created its columns. Either a saved layout or the default layout
        /// is applied, then columns are hidden and pinned. Any exception is logged and does not
        /// reach the caller.
        /// </summary>
        private void grdBracket_ColumnsPopulated(object sender, RoutedEventArgs e)
        {
            try
            {
                GridControl grdCash = sender as GridControl;

                // Reads and applies the user's column choices before any layout is applied.
                readAndHideUnTickedColumns(grdCash);

                // The saved layout file is CashOrderReportLayout.xml inside the report path. When
                // it exists, it replaces all the default ordering and hiding below.
                StringBuilder strGridLayoutBuilder = new StringBuilder().Append(ReportPath.GetDateDetailsForPrint()).Append(@"\");
                strGridLayoutBuilder.Append("CashOrderReportLayout.xml");

                if (File.Exists(strGridLayoutBuilder.ToString()))
                {
                    grdCash.RestoreLayoutFromXml(strGridLayoutBuilder.ToString());
                }
                else
                {
                    try
                    {
                        // If the time column is missing, this return leaves the whole handler. It
                        // then skips the hiding, pinning and header style further down as well.
                        if (grdCash.Columns["strTrnTime"] == null)
                            return;

                        // Order Time
                        grdCash.Columns["strTrnTime"].VisibleIndex = 0;

                        // TransactionNo 
                        grdCash.Columns["strTrNo"].VisibleIndex = 1;

                        //Symbol
                        grdCash.Columns["strSymbol"].VisibleIndex = 2;

                        //Client ID
                        grdCash.Columns["strClientCode"].VisibleIndex = 3;

                        //Client Name
                        grdCash.Columns["strClientName"].VisibleIndex = 4;

                        //BD / SL  
                        grdCash.Columns["strTransactiontype"].VisibleIndex = 5;

                        // Qty
                        grdCash.Columns["sQty"].VisibleIndex = 7;

                        // Pending qty
                        grdCash.Columns["sPQty"].VisibleIndex = 8;

                        //Traded Qty
                        grdCash.Columns["sTQty"].VisibleIndex = 9;

                        // Disclosed Qty
                        grdCash.Columns["sDQty"].VisibleIndex = 10;

                        // min Fill
                        grdCash.Columns["sMinQty"].VisibleIndex = 11;

                        //Rate 
                        grdCash.Columns["strRate"].VisibleIndex = 12;

                        //LTP  
                        grdCash.Columns["strLTP"].VisibleIndex = 13;

                        // Trigger Price
                        grdCash.Columns["strTriggerPrice"].VisibleIndex = 14;

                        // Avg Price Remaining 
                        grdCash.Columns["strARate"].VisibleIndex = 15;

                        //Order Status
                        grdCash.Columns["strStatus"].VisibleIndex = 16;

                        //Order Type
                        grdCash.Columns["strOrderType"].VisibleIndex = 17;

                        //SL Trail
                        grdCash.Columns["sSLTrail"].VisibleIndex = 18;

                        //Expiry date
                        grdCash.Columns["dtExpiryDate"].VisibleIndex = 19;

                        //Validity
                        grdCash.Columns["strValidity"].VisibleIndex = 20;

                        // Order Date
                        grdCash.Columns["dtOrderTime"].VisibleIndex = 21;

                        // Channel
                        grdCash.Columns["strChannel"].VisibleIndex = 22;

                        //Coll. ID
                        grdCash.Columns["strCollectionID"].VisibleIndex = 23;

                        // Disc.Volume
                        grdCash.Columns["sDiscVol"].VisibleIndex = 24;

                        // SQOff Value
                        grdCash.Columns["strSqOffValue"].VisibleIndex = 25;

                        // User ID  
                        grdCash.Columns["strUserIDCash"].VisibleIndex = 26;

                        //Last Updated Time
                        grdCash.Columns["strLastModified"].VisibleIndex = 27;

                        grdCash.Columns["strExchange"].VisibleIndex = 28;
                    }
                    catch (Exception ex)
                    {                        
                        GeneralEvents.Reference.HandleError("CashOrderReportWindow.grdBracket_ColumnsPopulated:" + ex);
                    }

                    // These internal columns are hidden only when OrderNo exists. The strategy
                    // group below is guarded the same way by iStrategyOrderID.
                    if (grdCash.Columns["OrderNo"] != null)
                    {
                        grdCash.Columns["OrderNo"].Visible = false;
                        grdCash.Columns["iTokenNo"].Visible = false;
                        grdCash.Columns["ETIWarningMsg"].Visible = false;
                    }

                    if (grdCash.Columns["iStrategyOrderID"] != null)
                    {
                        grdCash.Columns["iStrategyOrderID"].Visible = false;
                        grdCash.Columns["strChildOrderNo"].Visible = false;
                        grdCash.Columns["strSell"].Visible = false;
                        grdCash.Columns["strBuy"].Visible = false;
                        grdCash.Columns["strBuySell"].Visible = false;
                    }

                    // These four lookups have no null check. A missing column throws, and the
                    // outer catch logs it and skips the pinning steps below.
                    grdCash.Columns["iClientCode"].Visible = false;
                    grdCash.Columns["OrgClientCode"].Visible = false;
                    grdCash.Columns["strAMO"].Visible = false;
                    grdCash.Columns["strTradeType"].Visible = false;

                    if (grdCash.Columns["CalculatedColumn"] != null)
                        grdCash.Columns["CalculatedColumn"].Visible = false;
                }
                // Runs for both the saved and the default layout, so unticked columns stay hidden
                // whichever layout was loaded.
                HideUnTickedColumns(sender as GridControl);

                // Pins the time and transaction-number columns to the left so they stay in view
                // while scrolling. The transaction-number column also cannot be dragged to a new
                // place.
                grdCash.Columns["strTrnTime"].Width = 80;
                grdCash.Columns["strTrnTime"].FixedStyle = FixedStyle.Left; // Fix column
                grdCash.Columns["strTrNo"].FixedStyle = FixedStyle.Left; // Fix column
                grdCash.Columns["strTrNo"].AllowMoving = DevExpress.Utils.DefaultBoolean.False;
                if (grdCash.Columns["strSymbol"] != null)
                {
                    grdCash.Columns["strSymbol"].FixedStyle = FixedStyle.Left; // Fix column
                    // TryFindResource returns null when no headerColor style is in scope, and then
                    // the symbol header keeps its default style.
                    Style style = grdCash.TryFindResource("headerColor") as Style;
                    if (style != null)
                    {
                        grdCash.Columns["strSymbol"].HeaderStyle = style;
                    }
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.HandleError("CashOrderReportWindow.grdBracket_ColumnsPopulated:" + ex.ToString());
            }
        }
        #endregion

        #region Functions

        /// <summary>
        /// Builds an OrderInfo for the row at nHandle and passes it to fw according to nOrderType.
        /// It returns null when the order is not open, when a bracket leg may not be modified, or
        /// when the outer block throws. If the inner block fails partway, the order is returned
        /// with only some fields filled.
        /// </summary>
        private OrderInfo ModifyOrder(Constants.OrderType nOrderType, int nHandle, GridControl grdDerivativeP)
        {
            OrderInfo objModifiedOrder;
            try
            {
                objModifiedOrder = new OrderInfo();
                // The status is read from the sTQty cell of the focused row, not from nHandle. The
                // other fields below are read from nHandle.
                string strStatus = Convert.ToString(grdDerivativeP.GetCellValue(grdDerivativeP.View.FocusedRowHandle, "sTQty")).Trim();

                // The comparisons ignore letter case. For example, "pending" or "PART TRADED" pass
                // on to the build steps, while "Executed" or an empty cell shows the message and
                // returns null.
                if (string.Compare(strStatus, "Pending", true) != 0 &&
                    string.Compare(strStatus, "Partially Executed", true) != 0 &&
                    string.Compare(strStatus, "Part Traded", true) != 0 &&
                    string.Compare(strStatus, "Trigger Pending", true) != 0 &&
                    string.Compare(strStatus, "sSLTrail", true) != 0 &&
                    string.Compare(strStatus, "Bracket", true) != 0)
                {
                    // Only cancel and modify have message text. For any other order type the
                    // dialog is shown without a specific message.
                    string strMessage = string.Empty;
                    switch (nOrderType)
                    {
                        case Constants.OrderType.CANCEL:
                            strMessage = "Order is not in Open state, cannot cancel the order";
                            break;
                        case Constants.OrderType.MODIFY:
                            strMessage = "Order is not in Open state, cannot modify the order";
                            break;
                    }
                    MessageBoxDialog.Show(strMessage, "TradeTiger", MessageBoxDialog.MessageBoxButton.OK, MessageBoxDialog.MessageBoxIcon.Information);
                    // Puts focus back on the grid after the message box, so the user can keep
                    // using the keyboard in the report.
                    grdDerivativeP.View.Focus();
                    return null;
                }

                try
                {
                    objModifiedOrder.OrderTime = Convert.ToString(grdDerivativeP.GetCellValue(nHandle, "strTrnTime"));
                    objModifiedOrder.TransactionNo = Convert.ToString(grdDerivativeP.GetCellValue(nHandle, "strTrNo"));
                    // OrderNo is set twice. The value kept is the one from the grid's OrderNo
                    // cell.
                    objModifiedOrder.OrderNo = GetOrderNo();
                    objModifiedOrder.OrderNo = Convert.ToString(grdDerivativeP.GetCellValue(nHandle, "OrderNo"));
                    objModifiedOrder.TokenNo = Convert.ToString(grdDerivativeP.GetCellValue(nHandle, "iTokenNo"));
                    // Exchange and Segment have not been set in this method at this point, so the
                    // exchange code comes from whatever values OrderInfo starts with. AccountType
                    // is worked out again from ProductType in the bracket path below.
                    objModifiedOrder.ExchangeCode = Constants.GetExchangeCode(objModifiedOrder.Exchange.ToString(), objModifiedOrder.Segment);
                    objModifiedOrder.OrderType = nOrderType;
                    objModifiedOrder.AccountType = SupportingFunctions.GetAccountType(objModifiedOrder.ProductType);
                    string strTransactionType = Convert.ToString(grdDerivativeP.GetCellValue(nHandle, "strSymbol"));
                    objModifiedOrder.BuyOrSell = SupportingFunctions.ConvertBuySellDescriptionToEnum(strTransactionType);
                    objModifiedOrder.LastModified = Convert.ToString(grdDerivativeP.GetCellValue(nHandle, "strLastModified"));

                    // This test is case-sensitive, unlike the check above. A status of "bracket"
                    // in lower case passes that check but takes the non-bracket path.
                    if (strStatus == "Bracket")
                    {
                        objModifiedOrder.StatusMessage = Convert.ToString(grdDerivativeP.GetCellValue(nHandle, "ETIWarningMsg"));
                        // The order number is put into the filter without quotes, so
                        // DataTable.Select reads it as a literal in the expression. If no row
                        // matches, drOrders[0] throws, and the inner catch logs it and returns the
                        // partly built order.
                        DataRow[] drOrders = RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Select("OrderNo = " + objModifiedOrder.OrderNo);

                        // For a partly executed order, only the part not yet traded is sent as
                        // volume. For example, a strTransactiontype value of 100 with sDQty of 40
                        // gives 100 - 40 = 60. Any other status uses the full value.
                        switch (Convert.ToString(drOrders[0]["sTQty"]).Trim())
                        {
                            case "Partially Executed":
                            case "Part Traded":
                                objModifiedOrder.OrderVolume = Convert.ToInt32(Convert.ToString(drOrders[0]["strTransactiontype"])) - Convert.ToInt32(Convert.ToString(drOrders[0]["sDQty"]));
                                break;
                            default:
                                objModifiedOrder.OrderVolume = Convert.ToInt32(Convert.ToString(drOrders[0]["strTransactiontype"]));
                                break;
                        }

                        objModifiedOrder.StatusMessage = Convert.ToString(drOrders[0]["strStatus"]);
                        // ProductType is read by position (column 27) rather than by name. Moving
                        // columns in dtOrderReport changes which value is read here.
                        objModifiedOrder.ProductType = Convert.ToString(drOrders[0][27]);
                        objModifiedOrder.AccountType = SupportingFunctions.GetAccountType(objModifiedOrder.ProductType);
                        objModifiedOrder.OrderRemainingQuantity = Convert.ToString(drOrders[0]["sPQty"]);
                        objModifiedOrder.ClientId = Convert.ToString(drOrders[0]["iClientCode"]);
                        objModifiedOrder.OriginalClientCode = Convert.ToString(drOrders[0]["OrgClientCode"]);
                        objModifiedOrder.AMO = Convert.ToString(drOrders[0]["strAMO"]);
                        objModifiedOrder.BuyOrSell = SupportingFunctions.ConvertBuySellDescriptionToEnum(Convert.ToString(drOrders[0]["strSymbol"]));
                        objModifiedOrder.Status = Convert.ToString(drOrders[0]["sTQty"]);
                        objModifiedOrder.DiscVolume = Convert.ToString(drOrders[0]["sDiscVol"]);
                        objModifiedOrder.DisclosedVolume = objModifiedOrder.DiscVolume;
                        objModifiedOrder.SquareOffValue = Convert.ToString(drOrders[0]["strSqOffValue"]);
                        objModifiedOrder.TotalQty = Convert.ToString(drOrders[0]["sQty"]);
                        objModifiedOrder.ChannelUser = Convert.ToString(drOrders[0]["strUserIDCash"]);
                        objModifiedOrder.ExecutedQty = Convert.ToString(drOrders[0]["sDQty"]);

                        // The scheme comes from the strExchange column. Schemes that are not
                        // IGNITE and contain "BO" get channel and trailing-stop handling. Any
                        // other non-blank scheme gets the Reason string instead.
                        string strScheme = Convert.ToString(drOrders[0]["strExchange"]);
                        if (strScheme != "IGNITE" && strScheme.Contains("BO"))
                        {
                            // For the CO logged user, a strClientCode of "Y" is passed to
                            // ApplyChannel as true. Other users cannot modify such a leg, but they
                            // can still cancel it.
                            if (Constants.LoggedUser == Constants.User.CO)
                            {
                                if (Convert.ToString(drOrders[0]["strClientCode"]) == "Y")
                                    ApplyChannel(objModifiedOrder, true, strScheme);
                                else
                                    ApplyChannel(objModifiedOrder, false, strScheme);
                            }
                            else
                            {
                                if (nOrderType == Constants.OrderType.MODIFY)
                                {
                                    if (Convert.ToString(drOrders[0]["strClientCode"]) == "Y")
                                    {
                                        MessageBoxDialog.Show("Cannot " + nOrderType + " this bracket order leg.", "TradeTiger", MessageBoxDialog.MessageBoxButton.OK, MessageBoxDialog.MessageBoxIcon.Information);
                                        return null;
                                    }
                                }
                                if (strScheme == "IGNITE")
                                {
                                    objModifiedOrder.Channel = Constants.IgniteChannelCode;
                                }
                                else if (strScheme != "IGNITE")
                                {
                                    ApplyChannel(objModifiedOrder, false, strScheme);
                                }
                            }

                            // The order status is set in this order: PENDING for the CO user type,
                            // then TRIGGERPENDING when the SL trail value is above zero, otherwise
                            // AWAITING. A value that is not numeric makes ToDecimal throw, which
                            // the inner catch logs.
                            objModifiedOrder.SLTrail = Convert.ToString(drOrders[0]["sSLTrailValue"]);
                            if (Login.UserType == Constants.UserType.CO)
                            {
                                objModifiedOrder.OrderStatus = Constants.NewOrderStatus.PENDING;
                            }
                            else if (!string.IsNullOrEmpty(objModifiedOrder.SLTrail) && Convert.ToDecimal(objModifiedOrder.SLTrail) > 0)
                            {
                                objModifiedOrder.OrderStatus = Constants.NewOrderStatus.TRIGGERPENDING;
                            }
                            else
                            {
                                objModifiedOrder.OrderStatus = Constants.NewOrderStatus.AWAITING;
                            }
                        }
                        else if (strScheme.Trim() != "")
                        {
                            // For CO, a bracket trade whose row reads "Fully Executed" becomes
                            // AWAITING, any other bracket row becomes OPEN, and a non-bracket
                            // trade becomes EXECUTED. Only non-AWAITING orders get a Reason.
                            if (Constants.LoggedUser == Constants.User.CO)
                            {
                                if (objModifiedOrder.TradeType == Constants.OrderTradeType.BRACKET)
                                {
                                    if (Convert.ToString(drOrders[0]["sTQty"]).Trim() == "Fully Executed")
                                        objModifiedOrder.OrderStatus = Constants.NewOrderStatus.AWAITING;
                                    else
                                        objModifiedOrder.OrderStatus = Constants.NewOrderStatus.OPEN;
                                }
                                else
                                {
                                    objModifiedOrder.OrderStatus = Constants.NewOrderStatus.EXECUTED;
                                }
                                if (objModifiedOrder.OrderStatus != Constants.NewOrderStatus.AWAITING)
                                {
                                    // Reason is built as pipe-separated fields from the class's
                                    // gridControl at nHandle. For example, order 123 with exchange
                                    // cell X gives "123|X|0|modify by TT".
                                    objModifiedOrder.Reason = objModifiedOrder.OrderNo + "|" + Convert.ToString(gridControl.GetCellValue(nHandle, "strExchange")) + "|" + "0" + "|" + "modify by TT";
                                }
                            }
                            else
                            {
                                objModifiedOrder.OrderStatus = Constants.NewOrderStatus.OPEN;
                                // For other users the order number field is left empty, so
                                // exchange cell X gives "|X||".
                                objModifiedOrder.Reason = "|" + Convert.ToString(gridControl.GetCellValue(nHandle, "strExchange")) + "||";
                            }
                        }
                        else if (objModifiedOrder.TradeType == Constants.OrderTradeType.BRACKET)
                        {
                            // With a blank scheme, only bracket trades get a status:
                            // TRIGGERPENDING when the SL trail is above zero, otherwise AWAITING.
                            objModifiedOrder.SLTrail = Convert.ToString(drOrders[0]["sSLTrailValue"]);
                            if (!string.IsNullOrEmpty(objModifiedOrder.SLTrail) && Convert.ToDecimal(objModifiedOrder.SLTrail) > 0)
                                objModifiedOrder.OrderStatus = Constants.NewOrderStatus.TRIGGERPENDING;
                            else
                                objModifiedOrder.OrderStatus = Constants.NewOrderStatus.AWAITING;
                        }

                        // Sets the shared Constants.IsParenetgotExe flag for every bracket row, so
                        // the value left from an earlier call never carries over to this one.
                        if (objModifiedOrder.ParentStatus == "Executed")
                        {
                            Constants.IsParenetgotExe = true;
                        }
                        else
                        {
                            Constants.IsParenetgotExe = false;
                        }
                    }
                    else
                    {
                        // Non-bracket rows take every field from the grid, and ProductType is
                        // always set to "CASH".
                        objModifiedOrder.DiscVolume = Convert.ToString(grdDerivativeP.GetCellValue(nHandle, "sDiscVol"));
                        objModifiedOrder.DisclosedVolume = objModifiedOrder.DiscVolume;
                        objModifiedOrder.SquareOffValue = Convert.ToString(grdDerivativeP.GetCellValue(nHandle, "strSqOffValue"));
                        objModifiedOrder.ChannelUser = Convert.ToString(grdDerivativeP.GetCellValue(nHandle, "strUserIDCash"));
                        objModifiedOrder.ProductType = "CASH";
                        objModifiedOrder.TotalQty = Convert.ToString(grdDerivativeP.GetCellValue(nHandle, "sQty"));
                        // This is a direct unboxing cast. If the strLTP cell does not hold a boxed
                        // int, it throws InvalidCastException, which the inner catch logs.
                        objModifiedOrder.LTP = (int)grdDerivativeP.GetCellValue(nHandle, "strLTP");
                        objModifiedOrder.MinFillQty = Convert.ToString(grdDerivativeP.GetCellValue(nHandle, "sMinQty"));
                        objModifiedOrder.ExecutedQty = Convert.ToString(grdDerivativeP.GetCellValue(nHandle, "sDQty"));
                        objModifiedOrder.OrderRemainingQuantity = Convert.ToString(grdDerivativeP.GetCellValue(nHandle, "sPQty"));
                        objModifiedOrder.StatusMessage = Convert.ToString(grdDerivativeP.GetCellValue(nHandle, "strStatus"));
                        objModifiedOrder.TrailingStopLoss = Convert.ToString(grdDerivativeP.GetCellValue(nHandle, "sSLTrail"));
                        // The volume is strTransactiontype at nHandle minus sDQty of the focused
                        // row. For example, 50 - 20 = 30. Non-numeric text makes ToInt32 throw.
                        objModifiedOrder.OrderVolume = Convert.ToInt32(Convert.ToString(grdDerivativeP.GetCellValue(nHandle, "strTransactiontype"))) - Convert.ToInt32(Convert.ToString(grdDerivativeP.GetFocusedRowCellValue("sDQty")));
                    }

                    // Cancel calls fw with false and modify calls it with true. When fw is null,
                    // no call is made but the order is still returned. TRADEINFO only returns the
                    // built order.
                    switch (nOrderType)
                    {
                        case Constants.OrderType.CANCEL:
                            if (fw != null)
                                fw(objModifiedOrder, false);
                            break;
                        case Constants.OrderType.MODIFY:
                            if (fw != null)
                                fw(objModifiedOrder, true);
                            break;
                        case Constants.OrderType.TRADEINFO:
                            break;
                        default:
                            GeneralEvents.Reference.HandleError("Unhandled order type: " + nOrderType);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // This catch keeps the order built so far and returns it. Callers can
                    // therefore get an OrderInfo with some fields missing rather than null.
                    GeneralEvents.Reference.HandleError("CashOrderReportWindow.Modify" + ex.Message + "\r\n" + ex.StackTrace);
                }
                return objModifiedOrder;
            }
            catch (Exception ex)
            {
                // Only failures before the inner block, such as reading the status cell or showing
                // the message, end up here and return null.
                GeneralEvents.Reference.HandleError("ModifyOrder" + ex.ToString());
                return null;
            }
        }

        #endregion
    }
}
