/*
 * Fills the option-chain segment and expiry selectors from exchange trading status and the scrip
 * master collections in MarketData, keeping the chosen values in fields and in the caller's filter
 * object. SetSegmentFilter builds the segment list and normalizes the chosen segment through
 * ConvertCommodityExchangeToExpiryFilter. SetCommExpiryFilter and SetAmoExpiryFilter then fill the
 * gq and gr lists for that segment. The DSync and Sync wrappers let callers on any thread reach
 * them on the control's dispatcher thread. Each step that changes the fields gk, gh, gi or gj
 * calls bfx with a label, and every method logs failures through GeneralEvents.Reference.Exception
 * instead of throwing.
 */
namespace Pelralix.TradeTiger.OptionChain
{
    using DevExpress.Xpf.Grid;
    using MarketWatch;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Tools;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    using System.Windows.Threading;

    public partial class OptionSheet : UserControl, INotifyPropertyChanged
    {
        private void SetSegmentFilter(OptionChainInfo data)
        {
            try
            {
                // Each exchange whose status is Open or ExceptionalForDeposit has its name passed
                // to SharedVariables.AddList with this collection before the collection is bound
                // to gp; closed exchanges are skipped.
                ObservableCollection<string> expiryDate = DatabaseMaster.GetExpiryDateList();
                if ((SharedVariables.NSEOptionExchangeStatus == Constants.TradeStatus.Open) || (SharedVariables.NSEOptionExchangeStatus == Constants.TradeStatus.ExceptionalForDeposit))
                {
                    SharedVariables.AddList(expiryDate, Exchange.NSE.ToString());
                }
                if ((SharedVariables.NSECashExchangeStatus == Constants.TradeStatus.Open) || (SharedVariables.NSECashExchangeStatus == Constants.TradeStatus.ExceptionalForDeposit))
                {
                    SharedVariables.AddList(expiryDate, Exchange.NSX.ToString());
                }
                if ((SharedVariables.BSECashExchangeStatus == Constants.TradeStatus.Open) || (SharedVariables.BSECashExchangeStatus == Constants.TradeStatus.ExceptionalForDeposit))
                {
                    SharedVariables.AddList(expiryDate, Exchange.BSX.ToString());
                }
                if ((SharedVariables.MCXOptionExchangeStatus == Constants.TradeStatus.Open) || (SharedVariables.MCXOptionExchangeStatus == Constants.TradeStatus.ExceptionalForDeposit))
                {
                    SharedVariables.AddList(expiryDate, Exchange.MCX.ToString());
                }
                UIHelper.BindCombobox<string>(this.gp, expiryDate);
                if (string.IsNullOrEmpty(data.ExchangeSegment))
                {
                    // With no segment in data, the first bound entry becomes the choice; if the
                    // collection is empty, ElementAt throws, the catch logs it, and gk and
                    // data.ExchangeSegment are left as they were.
                    this.gk = expiryDate.ElementAt<string>(0);
                }
                else
                {
                    // A given segment is normalized, so "NSE-Option" or "NSE-FO" both become
                    // "NSEFO".
                    this.gk = this.ConvertCommodityExchangeToExpiryFilter(data.ExchangeSegment);
                }
                // Writing the normalized value back keeps the caller's data and gk holding the
                // same string.
                data.ExchangeSegment = this.gk;
                this.bfx("SetCommExpiryFilter_OptionChain");
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.Exception(this, "SetSegmentFilter : " + exception.Message + " | " + exception.StackTrace);
            }
        }

        private void DSyncSetCommExpiryFilter(OptionChainFilterCriteria data)
        {
            try
            {
                // Calls from other threads are queued with BeginInvoke and return at once; the
                // catch here covers only the queuing, since SetCommExpiryFilter catches and logs
                // its own exceptions when it later runs on the dispatcher thread.
                if (base.Dispatcher.Thread != Thread.CurrentThread)
                {
                    base.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate {
                        this.SetCommExpiryFilter(data);
                    }));
                }
                else
                {
                    this.SetCommExpiryFilter(data);
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.Exception(this, "DSyncSetCommExpiryFilter : " + exception.Message + " | " + exception.StackTrace);
            }
        }

