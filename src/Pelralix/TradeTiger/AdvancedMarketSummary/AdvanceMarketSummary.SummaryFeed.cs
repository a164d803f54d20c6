using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Tools;
using DevExpress.Xpf.Grid;
using System.Windows.Threading;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    public partial class AdvanceMarketSummary : UserControl
    {
        /// <summary>
        /// Fills either the basic list or the advanced scan table from one text feed message. The
        /// data fields start at index 9. A value of "No Data" at index 9 clears the view and shows
        /// the empty-data message instead.
        /// </summary>
        public void UpdateMktSummaryData(string[] sIndata)
        {
            try
            {
                ConditionItem currentCondition = null;

                grdAdvance.ItemsSource = null;

                // This check runs before the basic and advanced branches, so both views share the
                // same empty-data handling. An array shorter than 10 elements throws here and is
                // logged by the outer catch.
                if (sIndata[9] == "No Data")
                {
                    grdAdvance.ItemsSource = null;
                    grdAdvance.RefreshData();
                    v.Clear();

                    cz.Visibility = Visibility.Visible;
                    cz.Text = Constants.MESSAGE_NO_DATA;
                    cz.Visibility = Visibility.Visible;
                    return;
                }
                else
                {
                    cz.Visibility = Visibility.Collapsed;
                }

                if (IsBasic)
                {
                    try
                    {
                        v.Clear();
                        ao = false;
                        List<MarketWatchItem> liMktWatch = new List<MarketWatchItem>();

                        // Basic records are six fields wide and start at index 9, and the last
                        // element is never read. For example, a 22-element array yields two
                        // records, at indexes 9..14 and 15..20.
                        for (int i = 9; i < (sIndata.Length - 1); i += 6)
                        {
                            // The arguments are not passed in feed order. The sixth field of a
                            // record (i + 5) goes second, ahead of fields i + 1 through i + 4.
                            MarketSummaryData objMarketdata = GetDataFromString(sIndata[i], sIndata[i + 5], sIndata[i + 1], sIndata[i + 2], sIndata[i + 3], sIndata[i + 4]);

                            v.Add(objMarketdata);
                            liMktWatch.Add(new MarketWatchItem()
                            {
                                DownloadedAt = this.Name,
                                Tick = GetTickFromMarketSummaryData(objMarketdata)
                            });
                        }
                        // The source is reset to null before it is assigned again, so the grid
                        // treats v as a new source even when it is the same collection instance.
                        lvBasicMktSummaryData.ItemsSource = null;

                        lvBasicMktSummaryData.ItemsSource = v;

                        da.Text = Constants.ConvertExchangeTimeFormat(ref Constants.ExchangeTime);
                        // The basic view has no paging, so the shown count and the total count are
                        // both the full record count.
                        txtPageInfo.Text = "Contracts : " + v.Count.ToString() + "/" + v.Count.ToString();
                        if ((colSymbol != null && this.Name == Constants.AdvanceMktSummaryToolname) || (colSymbol != null && this.Name == Constants.AdvanceOptionChainName) || (colSymbol != null && this.Name == Constants.AdvanceMktSummaryBuyersToolName))
                        {
                            colSymbol.Width = 180;
                        }

                        grdBasicView.RefreshData();

                        // Every parsed record is handed on as a market watch item so that live
                        // prices can be requested for it. This happens only after the grid has
                        // been refreshed.
                        if (aw != null)
                            aw(liMktWatch, true);
                    }
                    catch (IndexOutOfRangeException exIn)
                    {
                        Logger.Logger.FileLog(GeneralEvents.Reference, this, ExceptionUtility.FormatException(exIn));
                    }
                    catch (Exception ex)
                    {
                        Logger.Logger.FileLog(GeneralEvents.Reference, this, ExceptionUtility.FormatException(ex));
                    }
                    return;
                }
                if (IsAdvance)
                {
                    // Index 3 holds the request id. Replies meant for another panel instance are
                    // dropped here, before any table or header is touched.
                    if (sIndata[3] != this.Uid)
                    {
                        return;
                    }
                    else
                    {
                        int conditionID = Request.ConditionID;

                        // A SubConditionID of zero means a main condition, which is matched by
                        // MainID. Any other value is matched by SubID alone.
                        if (Request.SubConditionID == 0)
                        {
                            currentCondition = lstConditions.FirstOrDefault(x => x.Id == conditionID);
                        }
                        else
                        {
                            currentCondition = lstConditions.FirstOrDefault(x => x.SubID == Request.SubConditionID);
                        }
                    }
                    {
                        {

                            // Rows are added only when the reply belongs to the condition that is
                            // still selected. If the selection changed while the request was
                            // pending, the rows are skipped. The footer timestamp and the date
                            // pass below still run.
                            if (cmbRunCondition.SelectedItem == currentCondition)
                            {
                                int count = 9;
                                if (currentCondition.EnumMarketSummaryType == MarketSummaryType.Oicrossing || currentCondition.EnumMarketSummaryType == MarketSummaryType.Oiwiseheat)
                                {
                                    DateTime dt;
                                    // Index 9 and index 10 carry the two column header values. A
                                    // value longer than five characters is read as a numeric date
                                    // and rendered as dd/MM/yyyy. A shorter value gets ".1"
                                    // appended when it is three characters or fewer, and ".2"
                                    // otherwise.
                                    if (sIndata[9].Length > 5)
                                    {
                                        dt = Constants.CreateDateTime(Constants.GetDouble(sIndata[9]), "dd/MM/yy", null);
                                        sIndata[9] = dt.ToString("dd/MM/yyyy");
                                        dt = Constants.CreateDateTime(Constants.GetDouble(sIndata[10]), "dd/MM/yy", null);
                                        sIndata[10] = dt.ToString("dd/MM/yyyy");
                                    }
                                    else
                                    {
                                        if (sIndata[9].Length <= 3)
                                        {
                                            sIndata[9] = (sIndata[9] + "." + 1);
                                        }
                                        else
                                        {
                                            sIndata[9] = (sIndata[9] + "." + 2);
                                        }
                                        if (sIndata[10].Length <= 3)
                                        {
                                            sIndata[10] = (sIndata[10] + "." + 1);
                                        }
                                        else
                                        {
                                            sIndata[10] = (sIndata[10] + "." + 2);
                                        }
                                    }
                                    grdAdvance.Columns[3].Header = "complexname1" + sIndata[9];
                                    grdAdvance.Columns[4].Header = "complexname1" + sIndata[10];
                                    // Column 4 is moved to the last visible position and column 6
                                    // is hidden. Rows for these types start at index 11, because
                                    // indexes 9 and 10 were header values, not row data.
                                    grdAdvance.Columns[4].VisibleIndex = grdAdvance.Columns.Count - 1;
                                    grdAdvance.Columns[6].Visible = false;
                                    count = 11;
                                    ao = false;
                                }
                                if (currentCondition.EnumMarketSummaryType == MarketSummaryType.OPTNTHOITransaction)
                                {
                                    List<object[]> pricevalueobj = new List<object[]>();
                                    List<object[]> volumevalueobj = new List<object[]>();
                                    int i = count;
                                    // Records are seven fields wide. A trailing group of fewer
                                    // than seven fields is dropped.
                                    while (i < sIndata.Length)
                                    {
                                        if (sIndata.Length - i < 7)
                                            break;
                                        var temparr = new object[7];
                                        for (int j = 0; j < 7; j++)
                                        {
                                            temparr[j] = sIndata[i];
                                            i++;
                                        }
                                        // The sign of field 6 splits the records. Non-negative
                                        // values go to the left half and negative values to the
                                        // right half. The left half is sorted descending and the
                                        // right half ascending, so each side lists its largest
                                        // magnitude first.
                                        if (Constants.GetDouble(temparr[6]) >= 0)
                                        {
                                            pricevalueobj.Add(temparr);
                                        }
                                        else
                                        {
                                            volumevalueobj.Add(temparr);
                                        }
                                    }
                                    pricevalueobj.Sort((x, y) => Constants.GetDouble(y[6]).CompareTo((Constants.GetDouble(x[6]))));
                                    volumevalueobj.Sort((x, y) => Constants.GetDouble(x[6]).CompareTo((Constants.GetDouble(y[6]))));
                                    var datacount = pricevalueobj.Count > volumevalueobj.Count ? pricevalueobj.Count : volumevalueobj.Count;
                                    // Each table row holds one record per half, so there are fewer
                                    // rows than records. The flag and the count an let the pager
                                    // footer show the record total instead of the row total. For
                                    // example, 5 left and 3 right records make 5 rows but a total
                                    // of 8.
                                    ao = true;
                                    an = (pricevalueobj.Count + volumevalueobj.Count);
                                    for (int k = 0; k < datacount; k++)
                                    {
                                        // Fields 0..6 hold the left record and fields 7..13 hold
                                        // the right record. A side that has run out of records
                                        // leaves its half null.
                                        object[] ro = new object[14];
                                        if (pricevalueobj.Count > k)
                                        {
                                            Array.Copy(pricevalueobj[k], 0, ro, 0, 7);

                                        }
                                        if (volumevalueobj.Count > k)
                                        {
                                            Array.Copy(volumevalueobj[k], 0, ro, 7, 7);

                                        }
                                        var row = t.Rows.Add(ro);
                                    }
                                }
                                else
                                {
                                    for (int i = count; i < sIndata.Length; i++)
                                    {
                                        // A row is built only when a full set of fields, one per
                                        // condition column, remains. The inner loop advances i
                                        // past the row, and the i-- undoes the extra step taken by
                                        // the outer for loop.
                                        if (sIndata.Length >= i + currentCondition.ColumnList.Count)
                                        {
                                            object[] row1 = new object[currentCondition.ColumnList.Count];
                                            int j = 0;
                                            while (j < currentCondition.ColumnList.Count)
                                            {
                                                // Empty strings are stored as null, so numeric cells
                                                // stay blank instead of holding an empty string.
                                                if (sIndata[i].Length > 0)
                                                {
                                                    row1[j] = sIndata[i];
                                                }
                                                else
                                                {
                                                    row1[j] = null;
                                                }
                                                i++;
                                                j++;
                                            }
                                            i--;
                                            if (currentCondition.EnumMarketSummaryType == MarketSummaryType.MarketEvent || currentCondition.EnumMarketSummaryType == MarketSummaryType.CornerEvent || currentCondition.EnumMarketSummaryType == MarketSummaryType.ExcEvent || currentCondition.EnumMarketSummaryType == MarketSummaryType.VolumeWiseHeat)
                                            {
                                                DateTime dt = Constants.CreateDateTime(Constants.GetDouble(row1[2]), "dd/MM/yy", null);

                                                // This is an interim full DateTime string. The loop
                                                // below replaces field 2 of every row with
                                                // dd/MM/yyyy, and that pass reads the value back
                                                // as a date.
                                                row1[2] = dt.ToString();
                                            }
                                            var row = t.Rows.Add(row1);
                                        }
                                    }
                                    ao = false;
                                }

                            }
                        }
                        // The second-to-last field holds the update time, with spaces between its
                        // parts that are turned into colons for display.
                        da.Text = "Updated : " + sIndata[sIndata.Length - 2].Replace(" ", ":");
                    }
                    // This reformat pass covers every row in t, not only the rows added by this
                    // message.
                    if (currentCondition.EnumMarketSummaryType == MarketSummaryType.MarketEvent || currentCondition.EnumMarketSummaryType == MarketSummaryType.CornerEvent || currentCondition.EnumMarketSummaryType == MarketSummaryType.ExcEvent || currentCondition.EnumMarketSummaryType == MarketSummaryType.VolumeWiseHeat)
                    {
                        for (int j = 0; j < t.Rows.Count; j++)
                        {
                            DataRow dr = t.Rows[j];
                            dr.SetField(2, Convert.ToDateTime(dr.ItemArray[2]).ToString("dd/MM/yyyy"));
                        }
                    }
                    // Recomputing the pages also jumps back to page 1.
                    CalculatePagerInfo();
                    grdAdvanceView.RefreshData();
                    this.UpdateLayout();
                }
            }
            catch (Exception exx)
            {
                Logger.Logger.FileLog(GeneralEvents.Reference, this, ExceptionUtility.FormatException(exx));
            }
        }
        /// <summary>
        /// Binary feed counterpart of the text path. It is processed only when reqId equals
        /// MESSAGE_FEEDNODATA, and the condition comes from Constants.lastMKTRequest instead of the
        /// panel's own request.
        /// </summary>
        public void UpdateMktSummaryDataByte(string reqId, string updatedDate, List<object[]> liObj)
        {
            try
            {
                cz.Visibility = Visibility.Collapsed;
                if (reqId != Constants.MESSAGE_FEEDNODATA)
                {
                    return;
                }

                int conditionID = Constants.lastMKTRequest.ConditionID;
                ConditionItem currentCondition = null;
                if (Constants.lastMKTRequest.SubConditionID == 0)
                {
                    currentCondition = lstConditions.FirstOrDefault(x => x.Id == conditionID);
                }
                else
                {
                    currentCondition = lstConditions.FirstOrDefault(x => x.SubID == Constants.lastMKTRequest.SubConditionID);
                }

                {
                    if (cmbRunCondition.SelectedItem == currentCondition)
                    {
                        if (currentCondition.EnumMarketSummaryType == MarketSummaryType.Oicrossing || currentCondition.EnumMarketSummaryType == MarketSummaryType.Oiwiseheat)
                        {
                            // Only the first record is read. Its fields 9 and 10 supply the two
                            // column header dates, and the loop exits after that record.
                            for (int i = 0; i < liObj.Count; i++)
                            {
                                if (i == 0)
                                {
                                    DateTime dt = Constants.CreateDateTime(Constants.GetDouble(liObj[i][9]), "dd/MM/yy", null);
                                    string s1 = dt.ToString("dd/MM/yyyy");
                                    dt = Constants.CreateDateTime(Constants.GetDouble(liObj[i][10]), "dd/MM/yy", null);
                                    string s2 = dt.ToString("dd/MM/yyyy");
                                    grdAdvance.Columns[3].Header = "complexname1" + s1;
                                    grdAdvance.Columns[4].Header = "complexname1" + s2;
                                    break;
                                }
                            }
                        }
                        if (currentCondition.EnumMarketSummaryType == MarketSummaryType.OPTNTHOITransaction)
                        {
                            List<object[]> pricevalueobj = new List<object[]>();
                            List<object[]> volumevalueobj = new List<object[]>();
                            foreach (object[] data in liObj)
                            {
                                // Same left/right split and sort as the text path. This path does
                                // not set ao or an, so the footer total falls back to the flag
                                // left by an earlier update.
                                if (Constants.GetDouble(data[6]) >= 0)
                                {
                                    pricevalueobj.Add(data);
                                }
                                else
                                {
                                    volumevalueobj.Add(data);
                                }
                            }
                            pricevalueobj.Sort((x, y) => Constants.GetDouble(y[6]).CompareTo((Constants.GetDouble(x[6]))));
                            volumevalueobj.Sort((x, y) => Constants.GetDouble(x[6]).CompareTo((Constants.GetDouble(y[6]))));
                            var datacount = pricevalueobj.Count > volumevalueobj.Count ? pricevalueobj.Count : volumevalueobj.Count;
                            for (int i = 0; i < datacount; i++)
                            {
                                object[] ro = new object[14];
                                if (pricevalueobj.Count > i)
                                {
                                    Array.Copy(pricevalueobj[i], 0, ro, 0, 7);
                                }
                                if (volumevalueobj.Count > i)
                                {
                                    Array.Copy(volumevalueobj[i], 0, ro, 7, 7);

                                }
                                var row = t.Rows.Add(ro);
                            }
                        }
                        else
                        {
                            foreach (object[] cData in liObj)
                            {
                                // For the two OI types only the first nine fields become the row.
                                // The remaining fields, including the header dates, are dropped.
                                object[] row1 = cData.Take(9).ToArray();
                                if (currentCondition.EnumMarketSummaryType == MarketSummaryType.MarketEvent || currentCondition.EnumMarketSummaryType == MarketSummaryType.CornerEvent || currentCondition.EnumMarketSummaryType == MarketSummaryType.ExcEvent || currentCondition.EnumMarketSummaryType == MarketSummaryType.VolumeWiseHeat)
                                {
                                    DateTime dt = Constants.CreateDateTime(Constants.GetDouble(cData[2]), "dd/MM/yy", null);
                                    // Field 2 is converted in cData, not in row1. For the event
                                    // types the whole cData is added, so the conversion takes
                                    // effect. The later pass rewrites it again to dd/MM/yyyy.
                                    cData[2] = dt.ToString();
                                }
                                if (currentCondition.EnumMarketSummaryType == MarketSummaryType.Oicrossing || currentCondition.EnumMarketSummaryType == MarketSummaryType.Oiwiseheat)
                                {
                                    var row = t.Rows.Add(row1);
                                }
                                else
                                {
                                    var row = t.Rows.Add(cData);
                                }
                            }
                        }
                    }
                }
                da.Text = updatedDate;
                if (currentCondition.EnumMarketSummaryType == MarketSummaryType.MarketEvent || currentCondition.EnumMarketSummaryType == MarketSummaryType.CornerEvent || currentCondition.EnumMarketSummaryType == MarketSummaryType.ExcEvent || currentCondition.EnumMarketSummaryType == MarketSummaryType.VolumeWiseHeat)
                {
                    for (int i = 0; i < t.Rows.Count; i++)
                    {
                        DataRow dr = t.Rows[i];
                        dr.SetField(2, Convert.ToDateTime(dr.ItemArray[2]).ToString("dd/MM/yyyy"));
                    }
                }
                CalculatePagerInfo();
                grdAdvanceView.RefreshData();
                this.UpdateLayout();
            }
            catch (Exception ex)
            {
                Logger.Logger.FileLog(GeneralEvents.Reference, this, ExceptionUtility.FormatException(ex));
            }
        }
        /// <summary>
        /// Items are appended to v without clearing it first, then forwarded for live price
        /// requests. Errors are logged with the message only.
        /// </summary>
        public void GetMktSummaryData(Constants.MarketSummaryType tradetype, List<MarketSummaryData> Data)
        {
            foreach (MarketSummaryData item in Data)
            {
                v.Add(item);
            }
            try
            {
                List<MarketWatchItem> liMktWatch = Data.Select(CreateMarketWatchItem).ToList();
                if (aw != null)
                    aw(liMktWatch, true);
            }
            catch (Exception ex)
            {
                Logger.Logger.FileLog(GeneralEvents.Reference, this, ex.Message);
            }
        }

        public void UpdateMktSummaryDataByte(string reqId, string UpdatedDateTime, List<MarketSummaryData> liSummData)
        {
            try
            {
                cz.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                Logger.Logger.FileLog(GeneralEvents.Reference, this, ExceptionUtility.FormatException(ex));
            }
        }

    }
}
