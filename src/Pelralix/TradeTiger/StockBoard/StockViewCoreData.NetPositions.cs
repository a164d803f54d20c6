/*
 * Keeps per-scrip holding, net-position and limit data in step with admin report responses, and
 * pushes the results to the dashboard, the scrip detail view and JSON files.
 * AddUpdateScripHoldingSummary rebuilds the holding list, recomputes totals, refreshes the open
 * detail view and writes two snapshots named by exchange time. AddUpdateNetPosition either counts
 * rows per field-3 value for the dashboard (scripCode zero or less) or accumulates quantity and
 * cash rows in fw for the selected scrip, then hands them to UpdateRunningScripData and
 * CalculateCustomerMargin. AddUpdateLimitStatement refills fx and also ends in
 * CalculateCustomerMargin. Response entries are positional object arrays, every loop starts at
 * index 1, and each method logs exceptions through GeneralEvents.Reference.OnErrorLogged instead
 * of throwing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Web.Script.Serialization;
using System.Windows;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System.IO;

namespace Pelralix.TradeTiger.StockBoard
{
    public partial class StockViewCoreData : Notifier, IDisposable
    {
        /// <summary>
        /// Rebuilds _customerScripHolding from data, then recalculates totals, refreshes the detail
        /// view if it is open and saves snapshots; every step after the loop depends on the list
        /// being complete, so they run only once the loop ends.
        /// </summary>
        public void AddUpdateScripHoldingSummary(List<JasonScripHolding> data)
        {
            try
            {
                _customerScripHolding.Clear();

                lock (_customerScripHolding)
                {
                    foreach (JasonScripHolding jScripHolding in data)
                    {
                        // The list was just cleared, so a match here can only be an entry added
                        // earlier in this same call for the same ScripCode; otherwise a fresh
                        // ScripHolding is used.
                        ScripHolding scripHolding = _customerScripHolding.FirstOrDefault(c => c.ScripCode == jScripHolding.ScripCode) ?? new ScripHolding();

                        scripHolding.InProfitLossPrice = jScripHolding.InProfitLossPrice;
                        scripHolding.OutProfitLossPrice = jScripHolding.OutProfitLossPrice;
                        scripHolding.InPendingPositions = jScripHolding.InPendingPositions;
                        scripHolding.OutPendingPositions = jScripHolding.OutPendingPositions;

                        _customerScripHolding.Add(scripHolding);

                        // SetTotalCustomerHolding is fed the raw input entry once per element of
                        // data, not the merged ScripHolding.
                        SetTotalCustomerHolding(jScripHolding);
                    }
                }

                // Runs after the lock is released and after every entry is added, so the totals
                // reflect the whole input.
                CalculateTotal();

                // The detail view is refreshed only while it is open, using the last trade rate of
                // SelectedScripCode; nothing happens if GetScripDetails finds no detail.
                if (Constants.IsCompanyDetailsViewOpen)
                {
                    var stockViewScripDetail = GetScripDetails(SelectedScripCode);
                    if (stockViewScripDetail != null)
                        AddUpdateRunningScripomment(SelectedScripCode, stockViewScripDetail.LastTradeRate, false);
                }

                // save it to json in admin report folder
                var pathfolder = FoldersPath.Reference;
                string adminReportFolderPath = pathfolder.AdminReportsFolderPath;
                // The folder is created when missing so the serializer calls below have somewhere
                // to write.
                var directory = new DirectoryInfo(adminReportFolderPath);
                if (!directory.Exists)
                {
                    directory.Create();
                }
                // Name is folder + Constants.LastAdminCalculationFilePath + "_" + exchange time as
                // HHmm + ".json"; at 09:15 exchange time the suffix is "_0915.json", so calls
                // within the same exchange minute produce the same name.
                string filePath = adminReportFolderPath + Constants.LastAdminCalculationFilePath + "_" + Constants.ExchangeTime.ToString("HHmm") + ".json";

                // ClearAdminDashBoard gets the folder before the new snapshot is written into it.
                ClearAdminDashBoard(directory);
                Serializer.Serialize(_customerScripHolding,
                    Path.Combine(adminReportFolderPath, filePath));

                // save it to json in admin report folder
                filePath = adminReportFolderPath + "\\Spotlist" + Constants.LastAdminCalculationFilePath + "_" + Constants.ExchangeTime.ToString("HHmm") + ".json";
                // The second snapshot uses the same time suffix with "\Spotlist" placed before the
                // constant name, and serializes fs rather than the holding list.
                Serializer.Serialize(fs, filePath);
            }
            catch (Exception ex)
            {
                // Any failure, including folder or file errors, is logged under "Admin report" and
                // swallowed; the rebuilt list and totals stay as they were when the error hit.
                GeneralEvents.Reference.OnErrorLogged("Admin report", ex.Value());
            }
        }

        /// <summary>
        /// Copies each scrip's count from NetPositionCount onto the matching dashboard entry in
        /// _library; an entry with no match gets the default count of 0, and when NetPositionCount
        /// is empty the dashboard is left untouched.
        /// </summary>
        private void UpdateDashBoardNetPositionCount()
        {
            try
            {
                if (NetPositionCount.Count > 0)
                {
                    lock (_library)
                    {
                        foreach (StockViewDashBoard stockDashboard in _library)
                        {
                            stockDashboard.NetPositionCount = NetPositionCount
                                .Where(c => c.ScripCode == stockDashboard.ScripCode).Select(c => c.Count)
                                .FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorLogged(this, ex.Value());
            }
        }

        /// <summary>
        /// With scripCode zero or less it only counts rows per field-3 value and updates the
        /// dashboard; otherwise it rebuilds fw for scripCode, but only when that code is the
        /// selected one, and then refreshes running data and margins.
        /// </summary>
        public void AddUpdateNetPosition(List<AdminReportResponse> dataNetPosition,  int scripCode)
        {
            try
            {
                // Counting mode: e.g. rows whose field 3 holds "A", "B", "A" give counts A=2 and
                // B=1, stored under ScripCode.
                if (scripCode <= 0)
                {
                    NetPositionCount.Clear();
                    
                    for (int intCounter = 1; intCounter < dataNetPosition.Count; intCounter++)
                    {
                        string userId;
                        // A row is skipped when its upper-cased field 0 matches the text tested
                        // here; the same test appears in every loop of this file.
                        if (dataNetPosition[intCounter] != null && ((object[])dataNetPosition[intCounter].Records)[0].Value().SafeToUpper().Equals("scripTradeRate"))
                            continue;
                         userId = ((object[])dataNetPosition[intCounter].Records)[3].Value();
                        var netPosition = NetPositionCount.FirstOrDefault(c => c.ScripCode == userId);
                        if (netPosition == null)
                        {
                            NetPositionCount.Add(new NetPositionCount() {ScripCode = userId, Count = 1});
                        }
                        else
                        {
                            netPosition.Count = netPosition.Count + 1;
                        }
                    }

                    // The dashboard update runs only when at least one row was counted.
                    if (NetPositionCount.Count > 0)
                        UpdateDashBoardNetPositionCount();

                    // Returning here keeps the per-scrip branch below from running in counting
                    // mode.
                    return;
                }
                
                    // fw is emptied before the SelectedScripCode check, so a call for a scrip that
                    // is not selected still leaves fw with no rows.
                    fw.Rows.Clear();

                    if (SelectedScripCode != scripCode) return;
                    lock (fw)
                    {
                        for (int intCounter = 1; intCounter < dataNetPosition.Count; intCounter++)
                        {
                            var scripQty = 0.0;
                            var longQty = 0.0;
                            var scripCash = 0.0;
                            var cashQty = 0.0;
                            if (dataNetPosition[intCounter] != null && ((object[])dataNetPosition[intCounter].Records)[0].Value().SafeToUpper().Equals("scripTradeRate"))
                                continue;


                            var tradeRate = ((object[])dataNetPosition[intCounter].Records)[0].Value().Trim();
                            var userId = ((object[])dataNetPosition[intCounter].Records)[3].Value().Trim();

                            // Trade rate and user id are inserted unquoted into the Select filter,
                            // and only rows with a non-null scripLastRate count as a match to
                            // merge into.
                            var dataRows =
                                fw.Select("scripTradeRate=" + tradeRate + " AND " + "scripUserID=" +
                                                            userId + " AND " + "scripLastRate IS NOT NULL");
                            if (dataRows.Length > 0)
                            {
                                // Running totals already stored on the matched row; the new row's
                                // values are added on top of them.
                                var existingQty = Convert.ToInt32(dataRows[0]["scripNetPositionQty"]);
                                var existingCash = Convert.ToDouble(dataRows[0]["scripNetPositionCash"]);

                                // Fields 11 and 23 are added to the quantity; fields 15 and 27 go
                                // into cash only when their paired quantity is non-zero, while
                                // fields 16 and 28 always do. E.g. field 11=10, 23=0, 15=500,
                                // 27=200, 16=5, 28=3 adds 10 to quantity and 500+0+5+3=508 to
                                // cash.
                                var doubleSellTradeVal = Convert.ToInt32(((object[])dataNetPosition[intCounter].Records)[11]);
                                var doubleBuyTradeVal = Convert.ToInt32(((object[])dataNetPosition[intCounter].Records)[23]);

                                if (doubleSellTradeVal != 0)
                                    scripQty = Convert.ToDouble(((object[])dataNetPosition[intCounter].Records)[15]);
                                if (doubleBuyTradeVal != 0)
                                    longQty = Convert.ToDouble(((object[])dataNetPosition[intCounter].Records)[27]);

                                dataRows[0]["scripNetPositionQty"] = existingQty + doubleSellTradeVal + doubleBuyTradeVal;

                                cashQty = Convert.ToDouble(((object[])dataNetPosition[intCounter].Records)[16]);
                                scripCash = Convert.ToDouble(((object[])dataNetPosition[intCounter].Records)[28]);

                                dataRows[0]["scripNetPositionCash"] = existingCash + scripQty + longQty + cashQty + scripCash;
                            }
                            else
                            {
                                // No mergeable row yet: a new row gets the same arithmetic as the
                                // merge branch, without existing totals.
                                DataRow dataRow = fw.NewRow();
                                dataRow["scripTradeRate"] = tradeRate;
                                dataRow["scripUserID"] = userId;

                                var doubleSellTradeVal = Convert.ToInt32(((object[])dataNetPosition[intCounter].Records)[11]);
                                var doubleBuyTradeVal = Convert.ToInt32(((object[])dataNetPosition[intCounter].Records)[23]);

                                if (doubleSellTradeVal != 0)
                                    scripQty = Convert.ToDouble(((object[])dataNetPosition[intCounter].Records)[15]);
                                if (doubleBuyTradeVal != 0)
                                    longQty = Convert.ToDouble(((object[])dataNetPosition[intCounter].Records)[27]);

                                dataRow["scripNetPositionQty"] = doubleSellTradeVal + doubleBuyTradeVal;

                                cashQty = Convert.ToDouble(((object[])dataNetPosition[intCounter].Records)[16]);
                                scripCash = Convert.ToDouble(((object[])dataNetPosition[intCounter].Records)[28]);

                                dataRow["scripNetPositionCash"] = scripQty + longQty + cashQty + scripCash;

                                // scripBeforeAction is filled only when AdminReportListMapping
                                // knows the trade rate; otherwise that column stays unset.
                                AdminUserInfo adminUserInfo = AdminReportListMapping.GetAdminUserInfo(tradeRate);
                                if (adminUserInfo != null)
                                    dataRow["scripBeforeAction"] = adminUserInfo.BeforeAction;
                                fw.Rows.Add(dataRow);
                            }
                        }// end for loop
                    }


                    // A conversion that throws inside the loop jumps to the catch, so these two
                    // refreshes run only after every row converted.
                    UpdateRunningScripData(scripCode);

                    CalculateCustomerMargin();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorLogged(this, ex.Value());
            }
        }

        /// <summary>
        /// Replaces all rows of fx with fields 0 to 12 of each limit entry, mapped in order to
        /// thirteen columns, then recalculates margins.
        /// </summary>
        public void AddUpdateLimitStatement(List<AdminReportResponse> dataLimit)
        {
            try
            {
                lock (fx)
                {
                    fx.Rows.Clear();
                    for (int intCounter = 1; intCounter < dataLimit.Count; intCounter++)
                    {
                        // Entries are copied unless field 0 passes the skip test used by the other
                        // loops.
                        if (dataLimit[intCounter] == null || !((object[]) dataLimit[intCounter].Records)[0].Value().SafeToUpper()
                                .Equals("scripTradeRate"))
                        {
                            DataRow dataRow = fx.NewRow();

                            // Each column takes its field as text, with null or empty text
                            // replaced by Constants.NotAvailableText, so no column is left empty.
                            dataRow["scripTradeRate"] = string.IsNullOrEmpty(((object[]) dataLimit[intCounter].Records)[0].Value()) ? Constants.NotAvailableText 
                                : ((object[]) dataLimit[intCounter].Records)[0].Value();

                            dataRow["scripBFEquity"] = string.IsNullOrEmpty(((object[]) dataLimit[intCounter].Records)[1].Value()) ? Constants.NotAvailableText 
                                : ((object[]) dataLimit[intCounter].Records)[1].Value();

                            dataRow["scripBFDerivative"] = string.IsNullOrEmpty(((object[]) dataLimit[intCounter].Records)[2].Value()) ? Constants.NotAvailableText 
                                : ((object[]) dataLimit[intCounter].Records)[2].Value();

                            dataRow["scripBFCurrency"] = string.IsNullOrEmpty(((object[]) dataLimit[intCounter].Records)[3].Value()) ? Constants.NotAvailableText 
                                : ((object[]) dataLimit[intCounter].Records)[3].Value();

                            dataRow["scripBFComm."] = string.IsNullOrEmpty(((object[]) dataLimit[intCounter].Records)[4].Value()) ? Constants.NotAvailableText 
                                : ((object[]) dataLimit[intCounter].Records)[4].Value();

                            dataRow["scripBFCommodity"] = string.IsNullOrEmpty(((object[]) dataLimit[intCounter].Records)[5].Value()) ? Constants.NotAvailableText 
                                : ((object[]) dataLimit[intCounter].Records)[5].Value();

                            dataRow["scripBFNBBF"] = string.IsNullOrEmpty(((object[]) dataLimit[intCounter].Records)[6].Value()) ? Constants.NotAvailableText 
                                : ((object[]) dataLimit[intCounter].Records)[6].Value();

                            dataRow["scripBFDebit"] = string.IsNullOrEmpty(((object[]) dataLimit[intCounter].Records)[7].Value()) ? Constants.NotAvailableText 
                                : ((object[]) dataLimit[intCounter].Records)[7].Value();

                            dataRow["scripBFUnclear"] = string.IsNullOrEmpty(((object[]) dataLimit[intCounter].Records)[8].Value()) ? Constants.NotAvailableText 
                                : ((object[]) dataLimit[intCounter].Records)[8].Value();

                            dataRow["scripBFRBI"] = string.IsNullOrEmpty(((object[]) dataLimit[intCounter].Records)[9].Value()) ? Constants.NotAvailableText 
                                : ((object[]) dataLimit[intCounter].Records)[9].Value();

                            dataRow["scripBFRBIRetro"] = string.IsNullOrEmpty(((object[]) dataLimit[intCounter].Records)[10].Value()) ? Constants.NotAvailableText 
                                : ((object[]) dataLimit[intCounter].Records)[10].Value();

                            dataRow["scripBFWarrant"] = string.IsNullOrEmpty(((object[]) dataLimit[intCounter].Records)[11].Value()) ? Constants.NotAvailableText 
                                : ((object[]) dataLimit[intCounter].Records)[11].Value();

                            dataRow["scripBFGlobalComm."] = string.IsNullOrEmpty(((object[]) dataLimit[intCounter].Records)[12].Value()) ? Constants.NotAvailableText 
                                : ((object[]) dataLimit[intCounter].Records)[12].Value();

                            fx.Rows.Add(dataRow);
                        }
                    }
                }

                // Called after the fx lock is released; CalculateCustomerMargin takes that lock
                // itself.
                CalculateCustomerMargin();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorLogged(this, ex.Value());
            }
        }

        /// <summary>
        /// Selects rows of fw whose scripTradeRate equals fp and whose scripLastRate is set, and
        /// rebuilds the static RunningScripData plus the detail view's list from them on the UI
        /// thread.
        /// </summary>
        private void UpdateRunningScripData(int scripCode)
        {
            try
            {
                // Nothing is queued when fw is missing or has no rows, so RunningScripData keeps
                // its previous content.
                if (fw == null || fw.Rows.Count <= 0)
                    return;

                lock (fw)
                {
                    string selectText = "scripTradeRate=" + fp + " AND scripLastRate IS NOT NULL";
                    var foundDataRows = fw.Select(selectText);
                    if (foundDataRows.Length > 0)
                    {
                        ObservableCollection<CustomerHolding> customerHoldings = CustomerHolding;
                        lock (customerHoldings)
                        {
                            // BeginInvoke only queues the work, so both locks are released before
                            // the lambda runs on the UI thread; the lambda works from the
                            // foundDataRows array selected above.
                            Utility.WPFParent.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                StockViewCoreData.RunningScripData.Clear();
                                foreach (DataRow foundDataRow in foundDataRows)
                                {
                                    // One model per selected row, with user id and quantity parsed
                                    // from the row and Html built by CreateSpotHtml from the
                                    // application's fontFamily and FontSize resources.
                                    StockViewCoreData.RunningScripData.Add(new RunningScripModel
                                    {
                                        UserId = foundDataRow["scripUserID"].ToString().NullIntToZero(),
                                        RunningSellQty = foundDataRow["scripNetPositionQty"].Value().ToFloat(),
                                        Html = CreateSpotHtml(System.Windows.Application.Current
                                        .Resources["fontFamily"].ToString(),
                                        System.Windows.Application.Current.Resources["FontSize"].NullFloatToZero(),
                                            scripCode, foundDataRow["scripUserID"].ToString().NullIntToZero(),
                                            foundDataRow["scripNetPositionQty"].Value().ToFloat(),
                                            foundDataRow["scripLastRate"].ToString().NullFloatToZero(), 
                                             foundDataRow["scripNetPositionCash"].Value().ToFloat(), foundDataRow,
                                            false)
                                    });
                                }

                                StockViewScripDetail stockViewScripDetail = GetScripDetails(scripCode);

                                if (stockViewScripDetail != null)
                                {

                                    stockViewScripDetail.RunningScripData.Clear();
                                    // Zero-quantity entries are removed from the static list and
                                    // the rest are copied in descending quantity; e.g. quantities
                                    // 5, 0, 12 give the detail view 12 then 5. This pruning
                                    // happens only when a detail exists for scripCode.
                                    var deadItems = RunningScripData.Where(c => c.RunningSellQty == 0).ToList();

                                    if (deadItems.Any())
                                    {
                                        foreach (var deadItem in deadItems)
                                        {
                                            RunningScripData.Remove(deadItem);
                                        }
                                    }

                                    var sortedRunningScripData = RunningScripData.OrderByDescending(c => c.RunningSellQty);
                                    stockViewScripDetail.RunningScripData.AddRange(sortedRunningScripData);
                                }
                            }));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorLogged(this, ex.Value());
            }
        }

        /// <summary>
        /// Sets Margin on each CustomerHolding whose ScripCode equals the integer parsed from an fx
        /// row's scripTradeRate, taking scripBFITASharesL rounded to 2 places.
        /// </summary>
        private void CalculateCustomerMargin()
        {
            try
            {
                lock (fx)
                {
                    if (fx.Rows.Count > 0)
                    {
                        ObservableCollection<CustomerHolding> customerHoldings = CustomerHolding;
                        lock (customerHoldings)
                        {
                            foreach (DataRow foundDataRow in fx.Rows)
                            {
                                var userId = foundDataRow["scripTradeRate"].Value().NullIntToZero();
                                CustomerHolding customerHolding = CustomerHolding.FirstOrDefault(c => c.ScripCode == userId);
                                // Holdings with no matching fx row keep their current Margin; if a
                                // conversion throws, the rows after it are not processed.
                                if (customerHolding != null)
                                {
                                    customerHolding.Margin = Convert.ToDouble(foundDataRow["scripBFITASharesL"]).RoundOff(2);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorLogged(this, ex.Value());
            }
        }

        /// <summary>
        /// Returns the live CustomerHolding collection itself, so callers see later changes; null
        /// comes back only if reading the property throws.
        /// </summary>
        internal ObservableCollection<CustomerHolding> GetCalculateTotal()
        {
            try
            {
                return CustomerHolding;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorLogged(this, ex.Value());
            }
            return null;
        }

    }
}