        /// <summary>
        /// Maps the spellings of each segment to one canonical name by exact, case-sensitive
        /// comparison: "BSE-Option" gives "BSEFO", "MCX-Future" gives "MCX-FO", "CSEOption" gives
        /// "CSEFuture". A null or unrecognized value such as "XYZ" falls through to "NSEFO".
        /// </summary>
        private string ConvertCommodityExchangeToExpiryFilter(string scryp)
        {
            try
            {
                if ((scryp != null))
                {
                    if ((scryp == "NSE-FO") || (scryp == "NSE-Option") || (scryp == "NSE-Future") || (scryp == "NSEFO"))
                    {
                        return "NSEFO";
                    }
                    if ((scryp == "BSE-FO") || (scryp == "BSE-Option") || (scryp == "BSE-Future") || (scryp == "BSEFO"))
                    {
                        return "BSEFO";
                    }
                    if ((scryp == "BSE-CUR") || (scryp == "BSECUR"))
                    {
                        return "BSECUR";
                    }
                    if ((scryp == "NSE-CUR") || (scryp == "NSECUR"))
                    {
                        return "NSECUR";
                    }
                    if ((scryp == "MCX-Future") || (scryp == "MCX-FO"))
                    {
                        return "MCX-FO";
                    }
                    if ((scryp == "CSEOption") || (scryp == "CSEFuture"))
                    {
                        return "CSEFuture";
                    }
                }
                return "NSEFO";
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.Exception(this, "ConvertCommodityExchangeToExpiryFilter : " + exception.ToString());
            }
            return "NSEFO";
        }

        /// <summary>
        /// Picks the list source by exact match on data.Exchange. When the normalized segment
        /// differs from gk, it updates gk and calls bfx. Any other exchange value leaves items
        /// null, so gq stays empty and only the later bfx call and strike-range defaults run.
        /// </summary>
        private void SetCommExpiryFilter(OptionChainFilterCriteria data)
        {
            List<string> items = null;
            try
            {
                if ((data == null) || string.IsNullOrEmpty(data.Exchange))
                {
                    return;
                }
                // Unbinding first means an unmatched exchange or a failed lookup leaves gq empty
                // rather than showing the previous segment's entries.
                UIHelper.BindCombobox<string>(this.gq, null);
                string segment = null;
                string exchangeSegment = data.Exchange.ToString();
                if ((exchangeSegment == "NSE-FO") || (exchangeSegment == "NSE-Future") || (exchangeSegment == "NSEFO"))
                {
                    // For NSE derivatives the list holds each distinct expiry date found in
                    // NFScripmaster.
                    items = (from g in MarketData.NFScripmaster.Values.ToList<DerScripMaster>() select g.ExpiryDate).Distinct<string>().ToList<string>();
                    segment = this.ConvertCommodityExchangeToExpiryFilter("NSE-Future");
                    if (this.gk != segment)
                    {
                        this.gk = segment;
                        this.bfx("SetCommExpiryFilter_OptionChain");
                    }
                }
                else if ((exchangeSegment == "BSE-FO") || (exchangeSegment == "BSE-Future") || (exchangeSegment == "BSEFO"))
                {
                    items = (from g in MarketData.BFScripmaster.Values select g.ExpiryDate).Distinct<string>().ToList<string>();
                    segment = this.ConvertCommodityExchangeToExpiryFilter("BSE-Future");
                    if (this.gk != segment)
                    {
                        this.gk = segment;
                        this.bfx("SetCommExpiryFilter_OptionChain");
                    }
                }
                else if ((exchangeSegment == "NSE-CUR") || (exchangeSegment == "NSECUR"))
                {
                    // For currency segments the list holds distinct scrip names containing "INR",
                    // not expiry dates.
                    items = (from g in MarketData.NRScripmaster.Values.ToList<CurrencyScripMaster>()
                        where g.ScripName.Contains("INR")
                        select g.ScripName).Distinct<string>().ToList<string>();
                    segment = this.ConvertCommodityExchangeToExpiryFilter("NSE-CUR");
                    if (this.gk != segment)
                    {
                        this.gk = segment;
                        this.bfx("SetCommExpiryFilter_OptionChain");
                    }
                }
                else if ((exchangeSegment == "BSE-CUR") || (exchangeSegment == "BSECUR"))
                {
                    items = (from g in MarketData.RMScripmaster.Values.ToList<CurrencyScripMaster>()
                        where g.ScripName.Contains("INR")
                        select g.ScripName).Distinct<string>().ToList<string>();
                    segment = this.ConvertCommodityExchangeToExpiryFilter("BSE-CUR");
                    if (this.gk != segment)
                    {
                        this.gk = segment;
                        this.bfx("SetCommExpiryFilter_OptionChain");
                    }
                }
                else if ((exchangeSegment == "MCX-Future") || (exchangeSegment == "MCX-FO"))
                {
                    // For MCX the list holds distinct commodity names, leaving out any containing
                    // "SP".
                    items = (from g in MarketData.MXScripmaster.Values.ToList<CommScripMaster>()
                        where !g.CommodityName.Contains("SP")
                        select g.CommodityName).Distinct<string>().ToList<string>();
                    segment = this.ConvertCommodityExchangeToExpiryFilter("MCX-Future");
                    if (this.gk != segment)
                    {
                        this.gk = segment;
                        this.bfx("SetCommExpiryFilter_OptionChain");
                    }
                }
                if (items != null)
                {
                    // The list passes through SharedVariables.ReverseIndex before binding, so the
                    // ElementAt(0) default below reads it as that call leaves it.
                    SharedVariables.ReverseIndex(items);
                    UIHelper.BindCombobox<string>(this.gq, items);
                    if (data.Expiry != null)
                    {
                        // A padded value such as " 27JUN " is written back trimmed. A
                        // whitespace-only value is not written back, and since IsNullOrEmpty on it
                        // is false, gh then takes that untrimmed value.
                        string str2 = data.Expiry.Trim();
                        if (!string.IsNullOrEmpty(str2))
                        {
                            data.Expiry = str2;
                        }
                    }
                    if (string.IsNullOrEmpty(data.Expiry))
                    {
                        // With no expiry given, the first list entry becomes both data.Expiry and
                        // gh. An empty list makes ElementAt throw, which skips the bfx call and
                        // strike-range defaults below.
                        data.Expiry = this.gh = items.ElementAt<string>(0);
                    }
                    else
                    {
                        this.gh = data.Expiry;
                    }
                }
                this.bfx("SetCommExpiryFilter");
                // A gj of 0 counts as unset, so the range is read from GeneralSettings only while
                // gj is still 0.
                if (this.gj == 0)
                {
                    this.gj = Convert.ToInt32(GeneralSettings.Instance.optionChainRange);
                    this.bfx("SetCommExpiryFilter_deCurrentStrikeRangeIndex");
                }
                // A strike range of 0 in the criteria is replaced by gj; any nonzero value the
                // caller set is kept.
                if (data.StrikeRange == 0)
                {
                    data.StrikeRange = this.gj;
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.Exception(this, "SetCommExpiryFilter : " + exception.Message + " | " + exception.StackTrace);
            }
        }

        /// <summary>
        /// Same thread hand-off as DSyncSetCommExpiryFilter; SetAmoExpiryFilter logs its own
        /// exceptions when it runs on the dispatcher thread.
        /// </summary>
        private void DSyncSetAmoExpiryFilter(OptionChainFilterCriteria data)
        {
            try
            {
                if (base.Dispatcher.Thread != Thread.CurrentThread)
                {
                    base.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate {
                        this.SetAmoExpiryFilter(data);
                    }));
                }
                else
                {
                    this.SetAmoExpiryFilter(data);
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.Exception(this, "DSyncSetAmoExpiryFilter : " + exception.Message + " | " + exception.StackTrace);
            }
        }

