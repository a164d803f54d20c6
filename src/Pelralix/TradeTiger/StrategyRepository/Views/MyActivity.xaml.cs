/*
 * Shows a user's strategy activity as a drill-down report. The user picks a period, strategy, call
 * type and report type, and the control raises OnDetailRequest with a pipe-delimited query built
 * by GetConditions1, leaving the fetch to whoever handles that event. Replies come back through
 * StrategyMasterDatas.OnStrategyMyActivity into activity_Response, which uses requestLevel to
 * decide which collection the parsed rows go into. Level 0 fills the summary list, level 1 the
 * strategy reports under an expanded summary row, level 2 the calls under an expanded strategy
 * report or the two-column trade list, and level 3 the strategy calls under a call. The fields
 * summary, strategyrpt and calls hold the row awaiting data, so each request sets requestLevel and
 * its target before raising the event, and only one pending request is tracked at a time.
 */
#region References

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.StrategyRepository.Views;
using System.Windows.Threading;
using System.Linq;
using System.Globalization;

using Pelralix.TradeTiger.CustomMessageBox;

#endregion References

namespace Pelralix.TradeTiger.StrategyRepository.Views
{
   
    public partial class MyActivity : UserControl
    {
        #region Variables
        /// <summary>
        /// Appended to the client code as ClientCode:ProductID in every request string built by
        /// GetConditions1.
        /// </summary>
        public readonly int ProductID;
        private Activity activity = null;
        private Summary summary = null;
        private StrategyReport strategyrpt = null;
        private Calls calls = null;
        /// <summary>
        /// Level of the request awaiting a reply: 0 summary, 1 strategy reports, 2 calls, 3
        /// strategy calls; -1 means none is pending, and activity_Response resets it to -1 after
        /// handling any reply.
        /// </summary>
        private int requestLevel = -1;
        /// <summary>
        /// Signature of OnDetailRequest; the string is the pipe-delimited query from
        /// GetConditions1, sometimes with a strategy ID appended.
        /// </summary>
        public delegate void OnDetaiRequestHanlder(string data);

        /// <summary>
        /// Three-letter month abbreviations packed back to back, so an abbreviation's index divided
        /// by 3 gives its zero-based month, as ConvertMonthToInteger uses.
        /// </summary>
        private static string strMonth = "JanFebMarAprMayJunJulAugSepOctNovDec";

        private List<Alerts> lstAlerts = new List<Alerts>();
        private List<Calls> lstCalls = new List<Calls>();
        private List<StrategyReport> lstReport = new List<StrategyReport>();
        /// <summary>
        /// Seeds activity.LstSummary in the constructor with a copy of its contents, which is empty
        /// at that point.
        /// </summary>
        private List<Summary> lstSummary = new List<Summary>();
        private List<StrategyCall> lstStrategyCall = new List<StrategyCall>();

        #endregion Variables

        #region Constructor

