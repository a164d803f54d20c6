/*
 * Handles how the option chain control reacts when it loads and when the user picks an expiry or
 * an underlying. When the underlying changes, or the expiry changes while rows exist,
 * RemoveAllScrips first reports every shown scrip in one removal event and then clears the rows.
 * An expiry pick then rebuilds the shared token-to-expiry map on comobj from the equity-derivative
 * or the currency scrip master, chosen by flagCurrency. It also works out currentfutexpiry and the
 * token stored for the underlying in KUnderlyingVFutToken, and raises single-scrip-added events
 * for that token and, on the equity path, for the matching cash code. Both selection handlers set
 * al once their rebuild finishes.
 */
namespace Pelralix.TradeTiger.AdvanceOptionChain

{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using DevExpress.Xpf.Grid;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Global.UAT;

    /// <summary>
    /// Interaction logic for AdvanceOptionChainControl.xaml
    /// </summary>
    public partial class AdvanceOptionChainControl : UserControl
    {
        /// <summary>
        /// Copies the exchange, code and name of every chain row into MarketWatchItem objects
        /// before anything is cleared. ToList materialises them, so the Clear that follows cannot
        /// empty the list that the removal event's listeners receive.
        /// </summary>
        public void RemoveAllScrips()
        {
            try
            {
                var marketWatch = AdvanceOptionChainItems.Select(x => new MarketWatchItem { ExchangeName = x.ExchangeName, ScripCode = x.ScripCode, ScripName = x.ScripName }).ToList();
                RaiseOnMultipleScripRemoved(marketWatch);
                // ScripCode and the rows are reset together, and the label refresh runs after
                // both, so it reads the emptied state.
                ScripCode = "";
                AdvanceOptionChainItems.Clear();
                lblUpdateActiveSeletedScript(this);
            }
            catch (IndexOutOfRangeException ex)
            {
                // Both catch blocks log the same way under this method's name. An exception skips
                // every step after the failing one, so a throw while raising the event leaves the
                // rows and ScripCode in place.
                Logger.Logger.LogError(MethodBase.GetCurrentMethod().Name, ex);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Restores saved settings and the column list first, so they are in place before the
        /// underlying combo gets its index.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Deseriallise(true);
            DeserializeList(CustomMessage.CustomMessage.GetStringFromResource("ColumnsFileName"));
            // Assigning SelectedIndex raises cmbunderlying's SelectionChanged when the index
            // actually changes, which can start the underlying load during Loaded.
            this.cmbunderlying.SelectedIndex = CMPGlobal.InMemoryVariables.GetUnderlyingNameComboSelectionValue();
            var _AdvanceOptionChainUAT = new UATAdvanceOptionChain();
            _AdvanceOptionChainUAT.Status = "Loaded";
            UATLogger.Log(_AdvanceOptionChainUAT);

        }

        /// <summary>
        /// Runs on every expiry pick and does nothing while the combo has no selection. Any failure
        /// lands in the single catch at the bottom, which leaves whatever state was reached up to
        /// that point.
        /// </summary>
        private void cmbexpiry_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                    if (this.cmbexpiry.SelectedItem != null)
                    {
                        this.bw.Text = "";
                        this.bw.Visibility = Visibility.Collapsed;
                        // am records whether the worker thread is alive at the moment of the pick;
                        // a null thread counts as not running.
                        am = _thread != null && _thread.IsAlive;
                        if (AdvanceOptionChainItems.Count > 0)
                        {
                            // Rows and both comobj maps are cleared only when the pick differs
                            // from state.Expiry; picking the same expiry again keeps them.
                            if (state.Expiry != this.cmbexpiry.SelectedItem.ToString())
                            {
                                RemoveAllScrips();
                                comobj.KFutTokenVExpiry.Clear();
                                comobj.KcustomstgyidVCustomstgyholder.Clear();
                            }
                        }
                        if (this.cmbunderlying.SelectedItem != null)
                        {
                            // Resetting currentfutexpiry means a path that finds no expiry leaves
                            // it empty instead of holding the previous pick's value.
                            this.currentfutexpiry = "";
                            if (this.flagCurrency == false)
                            {
                                if (comobj.KFutTokenVExpiry != null)
                                {
                                    comobj.KFutTokenVExpiry.Clear();
                                    // Rebuilds the token-to-expiry map from all stock and index
                                    // options, ordered by expiry; a token listed again is
                                    // overwritten.
                                    using (var enumerator = (nfScripMaster.Where(sm => Utility.ToInteger(sm.Value.InstType) == (int)InstrumentType.cOPTSTK || Utility.ToInteger(sm.Value.InstType) == (int)InstrumentType.cOPTIDX)).OrderBy(sm => sm.Value.D_ExpiryDate).Select(sm => sm.Value).Select(sm => new { token = sm.Token, expiry = sm.D_ExpiryDate }).GetEnumerator())
                                    {
                                        while (enumerator.MoveNext())
                                        {
                                            var scrip = enumerator.Current;
                                            comobj.KFutTokenVExpiry[Utility.ToInteger(scrip.token)] = Convert.ToString(scrip.expiry);
                                        }
                                    }
                                }
                                // WeeklyExpiry is refilled on each pick, so dates from the
                                // previous selection never carry over.
                                if (comobj.WeeklyExpiry.Count > 0)
                                {
                                    comobj.WeeklyExpiry.Clear();
                                }
                                // The selected expiry text is parsed with dateformat4 under the
                                // invariant culture; text in any other format throws
                                // FormatException here, which the outer catch logs.
                                DateTime curDate = DateTime.ParseExact(cmbexpiry.Items[cmbexpiry.SelectedIndex].ToString(), WatchConstants.dateformat4, CultureInfo.InvariantCulture);
                                // Collects the distinct stock and index future expiries that are
                                // today or later and fall in the same month and year as the
                                // selected expiry. For example, with futures in two months and the
                                // pick in the later one, only the later-month date is kept,
                                // provided it has not passed.
                                using (var enumerator = (nfScripMaster.Where(sm => Utility.ToInteger(sm.Value.InstType) == (int)InstrumentType.cFUTSTK || Utility.ToInteger(sm.Value.InstType) == (int)InstrumentType.cFUTIDX).OrderBy(sm => sm.Value.D_ExpiryDate)).Select(sm => sm.Value).Select(sm => new { expiry = sm.D_ExpiryDate }).Distinct().GetEnumerator())
                                {
                                    while (enumerator.MoveNext())
                                    {
                                        var details = enumerator.Current;
                                        DateTime thisDate = DateTime.ParseExact(details.expiry, WatchConstants.dateformat4, CultureInfo.InvariantCulture);
                                        if (DateTime.Now.Date <= thisDate)
                                        {
                                            if (thisDate.Month == curDate.Month)
                                            {
                                                if (thisDate.Year == curDate.Year)
                                                {
                                                    comobj.WeeklyExpiry.Add(thisDate);
                                                }
                                            }
                                        }
                                    }
                                }
                                // Sorting ascending makes index 0 the earliest and the last index
                                // the latest of the collected future dates.
                                comobj.WeeklyExpiry.Sort();
                                // The query is deferred, so each FirstOrDefault, Count or
                                // enumeration below runs it again against nfScripMaster.
                                var nfScripMasterwithDistinctStatKeyOrderByStatKeyLastonNFOptionStatKey = nfScripMaster.Where(sm => Utility.ToInteger(sm.Value.InstType) == (int)InstrumentType.cOPTSTK || Utility.ToInteger(sm.Value.InstType) == (int)InstrumentType.cOPTIDX).OrderBy(sm => sm.Value.D_ExpiryDate).Select(sm => sm.Value).Select(sm => new { token = sm.Token, expiry = sm.D_ExpiryDate });
                                // The elements are anonymous objects, so FirstOrDefault returns
                                // null only when no stock or index option exists at all; the
                                // fallbacks below then search by the future expiries.
                                if (nfScripMasterwithDistinctStatKeyOrderByStatKeyLastonNFOptionStatKey.FirstOrDefault() == null)
                                {
                                    string strHigherKey = "";
                                    if (comobj.WeeklyExpiry.Count > 0)
                                    {
                                        if (comobj.WeeklyExpiry.Count > 1)
                                        {
                                            // Walks the weekly list from the latest date
                                            // backwards, requerying with each date until one
                                            // returns rows, and currentfutexpiry keeps the date
                                            // tried last. If no date returns rows, the index falls
                                            // below zero and the list indexer throws into the
                                            // outer catch.
                                            int decremantList = comobj.WeeklyExpiry.Count - 1;
                                            while (nfScripMasterwithDistinctStatKeyOrderByStatKeyLastonNFOptionStatKey.Count() == 0)
                                            {
                                                strHigherKey = comobj.WeeklyExpiry[decremantList].ToString(WatchConstants.dateformat4);
                                                this.currentfutexpiry = strHigherKey;
                                                nfScripMasterwithDistinctStatKeyOrderByStatKeyLastonNFOptionStatKey = nfScripMaster.Where(sm => Utility.ToInteger(sm.Value.InstType) == (int)InstrumentType.cOPTSTK || Utility.ToInteger(sm.Value.InstType) == (int)InstrumentType.cOPTIDX && sm.Value.D_ExpiryDate == strHigherKey).OrderBy(sm => sm.Value.StrikePrice).Select(sm => sm.Value).Select(sm => new { token = sm.Token, expiry = sm.D_ExpiryDate });
                                                decremantList--;
                                            }
                                        }
                                        else
                                        {
                                             // With exactly one weekly date that date is tried; if
                                             // it returns nothing, the query widens to every index
                                             // option with no ordering.
                                             strHigherKey = comobj.WeeklyExpiry[0].ToString(WatchConstants.dateformat4);
                                             this.currentfutexpiry = strHigherKey;
                                             nfScripMasterwithDistinctStatKeyOrderByStatKeyLastonNFOptionStatKey = nfScripMaster.Where(sm => Utility.ToInteger(sm.Value.InstType) == (int)InstrumentType.cOPTSTK || Utility.ToInteger(sm.Value.InstType) == (int)InstrumentType.cOPTIDX && sm.Value.D_ExpiryDate == strHigherKey).OrderBy(sm => sm.Value.StrikePrice).Select(sm => sm.Value).Select(sm => new { token = sm.Token, expiry = sm.D_ExpiryDate });
                                             if (nfScripMasterwithDistinctStatKeyOrderByStatKeyLastonNFOptionStatKey != null)
                                             {
                                                 if (nfScripMasterwithDistinctStatKeyOrderByStatKeyLastonNFOptionStatKey.Count() == 0)
                                                 {
                                                     nfScripMasterwithDistinctStatKeyOrderByStatKeyLastonNFOptionStatKey = nfScripMaster.Where(sm => Utility.ToInteger(sm.Value.InstType) == (int)InstrumentType.cOPTIDX).Select(sm => new { token = sm.Value.Token, expiry = sm.Value.D_ExpiryDate });
                                                 }
                                             }
                                        }
                                    }
                                    else
                                    {
                                        // With no future expiry in the selected month, every index
                                        // option is used, ordered by its expiry string.
                                        nfScripMasterwithDistinctStatKeyOrderByStatKeyLastonNFOptionStatKey = nfScripMaster.Where(sm => Utility.ToInteger(sm.Value.InstType) == (int)InstrumentType.cOPTIDX).OrderBy(sm => sm.Value.D_ExpiryDate).Select(sm => sm.Value).Select(sm => new { token = sm.Token, expiry = sm.D_ExpiryDate });
                                    }
                                    // Enumerating overwrites the map entries for these tokens and
                                    // leaves currentfutexpiry at the expiry of the last element.
                                    using (var enumerator = (nfScripMasterwithDistinctStatKeyOrderByStatKeyLastonNFOptionStatKey).GetEnumerator())
                                    {
                                        while (enumerator.MoveNext())
                                        {
                                            var item = enumerator.Current;
                                            strHigherKey = item.expiry.ToString();
                                            this.currentfutexpiry = strHigherKey;
                                            comobj.KFutTokenVExpiry[Utility.ToInteger(item.token)] = Convert.ToString(item.expiry);
                                        }
                                    }
                                }
                                else
                                {
                                    // Options exist, so this loop rewrites the token entries built
                                    // above and leaves currentfutexpiry at the element that sorts
                                    // last by its D_ExpiryDate string.
                                    using (var enumerator = (nfScripMasterwithDistinctStatKeyOrderByStatKeyLastonNFOptionStatKey).GetEnumerator())
                                    {
                                        while (enumerator.MoveNext())
                                        {
                                            var item = enumerator.Current;
                                            this.currentfutexpiry = Convert.ToString(item.expiry);
                                            comobj.KFutTokenVExpiry[Utility.ToInteger(item.token)] = Convert.ToString(item.expiry);
                                        }
                                    }
                                }
                                // Only the first entry of the option query is used as the
                                // underlying's token, which replaces one set by an earlier pick.
                                // This throws when the query is empty; the catch below then only
                                // logs it.
                                this.KUnderlyingVFutToken[this.undlying] = Utility.ToInteger(nfScripMasterwithDistinctStatKeyOrderByStatKeyLastonNFOptionStatKey.First().token);
                                // cashscripcode starts as the upper-cased underlying name and
                                // serves as the key for finding the cash scrip code below.
                                string cashscripcode = Convert.ToString(this.undlying.ToUpper());
                                // When both maps know the upper-cased name, the combo's text
                                // becomes the cash key, and the future-to-cash link is added once
                                // per future token. An existing link is kept, never replaced.
                                if (this.KUnderlyingVFutToken.ContainsKey(this.undlying.ToUpper()) && comobj.KCashSNameVSCode.ContainsKey(this.undlying.ToUpper()))
                                {
                                    cashscripcode = this.cmbunderlying.SelectedItem.ToString();
                                    if (comobj.KFuttokenVCashtoken.ContainsKey(Utility.ToInteger(this.KUnderlyingVFutToken[this.cmbunderlying.SelectedItem.ToString()])) == false)
                                    {
                                        comobj.KFuttokenVCashtoken.Add(Utility.ToInteger(this.KUnderlyingVFutToken[this.cmbunderlying.SelectedItem.ToString()]), comobj.KCashSNameVSCode[cashscripcode]);
                                    }
                                }
                                else if (!string.IsNullOrEmpty(cashscripcode))
                                {
                                    // Otherwise the link is still added when the cash map knows
                                    // the upper-cased name.
                                    if (comobj.KCashSNameVSCode.ContainsKey(cashscripcode))
                                    {
                                        if (comobj.KFuttokenVCashtoken.ContainsKey(Utility.ToInteger(this.KUnderlyingVFutToken[this.cmbunderlying.SelectedItem.ToString()])) == false)
                                        {
                                            comobj.KFuttokenVCashtoken.Add(Utility.ToInteger(this.KUnderlyingVFutToken[this.cmbunderlying.SelectedItem.ToString()]), comobj.KCashSNameVSCode[cashscripcode]);
                                        }
                                    }
                                }
                                // Announces the underlying's token on the NF exchange. The token
                                // is read back with the combo's text as the key, so that text must
                                // match the undlying key stored above.
                                if (this.KUnderlyingVFutToken.Count() > 0)
                                {
                                    RaiseOnSingleScripAdded(Constants.kExchangeNF, this.KUnderlyingVFutToken[this.cmbunderlying.SelectedItem.ToString()].ToString());
                                }
                                if (comobj.KCashSNameVSCode != null)
                                {
                                    if (comobj.KCashSNameVSCode.Count > 0)
                                    {
                                        // The cash scrip is announced on NC only when the cash map
                                        // holds the upper-cased key.
                                        if (comobj.KCashSNameVSCode.ContainsKey(cashscripcode.ToUpper()))
                                        {
                                            RaiseOnSingleScripAdded(Constants.kExchangeNC, comobj.KCashSNameVSCode[cashscripcode.ToUpper()].ToString());
                                        }
                                    }
                                }
                            }
                            //currency
                            else if (this.flagCurrency == true)
                            {
                                // expiryDates collects the parsed expiry of every currency option,
                                // so the month search below compares real dates rather than
                                // strings.
                                List<DateTime> expiryDates = new List<DateTime>();
                                if (comobj.KFutTokenVExpiry != null)
                                {
                                    comobj.KFutTokenVExpiry.Clear();
                                    using (var enumerator = (nfCurrencyScripMaster.Where(sm => Utility.ToInteger(sm.Value.InstType) == (int)InstrumentType.cOPTCUR).OrderBy(sm => sm.Value.ExpiryDate).Select(sm => sm.Value).Select(sm => new { token = sm.Token, expiry = sm.ExpiryDate }).GetEnumerator()))
                                    {
                                        while (enumerator.MoveNext())
                                        {
                                            var item = enumerator.Current;
                                            // Unlike the indexer used on the equity path, Add
                                            // throws ArgumentException on a repeated token, which
                                            // ends the handler in the outer catch.
                                            comobj.KFutTokenVExpiry.Add(Utility.ToInteger(item.token), Convert.ToString(item.expiry));
                                            System.DateTime curDate = DateTime.ParseExact(item.expiry, WatchConstants.dateformat4, CultureInfo.InvariantCulture);
                                            expiryDates.Add(curDate);
                                        }
                                    }
                                    // Sorting makes the month search below pick the earliest
                                    // expiry in the matching month.
                                    expiryDates.Sort();
                                }
                                var nfScripMasterwithDistinctStatKeyOrderByStatKeyLastonCUOptionStatKey = nfCurrencyScripMaster.Where(sm => Utility.ToInteger(sm.Value.InstType) == (int)InstrumentType.cOPTCUR).OrderBy(sm => sm.Value.ExpiryDate).Select(sm => sm.Value).Select(sm => new { token = sm.Token, expiry = sm.ExpiryDate });
                                // When no currency option exists, currency futures are used
                                // instead. This query is only read when expiryDates is empty.
                                if (nfScripMasterwithDistinctStatKeyOrderByStatKeyLastonCUOptionStatKey.FirstOrDefault() == null)
                                {
                                    nfScripMasterwithDistinctStatKeyOrderByStatKeyLastonCUOptionStatKey = nfCurrencyScripMaster.Where(sm => Utility.ToInteger(sm.Value.InstType) == (int)InstrumentType.cFUTCUR).OrderBy(sm => sm.Value.ExpiryDate).Select(sm => sm.Value).Select(sm => new { token = sm.Token, expiry = sm.ExpiryDate });
                                }
                                if (expiryDates.Count > 0)
                                {
                                    KeyValuePair<int, string> futToken;
                                    if (this.cmbexpiry.SelectedItem != null && !string.IsNullOrEmpty(this.cmbexpiry.SelectedItem.ToString()))
                                    {
                                        // Example: if the sorted list holds two expiries in the
                                        // selected month, the first becomes currentfutexpiry; if
                                        // none matches, currentfutexpiry stays empty.
                                        DateTime selectedExpiry = DateTime.ParseExact(this.cmbexpiry.SelectedItem.ToString(), WatchConstants.dateformat4, CultureInfo.InvariantCulture);
                                        foreach (DateTime expiryDate in expiryDates)
                                        {
                                            if (expiryDate.Month == selectedExpiry.Month)
                                            {
                                                if (expiryDate.Year == selectedExpiry.Year)
                                                {
                                                    this.currentfutexpiry = expiryDate.ToString(WatchConstants.dateformat4);
                                                    break;
                                                }
                                            }
                                        }
                                        // The token is found by comparing the formatted date with
                                        // the stored expiry strings, so a match needs the stored
                                        // text to equal the dateformat4 rendering exactly. With no
                                        // match, FirstOrDefault yields a default pair and key 0 is
                                        // stored.
                                        futToken = comobj.KFutTokenVExpiry.FirstOrDefault(kv => kv.Value.Equals(currentfutexpiry));
                                        this.KUnderlyingVFutToken[this.undlying] = futToken.Key;
                                    }
                                    else
                                    {
                                        // With an empty selection text, the earliest expiry and
                                        // its token are used instead.
                                        this.currentfutexpiry = expiryDates[0].ToString(WatchConstants.dateformat4);
                                        futToken = comobj.KFutTokenVExpiry.FirstOrDefault(kv => kv.Value.Equals(expiryDates[0].ToString(WatchConstants.dateformat4)));
                                        this.KUnderlyingVFutToken[this.undlying] = futToken.Key;
                                    }
                                }
                                else
                                {
                                    // Without parsed dates, the first token of the query is
                                    // stored; an empty query makes First throw
                                    // InvalidOperationException.
                                    this.KUnderlyingVFutToken[this.undlying] = Utility.ToInteger(nfScripMasterwithDistinctStatKeyOrderByStatKeyLastonCUOptionStatKey.First().token);
                                }
                                if (this.KUnderlyingVFutToken.Count() > 0)
                                {
                                    // The currency token is announced on the RN exchange and is
                                    // again read back by the combo's text.
                                    RaiseOnSingleScripAdded(Constants.kExchangeRN, this.KUnderlyingVFutToken[this.cmbunderlying.SelectedItem.ToString()].ToString());
                                }
                            }
                            // al is set only after either branch completes without an exception.
                            al = true;
                        }

                    }
                
                
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(MethodBase.GetCurrentMethod().Name, ex);
            }
        }


        /// <summary>
        /// Acts only when the pick differs from state.Underlying. Unlike an expiry change, it
        /// clears the custom strategy holders but leaves KFutTokenVExpiry untouched before calling
        /// loadUnderling.
        /// </summary>
        private void cmbunderlying_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (this.cmbunderlying.SelectedItem != null)
                {
                    this.bw.Text = "";
                    this.bw.Visibility = Visibility.Collapsed;
                    if (state.Underlying != this.cmbunderlying.SelectedItem.ToString())
                    {
                        RemoveAllScrips();
                        comobj.KcustomstgyidVCustomstgyholder.Clear();
                        // loadUnderling runs after the rows are removed, so it starts from an
                        // empty chain.
                        this.loadUnderling();
                        al = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure in loadUnderling or the clearing steps is logged here, and al is then
                // left unchanged.
                Logger.Logger.LogError(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }
}
