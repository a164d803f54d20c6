/*
 * Builds the unsettled-position table from paged report messages, each a string array whose fields
 * from index 9 hold either column names or row values. A header page, marked by the scrip code
 * column name at index 9, fixes the column list and may carry rows after it. Data pages that
 * arrive before it are held in _list and replayed through ProcessReport once it is seen. Each row
 * ends at the first field containing Strings.align_right. A page counter compared with TotalPages
 * decides when the request is reported completed and the state is reset.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Data;

namespace Pelralix.TradeTiger.ReportServices
{
    public class UnsettledPos : PreRequest
    {
        /// <summary>
        /// Data pages that arrived before the header page, kept whole so they can be replayed in
        /// arrival order; locked on add and on replay.
        /// </summary>
        private List<string[]> _list = new List<string[]>();
        /// <summary>
        /// True once the current download's header page has been processed; data pages seen while
        /// it is false are queued.
        /// </summary>
        private bool _headerStatus;

        public UnsettledPos()
        {
        }

        /// <summary>
        /// Handles one page: returns early on another report's page, an empty result or a page held
        /// for the header; otherwise adds its rows to dtUnSettledPos and checks whether the whole
        /// request is done. Exceptions mark the request failed instead of propagating.
        /// </summary>
        protected override void ProcessReport(string[] fetchData,
                                                ReportsName reportsName =
                                                    ReportsName.None)
        {
            try
            {
                OrderReportHeader orderReportHeader = new OrderReportHeader(fetchData);
                if (ReportsName.UnsettledPos != ReportsUtility.GetReportName(orderReportHeader.RequestId)) return;

                int initialValue = 0;
                List<string> ScripCodeList = new List<string>();
                object[] dtrow1 = null;
                object[] dtrow2 = null;
                int tmp1 = Convert.ToInt32(orderReportHeader.PageNumber);
                int tmp2 = Convert.ToInt32(orderReportHeader.TotalPages);

                // An empty result ends the request at once: the pending request is removed and
                // completion raised without touching the page counter or the table.
                if (fetchData[8].ToString() == Strings.m_RecordNotFound)
                {
                    ReportsUtility.RemoveLastReportReq(ReportsName.UnsettledPos);
                    RequestUtilityNew.ObjRequestUtilityNew.RaiseOnRepCompleted();
                    return;
                }

                // Running count of pages received compared against TotalPages, e.g. pages 1 and 2
                // of 2 count to 2, the value that triggers completion.
                totalCrntRecdCountNCUnset = totalCrntRecdCountNCUnset + 1;

                if (totalCrntRecdCountNCUnset <= tmp2)
                {
                    // The header page is recognised by the scrip code column name sitting in the
                    // first payload field, index 9.
                    if (fetchData[9] == Strings.m_Scrip_Code)
                    {
                        initialValue = 9;
                        recordcount = 0;
                        // Collects column names up to the first field holding the align_right
                        // marker, which is the last column; e.g. names at 9..13 with the marker in
                        // 13 give five columns and leave initialValue at 14 for rows on the same
                        // page.
                        for (int i = initialValue; i < fetchData.Length; i++)
                        {
                            if (fetchData[i].IndexOf(Strings.align_right) < 0)
                            {
                                ScripCodeList.Add(fetchData[i].ToString());
                                recordcount++;
                            }
                            else
                            {
                                // Substring keeps three characters starting at the marker, so a
                                // marker field shorter than that throws and fails the request.
                                string str = fetchData[i].Substring(fetchData[i].IndexOf(Strings.align_right), 3);
                                ScripCodeList.Add(str);
                                recordcount++;
                                // The names are appended to the stored header before
                                // GridViewFormation is called; data rows later size their arrays
                                // from that stored header.
                                DataStorage.GetUnsettledPosHeader().AddRange(ScripCodeList);
                                GridViewFormation(ReportsName.UnsettledPos);
                                initialValue = initialValue + ScripCodeList.Count;
                                break;
                            }
                        }
                        // Set before the replay so replayed pages take the data branch instead of
                        // being queued again.
                        _headerStatus = true;
                        // Replays held data pages now that columns are known; each replay
                        // re-enters ProcessReport and adds its own page to the running count.
                        if (_list.Count > 0)
                            saveUnsettledData();

                    }
                    else if (fetchData[9] != Strings.m_Scrip_Code)
                    {
                        if (!(_headerStatus))
                        {
                            // The page is taken back out of the count because it will be counted
                            // again when it is replayed.
                            totalCrntRecdCountNCUnset = totalCrntRecdCountNCUnset - 1;
                            lock (_list)
                            {
                                _list.Add(fetchData);
                            }
                            RaiseOnLogger("UnsettledPosHeaderPending");
                            return;
                        }
                        int index = 0;
                        initialValue = 9;
                        // Each row array is sized to the stored header's column count; a row with
                        // more fields than columns throws IndexOutOfRangeException and fails the
                        // request.
                        recordcount = DataStorage.GetUnsettledPosHeader().ToArray().Length;
                        dtrow1 = new object[recordcount];

                        for (int i = initialValue; i < fetchData.Length; i++)
                        {
                            if (fetchData[i].IndexOf(Strings.align_right) < 0)
                            {
                                // Empty fields are stored as Strings.dot so every cell holds a
                                // value.
                                if (!string.IsNullOrEmpty(fetchData[i].ToString()))
                                {
                                    dtrow1[index] = fetchData[i].ToString();
                                }
                                else
                                {
                                    dtrow1[index] = Strings.dot;
                                }
                                index++;
                            }
                            else
                            {
                                string str = fetchData[i].Substring(fetchData[i].IndexOf(Strings.align_right), 3);
                                if (!string.IsNullOrEmpty(str))
                                {
                                    dtrow1[index] = str;
                                }
                                else
                                {
                                    dtrow1[index] = Strings.dot;
                                }
                                index++;
                                // Resetting the index starts the next row at column 0 while dtrow1
                                // is reused; each Rows.Add builds a new DataRow from the array's
                                // values.
                                index = 0;
                                initialValue = initialValue + recordcount;
                                lock (dtUnSettledPos)
                                {
                                    // An NBFC user keeps only rows whose first column equals
                                    // Constants.UserID; every other user keeps all rows.
                                    switch (UserInfo.UserId)
                                    {
                                        case Constants.User.NBFC:
                                            if (dtrow1[0].ToString() == Constants.UserID)
                                            {
                                                DataRow dr = dtUnSettledPos.Rows.Add(dtrow1);
                                            }
                                            break;
                                        default:
                                            DataRow dr1 = dtUnSettledPos.Rows.Add(dtrow1);
                                            break;
                                    }
                                }
                            }
                        }
                    }

                    #region Retrive Interleave data

                    // After a header page initialValue points just past the column names, so this
                    // loop reads the rows sharing that page. After a data page the loop above has
                    // already advanced initialValue by one column count per row, e.g. 9 + 2×5 = 19
                    // for two five-column rows in a 19-field page, so nothing is left here.
                    recordcount = DataStorage.GetUnsettledPosHeader().ToArray().Length;
                    dtrow2 = new object[recordcount];
                    int j = 0;
                    for (int i = initialValue; i < fetchData.Length; i++)
                    {
                        if (fetchData[i].IndexOf(Strings.align_right) < 0)
                        {
                            dtrow2[j] = fetchData[i];
                            j++;
                        }
                        else
                        {
                            string str = fetchData[i].Substring(fetchData[i].IndexOf(Strings.align_right), 3);
                            // Unlike the loop above, empty fields here are stored as they are
                            // rather than replaced with Strings.dot.
                            dtrow2[j] = str;

                            j = 0;
                            initialValue = initialValue + recordcount;
                            lock (dtUnSettledPos)
                            {
                                switch (UserInfo.UserId)
                                {
                                    case Constants.User.NBFC:
                                        if (dtrow2[0].ToString() == Constants.UserID)
                                        {
                                            DataRow dr = dtUnSettledPos.Rows.Add(dtrow2);
                                        }
                                        break;
                                    default:
                                        DataRow dr1 = dtUnSettledPos.Rows.Add(dtrow2);
                                        break;
                                }
                            }
                        }
                    }
                    #endregion
                }
                // Completion needs the sum to reach TotalPages; a sum above it skips row parsing
                // above but still completes and resets here.
                if (totalCrntRecdCountNCUnset >= tmp2)
                {
                    // Clearing the header flag and counters makes the next download of this report
                    // start fresh and wait for its own header page.
                    _headerStatus = false;
                    totalCrntRecdCountNCUnset = 0;
                    recordcount = 0;
                    RequestUtilityNew.ObjRequestUtilityNew.AddReportRequest(ReportsName.UnsettledPos,
                                              Constants.ReportStatus.Completed);
                    ReportsUtility.RemoveLastReportReq(ReportsName.UnsettledPos);
                }

                // For an NBFC user the request is marked downloaded after every page,
                // success or failure.
                if (UserInfo.UserId == Constants.User.NBFC)
                {
                    if (UserInfo.UserId == Constants.User.NBFC)
                    {
                        isRequestDownloaded = ReportRequest.NBFC_SuperUser;
                        RequestUtilityNew.ObjRequestUtilityNew.RaiseOnRepCompleted();
                    }
                }
            }
            catch (Exception e)
            {
                // Any parsing exception marks the request failed and is logged; rows of this page
                // not yet added are dropped, while rows already added stay in the table.
                RequestUtilityNew.ObjRequestUtilityNew.AddReportRequest(ReportsName.UnsettledPos,
                                          Constants.ReportStatus.Failed);
                Logger.Logger.WriteException(this, "MessageId", e.ToString(), Strings.m_Exception, e.ToString());
                if (UserInfo.UserId == Constants.User.NBFC)
                {
                    if (UserInfo.UserId == Constants.User.NBFC)
                    {
                        isRequestDownloaded = ReportRequest.NBFC_SuperUser;
                        RequestUtilityNew.ObjRequestUtilityNew.RaiseOnRepCompleted();
                    }
                }
            }

        }
        protected override void ProcessConfirmation(string[] fetchData,
                                                     ReportsName reportsName =
                                                         ReportsName.None)
        {

        }
        protected override void ProcessUpdatePrice(Tick tick)
        {
        }

        /// <summary>
        /// The same table is returned whatever report name is passed.
        /// </summary>
        public override DataTable GetReport(ReportsName reportName)
        {
            return dtUnSettledPos;
        }
        /// <summary>
        /// Replays queued pages in arrival order through ProcessReport, which reruns the full
        /// per-page path including the counter and completion check. Taking the _list lock again
        /// inside that path is allowed because C# locks are re-entrant on the same thread.
        /// </summary>
        private void saveUnsettledData()
        {
            lock (_list)
            {
                try
                {
                    foreach (var item in _list)
                    {
                        ProcessReport(item);
                    }
                }
                catch (Exception e)
                {
                    Logger.Logger.WriteException(this, "DownloadErrMsg", e.ToString(), Strings.m_Exception, e.ToString());
                }
                finally
                {
                    // Cleared even if a replay throws, so a later header page does not replay the
                    // same pages again.
                    if (_list != null) _list.Clear();
                }
            }
        }
    }
}
