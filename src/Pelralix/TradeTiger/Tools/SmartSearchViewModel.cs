/*
 * Turns a parsed search input into a short list of scrip rows and a batch of scrip codes for
 * market watch. ProcessResult resets all state, sends each typed or untyped scrip and each
 * unrecognized word through a name lookup in the NR and RM scrip masters, then passes the shared
 * calculated list to LinkManager in one batch. Each row pairs an entry with its same-named
 * counterpart in the other master, storing the two codes in Header and MarketLot. AddScrip fills a
 * separate per-instance list that GetResults returns. UpdateScrip writes tick prices into matching
 * rows, and CalculateIndexMarketLot picks strikes around a spot price and sends those to market
 * watch.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;

using GM = Pelralix.TradeTiger.Global.MarketData;
using TTinterface = Pelralix.TradeTiger.Tools.SmartSearchInterface;
using global::Pelralix.TradeTiger.Tools.SmartSearchInterface;
using Pelralix.TradeTiger.OrderServices;



namespace Pelralix.TradeTiger.Tools
{
    class SmartSearchViewModel : BaseViewModel, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when a handler is attached; the name must match a bound
        /// property, as with Constants.CON_RESULT, which refreshes Result.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public string Header { get { return Constants.CON_SMARTSEARCH_HEADING; } }


        private ObservableCollection<Scrip> result;
        /// <summary>
        /// Read-only: one collection lives as long as the view model and is cleared and refilled on
        /// each search, so bindings keep a single reference.
        /// </summary>
        public ObservableCollection<Scrip> Result
        {
            get { return result; }            
        }

        /// <summary>
        /// Per-instance list of codes picked through AddScrip; GetResults returns it.
        /// </summary>
        List<MarketWatchItem> marketWatchItems = new List<MarketWatchItem>();
        /// <summary>
        /// Static, so every instance shares it; each ProcessResult call and CalculateIndexMarketLot
        /// clear it before refilling.
        /// </summary>
        static List<MarketWatchItem> calculatedMarketWatchItems = new List<MarketWatchItem>();

        public SmartSearchViewModel()
        {
            result = new ObservableCollection<Scrip>();
        }

        public void ProcessResult(SmartSearchInput s, bool isLocal)
        {
            try
            {
                // All three lists are cleared first so nothing from the previous search mixes into
                // this one's rows or batches.
                calculatedMarketWatchItems.Clear();
                result.Clear();
                marketWatchItems.Clear();

                // Collapsed at the start; the inner ProcessScrip sets it Visible when a non-local
                // search hits its row limit.
                IsMoreTextVisible = Visibility.Collapsed;

                // Only an empty module list or a first module among these five market modules is
                // searched; any other module leaves Result empty, but the change notification
                // below still fires.
                if (s.Module.Count == 0 || s.Module[0] == SSConstants.SS_Modules.MARKETDEPTH || s.Module[0] == SSConstants.SS_Modules.MARKETWATCH || s.Module[0] == SSConstants.SS_Modules.GLOBALMARKETWATCH || s.Module[0] == SSConstants.SS_Modules.LOCALMARKETWATCH || s.Module[0] == SSConstants.SS_Modules.PREDEFINEDMARKETWATCH)
                {
                    if (s.Scrips.Count > 0)
                    {
                        foreach (ScripDetail sd in s.Scrips)
                        {
                            // Untyped scrips search both masters and add no counterpart codes,
                            // because restricttoSpotScrips is false.
                            if (sd.ScripType == null)
                            {
                                int rowsBefore = result.Count;
                                ProcessScrip(isLocal, sd, null, false);
                                
                                // AddScrip runs only when this scrip added a row.
                                if (result.Count > rowsBefore)
                                {
                                    AddScrip(sd, false);
                                }
                            }
                            else if (sd.ScripType != null && (sd.ScripType == ((char)TTinterface.SSDataTypes.INDICES).ToString() || sd.ScripType == ((char)TTinterface.SSDataTypes.FUTURES).ToString()))
                            {
                                // Typed scrips search only the master for their type, with
                                // restricttoSpotScrips set so counterparts also reach AddScrip;
                                // other non-null types are skipped.
                                ProcessScrip(isLocal, sd, sd.ScripType, true);
                            }                           
                        } 
                    }
                    if (s.UnrecognizedWords.Count > 0)
                    {
                        foreach (string unrecognizedWord in s.UnrecognizedWords)
                        {
                            // Each unrecognized word is tried as a trading symbol; it can produce
                            // rows but never an AddScrip entry.
                            ScripDetail sd = new ScripDetail();
                            sd.TradingSymbol = unrecognizedWord;
                            ProcessScrip(isLocal, sd, null, false);
                        }
                    }

                    if (calculatedMarketWatchItems.Count > 0)
                    {
                        // All queued codes go out as one batch after every scrip and word has been
                        // handled, and only when the batch is not empty.
                        LinkManager.AddScripsToMarketWatch(calculatedMarketWatchItems);
                    }
                }

                if (isLocal)
                    IsMoreTextVisible = Visibility.Collapsed;

                // Raised even when no rows were found, so the view clears old rows.
                OnPropertyChanged(Constants.CON_RESULT);
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed; Result may then hold partial rows, and the
                // notification above is skipped.
                LogHelper.ErrorLogger(GeneralEvents.Reference, "SmartSearchViewModel.ProcessResult" ?? "", ex.Message + "Error: " + ex.StackTrace);               
            }
        }

        /// <summary>
        /// Picks the master or masters to search from scripType and passes the sorted matches to
        /// the overload that builds rows. Nothing is searched once Result has more than four rows.
        /// </summary>
        private void ProcessScrip(bool isLocal, ScripDetail sd, string scripType, bool restricttoSpotScrips)
        {
            try
            {
                IOrderedEnumerable<CurrencyScripMaster> ss;
                IOrderedEnumerable<CurrencyScripMaster> dd;
                IOrderedEnumerable<CurrencyScripMaster> ff;
                IOrderedEnumerable<CurrencyScripMaster> gg;

                if (scripType == ((char)SSDataTypes.FUTURES).ToString())
                {
                    // Names match case-insensitively; sorting by name, then parsed expiry, then
                    // strike means the earliest expiry of a name is seen first and becomes its
                    // row.
                    ss = MarketData.NRScripmaster.Values.Where(x => string.Equals(x.Name, sd.TradingSymbol, StringComparison.OrdinalIgnoreCase)).OrderBy(x => x.Name).ThenBy(x => Utility.SetDateTimeFromString(x.Expiry)).ThenBy(x => x.StrikePrice);

                    // Count() runs the whole query; the row check skips the call when more than
                    // four rows already exist.
                    if (ss.Count() > 0 && result.Count <= 4)
                    {
                        ProcessScrip(ss, isLocal, restricttoSpotScrips);
                    }
                }
                else if (scripType == ((char)SSDataTypes.INDICES).ToString())
                {
                    dd = MarketData.RMScripmaster.Values.Where(x => string.Equals(x.Name, sd.TradingSymbol, StringComparison.OrdinalIgnoreCase)).OrderBy(x => x.Name).ThenBy(x => Utility.SetDateTimeFromString(x.Expiry)).ThenBy(x => x.StrikePrice);

                    if (dd.Count() > 0 && result.Count <= 4)
                    {
                        ProcessScrip(dd, isLocal, restricttoSpotScrips);
                    }
                }
                else
                {
                    // Untyped: NRScripmaster is searched before RMScripmaster, so its matches take
                    // the earlier places.
                    ff = MarketData.NRScripmaster.Values.Where(x => string.Equals(x.Name, sd.TradingSymbol, StringComparison.OrdinalIgnoreCase)).OrderBy(x => x.Name).ThenBy(x => Utility.SetDateTimeFromString(x.Expiry)).ThenBy(x => x.StrikePrice);

                    if (ff.Count() > 0)
                    {
                        if (result.Count <= 4)
                        {
                            ProcessScrip(ff, isLocal, restricttoSpotScrips);
                        }
                    }

                    gg = MarketData.RMScripmaster.Values.Where(x => string.Equals(x.Name, sd.TradingSymbol, StringComparison.OrdinalIgnoreCase)).OrderBy(x => x.Name).ThenBy(x => Utility.SetDateTimeFromString(x.Expiry)).ThenBy(x => x.StrikePrice);

                    if (gg.Count() > 0)
                    {
                        if (result.Count <= 4)
                        {
                            ProcessScrip(gg, isLocal, restricttoSpotScrips);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.ErrorLogger(GeneralEvents.Reference, "SmartSearchViewModel.ProcessScrip" ?? "", ex.Message + "Error: " + ex.StackTrace);               
            }             
        }

        /// <summary>
        /// Builds at most one row per name and queues the codes of each accepted entry and its
        /// counterpart. It stops early for non-local searches once four rows exist.
        /// </summary>
        private void ProcessScrip(IEnumerable<ScripMaster> ss, bool isLocal, bool restricttoSpotScrips)
        {
            try
            {
                Scrip q;
                string temp;
                CurrencyScripMaster d;
                MarketWatchItem m;
                ScripDetail sd;
                foreach (ScripMaster s in ss)
                {
                    // At four rows a non-local search shows the more text and returns; a local
                    // search goes on and can exceed four rows.
                    if (result.Count == 4)
                    {
                        if (!isLocal)
                        {
                            IsMoreTextVisible = Visibility.Visible;
                            return;
                        }
                    }
                    // Entries whose series contains AMEX or USLS are skipped; a null series
                    // passes.
                    if (s.Series == null || (!s.Series.Contains("AMEX") && !s.Series.Contains("USLS")))
                    {
                        // One row per name: later entries with the same name only queue their
                        // codes below.
                        if (!result.Any(y => ((Scrip)y).ScripAlias == s.Name))
                        {
                            m = new MarketWatchItem();
                            m.ExchangeCode = s.ExCode;
                            m.ScripCode = s.ScripCode;
                            AddCalculatedScripToMarketWatch(m);
                            q = new Scrip();
                            q.ScripAlias = s.Name;
                            q.ExchangeCode = s.ExCode;
                            q.ScripType = SS_ModuleType.CurrScrip;
                            q.ScripbottomAlias = -1;
                            temp = s.ScripCode;
                            // The row's own code goes into Header for the futures exchange and
                            // into MarketLot for the indices exchange. The counterpart's code, when
                            // one is found, goes into the other field.
                            if (s.ExCode == ((char)SSDataTypes.FUTURES).ToString())
                            {
                                q.Header = temp;
                            }
                            else if (s.ExCode == ((char)SSDataTypes.INDICES).ToString())
                            {
                                q.MarketLot = temp;
                            }

                            // A FUTURES row looks up its counterpart in RMScripmaster by exact,
                            // case-sensitive name, taking the first match the dictionary yields.
                            if (q.ExchangeCode == ((char)SSDataTypes.FUTURES).ToString())
                            {
                                d = MarketData.RMScripmaster.Where(x => x.Value.Name == s.Name).Select(x => x.Value).FirstOrDefault();
                                if (d != null)
                                {
                                    // A counterpart is used only if its series is non-null and
                                    // contains AMEX or lacks USLS; for example, series "USLS" is
                                    // rejected. A rejected counterpart leaves UpperCircuit and
                                    // MarketLot unset, while a missing one sets UpperCircuit to
                                    // -1.
                                    if (d.Series != null && (d.Series.Contains("AMEX") || !d.Series.Contains("USLS")))
                                    {
                                        q.UpperCircuit = 0;
                                        q.MarketLot = d.ScripCode;
                                        m = new MarketWatchItem();
                                        m.ExchangeCode = d.ExCode;
                                        m.ScripCode = d.ScripCode;
                                        AddCalculatedScripToMarketWatch(m);
                                        // Only on the typed path does the counterpart's code also
                                        // go to the GetResults list.
                                        if (restricttoSpotScrips)
                                        {
                                            sd = new ScripDetail();
                                            sd.ScripType = d.ExCode;
                                            sd.ScripCode = d.ScripCode;
                                            AddScrip(sd, isLocal);
                                        }
                                    }
                                }
                                else
                                {
                                    q.UpperCircuit = -1;
                                }
                            }
                            else if (q.ExchangeCode == ((char)SSDataTypes.INDICES).ToString())
                            {
                                // INDICES rows mirror the FUTURES case, looking in NRScripmaster
                                // and using LTP and Header instead.
                                d = MarketData.NRScripmaster.Where(x => x.Value.Name == s.Name).Select(x => x.Value).FirstOrDefault();
                                if (d != null)
                                {
                                    if (d.Series != null && (d.Series.Contains("AMEX") || !d.Series.Contains("USLS")))
                                    {
                                        q.LTP = 0;
                                        q.Header = d.ScripCode;
                                        m = new MarketWatchItem();
                                        m.ExchangeCode = d.ExCode;
                                        m.ScripCode = d.ScripCode;
                                        AddCalculatedScripToMarketWatch(m);
                                        if (restricttoSpotScrips)
                                        {
                                            sd = new ScripDetail();
                                            sd.ScripType = d.ExCode;
                                            sd.ScripCode = d.ScripCode;
                                            AddScrip(sd, isLocal);
                                        }
                                    }
                                }
                                else
                                {
                                    q.LTP = -1;
                                }
                            }
                            // The row is added only after its counterpart fields are set, so the
                            // view never sees a half-filled row.
                            result.Add(q);
                        }

                        // Runs for every entry that passes the series filter, whether or not it
                        // made a row; for a new row, its own code is then queued a second time.
                        m = new MarketWatchItem();
                        m.ExchangeCode = s.ExCode;
                        m.ScripCode = s.ScripCode;
                        AddCalculatedScripToMarketWatch(m);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.ErrorLogger(GeneralEvents.Reference, "SmartSearchViewModel.ProcessScrip" ?? "", ex.Message + "Error: " + ex.StackTrace);               
            }
        }

        #region Add ScripMasters to viewmodel

        /// <summary>
        /// Copies only the exchange and scrip codes, resolves the exchange id and appends the
        /// result to the static batch; other fields on the input, such as ScripName, are dropped.
        /// </summary>
        static void AddCalculatedScripToMarketWatch(MarketWatchItem m)
        {
            MarketWatchItem mm = new MarketWatchItem();
            mm.ExchangeCode = m.ExchangeCode;
            mm.ScripCode = m.ScripCode;
            mm.ExchangeId = ExchangeManager.GetIDByUnderlyingExchange(m.ExchangeCode);
            calculatedMarketWatchItems.Add(mm);
        }

        /// <summary>
        /// Resolves an exchange and scrip code for one scrip detail and appends it to this
        /// instance's list.
        /// </summary>
        private void AddScrip(ScripDetail s, bool isLocal)
        {
            try
            {
                MarketWatchItem m = new MarketWatchItem();
                // A null ScripType falls back to the FUTURES exchange code.
                m.ExchangeCode = (s.ScripType != null) ? s.ScripType : ((char)SSDataTypes.FUTURES).ToString();
                m.ExchangeId = ExchangeManager.GetIDByUnderlyingExchange(m.ExchangeCode);
                if (s.ScripCode == null)
                {
                    Exchange exObj = ExchangeManager.GetByUnderlyingExchange(m.ExchangeCode);
                    // With no code given, the exchange resolves one from the upper-cased trading
                    // symbol.
                    m.ScripCode = exObj.GetScripCode(s.TradingSymbol.ToUpper());
                }
                else
                {
                    m.ScripCode = s.ScripCode;
                }                

                this.marketWatchItems.Add(m);

            }
            catch (Exception ex)
            {
                LogHelper.ErrorLogger(GeneralEvents.Reference, "SmartSearchViewModel.AddScrip(3sp)" ?? "", ex.Message + "Error: " + ex.StackTrace);
            }
        }

        #endregion


        /// <summary>
        /// Writes a tick's C value into the row whose alias equals the tick's T and K joined
        /// together. Only NSE futures and options ticks are matched.
        /// </summary>
        public void UpdateScrip(Tick t)
        {
            try
            {
                Scrip s = null;

                if ((Constants.ExCode)t.E == Constants.ExCode.NSE_FUTURES || (Constants.ExCode)t.E == Constants.ExCode.NSE_OPTIONS)
                {
                    // For example, T "AB" and K "C" give the key "ABC", which must equal a row's
                    // ScripAlias exactly.
                    string uniqueKeyForNFScrip = string.Concat(t.T, t.K);
                    s = result.Where(x => ((Scrip)(object)x).ScripAlias == uniqueKeyForNFScrip).FirstOrDefault() as Scrip;
                }
                
                if (s != null)
                {
                    switch ((Constants.ExCode)t.E)
                    {
                        // Futures ticks fill LTP and options ticks fill UpperCircuit, the fields
                        // ProcessScrip sets to 0 when a counterpart is found.
                        case Constants.ExCode.NSE_FUTURES:
                            {
                                s.LTP = t.C;
                            }
                            break;
                        case Constants.ExCode.NSE_OPTIONS:
                            {
                                s.UpperCircuit = t.C;
                            }
                            break;
                        default: break;
                    }                    
                }
            }
            catch (Exception ex)
            {
                LogHelper.ErrorLogger(GeneralEvents.Reference, "SmartSearchViewModel.UpdateScrip" ?? "", ex.Message + "Error: " + ex.StackTrace);               
            }            
        }

        /// <summary>
        /// Finds the highest strike at or below the tick's LTP and the lowest strike above it for
        /// the row's name and the three-month expiry, then queues the nearer one (or both at the
        /// midpoint) for market watch.
        /// </summary>
        static void CalculateIndexMarketLot(Tick t, Scrip s)
        {
            try
            {
                List<float> LessThanSpotPriceCalculatedValue = new List<float>();
                float LessSpotPrice = 0;
                float[] spotStrikePrices;

                // Spot price used for both strike scans and for choosing the side.
                float t_LTP = Utility.GetLTP(t);

                foreach (DerScripMaster scripMaster in MarketData.NFScripmaster.Values)
                {
                    if (scripMaster.ExCode.ToUpper().Equals(Constants.CON_NSECODE) && scripMaster.Name == s.ScripAlias)
                    {
                        if (scripMaster.StrikePrice <= t_LTP)
                        {
                            if (scripMaster.Expiry == Constants.CON_THREEMONTHEXPIRYDATE)
                            {
                                LessThanSpotPriceCalculatedValue.Add(scripMaster.StrikePrice);
                            }
                        }
                    }
                }

                // With no strike at or below spot, LessSpotPrice stays 0; the same holds for
                // MoreThanSpotPrice above.
                if (LessThanSpotPriceCalculatedValue.Count() > 0)
                {
                    LessSpotPrice = LessThanSpotPriceCalculatedValue.Max();
                }

                List<float> MoreThanSpotPriceCalculatedValue = new List<float>();
                float MoreThanSpotPrice = 0;

                foreach (DerScripMaster scripMaster in MarketData.NFScripmaster.Values)
                {
                    if (scripMaster.ExCode.ToUpper().Equals(Constants.CON_NSECODE) && scripMaster.Name == s.ScripAlias)
                    {
                        if (scripMaster.StrikePrice > t_LTP)
                        {
                            if (scripMaster.Expiry == Constants.CON_THREEMONTHEXPIRYDATE)
                            {
                                MoreThanSpotPriceCalculatedValue.Add(scripMaster.StrikePrice);
                            }
                        }
                    }
                }

                if (MoreThanSpotPriceCalculatedValue.Count() > 0)
                {
                    MoreThanSpotPrice = MoreThanSpotPriceCalculatedValue.Min();
                }

                float unsignedDifferenceValue = Math.Abs(Utility.ScripPriceWithoutUnderline(MoreThanSpotPrice) - Utility.ScripPriceWithoutUnderline(LessSpotPrice));

                // Half the gap between the two strikes; for example, if the helper returns 100 and
                // 110 unchanged, the gap is 10 and this is 5.
                float getPercentageValue = unsignedDifferenceValue * 50 / 100;

                // Continuing the example, LTP 103 is below 105 and picks {100}, LTP 107 picks
                // {110}, and exactly 105 picks both.
                if (t_LTP < LessSpotPrice + getPercentageValue)
                {
                    spotStrikePrices = new float[] { LessSpotPrice };
                }
                else if (t_LTP > LessSpotPrice + getPercentageValue)
                {
                    spotStrikePrices = new float[] { MoreThanSpotPrice };
                }
                else
                {
                    spotStrikePrices = new float[] { LessSpotPrice, MoreThanSpotPrice };
                }

                // Selects NSE or BSE future and option entries with a chosen strike, the row's
                // name and the three-month expiry (upper-cased here, unlike the exact match
                // above), all mapped to the NFO exchange code.
                List<MarketWatchItem> calculatedSelective = 
                            (from scripMaster in MarketData.NFScripmaster.Values
                            where (((scripMaster.ExCode.ToUpper() == Constants.CON_NSEFUTCODE || scripMaster.ExCode.ToUpper() == Constants.CON_NSEOPTCODE) && spotStrikePrices.Contains(scripMaster.StrikePrice))
                                || ((scripMaster.ExCode.ToUpper() == Constants.CON_BSEFUTCODE || scripMaster.ExCode.ToUpper() == Constants.CON_BSEOPTCODE) && spotStrikePrices.Contains(scripMaster.StrikePrice)))
                                && scripMaster.Name == s.ScripAlias
                                && scripMaster.Expiry.ToUpper() == Constants.CON_THREEMONTHEXPIRYDATE
                            select new MarketWatchItem
                            {
                                ExchangeCode = Global.Utility.GetExchangeCode(Constants.CON_NFO).ToString(),
                                ScripCode = scripMaster.ScripCode,
                                ScripName = scripMaster.Name
                            }).ToList();

                if (calculatedSelective.Count > 0)
                {
                    // Clears the shared batch, dropping whatever ProcessResult queued, so only
                    // these strikes are sent.
                    calculatedMarketWatchItems.Clear();
                    for (int i = 0; i < calculatedSelective.Count; i++)
                    {
                        AddCalculatedScripToMarketWatch(calculatedSelective[i]);
                    }
                    if (calculatedMarketWatchItems.Count > 0)
                    {
                        LinkManager.AddScripsToMarketWatch(calculatedMarketWatchItems);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.ErrorLogger(GeneralEvents.Reference, "SmartSearchViewModel.CalculateIndexMarketLot" ?? "", ex.Message + "Error: " + ex.StackTrace);
            }
        }

        #region Predefined, LocalMarketWatch and Context Menu stuffs

        /// <summary>
        /// moduleCode is ignored; every module gets the full menu.
        /// </summary>
        public List<ContextMenuItem> GetContextMenu(string moduleCode)
        {
            return GetCompleteContextMenu();
        }

        /// <summary>
        /// Computed from the row count on each read, with no stored state.
        /// </summary>
        public Visibility IsVisible
        {
            get
            {
                if (result.Count != 0)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Starts Visible; ProcessResult collapses it before each search.
        /// </summary>
        Visibility isMoreTextVisible=  Visibility.Visible;

        public Visibility IsMoreTextVisible
        {
            get { return isMoreTextVisible; }
            set
            {
                isMoreTextVisible = value;
                OnPropertyChanged("IsMoreTextVisible");
            }
        }

        #endregion

        /// <summary>
        /// Returns the live list itself, which the next ProcessResult clears and refills.
        /// </summary>
        public List<MarketWatchItem> GetResults()
        {
            try
            {
                return marketWatchItems;
            }
            catch (Exception ex)
            {
                LogHelper.ErrorLogger(GeneralEvents.Reference, "SmartSearchViewModel.GetResults" ?? "", ex.Message + "Error: " + ex.StackTrace);
            }

            return marketWatchItems;
        }
    }
}
