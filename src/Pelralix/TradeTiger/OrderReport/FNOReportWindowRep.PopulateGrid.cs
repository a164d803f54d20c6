/*
 * Configures and fills a report view whose layout depends on the logged-in user's role and on the
 * report name selected in co. initializeComponents first applies role-specific visibility, widths
 * and captions, then resets a shared baseline and applies the changes for the chosen report,
 * loading scrip codes from report tables 6, 7 or 8 for the order, RMS and spread reports.
 * PopulateGrid rebinds dq for the same report names, adding the exercise or POS analysis columns
 * before binding, and passes the new table to UpdateScripList, which rebuilds bv and restores the
 * previously chosen scrip in dh. The request handlers fill shared header objects, serialize the
 * request with ToString and hand the text to App.MyApp.Addanitem through UpdateBuySheet, while
 * btnModify_Click calls ModifyOrder for the focused row.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.TS.Derivatives;
using DevExpress.Xpf.Grid;
using System.Collections;
using Brushes = System.Windows.Media.Brushes;
using MessageBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;
using System.Diagnostics;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for FNOReportWindowRep.xaml
    /// </summary>
    public partial class FNOReportWindowRep : UserControl
    {
        #region Private Methods


        /// <summary>
        /// Initializes various components.
        /// </summary>
        private void initializeComponents()
        {
            // Role settings are applied first, and the baseline and report switch below override
            // some of them: the spread, exercise and POS analysis reports reset cn.Width to 125
            // and show cs while hiding dd, whatever the role chose. A UserId matching none of the
            // three cases leaves these controls as they were.
            switch (UserInfo.UserId)
            {
                #region Franch
                case Constants.User.Franchise:
                    df.Visibility = Visibility.Collapsed;
                    cs.Visibility = Visibility.Visible;
                    dd.Visibility = Visibility.Collapsed;
                    dw.Content = Language.GetLangaugeTextByIndex(15324);
                    break;
                #endregion Franch
                #region Admin
                // Admin users get dd, a cn width of 75 and caption 15345 only when dynamic reports
                // are allowed by the module dictionary and DynamicRep is on in user settings. In
                // the other two paths cs is shown, cn is widened to 125 and caption 15324 is used.
                // The dynamic branch does not change cn visibility.
                case Constants.User.Admin:
                    df.Visibility = Visibility.Collapsed;
                    if (Helper.IsDynamicRepAllow(LoggedInUser.dicModule))
                    {
                        if (!(Global.UserSettings.GetInstance().DynamicRep))
                        {
                            cn.Width = 125;
                            cs.Visibility = Visibility.Visible;
                            dd.Visibility = Visibility.Collapsed;
                            cn.Visibility = Visibility.Visible;
                            dw.Content = Language.GetLangaugeTextByIndex(15324);
                        }
                        else
                        {
                            cs.Visibility = Visibility.Collapsed;
                            dd.Visibility = Visibility.Visible;
                            cn.Width = 75;
                            dw.Content = Language.GetLangaugeTextByIndex(15345);
                        }
                    }
                    else
                    {
                        cn.Width = 125;
                        cs.Visibility = Visibility.Visible;
                        dd.Visibility = Visibility.Collapsed;
                        cn.Visibility = Visibility.Visible;
                        dw.Content = Language.GetLangaugeTextByIndex(15324);
                    }

                    break;
                #endregion Admin
                #region Remisier
                // Remisier users see df only when IsRemAdvanceOrderRepActivate returns true and
                // IsAdvanceOrderEnabled is set in user settings. If either is false, df is
                // collapsed.
                case Constants.User.Remisier:
                    cs.Visibility = Visibility.Visible;
                    dd.Visibility = Visibility.Collapsed;
                    dw.Content = Language.GetLangaugeTextByIndex(15324);
                    {
                        if (Helper.IsRemAdvanceOrderRepActivate())
                        {
                            if (Global.UserSettings.GetInstance().IsAdvanceOrderEnabled)
                            {
                                df.Visibility = Visibility.Visible;
                            }
                            else
                                df.Visibility = Visibility.Collapsed;
                        }
                        else
                            df.Visibility = Visibility.Collapsed;
                    }
                    break;
                #endregion Remisier
            }

            // This baseline runs for every report before the switch, so each case only needs to
            // state what differs. Column filtering is on, several controls are shown or hidden,
            // and db and dc start collapsed so that only the order report can reveal them.
            gvFno.AllowColumnFiltering = true;
            ek.Visibility = Visibility.Collapsed;
            da.Visibility = Visibility.Visible;
            de.Visibility = Visibility.Visible;
            ct.Visibility = Visibility.Visible;
            cp.Visibility = Visibility.Collapsed;
            ef.Visibility = Visibility.Collapsed;
            ee.Visibility = Visibility.Collapsed;
            // A near-zero star height together with a zero pixel height shrinks dn and dp to no
            // visible space. btnModify_Click applies the same two values.
            dn.Height = new GridLength(0.0001, GridUnitType.Star);
            dp.Height = new GridLength(00, GridUnitType.Pixel);
            dl.Visibility = Visibility.Visible;
            dm.Visibility = Visibility.Collapsed;
            db.Visibility = Visibility.Collapsed;
            dc.Visibility = Visibility.Collapsed;
            // co.SelectedItem is matched against fixed English report names, which are the same
            // strings PopulateGrid switches on. A null selection throws at ToString here, and an
            // unmatched name leaves only the role settings and the baseline in effect.
            switch (co.SelectedItem.ToString())
            {
                case "Order Report":
                    // The order report is the only case that turns off the column filtering the
                    // baseline enabled.
                    gvFno.AllowColumnFiltering = false;
                    di.Visibility = Visibility.Visible;
                    dk.Visibility = Visibility.Visible;
                    dj.Visibility = Visibility.Visible;
                    dh.Visibility = Visibility.Visible;
                    ct.Visibility = Visibility.Visible;
                    cu.Visibility = Visibility.Visible;
                    cv.Visibility = Visibility.Visible;
                    cw.Visibility = Visibility.Visible;
                    cx.Visibility = Visibility.Visible;
                    cy.Visibility = Visibility.Visible;
                    // db and dc become visible only when dj's selected text equals one of four
                    // language texts and the application ID is not LOTUS. Convert.ToString turns a
                    // null selection into an empty string instead of throwing.
                    if (Convert.ToString(dj.SelectedItem) == Language.GetLangaugeTextByIndex(11358)
                        || Convert.ToString(dj.SelectedItem) == Language.GetLangaugeTextByIndex(11199)
                        || Convert.ToString(dj.SelectedItem) == Language.GetLangaugeTextByIndex(11222)
                        || Convert.ToString(dj.SelectedItem) == Language.GetLangaugeTextByIndex(11233))
                    {
                        if (Constants.AppID != Constants.AppIDs.LOTUS)
                        {
                            db.Visibility = Visibility.Visible;
                            dc.Visibility = Visibility.Visible;
                        }
                    }
                    // Every one of the five buttons is enabled for the order report.
                    // btnModify_Click later compares cu's caption with text 13508 to decide
                    // whether a modify is allowed.
                    cu.Content = Language.GetLangaugeTextByIndex(13508);
                    cu.IsEnabled = true;
                    cv.Content = Language.GetLangaugeTextByIndex(15368);
                    cv.IsEnabled = true;
                    cw.Content = Language.GetLangaugeTextByIndex(13599);
                    cw.IsEnabled = true;
                    cx.Content = Language.GetLangaugeTextByIndex(2789);
                    cx.IsEnabled = true;
                    cy.Content = Language.GetLangaugeTextByIndex(2816);
                    cy.IsEnabled = true;
                    // The scrip list for this report is built from report table 6, the table
                    // PopulateGrid binds for it. The RMS and spread cases use tables 7 and 8 the
                    // same way.
                    UpdateScripList(App.MyApp.GetReportTable(6));
                    break;

                case "Rms Report":
                    di.Visibility = Visibility.Collapsed;
                    dk.Visibility = Visibility.Collapsed;
                    dj.Visibility = Visibility.Visible;
                    dh.Visibility = Visibility.Visible;
                    ct.Visibility = Visibility.Visible;
                    cu.Visibility = Visibility.Visible;
                    cv.Visibility = Visibility.Visible;
                    cw.Visibility = Visibility.Visible;
                    cx.Visibility = Visibility.Visible;
                    cy.Visibility = Visibility.Visible;
                    // For the RMS report, cu and cv get different captions and are disabled.
                    // Because cu's caption no longer equals text 13508, btnModify_Click does
                    // nothing while this report is selected.
                    cu.Content = Language.GetLangaugeTextByIndex(15381);
                    cu.IsEnabled = false;
                    cv.Content = Language.GetLangaugeTextByIndex(15398);
                    cv.IsEnabled = false;
                    cw.Content = Language.GetLangaugeTextByIndex(13521);
                    cw.IsEnabled = true;
                    cx.Content = Language.GetLangaugeTextByIndex(13620);
                    cx.IsEnabled = true;
                    cy.Content = Language.GetLangaugeTextByIndex(15427);
                    cy.IsEnabled = true;
                    UpdateScripList(App.MyApp.GetReportTable(7));
                    // ContainsKey is checked first so that a missing DynamicReport key skips the
                    // block instead of throwing. dm is shown only when the key exists and maps to
                    // true.
                    if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.DynamicReport)
                        && UserInfo.DicModule[Constants.eAccessModule.DynamicReport])
                    {
                        dm.Visibility = Visibility.Visible;
                    }
                    break;

                case "Spread Report":
                    dh.Visibility = Visibility.Visible;
                    dj.Visibility = Visibility.Visible;
                    di.Visibility = Visibility.Collapsed;
                    dk.Visibility = Visibility.Collapsed;
                    // The spread report hides da and four of the five buttons, keeping only cy
                    // with caption 15427. It also forces the cn/cs/dd layout that the Admin
                    // dynamic branch may have changed.
                    da.Visibility = Visibility.Collapsed;
                    ct.Visibility = Visibility.Visible;
                    cu.Visibility = Visibility.Collapsed;
                    cv.Visibility = Visibility.Collapsed;
                    cw.Visibility = Visibility.Collapsed;
                    cx.Visibility = Visibility.Collapsed;
                    cy.Content = Language.GetLangaugeTextByIndex(15427);
                    cy.IsEnabled = true;
                    cn.Visibility = Visibility.Visible;
                    cs.Visibility = Visibility.Visible;
                    dd.Visibility = Visibility.Collapsed;
                    cn.Width = 125;
                    UpdateScripList(App.MyApp.GetReportTable(8));
                    break;

                // The exercise and POS analysis cases set the same controls and do not reload the
                // scrip list. dh and dj are collapsed for them.
                case "Exercise Report":
                    de.Visibility = Visibility.Visible;
                    ct.Visibility = Visibility.Collapsed;
                    da.Visibility = Visibility.Collapsed;
                    ct.Visibility = Visibility.Collapsed;
                    cn.Visibility = Visibility.Visible;
                    cs.Visibility = Visibility.Visible;
                    dd.Visibility = Visibility.Collapsed;
                    dh.Visibility = Visibility.Collapsed;
                    dj.Visibility = Visibility.Collapsed;
                    di.Visibility = Visibility.Collapsed;
                    dk.Visibility = Visibility.Collapsed;
                    dl.Visibility = Visibility.Collapsed;
                    cn.Width = 125;
                    break;

                case "POS Analysis Report":
                    de.Visibility = Visibility.Visible;
                    ct.Visibility = Visibility.Collapsed;
                    da.Visibility = Visibility.Collapsed;
                    ct.Visibility = Visibility.Collapsed;
                    cn.Width = 125;
                    cn.Visibility = Visibility.Visible;
                    cs.Visibility = Visibility.Visible;
                    dd.Visibility = Visibility.Collapsed;
                    dh.Visibility = Visibility.Collapsed;
                    dj.Visibility = Visibility.Collapsed;
                    di.Visibility = Visibility.Collapsed;
                    dk.Visibility = Visibility.Collapsed;
                    dl.Visibility = Visibility.Collapsed;
                    break;

                // The cover and bracket order report and the NCC statement differ only in ek,
                // which the NCC statement shows. Neither case touches cn, cs or dd, so the role
                // settings for those controls stay in effect.
                case "Cover & Bracket Order Report":
                    de.Visibility = Visibility.Visible;
                    ct.Visibility = Visibility.Collapsed;
                    da.Visibility = Visibility.Collapsed;
                    ek.Visibility = Visibility.Collapsed;
                    dh.Visibility = Visibility.Collapsed;
                    dj.Visibility = Visibility.Collapsed;
                    di.Visibility = Visibility.Collapsed;
                    dk.Visibility = Visibility.Collapsed;
                    dl.Visibility = Visibility.Collapsed;
                    break;

                case "NCC Currency Limit Statement":
                    de.Visibility = Visibility.Visible;
                    ct.Visibility = Visibility.Collapsed;
                    da.Visibility = Visibility.Collapsed;
                    ek.Visibility = Visibility.Visible;
                    dh.Visibility = Visibility.Collapsed;
                    dj.Visibility = Visibility.Collapsed;
                    di.Visibility = Visibility.Collapsed;
                    dk.Visibility = Visibility.Collapsed;
                    dl.Visibility = Visibility.Collapsed;
                    break;
            }
        }

        /// <summary>
        /// Populates the combobox with scrip list.
        /// </summary>
        /// <param name="scrpListData"></param>
        public void UpdateScripList(DataTable scrpListData)
        {
            // bv is rebuilt from the scripCode column, with the Contains check skipping repeats,
            // so codes A, B, A become A, B. "--All--" is then inserted at index 0 in both
            // branches. A null table, or one without a scripCode column, throws inside the loop
            // and ends in the catch.
            try
            {
                bv.Clear();

                foreach (var dataRow in scrpListData.Rows.Cast<DataRow>()
                    .Where(dataRow => !bv.Contains(dataRow["scripCode"].ToString())))
                {
                    bv.Add(dataRow["scripCode"].ToString());
                }

                // When a scrip was chosen earlier, it is kept in bv even if the new table lacks
                // it, so the selection can be restored. For example, with table codes A and B and
                // a saved scrip X, bv becomes A, B, X and then --All--, A, B, X, so X sits at
                // index 3.
                if (!selectedTurnOverScrip.IsNullOrEmpty())
                {
                    // bu is a sorted copy of bv, taken before the saved scrip is appended and
                    // before --All-- is inserted.
                    bu = new ArrayList(bv);

                    bu.Sort();
                    if (selectedTurnOverScrip != "--All--")
                    {
                        if (!bv.Contains(selectedTurnOverScrip))
                            bv.Add(selectedTurnOverScrip);
                    }
                    bv.Insert(0, "--All--");
                    // The saved scrip is reselected by index only when dh's current text already
                    // equals it. Otherwise dh falls back to --All--.
                    if (string.Equals(dh.Text, selectedTurnOverScrip))
                        dh.SelectedIndex = bv.IndexOf(selectedTurnOverScrip);
                    else
                        dh.SelectedItem = "--All--";
                }
                else
                {
                    bv.Insert(0, "--All--");
                    dh.SelectedItem = "--All--";
                }
            }
            catch (Exception ex)
            {
                // Errors are reported as a status message and not rethrown, so bv may be left
                // partly filled.
                GeneralEvents.Reference.ShowStatusMessage(this, "-Error in updating scrip list" + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Populate the repot grid according to the browser type.
        /// </summary>
        /// <param name="e"></param>
        private void PopulateGrid(string e)
        {

            try
            {
                // e carries a report name from co. Names outside the listed cases leave dq
                // unchanged.
                switch (e)
                {
                    #region Case order Report
                    case "Order Report":
                        // Each case holds a lock on dq while it rebinds, which serializes the swap
                        // with any other code that locks dq.
                        lock (dq)
                        {
                            // ca keeps report table 6 for the scrip list. ItemsSource is cleared
                            // before the assignment so that setting it takes effect even when the
                            // same table object is returned.
                            ca = App.MyApp.GetReportTable(6);
                            dq.ItemsSource = null;
                            dq.ItemsSource = App.MyApp.GetReportTable(6);
                            dq.RefreshData();
                            dq.UpdateLayout();
                            // The order report also reapplies the order filter after binding, and
                            // it alone moves focus and scrolling back to the first row.
                            ApplyOrderFilter();
                            UpdateScripList(ca);
                            gvFno.FocusedRowHandle = 0;
                            gvFno.TopRowIndex = 0;
                        }
                        break;
                    #endregion
                    #region case Rms Report
                    case "Rms Report":
                        lock (dq)
                        {
                            ca = App.MyApp.GetReportTable(7);
                            dq.ItemsSource = null;
                            dq.ItemsSource = App.MyApp.GetReportTable(7);
                            dq.RefreshData();
                            dq.UpdateLayout();
                            UpdateScripList(ca);
                        }
                        break;
                    #endregion
                    #region case Spread Report
                    case "Spread Report":
                        lock (dq)
                        {
                            ca = App.MyApp.GetReportTable(8);
                            dq.ItemsSource = null;
                            dq.ItemsSource = App.MyApp.GetReportTable(8);
                            dq.RefreshData();
                            dq.UpdateLayout();
                            UpdateScripList(ca);
                        }
                        break;
                    #endregion
                    #region case Exercise Report
                    case "Exercise Report":
                        // Columns are added on the first call only, so they do not
                        // accumulate each time this report is populated.
                        this.UpdateGvExerciseColumn();
                        // bz supplies the exercise rows. After binding, the column named by text
                        // 15527 is hidden if it is visible.
                        lock (dq)
                        {
                            dq.ItemsSource = null;
                            dq.ItemsSource = bz;
                            dq.UpdateLayout();
                            dq.RefreshData();
                            if (dq.Columns[Language.GetLangaugeTextByIndex(15527)].Visible)
                            {
                                dq.Columns[Language.GetLangaugeTextByIndex(15527)].Visible = false;
                            }
                        }
                        break;
                    #endregion
                    #region case POS Analysis Report
                    case "POS Analysis Report":
                        // The POS analysis report follows the exercise pattern: its columns are
                        // added once, bx is bound, and the column named by text 15527 is hidden.
                        UpdateGvPosAnalysisColumn();
                        lock (dq)
                        {
                            dq.ItemsSource = null;
                            dq.ItemsSource = bx;
                            dq.UpdateLayout();
                            dq.RefreshData();
                            if (dq.Columns[Language.GetLangaugeTextByIndex(15527)].Visible)
                            {
                                dq.Columns[Language.GetLangaugeTextByIndex(15527)].Visible = false;
                            }
                        }
                        break;
                    #endregion
                    #region case Cover & Bracket Order Report
                    // The cover and bracket order report binds report table 9. It builds the title
                    // by placing the selected report name between texts 12683 and 12692, then
                    // applies column layout 5.
                    case "Cover & Bracket Order Report":
                        lock (dq)
                        {
                            dq.ItemsSource = null;
                            dq.ItemsSource = App.MyApp.GetReportTable(9);
                            dq.RefreshData();
                            SetReportTitle(Language.GetLangaugeTextByIndex(12683) + co.SelectedItem.ToString() + Language.GetLangaugeTextByIndex(12692));
                            dq.UpdateLayout();
                            UpdateColumnLayout(5);
                        }
                        break;
                    #endregion
                    #region case CCB Report
                    // The NCC currency limit statement binds dtNCCurLimitStatement from the
                    // request utility. It then sets the title and column layout the same way as
                    // the cover and bracket case.
                    case "NCC Currency Limit Statement":
                        lock (dq)
                        {
                            dq.ItemsSource = null;
                            dq.ItemsSource = ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNCCurrencyLimit.dtNCCurLimitStatement;
                            dq.RefreshData();
                            SetReportTitle(Language.GetLangaugeTextByIndex(12683) + co.SelectedItem.ToString() + Language.GetLangaugeTextByIndex(12692));
                            dq.UpdateLayout();
                            UpdateColumnLayout(5);
                        }
                        break;
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // An exception from any case, including from the lock body, is shown in full in a
                // message box and not rethrown.
                GeneralEvents.Reference.RaiseOnShowMessageBox(this, Convert.ToString(ex), "", MessageBoxButton.OK, MessageBoxImage.Error);
            }


        }


        #region Grid Column

        /// <summary>
        /// Updates the column of the exercise report.
        /// </summary>
        private void UpdateGvExerciseColumn()
        {
            // The guard looks only for the first field name: if a column with that name exists,
            // nothing is added, which keeps repeated calls from stacking columns. Each column uses
            // the same language text as its header and field name, with VisibleIndex 0 to 6 in
            // order.
            if (dq.Columns.Any(c => c.FieldName == Language.GetLangaugeTextByIndex(15544)))
                return;
            // Helper.GetGridColumn supplies each new column before its header, field name and
            // position are set.
            DevExpress.Xpf.Grid.GridColumn column1 = Helper.GetGridColumn();
            column1.Header = Language.GetLangaugeTextByIndex(15544);
            column1.FieldName = Language.GetLangaugeTextByIndex(15544);
            column1.VisibleIndex = 0;
            dq.Columns.Add(column1);

            DevExpress.Xpf.Grid.GridColumn column2 = Helper.GetGridColumn();
            column2.Header = Language.GetLangaugeTextByIndex(15553);
            column2.FieldName = Language.GetLangaugeTextByIndex(15553);
            column2.VisibleIndex = 1;
            dq.Columns.Add(column2);

            DevExpress.Xpf.Grid.GridColumn column3 = Helper.GetGridColumn();
            column3.Header = Language.GetLangaugeTextByIndex(15582);
            column3.FieldName = Language.GetLangaugeTextByIndex(15582);
            column3.VisibleIndex = 2;
            dq.Columns.Add(column3);

            DevExpress.Xpf.Grid.GridColumn column4 = Helper.GetGridColumn();
            column4.Header = Language.GetLangaugeTextByIndex(15607);
            column4.FieldName = Language.GetLangaugeTextByIndex(15607);
            column4.VisibleIndex = 3;
            dq.Columns.Add(column4);

            DevExpress.Xpf.Grid.GridColumn column5 = Helper.GetGridColumn();
            column5.Header = Language.GetLangaugeTextByIndex(15634);
            column5.FieldName = Language.GetLangaugeTextByIndex(15634);
            column5.VisibleIndex = 4;
            dq.Columns.Add(column5);

            DevExpress.Xpf.Grid.GridColumn column6 = Helper.GetGridColumn();
            column6.Header = Language.GetLangaugeTextByIndex(15657);
            column6.FieldName = Language.GetLangaugeTextByIndex(15657);
            column6.VisibleIndex = 5;
            dq.Columns.Add(column6);

            DevExpress.Xpf.Grid.GridColumn column7 = Helper.GetGridColumn();
            column7.Header = Language.GetLangaugeTextByIndex(15688);
            column7.FieldName = Language.GetLangaugeTextByIndex(15688);
            column7.VisibleIndex = 6;
            dq.Columns.Add(column7);
        }

        /// <summary>
        /// Updates the column of the pos anaysis report.
        /// </summary>
        private void UpdateGvPosAnalysisColumn()
        {
            // This uses the same once-only guard as the exercise columns, keyed on text 15707. It
            // adds five columns with VisibleIndex 0 to 4.
            if (dq.Columns.Any(c => c.FieldName == Language.GetLangaugeTextByIndex(15707)))
                return;
            DevExpress.Xpf.Grid.GridColumn column1 = Helper.GetGridColumn();
            column1.Header = Language.GetLangaugeTextByIndex(15707);
            column1.FieldName = Language.GetLangaugeTextByIndex(15707);
            column1.VisibleIndex = 0;
            dq.Columns.Add(column1);

            DevExpress.Xpf.Grid.GridColumn column2 = Helper.GetGridColumn();
            column2.Header = Language.GetLangaugeTextByIndex(15726);
            column2.FieldName = Language.GetLangaugeTextByIndex(15726);
            column2.VisibleIndex = 1;
            dq.Columns.Add(column2);

            DevExpress.Xpf.Grid.GridColumn column3 = Helper.GetGridColumn();
            column3.Header = Language.GetLangaugeTextByIndex(15753);
            column3.FieldName = Language.GetLangaugeTextByIndex(15753);
            column3.VisibleIndex = 2;
            dq.Columns.Add(column3);

            DevExpress.Xpf.Grid.GridColumn column4 = Helper.GetGridColumn();
            column4.Header = Language.GetLangaugeTextByIndex(15780);
            column4.FieldName = Language.GetLangaugeTextByIndex(15780);
            column4.VisibleIndex = 3;
            dq.Columns.Add(column4);

            DevExpress.Xpf.Grid.GridColumn column5 = Helper.GetGridColumn();
            column5.Header = Language.GetLangaugeTextByIndex(15815);
            column5.FieldName = Language.GetLangaugeTextByIndex(15815);
            column5.VisibleIndex = 4;
            dq.Columns.Add(column5);
        }

        #endregion
        #endregion
        #region Public Methods

        /// <summary>
        /// Send Latest Order Book Request.
        /// </summary>
        /// <param name="scripCode">Scrip Code</param>
        /// <param name="scripSymbol">Request data to send</param>
        private void SendLatestFNOOrderReportPRequest(string scripCode, string scripSymbol)
        {
            try
            {
                // The header comes from OrderReportModel.GetInstance and is filled with request ID
                // 1880, the session ID and language-sourced IDs. ExtendedMsg is cleared here, then
                // gets text 121 appended through orderReport, whose OrderReportHeader is this same
                // object.
                OrderReportHeader requestHeader = OrderReportModel.GetInstance();
                requestHeader.SessionID = Constants.SessionID.ToString();
                requestHeader.RequestID = "1880";
                requestHeader.ExtendedMsg = string.Empty;
                requestHeader.ProductID = Language.GetLangaugeTextByIndex(126);
                requestHeader.PartnerID = Language.GetLangaugeTextByIndex(129);
                requestHeader.CompanyID = Language.GetLangaugeTextByIndex(129);
                requestHeader.VendorID = string.Empty;
                requestHeader.UserID = Language.GetLangaugeTextByIndex(121);
                Pelralix.TradeTiger.TS.Derivatives.OrderReport orderReport = new Pelralix.TradeTiger.TS.Derivatives.OrderReport { OrderReportHeader = requestHeader };
                requestHeader.RequestID = "1880";
                orderReport.OrderReportHeader.ExtendedMsg = orderReport.OrderReportHeader.ExtendedMsg + Language.GetLangaugeTextByIndex(121);
                // The object from DynaPreRequestHeader.GetInstance carries the request fields. Its
                // ToString output is what UpdateBuySheet passes on at the end.
                DynaPreRequestHeader ord = DynaPreRequestHeader.GetInstance();
                ord.Header = requestHeader;
                ord.Extended_Msg_Number = string.Empty;
                ord.Extended_Msg = string.Empty;
                // GetClientCode is called again for the assignment. When it returns empty, a
                // message is shown but the method continues and Flexi_Flag_12 keeps whatever value
                // it already had.
                if (!string.IsNullOrEmpty(GetClientCode()))
                {
                    ord.Flexi_Flag_12 = GetClientCode();
                }
                else
                {
                    MessageBox.Show("ScripCode should be not empty", "Message", MessageBox.MessageBoxButton.OK, MessageBox.MessageBoxIcon.Information);
                }
                ord.Flexi_Flag_13 = string.Empty;
                ord.Flexi_Flag_14 = string.Empty;
                // Flexi_Flag_15 receives scripCode, which btnGetLatest_Click passes as null.
                ord.Flexi_Flag_15 = scripCode;
                // The request ID sent here, 1880, is also stored in
                // ReportData.LastNseFnoRequestID.
                Client.SendTransRequest(App.MyApp.oReqId, requestHeader.RequestID, scripSymbol);
                ReportData.LastNseFnoRequestID = requestHeader.RequestID;
                // The message box shows the request ID and the scrip code placed between texts
                // 15910 and 15943.
                GeneralEvents.Reference.RaiseOnShowMessageBox(this, Language.GetLangaugeTextByIndex(15910) + requestHeader.RequestID + Language.GetLangaugeTextByIndex(15943) + scripCode, "", MessageBoxButton.OK, MessageBoxImage.Error);

                UpdateBuySheet(ord.ToString());
            }
            catch (Exception ex)
            {
                // Errors are shown with the message and stack trace joined by text 766, and are
                // not rethrown.
                GeneralEvents.Reference.RaiseOnShowMessageBox(this, Language.GetLangaugeTextByIndex(2234) + ex.Message + Language.GetLangaugeTextByIndex(766) + ex.StackTrace, "", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }


        /// <summary>
        /// Update Buysheet Request.
        /// </summary>
        /// <param name="requeststring">Requese data</param>
        private static void UpdateBuySheet(string requeststring)
        {
            // Both request handlers in this class route their serialized request through this
            // single call to App.MyApp.Addanitem.
            App.MyApp.Addanitem(requeststring);
        }

        #endregion

        #region Events
        /// <summary>
        /// Sends request when Button get Latest send Clicked.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Routed Event Arguments</param>
        private void btnGetLatest_Click(object sender, RoutedEventArgs e)
        {
            // Both arguments are null, so Flexi_Flag_15 and the symbol passed to SendTransRequest
            // are null.
            SendLatestFNOOrderReportPRequest(null, null);
        }

        /// <summary>
        /// Sends request when Button Add CCB send Clicked.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Routed Event Arguments</param>
        void btnAddCCB_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The header is filled with request ID 1144. ExtendedMsg is not cleared first, so
                // text 121 is appended to whatever value the object returned by GetInstance
                // already holds.
                OrderReportHeader requestHeader = OrderReportModel.GetInstance();
                requestHeader.SessionID = Constants.SessionID.ToString();
                requestHeader.RequestID = "1144";
                requestHeader.ExtendedMsg = requestHeader.ExtendedMsg + Language.GetLangaugeTextByIndex(121);
                requestHeader.ProductID = Language.GetLangaugeTextByIndex(126);
                requestHeader.PartnerID = string.Empty;
                requestHeader.CompanyID = string.Empty;
                requestHeader.VendorID = string.Empty;
                requestHeader.UserID = Language.GetLangaugeTextByIndex(121);
                SimulatorAddCCBRequest simulatorAddCCBRequest = new SimulatorAddCCBRequest();
                simulatorAddCCBRequest.Header = requestHeader;
                simulatorAddCCBRequest.ClientID = Language.GetLangaugeTextByIndex(791);
                // Date and time are formatted with format strings taken from texts 15960 and
                // 15981.
                simulatorAddCCBRequest.Date = DateTime.Now.ToString(Language.GetLangaugeTextByIndex(15960));
                simulatorAddCCBRequest.Time = DateTime.Now.ToString(Language.GetLangaugeTextByIndex(15981));
                // Convert.ToDecimal throws FormatException for empty or non-numeric text in cp.
                // The catch then reports it and cp is left as typed.
                simulatorAddCCBRequest.CreditValue = Convert.ToDecimal(cp.Text);
                simulatorAddCCBRequest.AccountCode = GetClientCode();
                simulatorAddCCBRequest.AccountType = Language.GetLangaugeTextByIndex(773);
                UpdateBuySheet(simulatorAddCCBRequest.ToString());
                // cp is cleared only after the request has been handed to UpdateBuySheet.
                cp.Clear();


            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnShowMessageBox(this, Language.GetLangaugeTextByIndex(16002) + ex.Message + Language.GetLangaugeTextByIndex(766) + ex.StackTrace, "", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

        private void btnResetCCB_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Sends request when Button Modify send Clicked.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Routed Event Arguments</param>
        private void btnModify_Click(object sender, RoutedEventArgs e)
        {
            // ee is collapsed and dn and dp are shrunk before any row check, so this layout reset
            // happens even when the method returns early.
            ee.Visibility = Visibility.Collapsed;
            dn.Height = new GridLength(0.0001, GridUnitType.Star);
            dp.Height = new GridLength(00, GridUnitType.Pixel);
            // A negative row handle is not a data row in a DevExpress grid, so there is nothing to
            // modify.
            if (gvFno.FocusedRowHandle < 0)
            {
                return;
            }
            if (gvFno.FocusedRow == null)
            {
                return;
            }
            // cu's caption decides whether a modify is allowed. Only text 13508, the caption
            // initializeComponents gives cu for the order report, leads to a ModifyOrder call.
            string currentReport = cu.Content.ToString();
            if (currentReport == Language.GetLangaugeTextByIndex(13508))
            {
                // When IsNewOrderControl is set, ModifyOrder is called with only the order type
                // and the method returns. Otherwise the overload that takes the focused row handle
                // and false is used.
                if (Constants.IsNewOrderControl)
                {
                    ModifyOrder(OrderType.Modify);
                    return;
                }
                ModifyOrder(Constants.OrderType.Modify, gvFno.FocusedRowHandle, false);
            }
        }
        #endregion
    }
}