        public MyActivity(int productID)
        {

            try
            {
                this.ProductID = productID;
                InitializeComponent();
                cboPeriod.SelectedIndex = 0;
                DateTime sysdate = Constants.ExchangeTime;


                // Fills both month boxes with the first three letters of each current-culture
                // month name, so index 0 is January and SelectedIndex equals the month minus 1.
                for (int i = 1; i < 13; i++)
                {

                    int a = cboFromMonth.Items.Add(DateTimeFormatInfo.CurrentInfo.GetMonthName(i).Substring(0, 3));
                    int a1 = cboToMonth.Items.Add(DateTimeFormatInfo.CurrentInfo.GetMonthName(i).Substring(0, 3));

                }

                cboFromMonth.SelectedIndex = sysdate.Month - 1;
                cboToMonth.SelectedIndex = sysdate.Month - 1;

                int year = sysdate.Year;
                // Years run from 2014 up to and including the current exchange year in ascending
                // order; btnView_Click relies on that order when it compares SelectedIndex values
                // as years.
                for (int i = 2014; i < year + 1; i++)
                {
                    int a = cboFromYear.Items.Add(i.ToString());
                    int a1 = cboToYear.Items.Add(i.ToString());
                }

                // Selects the current year by its text, which the loop above always adds.
                this.cboToYear.SelectedIndex = this.cboToYear.Items.IndexOf(sysdate.Year.ToString());
                this.cboFromYear.SelectedIndex = this.cboFromYear.Items.IndexOf(sysdate.Year.ToString());

                // The root model: LstSummary receives level-0 replies and LstTrade.LstCalls
                // receives the two-column trade report.
                activity = new Activity { LstSummary = new ObservableCollection<Summary>(this.lstSummary), LstTrade = new StrategyReport { LstCalls = new ObservableCollection<Calls>() } };

                // Every reply for this view arrives through this handler; which collection it
                // fills depends on requestLevel at the time the queued work runs.
                StrategyMasterDatas.OnStrategyMyActivity += new OnStrategyMyActivityHanlder(activity_Response);

                cboStrategy.DisplayMemberPath = StrategyReportFunctions.StrategyObj.StrategyName.Name;
                cboStrategy.SelectedValuePath = StrategyReportFunctions.StrategyObj.StrategyID.Name;
                List<StrategyMaster> strategyList = new List<StrategyMaster>(StrategyMasterDatas.Reference.GetStrategy());
                // An [All] entry with ID 0 is put first; GetConditions1 sends SelectedValue as it
                // is, so choosing it sends 0 as the strategy.
                strategyList.Insert(0, new StrategyMaster(new StrategyData { StrategyId = 0, StrategyName = "[All]" }));
                this.cboStrategy.ItemsSource = strategyList;

                cboCalltype.DisplayMemberPath = StrategyCallFunctions.StrategyCallObj.Name.Name;
                cboCalltype.SelectedValuePath = StrategyCallFunctions.StrategyCallObj.CallType.Name;

                List<Asset> strategyCallList = new List<Asset>(StrategyMasterDatas.Reference.GetSegment());
                Asset strategyCall = new Asset();
                strategyCall.CallType = 0;
                strategyCall.Name = "[All]";
                // The same kind of [All] entry with call type 0 heads the segment list; the
                // selected value is passed to StrategyManager.Instance.GetCallTypes when the query
                // is built.
                strategyCallList.Insert(0, strategyCall);
                this.cboCalltype.ItemsSource = strategyCallList;

                cboStrategy.SelectedIndex = 0;
                cboCalltype.SelectedIndex = 0;
                cboRptType.SelectedIndex = 0;


                // Column 0 starts with a time mask; activity_Response switches it between the time
                // and date masks, with a matching header, on each level-0 reply.
                TextEditSettings settings = new TextEditSettings();
                settings.Mask = "#00:00AM|PM";
                settings.MaskType = MaskType.DateTime;
                settings.AllowExpandTextBox = true;
                this.grdMyActivity.Columns[0].EditSettings = settings;

                CultureInfo culture = new CultureInfo(Constants.AppCulterInfo.Name);
                culture.DateTimeFormat.LongDatePattern = "dd/MM/yyyy";
                // A fresh DateTimeFormatInfo replaces the culture's whole date format, so the date
                // editors use its patterns with LongDatePattern set to dd/MM/yyyy rather than the
                // app culture's other date settings.
                DateTimeFormatInfo info = new DateTimeFormatInfo();
                info.LongDatePattern = "dd/MM/yyyy";
                culture.DateTimeFormat = info;

                this.txtFromDate.MaskCulture = culture;
                this.txtToDate.MaskCulture = culture;

                // Day and month are both 01, so this parse gives 1 January 2014 in either
                // day-first or month-first cultures.
                txtFromDate.MinValue = DateTime.Parse("01/01/2014");
                // The latest pickable date is the day before the current exchange date; the
                // request code also moves a to-date equal to today back to that day.
                txtFromDate.MaxValue = Constants.ExchangeTime.Date.AddDays(-1);
                txtToDate.MinValue = DateTime.Parse("01/01/2014");
                txtToDate.MaxValue = Constants.ExchangeTime.Date.AddDays(-1);

                txtFromDate.EditValue = txtToDate.EditValue = Constants.ExchangeTime.Date.AddDays(-1);


            }
            catch (Exception ex)
            {
                // Any setup failure is reported through the global exception event, and the
                // control keeps whatever was set before the failure.
                GeneralEvents.Reference.RaiseException(this, ex.ToString());
            }
        }

        #endregion Constructor

        #region Events

        public event OnDetaiRequestHanlder OnDetailRequest;

        #endregion Events

        #region EventHandlers

        #region Responses

        /// <summary>
        /// Index 0 hides cboPeriod1 and index 1 hides cboPeriod2; both are made visible first so
        /// switching restores the one hidden before, and any other index leaves both shown.
        /// </summary>
        private void cboPeriod_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                this.cboPeriod1.Visibility = Visibility.Visible;
                this.cboPeriod2.Visibility = Visibility.Visible;

