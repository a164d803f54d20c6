/*
 * Builds an option chain for one underlying and expiry. FilterList upper-cases the exchange code
 * and passes it to one of three filters, which pick scrip master entries whose name matches
 * case-insensitively, whose expiry equals the chosen one and whose strike lies in an inclusive
 * percentage band around the last traded price. The matches are folded into one row per strike,
 * with call and put entries attached by option type. The derivative path also hands the
 * instruments to the market watch, together with a totals item keyed by exchange segment. Each
 * method catches and logs its own exceptions through GeneralEvents, so a failure leaves partial
 * results instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Threading;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using DevExpress.Xpf.Core;
using Pelralix.TradeTiger.MarketWatch;
using System.Windows.Documents;
using System.Diagnostics;
using System.Collections.Concurrent;

namespace Pelralix.TradeTiger.OptionChain
{
    public partial class OptionSheet : UserControl, INotifyPropertyChanged
    {
        #region Methods

        /// <summary>
        /// To Filter List Based on Filter Criteria
        /// </summary>
        /// <param name="optionChainFilterCriteria"></param>

        private void FilterList(OptionChainFilterCriteria optionChainFilterCriteria)
        {
            try
            {
                // A null criteria or exchange returns before the switch, so the code after the
                // switch is skipped too.
                if (optionChainFilterCriteria == null || optionChainFilterCriteria.Exchange == null)
                    return;
                // The exchange is upper-cased for this switch and the derivative filter's switch.
                // The currency filter compares it as passed, so a code in any other case matches
                // here but can then fall through to a null list.
                switch (optionChainFilterCriteria.Exchange.ToUpper())
                {
                    // These six codes share the derivative path, and that path is the only one
                    // that also feeds the market watch.
                    case "NF":
                    case "MW":
                    case "MO":
                    case "NO":
                    case "BF":
                    case "MM":
                        // The filter returns null on an exception or an unknown code; the populate
                        // method then logs that the scrip list is null instead of throwing.
                        List<DerScripMaster> derScripMasterList = FilterNFMWMONO(optionChainFilterCriteria);
                        PopulateDerivativeOptionChainCollection(derScripMasterList, optionChainFilterCriteria);
                        break;
                    case "NR":
                    case "RM":
                    case "BR":
                    case "BO":
                        // Only the NR and RM codes are resolved inside the currency filter, so BR
                        // and BO reach it but come back with a null list.
                        List<CurrencyScripMaster> currencyScripMasterList = FilterNRHRBROBO(optionChainFilterCriteria);
                        PopulateDerivativeOptionChainCollection(currencyScripMasterList, optionChainFilterCriteria);
                        break;
                    case "NM":
                    case "MX":
                        // NM and MX both end up searching the MX scrip master only.
                        List<CommScripMaster> commScripMasterList = FilterNMMXHMMM(optionChainFilterCriteria);
                        PopulateDerivativeOptionChainCollection(commScripMasterList, optionChainFilterCriteria);
                        break;
                }
                // Runs after every branch, including an exchange that matched no case and a filter
                // that returned nothing.
                if (gb.Enabled)
                    gb.Stop();
                gb.Start();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogReceived(this, ("FilterList : " + ex.Message + "    " + ex.StackTrace));
            }
        }

        private List<DerScripMaster> FilterNFMWMONO(OptionChainFilterCriteria optionChainFilterCriteria)
        {
            try
            {
                #region Range Calculation

                // The band is inclusive and symmetric around LTP; for example LTP 200 and Range 5
                // give strikes from 190 to 210.
                double FromRange = optionChainFilterCriteria.LTP - optionChainFilterCriteria.LTP * optionChainFilterCriteria.Range / 100;
                double ToRange = optionChainFilterCriteria.LTP + optionChainFilterCriteria.LTP * optionChainFilterCriteria.Range / 100;

                #endregion

                // NF, MW and MO search the NF master, while BF, NO and MM search the BF master,
                // all with the same predicate.
                switch (optionChainFilterCriteria.Exchange.ToUpper())
                {
                    case "NF":
                    case "MW":
                    case "MO":
                        // The scrip name is upper-cased on both sides, but the expiry must be
                        // exactly equal and there is no tolerance on the band edges.
                        fd = MarketData.NFScripmaster.ToArray().Where(derScrip => (derScrip.Name.ToUpper() == optionChainFilterCriteria.ScripName.ToUpper() &&
                                                                                                                                   derScrip.StrikePrice >= FromRange &&
                                                                                                                                   derScrip.StrikePrice <= ToRange &&
                                                                                                                                   derScrip.ExpiryDate == optionChainFilterCriteria.Expiry)).ToList();

                        return fd;
                    case "BF":
                    case "NO":
                    case "MM":
                        fd = MarketData.BFScripmaster.ToArray().Where(derScrip => (derScrip.Name.ToUpper() == optionChainFilterCriteria.ScripName.ToUpper() &&
                                                                                                                                   derScrip.StrikePrice >= FromRange &&
                                                                                                                                   derScrip.StrikePrice <= ToRange &&
                                                                                                                                   derScrip.ExpiryDate == optionChainFilterCriteria.Expiry)).ToList();

                        return fd;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogReceived(this, ("FilterNFMWMONO : " + ex.Message + "    " + ex.StackTrace));
            }
            // Reached after a caught exception, or when the exchange is in neither group of this
            // switch.
            return null;
        }

        private List<CurrencyScripMaster> FilterNRHRBROBO(OptionChainFilterCriteria optionChainFilterCriteria)
        {
            List<CurrencyScripMaster> currencyScripMasterList = null;

            try
            {
                #region Range Calculation

                // Same inclusive band as the derivative filter, except that gj takes the place of
                // the criteria's Range.
                double FromRange = optionChainFilterCriteria.LTP - optionChainFilterCriteria.LTP * gj / 100;
                double ToRange = optionChainFilterCriteria.LTP + optionChainFilterCriteria.LTP * gj / 100;

                #endregion

                // Equals here is an ordinal, case-sensitive comparison of the exchange as passed
                // against the resolved code, unlike the upper-cased switch in FilterList.
                if (optionChainFilterCriteria.Exchange.Equals(GetExchangeCode("NR")))
                {
                    currencyScripMasterList = MarketData.NRScripmaster.ToArray().Where(curScrips => (curScrips.Name.ToUpper() == optionChainFilterCriteria.ScripName.ToUpper() && curScrips.StrikePrice >= FromRange && curScrips.StrikePrice <= ToRange && curScrips.ExpiryDate == optionChainFilterCriteria.Expiry)).ToList();
                }
                else if (optionChainFilterCriteria.Exchange.Equals(GetExchangeCode("RM")))
                {
                    currencyScripMasterList = MarketData.RMScripmaster.ToArray().Where(currencyScripMaster => currencyScripMaster.Name.ToUpper() == optionChainFilterCriteria.ScripName.ToUpper() && currencyScripMaster.StrikePrice >= FromRange && currencyScripMaster.StrikePrice <= ToRange && currencyScripMaster.ExpiryDate == optionChainFilterCriteria.Expiry).ToList();
                }

                // Still null when the exchange matches neither resolved code.
                return currencyScripMasterList;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogReceived(this, ("FilterNRHRBROBO : " + ex.Message + "    " + ex.StackTrace));
            }
            return null;
        }

        private List<CommScripMaster> FilterNMMXHMMM(OptionChainFilterCriteria optionChainFilterCriteria)
        {
            try
            {
                #region Range Calculation

                double FromRange = optionChainFilterCriteria.LTP - optionChainFilterCriteria.LTP * gj / 100;
                double ToRange = optionChainFilterCriteria.LTP + optionChainFilterCriteria.LTP * gj / 100;

                #endregion

                // Same name, band and expiry predicate as the other filters, applied to the MX
                // master.
                return MarketData.MXScripmaster.ToArray().Where(currencyScripMaster => currencyScripMaster.Name.ToUpper() == optionChainFilterCriteria.ScripName.ToUpper() && currencyScripMaster.StrikePrice >= FromRange && currencyScripMaster.StrikePrice <= ToRange && currencyScripMaster.ExpiryDate == optionChainFilterCriteria.Expiry).ToList();
            }
            catch (Exception ex)
            {
                // This log uses the currency filter's label, so entries from both filters carry
                // the same prefix.
                GeneralEvents.Reference.RaiseLogReceived(this, ("FilterNRHRBROBO : " + ex.Message + "    " + ex.StackTrace));
            }
            return null;
        }

        /// <summary>
        /// Folds currency scrips into rows keyed by strike: each entry finds or creates the row for
        /// its strike and then attaches itself as that row's call or put.
        /// </summary>
        private void PopulateDerivativeOptionChainCollection(List<CurrencyScripMaster> curScripMasterList)
        {
            try
            {
                if (curScripMasterList == null)
                    return;
                foreach (CurrencyScripMaster curScripMaster in curScripMasterList)
                {
                    // Entries with a strike of zero or less never produce a row.
                    if (curScripMaster.StrikePrice > 0)
                    {
                        DerivativeOptionChain derivativeOptionChain = null;
                        bool status = false;

                        #region Retrieving DerivativeOptionChain based on StrikePrice

                        // Matching on strike keeps one row per strike; a CE and a PE at strike 100
                        // therefore share the same row.
                        derivativeOptionChain = es.FirstOrDefault(derChain => derChain.StrikePrice == curScripMaster.StrikePrice);

                        #endregion

                        #region Creating DerivativeOptionChain object and Adding in Collection

                        if (derivativeOptionChain == null)
                        {
                            status = true;
                            derivativeOptionChain = new DerivativeOptionChain();
                            // A new row's description is simply the strike printed as text.
                            derivativeOptionChain.Description = Convert.ToString(curScripMaster.StrikePrice);
                            derivativeOptionChain.StrikePrice = curScripMaster.StrikePrice;
                        }

                        #endregion

                        #region CallsNPuts Object Initialization

                        CallsNPuts callsNPuts = new CallsNPuts();
                        // The entry's OptionType is filled from the scrip's Series and not from
                        // its OptionType, which is used only for the switch below.
                        callsNPuts.OptionType = Convert.ToString(curScripMaster.Series);
                        callsNPuts.Name = curScripMaster.Name;

                        // CE and PE are matched case-insensitively; any other type attaches
                        // nothing, yet a newly created row is still added. A later scrip with the
                        // same strike and type replaces the earlier entry on that row.
                        switch (curScripMaster.OptionType.ToUpper())
                        {
                            case "CE":
                                derivativeOptionChain.Calls = callsNPuts;
                                break;
                            case "PE":
                                derivativeOptionChain.Puts = callsNPuts;
                                break;
                        }

                        // The row is added only after its call or put has been set, and only if it
                        // was created in this pass.
                        if (status)
                            es.Add(derivativeOptionChain);

                        #endregion
                    }

                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogReceived(this, ("PopulateDerivativeOptionChainCollection : " + ex.Message + "    " + ex.StackTrace));
            }
        }

        /// <summary>
        /// Same folding as the currency overload, except that the entry name comes from
        /// InstrumentName.
        /// </summary>
        private void PopulateDerivativeOptionChainCollection(List<CommScripMaster> commScripMasterList)
        {
            try
            {
                if (commScripMasterList == null)
                    return;
                foreach (CommScripMaster commScripMaster in commScripMasterList)
                {
                    if (commScripMaster.StrikePrice > 0)
                    {
                        DerivativeOptionChain derivativeOptionChain = null;
                        bool status = false;

                        // Rows created earlier for the same strike are reused here as well.
                        derivativeOptionChain = es.FirstOrDefault(derChain => derChain.StrikePrice == commScripMaster.StrikePrice);

                        #region Creating DerivativeOptionChain object and Adding in Collection

                        if (derivativeOptionChain == null)
                        {
                            status = true;
                            derivativeOptionChain = new DerivativeOptionChain();
                            derivativeOptionChain.Description = Convert.ToString(commScripMaster.StrikePrice);
                            derivativeOptionChain.StrikePrice = commScripMaster.StrikePrice;
                        }

                        #endregion

                        #region CallsNPuts Object Initialization

                        CallsNPuts callsNPuts = new CallsNPuts();
                        callsNPuts.OptionType = Convert.ToString(commScripMaster.Series);
                        // Commodity entries take their display name from InstrumentName rather
                        // than Name.
                        callsNPuts.Name = commScripMaster.InstrumentName;

                        switch (commScripMaster.OptionType.ToUpper())
                        {
                            case "CE":
                                derivativeOptionChain.Calls = callsNPuts;
                                break;
                            case "PE":
                                derivativeOptionChain.Puts = callsNPuts;
                                break;
                        }

                        if (status)
                            es.Add(derivativeOptionChain);

                        #endregion
                    }
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogReceived(this, ("PopulateDerivativeOptionChainCollection : " + ex.Message + "    " + ex.StackTrace));
            }
        }

        /// <summary>
        /// Populating the Filter List Based on the Filter Criteria
        /// </summary>
        /// <param name="derScripMasterList"></param>
        /// <param name="optionChainFilterCriteria"></param>
        private void PopulateDerivativeOptionChainCollection(List<DerScripMaster> derScripMasterList, OptionChainFilterCriteria optionChainFilterCriteria)
        {
            try
            {
                // Both inputs are required; otherwise the else branch logs each null input
                // separately.
                if (derScripMasterList != null && optionChainFilterCriteria != null)
                {
                    #region Fetching Values From MarketWatch Onload

                    List<MarketWatchItem> marketWatchItems = new List<MarketWatchItem>();
                    GeneralEvents.Reference.RaiseLogReceived(this, "LoadInstruments : " + optionChainFilterCriteria.LoadInstruments.ToString());

                    // When instruments are loaded, the market watch is populated first and the
                    // rows are built afterwards, with no removal of existing rows.
                    if (optionChainFilterCriteria.LoadInstruments == true)
                    {
                        GeneralEvents.Reference.RaiseLogReceived(this, "LoadInstruments is true : " + optionChainFilterCriteria.LoadInstruments.ToString());
                        PopulateMarketWatchForLoadInstruments();
                        PopulateDerivativeOptionChainCollection(derScripMasterList);
                    }
                    else
                    {
                        #region Appending MarketWatch Items

                        // Without loading, rows whose instruments are already in the market watch
                        // are found through the tokens they share with the filtered scrips.
                        List<int> marketWatchDistinctTokenSymbols = GetAllInstrumentTokens();

                        if (marketWatchDistinctTokenSymbols != null && marketWatchDistinctTokenSymbols.Count() > 0)
                        {
                            List<int> derScripMasterTokens = derScripMasterList.Select(derScrip => derScrip.Token).Distinct().ToList();

                            List<DerivativeOptionChain> derivativeOptionChainIsAddedInMw = new List<DerivativeOptionChain>();

                            // The result is the market watch tokens that also appear among the
                            // filtered scrips, kept in market watch order.
                            IEnumerable<int> commonTokenInMwAndList = marketWatchDistinctTokenSymbols.Where(list => derScripMasterTokens.Contains(list));
                            foreach (int issueSymbol in commonTokenInMwAndList)
                            {
                                // For each shared token, only the first row whose strike belongs
                                // to a scrip with that token is taken.
                                DerivativeOptionChain derivativeOptionChain = es.Where(derOptFilter => derScripMasterList.Any(derScrip => derScrip.Token == issueSymbol && derScrip.StrikePrice == derOptFilter.StrikePrice)).FirstOrDefault();

                                if (derivativeOptionChain != null)
                                {
                                    // Removing the row means the rebuild below creates a fresh row
                                    // for that strike, because the strike lookup no longer finds
                                    // it.
                                    bool appendStatus = es.Remove(derivativeOptionChain);
                                    derivativeOptionChainIsAddedInMw.Add(derivativeOptionChain);
                                }
                            }

                            if (derivativeOptionChainIsAddedInMw.Count > 0)
                            {
                                // Call entries come first and put entries after them; a row that
                                // lacks one side contributes only the other.
                                marketWatchItems = derivativeOptionChainIsAddedInMw.Where(derFilter => derFilter.Calls != null).Select(derOption => derOption.Calls).ToList();

                                marketWatchItems.AddRange(derivativeOptionChainIsAddedInMw.Where(derFilter => derFilter.Puts != null).Select(derOption => derOption.Puts).ToList());
                            }
                        }

                        #endregion

                        if (marketWatchItems.Count > 0)
                        {
                            // The removed rows' entries are passed with false, whereas the full
                            // list further down is passed with true.
                            AddtoMarketWatch(false, marketWatchItems);
                        }

                        // The rows are rebuilt from the filtered scrips only after the removals,
                        // so the removed strikes come back as new rows.
                        PopulateDerivativeOptionChainCollection(derScripMasterList);
                    }

                    // In the loading branch this list is still empty, so only the non-loading
                    // branch can reach this call.
                    if (marketWatchItems.Count > 0)
                        MarketWatchDataAccessLayer.MarketWatchDataAccessLayerReference.PopulateMarketWatch(marketWatchItems);

                    #endregion

                    #region Populating the Other Items

                    // This replaces the list used above with one item per filtered scrip.
                    // IssueSymbol holds the strike, the minimum order quantity is fixed at 1 and
                    // the lot size goes into MinimumQuantity.
                    marketWatchItems = derScripMasterList.Select(dmw => new MarketWatchItem
                    {
                        ExchangeCode = dmw.Flag,
                        IssueCode = dmw.Name,
                        Token = dmw.Token,
                        DecimalLocator = dmw.DecimalLocator,
                        DPRange = dmw.DPRange,
                        Exchange = dmw.Flag,
                        InstrumentGroup = dmw.Flag,
                        InstrumentName = dmw.Name,
                        IssueSymbol = dmw.StrikePrice,
                        MinimumOrderQuantity = 1,
                        MinimumQuantity = dmw.LotSize,
                        OptionType = dmw.OptionType,
                        Series = dmw.Series,
                        StrikePrice = dmw.StrikePrice,
                        TickSize = dmw.TickSize,
                        ExpiryDate = Convert.ToString(dmw.ExpiryDate)
                    }).ToList();

                    #endregion

                    string optionChainExchangeSegment = string.Empty;
                    string optionChainSegment = string.Empty;

                    // MW, compared against its resolved code, maps to NF and MM maps to BF; every
                    // other exchange is used trimmed as passed.
                    if (string.Equals(optionChainFilterCriteria.Exchange, GetExchangeCode("MW"), StringComparison.OrdinalIgnoreCase))
                    {
                        optionChainExchangeSegment = "NF";
                    }
                    else if (string.Equals(optionChainFilterCriteria.Exchange, "MM", StringComparison.OrdinalIgnoreCase))
                    {
                        optionChainExchangeSegment = "BF";
                    }
                    else
                    {
                        optionChainExchangeSegment = Convert.ToString(optionChainFilterCriteria.Exchange.Trim());
                    }

                    if (optionChainFilterCriteria.UnderLyingSegment != null)
                    {
                        string underlyingsegments = Convert.ToString(optionChainFilterCriteria.UnderLyingSegment.ToUpper());

                        // An empty upper-cased segment falls back to the original value, which is
                        // then empty too.
                        if (!string.IsNullOrEmpty(underlyingsegments))
                        {
                            optionChainSegment = underlyingsegments;
                        }
                        else
                        {
                            optionChainSegment = optionChainFilterCriteria.UnderLyingSegment;
                        }
                    }

                    // This runs only when every filtered strike is positive. It appends NF master
                    // entries with the same name, compared case-sensitively, after the projection
                    // above, so those entries are not among the items sent below.
                    if (!derScripMasterList.Any(dlist => dlist.StrikePrice <= 0))
                        derScripMasterList.AddRange(MarketData.NFScripmaster.ToArray().Where(s => s.Name == optionChainFilterCriteria.ScripName));

                    // For example, exchange MM with underlying segment opt gives BF plus OPT, so
                    // the issue code is BFOPT.
                    string issueCode = (optionChainExchangeSegment + optionChainSegment).Trim();
                    fg.ExchangeSegment = issueCode;

                    #region Loading The Totals Items

                    // The totals item carries only the exchange, the exchange code and the
                    // combined issue code.
                    marketWatchItems.Add(new MarketWatchItem
                    {
                        Exchange = optionChainExchangeSegment.ToUpperInvariant(),
                        ExchangeCode = optionChainExchangeSegment,
                        IssueCode = issueCode
                    });

                    // The totals item was just added, so the count is at least one at this point
                    // and the call always runs.
                    if (marketWatchItems.Count() > 0)
                        AddtoMarketWatch(true, marketWatchItems);

                    #endregion

                }
                else
                {
                    if (derScripMasterList == null)
                        GeneralEvents.Reference.RaiseLogReceived(this, "PopulateDerivativeOptionChainCollection : scrip list is null");
                    if (optionChainFilterCriteria == null)
                        GeneralEvents.Reference.RaiseLogReceived(this, "PopulateDerivativeOptionChainCollection : filter criteria is null");
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLogReceived(this, ("PopulateDerivativeOptionChainCollection with filter : " + ex.Message + "    " + ex.StackTrace));
            }
        }
        #endregion
    }
}
