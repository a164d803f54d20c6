/*
 * Keeps a list of trade-call records in MentorReport.Current, saves and loads it as a data
 * contract XML file, and turns the records inside a chosen date range and trade type into one
 * summary row per trade type for the report grid. RequestMentor compares that range with the dates
 * the summary rows cover and raises SendTradeReq for each uncovered stretch, counting the sends in
 * ReqCount. UpdateData decrements ReqCount on each call and refreshes the combo lists and grid
 * only on a call that finds it at zero. Double-clicking a summary row in an attached GridControl
 * raises ShowTradePerformace for that row.
 */
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Input;
namespace Pelralix.TradeTiger.Ignite
{
    /// <summary>
    /// Single shared model behind MentorReport; it keeps the local history of trade calls, builds the
    /// per-trade-type summary and asks the server only for dates the history does not cover.
    /// </summary>
    public class MentorModel
    {
        #region Members

        /// <summary>
        /// Raised with the text form of each built request; with no subscriber, SendMentor_Req
        /// sends nothing.
        /// </summary>
        public delegate void SendTradeRequestHandler(string req);
        public event SendTradeRequestHandler SendTradeReq;

        /// <summary>
        /// Raised by ShowPerofmRpt with the summary row's trade-type name as custId and both dates
        /// as yyyyMMdd integers.
        /// </summary>
        public delegate void ShowTradePerfomanceHan(string custId, string tradeType, string assetType, int frmMentorDate, int toMentorDate);
        public event ShowTradePerfomanceHan ShowTradePerformace;

        /// <summary>
        /// Created by the static initializer; Reference returns this same instance, and the static
        /// double-click handler routes through it.
        /// </summary>
        private static MentorModel mentorModelInstance = new MentorModel();

        /// <summary>
        /// Attached bool that, when set on a GridControl, hooks its double-click to open the
        /// performance report. Owner type is MentorReport, so XAML must use that owner for the
        /// attached property.
        /// </summary>
        public static readonly DependencyProperty MyCommandProperty = DependencyProperty.RegisterAttached("MyCommand", typeof(bool), typeof(MentorReport), new PropertyMetadata(false, onMouseDoubleClick));

        /// <summary>
        /// Summary rows from the last successful Get_Summary_List; null until the first one
        /// succeeds, and left unchanged when one fails.
        /// </summary>
        List<SummaryMentorData> selectedMentorObjList;

        /// <summary>
        /// Static, so it holds only the grid most recently given MyCommand; the double-click
        /// handler reads its selected row from here, not from the sender.
        /// </summary>
        private static DevExpress.Xpf.Grid.GridControl mentorGridCtrl;

        /// <summary>
        /// Inclusive request range as yyyyMMdd integers, set by RequestMentor and compared directly
        /// with Req_Id in Check; both start at zero.
        /// </summary>
        int ManualfrmDt = 0, ManualToDt = 0;
        String TradeType = "";
        #endregion
        #region Properties
        /// <summary>
        /// Reads MentorReport.Current on every access, so it follows whichever report instance is
        /// current rather than one captured here.
        /// </summary>
        public MentorReport objMentorRpt
        {
            get
            {
                return MentorReport.Current;
            }
        }
        public static MentorModel Reference
        {
            get
            {
                return mentorModelInstance;
            }
        }
        #endregion
        #region Function
        public void UpdateCombo()
        {
            try
            {

                MentorReport MT = this.objMentorRpt;
                var temp = MentorReport.Current.MentorDataList;
                // Distinct trade types in ascending order; an empty record list yields an empty
                // combo list.
                MT.TradeTypeList = temp.OrderBy(p => p.Trade_Type)
                    .GroupBy(p => p.Trade_Type)
                    .Select(p => p.Key).ToList();


                MentorReport objMentorRpt = this.objMentorRpt;
                List<string> sortList = new List<string>();
                // The sort combo always gets this one fixed entry, replacing any earlier list.
                sortList.Add("MorningMentor Request Name");
                objMentorRpt.SortByList = sortList;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddException(this, "Exception in UpdateCombo():" + ex.ToString());
            }
        }