                if (this.cboPeriod.SelectedIndex is 0)
                    this.cboPeriod1.Visibility = Visibility.Collapsed;
                else if (this.cboPeriod.SelectedIndex is 1)
                    this.cboPeriod2.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseException(this, ex.ToString());
            }
        }

        /// <summary>
        /// RequestID is not read; routing depends only on requestLevel and the row held in summary,
        /// strategyrpt or calls.
        /// </summary>
        private void activity_Response(int RequestID, List<string> notifications)
        {
            try
            {
                // The reply is applied on the dispatcher thread because the collections are bound
                // to grids; the work is queued, so it runs after this method returns.
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (System.Threading.ThreadStart)delegate
                {
                    switch (this.requestLevel)
                    {
                        // Each notification is split on CharSeperator and parsed into a Summary
                        // row; column 0 gets the time mask for period 0 or the dd/MM/yyyy date
                        // mask for period 1, judged by the period selected when the reply is
                        // handled.
                        case 0:
                            foreach (var item in notifications)
                            {
                                this.activity.LstSummary.Add(new Summary(item.Split(FeedStructures.Constants.CharSeperator)));
                                if (this.cboPeriod.SelectedIndex is 0)
                                {
                                    TextEditSettings textSetting = new TextEditSettings();
                                    textSetting.Mask = "#00:00AM|PM";
                                    textSetting.MaskType = MaskType.DateTime;
                                    textSetting.AllowExpandTextBox = true;
                                    this.grdMyActivity.Columns[0].EditSettings = textSetting;

                                    this.grdMyActivity.Columns[0].Header = StrategyReportFunctions.SummaryDateOrTimeDayObj.SummaryTime.Name;
                                }
                                else if (this.cboPeriod.SelectedIndex is 1)
                                {
                                    TextEditSettings textSetting = new TextEditSettings();
                                    textSetting.Mask = "dd/MM/yyyy";
                                    textSetting.MaskType = MaskType.DateTime;
                                    textSetting.AllowExpandTextBox = true;
                                    this.grdMyActivity.Columns[0].EditSettings = textSetting;

                                    this.grdMyActivity.Columns[0].Header = StrategyReportFunctions.SummaryDateOrTimeDayObj.SummaryDate.Name;
                                }

                            }
                            break;
                        // Rows go under the summary row that was expanded; each is stamped with
                        // that summary's Month so a later level-2 request can derive its date
                        // range from SummaryDate.
                        case 1:
                            foreach (var item in notifications)
                            {
                                StrategyReport data = new StrategyReport(item.Split(FeedStructures.Constants.CharSeperator));
                                data.SummaryDate = summary.Month;
                                this.summary.LstStrategyReport.Add(data);
                            }
                            // Releasing the target means the next level-1 reply needs
                            // GridControl_MasterRowExpanded to set summary again.
                            this.summary = null;
                            break;
                        // Calls go to strategyrpt, which is either an expanded strategy report row
                        // or activity.LstTrade when btnView_Click requested the two-column report.
                        case 2:
                            foreach (var item in notifications)
                                this.strategyrpt.LstCalls.Add(new Calls(item.Split(FeedStructures.Constants.CharSeperator)));
                            this.strategyrpt = null;

                            break;
                        // Strategy call rows are built by StrategyReportFunctions.FeedStrategyCall
                        // and added under the Calls row held in calls.
                        case 3:
                            foreach (var item in notifications)
                                this.calls.StrategyCalls.Add(StrategyReportFunctions.FeedStrategyCall(item.Split(FeedStructures.Constants.CharSeperator)));
                            this.calls = null;
                            break;
                    }
                    // Cleared after every reply, including one whose level matches no case.
                    this.requestLevel = -1;
                });
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseException(this, ex.ToString());
            }
        }

        /// <summary>
        /// Index 0 shows the summary grid and any other index the two-column grid; Hidden keeps the
        /// hidden grid's layout space, unlike Collapsed.
        /// </summary>
        private void cboRptType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (cboRptType.SelectedIndex is 0)
                {
                    this.grdMyActivity.Visibility = Visibility.Visible;
                    this.grdMyActivityTwoCol.Visibility = Visibility.Hidden;
                }
                else
                {
                    this.grdMyActivity.Visibility = Visibility.Hidden;
                    this.grdMyActivityTwoCol.Visibility = Visibility.Visible;
                }


            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseException(this, ex.ToString());
            }
        }

        /// <summary>
        /// The sending grid's Tag gives its depth: Tag 0 expands a Summary row and asks for level
        /// 1, Tag 1 expands a StrategyReport row and asks for level 2 with the row's StrategyID
        /// appended.
        /// </summary>
        private void GridControl_MasterRowExpanded(object sender, RowEventArgs e)
        {
            try
            {
                int column = Convert.ToInt32((sender as GridControl).Tag);
                string data = string.Empty;

                switch (column)
                {
                    case 0:
                        // If the row already has strategy reports nothing is requested, so each
                        // row is fetched at most once while it stays loaded.
                        this.summary = e.Row as Summary;
                        if (this.summary.LstStrategyReport != null && this.summary.LstStrategyReport.Count > 0)
                            return;
                        // GetConditions1(1) takes its dates from this.summary, which is why the
                        // field is set before the call.
                        data = this.GetConditions1(1);
                        requestLevel = 1;
                        break;
                    case 1:
                        this.strategyrpt = e.Row as StrategyReport;
                        if (this.strategyrpt.LstCalls != null && this.strategyrpt.LstCalls.Count > 0)
                            return;
                        // GetConditions1(2) takes its dates from strategyrpt.SummaryDate, which
                        // activity_Response stamped when this row arrived.
                        data = this.GetConditions1(2) + FeedStructures.Constants.PipeSeperator + this.strategyrpt.StrategyID;
                        requestLevel = 2;
                        break;
                }

                // Without a subscriber nothing is sent, though requestLevel and the target row
                // stay set.
                if (this.OnDetailRequest != null)
                {
                    // Counting the fields GetConditions1 writes, field 5 is the to-date, and a
                    // to-date of today is moved back to yesterday. For a Tag other than 0 or 1
                    // data stays empty, so indexing field 5 throws and the catch reports it.
                    string[] parameter = data.Split(FeedStructures.Constants.CharSeperator);
                    DateTime datetmn = DateTime.Parse(parameter[5]).Date;
                    if (datetmn == Constants.ExchangeTime.Date)
                    {
                        parameter[5] = Constants.ExchangeTime.Date.AddDays(-1).ToString("dd/MM/yyyy");
                        data = string.Join(FeedStructures.Constants.PipeSeperator, parameter);
                    }
                    this.OnDetailRequest(data);

                    // Logs the report type's display text, the level as Level1 or Level2, and the
                    // final query.
                    UATATCMyActivityData header = new UATATCMyActivityData
                    {
                        ReportType = ((ComboBoxItem)cboRptType.Items[cboRptType.SelectedIndex]).Content.ToString(),
                        ReportLevel = "Level" + requestLevel.ToString(),
                        ReportParameter = data
                    };
                    UATLogger.Log(header);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseException(this, ex.ToString());
            }
        }

        #endregion Responses

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Month mode compares indices: years are ascending, so a larger From index is a
                // later year, and within one year From March against To February (index 2 against
                // 1) is rejected.
                if (this.cboPeriod.SelectedIndex is 0)
                {
                    if (cboFromYear.SelectedIndex > cboToYear.SelectedIndex
                        || (cboFromYear.SelectedIndex == cboToYear.SelectedIndex && cboFromMonth.SelectedIndex > cboToMonth.SelectedIndex))
                    {
                        var msg = CustomMessageBox.CustomMessageBox.Show("Invalid Date Selection");
                        return;
                    }
                }

                // Day mode compares the two picked dates; equal dates pass.
                if (this.cboPeriod.SelectedIndex is 1 && this.txtFromDate.DateTime > this.txtToDate.DateTime)
                {
                    var msg = CustomMessageBox.CustomMessageBox.Show("Invalid Date Selection");

                    return;
                }

                if (this.OnDetailRequest != null)
                {
                    if (this.cboRptType.SelectedIndex is 0)
                    {
                        // The grid is detached while its list is cleared and then bound to the
                        // emptied list again before the new reply fills it.
                        this.grdMyActivity.DataSource = null;
                        this.activity.LstSummary.Clear();
                        this.grdMyActivity.DataSource = this.activity.LstSummary;
                    }
                    else
                    {
                        this.grdMyActivityTwoCol.DataSource = null;
                        this.activity.LstTrade.LstCalls.Clear();
                        this.grdMyActivityTwoCol.DataSource = this.activity.LstTrade.LstCalls;
                    }
                    // The summary report asks for level 0 and the two-column report for level 2;
                    // with cboRptType at 1, GetConditions1 still uses the picked date range rather
                    // than a row's SummaryDate.
                    string data = this.GetConditions1(this.cboRptType.SelectedIndex is 0 ? 0 : 2);

                    if (this.cboRptType.SelectedIndex is 1)
                    {
                        // The selected strategy value is added as a final field, the position a
                        // row expansion fills with the row's StrategyID.
                        data = data + FeedStructures.Constants.PipeSeperator + this.cboStrategy.SelectedValue;
                        this.requestLevel = 2;
                    }
                    else
                        this.requestLevel = 0;
                    // Points the level-2 target at the root trade list so activity_Response adds
                    // the calls to the two-column grid's source.
                    if (this.cboRptType.SelectedIndex is 1)
                        this.strategyrpt = this.activity.LstTrade;


                    // Same to-date adjustment as in row expansion: a to-date of today becomes
                    // yesterday before the query is sent.
                    string[] parameter = data.Split(FeedStructures.Constants.CharSeperator);
                    DateTime datetmn = DateTime.Parse(parameter[5]).Date;
                    if (datetmn == Constants.ExchangeTime.Date)
                    {
                        parameter[5] = Constants.ExchangeTime.Date.AddDays(-1).ToString("dd/MM/yyyy");
                        data = string.Join(FeedStructures.Constants.PipeSeperator, parameter);
                    }

                    this.OnDetailRequest(data);

                    // ReportLevel is the fixed text ByAlert for both report types.
                    UATATCMyActivityData header = new UATATCMyActivityData
                    {
                        ReportType = ((ComboBoxItem)cboRptType.Items[cboRptType.SelectedIndex]).Content.ToString(),
                        ReportLevel = "ByAlert",
                        ReportParameter = data
                    };
                    UATLogger.Log(header);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseException(this, ex.ToString());
            }
        }

        #endregion EventHandlers

        #region Common Private Methods

        /// <summary>
        /// Builds login|client:product|period index|level|from|to|call types|strategy value. The
        /// range comes from the user's picks for the two-column report or level 0, from the
        /// expanded summary's Month for level 1, and from strategyrpt.SummaryDate otherwise; on an
        /// exception it reports it and returns an empty string.
        /// </summary>
        private string GetConditions1(int level)
        {
            try
            {
                string data = UserInfo.LoginID + FeedStructures.Constants.PipeSeperator + UserInfo.ClientCode + ":" + ProductID + FeedStructures.Constants.PipeSeperator + cboPeriod.SelectedIndex.ToString() + FeedStructures.Constants.PipeSeperator + level + FeedStructures.Constants.PipeSeperator;

                if (this.cboRptType.SelectedIndex is 1 || level is 0)
                {
                    if (this.cboPeriod.SelectedIndex is 0)
                    {
                        // Month mode sends yyyyMMdd bounds with day 01 and a fixed day 31; From
                        // Mar 2024 to May 2024 gives 20240301|20240531.
                        data += cboFromYear.SelectedItem.ToString() + ConvertMonthToInteger(cboFromMonth.SelectedItem.ToString()) + "01|"
                                + cboToYear.SelectedItem + ConvertMonthToInteger(cboToMonth.SelectedItem.ToString()) + "31";
                    }
                    else
                    {
                        // Day mode sends the two picked dates as dd/MM/yyyy.
                        data += this.txtFromDate.DateTime.ToString("dd/MM/yyyy") + FeedStructures.Constants.PipeSeperator + this.txtToDate.DateTime.ToString("dd/MM/yyyy");
                    }
                }
                else if (level is 1)
                {
                    // Month mode covers the whole month, so a Month of 1 February 2024 gives
                    // 01/02/2024|29/02/2024; day mode sends the same date twice.
                    if (this.cboPeriod.SelectedIndex is 0)
                        data += this.summary.Month.ToString("dd/MM/yyyy") + FeedStructures.Constants.PipeSeperator + this.summary.Month.AddMonths(1).AddDays(-1).ToString("dd/MM/yyyy");
                    else
                        data += this.summary.Month.ToString("dd/MM/yyyy") + FeedStructures.Constants.PipeSeperator + this.summary.Month.ToString("dd/MM/yyyy");
                }
                else
                {
                    // Same rule as level 1 but based on the SummaryDate stamped in
                    // activity_Response.
                    if (this.cboPeriod.SelectedIndex is 0)
                        data += this.strategyrpt.SummaryDate.ToString("dd/MM/yyyy") + FeedStructures.Constants.PipeSeperator + this.strategyrpt.SummaryDate.AddMonths(1).AddDays(-1).ToString("dd/MM/yyyy");
                    else
                        data += this.strategyrpt.SummaryDate.ToString("dd/MM/yyyy") + FeedStructures.Constants.PipeSeperator + this.strategyrpt.SummaryDate.ToString("dd/MM/yyyy");
                }
                // An empty call-type array is sent as 0; otherwise the types are comma-joined, for
                // example 1,3.
                int[] callArray = StrategyManager.Instance.GetCallTypes(Convert.ToInt32(cboCalltype.SelectedValue));
                data = data + FeedStructures.Constants.PipeSeperator + (callArray.Length == 0 ? "0" : string.Join(",", callArray)) + FeedStructures.Constants.PipeSeperator + this.cboStrategy.SelectedValue;
                return data;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseException(this, ex.ToString());
                return string.Empty;
            }
        }

        /// <summary>
        /// Maps a three-letter abbreviation to a two-digit month: Mar is at index 6, 6/3+1 = 3,
        /// giving 03, and Dec gives 12. Text not in strMonth makes IndexOf return -1, which divides
        /// to 0 and gives 01.
        /// </summary>
        private static string ConvertMonthToInteger(string month)
        {
            try
            {
                int intmonth = (strMonth.IndexOf(month) / 3) + 1;

                if (intmonth < 10)
                    return "0" + intmonth;

                return intmonth.ToString();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseException(null, ex.ToString());
                return string.Empty;
            }
        }

        #endregion Common Private Methods

        #region XAML Related Event Handler

        /// <summary>
        /// Runs for a grid or its TableView; float, decimal and double columns get a two-decimal
        /// numeric mask and DateTime columns a dd/MM/yyyy mask, while other columns are left alone.
        /// A sender of any other type makes the TableView cast null, and the exception goes to the
        /// catch.
        /// </summary>
        private void view_Initialized(object sender, EventArgs e)
        {
            try
            {
                GridControl gridControl;

                if (!(sender is GridControl))
                    gridControl = (sender as TableView).Grid;
                else
                    gridControl = sender as GridControl;

                foreach (GridColumn column in gridControl.Columns)
                {
                    if (column.FieldType == typeof(float) || column.FieldType == typeof(decimal) || column.FieldType == typeof(double))
                    {
                        TextEditSettings settings = new TextEditSettings();
                        settings.Mask = "F2";
                        settings.MaskType = MaskType.Numeric;
                        settings.AllowExpandTextBox = true;
                        column.EditSettings = settings;
                    }
                    else if (column.FieldType == typeof(DateTime))
                    {
                        TextEditSettings settings = new TextEditSettings();
                        settings.Mask = "dd/MM/yyyy";
                        settings.MaskType = MaskType.DateTime;
                        settings.AllowExpandTextBox = true;
                        column.EditSettings = settings;
                    }
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseException(this, ex.ToString());
            }
        }

        private void child1_SourceUpdated(object sender, DataTransferEventArgs e)
        {

        }

        #endregion XAML Related Event Handler

        #region ClearData
        /// <summary>
        /// Empties each summary's Calls and LstStrategyReport before clearing the summary list, so
        /// a child list still referenced elsewhere, such as by a detail grid, is also left empty;
        /// then clears StrategyReports and the trade call list.
        /// </summary>
        public void ClearData()
        {
            if (this.activity != null)
            {
                if (this.activity.LstSummary != null)
                {
                    Summary summary;
                    IEnumerator<Summary> enumerator = this.activity.LstSummary.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        summary = enumerator.Current;
                        if (summary.Calls != null)
                            summary.Calls.Clear();
                        if (summary.LstStrategyReport != null)
                            summary.LstStrategyReport.Clear();
                    }
                    this.activity.LstSummary.Clear();
                }
                if (this.activity.StrategyReports != null)
                    this.activity.StrategyReports.Clear();
                if (this.activity.LstTrade != null)
                    this.activity.LstTrade.LstCalls.Clear();
            }
        }
        #endregion ClearData
    }
}
