/*
 * Filters DOCF result sets into the collection bound to ih and routes single results on to the
 * right update method. ReloadData empties ResultSetCollection and rebuilds it from fi.ResultSets
 * under the gi lock, dropping rows that fail the subscription, percent-range, exchange,
 * condition-ID and universe tests, and passes the BSECM rows it set aside in gk to
 * SetFilterConditionComboOnScripCodeList. ApplyFilter and the chain FilterWR2ActionPrice,
 * FilterWR2ConditionName each test one ResultSet and forward it to UpdateActionWatch2 or
 * UpdateTickQuery. The unsubscription pair detaches and reattaches ResultSetCollection, and
 * GetScripName maps an exchange and scrip code to a trading symbol.
 */
#pragma warning disable 1591

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    using ActiproSoftware.Windows;
    using DevExpress.Xpf.Core;
    using DevExpress.Xpf.Grid;
    using Pelralix.TradeTiger.Global;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    public partial class DOCFView : UserControl
    {
        /// <summary>
        /// Gets the combo scrip name.
        /// </summary>
        /// <param name="exchangeName"> Name of the exchange. </param>
        /// <param name="scripCode"> The scrip code. </param>
        /// <returns>Returns the combo scrip name. </returns>
        public string GetScripName(string exchangeName, string scripCode)
        {
            // An exchange outside the listed cases, or a code with no master entry, yields this
            // empty string rather than null; a null exchangeName throws on ToUpper before any
            // lookup.
            string comboScrip = string.Empty;
            switch (exchangeName.ToUpper())
            {
                case "NSECM":
                case "BSECM":
                    // The explicit cast means a non-null master of another type would raise
                    // InvalidCastException here instead of falling back to the empty result.
                    CashScripMaster nscmdata = (CashScripMaster)MarketData.GetScripMaster(exchangeName, scripCode);
                    if (nscmdata != null)
                    {
                        comboScrip = nscmdata.TradingSymbol;
                    }

                    break;
                case "NSEFO":
                    DerScripMaster fodata = (DerScripMaster)MarketData.GetScripMaster(exchangeName, scripCode);
                    if (fodata != null)
                    {
                        comboScrip = fodata.TradingSymbol;
                    }

                    break;
                case "MCX":
                case "NCOMM":
                    CommScripMaster commdata = (CommScripMaster)MarketData.GetScripMaster(exchangeName, scripCode);
                    if (commdata != null)
                    {
                        comboScrip = commdata.TradingSymbol;
                    }

                    break;
                case "NSECD":
                    // Both currency segments read through CurrencyScripMaster; the two cases
                    // differ only in the exchange name passed to GetScripMaster.
                    CurrencyScripMaster cscmdata = (CurrencyScripMaster)MarketData.GetScripMaster(exchangeName, scripCode);
                    if (cscmdata != null)
                    {
                        comboScrip = cscmdata.TradingSymbol;
                    }

                    break;
                case "BSECD":
                    CurrencyScripMaster cdsdata = (CurrencyScripMaster)MarketData.GetScripMaster(exchangeName, scripCode);
                    if (cdsdata != null)
                    {
                        comboScrip = cdsdata.TradingSymbol;
                    }

                    break;
            }

            return comboScrip;
        }

        /// <summary>
        /// Re-Loads user selected data.
        /// Reads the master watch dictionary and assings to viewmodel observable collection.
        /// </summary>
        public void ReloadData()
        {
            // Any exception is logged and swallowed, so a failure after ItemsSource is cleared
            // leaves ih unbound until the next successful reload.
            try
            {
                // With no ih there is nothing to bind, so the method returns before any collection
                // is touched.
                if (this.ih == null)
                {
                    return;
                }

                // ItemsSource is detached while the collection is cleared and refilled, and
                // reassigned only at the end, so ih sees the rebuilt collection in one step.
                if (this.ih.ItemsSource != null)
                {
                    this.ih.ItemsSource = null;
                }

                if (this.ResultSetCollection != null)
                {
                    this.ResultSetCollection.Clear();
                }

                // gl and gj are cleared under the same gi lock that the result-set pass below
                // holds.
                lock (this.gi)
                {
                    this.gl.Clear();
                    this.gj.Clear();
                }

                // Selector index 0, or any index other than 1 to 3, leaves this null, and a null
                // list lets every condition ID through later.
                Constants.DOCFConditionID[] conditionIDsList = null;
                if (this.ie.SelectedIndex == 1)
                {
                    conditionIDsList = ActionWatchSettings.ConditionList;
                }
                else if (this.ie.SelectedIndex == 2)
                {
                    conditionIDsList = TickQuerySettings.ConditionList;
                }
                else if (this.ie.SelectedIndex == 3)
                {
                    conditionIDsList = OCFSetting.ConditionList;
                }

                ////condition on universe selection
                var localSearchedIndex = new List<string>();
                // Index 0 leaves localSearchedIndex empty, and an empty list turns the universe
                // check in the loop off.
                if (this.id.SelectedIndex != 0)
                {
                    if (this.id.SelectedValue.ToString().Equals("NIFTY 50"))
                    {
                        // IndexName is read as a comma-separated list and matched against the code
                        // without its trailing ",", so scrips listed under several indices are
                        // picked up too.
                        var nifty50IndexCode = Pelralix.TradeTiger.Global.MarketData.NCIndexMaster.Values.FirstOrDefault(this.IsSelectedNseIndex).IndexCode + ",";
                        // Appending a comma and then trimming it cancels out, so the compared
                        // value is the bare IndexCode; e.g. with code N50, a scrip whose IndexName
                        // is X1,N50 splits into X1 and N50 and is added.
                        foreach (var scri in Pelralix.TradeTiger.Global.MarketData.NCScripmaster.Values)
                        {
                            if (scri.IndexName.Split(",".ToCharArray()).Contains(nifty50IndexCode.TrimEnd(',')))
                            {
                                localSearchedIndex.Add(scri.ScripCode);
                            }
                        }
                    }
                    else if (this.id.SelectedValue.ToString().Equals("Sensex"))
                    {
                        var sensexIndexCode = Pelralix.TradeTiger.Global.MarketData.BCIndexMaster.Values.FirstOrDefault(this.IsSelectedBseIndex).IndexCode + ",";
                        foreach (var scri in Pelralix.TradeTiger.Global.MarketData.BCScripmaster.Values)
                        {
                            if (scri.IndexName.Split(",".ToCharArray()).Contains(sensexIndexCode.TrimEnd(',')))
                            {
                                localSearchedIndex.Add(scri.ScripCode);
                            }
                        }
                    }
                    else if (this.id.SelectedValue.ToString().Equals("Cur")) // add currency Ltp (cds scrips)
                    {
                        // The selected index name, upper-cased, is the key into fc.
                        string lastTwoCharacter = this.fb.IndexName.ToUpper();
                        // Every entry under that key is copied, and for Cur rows these values are
                        // later matched against ScripSymbol rather than ScripCode.
                        foreach (var scri in this.fc[lastTwoCharacter])
                        {
                            localSearchedIndex.Add(scri);
                        }
                    }
                }

                // The whole pass over fi.ResultSets, including the additions to
                // ResultSetCollection and gk, runs while gi is held.
                lock (this.gi)
                {
                    // FOR NEW SCRIP RESULT SET
                    foreach (ResultSet rs in this.fi.ResultSets)
                    {
                        // if query show all and resultset is in the universe.
                        if ((this.chkSubscribedMarketWatch.IsChecked == true && !this.fo(rs.ExchangeName.Trim(), rs.ScripCode)) || rs.OpenClosePercentRange < this.gs)
                        {
                            continue;
                        }

                        // When fa is "Action Watch2" the exchange tests are skipped and only the
                        // condition and universe tests apply.
                        if (!this.fa.Equals("Action Watch2"))
                        {
                            if (rs.ExchangeName == "BSECM")
                            {
                                // A BSECM row stays only when fa is "PRE SLATE" or "REGISTERED"
                                // and CheckBseWtThresholdRange accepts it with fx and fy.
                                if ((!this.fa.Equals("PRE SLATE") && !this.fa.Equals("REGISTERED")) || !CheckBseWtThresholdRange(rs.ExchangeName, rs.ScripCode, this.fx, this.fy))
                                {
                                    continue;
                                }

                                // When fy holds a specific value rather than empty, ANY or ALL,
                                // the row goes to gk instead of the grid and skips the remaining
                                // tests.
                                if (!string.IsNullOrEmpty(this.fy) && !this.fy.ToUpper().Equals("ANY") && !this.fy.ToUpper().Equals("ANY ") && !this.fy.ToUpper().Equals("ALL"))
                                {
                                    this.gk.Add(rs);
                                    continue;
                                }
                            }
                            else if (!this.fa.Equals(rs.ExchangeName + ","))
                            {
                                // Reached when fa differs from the exchange name plus a trailing
                                // comma; e.g. an NSEFO row is kept only when fa is "NSEFO,".
                                continue;
                            }
                        }

                        // Convert.ToInt32 turns each enum member into its number so it can be
                        // compared with the row's ConditionID.
                        if (conditionIDsList != null && !conditionIDsList.Any(cid => Convert.ToInt32(cid) == rs.ConditionID))
                        {
                            continue;
                        }

                        // check filter based on universe selection
                        if (localSearchedIndex.Count > 0)
                        {
                            // Cur and NSEFO rows are matched on ScripSymbol and all other
                            // exchanges on ScripCode, each by exact, case-sensitive comparison.
                            if (rs.ExchangeName == "Cur" || rs.ExchangeName == "NSEFO")
                            {
                                bool istrue = false;
                                foreach (string scripCde in localSearchedIndex)
                                {
                                    if (rs.ScripSymbol.Equals(scripCde))
                                    {
                                        istrue = true;
                                        break;
                                    }
                                }

                                if (!istrue)
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                if (!localSearchedIndex.Contains(rs.ScripCode))
                                {
                                    continue;
                                }
                            }
                        }

                        // Rows that pass every test are appended in the order fi.ResultSets yields
                        // them.
                        this.ResultSetCollection.Add(rs);
                    }
                }

                if (this.gk.Count > 0)
                {
                    // Grouping by ScripCode keeps one entry per scrip; e.g. set-aside rows with
                    // codes A, A, B give the list A, B.
                    var resultFilterList = this.gk.GroupBy(x => x.ScripCode).Select(y => y.Key).ToList();
                    this.SetFilterConditionComboOnScripCodeList(resultFilterList, FIlterSource.ResultFilter, null);

                    // gk is emptied after use so the next reload starts with no set-aside rows.
                    this.gk.Clear();
                }

                // Reattaching here, after the loop, is what makes the rebuilt rows visible again.
                this.ih.ItemsSource = this.ResultSetCollection;
            }
            catch (Exception exMsg)
            {
                // The message prefix names the caller so the log entry can be traced to this
                // reload.
                LogErrors.TTWriteErrorLog(GeneralEvents.Reference, this, "Action Watch2.ReloadData() " + exMsg.Message + " - " + exMsg.ToString());
            }
        }

        /// <summary>
        /// Clears the grid on monitor unsubscription.
        /// </summary>
        public void UnloadDataForUnSubscription()
        {
            try
            {
                // A null ResultSetCollection is tolerated; ih is still unbound below.
                if (this.ResultSetCollection != null)
                {
                    this.ResultSetCollection.Clear();
                }

                this.ih.ItemsSource = null;
            }
            catch (Exception exMsg)
            {
                LogErrors.TTWriteErrorLog(GeneralEvents.Reference, this, exMsg.ToString());
            }
        }

        /// <summary>
        /// Re-Loads grid grid on monitor re-subscription.
        /// </summary>
        public void ReloadDataForUnSubscription()
        {
            try
            {
                // Rebinds ResultSetCollection as it stands, without refiltering or refilling it,
                // so rows cleared on unsubscription reappear only if they are added again.
                this.ih.ItemsSource = this.ResultSetCollection;
            }
            catch (Exception exMsg)
            {
                LogErrors.TTWriteErrorLog(GeneralEvents.Reference, this, exMsg.ToString());
            }
        }

        /// <summary>
        /// Checks stock meets the ActionWR2 prices criteria. if true, add a new row to grid else do not display
        /// </summary>
        /// <param name="rs">ResultSet instance</param>
        /// <param name="isNewOrUpdate"> is new. </param>
        /// <param name="isLTP"> is ltp. </param>
        /// <param name="isFilterAIO"> is filter aio. </param>
        public void FilterWR2ActionPrice(ResultSet rs, bool isNewOrUpdate, bool isLTP, bool isFilterAIO = false)
        {
            // Empty text or "Any" means no minimum, so the row goes straight to the condition-name
            // check.
            if (string.IsNullOrEmpty(this.ig.Text) || this.ig.Text == "Any")
            {
                this.FilterWR2ConditionName(rs, isNewOrUpdate, isLTP, isFilterAIO);
            }
            else
            {
                // Otherwise the text is parsed as a float threshold; e.g. "2.5" keeps a row at 2.5
                // and drops one at 2.4, while non-numeric text makes Convert.ToSingle throw with
                // nothing here to catch it.
                if (rs.OpenClosePercentRange >= Convert.ToSingle(this.ig.Text))
                {
                    this.FilterWR2ConditionName(rs, isNewOrUpdate, isLTP, isFilterAIO);
                }
            }
        }

        /// <summary>
        /// Checks rs meets the Actionwatch2 condition name. If true, displays ActionWatch2 row else does not do anything.
        /// </summary>
        /// <param name="rs">ResultSet instance</param>
        /// <param name="isNewOrUpdate"> is new. </param>
        /// <param name="isLTP"> is ltp. </param>
        /// <param name="isFilterAIO"> is filter aio. </param>
        public void FilterWR2ConditionName(ResultSet rs, bool isNewOrUpdate, bool isLTP, bool isFilterAIO = false)
        {
            // The entry of fw picked by the selector's SelectedIndex must contain the row's
            // ConditionID; when it does not, the row is ignored without any further action.
            bool result = this.fw[this.ie.SelectedIndex].Contains(rs.ConditionID);
            if (result == true)
            {
                this.UpdateActionWatch2(rs, isNewOrUpdate, isLTP, isFilterAIO);
            }
        }

        /// <summary>
        /// Applies Filter.
        /// </summary>
        /// <param name="rs"> The rs. </param>
        /// <param name="IsNewOrUpdate"> The is new or update. </param>
        /// <param name="isLTP"> The is l p. </param>
        public void ApplyFilter(ResultSet rs, bool IsNewOrUpdate, bool isLTP)
        {
            try
            {
                // The trailing comma gives the same exchange form that fa is compared with in
                // ReloadData.
                string expType = rs.ExchangeName + ",";
                if (this.fa.Equals("Action Watch2") || this.fa.Equals(expType))
                {
                    // An IndexCode of "Any" on fb means no universe test is made.
                    if (this.fb.IndexCode == "Any")
                    {
                        // Selector index 0 sends the row to UpdateActionWatch2 and any other index
                        // to UpdateTickQuery; every branch below repeats this split.
                        if (this.ie.SelectedIndex == 0)
                        {
                            this.UpdateActionWatch2(rs, IsNewOrUpdate, isLTP, false);
                        }
                        else
                        {
                            this.UpdateTickQuery(rs, IsNewOrUpdate, isLTP, false);
                        }
                    }
                    else
                    {
                        // When the selected universe matches none of these cases, the row is
                        // dropped without an update.
                        switch (this.id.SelectedValue.ToString())
                        {
                            case "NIFTY 50":
                                {
                                    // ContainsKey is checked first, so a scrip absent from
                                    // NCScripmaster is dropped instead of throwing on the indexer;
                                    // membership needs an exact match with fb.IndexCode.
                                    if (Pelralix.TradeTiger.Global.MarketData.NCScripmaster.ContainsKey(rs.ScripCode) && Pelralix.TradeTiger.Global.MarketData.NCScripmaster[rs.ScripCode].IndexName.Split(",".ToCharArray()).Contains(this.fb.IndexCode))
                                    {
                                        if (this.ie.SelectedIndex == 0)
                                        {
                                            this.UpdateActionWatch2(rs, IsNewOrUpdate, isLTP, false);
                                        }
                                        else
                                        {
                                            this.UpdateTickQuery(rs, IsNewOrUpdate, isLTP, false);
                                        }
                                    }

                                    break;
                                }

                            case "Sensex":
                                {
                                    // Same test as the NIFTY 50 case, made against the BSE scrip
                                    // master.
                                    if (Pelralix.TradeTiger.Global.MarketData.BCScripmaster.ContainsKey(rs.ScripCode) && Pelralix.TradeTiger.Global.MarketData.BCScripmaster[rs.ScripCode].IndexName.Split(",".ToCharArray()).Contains(this.fb.IndexCode))
                                    {
                                        if (this.ie.SelectedIndex == 0)
                                        {
                                            this.UpdateActionWatch2(rs, IsNewOrUpdate, isLTP, false);
                                        }
                                        else
                                        {
                                            this.UpdateTickQuery(rs, IsNewOrUpdate, isLTP, false);
                                        }
                                    }

                                    break;
                                }

                            case "Cur":
                                {
                                    // Only the part of ScripSymbol before the first space is
                                    // looked up; e.g. a symbol "ABC FUT" is tested as "ABC", and a
                                    // missing fc or key drops the row.
                                    if (this.fc != null && this.fc.ContainsKey(this.fb.IndexName.ToUpper()) && this.fc[this.fb.IndexName.ToUpper()].Contains(rs.ScripSymbol.Split(' ')[0]))
                                    {
                                        if (this.ie.SelectedIndex == 0)
                                        {
                                            this.UpdateActionWatch2(rs, IsNewOrUpdate, isLTP, false);
                                        }
                                        else
                                        {
                                            this.UpdateTickQuery(rs, IsNewOrUpdate, isLTP, false);
                                        }
                                    }

                                    break;
                                }
                        }
                    }
                }
                else if (expType == "Action WR2" || expType == "Tick Query")
                {
                    // This path acts only when no universe is selected, that is, when id is at
                    // index 0.
                    if (this.id.SelectedIndex == 0)
                    {
                        // The registered or clean-slate match is checked against fx, while the
                        // pre-slate branch below uses fy.
                        if ((this.fa.Equals("REGISTERED") || this.fa.Equals("C.SLATE")) && CheckScripInRegisteredOrCleanSlate(rs.ExchangeName, rs.ScripCode, this.fx))
                        {
                            //// Corresponding request matching rs is registered or clean slate.
                            if (this.ie.SelectedIndex == 0)
                            {
                                this.UpdateActionWatch2(rs, IsNewOrUpdate, isLTP, false);
                            }
                            else
                            {
                                this.UpdateTickQuery(rs, IsNewOrUpdate, isLTP, false);
                            }
                        }
                        else if ((this.fa.Equals("PRE SLATE") || this.fa.Equals("PRE SLATE DONE")) && CheckScripInPreSlate(rs.ExchangeName, rs.ScripCode, this.fy))
                        {
                            //// Corresponding request matching rs is preslate.
                            if (this.ie.SelectedIndex == 0)
                            {
                                // Only the pre-slate match passes true as the last argument; every
                                // other update call in this method passes false.
                                this.UpdateActionWatch2(rs, IsNewOrUpdate, isLTP, true);
                            }
                            else
                            {
                                this.UpdateTickQuery(rs, IsNewOrUpdate, isLTP, true);
                            }
                        }
                    }
                }

                // FocusedRow is cleared after every call that does not throw, whether or not a row
                // was updated.
                this.grdView.FocusedRow = null;
            }
            catch (Exception exMsg)
            {
                // Errors are logged with the method name and the row is not retried.
                LogErrors.TTWriteErrorLog(GeneralEvents.Reference, this, "ApplyFilter : " + exMsg.ToString());
            }
        }
    }
}
