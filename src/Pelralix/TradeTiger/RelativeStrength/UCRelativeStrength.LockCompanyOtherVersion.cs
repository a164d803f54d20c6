/*
 * Splits a list of RSIDataSelective records into per-index records and day-based records, and
 * rewrites the protected data stored through RsIndicatorTablesHashTable. ToLockCompanyToRs walks
 * each index that appears both in the records and in cy. For each one it deletes the index's
 * protected data, appends per-ticker data matched against the index's market watch file, and
 * deletes the data keyed by NseCode. It then saves the day records and the grouped leftovers under
 * ALL_CONSTANT and cd. The list passed in is changed in place, so callers see it shrink.
 * StartStopBtn chooses between G and F by the cq flag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;

using Pelralix.TradeTiger.Global;
using MessageBox = System.Windows.MessageBox;
namespace Pelralix.TradeTiger.RelativeStrength
{
    public partial class UCRelativeStrength : UserControl
    {
        /// <summary>
        /// Returns the records of the processed indexes plus the day records tagged AllTickers, or
        /// null if any step throws. The caller's list loses every processed-index record and every
        /// day record.
        /// </summary>
        List<Pelralix.TradeTiger.Global.RSIDataSelective> ToLockCompanyToRs(List<Pelralix.TradeTiger.Global.RSIDataSelective> RSI)
        {
            try
            {
                List<Pelralix.TradeTiger.Global.RSIDataSelective> ToUnLockData = new List<Pelralix.TradeTiger.Global.RSIDataSelective>();
                // Only index values that also appear as an IndexCode in cy are processed. For
                // example, records for indexes A and B checked against a cy that holds only B
                // yield just B.
                string[] distTickerList = (RSI.Join(cy, OuterKey => OuterKey.IndexValue, innerKey => innerKey.IndexCode, (OuterKey, innerKey) => OuterKey.IndexValue).Distinct()).ToArray();
                List<MarketWatchItem> base_file = null;
                foreach (var item in distTickerList)
                {
                    // Records of every processed index are collected in ToUnLockData; if no index
                    // matched cy it stays empty.
                    ToUnLockData.AddRange(RSI.Where(x => x.IndexValue == item).Distinct().ToList());
                    // The index's existing protected data is deleted before the per-ticker data is
                    // appended below.
                    Global.FileHandling.DeleteProtectedData(Global.HashTables.RsIndicatorTablesHashTable(), item, RSI.Where(x => x.IndexValue == item).Distinct().ToList());
                    string[] TickerList = RSI.Where(x => x.IndexValue == item).Select(x => x.TickerId).Distinct().ToArray();
                    base_file = Global.FileHandling.ReadMarketWatchItems(item, new string[] { Global.FileAndFolderPaths.getTCSVFileExtentionPath() });
                    List<RSIDataSelective> MWList = new List<RSIDataSelective>();
                    foreach (var ticker in TickerList)
                    {
                        // Keeps only records whose TickerId matches an NseCode in the index's
                        // market watch file. A ticker missing from that file gives an empty list,
                        // which is still passed to AppendProtectedData.
                        List<RSIDataSelective> tickerMWList = RSI.Join(base_file, outerKeySelector => outerKeySelector.TickerId, innerKeySelector => innerKeySelector.NseCode, (outerKeySelector, innerKeySelector) => new { d1 = outerKeySelector, d2 = innerKeySelector }).Where(x => x.d1.TickerId == ticker).Select(x => x.d1).Distinct().ToList();
                        // One record per stockTable remains for the ticker.
                        tickerMWList = tickerMWList.GroupBy(x => x.stockTable).Select(g => g.First(x => x.TickerId == ticker)).ToList();
                        Global.FileHandling.AppendProtectedData(Global.HashTables.RsIndicatorTablesHashTable(), item, ticker, tickerMWList);
                        MWList.AddRange(tickerMWList);
                        List<RSIDataSelective> selectedRSI = RSI.Where(x => x.TickerId == ticker).Distinct().ToList();
                        MWList.AddRange(selectedRSI);
                    }
                    if (MWList != null)
                    {
                        if (MWList.Count > 0)
                        {
                            foreach (RSIDataSelective item1 in MWList)
                            {
                                List<RSIDataSelective> datalist1 = RSI.Where(x => x.NseCode == item1.NseCode).Distinct().ToList();
                                Global.FileHandling.DeleteProtectedData(Global.HashTables.RsIndicatorTablesHashTable(), item1.NseCode, datalist1);
                            }
                        }
                    }
                    // Removing the index's records here keeps them out of the day and grouping
                    // steps that follow.
                    RSI.RemoveAll(x => x.IndexValue == item);
                }
                List<RSIDataSelective> day = RSI.Where(x => x.stockTable.Contains(Global.Constants.DAY_CONSTANT)).ToList();
                if (day != null)
                {
                    if (day.Count > 0)
                    {
                        for (int i = 0; i < day.Count; i++)
                        {
                            RSI.Remove(day[i]);
                        }
                    }
                }
                if (RSI.Count > 0)
                {
                    // Only stockTables with more than two remaining records survive, as one record
                    // each. For example, three records for table T yield one and two records yield
                    // none. Reassigning RSI here does not touch the caller's list.
                    RSI = RSI.GroupBy(X=>X.stockTable).Where(x => x.Count() > 2).Select(X=>X.First()).ToList();
                    day.AddRange(RSI);
                }
                List<RSIDataSelective> RSLastData = new List<RSIDataSelective>(day.Where(x => x.IndexValue == Global.Constants.AllTickers));
                RSLastData.AddRange(ToUnLockData);
                // day now holds the day records plus the grouped survivors, and they are stored
                // under ALL_CONSTANT and cd.
                Global.FileHandling.AppendProtectedData(Global.HashTables.RsIndicatorTablesHashTable(), Global.Constants.ALL_CONSTANT, cd, day);
                return RSLastData;
            }
            catch (Exception ex)
            {
                // The error is reported and the method returns null, so callers must handle a null
                // result.
                GeneralEvents.Reference.OnErrorOccurred(this, "Error occured while Locking and Unlocking the data in" + ex.StackTrace + "Message" + ex.Message);
            }
            return null;
        }

        private void StartStopBtn()
        {
            // This method reads cq but never changes it.
            if (cq)
                G();
            else
                F();
        }
    }
}
