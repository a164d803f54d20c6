/*
 * Drives the admin report screen: it switches panels and buttons for the selected report kind,
 * fills the search lookup for the chosen request type, and builds and sends an admin report
 * request. DisplayAdminView hides a shared set of panels, then shows the ones for the selected
 * index. BindSearchFieldCombo picks the lookup's item source from cmbAdminRequestType's selected
 * text. ExecuteAdminReport reads the controls into shared fields and validates them. It then
 * reloads a saved binary report for the same key and exchange date, asks only for rows newer than
 * the loaded data, starts a 500 ms timer and sends the request. ReportHandlingProcessStart,
 * ReportRequestID and the DataTables are shared with the rest of the partial class.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Timers;
using System.Windows;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.AdminReport
{
    public partial class AdminReportRep
    {
        #region UI functions

        /// <summary>
        ///     Display Admin report window according to the radio button selection change
        /// </summary>
        /// <param name="selectedIndex"></param>
        private void DisplayAdminView(int selectedIndex)
        {
            // Any exception is logged with the method name and stack trace, and the screen is left
            // in whatever partial state it had reached.
            try
            {
                // Reset step: every optional panel is hidden first, so each case below only turns
                // on what it needs; without it, panels from the previous selection would stay on
                // screen. Hidden keeps the layout space of the position range panel, Collapsed
                // gives it up.
                spExceptionPositionRange.Visibility = Visibility.Hidden;
                stkException.Visibility = Visibility.Collapsed;
                stkDematCombo.Visibility = Visibility.Collapsed;
                stkDematText.Visibility = Visibility.Collapsed;
                LeftPanelHoldingDetails.Visibility = Visibility.Collapsed;
                // Row 1 shrinks to a tiny star share rather than zero, and row 2 to zero pixels.
                RowGrid1Height.Height = new GridLength(0.0001, GridUnitType.Star);
                RowGrid2Height.Height = new GridLength(0, GridUnitType.Pixel);

                spAdminReportGridView.Visibility = Visibility.Visible;

                //Common visibility
                stkDesign.Visibility = Visibility.Visible;
                StackPanel3.Visibility = Visibility.Visible;

                //Grid visibility revert to original state
                spAdminReportMainGridView.Visibility = Visibility.Collapsed;
                RequestType.Visibility = Visibility.Collapsed;
                Grid3.Visibility = Visibility.Collapsed;
                Grid1.Visibility = Visibility.Collapsed;
                Grid4.Visibility = Visibility.Collapsed;
                StackPanel4.Visibility = Visibility.Collapsed;
                Grid2.Visibility = Visibility.Collapsed;
                stkButtons.Visibility = Visibility.Collapsed;
                spAdminReportChild.Visibility = Visibility.Collapsed;
                btnExceptions.Visibility = Visibility.Collapsed;

                // Indexes 0 to 6 map to report kinds; any other index leaves only the reset state
                // and the common panels visible.
                switch (selectedIndex)
                {
                    //Admin report
                    case 0:

                        stkDematText.Visibility = Visibility.Visible;
                        spAdminReportMainGridView.Visibility = Visibility.Visible;
                        StackPanel4.Visibility = Visibility.Visible;
                        // btnReset is not part of the reset block, so each case sets it
                        // explicitly.
                        btnReset.Visibility = Visibility.Visible;
                        spAdminReportChild.Visibility = Visibility.Visible;
                        stkButtons.Visibility = Visibility.Visible;
                        btnSpecialTiming.Content = "Special Timing";
                        btnFetch.Content = "Fetch";
                        btnExport.Content = "Export";
                        btnExportBal.Content = "Export Balance";
                        // The exceptions button appears only when the current session has a
                        // positive count of exception configuration entries.
                        if (ExceptionSettingsDb.GetExceptionConfigurationEntryForCurrentSession() > 0)
                        {
                            btnExceptions.Visibility = Visibility.Visible;
                            btnExceptions.ToolTip = "AdminReportExceptionAcknowlegement";
                        }
                        Grid4.Visibility = Visibility.Collapsed;

                        break;

                    //Admin report balance
                    case 1:

                        StackPanel4.Visibility = Visibility.Visible;
                        spAdminReportMainGridView.Visibility = Visibility.Visible;
                        stkButtons.Visibility = Visibility.Visible;
                        btnReset.Visibility = Visibility.Visible;

                        // SelectedItem.ToString() throws if nothing is selected; that exception is
                        // caught and logged below. For the three HOLD request types the position
                        // range panel is shown with an Apply button, and the early break skips the
                        // demat combo. Every other type shows the demat combo instead.
                        if (cmbAdminRequestType.SelectedItem.ToString() == "HOLDING FIFO" ||
                            cmbAdminRequestType.SelectedItem.ToString() == "HOLD&CALC FIFO" ||
                            cmbAdminRequestType.SelectedItem.ToString() == "HOLD&CALC AVG")
                        {
                            stkException.Visibility = Visibility.Visible;
                            btnExceptionApply.Content = "Apply";
                            btnExceptionClear.Visibility = Visibility.Hidden;
                            txtExceptionRange.Text = "Position Range";
                            spExceptionPositionRange.Visibility = Visibility.Visible;
                            break;
                        }
                        stkDematCombo.Visibility = Visibility.Visible;
                        break;

                    //Admin Missing View
                    case 2:

                        Grid3.Visibility = Visibility.Visible;
                        StackPanel4.Visibility = Visibility.Visible;
                        stkButtons.Visibility = Visibility.Visible;
                        btnReset.Visibility = Visibility.Visible;
                        spExceptionPositionRange.Visibility = Visibility.Visible;
                        RequestType.Visibility = Visibility.Visible;
                        // The same position range panel is reused here, labelled Show and with its
                        // Clear button visible.
                        btnExceptionApply.Content = "Show";
                        btnExceptionClear.Visibility = Visibility.Visible;
                        txtExceptionRange.Text = "Position Range";
                        break;

                    //Ledger report
                    case 3:

                        // The ledger layout hides StackPanel3 and the reset button, and shows the
                        // three grids plus print.
                        StackPanel3.Visibility = Visibility.Collapsed;
                        stkButtons.Visibility = Visibility.Visible;
                        btnReset.Visibility = Visibility.Collapsed;
                        Grid1.Visibility = Visibility.Visible;
                        Grid4.Visibility = Visibility.Visible;
                        Grid2.Visibility = Visibility.Visible;
                        StackPanel4.Visibility = Visibility.Visible;
                        btnPrint.Visibility = Visibility.Visible;
                        break;

                    //Contract Note and Contractwise Non-traded
                    case 4:
                    // Indexes 4 and 5 share one layout.
                    case 5:

                        LeftPanelHoldingDetails.Visibility = Visibility.Visible;
                        StackPanel3.Visibility = Visibility.Collapsed;
                        stkButtons.Visibility = Visibility.Visible;
                        btnReset.Visibility = Visibility.Visible;
                        StackPanel4.Visibility = Visibility.Visible;
                        btnPrint.Visibility = Visibility.Visible;
                        break;

                    //CNWise Non-traded
                    case 6:

                        // Same layout as 4 and 5, except the reset button is collapsed.
                        LeftPanelHoldingDetails.Visibility = Visibility.Visible;
                        StackPanel3.Visibility = Visibility.Collapsed;
                        stkButtons.Visibility = Visibility.Visible;
                        btnReset.Visibility = Visibility.Collapsed;
                        StackPanel4.Visibility = Visibility.Visible;
                        btnPrint.Visibility = Visibility.Visible;
                        break;
                }
            }
            catch (Exception ex)
            {
                LogException(string.Concat("DisplayAdminView : ", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        ///     Bind User or DematId search field combo/dropdown
        /// </summary>
        /// <param name="selectedIndex"></param>
        private void BindSearchFieldCombo(int selectedIndex)
        {
            try
            {
                // The source is cleared and the value set to the all marker first. A request type
                // matching none of the cases then leaves an empty lookup showing all.
                lookupSearchFilter.ItemsSource = null;
                lookupSearchFilter.EditValue = LookupConstants.ALL_TXT;
                // Index 2 forces the request type to HOLDING FIFO before the switch, so that view
                // always gets the contract search fields.
                if (selectedIndex == 2)
                {
                    cmbAdminRequestType.SelectedItem = "HOLDING FIFO";
                }

                // There is no default case: unmatched text keeps the null item source set above.
                switch (cmbAdminRequestType.SelectedItem.ToString())
                {
                    case "HOLDING FIFO":

                        lookupSearchFilter.ItemsSource = _userContractSearchFields;
                        break;

                    case "HOLD&CALC FIFO":

                        lookupSearchFilter.ItemsSource = _userNseCashSearchFields;
                        break;

                    case "HOLD&CALC AVG":

                        lookupSearchFilter.ItemsSource = _userNseFnoSearchFields;
                        break;

                    case HoldAdminReport.HoldAdminConstants.BSE_CASH:

                        lookupSearchFilter.ItemsSource = _userBseCashSearchFields;
                        break;

                    case HoldAdminReport.HoldAdminConstants.BSE_FNO:

                        lookupSearchFilter.ItemsSource = _userBseFnoSearchFields;
                        break;

                    case HoldAdminReport.HoldAdminConstants.MCDEX:

                        lookupSearchFilter.ItemsSource = _userMcdexSearchFields;
                        break;

                    case HoldAdminReport.HoldAdminConstants.NCDEX:

                        lookupSearchFilter.ItemsSource = _userNcdexSearchFields;
                        break;

                    case HoldAdminReport.HoldAdminConstants.MCX:

                        lookupSearchFilter.ItemsSource = _userMcxSearchFields;
                        break;

                    case HoldAdminReport.HoldAdminConstants.NG_REV:

                        lookupSearchFilter.ItemsSource = _userNgRevSearchFields;
                        break;
                }

                // Takes the lookup's inner grid, makes it read-only and widens its first column to
                // 210. If the grid has no columns, the index throws and the exception is logged.
                _adminReportChild = lookupSearchFilter.GetGridControl();
                if (_adminReportChild != null)
                {
                    _adminReportChild.View.AllowEditing = false;
                    _adminReportChild.Columns[0].Width = 210d;
                }
            }
            catch (Exception ex)
            {
                LogException(string.Concat("BindSearchFieldCombo : ", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        ///     Function to Select the Request Type
        /// </summary>
        private void SelectAdminReportRequestType()
        {
            try
            {
                // Caches the selected request type text. ExecuteAdminReport later joins it to
                // ReportTransactionCode to form the key it removes from _dictReportList. A null
                // selection throws and is logged.
                _adminReportRequestType = cmbAdminRequestType.SelectedItem.ToString();
            }
            catch (Exception ex)
            {
                LogException(string.Concat("SelectAdminReportRequestType : ", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        ///     Method for holding trade and Transaction details
        /// </summary>
        /// <param name="varWhichRadioIsChecked"></param>
        private void ExecuteAdminReport(string varWhichRadioIsChecked)
        {
            // Unlike the other methods here, failures go to the general exception window rather
            // than LogException.
            try
            {
                //if Report is already getting processed, confirms user about required action
                if (ReportHandlingProcessStart)
                {
                    // Cancel leaves the running report untouched and returns. OK commits pending
                    // tree edits, records the current request id as PreviousRequestedID and stops
                    // the report, then goes on to build a new one.
                    if (CustomMessageBox.CustomMessageBox.Show("Alert", "Report is getting processed, do you want to stop and reprocess ", CustomMessageBox.CustomMessageBox.MessageBoxButton.OKCancel, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Cancel)
                        return;

                    bool isAllGroupRefreshed = tvAdminReport.CommitEditing();
                    // This must happen before ReportRequestID is cleared below, or the running id
                    // would be lost.
                    PreviousRequestedID = ReportRequestID;
                    StopReport();
                }

                //Initialize
                #region Initialize

                string sString = string.Empty;
                string sStatus = string.Empty;
                // Per-request state is reset. _selectedUserId stays empty and is sent as UserIds.
                _selectedUserId = string.Empty;
                ReportTransactionCode = string.Empty;
                ReportRequestID = string.Empty;
                _selectedUserCategory = cmbUserType.Text;
                _selectedUserSearchField = cmbAdminRequestType.Text;
                // Stores the user type index as text, e.g. "0" for the first entry.
                _selectedUserSearchKey = cmbUserType.SelectedIndex.ToString();
                _selectedDematTypeCode = xcboxDematType.Text;

                // The all marker or empty text clears both demat fields. Any other text is split
                // on '-': "A-B" gives field "A" and key "B", and only the key goes into the
                // request. Text with no '-' throws on index 1, which is caught below.
                if (_selectedDematTypeCode == LookupConstants.ALL_TXT || string.IsNullOrEmpty(_selectedDematTypeCode))
                {
                    _selectedDematSearchField = string.Empty;
                    _selectedDematSearchKey = string.Empty;
                }
                else
                {
                    _selectedDematSearchField = _selectedDematTypeCode.Split('-')[0];
                    _selectedDematSearchKey = _selectedDematTypeCode.Split('-')[1];
                }
                _typedUpfrontExposureText = cboxUpfrontExposure.Text;
                _selectedTransactionType = string.Empty;

                // Maps the lookup text to the transaction type and upfront exposure fields, which
                // feed UserSearchKey and the exposure filter.
                switch (_selectedUserSearchField)
                {
                    case "HOLDING FIFO":
                    case "HOLD&CALC FIFO":
                    case "HOLD&CALC AVG":
                        // For the three HOLD types, the all marker empties both fields; any other
                        // text becomes both the transaction type and the upfront exposure.
                        _selectedTransactionType = lookupSearchFilter.Text;
                        if (_selectedTransactionType == LookupConstants.ALL_TXT)
                        {
                            _selectedTransactionType = string.Empty;
                            _selectedUpfrontExposure = string.Empty;
                        }
                        else
                        {
                            _selectedUpfrontExposure = _selectedTransactionType;
                        }
                        break;
                    case HoldAdminReport.HoldAdminConstants.BSE_CASH:
                    case HoldAdminReport.HoldAdminConstants.BSE_FNO:
                    case HoldAdminReport.HoldAdminConstants.MCDEX:
                    case HoldAdminReport.HoldAdminConstants.NCDEX:
                    case HoldAdminReport.HoldAdminConstants.MCX:
                    case HoldAdminReport.HoldAdminConstants.NG_REV:
                        // For the exchange types, the all marker empties both fields. Other
                        // non-empty text clears the transaction type and sets upfront exposure to
                        // the trimmed request type followed directly by the lookup text. Empty
                        // text leaves upfront exposure at its previous value.
                        _selectedTransactionType = lookupSearchFilter.Text;
                        if (_selectedTransactionType == LookupConstants.ALL_TXT)
                        {
                            _selectedTransactionType = string.Empty;
                            _selectedUpfrontExposure = string.Empty;
                        }
                        else if (!string.IsNullOrEmpty(lookupSearchFilter.Text))
                        {
                            _selectedTransactionType = string.Empty;
                            _selectedUpfrontExposure = string.Concat(cmbAdminRequestType.Text.Trim(), lookupSearchFilter.Text);
                        }
                        break;
                    default:
                        // Unknown request types pass the raw lookup text and leave upfront
                        // exposure as it was.
                        _selectedTransactionType = lookupSearchFilter.Text;
                        break;
                }

                // The status constant becomes the suffix of the request id built below.
                sString = LookupConstants.CONTRACT_NOTE_STATUS;
                sStatus = string.Empty;
                //if there is an error in validation, leave here
                if (!ValidateAdminReportRequest(varWhichRadioIsChecked))
                    return;

                #endregion

                //Reload the report saved for the current request
                #region Load saved report

                gridUpfrontExposure.ItemsSource = null;
                // The grid is emptied, and the record count shows "Loading" until results arrive;
                // the count written first is overwritten at once.
                txtRecordCount.Text = gridUpfrontExposure.VisibleRowCount.ToString();
                txtRecordCount.Text = "Loading";
                // The request id is the transaction code followed by the status constant.
                ReportRequestID = string.Concat(ReportTransactionCode, sString);

                // The path is the admin report folder, then user id, "_", report key, "-", then
                // the exchange date as two-digit day, two-digit month and four-digit year joined
                // by "_", then ".dat". This ties the cache to one user, key and trading day.
                string reportFilePath = string.Concat(new string[]
                {
                    FoldersPath.Reference.AdminReportPath,
                    Constants.UserID,
                    "_",
                    GetReportKey(),
                    "-",
                    Constants.ExchangeTime.Day.ToString("00"),
                    "_",
                    Constants.ExchangeTime.Month.ToString("00"),
                    "_",
                    Constants.ExchangeTime.Year.ToString("0000"),
                    ".dat"
                });

                // The file holds a dictionary keyed by report key. If this key is absent, the
                // indexer throws KeyNotFoundException and the whole request ends in the catch
                // block.
                if (File.Exists(reportFilePath))
                {
                    Dictionary<string, HoldAdminReportInfo> savedReports = null;
                    HoldAdminReportInfo savedReportInfo;
                    using (Stream stream = File.Open(reportFilePath, FileMode.Open, FileAccess.Read))
                    {
                        // The dictionary is deserialized with BinaryFormatter, and the using block
                        // disposes the stream.
                        savedReports = (Dictionary<string, HoldAdminReportInfo>)new BinaryFormatter().Deserialize(stream);
                        stream.Close();
                    }
                    savedReportInfo = savedReports[GetReportKey()];
                    // Saved tables are loaded only for the first user type. For other types the
                    // file is read but its contents are not applied.
                    if (cmbUserType.SelectedIndex == 0)
                    {
                        // Rows, constraints and columns are cleared before Merge, so the schema
                        // comes from the saved copy instead of mixing with the previous one.
                        // Copy() keeps the saved tables separate from the live ones. The child
                        // temp table is always cleared, but the child table only when a saved
                        // child exists.
                        _dtAdminReport.Rows.Clear();
                        _dtAdminReport.Constraints.Clear();
                        _dtAdminReport.Columns.Clear();
                        _dtAdminReportChildTemp.Rows.Clear();
                        _dtAdminReportChildTemp.Constraints.Clear();
                        _dtAdminReportChildTemp.Columns.Clear();
                        _dtAdminReport.Merge(savedReportInfo.dtReport.Copy());
                        if (savedReportInfo.dtChildBktReport != null)
                        {
                            _dtAdminReportChild.Rows.Clear();
                            _dtAdminReportChild.Constraints.Clear();
                            _dtAdminReportChild.Columns.Clear();
                            _dtAdminReportChild.Merge(savedReportInfo.dtChildBktReport.Copy());
                        }
                        if (savedReportInfo.dtReportChildTemp != null)
                        {
                            _dtAdminReportChildTemp.Merge(savedReportInfo.dtReportChildTemp.Copy());
                        }
                    }
                }

                #endregion

                //Send Report Request to Admin
                //Collect the admin report request and send report request to holding admin
                #region Collect Request and send to process in the service end

                AdminReportRequest adminReqObject;

                // The header carries the session id, transaction code, request id, sender type
                // "A", empty location, company and sub ids, and the status constant. The request
                // body adds user and login id, demat key, transaction type as UserSearchKey, and
                // the empty user id list.
                OrderReportHeader orderReportHead = new OrderReportHeader
                {
                    SenderSessionId = Constants.SessionID.ToString(),
                    TranCode = ReportTransactionCode,
                    ReqId = ReportRequestID,
                    SenderType = "A",
                    SenderLocationId = "",
                    SenderCompId = "",
                    SenderSubId = "",
                    Status = LookupConstants.CONTRACT_NOTE_STATUS
                };

                //Collect data and send holding admin report request
                adminReqObject = new AdminReportRequest
                {
                    orderHead = orderReportHead,
                    UserID = Constants.UserID,
                    LoginID = Constants.UserID,
                    DematSearchKey = _selectedDematSearchKey,
                    dataGridTypes = sStatus,
                    ExchangeTime = string.Empty,
                    UserSearchKey = _selectedTransactionType,
                    UserIds = _selectedUserId
                };

                #endregion

                //Ask the service only for the changes after the last received update
                #region Special timing

                if (_dtAdminReport.Rows.Count > 0 && _dtAdminReport.Columns.Contains("LastUpdatedTime"))
                {
                    // Incremental fetch: the latest LastUpdatedTime in the loaded rows is sent as
                    // ExchangeTime. It is formatted as day, abbreviated month name, four-digit
                    // year and 24-hour time, and the special timing prompt flag is set.
                    DateTime lastUpdatedTime = Convert.ToDateTime(_dtAdminReport.Compute("MAX(LastUpdatedTime)", ""));
                    string exchangeTime = lastUpdatedTime.ToString("dd-MMM-yyyy HH:mm:ss");
                    adminReqObject.ExchangeTime = exchangeTime;
                    _isSpecialTimingPrompt = true;
                }
                else
                {
                    // An empty ExchangeTime means there is no loaded data to build on, so the full
                    // report is requested.
                    adminReqObject.ExchangeTime = string.Empty;
                    _isSpecialTimingPrompt = false;
                }

                #endregion

                //Upfront exposure filter
                #region Upfront exposure filter

                if (_selectedUserCategory == "EXPOSURE")
                {
                    // For the EXPOSURE category, both branches need a value when the field name
                    // contains VALUE. The filter is the column name, the condition and the value
                    // joined with no separator: Limit with ">" and "1000" gives "LIMIT_AMT>1000"
                    // in the advanced branch and "Limit>1000" in the simple one.
                    if (IsAdvancedFilter())
                    {
                        if (cborSearchField.Text.ToUpper().Contains("VALUE"))
                        {
                            if (string.IsNullOrEmpty(txtRightUpfrontExposure.Text))
                            {
                                CustomMessageBox.CustomMessageBox.Show("Admin Report", AdminReportCommon.GetBlankValueMessage(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                                // The process flag is cleared before returning, so the next call
                                // will not prompt about a running report.
                                ReportHandlingProcessStart = false;
                                return;
                            }
                        }
                        switch (cborSearchField.Text)
                        {
                            case "Limit":
                                adminReqObject.UpfrontExposureFilter = string.Concat("LIMIT_AMT", cboxCondition.Text, txtRightUpfrontExposure.Text);
                                break;
                            case "Margin":
                                adminReqObject.UpfrontExposureFilter = string.Concat("MARGIN_AMT", cboxCondition.Text, txtRightUpfrontExposure.Text);
                                break;
                            case "Exposure":
                                adminReqObject.UpfrontExposureFilter = string.Concat("Exposure", cboxCondition.Text, txtRightUpfrontExposure.Text);
                                break;
                            default:
                                adminReqObject.UpfrontExposureFilter = string.Empty;
                                break;
                        }
                    }
                    else
                    {
                        // The simple filter supports only Limit and Margin; any other field gives
                        // an empty filter.
                        if (cborSearchField.Text.ToUpper().Contains("VALUE"))
                        {
                            if (string.IsNullOrEmpty(txtRightUpfrontExposure.Text))
                            {
                                CustomMessageBox.CustomMessageBox.Show("Admin Report", AdminReportCommon.GetBlankValueMessage(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);
                                ReportHandlingProcessStart = false;
                                return;
                            }
                        }
                        switch (cborSearchField.Text)
                        {
                            case "Limit":
                                adminReqObject.UpfrontExposureFilter = string.Concat("Limit", cboxCondition.Text, txtRightUpfrontExposure.Text);
                                break;
                            case "Margin":
                                adminReqObject.UpfrontExposureFilter = string.Concat("Margin", cboxCondition.Text, txtRightUpfrontExposure.Text);
                                break;
                            default:
                                adminReqObject.UpfrontExposureFilter = string.Empty;
                                break;
                        }
                    }
                }
                else if (_selectedUserCategory != "ALL USERS")
                {
                    // Categories other than EXPOSURE and ALL USERS send a null filter; ALL USERS
                    // leaves the filter unset.
                    adminReqObject.UpfrontExposureFilter = null;
                }

                #endregion

                // Any cached entry for this transaction code and request type is removed before
                // the new response comes in.
                if (_dictReportList.ContainsKey(string.Concat(ReportTransactionCode, _adminReportRequestType)))
                {
                    _dictReportList.Remove(string.Concat(ReportTransactionCode, _adminReportRequestType));
                }

                // The report flags are reset and the progress bar starts at 0 of 100.
                ReportData.isAdminRptColumn = true;
                ReportData.isAdminRptCompleted = false;
                _lastReportStatus = string.Empty;
                ShowProgressBar(0, 100, 0);

                // Instantiate the timer
                tmReport = new Timer();
                tmReport.Interval = 500;
                _exceptionTime = DateTime.Now;
                tmReport.Elapsed += tmReport_Elapsed;
                tmReport.Start();

                //Start the process
                _dictReportNumber.Clear();
                // The flag is set before sending, so a second call during processing hits the
                // prompt at the top. The request is sent as its ToString() text.
                ReportHandlingProcessStart = true;
                SendAdminReportRequest(adminReqObject.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.onExceptionWindow(this, string.Concat("ExecuteAdminReport : ", ex.Message, ex.StackTrace));
            }
        }

        #endregion
    }
}
