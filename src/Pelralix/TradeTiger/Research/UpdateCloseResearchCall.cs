/*
 * A WPF control lets the user review the rows of a research call list in a DevExpress grid, change
 * each row's status (Rank), targets, prices, partial lots and volume, and submit the result.
 * InitilizeOrderGrid sets which columns are shown for a given CallBy value, and
 * gvDetail_CellValueChanged spreads ET from one row to all the others. On submit, btnSubmit_Click
 * checks the lock state and the ID box and asks for confirmation when ET is present. It then walks
 * callModel.ResearchDataList in order, matches each call to a row in gridItemsTemp by script name,
 * validates that row, and writes status, prices, lots and targets back into the call in place.
 * Only when every matched call passes does it call callModel.ExitCall, raise OnResearchCall with
 * the returned mail list, and clear the busy flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;
using System.Windows;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.CustomMessageBox;

namespace Pelralix.TradeTiger.Research {
    public partial class UpdateCloseResearchCall : UserControl {
        /// <summary>
        /// InitializeComponent builds the markup-declared content of the control, and the handlers
        /// below expect the grid and the text box to exist. The constructor sets up nothing else,
        /// so callModel and gridItemsTemp start as null and need values before a submit can get
        /// past the lock and ID checks.
        /// </summary>
        public UpdateCloseResearchCall() {
            InitializeComponent();
        }
        /// <summary>
        /// This is the call list being edited. Submit stores the ID text in it, reads RecommendedBy
        /// and ResearchDataList from it, changes each matched call directly, and finally calls
        /// ExitCall on it. If it is null when a submit reaches those steps, the dereference throws
        /// and the outer catch reports it.
        /// </summary>
        AdvancedResearchCall callModel;

        /// <summary>
        /// Handlers of this delegate receive this control as sender and the list of mail IDs that
        /// ExitCall returned.
        /// </summary>
        public delegate void OnResearchCallHandler(object sender, List<string> e);
        /// <summary>
        /// This event is raised only through MailAlert, and only at the end of a submit that passed
        /// every check and got a non-null list back from ExitCall.
        /// </summary>
        public event OnResearchCallHandler OnResearchCall;

        /// <summary>
        /// Submit searches these rows by trimmed script name and applies the all-row partial-status
        /// check to them. A row whose Script is null makes the Where lambda throw. For the closing
        /// statuses under the first CallBy, a row whose Rank is null does the same. In both cases
        /// the outer catch reports the exception and nothing is submitted.
        /// </summary>
        List<UpdateCloseData> gridItemsTemp;

        /// <summary>
        /// Handlers of this delegate take no arguments. Submit raises the event in place of doing
        /// any work while Constants.IsTerminalLocked is true.
        /// </summary>
        public delegate void OnUnlockHandler();
        public event OnUnlockHandler OnResearchUnlock;
        List<CloseStatus> t1List = new List<CloseStatus>();

        private void textbox_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // The as cast yields null for any sender that is not a TextBox, so the handler
                // does nothing instead of throwing when it is attached to some other element.
                TextBox param = sender as TextBox;
                if (param != null)
                {
                    // The contents are selected on focus so that typing replaces the previous
                    // value.
                    param.SelectAll();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are reported through GeneralEvents with the current method for
                // context and are not rethrown. Every handler in this control uses the same
                // pattern, so a failure never escapes into the WPF event loop.
                GeneralEvents.Reference.OnException(MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Method for initilize grid columns as per call by
        /// </summary>
        /// <param name="callBy"></param>
        private void InitilizeOrderGrid(string callBy)
        {
            // Each column is looked up by its Constants name and changed only when the lookup
            // returns a column. A grid that lacks one of these columns is skipped for that column
            // instead of throwing. The indexer is called again for every property set, so a name
            // that finds nothing leaves nothing half-applied.
            try
            {
                // The header is reset on every load because the TSK11 layout renames this column.
                // Without the reset, the TSK11 header would carry over to other CallBy values.
                if (gvDetail.Columns[Constants.trackingID] != null)
                    gvDetail.Columns[Constants.trackingID].Header = Constants.trackingID;

                // A CallBy that matches none of these cases keeps the column layout from the
                // previous load.
                switch (callBy)
                {
                    // In this layout T1Live and T2Hit are hidden and the rest are shown read-only.
                    // ReadOnly is set to false only on the hidden columns.
                    case Constants.TSK07:
                    case Constants.TSK08:
                    case Constants.Farhan:
                        // Every case writes both Visible and ReadOnly for all eleven columns, from
                        // T1Live through Rank. Loading one layout after another therefore replaces
                        // the earlier layout completely, apart from the trackingID header, which
                        // is reset above.
                        if (gvDetail.Columns[Constants.T1Live] != null)
                        {
                            gvDetail.Columns[Constants.T1Live].Visible = false;
                            gvDetail.Columns[Constants.T1Live].ReadOnly = false;
                        }

                        // T1Hit is shown in all three layouts. Submit reads this cell as the exit
                        // price for closes and as both close and exit price for PE and PP.
                        if (gvDetail.Columns[Constants.T1Hit] != null)
                        {
                            gvDetail.Columns[Constants.T1Hit].Visible = true;
                            gvDetail.Columns[Constants.T1Hit].ReadOnly = true;
                        }

                        if (gvDetail.Columns[Constants.T2Live] != null)
                        {
                            gvDetail.Columns[Constants.T2Live].Visible = true;
                            gvDetail.Columns[Constants.T2Live].ReadOnly = true;
                        }

                        if (gvDetail.Columns[Constants.T2Hit] != null)
                        {
                            gvDetail.Columns[Constants.T2Hit].Visible = false;
                            gvDetail.Columns[Constants.T2Hit].ReadOnly = false;
                        }

                        if (gvDetail.Columns[Constants.T3Live] != null)
                        {
                            gvDetail.Columns[Constants.T3Live].Visible = true;
                            gvDetail.Columns[Constants.T3Live].ReadOnly = true;
                        }

                        if (gvDetail.Columns[Constants.T3Hit] != null)
                        {
                            gvDetail.Columns[Constants.T3Hit].Visible = true;
                            gvDetail.Columns[Constants.T3Hit].ReadOnly = true;
                        }

                        if (gvDetail.Columns[Constants.trackingID] != null)
                        {
                            gvDetail.Columns[Constants.trackingID].Visible = true;
                            gvDetail.Columns[Constants.trackingID].ReadOnly = true;
                        }

                        // Submit's lot checks read PartialLots: it must not exceed the available
                        // lots, must be zero for HD and closes, and must be between one and one
                        // less than the available lots for PE and PP.
                        if (gvDetail.Columns[Constants.PartialLots] != null)
                        {
                            gvDetail.Columns[Constants.PartialLots].Visible = true;
                            gvDetail.Columns[Constants.PartialLots].ReadOnly = true;
                        }

                        // Submit compares VolumeSetup with the stored volume when deciding between
                        // AWFT and WTSP for this case group, and always writes it back into the
                        // call.
                        if (gvDetail.Columns[Constants.VolumeSetup] != null)
                        {
                            gvDetail.Columns[Constants.VolumeSetup].Visible = true;
                            gvDetail.Columns[Constants.VolumeSetup].ReadOnly = true;
                        }

                        // BookLevel is shown read-only in all three layouts, and submit never
                        // reads it.
                        if (gvDetail.Columns[Constants.BookLevel] != null)
                        {
                            gvDetail.Columns[Constants.BookLevel].Visible = true;
                            gvDetail.Columns[Constants.BookLevel].ReadOnly = true;
                        }

                        // Rank holds the status text that submit parses into CloseCallStatus for
                        // each call and scans for ET.
                        if (gvDetail.Columns[Constants.Rank] != null)
                        {
                            gvDetail.Columns[Constants.Rank].Visible = true;
                            gvDetail.Columns[Constants.Rank].ReadOnly = true;
                        }
                        break;
                    // In the TSK10 layout, tracking ID, partial lots, volume and rank are hidden,
                    // so these calls are submitted with their loaded lot and rank values.
                    case Constants.TSK10:
                        // Unlike the first group, this layout shows T1Live. In all three layouts
                        // T2Hit stays hidden, while T1Hit, T2Live, T3Live, T3Hit and BookLevel
                        // stay visible.
                        if (gvDetail.Columns[Constants.T1Live] != null)
                        {
                            gvDetail.Columns[Constants.T1Live].Visible = true;
                            gvDetail.Columns[Constants.T1Live].ReadOnly = true;
                        }

                        if (gvDetail.Columns[Constants.T1Hit] != null)
                        {
                            gvDetail.Columns[Constants.T1Hit].Visible = true;
                            gvDetail.Columns[Constants.T1Hit].ReadOnly = true;
                        }

                        if (gvDetail.Columns[Constants.T2Live] != null)
                        {
                            gvDetail.Columns[Constants.T2Live].Visible = true;
                            gvDetail.Columns[Constants.T2Live].ReadOnly = true;
                        }

                        if (gvDetail.Columns[Constants.T2Hit] != null)
                        {
                            gvDetail.Columns[Constants.T2Hit].Visible = false;
                            gvDetail.Columns[Constants.T2Hit].ReadOnly = false;
                        }

                        if (gvDetail.Columns[Constants.T3Live] != null)
                        {
                            gvDetail.Columns[Constants.T3Live].Visible = true;
                            gvDetail.Columns[Constants.T3Live].ReadOnly = true;
                        }

                        if (gvDetail.Columns[Constants.T3Hit] != null)
                        {
                            gvDetail.Columns[Constants.T3Hit].Visible = true;
                            gvDetail.Columns[Constants.T3Hit].ReadOnly = true;
                        }

                        if (gvDetail.Columns[Constants.trackingID] != null)
                        {
                            gvDetail.Columns[Constants.trackingID].Visible = false;
                            gvDetail.Columns[Constants.trackingID].ReadOnly = false;
                        }

                        if (gvDetail.Columns[Constants.PartialLots] != null)
                        {
                            gvDetail.Columns[Constants.PartialLots].Visible = false;
                            gvDetail.Columns[Constants.PartialLots].ReadOnly = false;
                        }

                        if (gvDetail.Columns[Constants.VolumeSetup] != null)
                        {
                            gvDetail.Columns[Constants.VolumeSetup].Visible = false;
                            gvDetail.Columns[Constants.VolumeSetup].ReadOnly = false;
                        }

                        if (gvDetail.Columns[Constants.BookLevel] != null)
                        {
                            gvDetail.Columns[Constants.BookLevel].Visible = true;
                            gvDetail.Columns[Constants.BookLevel].ReadOnly = true;
                        }

                        if (gvDetail.Columns[Constants.Rank] != null)
                        {
                            // Even with Rank hidden, a row's status can still change here:
                            // gvDetail_CellValueChanged copies ET to other rows, and the ET
                            // confirmation in submit sets Rank directly on the items.
                            gvDetail.Columns[Constants.Rank].Visible = false;
                            gvDetail.Columns[Constants.Rank].ReadOnly = false;
                        }
                        break;
                    // The TSK11 layout matches the first group except that T1Live is shown,
                    // partial lots are hidden, and the tracking column is relabelled.
                    case Constants.TSK11:
                        if (gvDetail.Columns[Constants.T1Live] != null)
                        {
                            gvDetail.Columns[Constants.T1Live].Visible = true;
                            gvDetail.Columns[Constants.T1Live].ReadOnly = true;
                        }

                        if (gvDetail.Columns[Constants.T1Hit] != null)
                        {
                            gvDetail.Columns[Constants.T1Hit].Visible = true;
                            gvDetail.Columns[Constants.T1Hit].ReadOnly = true;
                        }

                        if (gvDetail.Columns[Constants.T2Live] != null)
                        {
                            gvDetail.Columns[Constants.T2Live].Visible = true;
                            gvDetail.Columns[Constants.T2Live].ReadOnly = true;
                        }

                        if (gvDetail.Columns[Constants.T2Hit] != null)
                        {
                            gvDetail.Columns[Constants.T2Hit].Visible = false;
                            gvDetail.Columns[Constants.T2Hit].ReadOnly = false;
                        }

                        if (gvDetail.Columns[Constants.T3Live] != null)
                        {
                            gvDetail.Columns[Constants.T3Live].Visible = true;
                            gvDetail.Columns[Constants.T3Live].ReadOnly = true;
                        }

                        if (gvDetail.Columns[Constants.T3Hit] != null)
                        {
                            gvDetail.Columns[Constants.T3Hit].Visible = true;
                            gvDetail.Columns[Constants.T3Hit].ReadOnly = true;
                        }

                        if (gvDetail.Columns[Constants.trackingID] != null)
                        {
                            // Only the header text changes. The column is still found by
                            // Constants.trackingID, so the lookups in this case and in later loads
                            // are not affected by the relabelling.
                            gvDetail.Columns[Constants.trackingID].Header = Constants.TrackingNo;
                            gvDetail.Columns[Constants.trackingID].Visible = true;
                            gvDetail.Columns[Constants.trackingID].ReadOnly = true;
                        }

                        if (gvDetail.Columns[Constants.PartialLots] != null)
                        {
                            gvDetail.Columns[Constants.PartialLots].Visible = false;
                            gvDetail.Columns[Constants.PartialLots].ReadOnly = false;
                        }

                        if (gvDetail.Columns[Constants.VolumeSetup] != null)
                        {
                            gvDetail.Columns[Constants.VolumeSetup].Visible = true;
                            gvDetail.Columns[Constants.VolumeSetup].ReadOnly = true;
                        }

                        if (gvDetail.Columns[Constants.BookLevel] != null)
                        {
                            gvDetail.Columns[Constants.BookLevel].Visible = true;
                            gvDetail.Columns[Constants.BookLevel].ReadOnly = true;
                        }

                        if (gvDetail.Columns[Constants.Rank] != null)
                        {
                            gvDetail.Columns[Constants.Rank].Visible = true;
                            gvDetail.Columns[Constants.Rank].ReadOnly = true;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnException(MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Method for handle Cell Value Changed event for Target Status
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvDetail_CellValueChanged(object sender, CellValueChangedEventArgs e) {
            // Every cell edit on gvDetail arrives here, whatever column was edited.
            try {
                // e.Row is the data object behind the edited row. A row of any other type gives
                // null and is ignored.
                UpdateCloseData gridData = e.Row as UpdateCloseData;
                if (gridData != null) {
                    // The test reads the row's current Rank, not the edited column. Any cell edit
                    // on a row whose Rank is already ET copies ET again. For example, changing
                    // VolumeSetup on an ET row sets ET on every other visible row.
                    if (gridData.Rank == Constants.ET) {

                        // Choosing ET on one row copies it to every other visible row, so ET
                        // applies to the whole call list. Other values are not propagated.
                        for (int i = 0; i < gvDetail.VisibleRowCount; i++) {
                            if (e.RowHandle != i) {
                                UpdateCloseData baseData = gvDetail.GetRow(i) as UpdateCloseData;
                                // GetRow returns null for a handle that has no UpdateCloseData
                                // behind it, and that handle is passed over. Rank is set on the
                                // bound object itself.
                                if (baseData != null)
                                    baseData.Rank = gridData.Rank;
                            }

                        }
                    }
                }
            }
            catch (Exception ex) {
                GeneralEvents.Reference.OnException(MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Method for handle Submit event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSubmit_Click(object sender, RoutedEventArgs e) {
            // Every check below runs inside this one try. The first failing check shows a message
            // and returns, so ExitCall, the mail event and the busy reset run only after every
            // matched call has passed.
            try {
                // While the terminal is locked, nothing is validated. Only the unlock event is
                // raised.
                if (Constants.IsTerminalLocked) {
                    // The event is raised with no arguments. With no handler attached nothing is
                    // raised, and submit returns all the same.
                    if (OnResearchUnlock != null)
                        OnResearchUnlock();
                    return;
                }

                // An ID that converts to 0, including empty or non-numeric input, is rejected
                // before any row is examined.
                if (Utility.ToInt32(txtPassword.Text.Trim()) == 0)
                {
                    // OK is the only button, so the returned result is not used.
                    CustomMessageBox.CustomMessageBox.MessageBoxResult response1 = CustomMessageBox.CustomMessageBox.Show(Keys.EnterValidPass, Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    // Focus goes back to the ID box so the value can be entered again right away.
                    txtPassword.Focus();
                    return;
                }

                // This becomes true at the first visible row whose Rank equals Constants.ET, and
                // the scan stops there. The same flag is later passed to ExitCall.
                bool isHDPresent = false;
                // The scan walks the grid's visible rows by handle, while the per-call loop below
                // reads gridItemsTemp directly.
                for (int i = 0; i < gvDetail.VisibleRowCount; i++)
                {
                    UpdateCloseData gridData = gvDetail.GetRow(i) as UpdateCloseData;
                    if (gridData != null) {
                        if (gridData.Rank == Constants.ET) {
                            isHDPresent = true;
                            break;
                        }
                    }
                }

                // When any row has ET, the user must confirm. Yes forces ET onto every row, and No
                // abandons the whole submit.
                if (isHDPresent) {
                    // Only a Yes result continues. Any other result takes the else branch and ends
                    // the submit before any call is touched.
                    if (CustomMessageBox.CustomMessageBox.Show(Busy.HD, Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, CustomMessageBox.CustomMessageBox.SetButtonFocus.First) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                    {
                        // The ItemsSource is gridItemsTemp, so updating Rank here also updates the
                        // rows that the loop below reads.
                        foreach (UpdateCloseData item in (gvDetail.ItemsSource as List<UpdateCloseData>).Where(i => i.Rank != Constants.ET))
                        {
                            // The Where filter skips rows that already hold ET. If ItemsSource is
                            // not a List<UpdateCloseData>, the as cast gives null, Where throws on
                            // it, and the outer catch reports the exception.
                            item.Rank = Constants.ET;
                        }
                    }
                    else
                    {
                        return;
                    }
                }

                // The trimmed ID is stored before any call is validated, so it stays on callModel
                // even when a later check returns.
                callModel.CallClosedBy = txtPassword.Text.Trim();
                // Calls are handled in the order of ResearchDataList. A call whose checks fail
                // stops the loop, so calls after it are neither validated nor changed.
                foreach (ResearchCallBaseData cModel in callModel.ResearchDataList)
                {
                    // Grid rows are matched to calls by trimmed script name. When several rows
                    // share a name, only the first one (ElementAt(0)) is validated and written
                    // back, and calls with no matching row are left untouched.
                    IEnumerable<UpdateCloseData> tempUpdateCloseData = gridItemsTemp.Where(i => i.Script.Trim() == cModel.ScripName.Trim());
                    // The Where query is deferred. Count() runs it once, and each ElementAt(0)
                    // below runs it again from the start and stops at the first match, so every
                    // read in this block sees the same first matching row.
                    if (tempUpdateCloseData.Count() > 0)
                    {
                        int parValue = 0;
                        int actParValue = 0;
                        // When a parse fails, float.TryParse leaves 0 in its out value. An empty
                        // or non-numeric cell therefore counts as 0, and the checks below treat 0
                        // as "not entered".
                        float list_t1live = 0;

                        // The grid columns do not line up with the names used here. At load,
                        // T2Live held T1Percent, T2Hit held T2Percent, T3Live held T3Percent and
                        // T1Hit held ListedCmp. So list_t1live, t1hit and t2l are the edited
                        // T1/T2/T3 values, and t3l is the edited price.
                        float.TryParse(tempUpdateCloseData.ElementAt(0).T2Live.ToString(), out list_t1live);
                        float t1hit = 0;
                        float.TryParse(tempUpdateCloseData.ElementAt(0).T2Hit.ToString(), out t1hit);
                        float t2l = 0;
                        float.TryParse(tempUpdateCloseData.ElementAt(0).T3Live.ToString(), out t2l);
                        float t3l = 0;
                        float.TryParse(tempUpdateCloseData.ElementAt(0).T1Hit.ToString(), out t3l);
                        float t1 = 0;
                        // t1, t2 and t3 are the stored target values. If a row was not edited,
                        // list_t1live == t1, t1hit == t2 and t2l == t3, so every "changed" check
                        // below is skipped. For example, a stored T2 of 105 loaded into T2Hit
                        // reads back as 105 and is equal to t2.
                        float.TryParse(DecimalConvertor.ConvertDecimal(cModel.T1Percent), out t1);
                        // The stored targets go through ConvertDecimal and then float.TryParse. A
                        // stored value that does not parse becomes 0, the same as an empty cell.
                        float t2 = 0;
                        float.TryParse(DecimalConvertor.ConvertDecimal(cModel.T2Percent), out t2);
                        float t3 = 0;
                        float.TryParse(DecimalConvertor.ConvertDecimal(cModel.T3Percent), out t3);
                        // If either lot string does not parse, it counts as 0, so the available
                        // lots become PartialProfitLots alone, or a negative number.
                        bool status = Int32.TryParse(cModel.PartialLots, out parValue);
                        // If PartialProfitLots is 2 and PartialLots is 5, the available count is 2
                        // - 5 = -3. The next check then fails even for a row with 0 partial lots,
                        // because 0 > -3.
                        bool status1 = Int32.TryParse(cModel.PartialProfitLots, out actParValue);

                        // Available lots are PartialProfitLots minus the lots already taken. For
                        // example, 10 - 4 = 6, so entering 7 stops the whole submit at this call.
                        if (tempUpdateCloseData.ElementAt(0).PartialLots > (actParValue - parValue))
                        {
                            // The message is built from Lotvalue, the available count, Exceed and
                            // the call's script name. With the 10 - 4 example it shows 6.
                            CustomMessageBox.CustomMessageBox.MessageBoxResult response = CustomMessageBox.CustomMessageBox.Show(Constants.Lotvalue + (actParValue - parValue).ToString() + Constants.Exceed + cModel.ScripName, Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            return;
                        }

                        // Enum.Parse throws when the stored status or the chosen Rank is not a
                        // CloseCallStatus name. The outer catch then logs it and nothing is
                        // submitted. Calls earlier in the loop have already been changed in place
                        // on callModel by that point, and the same is true after every return
                        // below.
                        ResearchUtility.CloseCallStatus stat = (ResearchUtility.CloseCallStatus)Enum.Parse(typeof(ResearchUtility.CloseCallStatus), cModel.CloseCallType);
                        // This overload of Enum.Parse is case-sensitive. A Rank of "hd" throws
                        // here, even though the all-row check for closing statuses upper-cases
                        // Rank before comparing it.
                        ResearchUtility.CloseCallStatus statNew = (ResearchUtility.CloseCallStatus)Enum.Parse(typeof(ResearchUtility.CloseCallStatus), tempUpdateCloseData.ElementAt(0).Rank);
                        // Only a current status of T1 enforces anything here. PP and PE do
                        // nothing, and any other current status falls out of the switch without a
                        // check.
                        switch (stat)
                        {
                            case ResearchUtility.CloseCallStatus.T1:
                                // A call whose current status is T1 must keep its T2 value (the
                                // T2Hit column) unchanged. Any change to it rejects the submit.
                                if (t2 != t1hit)
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult response = CustomMessageBox.CustomMessageBox.Show(Keys.T1Invalid, Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    return;
                                }
                                break;
                            case ResearchUtility.CloseCallStatus.PP:
                                break;
                            case ResearchUtility.CloseCallStatus.PE:
                                break;
                        }
                        // callBy is assigned inside the closing-status case and again after this
                        // switch, so each path assigns it before reading it.
                        string callBy;
                        // A new status that no case below lists, such as T1, changes neither
                        // CallStatus nor CloseCallType. The CallBy switch, the target write-back
                        // and the VolumeSetup write-back after it still run for that call.
                        switch (statNew)
                        {
                            // The ordering rules depend on segment. For CASH, the edited T2 may
                            // not fall below the price column, T3 may not fall below T2, and T1
                            // may not rise above the price. For other segments the directions are
                            // reversed.
                            case ResearchUtility.CloseCallStatus.HD:
                                // Segment is compared exactly with "CASH". Any other text,
                                // including a different case or null, takes the reversed checks in
                                // the else branch.
                                if (cModel.Segment == "CASH")
                                {
                                    // t1hit != t2 means the T2 value was edited. For example, with
                                    // a stored T2 of 105, the cell edited to 98 and a T1Live cell
                                    // of 100, 98 < 100 rejects with T1LivePrice. A cell left at
                                    // 105 skips the check.
                                    if (t1hit != 0.0f && t1hit != t2)
                                    {
                                        // The comparison reads the row's properties directly, not
                                        // the parsed floats above. The zero and "changed" tests
                                        // use the floats, and the ordering test uses the cells.
                                        if (tempUpdateCloseData.ElementAt(0).T2Hit < tempUpdateCloseData.ElementAt(0).T1Live)
                                        {
                                            CustomMessageBox.CustomMessageBox.MessageBoxResult response = CustomMessageBox.CustomMessageBox.Show(Keys.T1LivePrice, Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                            return;
                                        }
                                    }
                                    // A T3 value can only be entered when T2 is also non-zero.
                                    // Otherwise the user is told to set the intermediate target
                                    // first.
                                    if (t2l != 0.0f)
                                    {
                                        // For example, T3 entered as 112 with a T2 cell of 0 shows
                                        // USETHERE. With T2 at 105 and T3 changed to 101, 101 <
                                        // 105 shows T2LIVEPRICE.
                                        if (t1hit != 0.0f)
                                        {
                                            // In CASH, the T3-below-T2 check only applies when T3
                                            // was actually changed from its stored value (t2l !=
                                            // t3). The non-CASH branch checks it whenever both are
                                            // non-zero.
                                            if (t2l != t3 && tempUpdateCloseData.ElementAt(0).T3Live < tempUpdateCloseData.ElementAt(0).T2Hit)
                                            {
                                                CustomMessageBox.CustomMessageBox.MessageBoxResult response = CustomMessageBox.CustomMessageBox.Show(Keys.T2LIVEPRICE, Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                                return;
                                            }
                                        }
                                        else
                                        {
                                            CustomMessageBox.CustomMessageBox.MessageBoxResult response = CustomMessageBox.CustomMessageBox.Show(Keys.USETHERE, Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                            return;
                                        }
                                    }
                                    // The check applies only when T1 is non-zero and was edited.
                                    // For example, with a stored T1 of 90, a T2Live cell edited to
                                    // 102 and a T1Live cell of 100, 102 > 100 rejects with
                                    // T3LIVEPRICE.
                                    if (list_t1live != 0.0f && t1 != list_t1live && tempUpdateCloseData.ElementAt(0).T2Live > tempUpdateCloseData.ElementAt(0).T1Live)
                                    {
                                        CustomMessageBox.CustomMessageBox.MessageBoxResult response = CustomMessageBox.CustomMessageBox.Show(Keys.T3LIVEPRICE, Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                        return;
                                    }
                                }
                                else
                                {
                                    // This mirrors the CASH test in the other direction. For
                                    // example, with T2 edited to 103 and a T1Live cell of 100, 103
                                    // > 100 rejects with T1LIVEHI.
                                    if (t1hit != 0.0f && t1hit != t2)
                                    {
                                        if (tempUpdateCloseData.ElementAt(0).T2Hit > tempUpdateCloseData.ElementAt(0).T1Live)
                                        {
                                            CustomMessageBox.CustomMessageBox.MessageBoxResult response = CustomMessageBox.CustomMessageBox.Show(Keys.T1LIVEHI, Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                            return;
                                        }
                                    }
                                    if (t2l != 0.0f)
                                    {
                                        if (t1hit != 0.0f)
                                        {
                                            // For example, a T3Live cell of 110 against a T2Hit of
                                            // 105 is rejected here even when T3 was not edited.
                                            if (tempUpdateCloseData.ElementAt(0).T3Live > tempUpdateCloseData.ElementAt(0).T2Hit)
                                            {
                                                CustomMessageBox.CustomMessageBox.MessageBoxResult response = CustomMessageBox.CustomMessageBox.Show(Keys.T2LIVELOW, Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                                return;
                                            }
                                        }
                                        else
                                        {
                                            CustomMessageBox.CustomMessageBox.MessageBoxResult response = CustomMessageBox.CustomMessageBox.Show(Keys.USEABOVE, Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                            return;
                                        }
                                    }
                                    // This mirrors the CASH T1 test in the other direction. An
                                    // edited T2Live cell below T1Live, such as 95 against 100,
                                    // rejects with T1LIVELOW.
                                    if (list_t1live != 0.0f && list_t1live != t1)
                                    {
                                        if (tempUpdateCloseData.ElementAt(0).T2Live < tempUpdateCloseData.ElementAt(0).T1Live)
                                        {
                                            CustomMessageBox.CustomMessageBox.MessageBoxResult response = CustomMessageBox.CustomMessageBox.Show(Keys.T1LIVELOW, Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                            return;
                                        }
                                    }
                                }

                                // Moving a call to HD requires no partial lots on its row. The
                                // call stays OPEN with the new status.
                                if (tempUpdateCloseData.ElementAt(0).PartialLots > 0)
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult response = CustomMessageBox.CustomMessageBox.Show(Keys.PARTIALPROFTLOTS + tempUpdateCloseData.ElementAt(0).Script + Keys.CallClosed, Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    return;
                                }

                                // Unlike the PE, PP and closing paths, the HD path does not call
                                // ChangeStatus itself. The CallBy switch below decides the status,
                                // and for TSK10 and TSK11 that is always WTSP, because statNew is
                                // HD.
                                cModel.CallStatus = Constants.OPEN;
                                cModel.CloseCallType = statNew.ToString();
                                break;
                            // These four statuses close the call. The exit price comes from the
                            // T1Hit column, which was loaded with ListedCmp.
                            case ResearchUtility.CloseCallStatus.EX:
                            case ResearchUtility.CloseCallStatus.BP:
                            case ResearchUtility.CloseCallStatus.BL:
                            case ResearchUtility.CloseCallStatus.ES:

                                // RecommendedBy comes from the shared callModel, so the CallBy
                                // value is the same for every call in the loop.
                                callBy = callModel.RecommendedBy;
                                // For this CallBy, no call may be closed while any row still has a
                                // partial status (PP, PT, PE or T1). The check covers all rows,
                                // not just this one, and Rank is upper-cased before it is
                                // compared.
                                if (callBy == Constants.Farhan)
                                {
                                    // Select and ToList build a list only so that it can be
                                    // counted. One matching row anywhere in gridItemsTemp, for
                                    // example a single PT among five rows, blocks every call from
                                    // reaching a closing status.
                                    if (gridItemsTemp.Where(i => i.Rank.ToUpper() == Constants.PP || i.Rank.ToUpper() == Constants.PT || i.Rank.ToUpper() == Constants.PE || i.Rank.ToUpper() == Constants.T1).Select(i => i.Rank).ToList().Count > 0)
                                    {
                                        CustomMessageBox.CustomMessageBox.MessageBoxResult response = CustomMessageBox.CustomMessageBox.Show(Keys.PARIAL + callModel.RecommendedBy + Keys.CallClosed, Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                        return;
                                    }
                                }

                                // A full close refuses any partial lots on its own row. A row with
                                // 2 partial lots cannot move to EX, BP, BL or ES.
                                if (tempUpdateCloseData.ElementAt(0).PartialLots > 0)
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult response = CustomMessageBox.CustomMessageBox.Show(Keys.PARTIALPROFTLOTS + tempUpdateCloseData.ElementAt(0).Script + Keys.CallClosed, Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    return;
                                }

                                // CallStatus becomes CLOSE only on this path. HD, PE and PP all
                                // leave the call OPEN.
                                cModel.CallStatus = Constants.CLOSE;
                                // This sets AWFT before the CallBy switch below, but that switch
                                // always calls ChangeStatus again for the listed CallBy values.
                                cModel.ChangeStatus(Constants.AWFT);
                                cModel.CloseCallType = statNew.ToString();
                                // Converting to double and back makes the text uniform. A T1Hit of
                                // 250.50 is stored as "250.5", and a null cell becomes "0".
                                // ClosePrice is not set on this path, unlike PE and PP.
                                cModel.ExitPrice = Convert.ToString(Convert.ToDouble(tempUpdateCloseData.ElementAt(0).T1Hit));
                                break;
                            case ResearchUtility.CloseCallStatus.PE:
                                // These target checks are the same as in the HD branch, and the PP
                                // branch repeats them too. A change to one copy needs the same
                                // change in all three to keep the three statuses consistent.
                                if (cModel.Segment == "CASH")
                                {
                                    if (t1hit != 0.0f && t1hit != t2)
                                    {
                                        if (tempUpdateCloseData.ElementAt(0).T2Hit < tempUpdateCloseData.ElementAt(0).T1Live)
                                        {
                                            CustomMessageBox.CustomMessageBox.MessageBoxResult response = CustomMessageBox.CustomMessageBox.Show(Keys.T1LivePrice, Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                            return;
                                        }
                                    }
                                    if (t2l != 0.0f)
                                    {
                                        if (t1hit != 0.0f)
                                        {
                                            if (t2l != t3 && tempUpdateCloseData.ElementAt(0).T3Live < tempUpdateCloseData.ElementAt(0).T2Hit)
                                            {
                                                CustomMessageBox.CustomMessageBox.MessageBoxResult response = CustomMessageBox.CustomMessageBox.Show(Keys.T2LIVEPRICE, Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                                return;
                                            }
                                        }
                                        else
                                        {
                                            CustomMessageBox.CustomMessageBox.MessageBoxResult response = CustomMessageBox.CustomMessageBox.Show(Keys.USETHERE, Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                            return;
                                        }
                                    }
                                    if (list_t1live != 0.0f && t1 != list_t1live && tempUpdateCloseData.ElementAt(0).T2Live > tempUpdateCloseData.ElementAt(0).T1Live)
                                    {
                                        CustomMessageBox.CustomMessageBox.MessageBoxResult response = CustomMessageBox.CustomMessageBox.Show(Keys.T3LIVEPRICE, Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                        return;
                                    }
                                }
                                else
                                {
                                    if (t1hit != 0.0f && t1hit != t2)
                                    {
                                        if (tempUpdateCloseData.ElementAt(0).T2Hit > tempUpdateCloseData.ElementAt(0).T1Live)
                                        {
                                            CustomMessageBox.CustomMessageBox.MessageBoxResult response = CustomMessageBox.CustomMessageBox.Show(Keys.T1LIVEHI, Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                            return;
                                        }
                                    }
                                    if (t2l != 0.0f)
                                    {
                                        if (t1hit != 0.0f)
                                        {
                                            if (tempUpdateCloseData.ElementAt(0).T3Live > tempUpdateCloseData.ElementAt(0).T2Hit)
                                            {
                                                CustomMessageBox.CustomMessageBox.MessageBoxResult response = CustomMessageBox.CustomMessageBox.Show(Keys.T2LIVELOW, Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                                return;
                                            }
                                        }
                                        else
                                        {
                                            CustomMessageBox.CustomMessageBox.MessageBoxResult response = CustomMessageBox.CustomMessageBox.Show(Keys.USEABOVE, Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                            return;
                                        }
                                    }
                                    if (list_t1live != 0.0f && list_t1live != t1)
                                    {
                                        if (tempUpdateCloseData.ElementAt(0).T2Live < tempUpdateCloseData.ElementAt(0).T1Live)
                                        {
                                            CustomMessageBox.CustomMessageBox.MessageBoxResult response = CustomMessageBox.CustomMessageBox.Show(Keys.T1LIVELOW, Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                            return;
                                        }
                                    }
                                }

                                // PE needs at least one partial lot, and (next check) fewer than
                                // all available lots. With 6 available, 1 to 5 are accepted.
                                if (tempUpdateCloseData.ElementAt(0).PartialLots <= 0)
                                {
                                    // The message joins PEPartialLots, the script name and
                                    // CallClosed. Returning here leaves the earlier calls already
                                    // changed.
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult response = CustomMessageBox.CustomMessageBox.Show(Keys.PEPartialLots + tempUpdateCloseData.ElementAt(0).Script + Keys.CallClosed, Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    return;
                                }

                                // Booking exactly all the remaining lots is refused here. It is
                                // only allowed as a full close through one of the closing
                                // statuses.
                                if (tempUpdateCloseData.ElementAt(0).PartialLots == actParValue - parValue)
                                {
                                    // With 10 profit lots and 4 already taken, entering exactly 6
                                    // is refused with this message, while 1 to 5 pass.
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult response = CustomMessageBox.CustomMessageBox.Show(Keys.PEDoYouWant + (actParValue - parValue).ToString() + Constants.Exceed + cModel.ScripName, Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    return;
                                }

                                cModel.CallStatus = Constants.OPEN;
                                // For the five CallBy values in the switch below, this AWFT is
                                // replaced there. With TSK10, for example, a PE on a call that is
                                // already PE gets WTSP, because stat equals statNew.
                                cModel.ChangeStatus(Constants.AWFT);
                                cModel.CloseCallType = statNew.ToString();
                                // The partial quantity and both prices are taken from the edited
                                // row. ClosePrice and ExitPrice get the same value.
                                cModel.PartialLotsQuantity = Convert.ToString(tempUpdateCloseData.ElementAt(0).PartialLots);
                                // ClosePrice is stored as a double, while ExitPrice below is the
                                // text of that same double.
                                cModel.ClosePrice = Convert.ToDouble(tempUpdateCloseData.ElementAt(0).T1Hit);
                                cModel.ExitPrice = Convert.ToString(Convert.ToDouble(tempUpdateCloseData.ElementAt(0).T1Hit));
                                break;
                            case ResearchUtility.CloseCallStatus.PP:

                                // The PP checks are the same as those for HD and PE, including the
                                // CASH and non-CASH directions and the USETHERE and USEABOVE rules
                                // for entering T3 without T2.
                                if (cModel.Segment == "CASH")
                                {
                                    if (t1hit != 0.0f && t1hit != t2)
                                    {
                                        if (tempUpdateCloseData.ElementAt(0).T2Hit < tempUpdateCloseData.ElementAt(0).T1Live)
                                        {
                                            CustomMessageBox.CustomMessageBox.MessageBoxResult response = CustomMessageBox.CustomMessageBox.Show(Keys.T1LivePrice, Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                            return;
                                        }
                                    }
                                    if (t2l != 0.0f)
                                    {
                                        if (t1hit != 0.0f)
                                        {
                                            if (t2l != t3 && tempUpdateCloseData.ElementAt(0).T3Live < tempUpdateCloseData.ElementAt(0).T2Hit)
                                            {
                                                CustomMessageBox.CustomMessageBox.MessageBoxResult response = CustomMessageBox.CustomMessageBox.Show(Keys.T2LIVEPRICE, Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                                return;
                                            }
                                        }
                                        else
                                        {
                                            CustomMessageBox.CustomMessageBox.MessageBoxResult response = CustomMessageBox.CustomMessageBox.Show(Keys.USETHERE, Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                            return;
                                        }
                                    }
                                    if (list_t1live != 0.0f && t1 != list_t1live && tempUpdateCloseData.ElementAt(0).T2Live > tempUpdateCloseData.ElementAt(0).T1Live)
                                    {
                                        CustomMessageBox.CustomMessageBox.MessageBoxResult response = CustomMessageBox.CustomMessageBox.Show(Keys.T3LIVEPRICE, Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                        return;
                                    }
                                }
                                else
                                {
                                    if (t1hit != 0.0f && t1hit != t2)
                                    {
                                        if (tempUpdateCloseData.ElementAt(0).T2Hit > tempUpdateCloseData.ElementAt(0).T1Live)
                                        {
                                            CustomMessageBox.CustomMessageBox.MessageBoxResult response = CustomMessageBox.CustomMessageBox.Show(Keys.T1LIVEHI, Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                            return;
                                        }
                                    }
                                    if (t2l != 0.0f)
                                    {
                                        if (t1hit != 0.0f)
                                        {
                                            if (tempUpdateCloseData.ElementAt(0).T3Live > tempUpdateCloseData.ElementAt(0).T2Hit)
                                            {
                                                CustomMessageBox.CustomMessageBox.MessageBoxResult response = CustomMessageBox.CustomMessageBox.Show(Keys.T2LIVELOW, Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                                return;
                                            }
                                        }
                                        else
                                        {
                                            CustomMessageBox.CustomMessageBox.MessageBoxResult response = CustomMessageBox.CustomMessageBox.Show(Keys.USEABOVE, Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                            return;
                                        }
                                    }
                                    if (list_t1live != 0.0f && list_t1live != t1)
                                    {
                                        if (tempUpdateCloseData.ElementAt(0).T2Live < tempUpdateCloseData.ElementAt(0).T1Live)
                                        {
                                            CustomMessageBox.CustomMessageBox.MessageBoxResult response = CustomMessageBox.CustomMessageBox.Show(Keys.T1LIVELOW, Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                            return;
                                        }
                                    }
                                }

                                // PP needs at least one partial lot on the row. Zero or a negative
                                // value shows PPartialLots with the script name.
                                if (tempUpdateCloseData.ElementAt(0).PartialLots <= 0)
                                {
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult response = CustomMessageBox.CustomMessageBox.Show(Keys.PPartialLots + tempUpdateCloseData.ElementAt(0).Script + Keys.CallClosed, Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    return;
                                }

                                // Same rule as PE: at least one partial lot and not all of them.
                                // For example, with 10 profit lots and 4 taken, 6 is rejected and
                                // 1 to 5 pass.
                                if (tempUpdateCloseData.ElementAt(0).PartialLots == actParValue - parValue)
                                {
                                    // This message uses DoYouWant where the PE path uses
                                    // PEDoYouWant, and the rest of the text is built the same way.
                                    CustomMessageBox.CustomMessageBox.MessageBoxResult response = CustomMessageBox.CustomMessageBox.Show(Keys.DoYouWant + (actParValue - parValue).ToString() + Constants.Exceed + cModel.ScripName, Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    return;
                                }

                                cModel.CallStatus = Constants.OPEN;
                                // As in the PE path, the CallBy switch below replaces this AWFT
                                // for the five CallBy values it lists.
                                cModel.ChangeStatus(Constants.AWFT);
                                cModel.CloseCallType = statNew.ToString();
                                cModel.PartialLotsQuantity = Convert.ToString(tempUpdateCloseData.ElementAt(0).PartialLots);
                                cModel.ClosePrice = Convert.ToDouble(tempUpdateCloseData.ElementAt(0).T1Hit);
                                cModel.ExitPrice = Convert.ToString(Convert.ToDouble(tempUpdateCloseData.ElementAt(0).T1Hit));
                                break;
                        }

                        // callBy is read again here because the closing-status case is the only
                        // branch that assigned it earlier.
                        callBy = callModel.RecommendedBy;
                        // A CallBy outside these five values skips the switch. The call then keeps
                        // whatever ChangeStatus its status branch set, which is none at all for HD
                        // or for an unlisted new status.
                        switch (callBy)
                        {
                            case Constants.Farhan:
                            case Constants.TSK07:
                            case Constants.TSK08:
                                // For these CallBy values, AWFT is set when a target, the volume
                                // or a non-HD status change was made. Otherwise WTSP is set.
                                // VolumeSetup is compared as a whole number after parsing it as a
                                // double, so "50.0" equals 50.
                                if (t2 != t1hit || t3 != t2l || t1 != list_t1live || Convert.ToInt64(Convert.ToDouble(cModel.VolumeSetup)) != tempUpdateCloseData.ElementAt(0).VolumeSetup || (stat != statNew && statNew != ResearchUtility.CloseCallStatus.HD))
                                {
                                    // For example, if only VolumeSetup changed, from "50" to 75,
                                    // then 50 != 75 and the call gets AWFT. Convert.ToInt64 rounds
                                    // to the nearest whole number with halves going to even, so a
                                    // stored "50.5" compares as 50 and "51.5" as 52.
                                    cModel.ChangeStatus(Constants.AWFT);
                                }
                                else
                                {
                                    // WTSP here also replaces the AWFT set by PE, PP or a close.
                                    // This happens when no target or volume was edited and the new
                                    // status equals the current one, for example EX to EX.
                                    cModel.ChangeStatus(Constants.WTSP);
                                }
                                break;
                            case Constants.TSK10:
                            case Constants.TSK11:
                                // For TSK10 and TSK11 only a status change (other than to HD)
                                // leads to AWFT, because edited targets are not compared. Any
                                // other CallBy keeps whatever ChangeStatus the switch above set.
                                if (stat != statNew && statNew != ResearchUtility.CloseCallStatus.HD)
                                {
                                    // For example, moving a call from PP to PE sets AWFT here.
                                    cModel.ChangeStatus(Constants.AWFT);
                                }
                                else
                                {
                                    // For example, a call that stays at PE, or that moves to HD,
                                    // gets WTSP whatever targets were edited.
                                    cModel.ChangeStatus(Constants.WTSP);
                                }
                                break;
                        }

                        // The edited targets are written back into the Min fields with the same
                        // column swap as above: T2Hit goes to T2Min, T3Live goes to T3Min, and
                        // T2Live goes to T1Min.
                        cModel.T2Min = t1hit.ToString();
                        // Float ToString writes 105 as "105". A cell that failed to parse is
                        // written as "0", which replaces the stored value.
                        cModel.T3Min = t2l.ToString();
                        cModel.T1Min = list_t1live.ToString();

                        // VolumeSetup is stored as the text of a double. For example, a lot size
                        // of 50 becomes "50".
                        cModel.VolumeSetup = Convert.ToString(Convert.ToDouble(tempUpdateCloseData.ElementAt(0).VolumeSetup));
                    }
                }

                // isHDPresent is true only when some row had ET and the user confirmed. A null
                // result means no mail is sent.
                List<string> mailIds = callModel.ExitCall(isHDPresent);
                // MailAlert runs only when ExitCall returned a list. An empty list is still passed
                // on.
                if (mailIds != null) {
                    MailAlert(mailIds);
                }

                // Busy is cleared only on the success path. It stays as it was after any
                // validation return or exception.
                GeneralEvents.Reference.SetBusy(this, Busy.Research, false);
            }
            catch (Exception ex) {
                // Exceptions from Enum.Parse, Convert, null rows, the ItemsSource cast or ExitCall
                // end up here and are not rethrown. Any changes already made to callModel stay in
                // place.
                GeneralEvents.Reference.OnException(MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Method for trigger Mail
        /// </summary>
        /// <param name="e"></param>
        private void MailAlert(List<string> e) {
            // The null check keeps a raise with no subscribers from throwing. Handlers receive
            // this control and the list exactly as ExitCall returned it.
            if (OnResearchCall != null) {
                OnResearchCall(this, e);
            }
        }

        private void gvDetail_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {

        }
    }
}
