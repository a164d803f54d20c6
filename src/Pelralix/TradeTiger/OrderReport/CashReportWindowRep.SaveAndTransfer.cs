/*
 * Handles the actions offered on the cash report grid: exporting it to an .xls file, saving and
 * deleting its layout file, opening a modify dialog, sending a DP transfer request, reloading the
 * dynamic reports, and squaring off an order. The export, layout and modify handlers find their
 * grid through the ContextMenu's PlacementTarget. The transfer and square-off handlers read cells
 * of the focused gvCash row from the gridControl field. The hh dialog field is created on demand
 * during a transfer and cleared in its finally block, and gs holds the counter path passed to
 * Data_In. Failures are caught and logged rather than thrown, except that btnTransfer_Click shows
 * an error box instead.
 */
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for CashReportWindowRep.xaml
    /// </summary>
    public partial class CashReportWindowRep : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {

        /// <summary>
        /// mnuSaveTrade_Click
        /// </summary>
        private void mnuSaveTrade_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Exports the grid that the context menu was opened on to an .xls file picked in a
            // save dialog. A sender that is not a MenuItem, or a menu item whose parent is not a
            // ContextMenu, makes the next lines throw a NullReferenceException; the catch below
            // only logs it.
            try
            {
                var menuItem = sender as System.Windows.Controls.MenuItem;
                var menu = menuItem.Parent as System.Windows.Controls.ContextMenu;

                // The export link in the .xls branch is built from the gridControl field, so the
                // grid taken here is used only by the other branch.
                var grid = menu.PlacementTarget as DevExpress.Xpf.Grid.GridControl;
                // The XLSReport folder under AppPath is created before the dialog opens, so the
                // default path below exists; an existing folder is left as it is.
                System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(Pelralix.TradeTiger.Global.Constants.AppPath + @"\XLSReport");
                if (!directoryInfo.Exists)
                {
                    directoryInfo.Create();
                }

                System.Windows.Forms.SaveFileDialog saveFile = new System.Windows.Forms.SaveFileDialog();
                saveFile.Filter = "Excel Files (*.xls)|*.xls";
                // The dialog opens in XLSReport under the process's current directory, while the
                // default file name on the next line carries a full path under AppPath.
                saveFile.InitialDirectory = System.Environment.CurrentDirectory + @"\XLSReport";
                // The default name is the CSOrderBook prefix followed by the exchange time as
                // fourteen digits: day, month, four-digit year, then hour (24-hour), minute and
                // second. DefaultExt adds the extension.
                saveFile.FileName = Pelralix.TradeTiger.Global.Constants.AppPath + @"\XLSReport" + @"\CSOrderBook" + Pelralix.TradeTiger.Global.Constants.ExchangeTime.ToString("ddMMyyyyHHmmss");
                saveFile.DefaultExt = ".xls";

                // Cancelling or closing the dialog skips the export, and the method ends with
                // nothing written.
                if (saveFile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    DevExpress.Xpf.Printing.PrintableControlLink link = new DevExpress.Xpf.Printing.PrintableControlLink((DevExpress.Xpf.Grid.TableView)gridControl.View);
                    // A chosen name that contains ".xls" anywhere after its first character goes
                    // to the printable-link export. Only a name without ".xls" reaches the
                    // grid-view export below.
                    if (saveFile.FileName.IndexOf(".xls") > 0)
                    {
                        link.ExportToXls(saveFile.FileName);
                    }
                    else
                    {
                        var view = grid.View as DevExpress.Xpf.Grid.TableView;
                        using (System.IO.MemoryStream memStream = new System.IO.MemoryStream())
                        {
                            // The current layout is saved to memory, and the stream is rewound so
                            // that RestoreLayoutFromStream at the end reads it from the start.
                            grid.SaveLayoutToStream(memStream);
                            memStream.Seek(0, System.IO.SeekOrigin.Begin);

                            // The group panel is hidden only for the export. If ExportToXls
                            // throws, control jumps to the catch, and the lines that show the
                            // panel again and restore the layout do not run.
                            view.ShowGroupPanel = false;
                            view.ExportToXls(saveFile.FileName, new DevExpress.XtraPrinting.XlsExportOptions { ShowGridLines = true });
                            // The success box is shown before the group panel and layout are put
                            // back, so the grid stays without its panel until this call returns.
                            Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult result = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Report Saved Successfully!", Constants.GetTerminalName(), Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);

                            view.ShowGroupPanel = true;
                            grid.RestoreLayoutFromStream(memStream);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Both the message and the stack trace go to the error log; nothing is shown to
                // the user.
                GeneralEvents.Reference.ErrorLog(this, "mnuSaveTrade_Click : " + ex.Message + ". Excpetion: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// mnuSaveOrder_Click
        /// </summary>
        private void mnuSaveOrder_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Runs the same steps as mnuSaveTrade_Click. The only differences are the CSTradeBook
            // prefix of the default file name and the method name in the log entry, so a change to
            // one handler has to be copied to the other.
            try
            {
                var menuItem1 = sender as System.Windows.Controls.MenuItem;
                var menu1 = menuItem1.Parent as System.Windows.Controls.ContextMenu;
                var grid1 = menu1.PlacementTarget as DevExpress.Xpf.Grid.GridControl;
                System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(Pelralix.TradeTiger.Global.Constants.AppPath + @"\XLSReport");
                if (!directoryInfo.Exists)
                {
                    directoryInfo.Create();
                }
                System.Windows.Forms.SaveFileDialog saveFile = new System.Windows.Forms.SaveFileDialog();
                saveFile.Filter = "Excel Files (*.xls)|*.xls";
                saveFile.InitialDirectory = System.Environment.CurrentDirectory + @"\XLSReport";
                saveFile.FileName = Pelralix.TradeTiger.Global.Constants.AppPath + @"\XLSReport" + @"\CSTradeBook" + Pelralix.TradeTiger.Global.Constants.ExchangeTime.ToString("ddMMyyyyHHmmss");
                saveFile.DefaultExt = ".xls";

                if (saveFile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // As in mnuSaveTrade_Click, the link takes its view from the gridControl
                    // field, not from grid1.
                    DevExpress.Xpf.Printing.PrintableControlLink link = new DevExpress.Xpf.Printing.PrintableControlLink((DevExpress.Xpf.Grid.TableView)gridControl.View);
                    if (saveFile.FileName.IndexOf(".xls") > 0)
                    {
                        link.ExportToXls(saveFile.FileName);
                    }
                    else
                    {
                        var view = grid1.View as DevExpress.Xpf.Grid.TableView;
                        using (System.IO.MemoryStream memStream = new System.IO.MemoryStream())
                        {
                            // The layout is saved and rewound before the group panel is hidden, so
                            // the restore at the end brings back the state the user had before the
                            // export.
                            grid1.SaveLayoutToStream(memStream);
                            memStream.Seek(0, System.IO.SeekOrigin.Begin);

                            view.ShowGroupPanel = false;
                            view.ExportToXls(saveFile.FileName, new DevExpress.XtraPrinting.XlsExportOptions { ShowGridLines = true });
                            Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult result = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Report Saved Successfully!", Constants.GetTerminalName(), Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);

                            view.ShowGroupPanel = true;
                            grid1.RestoreLayoutFromStream(memStream);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.ErrorLog(this, "mnuSaveOrder_Click : " + ex.Message + ". Excpetion: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// mnuSaveLayout_Click
        /// </summary>
        private void mnuSaveLayout_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Writes the layout of the menu's grid as XML to Layout\CashReportWindowRep.txt under
            // AppPath, creating the Layout folder first. mnuRemoveLayout_Click deletes that same
            // path, so the file name must match in both methods.
            try
            {
                var menuItem = sender as System.Windows.Controls.MenuItem;
                var menu = menuItem.Parent as System.Windows.Controls.ContextMenu;
                var grid = menu.PlacementTarget as DevExpress.Xpf.Grid.GridControl;

                string fileName = "CashReportWindowRep.txt";
                System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(Constants.AppPath + @"\Layout");
                if (!directoryInfo.Exists)
                {
                    directoryInfo.Create();
                }

                System.Text.StringBuilder builder = new System.Text.StringBuilder();

                builder.Append(Constants.AppPath);
                builder.Append(@"\Layout\");
                builder.Append(fileName);
                grid.SaveLayoutToXml(builder.ToString());
            }
            catch (System.Exception ex)
            {
                // Only the exception message is logged here, without the stack trace.
                GeneralEvents.Reference.ErrorLog(this, "mnuSaveLayout_Click. Excpetion: " + ex.Message);
            }
        }

        /// <summary>
        /// mnuRemoveLayout_Click
        /// </summary>
        private void mnuRemoveLayout_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Deletes the saved layout file only when both the Layout folder and the file exist;
            // if either is missing, nothing happens. The layout of the grid on screen is not
            // touched.
            try
            {
                string fileName = "CashReportWindowRep.txt";
                System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(Constants.AppPath + @"\Layout");
                if (directoryInfo.Exists)
                {
                    if (System.IO.File.Exists(Constants.AppPath + @"\Layout\" + fileName))
                    {
                        System.IO.File.Delete(Constants.AppPath + @"\Layout\" + fileName);
                    }
                }
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.ErrorLog(this, "mnuRemoveLayout_Click. Excpetion: " + ex.Message);
            }
        }

        /// <summary>
        /// mnuModify_Click
        /// </summary>
        private void mnuModify_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Opens a modify dialog for the chosen row. Constants.IsNewOrderControl picks between
            // a dialog fed from the row's data and one fed with the focused row handle and the
            // grid.
            try
            {
                var menuItem = sender as System.Windows.Controls.MenuItem;
                var menu = menuItem.Parent as System.Windows.Controls.ContextMenu;
                var grid = menu.PlacementTarget as DevExpress.Xpf.Grid.GridControl;

                if (Constants.IsNewOrderControl)
                {
                    // When SelectedItem is not a DataRowView, the as-cast yields null and no
                    // dialog opens.
                    var row = grid.SelectedItem as System.Data.DataRowView;
                    if (row != null)
                    {
                        this.PopUpOrderDialog(Pelralix.TradeTiger.Global.ConvertType.ToOrderInfo(row), Pelralix.TradeTiger.Global.OrderType.Modify);
                    }
                }
                else
                {
                    // This path passes the focused row handle and the grid rather than the row
                    // data, and uses Constants.OrderType.Modify rather than the Global OrderType
                    // used above.
                    var populateData = PopUpNewOrderDialog(Constants.OrderType.Modify, grid.View.FocusedRowHandle, grid);
                }
            }
            catch (System.Exception ex)
            {
                // Concatenating the exception writes its full ToString, stack trace included.
                GeneralEvents.Reference.ErrorLog(this, "mnuModify_Click : " + ex);
            }
        }

        /// <summary>
        /// Returns true for Terminal users and for any user id other than Mobileclient and Portal.
        /// A Mobileclient gets false only when advance orders are disabled and no customer id is
        /// set. Portal always gets false, as does any exception.
        /// </summary>
        public bool ClientSelectedStatus()
        {
            bool result;
            try
            {
                switch (UserInfo.UserId)
                {
                    case Constants.User.Terminal:
                        {
                            result = true;
                        }
                        break;

                    case Constants.User.Mobileclient:
                        {
                            // Example: a Mobileclient with IsAdvanceOrderEnabled false and an
                            // empty customer id gets false; the same user with a non-empty id, or
                            // with advance orders enabled, gets true.
                            if (!InfoReader.Get().IsAdvanceOrderEnabled)
                            {
                                if (System.String.IsNullOrEmpty(Pelralix.TradeTiger.ReportServices.ReportsUtility.GetCustomerId()))
                                {
                                    result = false;
                                }
                                else
                                {
                                    result = true;
                                }
                            }
                            else
                            {
                                result = true;
                            }
                        }

                        break;

                    // Blank shares the default arm, where a second switch on the same user id
                    // singles out Portal for false and lets every other remaining id through as
                    // true.
                    case Constants.User.Blank:
                    default:
                        {
                            switch (UserInfo.UserId)
                            {
                                case Constants.User.Portal:
                                    {
                                        result = false;
                                    }
                                    break;
                                default:
                                    {
                                        result = true;
                                    }
                                    break;
                            }
                        }
                        break;
                }
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.ErrorLog(this, "ClientSelectedStatus : " + ex);
                // An exception while reading the user or settings counts as "not selected".
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Opens the DP transfer dialog for the focused cash row, pre-filled with the remaining
        /// quantity. If the user confirms, it builds a NEWCASCNDPTXN request, hands its string form
        /// to fy, and then calls DynamicsRepoReq.
        /// </summary>
        private void btnTransfer_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // A negative handle means no data row is focused, so there is nothing to transfer.
                if (gvCash.FocusedRowHandle < 0)
                {
                    return;
                }
                // IsAval shows its own message when the scrip is not found, so this method returns
                // without a further prompt.
                if (!IsAval(System.Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, nameof(Pelralix.TradeTiger.Report.CashReport.Exchange))), System.Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, nameof(Pelralix.TradeTiger.Report.CashReport.ExchangeScripCode)))))
                {
                    return;
                }
                else
                {
                    // The dialog is created here on demand. The finally block clears hh, so every
                    // click works with a new dialog.
                    if (hh == null)
                    {
                        hh = new Pelralix.TradeTiger.TS.Equity.DpTransfer();
                    }

                    bool isBse = false;
                    // isBse is set only for the exact text "BSE"; any other exchange value,
                    // including "bse", leaves it false.
                    if (System.String.Equals(System.Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, nameof(Pelralix.TradeTiger.Report.CashReport.Exchange))), "BSE"))
                    {
                        isBse = true;
                    }
                    System.String tradedQty = "0";
                    // An empty or DBNull cell converts to an empty string, which makes
                    // Convert.ToInt64 throw; that ends up in the catch below.
                    long executedVal = System.Convert.ToInt64(System.Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, nameof(Pelralix.TradeTiger.Report.CashReport.ExchangeTotalFilledQuantity))));
                    if (executedVal > 0)
                    {
                        tradedQty = System.Convert.ToString(System.Convert.ToInt64(System.Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, nameof(Pelralix.TradeTiger.Report.CashReport.Quantity)))) - System.Convert.ToInt64(executedVal));
                    }
                    else
                    {
                        tradedQty = System.Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, nameof(Pelralix.TradeTiger.Report.CashReport.Quantity)));
                    }
                    long bseExecutedVal = System.Convert.ToInt64(System.Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, nameof(Pelralix.TradeTiger.Report.CashReport.MarginTradedQty))));

                    // The quantity offered is Quantity minus each positive amount of filled
                    // quantity and margin-traded quantity. Example: Quantity 100, filled 30,
                    // margin 20 gives 50; filled 0, margin 20 gives 80; filled 30, margin 0 gives
                    // 70.
                    if (bseExecutedVal > 0)
                    {
                        if (executedVal > 0)
                        {
                            tradedQty = System.Convert.ToString(System.Convert.ToInt64(System.Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, nameof(Pelralix.TradeTiger.Report.CashReport.Quantity)))) - System.Convert.ToInt64(bseExecutedVal) - System.Convert.ToInt64(executedVal));
                        }
                        else
                        {
                            tradedQty = System.Convert.ToString(System.Convert.ToInt64(System.Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, nameof(Pelralix.TradeTiger.Report.CashReport.Quantity)))) - System.Convert.ToInt64(bseExecutedVal));
                        }
                    }
                    // The margin-traded quantity is passed as well, as the decimal string of
                    // bseExecutedVal.
                    hh.SetInfo(new Pelralix.TradeTiger.TS.Equity.DpTransferInfo(isBse, System.Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, nameof(Pelralix.TradeTiger.Report.CashReport.ExchangeScripCode))), tradedQty, bseExecutedVal.ToString()));
                    // txtDp gets focus before the dialog opens, so typing starts in the DP
                    // quantity box.
                    hh.txtDp.Focus();

                    // A null dialog result counts as not confirmed, and nothing is sent.
                    if ((hh.ShowDialog()) ?? false)
                    {
                        // The request id is derived from the same batch value and request type
                        // that the header carries below.
                        string requestID = getUniqueReqId((1148).ToString(), "NEWCASCNDPTXN");

                        Pelralix.TradeTiger.Global.OrderReportHeader header = new Pelralix.TradeTiger.Global.OrderReportHeader();
                        header.CommunicationId = Pelralix.TradeTiger.Global.Constants.SessionID.ToString();
                        header.ExternalBatchReferenceID = (1148).ToString();
                        header.MessageRequestID = requestID;
                        header.ExternalMessageReferenceID = "N";
                        header.MessageRequestType = "NEWCASCNDPTXN";
                        header.MessageType = "NEWCASCNDPTXN";
                        header.Reserved1 = "";
                        header.RequestType = "NEWCASCNDPTXN";

                        Pelralix.TradeTiger.TS.Equity.DpTransferNCBC dptransfer = new Pelralix.TradeTiger.TS.Equity.DpTransferNCBC();
                        dptransfer.Header = header;
                        dptransfer.APICustomerId = Pelralix.TradeTiger.ReportServices.ReportsUtility.GetCustomerId();
                        // DpQty is fixed at "0", while Dpqty and DPIntQty take the text typed into
                        // txtDp and txtDPMargin as is; neither is parsed or checked here.
                        dptransfer.DpQty = "0";
                        dptransfer.Quantity = System.Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, nameof(Pelralix.TradeTiger.Report.CashReport.DPQuantity)));
                        dptransfer.MarginQty = System.Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, nameof(Pelralix.TradeTiger.Report.CashReport.MarginTradedQty)));
                        dptransfer.ScripCode = System.Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, nameof(Pelralix.TradeTiger.Report.CashReport.ExchangeScripCode)));
                        dptransfer.TransferType = System.Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, nameof(Pelralix.TradeTiger.Report.CashReport.Exchange)));
                        dptransfer.TxnStatus = "0";
                        dptransfer.DPIntQty = hh.txtDPMargin.Text;
                        dptransfer.Dpqty = hh.txtDp.Text;
                        dptransfer.CustomerId = Pelralix.TradeTiger.ReportServices.ReportsUtility.GetCustomerId();
                        dptransfer.isMarginReq = "0";

                        // These globals are set before fy is called, so whatever fy sets off
                        // already sees the request id and the from-report flag.
                        Pelralix.TradeTiger.Global.Constants.isPlacedFromRep = true;
                        Pelralix.TradeTiger.Global.ReportData.LastCashRequestID = requestID;

                        if (fy != null)
                        {
                            // fy receives whatever the request object's ToString produces; when fy
                            // is null, the request is not passed on.
                            fy(System.Convert.ToString(dptransfer));
                        }

                        // This runs whether or not fy was set.
                        DynamicsRepoReq(Pelralix.TradeTiger.Global.Constants.eUserAction.DpTransfer);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Unlike the other handlers here, a failure shows an error box through
                // ProcessStopErrorMessageBoxShow instead of only writing a log entry.
                ProcessStopErrorMessageBoxShow(Pelralix.TradeTiger.Global.GeneralEvents.Reference, this, ex.Message + " : " + ex.StackTrace);
            }
            finally
            {
                // Clearing hh in finally means the next click builds a new dialog, even after an
                // exception.
                hh = null;
            }
        }

        /// <summary>
        /// Reloads one of three reports by number: 0 clears both net position tables, 1 the DPSR
        /// table, and 2 the limit table. Each case resets a record counter, records its path in gs
        /// and calls Data_In with its code. Any other number does nothing.
        /// </summary>
        public void DynamicReq(int reptIn)
        {
            try
            {
                switch (reptIn)
                {
                    case 0:
                        {
                            // The grid's source is detached before its rows are cleared. The lock
                            // keeps out only code that also locks gridControl, and Data_In is
                            // called after it is released.
                            lock (gridControl)
                            {
                                gridControl.ItemsSource = null;
                                ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNetposition.dtNetPostionReport.Rows.Clear();
                                ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNetposition.dtNetTurnOverReport.Rows.Clear();

                                ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNetposition.totalCrntRecdCountNCNet = 0;
                                // gs holds the counter path as text, made of the InfoReader name
                                // plus a dotted suffix, and is passed to Data_In as its second
                                // argument.
                                gs = nameof(InfoReader) + ".oNetposition.totalCrntRecdCountNCNet";
                            }
                            Data_In((902).ToString(), gs);
                        }

                        break;

                    case 1:
                        {
                            lock (gridControl)
                            {
                                // In this case the counter reset is on oNCOrder, while the table
                                // cleared belongs to oDPSR.
                                ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.totalCrntRecdCountNCDpsr = 0;
                                gs = nameof(InfoReader) + ".oNCOrder.totalCrntRecdCountNCDpsr";
                                gridControl.ItemsSource = null;
                                ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oDPSR.dtDPSRReport.Clear();
                            }
                            Data_In((905).ToString(), gs);
                        }

                        break;

                    case 2:
                        {
                            lock (gridControl)
                            {
                                gridControl.ItemsSource = null;
                                ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oLimitstatement.dtLimitReport.Clear();
                                ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oLimitstatement.totalCrntRecdCountNCLmt = 0;
                                gs = nameof(InfoReader) + ".oLimitstatement.totalCrntRecdCountNCLmt";
                            }
                            Data_In((907).ToString(), gs);
                        }

                        break;
                }
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.ErrorLog(this, "DynamicReq : " + ex);
            }
        }

        /// <summary>
        /// Checks whether a scrip is in the reverse scrip master of its exchange. BSE uses
        /// ReverseBCScripMaster and NSE uses ReverseNCScripMaster, and a miss shows a message box
        /// before false is returned.
        /// </summary>
        public static bool IsAval(string exchange, string scripName)
        {
            bool result;
            try
            {
                // The exchange match is case-sensitive. Any value other than "BSE" or "NSE",
                // including null, returns false without a message.
                switch (exchange)
                {
                    case "BSE":
                        {
                            if (MarketData.ReverseBCScripMaster.Contains(scripName))
                            {
                                result = true;
                            }
                            else
                            {
                                Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult result1 = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Script Doesn't Exists in BSE!");
                                result = false;
                            }
                        }

                        break;

                    case "NSE":
                        {
                            if (MarketData.ReverseNCScripMaster.Contains(scripName))
                            {
                                result = true;
                            }
                            else
                            {
                                Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult result2 = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Script Doesn't Exists in NSE!");
                                result = false;
                            }
                        }

                        break;
                    default:
                        {
                            result = false;
                        }
                        break;
                }
            }
            catch (System.Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.ErrorLog("CashReportWindowRep ", ex);
                // Any exception during the lookup is logged and treated as "not available".
                result = false;
            }

            return result;
        }

        /// <summary>
        /// mnuSquareOff_ItemClick
        /// </summary>
        private void mnuSquareOff_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // The ribbon item handler always passes Modify, the only value for which the overload
            // below builds and sends a square-off order.
            mnuSquareOff_ItemClick(Pelralix.TradeTiger.Global.OrderType.Modify);
        }

        /// <summary>
        /// Squares off the focused cash row after several checks: the terminal must not be locked,
        /// a row must be focused, the order must be in an allowed state, and the user must confirm.
        /// It then copies the row's cells into an order from OrderFactory and hands it to fo when
        /// fw is set and ValidSquareOrder accepts it.
        /// </summary>
        private void mnuSquareOff_ItemClick(Pelralix.TradeTiger.Global.OrderType orderType)
        {
            try
            {
                // A locked terminal is view-only, so the user is told to square off elsewhere and
                // nothing else happens.
                if (Pelralix.TradeTiger.Global.Constants.IsTerminalLocked)
                {
                    Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult result = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Your Id is in Inactive Status. You can only View your Account in the Terminal.\n Please Login in the iTrade for Square off Your Trade...", Constants.GetTerminalName(), Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                    return;
                }

                int curRowIndex = gvCash.FocusedRowHandle;
                if (curRowIndex < 0) { return; }

                // Cell texts are parsed into enums here. A failure in parsing throws straight to
                // the outer catch, before any confirmation is shown.
                Pelralix.TradeTiger.Global.Exchange exchange = Pelralix.TradeTiger.Global.ConvertType.Convert<Pelralix.TradeTiger.Global.Exchange>(System.Convert.ToString(gridControl.GetCellValue(curRowIndex, nameof(Pelralix.TradeTiger.Report.CashReport.Exchange))));
                Pelralix.TradeTiger.Global.AdvOrderType advOrderType = Pelralix.TradeTiger.Global.ConvertType.Convert<Pelralix.TradeTiger.Global.AdvOrderType>(System.Convert.ToString(gridControl.GetCellValue(curRowIndex, nameof(Pelralix.TradeTiger.Report.CashReport.AdvOrderType))));
                Pelralix.TradeTiger.Global.OrderCurrentStatus currentOrderStatus = Pelralix.TradeTiger.Global.ConvertType.Parse<Pelralix.TradeTiger.Global.OrderCurrentStatus>(Constants.GetCurrentOrderStatus(System.Convert.ToString(gridControl.GetCellValue(curRowIndex, nameof(Pelralix.TradeTiger.Report.CashReport.OrderState)))));
                Pelralix.TradeTiger.Global.OrderTrackStatus orderTrackStatus = Pelralix.TradeTiger.Global.ConvertType.ParseOrderTrackStatus(Constants.GetCurrentOrderStatus(System.Convert.ToString(gridControl.GetCellValue(curRowIndex, nameof(Pelralix.TradeTiger.Report.CashReport.OrderStatus)))));

                // The method continues only when the order is Pending and not RebookPending or
                // ModifyPending, or when it is rejected, cancelled or completed. Example:
                // Completed passes the inner test and goes on to confirmation; Pending with
                // ModifyPending is refused with a message.
                if (currentOrderStatus != Pelralix.TradeTiger.Global.OrderCurrentStatus.Pending || orderTrackStatus == Pelralix.TradeTiger.Global.OrderTrackStatus.RebookPending || orderTrackStatus == Pelralix.TradeTiger.Global.OrderTrackStatus.ModifyPending)
                {
                    if (currentOrderStatus != Pelralix.TradeTiger.Global.OrderCurrentStatus.RejectedFromBackoffice && currentOrderStatus != Pelralix.TradeTiger.Global.OrderCurrentStatus.RejectedByExchange && currentOrderStatus != Pelralix.TradeTiger.Global.OrderCurrentStatus.CancelledFromBackoffice && currentOrderStatus != Pelralix.TradeTiger.Global.OrderCurrentStatus.CancelledByExchange && currentOrderStatus != Pelralix.TradeTiger.Global.OrderCurrentStatus.Completed)
                    {
                        if (orderType == Pelralix.TradeTiger.Global.OrderType.Modify)
                        {
                            Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult result = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Selected order is not in pending state", "Square Off", Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                            gvCash.Focus();
                        }

                        return;
                    }
                }

                try
                {
                    // Only an explicit Yes goes on; No or a dismissed box (None) returns without
                    // building an order.
                    var result = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Are you sure you want to Square Off?", "Confirm", Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);

                    if (result == Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult.No || result == Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult.None)
                    {
                        return;
                    }
                    else
                    {
                        // The order's concrete type comes from the row's exchange and advanced
                        // order type; the third argument is passed as null.
                        Pelralix.TradeTiger.OrderServices.IOrder order = Pelralix.TradeTiger.OrderServices.OrderFactory.GetOrderObject(exchange, advOrderType, null);
                        // Customer id and PAN key are both derived from the row's TerminalID cell.
                        order.CustomerID = Constants.CheckCustomerIDBlank(System.Convert.ToString(gridControl.GetCellValue(curRowIndex, nameof(Pelralix.TradeTiger.Report.CashReport.TerminalID))));
                        order.PANKey = Constants.UpdatePanKey(System.Convert.ToString(gridControl.GetCellValue(curRowIndex, nameof(Pelralix.TradeTiger.Report.CashReport.TerminalID)))
                                                                                                                            , exchange
                                                                                                                            , false);
                        order.ScripCode = System.Convert.ToString(gridControl.GetCellValue(curRowIndex, nameof(Pelralix.TradeTiger.Report.CashReport.ExchangeScripCode)));
                        // This customer id is later replaced by the row's ScripName cell, which is
                        // the value the order keeps.
                        order.ScripName = Pelralix.TradeTiger.ReportServices.ReportsUtility.GetCustomerId();
                        // Rows whose AccountID starts with "PelralixIclick1" are marked Iclick and
                        // get ChildOrders as ScripName|AccountID||ICLICK. For example, scrip ABC
                        // with account PelralixIclick1X gives "ABC|PelralixIclick1X||ICLICK".
                        if (System.Convert.ToString(gridControl.GetCellValue(curRowIndex, nameof(Pelralix.TradeTiger.Report.CashReport.AccountID))).StartsWith("PelralixIclick1"))
                        {
                            order.RecommendedSource = Pelralix.TradeTiger.Global.RecommendedSource.Iclick;
                            order.ChildOrders = System.String.Concat(System.Convert.ToString(gridControl.GetCellValue(curRowIndex, nameof(Pelralix.TradeTiger.Report.CashReport.ScripName))), '|', System.Convert.ToString(gridControl.GetCellValue(curRowIndex, nameof(Pelralix.TradeTiger.Report.CashReport.AccountID))), '|', System.String.Empty, '|', "ICLICK");
                        }
                        else
                        {
                            order.RecommendedSource = Pelralix.TradeTiger.Global.RecommendedSource.Direct;
                        }
                        order.ScripName = System.Convert.ToString(gridControl.GetCellValue(curRowIndex, nameof(Pelralix.TradeTiger.Report.CashReport.ScripName)));
                        order.GUIID = System.Convert.ToString(gridControl.GetCellValue(curRowIndex, nameof(Pelralix.TradeTiger.Report.CashReport.GUIID)));
                        order.OrderType = Pelralix.TradeTiger.Global.OrderType.Modify;
                        order.ISINCode = System.Convert.ToString(gridControl.GetCellValue(curRowIndex, nameof(Pelralix.TradeTiger.Report.CashReport.ISINCode)));
                        order.Product = Pelralix.TradeTiger.Global.ConvertType.ParseProduct(System.Convert.ToString(gridControl.GetCellValue(curRowIndex, nameof(Pelralix.TradeTiger.Report.CashReport.ProductType))));
                        // This is an unboxing cast, so the cell must hold a boxed int. Any other
                        // type, or null, throws and is caught by the inner catch.
                        order.OrderMatch = (int)gridControl.GetCellValue(curRowIndex, nameof(Pelralix.TradeTiger.Report.CashReport.MatchTyPe));
                        order.DisclosedQty = System.Convert.ToString(gridControl.GetCellValue(curRowIndex, nameof(Pelralix.TradeTiger.Report.CashReport.MktDiscloseqty)));
                        order.Price = System.Convert.ToString(gridControl.GetCellValue(curRowIndex, nameof(Pelralix.TradeTiger.Report.CashReport.ExchangeFilledAvgPrice)));
                        order.AONCode = Pelralix.TradeTiger.Global.ConvertType.ParseProduct(System.Convert.ToString(gridControl.GetCellValue(curRowIndex, nameof(Pelralix.TradeTiger.Report.CashReport.OrderAlgo))));
                        order.OrderID = System.Convert.ToString(gridControl.GetCellValue(curRowIndex, nameof(Pelralix.TradeTiger.Report.CashReport.SKOrderId)));
                        order.Symbol = System.Convert.ToString(gridControl.GetCellValue(curRowIndex, nameof(Pelralix.TradeTiger.Report.CashReport.ScripName)));
                        order.Validity = Pelralix.TradeTiger.OrderServices.TimeValue.ParseValidityType(System.Convert.ToString(gridControl.GetCellValue(curRowIndex, nameof(Pelralix.TradeTiger.Report.CashReport.Validity))));
                        // A DAY order whose AdvOrderType, as the order object reports it, is W is
                        // sent as IOC with GTDDate "NA". All other cases parse the row's validity
                        // again and take ValidUpToDate.
                        if (order.Validity == Pelralix.TradeTiger.Global.OrderValidity.DAY)
                        {
                            if (order.AdvOrderType == Pelralix.TradeTiger.Global.AdvOrderType.W)
                            {
                                order.Validity = Pelralix.TradeTiger.Global.OrderValidity.IOC;
                                order.GTDDate = "NA";
                            }
                            else
                            {
                                order.Validity = Pelralix.TradeTiger.OrderServices.TimeValue.ParseValidityType(System.Convert.ToString(gridControl.GetCellValue(curRowIndex, nameof(Pelralix.TradeTiger.Report.CashReport.Validity))));
                                order.GTDDate = System.Convert.ToString(gridControl.GetCellValue(curRowIndex, nameof(Pelralix.TradeTiger.Report.CashReport.ValidUpToDate)));
                            }
                        }
                        else
                        {
                            order.Validity = Pelralix.TradeTiger.OrderServices.TimeValue.ParseValidityType(System.Convert.ToString(gridControl.GetCellValue(curRowIndex, nameof(Pelralix.TradeTiger.Report.CashReport.Validity))));
                            order.GTDDate = System.Convert.ToString(gridControl.GetCellValue(curRowIndex, nameof(Pelralix.TradeTiger.Report.CashReport.ValidUpToDate)));
                        }

                        // An empty or null valid-up-to date is sent as "NA".
                        if (System.String.IsNullOrEmpty(order.GTDDate)) { order.GTDDate = "NA"; }

                        order.MarketDiscloseRateValue = Constants.GetDoubleValueInCultureInfo(System.Convert.ToString(gridControl.GetCellValue(curRowIndex, nameof(Pelralix.TradeTiger.Report.CashReport.MarketDiscloseValue))));

                        // StrategyName comes from AccountID in every case except an AccountID of
                        // exactly "UID" for non-Terminal users, which uses IgniteChannelCode
                        // instead.
                        if (orderType == Pelralix.TradeTiger.Global.OrderType.Modify)
                        {
                            if (UserInfo.UserId == Pelralix.TradeTiger.Global.Constants.User.Terminal)
                            {
                                order.StrategyName = System.Convert.ToString(gridControl.GetCellValue(curRowIndex, nameof(Pelralix.TradeTiger.Report.CashReport.AccountID)));
                            }
                            else if (System.String.Equals(System.Convert.ToString(gridControl.GetCellValue(curRowIndex, nameof(Pelralix.TradeTiger.Report.CashReport.AccountID))), "UID"))
                            {
                                order.StrategyName = Pelralix.TradeTiger.Global.Constants.IgniteChannelCode;
                            }
                            else if (System.Convert.ToString(gridControl.GetCellValue(curRowIndex, nameof(Pelralix.TradeTiger.Report.CashReport.AccountID))).StartsWith("UID"))
                            {
                                if (System.Convert.ToString(gridControl.GetCellValue(curRowIndex, nameof(Pelralix.TradeTiger.Report.CashReport.AccountID))).Contains("PORTAL"))
                                {
                                    order.StrategyName = System.Convert.ToString(gridControl.GetCellValue(curRowIndex, nameof(Pelralix.TradeTiger.Report.CashReport.AccountID)));
                                }
                                else
                                {
                                    order.StrategyName = System.Convert.ToString(gridControl.GetCellValue(curRowIndex, nameof(Pelralix.TradeTiger.Report.CashReport.AccountID)));
                                }
                            }
                            else
                            {
                                order.StrategyName = System.Convert.ToString(gridControl.GetCellValue(curRowIndex, nameof(Pelralix.TradeTiger.Report.CashReport.AccountID)));
                            }

                            // The order reaches fo only when fw is set and ValidSquareOrder
                            // accepts the order's advanced type and disclosed rate value;
                            // otherwise the user is asked to clear the selection.
                            if (fw != null)
                            {
                                if (ValidSquareOrder(order.AdvOrderType, order.MarketDiscloseRateValue))
                                {
                                    fo(order, Pelralix.TradeTiger.Global.OrderInvoke.Square);
                                }
                                else
                                {
                                    Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult invalidResult = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Not a Valid Square Off" + "#" + "Please clear the selection and try again", "Square Off", Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                                    gvCash.Focus();
                                }
                            }
                        }
                        else
                        {
                            // Any orderType other than Modify gets past the confirmation but only
                            // writes this log entry.
                            GeneralEvents.Reference.ErrorLog(this, " Invalid order Type :: " + orderType);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // This catch covers the confirmation and order building; the outer catch
                    // covers the earlier status checks. Both only log.
                    GeneralEvents.Reference.ErrorLog(this, "mnuSquareOff_ItemClick : " + ex.Message + ". Excpetion: " + ex.StackTrace);
                }
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.ErrorLog(this, "mnuSquareOff_ItemClick : " + ex);
            }
        }
    }
}
