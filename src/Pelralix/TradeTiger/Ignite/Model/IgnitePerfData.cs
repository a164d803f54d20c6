/*
 * Holds two process-wide in-memory stores, one of per-customer performance rows and one of client
 * summary rows, behind a single shared instance. Callers append batches, query by customer, trade
 * type, asset type or date range, remove or clear rows, and ask for the earliest or latest date
 * held. Each list serves as its own lock, so every read and write of that list inside these
 * methods runs one at a time. Most methods catch any exception, log it through GeneralEvents and
 * return 0, null or nothing instead of throwing.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger.Ignite.Model
{
    public class IgnitePerfData
    {
        /// <summary>
        /// The private constructor means the only instance is the one exposed by
        /// RefIgnitePerformance.
        /// </summary>
        private IgnitePerfData() { }

        /// <summary>
        /// The pattern gives day, abbreviated month name and four-digit year; the month name
        /// follows the current culture because ToString is given no culture.
        /// </summary>
        private const string DisplayDateFormat = "dd-MMM-yyyy";

        static IgnitePerfData _refIgnitePerformance = new IgnitePerfData();

        /// <summary>
        /// Static and readonly, so every caller shares this one list; it is also the lock object
        /// for all performance-row methods.
        /// </summary>
        private static readonly List<IgnitePerformance> _lstIgnitePerformance = new List<IgnitePerformance>();

        /// <summary>
        /// Also shared by all callers, and the lock object for every client summary method.
        /// </summary>
        private static readonly List<IgniteSummaryData> _lstIgniteSummaryData = new List<IgniteSummaryData>();

        /// <summary>
        /// Shared instance of IgnitePerfData
        /// </summary>
        public static IgnitePerfData RefIgnitePerformance
        {
            get
            {
                return _refIgnitePerformance;
            }
        }

        /// <summary>
        /// AsEnumerable hides the List type, but enumeration still walks the live list, not a copy.
        /// </summary>
        public IEnumerable<IgnitePerformance> GetIgnitePerformanceData
        {
            get
            {
                return _lstIgnitePerformance.AsEnumerable();
            }
        }

        #region Public Methods
        /// <summary>
        /// Appends every row of lstNewData at the end of the store. A null argument makes Select
        /// throw, and like any other failure that exception is logged and swallowed, so the caller
        /// gets no signal.
        /// </summary>
        public void AddPerformanceData(List<IgnitePerformance> lstNewData)
        {
            try
            {
                lock (_lstIgnitePerformance)
                {
                    var dates = lstNewData.Select(ign => ign.IgomSKOrderDate).Distinct().ToArray();
                    var customerIds = lstNewData.Select(ign => ign.IgomCustomerId).Distinct().ToArray();
                    for (int i = 0; i < customerIds.Length; i++)
                    {
                        for (int j = 0; j < dates.Length; j++)
                        {
                            int index = _lstIgnitePerformance.FindIndex(ign => ign.IgomCustomerId == customerIds[i] && ign.IgomSKOrderDate == dates[j]);
                        }
                    }
                    _lstIgnitePerformance.AddRange(lstNewData);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOrWriteToFile("IgnitePerformance", ex);
            }
        }

        /// <summary>
        /// A row matches when its customer id equals customerId and its order date lies in the
        /// inclusive range fromDate to toDate. Passing "All" for tradeTypeID or assetType turns
        /// that filter off. For example, fromDate equal to toDate returns only that one date's
        /// rows. Results are sorted by order date ascending and returned as a new list. This method
        /// has no try block, so exceptions reach the caller.
        /// </summary>
        public List<IgnitePerformance> GetSpecificCustomerPerfData(string customerId, string tradeTypeID, string assetType, int fromDate, int toDate)
        {
            lock (_lstIgnitePerformance)
            {
                return (from rows in _lstIgnitePerformance
                        where
                         ((rows.IgtTradeType == tradeTypeID) || tradeTypeID == "All") && ((rows.AssetType == assetType) || assetType == "All")
                         && rows.IgomCustomerId == customerId && rows.IgomSKOrderDate >= fromDate && rows.IgomSKOrderDate <= toDate
                        orderby rows.IgomSKOrderDate
                        select rows).ToList();
            }
        }

        public int GetMaxDate(string customerID)
        {
            try
            {
                lock (_lstIgnitePerformance)
                {
                    // The Any check is needed because Max over an empty int sequence throws
                    // InvalidOperationException; with it, a customer with no rows gets 0.
                    if (_lstIgnitePerformance.Any(d => d.IgomCustomerId == customerID))
                    {
                        return _lstIgnitePerformance.Where(d => d.IgomCustomerId == customerID).Select(d => d.IgomSKOrderDate).Max();
                    }
                    return 0;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOrWriteToFile("IgnitePerformance", ex);
                return 0;
            }

        }

        /// <summary>
        /// Returns 0 both when the customer has no rows and when an exception is logged, so callers
        /// cannot tell the two apart.
        /// </summary>
        public int GetMinDate(string customerID)
        {
            try
            {
                lock (_lstIgnitePerformance)
                {
                    if (_lstIgnitePerformance.Any(d => d.IgomCustomerId == customerID))
                    {
                        return _lstIgnitePerformance.Where(d => d.IgomCustomerId == customerID).Select(d => d.IgomSqOffOrderDate).Min();
                    }
                    return 0;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOrWriteToFile("IgnitePerformance", ex);
                return 0;
            }

        }

        /// <summary>
        /// Static, unlike the other members, but it locks the same shared list. List.Remove drops
        /// only the first element equal to each item by Equals, and items not found are skipped
        /// without error.
        /// </summary>
        public static void RemovePerformanceData(List<IgnitePerformance> lstPerformance)
        {
            try
            {
                lock (_lstIgnitePerformance)
                {
                    foreach (IgnitePerformance perf in lstPerformance)
                    {
                        var value = _lstIgnitePerformance.Remove(perf);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOrWriteToFile("IgnitePerformance", ex);
            }
        }

        /// <summary>
        /// Empties the store under its lock, so no other method of this class sees a partly cleared
        /// list.
        /// </summary>
        public void ClearIgnitePerformanceData()
        {
            if (_lstIgnitePerformance != null)
            {
                lock (_lstIgnitePerformance)
                {
                    _lstIgnitePerformance.Clear();
                }
            }
        }
        #endregion

        #region Client Summary Report Handlers

        /// <summary>
        /// Min and Max over an empty sequence throw, so the Count check makes an empty store return
        /// 0, the same value returned after a logged failure.
        /// </summary>
        public int GetMaxDateClientSummary()
        {
            try
            {
                lock (_lstIgniteSummaryData)
                {
                    if (_lstIgniteSummaryData.Count > 0)
                    {
                        return _lstIgniteSummaryData.Select(d => d.StartDate).Max();
                    }
                    return 0;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOrWriteToFile("IgnitePerformance", ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns null rather than an empty array when there are no rows, so callers must check
        /// for null before use.
        /// </summary>
        public string[] GetClientSummaryCustomerId()
        {
            try
            {
                lock (_lstIgniteSummaryData)
                {
                    if (_lstIgniteSummaryData.Count > 0)
                    {
                        return _lstIgniteSummaryData.Select(d => d.CustomerID).Distinct().ToArray();
                    }
                    return null;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOrWriteToFile("IgnitePerformance", ex);
                return null;
            }
        }

        /// <summary>
        /// Mirrors GetMaxDateClientSummary but takes the smallest StartDate; it returns 0 when
        /// empty or on failure.
        /// </summary>
        public int GetMinDateClientSummary()
        {
            try
            {
                lock (_lstIgniteSummaryData)
                {
                    if (_lstIgniteSummaryData.Count > 0)
                    {
                        return _lstIgniteSummaryData.Select(d => d.StartDate).Min();
                    }
                    return 0;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOrWriteToFile("IgnitePerformance", ex);
                return 0;
            }
        }

        /// <summary>
        /// Keeps rows whose StartDate is in the inclusive range frmDate to toDate, then builds one
        /// output row per customer. For example, two rows for one customer with StartDate 10 and 20
        /// and NumberOfCFE 3 and 4 give StartDate from 10, EndDate from 20 and NoOfCFe 7. Customers
        /// with no rows in range do not appear, and a logged failure returns null.
        /// </summary>
        public List<SummaryDisplayData> GetClientSummaryReport(int frmDate, int toDate)
        {
            try
            {
                lock (_lstIgniteSummaryData)
                {
                    // GroupBy emits groups in the order each customer first appears in the list,
                    // so the report order follows insertion order.
                    return _lstIgniteSummaryData.Where(d => d.StartDate >= frmDate && d.StartDate <= toDate).GroupBy(d => d.CustomerID).Select(d => new SummaryDisplayData
                   {
                       CustomerID = d.Key,
                       StartDate = Utility.ConvertDate(d.Min(m => m.StartDate)).ToString(DisplayDateFormat),
                       EndDate = Utility.ConvertDate(d.Max(m => m.StartDate)).ToString(DisplayDateFormat),
                       NoOfCFe = d.Sum(m => m.NumberOfCFE),
                       NoOfInstr = d.Sum(m => m.NumberOfInstru),
                       NoOfFnO = d.Sum(m => m.NumberOfFNO),
                       CfeBrokerage = d.Sum(m => m.CFEBrokerage),
                       CfInstrBrokerage = d.Sum(m => m.CFInstrBrokerage),
                       FnOBrokerage = d.Sum(m => m.FNOBrokerage),
                       MaxEntryDate = Utility.ConvertDate(d.Max(m => m.LastTradedDate)).ToString(DisplayDateFormat),
                       TradedDays = d.Sum(m => m.Traded)
                   }).ToList();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOrWriteToFile("IgnitePerformance", ex);
                return null;
            }
        }

        /// <summary>
        /// Appends all of lstNewData to the summary store. A null argument or any other failure is
        /// logged and swallowed.
        /// </summary>
        public void AddClientSummaryData(List<IgniteSummaryData> lstNewData)
        {
            try
            {
                lock (_lstIgniteSummaryData)
                {
                    var dates = lstNewData.Select(ign => ign.StartDate).Distinct().ToArray();
                    var customerIds = lstNewData.Select(ign => ign.CustomerID).Distinct().ToArray();
                    for (int i = 0; i < customerIds.Length; i++)
                    {
                        for (int j = 0; j < dates.Length; j++)
                        {
                            int index = _lstIgniteSummaryData.FindIndex(ign => ign.CustomerID == customerIds[i] && ign.StartDate == dates[j]);
                        }
                    }
                    _lstIgniteSummaryData.AddRange(lstNewData);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOrWriteToFile("IgnitePerformance", ex);
            }
        }

        /// <summary>
        /// Empties the summary store under its lock, after which the min and max date methods
        /// return 0 and GetClientSummaryCustomerId returns null.
        /// </summary>
        public void ClearIgniteClientSummary()
        {
            if (_lstIgniteSummaryData != null)
            {
                lock (_lstIgniteSummaryData)
                {
                    _lstIgniteSummaryData.Clear();
                }
            }
        }
        #endregion
    }
}
