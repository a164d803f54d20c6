/*
 * Drives an order and trade report control: public entry points pick the report, exchange and
 * selector values, then either run the per-user load sequence or call btnGo_Click directly, and
 * Filter turns the current selector texts into grid filter criteria for the chosen report.
 * Exchanges named by market type are resolved to a concrete exchange from the enabled-trade flags.
 * Column layouts are saved to and read back from a layout folder under the application database
 * path, and reports can be exported to a spreadsheet file. Failures are caught in each method and
 * sent to the logger event instead of being thrown to the caller.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Text;
using System.IO;
using System.Windows.Markup;

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.TS.Derivatives;
using Pelralix.TradeTiger.TS.Commodity;
using Pelralix.TradeTiger.TS.Equity;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for FNOReportWindowRep.xaml
    /// </summary>
    public partial class FNOReportWindowRep : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Does nothing unless reportName is already one of co's items. Otherwise it resets the
        /// scrip list bv to the single entry Constants.All, selects the report and exchange, and
        /// puts dh, di and dk back to their first entries before LoadReport runs the per-user load.
        /// </summary>
        public void DisplayReport(string reportName, string exchange)
        {
            try
            {
                if (co.Items.Contains(reportName))
                {
                    // Clearing bv and then inserting All at index 0 keeps All as the first entry,
                    // so the SelectedIndex = 0 resets below land on it.
                    selectedTurnOverScrip = Constants.All;
                    bv.Clear();
                    bv.Insert(0, Constants.All);
                    co.SelectedItem = reportName;
                    // An exchange that is not in dj's items, such as a market type name, is mapped
                    // by getExchange to a concrete exchange or to Constants.ALL_EXCHANGE.
                    if (dj.Items.Contains(exchange))
                        dj.SelectedItem = exchange;
                    else
                        dj.SelectedItem = getExchange(exchange);

                    dh.SelectedIndex = 0;
                    di.SelectedIndex = 0;
                    dk.SelectedIndex = 0;
                    LoadReport(reportName);
                }
            }
            catch (Exception ex)
            {
                OnLogger("Report.DisplayReport()" + ex.Message + Constants.EXCHANGE_EXCEPTION + ex.StackTrace);
            }
        }

        /// <summary>
        /// Chooses the load steps by the logged-in user type. Each branch calls UserControl_Loaded
        /// and btnGo_Click directly with null event arguments, so those handlers must not rely on
        /// them. A user type other than the three listed does nothing.
        /// </summary>
        private void LoadReport(string reportName)
        {
            try
            {
                switch (UserInfo.UserId)
                {
                    case Constants.User.HEADBRANCH:
                        // For the head branch the report is run at once unless this is a client
                        // login with DynamicRep set; the MIS and net position reports run in every
                        // case. When it is not run, only the loaded handler is called.
                        if (!Globals.IsClientLogin || !Globals.LoggedInUser.DynamicRep || reportName == Constants.ReportName.MIS || reportName == Constants.ReportName.NETPOSITION)
                        {
                            UserControl_Loaded(this, null);
                            btnGo_Click(null, null);
                        }
                        else
                            UserControl_Loaded(this, null);

                        // The head branch always ends by raising the caption with string.Empty,
                        // after the load or run above.
                        RaiseReportCaption(string.Empty);
                        break;
                    case Constants.User.CHILDHEAD:
                        // The child head gets an account and ID caption only while advance orders
                        // are disabled; with them enabled no caption is raised here, but the
                        // report is still loaded and run.
                        if (!Global.UserSettings.GetInstance().IsAdvanceOrderEnabled)
                        {
                            RaiseReportCaption(Globals.AccountType + Constants.HYPHEN + Globals.CHILDHEADID + Constants.HYPHEN + Globals.CHILDHEADNAME);
                        }
                        UserControl_Loaded(this, null);
                        btnGo_Click(null, null);
                        break;
                    case Constants.User.CLIENT_VIP:
                        // The VIP client always gets the same account, child head ID and name
                        // caption as a child head without advance orders.
                        RaiseReportCaption(Globals.AccountType + Constants.HYPHEN + Globals.CHILDHEADID + Constants.HYPHEN + Globals.CHILDHEADNAME);
                        UserControl_Loaded(this, null);
                        btnGo_Click(null, null);
                        break;
                }
            }
            catch (Exception ex)
            {
                OnLogger("FNOReport.LoadReport()" + ex.Message);
            }
        }

        /// <summary>
        /// Opens a report from a market watch action on one order: it selects the order's exchange,
        /// makes the order's scrip selectable, maps the action to a report and a status selection,
        /// then goes through LoadReport.
        /// </summary>
        public void Display(OrderInfo orderInfo, Constants.MarketWatchAction mktAction)
        {
            try
            {
                // An action not covered by the switch leaves this empty, so LoadReport gets
                // string.Empty and still runs the per-user branch.
                string strReportName = string.Empty;
                if (dj.Items.Contains(orderInfo.Exchange))
                    dj.SelectedItem = orderInfo.Exchange;
                else
                    dj.SelectedItem = getExchange(orderInfo.Exchange);

                // The scrip key is the text before the first hyphen, so a name such as "ABC-FUT"
                // gives "ABC" and a name with no hyphen is used whole. A new key is appended to bv
                // and dh's index is moved to the new last position, bv.Count - 1.
                if (orderInfo.ScripName != null && !bv.Contains(orderInfo.ScripName.Split('-')[0]))
                {
                    bv.Add(orderInfo.ScripName.Split('-')[0]);
                    dh.SelectedIndex = bv.Count - 1;
                    selectedTurnOverScrip = orderInfo.ScripName.Split('-')[0];
                }
                else
                    dh.Text = Constants.All;
                // Runs for both outcomes above, so an order whose scrip is already in bv still
                // sets selectedTurnOverScrip to that key, while dh shows All.
                if (orderInfo.ScripName != null) selectedTurnOverScrip = orderInfo.ScripName.Split('-')[0];

                switch (mktAction)
                {
                    // Final report, net position and AIT view all open the AIT report; no status
                    // is chosen for it.
                    case Constants.MarketWatchAction.FinalReport:
                    case Constants.MarketWatchAction.NetPosition:
                    case Constants.MarketWatchAction.AitView:
                        co.SelectedItem = Constants.ReportName.AITREPORT;
                        strReportName = Constants.ReportName.AITREPORT;
                        break;
                    // Order book actions set dk to pending, and the history action sets it to the
                    // history entry; Filter later turns that dk text into a StatusRef criterion.
                    case Constants.MarketWatchAction.FnO:
                    case Constants.MarketWatchAction.Split:
                        co.SelectedItem = Constants.ReportName.FNOORDERBOOK;
                        dk.SelectedItem = Constants.Market.PENDING;
                        strReportName = Constants.ReportName.FNOORDERBOOK;
                        break;
                    case Constants.MarketWatchAction.History:
                        co.SelectedItem = Constants.ReportName.FNOORDERBOOK;
                        dk.SelectedItem = Constants.ShowHistory;
                        strReportName = Constants.ReportName.FNOORDERBOOK;
                        break;
                }
                LoadReport(strReportName);
            }
            catch (Exception ex)
            {
                OnLogger("Report.DisplayReport()" + ex.ToString());
            }
        }

        /// <summary>
        /// Opens a report filtered by an order status. Unlike DisplayReport it sets dk from status,
        /// does not reset dk, and calls btnGo_Click directly without the per-user branching in
        /// LoadReport.
        /// </summary>
        public void Display(string status, string reportName, string exchange)
        {
            try
            {
                if (co.Items.Contains(reportName))
                {
                    selectedTurnOverScrip = Constants.All;
                    bv.Clear();
                    bv.Insert(0, Constants.All);
                    co.SelectedItem = reportName;
                    // Open and UAT both select the open status, traded and partially traded both
                    // select traded, and any other status is selected as given, so status must
                    // match one of dk's items to show.
                    switch (status)
                    {
                        case (Constants.Market.OPEN):
                        case (Constants.Market.UAT):
                            dk.SelectedItem = Constants.Market.OPEN;
                            break;
                        case (Constants.Market.TRADED):
                        case (Constants.Market.PARTIALLY_TRADED):
                            dk.SelectedItem = Constants.Market.TRADED;
                            break;
                        default:
                            dk.SelectedItem = status;
                            break;
                    }
                    if (dj.Items.Contains(exchange))
                        dj.SelectedItem = exchange;
                    else
                        dj.SelectedItem = getExchange(exchange);
                    dh.SelectedIndex = 0;
                    di.SelectedIndex = 0;
                    btnGo_Click(null, null);
                }
            }
            catch (Exception ex)
            {
                OnLogger("FNOReport.DisplayReport()" + ex.ToString());
            }
        }

        /// <summary>
        /// Maps a market type to one exchange using the enabled-trade flags, checked in a fixed
        /// order: for derivatives the BSE flag wins over the NSE flag, for currency NSE wins over
        /// MCX, and for commodity MCX wins over NCDEX. For example DERIVATIVES with only the NSE
        /// flag enabled gives NSEFO. No enabled flag, or any other input, gives
        /// Constants.ALL_EXCHANGE.
        /// </summary>
        private static string getExchange(string mktType)
        {
            string retValue;
            try
            {
                switch (mktType)
                {
                    case (Constants.MarketType.DERIVATIVES):
                        if (Constants.BourseExchangeForDbExcTrade == Constants.TradeStatus.Enabled)
                            retValue = Constants.Exchanges.BSEFO;
                        else if (Constants.NseExchangeForDbExcTrade == Constants.TradeStatus.Enabled)
                            retValue = Constants.Exchanges.NSEFO;
                        else
                            retValue = Constants.ALL_EXCHANGE;
                        break;
                    case (Constants.MarketType.CURRENCY):
                        if (Constants.NseCurrencyExchangeTrans == Constants.TradeStatus.Enabled)
                            retValue = Constants.Exchanges.NSECDS;
                        else if (Constants.McxCurrencyExchangeTrans == Constants.TradeStatus.Enabled)
                            retValue = Constants.Exchanges.MCXSX;
                        else
                            retValue = Constants.ALL_EXCHANGE;
                        break;
                    case (Constants.MarketType.COMMODITY):
                        if (Constants.McxCommodityExchangeTrans == Constants.TradeStatus.Enabled)
                            retValue = Constants.Exchanges.MCX;
                        else if (Constants.NcdexCommodityExchangeTrans == Constants.TradeStatus.Enabled)
                            retValue = Constants.Exchanges.NCDEX;
                        else
                            retValue = Constants.ALL_EXCHANGE;
                        break;
                    default:
                        retValue = Constants.ALL_EXCHANGE;
                        break;
                }
            }
            catch (Exception ex)
            {
                // This method is static, so it logs through GeneralEvents instead of the instance
                // logger and returns string.Empty on failure.
                GeneralEvents.Reference.RaiseOnLogger("REPORT.getExchange()", ex.ToString());
                retValue = string.Empty;
            }
            return retValue;
        }

        /// <summary>
        /// Filter
        /// </summary>
        public void Filter(string reportName)
        {
            OperandValue[] p0, p1, p2, p3, p4, p5, p6, p7, p8;
            CriteriaOperator criteria;
            try
            {
                // Clearing first means a report name that matches no case below leaves dq
                // unfiltered rather than keeping the previous filter.
                dq.FilterCriteria = null;
                switch (reportName)
                {
                    case (Constants.ReportName.FNOORDERBOOK):
                        // The order book clears sorting before filtering and then sorts the TIME
                        // column descending at the end, so the newest orders come first.
                        dq.ClearSorting();
                        // Selector texts are upper-cased and compared with Constants.ALL_EXCHANGE
                        // to decide whether a filter applies. The scrip text is placed inside
                        // quotes in the criteria string, so a quote in dh.Text makes Parse throw
                        // and the catch logs it.
                        if (dh.Text.ToUpper() != Constants.ALL_EXCHANGE)
                            dq.FilterCriteria = CriteriaOperator.Parse("[ScripName1]" + " " + "='" + dh.Text + "'");
                        if (di.Text.ToUpper() != Constants.ALL_EXCHANGE)
                        {
                            string strStatus = string.Empty;
                            // The di text picks a StatusRef suffix; Like '%value' matches any
                            // status ending in that value, for example a suffix match on the
                            // cancelled constant.
                            switch (di.Text.ToUpper())
                            {
                                case (Constants.ShowOpen):
                                    strStatus = Constants.Open;
                                    break;
                                case (Constants.ShowPending):
                                    strStatus = Constants.UAT;
                                    break;
                                case (Constants.ShowCancelled):
                                    strStatus = Constants.TradeManagement.CANCELLED;
                                    break;
                                case (Constants.ShowRejected):
                                    strStatus = Constants.TradeManagement.REJECTED;
                                    break;
                            }
                            dq.FilterCriteria = CriteriaOperator.Parse("[StatusRef] Like '%" + strStatus + "'");
                        }
                        if (dj.Text.ToUpper() != Constants.ALL_EXCHANGE)
                        {
                            switch (dj.Text.ToUpper())
                            {
                                case (Constants.Exchanges.MCX):
                                    dq.FilterCriteria = CriteriaOperator.Parse(Constants.FilterCriteria.MCX);
                                    break;
                                case (Constants.Exchanges.NCDEX):
                                    dq.FilterCriteria = CriteriaOperator.Parse(Constants.FilterCriteria.NCDEX);
                                    break;
                                case (Constants.MarketType.COMMODITY):
                                    // The exchange pair criterion is parsed with its parameters
                                    // returned in p0, and setting p0[0] and p0[1] after parsing
                                    // fills those parameters inside criteria. The EXCHANGE_PAIR
                                    // string must hold at least two parameters, or the indexing
                                    // throws into the catch.
                                    criteria = CriteriaOperator.Parse(Constants.FilterCriteria.EXCHANGE_PAIR, out p0);
                                    p0[0].Value = Constants.Exchanges.MCX;
                                    p0[1].Value = Constants.Exchanges.NCDEX;
                                    dq.FilterCriteria = criteria;
                                    break;
                                case (Constants.MarketType.DERIVATIVES):
                                    criteria = CriteriaOperator.Parse(Constants.FilterCriteria.EXCHANGE_PAIR, out p1);
                                    p1[0].Value = Constants.Exchanges.BSEFO;
                                    p1[1].Value = Constants.Exchanges.NSEFO;
                                    dq.FilterCriteria = criteria;
                                    break;
                                case (Constants.Exchanges.BSEFO):
                                case (Constants.Exchanges.NSEFO):
                                    // A concrete exchange filters on Exchange equal to dj's
                                    // selected item, not on the upper-cased text used by the
                                    // switch.
                                    dq.FilterCriteria = CriteriaOperator.Parse("Exchange" + " " + "=" + "'" + Convert.ToString(dj.SelectedItem) + "'");
                                    break;
                                case (Constants.Exchanges.NSECDS):
                                case (Constants.Exchanges.MCXSX):
                                    dq.FilterCriteria = CriteriaOperator.Parse("Exchange" + " " + "=" + "'" + Convert.ToString(dj.SelectedItem) + "'");
                                    break;
                                case (Constants.MarketType.CURRENCY):
                                    criteria = CriteriaOperator.Parse(Constants.FilterCriteria.EXCHANGE_PAIR, out p2);
                                    p2[0].Value = Constants.Exchanges.NSECDS;
                                    p2[1].Value = Constants.Exchanges.MCXSX;
                                    dq.FilterCriteria = criteria;
                                    break;
                            }
                        }
                        if (dk.Text.ToUpper() != Constants.ALL_EXCHANGE)
                        {
                            string strStatus;
                            // This switch compares dk.Text as is, while the guard above
                            // upper-cases it, so text that matches a constant only after
                            // upper-casing falls to the default case. Pairs of similar statuses
                            // collapse to one StatusRef value, such as AMO and after market both
                            // giving the after market value.
                            switch (dk.Text)
                            {
                                case (Constants.Market.OPEN):
                                case (Constants.Market.UAT):
                                    strStatus = Constants.Market.OPEN;
                                    break;
                                case (Constants.ShowHistory):
                                    strStatus = Constants.ShowHistory;
                                    break;
                                case (Constants.Market.PENDING):
                                    strStatus = Constants.Market.PENDING;
                                    break;
                                case (Constants.Market.AMO):
                                case (Constants.Market.AFTER_MARKET):
                                    strStatus = Constants.Market.AFTER_MARKET;
                                    break;
                                case (Constants.Market.TRADED):
                                case (Constants.Market.PARTIALLY_TRADED):
                                    strStatus = Constants.Market.TRADED;
                                    break;
                                case (Constants.Market.CANCELLED):
                                    strStatus = Constants.Market.CANCELLED;
                                    break;
                                case (Constants.Market.REJECTED):
                                    strStatus = Constants.Market.REJECTED;
                                    break;
                                case (Constants.Market.EXPIRED):
                                    strStatus = Constants.Market.EXPIRED;
                                    break;
                                default:
                                    strStatus = string.Empty;
                                    break;
                            }
                            // The status grouping is removed before the status filter is set, so
                            // the filtered rows are not shown under status groups.
                            dq.UngroupBy(Constants.STATUS);
                            dq.FilterCriteria = CriteriaOperator.Parse("[StatusRef]" + " " + "='" + strStatus + "'");
                        }
                        if (dq.Columns[Constants.TIME] != null)
                            dq.Columns[Constants.TIME].SortOrder = DevExpress.Data.ColumnSortOrder.Descending;

                        // Focus and scroll are reset to the first row only when some row is
                        // visible; with zero rows the handle is left as it is.
                        if (dq.VisibleRowCount > 0)
                        {
                            gvFno.TopRowIndex = 0;
                            gvFno.FocusedRowHandle = 0;
                        }
                        break;
                    // The AIT report filters by scrip and exchange only; it has no status checks
                    // and leaves sorting untouched.
                    case (Constants.ReportName.AITREPORT):
                        if (dh.Text.ToUpper() != Constants.ALL_EXCHANGE)
                            dq.FilterCriteria = CriteriaOperator.Parse("[ScripName1]" + " " + "='" + dh.Text + "'");
                        if (dj.Text.ToUpper() != Constants.ALL_EXCHANGE)
                        {
                            switch (dj.Text.ToUpper())
                            {
                                case (Constants.MarketType.COMMODITY):
                                    criteria = CriteriaOperator.Parse(Constants.FilterCriteria.EXCHANGE_PAIR, out p3);
                                    p3[0].Value = Constants.Exchanges.MCX;
                                    p3[1].Value = Constants.Exchanges.NCDEX;
                                    dq.FilterCriteria = criteria;
                                    break;
                                case (Constants.Exchanges.MCX):
                                    dq.FilterCriteria = CriteriaOperator.Parse(Constants.FilterCriteria.MCX);
                                    break;
                                case (Constants.Exchanges.NCDEX):
                                    dq.FilterCriteria = CriteriaOperator.Parse(Constants.FilterCriteria.NCDEX);
                                    break;
                                case (Constants.MarketType.DERIVATIVES):
                                    criteria = CriteriaOperator.Parse(Constants.FilterCriteria.EXCHANGE_PAIR, out p4);
                                    p4[0].Value = Constants.Exchanges.BSEFO;
                                    p4[1].Value = Constants.Exchanges.NSEFO;
                                    dq.FilterCriteria = criteria;
                                    break;
                                case (Constants.Exchanges.BSEFO):
                                    dq.FilterCriteria = CriteriaOperator.Parse("Exchange" + " " + "=" + "'" + Convert.ToString(dj.SelectedItem) + "'");
                                    break;
                                case (Constants.Exchanges.NSEFO):
                                    dq.FilterCriteria = CriteriaOperator.Parse("Exchange" + " " + "=" + "'" + Convert.ToString(dj.SelectedItem) + "'");
                                    break;
                                case (Constants.Exchanges.NSECDS):
                                case (Constants.Exchanges.MCXSX):
                                    dq.FilterCriteria = CriteriaOperator.Parse("Exchange" + " " + "=" + "'" + Convert.ToString(dj.SelectedItem) + "'");
                                    break;
                                case (Constants.MarketType.CURRENCY):
                                    criteria = CriteriaOperator.Parse(Constants.FilterCriteria.EXCHANGE_PAIR, out p5);
                                    p5[0].Value = Constants.Exchanges.NSECDS;
                                    p5[1].Value = Constants.Exchanges.MCXSX;
                                    dq.FilterCriteria = criteria;
                                    break;
                            }
                        }
                        break;
                    // The trade book works like the AIT report, except that BSEFO and NSEFO use
                    // their own predefined criteria constants instead of an Exchange equality on
                    // dj's selection.
                    case (Constants.ReportName.FNOTRADEBOOK):
                        if (dh.Text.ToUpper() != Constants.ALL_EXCHANGE)
                            dq.FilterCriteria = CriteriaOperator.Parse("[ScripName1]" + " " + "='" + dh.Text + "'");
                        if (dj.Text.ToUpper() != Constants.ALL_EXCHANGE)
                        {
                            switch (dj.Text.ToUpper())
                            {
                                case (Constants.MarketType.COMMODITY):
                                    criteria = CriteriaOperator.Parse(Constants.FilterCriteria.EXCHANGE_PAIR, out p6);
                                    p6[0].Value = Constants.Exchanges.MCX;
                                    p6[1].Value = Constants.Exchanges.NCDEX;
                                    dq.FilterCriteria = criteria;
                                    break;
                                case (Constants.Exchanges.MCX):
                                    dq.FilterCriteria = CriteriaOperator.Parse(Constants.FilterCriteria.MCX);
                                    break;
                                case (Constants.Exchanges.NCDEX):
                                    dq.FilterCriteria = CriteriaOperator.Parse(Constants.FilterCriteria.NCDEX);
                                    break;
                                case (Constants.MarketType.DERIVATIVES):
                                    criteria = CriteriaOperator.Parse(Constants.FilterCriteria.EXCHANGE_PAIR, out p7);
                                    p7[0].Value = Constants.Exchanges.BSEFO;
                                    p7[1].Value = Constants.Exchanges.NSEFO;
                                    dq.FilterCriteria = criteria;
                                    break;
                                case (Constants.Exchanges.BSEFO):
                                    dq.FilterCriteria = CriteriaOperator.Parse(Constants.FilterCriteria.BSEFO);
                                    break;
                                case (Constants.Exchanges.NSEFO):
                                    dq.FilterCriteria = CriteriaOperator.Parse(Constants.FilterCriteria.NSEFO);
                                    break;
                                case (Constants.Exchanges.NSECDS):
                                case (Constants.Exchanges.MCXSX):
                                    dq.FilterCriteria = CriteriaOperator.Parse("Exchange" + " " + "=" + "'" + Convert.ToString(dj.SelectedItem) + "'");
                                    break;
                                case (Constants.MarketType.CURRENCY):
                                    criteria = CriteriaOperator.Parse(Constants.FilterCriteria.EXCHANGE_PAIR, out p8);
                                    p8[0].Value = Constants.Exchanges.NSECDS;
                                    p8[1].Value = Constants.Exchanges.MCXSX;
                                    dq.FilterCriteria = criteria;
                                    break;
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                OnLogger("Report.Filter()" + ex.Message);
            }
        }

        /// <summary>
        /// Reads a layout from the layouts folder under the application database path, where
        /// mnuSaveLayout_ItemClick writes them; ReportLayout must be the file name there, with
        /// extension. A missing file leaves the current layout unchanged.
        /// </summary>
        public void RestoreLayout(string ReportLayout)
        {
            try
            {
                StringBuilder strPath = new StringBuilder().Append(Constants.APP_DATABASE_PATH).Append(Constants.REPORT_LAYOUTS + Constants.SLASH).Append(ReportLayout);
                if (File.Exists(strPath.ToString()))
                    dq.RestoreLayoutFromXml(strPath.ToString());
            }
            catch (Exception ex)
            {
                OnLogger("Report.RestoreLayout()" + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Asks for a target file and exports the report. The suggested name joins reportName and
        /// the exchange time in TIMESTAMP_FORMAT; a cancelled dialog does nothing.
        /// </summary>
        private void SaveReport(string reportName)
        {
            try
            {
                System.IO.DirectoryInfo dzi = System.IO.Directory.CreateDirectory(Constants.APP_DATABASE_PATH + Constants.Myreport);
                if (!dzi.Exists)
                {
                    dzi.Create();
                }
                System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
                dialog.Filter = Constants.REPORT_SAVE;
                dialog.InitialDirectory = Constants.APPLICATION_PATH + Constants.Myreport;
                dialog.FileName = Constants.APP_DATABASE_PATH + Constants.Myreport + Constants.SLASH + reportName + "_" + Constants.ExchangeTime.ToString(Constants.TIMESTAMP_FORMAT);

                dialog.Title = "Save Report";
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    PrintableControlLink zy = new PrintableControlLink((TableView)dq.View);
                    // A file name containing ".xls" after its first character, such as report.xls
                    // or report.xlsx, is exported through the printable link; any other name goes
                    // through the grid export below.
                    if (dialog.FileName.IndexOf(".xls") > 0)
                    {
                        zy.ExportToXls(dialog.FileName);
                    }
                    else
                    {
                        using (MemoryStream stream = new MemoryStream())
                        {
                            // The status image template is cleared before the layout is saved, so
                            // the saved layout, and the one restored after export, has no template
                            // on that column.
                            if (dq.Columns[Constants.STATUS_IMAGE] != null)
                                dq.Columns[Constants.STATUS_IMAGE].CellTemplate = null;
                            // The layout is saved before AutoWidth is turned off and columns are
                            // best-fitted for export, and the stream is rewound so
                            // RestoreLayoutFromStream reads it from the start and brings back the
                            // widths the user had.
                            dq.SaveLayoutToStream(stream);
                            stream.Seek(0L, SeekOrigin.Begin);
                            gvFno.AutoWidth = false;
                            gvFno.BestFitColumns();
                            gvFno.ExportToXls(dialog.FileName, new XlsExportOptions() { ShowGridLines = true });
                            gvFno.AutoWidth = true;
                            dq.RestoreLayoutFromStream(stream);
                            // After the layout is restored, the report named by co's text is
                            // loaded again through the per-user sequence.
                            LoadReport(co.Text);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                OnLogger("Report.SaveTradebook()" + ex.Message + Constants.EXCHANGE_EXCEPTION + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns the user ID for report requests. A child head dealer with advance orders enabled
        /// gets dg's selected item, or string.Empty when nothing is selected; other child heads and
        /// VIP clients get CHILDHEADID; every other user gets OWNID. Failures also return
        /// string.Empty.
        /// </summary>
        private string getUserIDFromList()
        {
            try
            {
                if (UserInfo.UserId == Constants.User.CHILDHEAD)
                {
                    if (Globals.IsDealerLogin && Global.UserSettings.GetInstance().IsAdvanceOrderEnabled)
                    {
                        if (dg.SelectedIndex > -1)
                            return Convert.ToString(dg.SelectedItem);
                        else
                            return string.Empty;
                    }
                    return Globals.CHILDHEADID;
                }
                else if (UserInfo.UserId == Constants.User.CLIENT_VIP)
                {
                    return Globals.CHILDHEADID;
                }
                else
                    return Globals.OWNID;
            }
            catch (Exception ex)
            {
                OnLogger("REPORT.getUserIDFromList" + ex.ToString() + ex.StackTrace);
                return string.Empty;
            }
        }

        #region Logger
        /// <summary>
        /// Passes the text to cf with this control as sender; with no handler attached the message
        /// is dropped.
        /// </summary>
        private void OnLogger(string logText)
        {
            if (cf != null)
                cf(this, logText);
        }
        #endregion

        #region Report Caption
        /// <summary>
        /// Passes the caption text to cj with this control as sender; with no handler attached
        /// nothing happens.
        /// </summary>
        internal void RaiseReportCaption(string reportRep)
        {
            if (cj != null)
                cj(this, reportRep);
        }
        #endregion

        #region "MenuContext"
        private void mnuSave_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // SelectedIndex -1 means no report is selected, so there is no name to save under.
                if (co.SelectedIndex == -1)
                {
                    return;
                }

                SaveReport(Convert.ToString(co.Items.GetItemAt(co.SelectedIndex)));
            }
            catch (Exception ex)
            {
                OnLogger("FNOReport.mnuSave_ItemClick()" + ex.ToString() + ex.StackTrace);
            }
        }
        private void mnuSaveLayout_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // The layout file is named from the AIT report constant, an underscore and the
                // selected report, with the FRS extension, so every report's layout shares that
                // prefix. RestoreLayout must be given this same name to read it back, and saving
                // again overwrites the file.
                string strReportSequenceFileName = Constants.ReportName.AITREPORT + Constants.UNDERSCORE + Convert.ToString(co.SelectedItem) + Constants.FILE_EXTENSION_FRS;
                System.IO.DirectoryInfo dzi = System.IO.Directory.CreateDirectory(Constants.APP_DATABASE_PATH + Constants.REPORT_LAYOUTS);
                if (!dzi.Exists)
                {
                    dzi.Create();
                }
                StringBuilder strPath = new StringBuilder().Append(Constants.APP_DATABASE_PATH).Append(Constants.REPORT_LAYOUTS + Constants.SLASH).Append(strReportSequenceFileName);
                dq.SaveLayoutToXml(strPath.ToString());
            }
            catch (Exception ex)
            {
                OnLogger("FNOReport.mnuSaveLayout_ItemClick()" + ex.Message + ex.StackTrace);
            }
        }
        #endregion
    }
}