        private void SetAmoExpiryFilter(OptionChainFilterCriteria data)
        {
            List<string> items = null;
            try
            {
                // Unlike SetCommExpiryFilter, this also needs a non-empty data.Expiry, or it
                // returns without touching gr.
                if ((data == null) || (data.Exchange == null) || string.IsNullOrEmpty(data.Expiry))
                {
                    return;
                }
                if (this.gr.ItemsSource != null)
                {
                    UIHelper.BindCombobox<string>(this.gr, null);
                }
                string exchangeSegment = data.Exchange.ToString();
                if ((exchangeSegment == "NSE-FO") || (exchangeSegment == "NSE-Future") || (exchangeSegment == "NSEFO"))
                {
                    // NSE and BSE derivative lists leave out scrips whose name contains "SP"
                    // before taking distinct expiry dates.
                    items = (from g in MarketData.NFScripmaster.Values.ToList<DerScripMaster>()
                        where !g.ScripName.Contains("SP")
                        select g.ExpiryDate).Distinct<string>().ToList<string>();
                }
                else if ((exchangeSegment == "BSE-FO") || (exchangeSegment == "BSE-Future") || (exchangeSegment == "BSEFO"))
                {
                    items = (from g in MarketData.BFScripmaster.Values
                        where !g.ScripName.Contains("SP")
                        select g.ExpiryDate).Distinct<string>().ToList<string>();
                }
                else if ((exchangeSegment == "NSE-CUR") || (exchangeSegment == "NSECUR"))
                {
                    items = (from g in MarketData.NRScripmaster.Values.ToList<CurrencyScripMaster>()
                        where g.ScripName.Contains("INR")
                        select g.ScripName).Distinct<string>().ToList<string>();
                }
                else if ((exchangeSegment == "BSE-CUR") || (exchangeSegment == "BSECUR"))
                {
                    items = (from g in MarketData.RMScripmaster.Values.ToList<CurrencyScripMaster>()
                        where g.ScripName.Contains("INR")
                        select g.ScripName).Distinct<string>().ToList<string>();
                }
                else if ((exchangeSegment == "MCX-Future") || (exchangeSegment == "MCX-FO"))
                {
                    items = (from g in MarketData.MXScripmaster.Values.ToList<CommScripMaster>()
                        where !g.CommodityName.Contains("SP")
                        select g.CommodityName).Distinct<string>().ToList<string>();
                }
                if (items != null)
                {
                    if (items.Count > 0)
                    {
                        // SortExpiryList returns the list that is bound, so ElementAt(0) below
                        // reads the first entry in that returned order.
                        items = SharedVariables.SortExpiryList(items);
                        UIHelper.BindCombobox<string>(this.gr, items);
                        if (string.IsNullOrEmpty(data.AmoExpiry))
                        {
                            // No stored AMO expiry means the first entry becomes both
                            // data.AmoExpiry and gi.
                            data.AmoExpiry = this.gi = items.ElementAt<string>(0);
                        }
                        else
                        {
                            // Only the exact string "MCX-Future" enters this check; "MCX-FO" goes
                            // straight to keeping the stored value.
                            if (exchangeSegment == "MCX-Future")
                            {
                                // The predicate is true for a commodity whose name lacks "SP" and
                                // whose ExpirySeries equals "CURR". If MXScripmaster has no such
                                // entry, the stored AMO expiry is dropped for the first list
                                // entry.
                                if (!MarketData.MXScripmaster.Values.Any<CommScripMaster>(delegate (CommScripMaster g) {
                                    if (!(g.CommodityName.Contains("SP") || !(g.ExpirySeries == OptionChainFilterCriteria.ExpirySeriesName.CURR.ToString())))
                                    {
                                        return true;
                                    }
                                    return false;
                                }))
                                {
                                    data.AmoExpiry = this.gi = items.ElementAt<string>(0);
                                }
                                else
                                {
                                    this.gi = data.AmoExpiry;
                                }
                            }
                            else
                            {
                                this.gi = data.AmoExpiry;
                            }
                            // The stored value is kept only if it appears as a substring of some
                            // entry without "SP". With entries "GOLD" and "SILVER", "GOLD" stays,
                            // "COPPER" becomes the first entry, and "OLD" also matches "GOLD".
                            if (!items.Any<string>(delegate (string g) {
                                if (!g.Contains("SP"))
                                {
                                    return g.Contains(data.AmoExpiry);
                                }
                                return false;
                            }))
                            {
                                data.AmoExpiry = this.gi = items.ElementAt<string>(0);
                            }
                        }
                        // The early return means the log line below runs only when the segment is
                        // unrecognized or the list is empty.
                        this.bfx("SetAmoExpiryFilter");
                        return;
                    }
                }
                // This is reported through the exception channel with the criteria's Expiry and
                // Exchange. No list is bound, and gi is not updated.
                GeneralEvents.Reference.Exception(this, "Amoexpiry items is Empty - " + data.Expiry + ", data.ExchangeSegment = " + data.Exchange);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.Exception(this, "SetAmoExpiryFilter : " + exception.Message + " | " + exception.StackTrace);
            }
        }

        /// <summary>
        /// G, the assignment to fe and H run in the same order on either path. So G runs before fe
        /// holds e, and H runs after.
        /// </summary>
        private void SyncGetAmoExpiryFilterList(OptionChainFilterCriteria e)
        {
            try
            {
                if (base.Dispatcher.Thread != Thread.CurrentThread)
                {
                    base.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate {
                        this.G(e);
                        this.fe = e;
                        this.H();
                    }));
                }
                else
                {
                    this.G(e);
                    this.fe = e;
                    this.H();
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.Exception(this, "SyncGetAmoExpiryFilterList : " + exception.Message + " | " + exception.StackTrace);
            }
        }
    }
}
