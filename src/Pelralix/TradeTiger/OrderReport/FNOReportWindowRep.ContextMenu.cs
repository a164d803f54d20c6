/*
 * Handles context-menu clicks on an F&O report grid: it deletes a saved layout file, refreshes the
 * report chosen in co, routes modify, square-off and cancel actions for the focused row to C, runs
 * a bulk cancel or square-off gated by user type and the segment in dj, and copies visible rows
 * into market watch items. A refresh clears the cached tables of the chosen report, then sends a
 * request through J or, for Exercise and Pos Analysis, through H. The field bn carries the last
 * request code given to J between clicks, and Exercise and Pos Analysis build their LastRecordID
 * from it. ReportData.LastNseFnoRequestID, set by those two cases, makes the next refresh ask for
 * confirmation. The layout, refresh, modify and bulk handlers catch every exception and pass a
 * message to E instead of rethrowing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Path = System.IO.Path;
using System.IO;
using Pelralix.TradeTiger.TS.Derivatives;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using DevExpress.Data;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.OrderServices;
using DevExpress.Xpf.Bars;
using System.Linq;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.TS.Commodity;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class FNOReportWindowRep : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Deletes the saved grid layout for the report chosen in co; selecting "Net Position"
        /// targets "FNO_Net Position.xml". The file is deleted only when the directory
        /// LocalApplicationData\Pelralix\TradeTiger\SavedLayout exists and the file exists under
        /// LocalApplicationData\Pelralix\Savedtradelayout; otherwise nothing happens and no message
        /// is shown.
        /// </summary>
        private void mnuRemoveLayout_ItemClick(object sender, ItemClickEventArgs e)
        {
            #region try
            try
            {
                // A null SelectedValue throws here and goes to the catch below, so no file is
                // touched.
                string FileName = "FNO_" + co.SelectedValue.ToString() + ".xml";
                DirectoryInfo di = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Pelralix\TradeTiger\SavedLayout\");
                if (di.Exists)
                {
                    if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Pelralix\Savedtradelayout\" + FileName))
                    {
                        File.Delete(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Pelralix\Savedtradelayout\" + FileName);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a null selection or a denied delete, ends here with the
                // exception message passed to E; the handler never rethrows.
                E("Error  : " + ex.Message);
            }
            #endregion try
        }

        /// <summary>
        /// To fill the grid with latest data
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">ItemClickEventArgs</param>
        private void mnugetlatest_ItemClick(object sender, ItemClickEventArgs e) //get latest data on button click
        {
            #region try

            // Refreshes the grid for the report named in co. A lock check, a connectivity check
            // and a pending-request check run first, then the grid source and that report's cached
            // tables are cleared and a new request goes out through J or H. An early return before
            // the clearing leaves the grid data as it was.
            try
            {
                // When the terminal is locked, UnlockTerminal is called and then bq is asked with
                // the unlock prompt; a false result from bq ends the refresh before anything is
                // changed.
                if (Constants.IsTerminalLocked)
                {
                    UnlockTerminal(this);

                    if (!bq("Please unlock the terminal to continue.")) return;

                }

                //NAttach FNO Grid
                ee.Visibility = Visibility.Collapsed;
                // ee is hidden, dn shrinks to a tiny star share and dp drops to zero pixels before
                // the checks below, so this layout change stays even when a later check returns
                // early.
                dn.Height = new GridLength(0.0001, GridUnitType.Star);
                dp.Height = new GridLength(0.0, GridUnitType.Pixel);

                var user = UserInfo.UserId;
                // The connectivity test depends on the user type: Investor uses
                // Constants.chkInternetConnection, while VersalTrader and VERXLUser use
                // VSATPPTerminalSegment. A null or empty result shows the no-internet box and
                // stops the refresh, and any other user type skips the test.
                if (user == Constants.User.Investor)
                {
                    if (string.IsNullOrEmpty(Constants.chkInternetConnection()))
                    {
                        var result = CustomMessageBox.CustomMessageBox.Show("Please check your internet connection.", "Error - No Internet!", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                        return;
                    }
                }
                else if (user == Constants.User.VersalTrader)
                {
                    // For a VersalTrader with isVMCX true and advance orders enabled, F is called
                    // with dg.Text and the VSATPPTerminalSegment test is skipped entirely.
                    if (Constants.isVMCX() && Global.UserSettings.GetInstance().IsAdvanceOrderEnabled)
                    {
                        F(dg.Text);
                    }
                    else if (string.IsNullOrEmpty(VSATPPTerminalSegment()))
                    {
                        var result = CustomMessageBox.CustomMessageBox.Show("Please check your internet connection.", "Error - No Internet!", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                        return;
                    }
                }
                else if (user == Constants.User.VERXLUser)
                {
                    if (string.IsNullOrEmpty(VSATPPTerminalSegment()))
                    {
                        var result = CustomMessageBox.CustomMessageBox.Show("Please check your internet connection.", "Error - No Internet!", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                        return;
                    }
                }

                // A non-empty LastNseFnoRequestID, which the Exercise and Pos Analysis cases below
                // assign, makes the user confirm with Yes; No ends the refresh with nothing
                // cleared.
                if (!String.IsNullOrEmpty(ReportData.LastNseFnoRequestID))
                {
                    // The index guard keeps co.Items from being read at -1 when nothing is
                    // selected; the confirmation box below is shown either way.
                    if (co.SelectedIndex > -1)
                    {
                        // This log line prints the F&O request ID tested above.
                        E("Last Request had not been responded:" + co.Items[co.SelectedIndex].ToString() + ReportData.LastNseFnoRequestID);
                    }

                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Your last request response has not been received, Are you sure still want to proceed ?", "Pending Request", CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    if (result == CustomMessageBox.CustomMessageBox.MessageBoxResult.No)
                    {
                        return;
                    }
                }

                // The grid source is cleared before the switch, so a selection that matches no
                // case still leaves the grid empty.
                dq.ItemsSource = null;
                Constants.IsFrmCustDnt = false;
                string turnOverscrip;
                // Index 0 of dh and a collapsed dh both give an empty string. For example,
                // SelectedIndex 2 on a visible dh takes its value, while SelectedIndex 0 gives
                // string.Empty.
                if (dh.SelectedIndex >= 1 && dh.Visibility != Visibility.Collapsed)
                {
                    turnOverscrip = dh.SelectedValue.ToString();
                }
                else
                {
                    turnOverscrip = string.Empty;
                }
                // selectedTurnOverScrip is only overwritten with a non-empty value, so it keeps
                // the earlier pick when dh yields nothing.
                if (!String.IsNullOrEmpty(turnOverscrip))
                    selectedTurnOverScrip = turnOverscrip;

                // Only the Exercise and Pos Analysis cases read this header, and they overwrite
                // its RequestID (1227 or 1225) and LastRecordID; the cases that call J never use
                // it.
                var fnoOrdersReq = new OrderReportHeader();
                fnoOrdersReq.SessionID = Constants.SessionID.ToString();
                fnoOrdersReq.RequestID = "1220";
                fnoOrdersReq.LastRecordID = String.Empty;
                fnoOrdersReq.SegmentID = "0";
                fnoOrdersReq.HistFromDate = Constants.DefaultNothing;
                fnoOrdersReq.HistToDate = Constants.DefaultNothing;
                fnoOrdersReq.GroupID = String.Empty;
                fnoOrdersReq.MemberID = "-1";
                // The result of cxn becomes the Date field of the TurnOverReport in both Exercise
                // and Pos Analysis.
                string userSelectedSegment = cxn();

                // The match is on exact display text; a value outside these seven cases sends no
                // request and shows no message.
                switch (co.SelectedValue.ToString())
                {
                    case "Order Details":
                        {
                            // Each J-based case resets its record counter, clears its tables and
                            // sets bn inside lock(dq), and for most of them J is called after the
                            // lock is released.
                            lock (dq)
                            {
                                RequestUtilityNew.ObjRequestUtilityNew.oNFOrders.totalCrntRecdCountNFOrder = 0;
                                RequestUtilityNew.ObjRequestUtilityNew.oDerOrderDetails.dtNFOrderDetail.Rows.Clear();
                                // Order Details also clears the trade detail table and both MX
                                // order and trade tables, not only its own order table.
                                ReportData.GetUserReportInstance().oDerTradeDetails.dtNFTradeDetail.Rows.Clear();
                                RequestUtilityNew.ObjRequestUtilityNew.oNFOrders.dtMXOrderDetail.Rows.Clear();
                                RequestUtilityNew.ObjRequestUtilityNew.oNFOrders.dtMXTradeDetail.Rows.Clear();
                                RequestUtilityNew.ObjRequestUtilityNew.oNFOrders.dtNFOrderReport.Rows.Clear();
                                dq.DataContext = null;
                                // bn keeps this code after the handler returns, and a later
                                // Exercise or Pos Analysis refresh reads it.
                                bn = "903";
                            }
                            J(bn, "NF Orders");
                            break;
                        }
                    case "Net Position":
                        {
                            lock (dq)
                            {
                                RequestUtilityNew.ObjRequestUtilityNew.oNFNetPostion.totalCrntRecdCountNFNet = 0;
                                RequestUtilityNew.ObjRequestUtilityNew.oNFNetPostion.dtNFNetPostionReport.Rows.Clear();
                                dq.DataContext = null;
                                bn = "904";
                            }
                            J(bn, "MX Limit");
                            break;
                        }
                    case "UL Wise Margin":
                        {
                            lock (dq)
                            {
                                RequestUtilityNew.ObjRequestUtilityNew.oNFULWiseMargin.totalCrntRecdCountNFUlwise = 0;
                                RequestUtilityNew.ObjRequestUtilityNew.oNFULWiseMargin.dtNFULWiseMarginReport.Rows.Clear();
                                dq.DataContext = null;
                                bn = "909";
                            }
                            J(bn, "UL Margin");
                            break;
                        }
                    case "Exercise":
                        {
                            TurnOverReport TurnOverReportReq = new TurnOverReport();
                            TurnOverReportReq.OrderReportHeader = fnoOrdersReq;
                            TurnOverReportReq.OrderReportHeader.RequestID = "1227";
                            // LastRecordID is built from whatever bn last held; after a Net
                            // Position refresh bn is "904", so LastRecordID becomes "904-1".
                            TurnOverReportReq.OrderReportHeader.LastRecordID = bn + "-1";
                            TurnOverReportReq.Date = userSelectedSegment;
                            bz.Clear();
                            // RequestReferenceNo is stored before H sends the request, so the
                            // pending check at the top of this handler prompts on the next click.
                            ReportData.LastNseFnoRequestID = TurnOverReportReq.OrderReportHeader.RequestReferenceNo;

                            H(TurnOverReportReq.ToString());

                            break;
                        }
                    case "Pos Analysis":
                        {
                            TurnOverReport posAnalysisReportRequest = new TurnOverReport();
                            posAnalysisReportRequest.OrderReportHeader = fnoOrdersReq;
                            posAnalysisReportRequest.OrderReportHeader.RequestID = "1225";
                            posAnalysisReportRequest.OrderReportHeader.LastRecordID = bn + "-1";
                            posAnalysisReportRequest.Date = userSelectedSegment;
                            bx.Clear();
                            // Same ordering as Exercise: bx is cleared, the reference number is
                            // stored, and only then is the request sent through H.
                            ReportData.LastNseFnoRequestID = posAnalysisReportRequest.OrderReportHeader.RequestReferenceNo;
                            H(posAnalysisReportRequest.ToString());

                            break;

                        }
                    case "Limit Statement":
                        {
                            lock (dq)
                            {
                                //Clear the Old data
                                RequestUtilityNew.ObjRequestUtilityNew.oMXLimitstatement.totalCrntRecdCountComLmt = 0;
                                dq.DataContext = null;

                                RequestUtilityNew.ObjRequestUtilityNew.oMXLimitstatement.dtMXLimitStatement.Rows.Clear();
                                bn = "9073";

                                // For users other than Investor, the net position table is also
                                // cleared and J is called with "904" while still inside the lock.
                                // Two calls to J follow in order: "904" first, then "9073".
                                if (UserInfo.UserId != Constants.User.Investor)
                                {
                                    RequestUtilityNew.ObjRequestUtilityNew.oNFNetPostion.dtNFNetPostionReport.Rows.Clear();
                                    J("904", "MX Limit");
                                }
                            }
                            J(bn, "MX Limit Statement");
                            break;
                        }

                    case "NCCurr Limit Statement":
                        {
                            lock (dq)
                            {
                                //Clear the Old data
                                RequestUtilityNew.ObjRequestUtilityNew.oNCCurrencyLimit.totalCrntRecdCountNCCurrLmt = 0;
                                dq.DataContext = null;

                                RequestUtilityNew.ObjRequestUtilityNew.oNCCurrencyLimit.dtNCCurLimitStatement.Rows.Clear();
                                bn = "1010";

                                // Same pattern as Limit Statement: for users other than Investor,
                                // J gets "904" inside the lock before "1010" is sent after it.
                                if (UserInfo.UserId != Constants.User.Investor)
                                {
                                    RequestUtilityNew.ObjRequestUtilityNew.oNFNetPostion.dtNFNetPostionReport.Rows.Clear();

                                    J("904", "MX Limit");
                                }
                            }
                            J(bn, "NC Curr Limit");
                            break;
                        }
                }
                #endregion try
            }
            catch (System.Exception ex)
            {
                // E receives the message and stack trace; any tables cleared before the exception
                // stay cleared.
                E("Request Type: " + ex.Message + "\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// To modify the searched record
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">ItemClickEventArgs</param>
        private void mnuModify_ItemClick(object sender, ItemClickEventArgs e) //ModifyOrder
        {
            #region try
            // Acts on the text of dx.Content, either "Modify" or "Square Off". With
            // IsNewOrderControl, C gets only the action value; otherwise C also gets
            // gvFno.FocusedRow and false. Any other text does nothing.
            try
            {
                // A null Content throws on ToString here and lands in the catch, so the null test
                // below only ever sees a string.
                string subItem = dx.Content.ToString();
                if (subItem != null)
                {
                    switch (subItem)
                    {
                        case "Modify":
                            {
                                if (Constants.IsNewOrderControl)
                                {
                                    C(Global.OrderType.MODIFY);
                                }
                                else
                                {
                                    OrderInfo m = C(Constants.OrderType.MODIFY, gvFno.FocusedRow, false);
                                }
                                break;
                            }
                        case "Square Off":
                            {
                                if (Constants.IsNewOrderControl)
                                {
                                    C(Global.OrderInvoke.SquareOFF);
                                }
                                else
                                {
                                    OrderInfo m = C(Constants.OrderType.SQ_OFF, gvFno.FocusedRow, false);
                                }
                                break;
                            }
                    }
                }
                #endregion try
            }
            catch (System.Exception ex)
            {
                E("Error at mnuModify_ItemClick: " + ex.Message + "\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// To cancel the selected record from the grid
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">ItemClickEventArgs</param>
        private void mnuCancel_ItemClick(object sender, ItemClickEventArgs e) //cancel order

        {
            // Cancel follows the same IsNewOrderControl split as Modify, but with no try block
            // here, so an exception from C propagates out of the handler.
            if (Constants.IsNewOrderControl)
            {
                C(Global.OrderType.CANCEL);
            }
            else
            {
                OrderInfo n1 = C(Constants.OrderType.CANCEL, gvFno.FocusedRow, false);
            }
        }

        /// <summary>
        /// To cancel all the orders / to exit all the positions
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">ItemClickEventArgs</param>
        private void mnuCancelAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            #region try
            // The text of dz.Content picks the bulk action: "Remove All Orders" calls N or F
            // depending on IsNewOrderControl, while "Square off All Orders" first checks the
            // segment selected in dj.
            try
            {
                
                string str = dz.Content.ToString();
                if (str != null)
                {
                    switch (str)
                    {
                        case "Remove All Orders":
                            {
                                if (Constants.IsNewOrderControl)
                                {
                                    N();
                                }
                                else
                                {
                                    F();
                                }
                                break;
                            }
                        case "Square off All Orders":
                            {
                                if (Constants.IsNewOrderControl)
                                {
                                    string strSelection = dj.SelectedValue.ToString();
                                    // With the new order control, the four NC segments are refused
                                    // with an error box; every other segment goes to O without any
                                    // user-type or feature check.
                                    if (strSelection == "NCCURR" || strSelection == "NCOPT" || strSelection == "NCSTK" || strSelection == "NCFUT")
                                    {
                                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Square off all order functionality is not suppoted for NCCurr,NCOpt, NCStk, NC FUT", "Invalid Exchange Segment", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                                        return;
                                    }
                                    else
                                    {
                                        O();
                                    }
                                }
                                else
                                {
                                    // With the old control the outcome depends on user type: TWS
                                    // does nothing, VERXLUser always gets M, and user types not
                                    // listed here do nothing.
                                    switch (UserInfo.UserId)
                                    {
                                        case Constants.User.TWS:
                                            break;
                                        case Constants.User.Investor:
                                            {
                                                bool isValid = false;
                                                switch (dj.SelectedValue.ToString())
                                                {
                                                    case "NCCURR":
                                                    case "NCOPT":
                                                    case "NCSTK":
                                                    case "NCFUT":
                                                        {
                                                            CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Square off all order functionality is not suppoted for NCCurr,NCOpt, NCStk, NC FUT", "Invalid Exchange Segment", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                                                            return;
                                                        }
                                                    case "NSECUR":
                                                        {
                                                            if (EnableSquareOffAllCURROPTFeature())
                                                                isValid = true;
                                                            else
                                                                isValid = false;
                                                            break;
                                                        }
                                                    case "BSEEQ":
                                                        {
                                                            if (EnableSquareOffAllEQBSEFeature())
                                                                isValid = true;
                                                            else
                                                                isValid = false;
                                                            break;
                                                        }
                                                    case "NSEOE":
                                                    case "NSX":
                                                        {
                                                            if (EnableSquareOffAllFNOFeature())
                                                                isValid = true;
                                                            else
                                                                isValid = false;
                                                            break;
                                                        }
                                                    case "NSEFUT":
                                                        {
                                                            if (EnableSquareOffAllEQFutureFeature())
                                                                isValid = true;
                                                            else
                                                                isValid = false;
                                                            break;
                                                        }
                                                    // In the Investor branch, MXSX is gated by
                                                    // EnableSquareOffAllEQStockFeature.
                                                    case "MXSX":
                                                        {
                                                            if (EnableSquareOffAllEQStockFeature())
                                                                isValid = true;
                                                            else
                                                                isValid = false;
                                                            break;
                                                        }
                                                }
                                                if (isValid)
                                                {
                                                    I(dj.SelectedValue.ToString());
                                                }
                                                else
                                                {
                                                    M();
                                                }
                                                break;
                                            }
                                        case Constants.User.VersalTrader:
                                            {
                                                // Mirrors the Investor branch, but every feature
                                                // check also needs IsAdvanceOrderEnabled. BSEEQ has
                                                // no case here, so a VersalTrader on BSEEQ always
                                                // reaches M.
                                                bool isValid = false;
                                                switch (dj.SelectedValue.ToString())
                                                {
                                                    case "NCCURR":
                                                    case "NCOPT":
                                                    case "NCSTK":
                                                    case "NCFUT":
                                                        {
                                                            CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Square off all order functionality is not suppoted for NCCurr,NCOpt, NCStk, NC FUT", "Invalid Exchange Segment", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                                                            return;
                                                        }
                                                    case "NSECUR":
                                                        {
                                                            if (EnableSquareOffAllCURROPTFeature() && Global.UserSettings.GetInstance().IsAdvanceOrderEnabled)
                                                                isValid = true;
                                                            else
                                                                isValid = false;
                                                            break;
                                                        }
                                                    case "NSEOE":
                                                    case "NSX":
                                                        {
                                                            if (EnableSquareOffAllFNOFeature() && Global.UserSettings.GetInstance().IsAdvanceOrderEnabled)
                                                                isValid = true;
                                                            else
                                                                isValid = false;
                                                            break;
                                                        }
                                                    case "NSEFUT":
                                                    // Here MXSX shares the NSEFUT test on
                                                    // EnableSquareOffAllEQFutureFeature, unlike the
                                                    // Investor branch.
                                                    case "MXSX":
                                                        {
                                                            if (EnableSquareOffAllEQFutureFeature() && Global.UserSettings.GetInstance().IsAdvanceOrderEnabled)
                                                                isValid = true;
                                                            else
                                                                isValid = false;
                                                            break;
                                                        }
                                                }
                                                if (isValid)
                                                {
                                                    I(dj.SelectedValue.ToString());
                                                }
                                                else
                                                {
                                                    M();
                                                }
                                                break;
                                            }
                                        case Constants.User.VERXLUser:
                                            {
                                                M();
                                                break;
                                            }
                                    }
                                }
                                break;
                            }
                    }
                }
                #endregion try
            }
            catch (System.Exception ex)
            {
                // A null Content or selection in dz or dj throws on ToString and ends here, with
                // the message and stack trace passed to E.
                E("Error at mnuCancelAll_ItemClick: " + ex.Message + "\n" + ex.StackTrace);
            }
        }

        private void mnuOrderDetails_ItemClick(object sender, ItemClickEventArgs e) //order details
        {
            ShowOrdersFilterWindow();
        }

        private void mnuTradeDetails_ItemClick(object sender, ItemClickEventArgs e) //trade details
        {
            ShowTradeBookFilterWindow();
        }

        /// <summary>
        /// To add the selected script to the market watch
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">ItemClickEventArgs</param>
        private void mnuAddMarketWatch_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Hands every visible row of the grid to AddScripToMarketWatch; there is no selection
            // filter.
            AddScripToMarketWatch();
        }


        /// <summary>
        /// To Add the seleceted script to the Market watch
        /// </summary>
        private void AddScripToMarketWatch()
        {
            #region try
            // Rebuilds bw from all visible rows of dq. When at least one item was built and ce is
            // non-null, ce is invoked with a tilde-joined text and bw.
            try
            {
                // bw is cleared first so items built by an earlier call are not sent again.
                bw.Clear();
                string seg = string.Empty;
                MarketWatchItem mwi;
                ScripMaster sm = null;
                for (int i = 0; i < dq.VisibleRowCount; i++)
                {
                    // Per-row try: a row whose cell value is null throws on ToString and is
                    // reported through E, and the loop moves on to the next row without adding it.
                    try
                    {
                        mwi = new MarketWatchItem();
                        mwi.Symbol = dq.GetCellValue(i, "Symbol").ToString();
                        mwi.Expiry = Formatter.FormatDerivativeExpiry(mwi.Segment);
                        // seg is reassigned for every row, so the value passed to ce comes from
                        // the last row that reached this line.
                        seg = GetFNOSegmentName(mwi.Segment);
                        // Net Position rows take the instrument type from the OptType column;
                        // every other report uses InstType.
                        if (co.Text == "Net Position")
                            mwi.InstrumentType = dq.GetCellValue(i, "OptType").ToString();
                        else
                            mwi.InstrumentType = dq.GetCellValue(i, "InstType").ToString();
                        // MaxGap is copied only when the lookup returns a ScripMaster; otherwise
                        // the item keeps its default MaxGap and is still added.
                        sm = Constants.GetScripFromDictionary(mwi.Segment, Formatter.FormatNSEToken(mwi)) as ScripMaster;
                        if (sm != null)
                        {
                            mwi.MaxGap = sm.MaxGap;
                        }
                        bw.Add(mwi);
                    }
                    catch (Exception gEx)
                    {
                        E("Error - " + gEx.Message + "\n" + gEx.StackTrace);
                    }
                }
                if (bw.Count > 0)
                {
                    if (ce != null)
                    {
                        // Only Investor, VersalTrader and VERXLUser invoke ce, and any other user
                        // type builds bw but sends nothing. The Investor text has three fields
                        // (seg, MPWatchNormal, co.Text), while the others append "1210" and a
                        // segment as fourth and fifth fields.
                        switch (UserInfo.UserId)
                        {
                            case Constants.User.Investor:
                                ce(seg + "~" + ReportRequestIDs.MPWatchNormal + "~" + co.Text, bw);
                                break;
                            case Constants.User.VersalTrader:
                                if (Global.UserSettings.GetInstance().IsAdvanceOrderEnabled && Constants.isVMCX())
                                {
                                    // Split('-')[1] takes the second dash-separated part of
                                    // dg.Text, so "A-B" gives "B". Text without a dash throws
                                    // IndexOutOfRangeException, which the outer catch passes to
                                    // UpdatePanelLog.
                                    ce(seg + "~" + ReportRequestIDs.MPWatchNormal + "~" + co.Text + "~" + "1210" + "~" + dg.Text.Split('-')[1], bw);
                                }
                                else
                                {
                                    ce(seg + "~" + ReportRequestIDs.MPWatchNormal + "~" + co.Text + "~" + "1210" + "~" + VSATPPTerminalSegment(), bw);
                                }
                                break;
                            case Constants.User.VERXLUser:
                                ce(seg + "~" + ReportRequestIDs.MPWatchNormal + "~" + co.Text + "~" + "1210" + "~" + VSATPPTerminalSegment(), bw);
                                break;
                        }
                    }
                }
                #endregion try
            }
            catch (Exception ex)
            {
                // Failures outside the row loop go to GeneralEvents.Reference.UpdatePanelLog
                // rather than E, and no item is sent.
                GeneralEvents.Reference.UpdatePanelLog(this, "Error - " + ex.Message);
            }
        }

        /// <summary>
        /// To get the segment based on the selection provided by user
        /// </summary>
        /// <param name="strSelection">user selection</param>
        /// <returns>segment index</returns>
        private static string GetFNOSegmentName(string strSelection)
        {
            // Returns a two-letter string, not a number: "EQ", "FU" or "OP", grouped as listed
            // below. For example, "NSX" gives "OP" and "NCFUT" gives "FU"; null or any unlisted
            // name gives "N/A".
            if (strSelection != null)
            {
                switch (strSelection)
                {
                    case "NSECUR":
                    case "BSEEQ":
                    case "NCSTK":
                        return "EQ";
                    case "NSEFUT":
                    case "MXSX":
                    case "NCFUT":
                        return "FU";
                    case "NCOPT":
                    case "NSEOE":
                    case "NSX":
                        return "OP";
                }
            }
            return "N/A";
        }
    }
}
