/*
 * Handles grid context-menu actions and order checks for an admin report control: exporting a grid
 * to Excel or PDF, restoring or deleting saved grid layouts, and rebuilding an order from a data
 * row to request its modification. Export finds its grid by walking from the clicked menu item to
 * its context menu's placement target, and for Excel it switches off print auto width for the
 * export and then restores the grid's saved layout. Layout restore picks an XML layout file by the
 * selected exchange value. Order modification reads row columns, filters out statuses that cannot
 * be modified, asks for confirmation, fills an IOrder from OrderFactory and passes it to the
 * OnModifyCancelOrder handler. Each method wraps its work in a catch-all, so an exception ends the
 * action instead of propagating.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.Tools;
using DevExpress.Xpf.Grid;
using DevExpress.XtraPrinting;
using System.Windows.Forms;
using Pelralix.TradeTiger.OrderServices;
using System.Diagnostics;
using Pelralix.TradeTiger.DataModel;
using System.Data.SqlTypes;
using DevExpress.Xpf.Printing;

namespace Pelralix.TradeTiger.AdminReport
{
    public partial class AdminReportRep : System.Windows.Controls.UserControl
    {
        private void mnuSaveOrder_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The grid is reached through the menu item's parent context menu and its
                // PlacementTarget, so the handler serves whichever grid opened the menu; any
                // missing link in that chain ends the handler without a message.
                System.Windows.Controls.MenuItem sd_MenuItem = sender as System.Windows.Controls.MenuItem;
                if (sd_MenuItem == null)
                    return;

                System.Windows.Controls.ContextMenu cm_Call = sd_MenuItem.Parent as System.Windows.Controls.ContextMenu;
                if (cm_Call == null)
                    return;

                GridControl gcGrid = cm_Call.PlacementTarget as GridControl;
                if (gcGrid == null)
                    return;

                // The export folder is created when missing so that the dialog's initial directory
                // exists.
                DirectoryInfo directoryInfo = new DirectoryInfo(FoldersPath.Reference.ExportPath);
                if (!directoryInfo.Exists)
                    directoryInfo.Create();

                SaveFileDialog sfdDialog = new SaveFileDialog();
                sfdDialog.Title = "Excel Export";
                sfdDialog.InitialDirectory = FoldersPath.Reference.ExportPath;
                // The suggested name is the export path, then OrderBook_, then the exchange time
                // as dash-separated year, month, day, hour, minute and second, with no extension;
                // the dialog adds the extension of the chosen filter.
                sfdDialog.FileName = string.Format("{0}{1}{2}", FoldersPath.Reference.ExportPath,
                    "OrderBook_", Constants.ExchangeTime.ToString("yyyy-MM-dd-HH-mm-ss"));
                // Filter index 1 is Excel and index 2 is PDF.
                sfdDialog.Filter = "Excel (.xls)|*.xls|PDF (.pdf)|*.pdf";
                if (sfdDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The PDF branch exports through this printable link.
                    PrintableControlLink printableControlLink = new PrintableControlLink((TableView)dy.View);
                    // The format is chosen only by whether ".pdf" appears after the first
                    // character of the chosen name; every other name, including one ending in
                    // .xls, takes the Excel branch.
                    if (sfdDialog.FileName.IndexOf(".pdf") > 0)
                    {
                        printableControlLink.ExportToPdf(sfdDialog.FileName);
                    }
                    else
                    {

                        TableView tv = gcGrid.View as TableView;
                        if (tv != null)
                        {
                            // The current layout is saved to memory and rewound to the start so
                            // that the finally block can read it back in full after the export.
                            using (MemoryStream str = new MemoryStream())
                            {
                                (gcGrid as GridControl).SaveLayoutToStream(str);
                                str.Seek(0, SeekOrigin.Begin);

                                // With auto width off, columns keep their own widths in the Excel
                                // output instead of being fitted to the page width.
                                tv.PrintAutoWidth = false;
                                try
                                {
                                    tv.ExportToXls(sfdDialog.FileName, new XlsExportOptions() { ShowGridLines = true });

                                    var value = CustomMessageBox.CustomMessageBox.Show("OrderBook Successfully Exported.", Constants.ApplicationName,
                                                         CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                                                         CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information,
                                                         CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                }
                                finally
                                {
                                    // Auto width and the saved layout are restored whether or not
                                    // the export throws.
                                    tv.PrintAutoWidth = true;
                                    (gcGrid as GridControl).RestoreLayoutFromStream(str);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                L("Function :: mnuSaveOrder_Click | Exception:: " + ex.Message + " | StackTrace :: " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Exact, case-sensitive matches decide the file: NSE, BSE and MSE restore
        /// EquityLayout.xml, while NSEFO and NSECD restore DerivativeLayout.xml. Any other value,
        /// including a null selection, which Convert.ToString turns into an empty string, restores
        /// nothing. C is still called in every case that does not throw.
        /// </summary>
        private void ApplyReportLayout(GridControl grid)
        {
            try
            {
                if (string.Equals(Convert.ToString(bx.SelectedValue), "NSE") || string.Equals(Convert.ToString(bx.SelectedValue), "BSE") || string.Equals(Convert.ToString(bx.SelectedValue), "MSE"))
                {
                    GridLayoutHelper.RestoreLayout(grid, ReportsName.AdminReport, "EquityLayout.xml");
                }
                else if (string.Equals(Convert.ToString(bx.SelectedValue), "NSEFO") || string.Equals(Convert.ToString(bx.SelectedValue), "NSECD"))
                {
                    GridLayoutHelper.RestoreLayout(grid, ReportsName.AdminReport, "DerivativeLayout.xml");
                }
                C(Constants.eUserAction.RestoreLayout);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog("Function :: ApplyReportLayout | Exception:: " + ex.Message + " | StackTrace :: ", ex.StackTrace);
            }
        }

        /// <summary>
        /// Deletes only AdminReportLayout.xml. The path is joined by plain concatenation, so
        /// LayoutPath has to end with a directory separator for the file to be found.
        /// </summary>
        private void mnuRemoveLayout_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string layoutFile = "AdminReportLayout.xml";
                if (new DirectoryInfo(FoldersPath.Reference.LayoutPath).Exists)
                {
                    if (File.Exists(FoldersPath.Reference.LayoutPath + layoutFile))
                        File.Delete(FoldersPath.Reference.LayoutPath + layoutFile);
                }
            }
            catch (Exception ex)
            {
                L("Function :: mnuRemoveLayout_Click | Exception:: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns true unless isCheckRequired is set and the status is outside the open set; when
        /// isCheckRequired is false the status is never looked at. The message depends on
        /// orderType: Partial gets the cancel text, Regular the modify text, and None or any other
        /// value leaves it empty. isSilent suppresses the box but not the false result.
        /// </summary>
        private bool IsOrderActionAllowed(OrderCurrentStatus orderStatus, OrderType orderType, bool isSilent, bool isCheckRequired)
        {
            try
            {
                // When isCheckRequired is true, an order whose status is not one of the listed
                // open statuses takes this branch and the method returns false.
                if (isCheckRequired && !(orderStatus == OrderCurrentStatus.Requested || orderStatus == OrderCurrentStatus.Pending || orderStatus == OrderCurrentStatus.PartiallyExecuted || orderStatus == OrderCurrentStatus.Triggered || orderStatus == OrderCurrentStatus.AmoPending || orderStatus == OrderCurrentStatus.Modified))
                {
                    if (isSilent == false)
                    {
                        string message = string.Empty;
                        switch (orderType)
                        {
                            case OrderType.Partial: message = "This order cannot be cancelled in its current status."; break;
                            case OrderType.Regular: message = "This order cannot be modified in its current status."; break;
                            case OrderType.None: break;
                        }
                        // The box is shown even when the message is empty, as happens for
                        // OrderType.None.
                        var value = CustomMessageBox.CustomMessageBox.Show(message, "Information", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    }
                    return false;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog("IsOrderActionAllowed", ex.Message + " | StackTrace :: " + ex.StackTrace);
                // An exception denies the action instead of allowing it.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the exchange, advance order type, product type, trigger price and both statuses
        /// from the row, rejects statuses that cannot be modified, then after confirmation builds
        /// an IOrder and raises OnModifyCancelOrder for Regular requests. A missing column or a
        /// value that will not convert throws, and the outer catch logs it before any order is
        /// built.
        /// </summary>
        private void ModifyOrderFromRow(DataRow row, OrderType orderType)
        {
            try
            {
                Exchange exchange = Utility.GetExchangeByCode(Convert.ToString(row["Exchange"]));
                AdvOrderType advOrderType = Utility.GetAdvOrderType(Convert.ToString(row["AdvanceOrderParam"]));
                ProductType productType = Utility.GetProductType(Convert.ToString(row["ProductType"]), exchange, false);
                // A DBNull or non-numeric value throws here, ending the method through the outer
                // catch.
                long slTriggerPrice = Convert.ToInt64(row["SLTriggerPrice"]);
                // Both statuses are parsed from text, so an empty or DBNull column throws
                // FormatException instead of mapping to a default status.
                OrderCurrentStatus orderStatus = Functions.GetOrderStatus(Convert.ToInt32(Convert.ToString(row["OrderStatus"])));
                OrderTrackStatus trackStatus = Functions.GetOrderTrackStatus(Convert.ToInt32(Convert.ToString(row["OrderTrackStatus"])));
                // A Requested order not yet Sent or Acknowledged, and a Margin order that is
                // either Cancelled with a positive trigger price or PartiallyExecuted, skip the
                // status test below and go straight on to confirmation.
                if (orderStatus == OrderCurrentStatus.Requested && trackStatus != OrderTrackStatus.Sent && trackStatus != OrderTrackStatus.Acknowledged)
                {

                }
                else if (productType == ProductType.Margin && ((orderStatus == OrderCurrentStatus.Cancelled && slTriggerPrice > 0) || orderStatus == OrderCurrentStatus.PartiallyExecuted))
                {

                }
                else if (!(orderStatus == OrderCurrentStatus.Pending || orderStatus == OrderCurrentStatus.PartiallyExecuted || orderStatus == OrderCurrentStatus.Triggered || orderStatus == OrderCurrentStatus.AmoPending || orderStatus == OrderCurrentStatus.Modified))
                {
                    // Only Regular requests show this message; other request types return
                    // silently.
                    if (orderType == OrderType.Regular)
                    {
                        var value = CustomMessageBox.CustomMessageBox.Show("This order cannot be modified in its current status.", "Information", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    }
                    return;

                }
                try
                {
                    String sFunctionName = "ModifyOrder";
                    // Without an IsMsgBoxReturnYes handler the modification goes ahead
                    // unconfirmed; a false answer ends it.
                    if (IsMsgBoxReturnYes != null)
                    {
                        if (IsMsgBoxReturnYes(sFunctionName, "Do you want to modify this order?") == false)
                            return;
                    }

                    IOrder IODetails = OrderFactory.GetOrderObject(exchange, advOrderType, null, productType);
                    IODetails.ProductCode = Functions.GetProductCode(Convert.ToString(row["ProductType"]));
                    IODetails.ScriptCode = Convert.ToString(row["ScripCode"]);
                    IODetails.OrderUniqueIdentifier = Functions.GetUniqueIdentifier();
                    if (Convert.ToString(row["ChannelCode"]).Contains("Advisor"))
                    {
                        IODetails.RecommendedSource = RecommendedSource.Advisor;
                        IODetails.RecommendedBy = Convert.ToString(row["Quantity"]) + " (" + Convert.ToString(row["ChannelCode"]) + ")";
                    }
                    else
                        IODetails.RecommendedSource = RecommendedSource.Self;

                    IODetails.OrderUniqueIdentifier = Convert.ToString(row["OrderUniqueIdentifier"]);
                    IODetails.ParticipantCode = Convert.ToString(row["ParticipantCode"]);
                    // oePt starts as the full OrderQty and later becomes PartialQuantity;
                    // int.Parse throws on a non-integer value.
                    int oePt = int.Parse(Convert.ToString(row["OrderQty"]));
                    decimal ext = Convert.ToDecimal(Convert.ToString(row["SLPrice"]));

                    // For Margin products the order's SLTriggerPrice is forced to zero whatever
                    // the SLPrice column holds.
                    if (productType == ProductType.Margin)
                    {
                        ext = 0;
                        if (orderStatus == OrderCurrentStatus.PartiallyExecuted)
                        {
                            IODetails.OrderOrignalType = OrderType.Partial;
                            // For a partially executed Margin order the remaining quantity is
                            // OrderQty minus the SLTriggerPrice column, e.g. 100 - 40 = 60.
                            oePt = int.Parse(Convert.ToString(row["OrderQty"])) - int.Parse(Convert.ToString(row["SLTriggerPrice"]));
                        }
                        else
                        {
                            IODetails.OrderOrignalType = OrderType.Regular;
                        }
                        IODetails.Quantity = Convert.ToString(row["Quantity"]);
                        // Only an empty string Segment triggers this lookup. It takes NetQty from
                        // the first row whose Symbol matches, with single quotes doubled so the
                        // symbol stays a valid filter literal; no match or an empty NetQty ends
                        // the modification without sending anything.
                        if (string.Equals(IODetails.Segment, ""))
                        {
                            DataRow[] drRows = aa.Select("Symbol = '" + Convert.ToString(row["Symbol"]).Replace("'", "''") + "'");
                            if (drRows.Length == 0 || string.Equals(Convert.ToString(drRows[0]["NetQty"]), ""))
                                return;
                            IODetails.Quantity = Convert.ToString(drRows[0]["NetQty"]);
                        }
                    }
                    else
                    {
                        IODetails.Quantity = Convert.ToString(row["Quantity"]);
                        IODetails.OrderOrignalType = OrderType.Regular;
                    }
                    IODetails.LimitPrice = Convert.ToString(row["LimitPrice"]);
                    IODetails.SLTriggerPrice = ext;
                    // The unboxing cast needs the column to hold an Int32; any other stored type
                    // throws InvalidCastException.
                    IODetails.ScripToken = (int)row["ScripToken"];
                    IODetails.TriggerPrice = Convert.ToString(row["TriggerPrice"]);
                    IODetails.RequestTag = Convert.ToString(row["SLTriggerPrice"]);
                    if (productType == ProductType.Margin)
                    {
                        // Margin market orders always get zero market protection, while every
                        // other case copies the row's value.
                        if (Functions.IsMarketOrder(IODetails.OrderPriceType))
                        {
                            IODetails.MarketProtection = 0;
                        }
                        else
                        {
                            IODetails.MarketProtection = Convert.ToDecimal(Convert.ToString(row["MarketProtection"]));
                        }
                    }
                    else
                    {
                        IODetails.MarketProtection = Convert.ToDecimal(Convert.ToString(row["MarketProtection"]));
                    }
                    IODetails.OrderNote = Convert.ToString(row["Remarks"]);
                    IODetails.Validity = Utility.GetOrderValidity(Convert.ToString(row["Validity"]));
                    // A GTD validity on a Regular advance order is downgraded to Day with no date.
                    // Otherwise validity is parsed again and the row's ValidityDate is kept.
                    if (IODetails.Validity == OrderValidity.GTD && IODetails.AdvOrderType == AdvOrderType.Regular)
                    {
                        IODetails.Validity = OrderValidity.Day;
                        IODetails.GTDDate = "";
                    }
                    else
                    {
                        IODetails.Validity = Utility.GetOrderValidity(Convert.ToString(row["Validity"]));
                        IODetails.GTDDate = Convert.ToString(row["ValidityDate"]);
                    }
                    // Guarantees GTDDate is an empty string rather than null before the order is
                    // handed on.
                    if (string.IsNullOrEmpty(IODetails.GTDDate))
                    {
                        IODetails.GTDDate = "";
                    }
                    IODetails.PartialQuantity = oePt;

                    // This shared flag is reset on every attempt that gets this far, whether or
                    // not the request is Regular.
                    Constants.IsParenetgotExe = false;
                    if (orderType == OrderType.Regular)
                    {

                        // Admin users keep the row's channel code, a row value of exactly "Ignite"
                        // maps to Constants.IgniteChannelCode, and all other users keep the row's
                        // value.
                        if (Functions.GetUserType() == Constants.User.Admin)
                            IODetails.ChannelCode = Convert.ToString(row["ChannelCode"]);
                        else if (string.Equals(Convert.ToString(row["ChannelCode"]), "Ignite"))
                            IODetails.ChannelCode = Constants.IgniteChannelCode;
                        else
                        {
                            if (Convert.ToString(row["ChannelCode"]).Contains("Ignite") && Convert.ToString(row["ChannelCode"]).EndsWith("App"))
                                IODetails.ChannelCode = Convert.ToString(row["ChannelCode"]);
                            else
                                IODetails.ChannelCode = Convert.ToString(row["ChannelCode"]);
                        }

                        // When IsModifyAllowed returns false nothing is raised and no message
                        // appears. Otherwise the invoke kind follows the order's ProductType:
                        // MarginModify for Margin, EquityModify for every other product.
                        if (Functions.IsModifyAllowed(IODetails.AdvOrderType, IODetails.OrderPriceType))
                        {
                            if (OnModifyCancelOrder != null)
                            {
                                OnModifyCancelOrder(IODetails, IODetails.ProductType == ProductType.Margin ? OrderInvoke.MarginModify : OrderInvoke.EquityModify);
                            }
                            else
                            {
                                var value = CustomMessageBox.CustomMessageBox.Show("Order modification is not available.", "Information", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            }

                        }
                    }
                    else
                    {
                        // Request types other than Regular are logged and not sent.
                        GeneralEvents.Reference.WriteLog(null, "Unsupported order action: " + orderType.ToString());

                    }

                }
                catch (Exception ex)
                {
                    // Failures while building or sending the order are logged under ModifyOrder,
                    // separately from the row-reading failures caught below.
                    GeneralEvents.Reference.WriteLog("ModifyOrder", ex.Message + " | StackTrace :: " + ex.StackTrace);
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteLog("ModifyOrderFromRow", ex.Message + " | StackTrace :: " + ex.StackTrace);
            }
        }


    }
}
