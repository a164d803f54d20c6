/*
 * Parses paged replies of a report into the shared table dtUnSettledPos and keeps the request
 * utility informed of download progress. ProcessReport follows the same header, running counter
 * and character-31 row splitting as the trade report. It filters rows by the selected profile
 * instead of by duplicate key: under Current only the user's own rows are kept, and under any
 * other selection all rows are. ProcessConfirmation adds a single row from a confirmation message,
 * but only under the Current profile. A 2002 error reply always sets isRequestDownloaded and calls
 * UpdateExchangeRequest; after other replies and failures this happens only when
 * RequestDownloadMessage returns true under Current.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Data;
using static Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// UnsettledPos class is used to Report of UnSettled Position
    /// </summary>
    public class UnsettledPos : PreRequest
    {
        /// <summary>
        /// The one handler of this report that the order report utility (RequestUtility) registers.
        /// </summary>
        public static readonly UnsettledPos OBJUnSettledPosholder = new UnsettledPos();

        #region default constructor
        /// <summary>
        /// default constructor
        /// </summary>
        public UnsettledPos()
        {
        }
        #endregion default constructor

        #region This function used to populate records of datatable with report received from backend according
        /// to the segment is selected by end user

        /// <summary>
        /// This function used to populate records of datatable with report received from backend according
        /// to the segment is selected by end user
        /// </summary>
        /// <param name="fetchData">Array of all the order status received from the backend</param>
        protected override void ProcessReport(string[] fetchData)
        {
            // The catch below also runs the download update, so the request utility is updated on
            // failure as well as on success.
            try
            {

                // rowData is a local list here, created new for each reply.
                int  nextbuildIndex = 0; List<string> rowData = new List<string>();
                var orderReportHeader = new OrderReportHeader(fetchData);
                object[] rowValues = null, arrRecord = null;
              

                int isEnd = int.Parse(orderReportHeader.MemRequestRecords);
                int totalRecd = orderReportHeader.TotalRecords;

                // Error code 2002 marks the request as requested and calls UpdateExchangeRequest
                // before returning, with no rows added and the running counter unchanged.
                if ((MyUtility.SRtrim(orderReportHeader.ErrorCode)) == "2002")
                {
                    isRequestDownloaded = isRequest.isRequested;
                    ReportServices.RequestUtilityNew.ObjRequestUtilityNew.UpdateExchangeRequest();
                    return;
                }

                // The counter grows by each reply's record count and rows are parsed only while it
                // has not passed the header's total; with a total of 40 and replies of 20, both
                // replies are parsed and the counter reaches 40, which triggers the reset further
                // down.
                totalCrntRecdCountNCUnset = totalCrntRecdCountNCUnset + isEnd;
                if (totalCrntRecdCountNCUnset <= totalRecd)
                {
                    // When index 9 holds "NSECM", only the first row is read into a list and
                    // passed through ReportData.FiillArrayVal with "CATUSP". Any other value reads
                    // every row with the profile filter applied.
                    if (fetchData[9] == "NSECM")
                    {
                        nextbuildIndex = 9;
                        recordcount = 0;
                        for (int i = nextbuildIndex; i < fetchData.Length; i++)
                        {
                            if (((fetchData[i].IndexOf((char)31))).Equals(-1))
                            {
                                rowData.Add(MyUtility.SRtrim(fetchData[i]));
                                recordcount++;
                            }
                            else
                            {
                                // Remove drops character 31 and the two characters after it, which
                                // leaves the value of the row's last field.
                                string lastField = fetchData[i].Remove(fetchData[i].IndexOf((char)31), 3);
                                rowData.Add(lastField);
                                recordcount++;
                                // This first row is added without the profile filter used below.
                                dtUnSettledPos.Rows.Add(rowData.ToArray());
                                ReportData.FiillArrayVal(this, "CATUSP");
                                nextbuildIndex = nextbuildIndex + rowData.Count;
                                break;
                            }
                        }

                    }
                    else if (fetchData[9] != "NSECM")
                    {
                        int index = 0;
                        nextbuildIndex = 9;
                        // The row width is the table's column count, and the start index moves by
                        // that width for each finished row.
                        recordcount = MyUtility.GetdtColumns(dtUnSettledPos).Length;
                        rowValues = new object[recordcount];
                        for (int i = nextbuildIndex; i < fetchData.Length; i++)
                        {
                            if (((fetchData[i].IndexOf((char)31))).Equals(-1))
                            {
                                if (!(MyUtility.RtrmStr(fetchData[i])).IsNull())
                                {
                                    rowValues[index] = MyUtility.RtrmStr(fetchData[i]);
                                }
                                else
                                {
                                    rowValues[index] = MyUtility.EmptyStr;
                                }
                                index++;
                            }
                            else
                            {
                                string lastField = fetchData[i].Remove(fetchData[i].IndexOf((char)31), 3);

                                if (!(lastField).IsNull())
                                {
                                    rowValues[index] = lastField;
                                }
                                else
                                {
                                    rowValues[index] = MyUtility.EmptyStr;
                                }
                                index++;
                                // index is reset so the next field goes into the first column of
                                // the next row.
                                index = 0;
                                nextbuildIndex = nextbuildIndex + recordcount;

                                lock (dtUnSettledPos)
                                {
                                    // Under the Current profile a row is kept only when its
                                    // trimmed column 0 equals Constants.UserID. The Consolidated
                                    // label and default share one section, so every other profile
                                    // value keeps all rows.
                                    switch (ProfileCrntSelection)
                                    {
                                        case string current when current == Constants.Profile.Current:
                                            {
                                                if (MyUtility.SRtrim(rowValues[0]) == Constants.UserID)
                                                    dtUnSettledPos.Rows.Add(rowValues);
                                            }
                                            break;
                                        case string consolidated when consolidated == Constants.Profile.Consolidated:
                                        default:
                                            dtUnSettledPos.Rows.Add(rowValues);
                                            break;
                                    }
                                }
                            }

                        }
                    }

                    // This loop continues from where the branch left the start index. Unlike the
                    // branch, it stores raw fields, without trimming and without empty-string
                    // substitution.
                    recordcount = MyUtility.GetdtColumns(dtUnSettledPos).Length;
                    rowValues = new object[recordcount];
                    int j = 0;

                    for (int i = nextbuildIndex; i < fetchData.Length; i++)
                    {

                        if (((fetchData[i].IndexOf((char)31))).Equals(-1))
                        {
                            rowValues[j] = fetchData[i];
                            j++;
                        }
                        else
                        {
                            string lastField = fetchData[i].Remove(fetchData[i].IndexOf((char)31), 3);
                            rowValues[j] = lastField;
                            // j is reset without being stepped, because the last field has already
                            // gone into position j.
                            j = 0;
                            nextbuildIndex = nextbuildIndex + recordcount;

                            // The same profile filter as in the branch above decides whether the
                            // row is added.
                            lock (dtUnSettledPos)
                            {
                                switch (ProfileCrntSelection)
                                {
                                    case string current when current == Constants.Profile.Current:
                                        {
                                            if (MyUtility.SRtrim(rowValues[0]) == Constants.UserID)
                                                dtUnSettledPos.Rows.Add(rowValues);
                                        }
                                        break;
                                    case string consolidated when consolidated == Constants.Profile.Consolidated:
                                    default:
                                        dtUnSettledPos.Rows.Add(rowValues);
                                        break;
                                }
                            }

                        }
                    }
                }

                // When the full total has arrived or been passed, the counters and the request id
                // are cleared so the next request starts from zero.
                if (totalCrntRecdCountNCUnset >= totalRecd)
                {
                    totalCrntRecdCountNCUnset = 0;
                    recordcount = 0;
                    ReportData.LastCashRequestID = string.Empty;
                }

                // Added for Download
                if (RequestDownloadMessage())
                {
                    // The request utility is told only under the Current profile and only when
                    // RequestDownloadMessage returns true; otherwise the download state is left as
                    // it is.
                    if (ProfileCrntSelection == Constants.Profile.Current)
                    {
                        isRequestDownloaded = isRequest.isRequested;
                        ReportServices.RequestUtilityNew.ObjRequestUtilityNew.UpdateExchangeRequest();
                    }
                }

            }
            catch (Exception ex)
            {
                // The error is reported with a "CA_TUSP" prefix and its stack trace, and then the
                // same download update as on success runs.
                GeneralEvents.InvokeRaiseWindowExceptions(GeneralEvents.Reference, this, "CA_TUSP" + ex.Message + "\r\n" + "*** " + ex.StackTrace);

                // Added for Download
                if (RequestDownloadMessage())
                {
                    if (ProfileCrntSelection == Constants.Profile.Current)
                    {
                        isRequestDownloaded = isRequest.isRequested;
                        ReportServices.RequestUtilityNew.ObjRequestUtilityNew.UpdateExchangeRequest();
                    }
                }
            }
        }
        #endregion This function used to populate records of datatable with report received from backend according
        /// to the segment is selected by end user

        #region ProcessConfirmation
        /// <summary>
        /// ProcessConfirmation
        /// </summary>
        /// <param name="fetchData">fetchData</param>
        protected override void ProcessConfirmation(string[] fetchData)
        {
            try
            {
                // The client code is read through FetchDataArrayValue with the key
                // "CLIENTCODE_POS", starting at index 12 and using the table's column count.
                string clientCode = ReportCommonFunctions.FetchDataArrayValue("CLIENTCODE_POS", fetchData, 12, MyUtility.GetdtColumns(dtUnSettledPos).Length);

                lock (dtUnSettledPos)
                {
                    // A confirmation adds a row only under the Current profile and only when
                    // trimmed field 12 matches the logged-in user; under any other profile the
                    // message is ignored.
                    if (ProfileCrntSelection == Constants.Profile.Current)
                    {
                        if (MyUtility.SRtrim(fetchData[12]) == Constants.UserID)
                        {
                            // The row's values are the array that Order.CommonFunctions.InArray
                            // builds from clientCode and the statically imported Colon constant.
                            dtUnSettledPos.Rows.Add(Order.CommonFunctions.InArray(clientCode, Colon));
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Errors are reported with a "CA_TUSP" prefix and are not rethrown.
                GeneralEvents.InvokeRaiseWindowExceptions(GeneralEvents.Reference, this, ("CA_TUSP" + ex.Message));
            }
        }


        /// <summary>
        /// Price ticks leave this report unchanged.
        /// </summary>
        protected override void ProcessUpdatePrice(Tick tick)
        {
            
        }


        #endregion ProcessConfirmation

        #region This function used to Fetch records from Datatable
        /// <summary>
        /// This function used to Fetch records from Datatable
        /// </summary>
        /// <param name="indx">Reference id for combobox</param>
        /// <returns>datatable with completed records</returns>
        public override DataTable GetReport(int indx)
        {
            // Every indx value returns the same shared table, so callers see rows as they are
            // added.
            return dtUnSettledPos;
        }
        #endregion This function used to Fetch records from Datatable
    }
}