        public void Deserialize()
        {
            FileStream fStream = null;
            try
            {
                // When the file is missing the in-memory list is kept and UpdateData still runs; a
                // read failure skips UpdateData and is only logged.
                if (File.Exists(Constants.MentorDataFilePath))
                {
                    fStream = File.Open(Constants.MentorDataFilePath, FileMode.Open);

                    DataContractSerializer formatter = new DataContractSerializer(typeof(List<MentorData>));
                    MentorReport.Current.MentorDataList = (List<MentorData>)formatter.ReadObject(fStream);
                }
                UpdateData();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddException(this, "Exception in Deserializing MentorModel Data: " + ex.ToString());
            }
            finally
            {
                if (fStream != null)
                {
                    fStream.Close();
                    fStream = null;
                }
            }
        }

        /// <summary>
        /// Serialize the trade day data to store application memory data in file.
        /// </summary>
        public void Serialize()
        {
            FileStream fStream = null;
            try
            {
                // FileMode.Create truncates an existing file, so the saved list replaces the
                // previous contents rather than being appended.
                fStream = File.Open(Constants.MentorDataFilePath, FileMode.Create);
                new DataContractSerializer(typeof(List<MentorData>)).WriteObject(fStream, MentorReport.Current.MentorDataList);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddException(null, "Exception in Serializing MorningSetup Data:" + ex.ToString());
            }
            finally
            {
                if (fStream != null)
                {
                    fStream.Close();
                }
            }
        }
        bool Check(MentorData objMentorData1)
        {
            // Keeps a record when Req_Id lies in ManualfrmDt..ManualToDt inclusive and its trade
            // type equals TradeType or TradeType is All; e.g. range 20230105 to 20230120 keeps
            // Req_Id 20230105 and 20230120 but not 20230121.
            if (objMentorData1.Req_Id >= ManualfrmDt)
            {
                if (objMentorData1.Req_Id <= ManualToDt)
                {
                    if (objMentorData1.Trade_Type == this.TradeType || this.TradeType == "All")
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        private void Get_Summary_List()
        {
            try
            {
                // Groups the kept records by Trade_Type into one row each: Date_From and Date_To
                // are the lowest and highest Req_Id shown as dd/MM/yyyy, and the count, amount,
                // percentage and Wins columns are plain sums over the group. No kept records give
                // an empty list, not null.
                var s_mli = this.objMentorRpt.MentorDataList.Where(Check).GroupBy(p => p.Trade_Type).Select(p => new SummaryMentorData

                {
                    Mentor_Name = p.Key,
                    Date_From = Utility.GetDateFromCimInt(p.Min(m => m.Req_Id).ToString()).ToString("dd/MM/yyyy"),
                    Date_To = Utility.GetDateFromCimInt(p.Max(m => m.Req_Id).ToString()).ToString("dd/MM/yyyy"),
                    NoOfRequest = p.Sum(m => m.NoOfRequest),
                    NoOfProfit = p.Sum(m => m.NoOfProfit),
                    NoOfLoss = p.Sum(m => m.NoOfLoss),
                    ProfitOrLossRs = p.Sum(m => m.ProfitOrLossRs),
                    ProfitOrLossPer = p.Sum(m => m.ProfitOrLossPer),
                    Wins = p.Sum(m => m.Wins)
                })
                    .ToList<SummaryMentorData>();
                selectedMentorObjList = s_mli;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddException(this, "Exception in GetSelectedReq():" + ex.ToString());
            }
        }
        void SendMentor_Req(int frmReq, int toReq)
        {
            try
            {
                // Three nested layers: this report header goes into the messenger header, which
                // goes into the trade-performance message carrying the from and to dates as plain
                // integer text.
                OrderReportHeader objOrderReportHeader = new OrderReportHeader();
                objOrderReportHeader.SetReportType(Constants.SessionID.ToString());
                objOrderReportHeader.SetStatusFlags(16017.ToString());
                objOrderReportHeader.SetAppStatusMessage(15012.ToString() + "MR");
                objOrderReportHeader.SetStatusFlagMessage("JPG");
                objOrderReportHeader.SetAppStatusCode("SS");
                objOrderReportHeader.SetAppStatusCodeStausMessage("SS");
                objOrderReportHeader.SetMessage(string.Empty);
                objOrderReportHeader.SetCustID("MR");

                MessengerHeader MTNHD = new MessengerHeader();
                MTNHD.Header = objOrderReportHeader;
                MTNHD.DataObject_TypeName = "RPT";
                MTNHD.SetStatusFlags(16017.ToString());
                MTNHD.SetMessageDateTime(Constants.ExchangeTime);
                MTNHD.SetStatusFlagMessage("JPG");
                MTNHD.SetAppStatusCode("SS");
                MTNHD.SetAppStatusCodeStausMessage("SS");
                MTNHD.SetMessage(string.Empty);
                MTNHD.SetIP("OK");
                MTNHD.SetMachineName("OK");
                MTNHD.SetWorkStationIP("OK");
                MTNHD.SetMessageID("REQ_MENT");
                MTNHD.SetSessionID("REQ_MENT");
                MTNHD.SetRequestData(string.Empty);
                MTNHD.SetResponseData(string.Empty);

                IgniteTradePerformance TPP = new IgniteTradePerformance();
                TPP.Header = MTNHD;
                TPP.FromDate = frmReq.ToString();
                TPP.ToDate = toReq.ToString();
                TPP.SetMessage("OK");
                TPP.SetMessageDateTime(Constants.ExchangeTime);

                if (SendTradeReq != null)
                {
                    SendTradeReq(TPP.ToString());
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddException(this, "Exception in GetSelectedReq():" + ex.ToString());
            }
        }
        public void UpdateData()
        {
            try
            {
                // Each call with ReqCount above zero only decrements it; the refresh runs on a
                // call that finds it at zero. With ReqCount 2 the calls leave 1, then 0, and the
                // third call refreshes.
                if (this.objMentorRpt.ReqCount == 0)
                {
                    UpdateCombo();
                    lastNodeBorderShow();
                }
                else
                {
                    this.objMentorRpt.ReqCount -= 1;
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddException(this, "MentorMorning Exception in UpdateData()" + ex.ToString());
            }

        }
        void lastNodeBorderShow()
        {
            try
            {
                // Rebuilds the summary from the current filter fields before the grid update;
                // since Get_Summary_List logs its own failures, a failed rebuild leaves the
                // previous list to be shown.
                Get_Summary_List();
                this.objMentorRpt.ReqCount = 0;
                this.objMentorRpt.UpdateGrid(selectedMentorObjList);

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddException(this, "Exception in UpdateDataGrid" + ex.ToString());
            }
        }

        /// <summary>
        /// To dilplay perofmance report.
        /// </summary>
        /// <param name="mentor"></param>
        public void ShowPerofmRpt(SummaryMentorData mentor)
        {
            if (ShowTradePerformace != null)
            {
                // Date_From and Date_To are the dd/MM/yyyy strings built in Get_Summary_List; e.g.
                // 05/01/2023 becomes 20230105. A string in another format makes ParseExact throw,
                // and this method has no catch.
                DateTime date1 = DateTime.ParseExact(mentor.Date_From, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                int frmdate = Convert.ToInt32(date1.Year.ToString() + date1.Month.ToString("00") + date1.Day.ToString("00"));

                DateTime date2 = DateTime.ParseExact(mentor.Date_To, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                int todate = Convert.ToInt32(date2.Year.ToString() + date2.Month.ToString("00") + date2.Day.ToString("00"));

                ShowTradePerformace(mentor.Mentor_Name, "TRADE_TYPE", "ASSET_TYPE", frmdate, todate);
            }
        }

        public void RequestMentor(object obj)
        {
            try
            {
                // Builds yyyyMMdd integers from the chosen dates, e.g. 5 January 2023 gives
                // 20230105, matching the Req_Id form that Check compares with.
                string date1 = this.objMentorRpt.Manual_From_Date.Year.ToString() + this.objMentorRpt.Manual_From_Date.Month.ToString("00") + this.objMentorRpt.Manual_From_Date.Day.ToString("00");
                ManualfrmDt = Convert.ToInt32(date1);
                string date2 = this.objMentorRpt.Manual_To_Date.Year.ToString() + this.objMentorRpt.Manual_To_Date.Month.ToString("00") + this.objMentorRpt.Manual_To_Date.Day.ToString("00");
                ManualToDt = Convert.ToInt32(date2);
                MentorReport.FilterMentr(this);
                // The summary is built from the records already held, to find which part of the
                // requested range they already cover.
                Get_Summary_List();
                this.objMentorRpt.SummaryGrid.RefreshData();
                // ReqCount restarts at zero and is increased below once per gap request sent.
                this.objMentorRpt.ReqCount = 0;
                TradeType = this.objMentorRpt.Trade_Type;
                if (selectedMentorObjList.Count > 0)
                {
                    foreach (SummaryMentorData mentorobj in selectedMentorObjList)
                    {
                        // Rebuilds yyyyMMdd from the dd/MM/yyyy string by reversing its three
                        // parts, e.g. 08/01/2023 gives 20230108.
                        int mentorFrmDt = Convert.ToInt32(mentorobj.Date_From.Split('/')[2] + mentorobj.Date_From.Split('/')[1] + mentorobj.Date_From.Split('/')[0]);
                        int mentorToDt = Convert.ToInt32(mentorobj.Date_To.Split('/')[2] + mentorobj.Date_To.Split('/')[1] + mentorobj.Date_To.Split('/')[0]);

                        int frmdif = ManualfrmDt - mentorFrmDt;
                        int todif = ManualToDt - mentorToDt;

                        // Both ends match the held data, so the grid is updated at once with no
                        // request.
                        if (frmdif == 0 && todif == 0)
                        {
                            MentorReport.Current.UpdateGrid(selectedMentorObjList);
                        }
                        else
                        {
                            // Requests only the uncovered stretches at each end. Example: asked
                            // 20230105 to 20230120, held 20230108 to 20230120, so frmdif is -3 and
                            // one request for 20230105 to 20230107 goes out with ReqCount 1, while
                            // todif is 0 and adds nothing.
                            if (frmdif != 0)
                            {
                                this.objMentorRpt.ReqCount++;
                                SendMentor_Req(ManualfrmDt, mentorFrmDt - 1);
                            }
                            if (todif != 0)
                            {
                                this.objMentorRpt.ReqCount++;
                                SendMentor_Req(mentorToDt + 1, ManualToDt);
                            }
                        }
                    }
                }
                else
                {
                    // Nothing held in range, so the whole range is requested; ReqCount stays at
                    // zero here.
                    SendMentor_Req(ManualfrmDt, ManualToDt);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.AddException(this, "Exception in UpdatePLData()" + ex.ToString());
            }
        }

        public void ShowPerofmRpt(object obj) { }

        public static bool GetMyCommand(DependencyObject obj)
        {
            return (bool)obj.GetValue(MyCommandProperty);
        }

        /// <summary>
        /// Set my command property to proceed.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="value"></param>
        public static void SetMyCommand(DependencyObject obj, bool value)
        {
            obj.SetValue(MyCommandProperty, value);
        }

        /// <summary>
        /// Property-changed callback for MyCommand: it does not check the new value, so every
        /// change, including back to false, adds another MouseDoubleClick subscription on the grid
        /// and replaces the static grid reference.
        /// </summary>
        private static void onMouseDoubleClick(object d, DependencyPropertyChangedEventArgs e)
        {
            // Targets other than a GridControl set the static field to null and get no handler.
            mentorGridCtrl = d as DevExpress.Xpf.Grid.GridControl;

            if (mentorGridCtrl == null)
                return;

            mentorGridCtrl.MouseDoubleClick += new MouseButtonEventHandler(OnMouseDoubleClick);
        }

        /// <summary>
        /// On mouse double click of gridcontrol to perform specefic action
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>


        private static void OnMouseDoubleClick(object d, MouseButtonEventArgs e)
        {
            if (mentorGridCtrl == null)
                return;
            // Only a selected SummaryMentorData row opens the report; a double-click with no such
            // selection does nothing.
            SummaryMentorData row = mentorGridCtrl.SelectedItem as SummaryMentorData;
            if (row != null)
            {
                MentorModel.Reference.ShowPerofmRpt(row);
            }
        }
        #endregion
    }
}
