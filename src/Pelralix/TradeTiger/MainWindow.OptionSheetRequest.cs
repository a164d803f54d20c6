/*
 * Opens an option-chain tool window for the scrip selected in the focused market watch, or for a
 * default scrip from the NF master when nothing usable is selected. ProcessOptionSheetRequest
 * checks the trade status flags, picks the scrip, builds an OptionChainInfo in the shared field iw
 * and passes it to ProcessOptionSheet. ProcessOptionSheet first asks IsSelectedScripFuture whether
 * the scrip's symbol has an entry in a related scrip master. It then branches on the exchange
 * code: it opens the window at once, opens it after copying the last traded price from the
 * market-watch file when the scrip code is subscribed, or hands the scrip code to
 * UpdateOptionSheetInfo. Each method catches its own exceptions and only logs them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.StockBoard;


namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        #region Public Methods

        public void ProcessOptionSheetRequest()
        {
            try
            {
                // When NC and all of RN, MX and RM equal UnLocked, a warning is shown and no sheet
                // opens. If any one of the four differs, processing continues.
                if (TradeStatusInfo.NC == Constants.TradeStatus.UnLocked)
                {
                    if (TradeStatusInfo.RN == Constants.TradeStatus.UnLocked &&
                        TradeStatusInfo.MX == Constants.TradeStatus.UnLocked &&
                        TradeStatusInfo.RM == Constants.TradeStatus.UnLocked)
                    {
                        CustomMessageBox.CustomMessageBox.Show(StringResources.Get(142464), Constants.MessageBoxCaption, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return;
                    }
                }
                MarketWatchItem selectedScrip = null;

                // A selected scrip is read only when focus is on a normal market watch and a
                // last-focused key is recorded. Otherwise selectedScrip stays null and the
                // fallback branch below decides.
                if (Constants.IsFocusNormalMarketWatch)
                {
                    if (Constants.LastFocusedMarketWatch.Length != 0)
                    {
                        selectedScrip = Reference.MarketWatchDockSite.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].GetSelectedItem();
                    }
                }

                // Both the exchange code and the scrip code must be present. A selection with
                // either one null is treated like having no selection.
                if (selectedScrip != null && selectedScrip.ExchangeCode != null &&
                                   selectedScrip.ScripCode != null)
                {
                    MarketWatchControl _MarketWatch = Reference.MarketWatchDockSite.DicMarketWatchCollection[Constants.LastFocusedMarketWatch];
                    // iw is a field of the partial class, so each request replaces the info left
                    // by the previous one.
                    iw = _MarketWatch.GetOptionChainInfo();
                    ProcessOptionSheet(iw);
                }
                else if (TradeStatusInfo.NC != Constants.TradeStatus.UnLocked)
                {
                    // Builds a default request: NF exchange code, a fixed scrip name from
                    // resources, the scrip code looked up for that name, and an empty expiry.
                    iw = new OptionChainInfo();
                    iw.ExchangeCode = ConstantFunctions.GetExchangeCode(Constants.ExCode.NF);
                    iw.ScripName = StringResources.Get(92276);
                    iw.ScripCode = GeneralFunctions.GetScripCode(Exchange.NF, StringResources.Get(92276));
                    iw.ExpiryDate = string.Empty;
                    ProcessOptionSheet(iw);
                }
            }
            catch (Exception exception)
            {
                // Exceptions are logged through GeneralEvents and not rethrown, so a failed
                // request leaves the UI as it was.
                GeneralEvents.Reference.SendLogMessage(this, exception);
            }
        }

        private bool IsSelectedScripFuture(string exchange, string scripName)
        {
            try
            {
                // The name test uses the same resource string that is passed as the title to
                // CreateOptionChainToolWindow. When that window is active, this returns false and
                // ProcessOptionSheet shows its information message.
                if (dockSiteMain.ActiveWindow != null)
                {
                    if (dockSiteMain.ActiveWindow.Name.Contains(StringResources.Get(82770)))
                    {
                        return false;
                    }
                }

                string symbol = null;
                if (exchange != null)
                {
                    if (exchange == StringResources.Get(9441))
                    {
                        if (TradeStatusInfo.NC != Constants.TradeStatus.UnLocked)
                        {
                            // First throws when no scrip carries the name. The catch below turns
                            // that into a false result.
                            KeyValuePair<string, CashScripMaster> cashScrip = Reference.MarketWatchDockSite.NCExchange.DicScripMaster.First(kv => kv.Value.ScripName == scripName);
                            symbol = cashScrip.Value.Symbol;
                            // Only this branch maps the symbol. The upper-cased symbol is replaced
                            // by its mapped form only when the mapping returns a non-empty string;
                            // otherwise the original casing is kept.
                            string mappedSymbol = GeneralFunctions.GetMappedSymbol(symbol.ToUpper());

                            if (!string.IsNullOrEmpty(mappedSymbol))
                            {
                                symbol = mappedSymbol;
                            }

                            // True when any NF scrip has the same symbol as the matched NC scrip.
                            return Reference.MarketWatchDockSite.NFExchange.DicScripMaster.Any(kv => kv.Value.Symbol == symbol);
                        }
                        return false;
                    }

                    if (exchange == StringResources.Get(9446))
                    {
                        if (TradeStatusInfo.BC != Constants.TradeStatus.UnLocked)
                        {
                            KeyValuePair<string, CashScripMaster> cashScrip = Reference.MarketWatchDockSite.BCExchange.DicScripMaster.First(kv => kv.Value.ScripName == scripName);
                            symbol = cashScrip.Value.Symbol;
                            // Same test for BC against the BF master, without symbol mapping.
                            return Reference.MarketWatchDockSite.BFExchange.DicScripMaster.Any(kv => kv.Value.Symbol == symbol);
                        }
                        return false;
                    }

                    if (exchange == StringResources.Get(9786))
                    {
                        if (TradeStatusInfo.RN != Constants.TradeStatus.UnLocked)
                        {
                            // The symbol comes from the same master that is then searched, and the
                            // matched scrip carries that symbol. This branch is therefore true
                            // whenever a scrip with the name exists.
                            KeyValuePair<string, CurrencyScripMaster> currencyScrip = MarketData.NRScripmaster.First(kv => kv.Value.ScripName == scripName);
                            symbol = currencyScrip.Value.Symbol;
                            if (MarketData.NRScripmaster.Values.Where(scrip => scrip.Symbol == symbol).FirstOrDefault() != null)
                                return true;
                            return false;
                        }
                        return false;
                    }

                    if (exchange == StringResources.Get(9791))
                    {
                        if (TradeStatusInfo.RM != Constants.TradeStatus.UnLocked)
                        {
                            // Same pattern for RM, also searching its own master.
                            KeyValuePair<string, CurrencyScripMaster> currencyScrip = MarketData.RMScripmaster.First(kv => kv.Value.ScripName == scripName);
                            symbol = currencyScrip.Value.Symbol;
                            if (MarketData.RMScripmaster.Values.Any(scrip => scrip.Symbol == symbol))
                                return true;
                            return false;
                        }
                        return false;
                    }

                    // These two codes return true without any lookup or status check.
                    // ProcessOptionSheet then resolves them as DerScripMaster entries.
                    if (exchange == StringResources.Get(9766) || exchange == StringResources.Get(9771))
                    {
                        return true;
                    }

                    if (exchange == StringResources.Get(9776))
                    {
                        if (TradeStatusInfo.MX != Constants.TradeStatus.UnLocked)
                        {
                            // Same pattern for MX against MXScripmaster.
                            KeyValuePair<string, CommScripMaster> commScrip = MarketData.MXScripmaster.First(kv => kv.Value.ScripName == scripName);
                            symbol = commScrip.Value.Symbol;
                            if (MarketData.MXScripmaster.Values.Any(scrip => scrip.Symbol == symbol))
                                return true;
                            return false;
                        }
                        return false;
                    }
                }
                // Reached for a null exchange or any code not matched above.
                return false;
            }
            catch (Exception exception)
            {
                // This method logs through Logger rather than GeneralEvents, and any failure
                // counts as "not a future".
                Logger.Logger.Instance.Error(exception.ToString());
                return false;
            }
        }

        public void ProcessOptionSheet(OptionChainInfo optInfo)
        {
            try
            {
                // The eligibility check comes before any lookup. On failure the user gets an
                // information message and nothing opens.
                if (!IsSelectedScripFuture(optInfo.ExchangeCode, optInfo.ScripName))
                {
                    CustomMessageBox.CustomMessageBox.Show(StringResources.Get(147361), Constants.MessageBoxCaption, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    pn.IsEnabled = false;
                    return;
                }
                DerScripMaster derScrip = null;
                CurrencyScripMaster currencyScrip = null;
                MarketWatchVO tempMarketWatchVO = null;
                string exchangeCode = optInfo.ExchangeCode;
                if (exchangeCode == null)
                {
                    return;
                }

                // For these two codes the window opens directly with the info as given. No price
                // lookup is done.
                if (exchangeCode == StringResources.Get(9441) || exchangeCode == StringResources.Get(9446))
                {
                    CreateOptionChainToolWindow(StringResources.Get(82770), optInfo, null);
                }
                else if (exchangeCode == StringResources.Get(9766))
                {
                    // The cast assumes the dictionary returns a DerScripMaster for this code. Any
                    // other type throws, and the exception is caught and logged at the end.
                    derScrip = (DerScripMaster)GeneralFunctions.GetExchangeScripFromDic(StringResources.Get(9766), optInfo.ScripName);
                    if (derScrip != null)
                    {
                        // When the instrument name and the upper-cased option type both match the
                        // resource strings, the window opens with no price lookup.
                        if (derScrip.InstrumentName.ToUpper() == StringResources.Get(142184) &&
                            derScrip.OptionType.ToUpper() == StringResources.Get(50389))
                        {
                            CreateOptionChainToolWindow(StringResources.Get(82770), optInfo, null);
                            return;
                        }
                    }

                    // Takes the code of the first NF scrip whose name matches. It is null when
                    // none matches.
                    string scripCodeForNF = Reference.MarketWatchDockSite.NFExchange.DicScripMaster.Values.Where(scrip => scrip.ScripName == optInfo.ScripName).Select(scrip => scrip.ScripCode).FirstOrDefault();
                    // For a subscribed scrip, the live value is read from the market-watch file.
                    // If no value object comes back, the method returns without opening anything.
                    if (Reference.MarketWatchScripSubscriptionList.ContainsKey(scripCodeForNF))
                    {
                        var isFound = Reference.MarketWatchDockSite.NFExchange.MarketWatchFile.GetScrip(scripCodeForNF, ref tempMarketWatchVO);
                        if (tempMarketWatchVO == null) return;
                        // The price is stored as a string on optInfo before the window is created,
                        // so the window receives it through optInfo.
                        optInfo.LastTradedPrice = Convert.ToString(tempMarketWatchVO.LastTradedPrice);
                        CreateOptionChainToolWindow(StringResources.Get(82770), optInfo, null);
                        return;
                    }
                    // Scrips that are not subscribed are handed to UpdateOptionSheetInfo with the
                    // resolved code.
                    UpdateOptionSheetInfo(optInfo, scripCodeForNF);
                }
                else if (exchangeCode == StringResources.Get(9771))
                {
                    // Mirrors the previous branch, using the BF master and market-watch file.
                    derScrip = (DerScripMaster)GeneralFunctions.GetExchangeScripFromDic(StringResources.Get(9771), optInfo.ScripName);
                    if (derScrip != null)
                    {
                        if (derScrip.InstrumentName.ToUpper() == StringResources.Get(142184) &&
                            derScrip.OptionType.ToUpper() == StringResources.Get(50389))
                        {
                            CreateOptionChainToolWindow(StringResources.Get(82770), optInfo, null);
                            return;
                        }
                    }

                    string scripCodeForBF = Reference.MarketWatchDockSite.BFExchange.DicScripMaster.Values.Where(scrip => scrip.ScripName == optInfo.ScripName).Select(scrip => scrip.ScripCode).FirstOrDefault();
                    if (Reference.MarketWatchScripSubscriptionList.ContainsKey(scripCodeForBF))
                    {
                        var isFound = Reference.MarketWatchDockSite.BFExchange.MarketWatchFile.GetScrip(scripCodeForBF, ref tempMarketWatchVO);
                        if (tempMarketWatchVO == null) return;
                        optInfo.LastTradedPrice = Convert.ToString(tempMarketWatchVO.LastTradedPrice);
                        CreateOptionChainToolWindow(StringResources.Get(82770), optInfo, null);
                        return;
                    }
                    UpdateOptionSheetInfo(optInfo, scripCodeForBF);
                }
                else if (exchangeCode == StringResources.Get(9786))
                {
                    // Currency branch: unlike the derivative branches, OptionType is checked for
                    // null before ToUpper.
                    currencyScrip = (CurrencyScripMaster)GeneralFunctions.GetExchangeScripFromDic(StringResources.Get(9786), optInfo.ScripName);
                    if (currencyScrip != null)
                    {
                        if (currencyScrip.InstrumentName.ToUpper() == StringResources.Get(142184) &&
                            currencyScrip.OptionType != null &&
                            currencyScrip.OptionType.ToUpper() == StringResources.Get(50389))
                        {
                            CreateOptionChainToolWindow(StringResources.Get(82770), optInfo, null);
                            return;
                        }
                    }

                    // Resolves the code from the RN master and follows the same subscribed or
                    // not-subscribed split as above.
                    string scripCodeForRN = Reference.MarketWatchDockSite.RNExchange.DicScripMaster.Values.Where(scrip => scrip.ScripName == optInfo.ScripName).Select(scrip => scrip.ScripCode).FirstOrDefault();
                    if (Reference.MarketWatchScripSubscriptionList.ContainsKey(scripCodeForRN))
                    {
                        var isFound = Reference.MarketWatchDockSite.RNExchange.MarketWatchFile.GetScrip(scripCodeForRN, ref tempMarketWatchVO);
                        if (tempMarketWatchVO == null) return;
                        optInfo.LastTradedPrice = Convert.ToString(tempMarketWatchVO.LastTradedPrice);
                        CreateOptionChainToolWindow(StringResources.Get(82770), optInfo, null);
                        return;
                    }
                    UpdateOptionSheetInfo(optInfo, scripCodeForRN);
                }
                else if (exchangeCode == StringResources.Get(9791))
                {
                    // Same as the RN branch, but against the RM master and market-watch file.
                    currencyScrip = (CurrencyScripMaster)GeneralFunctions.GetExchangeScripFromDic(StringResources.Get(9791), optInfo.ScripName);
                    if (currencyScrip != null)
                    {
                        if (currencyScrip.InstrumentName.ToUpper() == StringResources.Get(142184) &&
                            currencyScrip.OptionType != null &&
                            currencyScrip.OptionType.ToUpper() == StringResources.Get(50389))
                        {
                            CreateOptionChainToolWindow(StringResources.Get(82770), optInfo, null);
                            return;
                        }
                    }

                    string scripCodeForRM = Reference.MarketWatchDockSite.RMExchange.DicScripMaster.Values.Where(scrip => scrip.ScripName == optInfo.ScripName).Select(scrip => scrip.ScripCode).FirstOrDefault();
                    if (Reference.MarketWatchScripSubscriptionList.ContainsKey(scripCodeForRM))
                    {
                        var isFound = Reference.MarketWatchDockSite.RMExchange.MarketWatchFile.GetScrip(scripCodeForRM, ref tempMarketWatchVO);
                        if (tempMarketWatchVO == null) return;
                        optInfo.LastTradedPrice = Convert.ToString(tempMarketWatchVO.LastTradedPrice);
                        CreateOptionChainToolWindow(StringResources.Get(82770), optInfo, null);
                        return;
                    }
                    UpdateOptionSheetInfo(optInfo, scripCodeForRM);
                }
                else if (exchangeCode == StringResources.Get(9776))
                {
                    string scripCodeForMX = null;
                    // MX option chains are looked up by Symbol. The scrip name is first mapped to
                    // its symbol, falling back to the name itself when no scrip carries it.
                    string mxSymbol = MarketData.MXScripmaster.Values.Where(scrip => scrip.ScripName == optInfo.ScripName).Select(scrip => scrip.Symbol).FirstOrDefault() ?? optInfo.ScripName;
                    // Gathers every MX scrip sharing the symbol, across all expiries.
                    List<CommScripMaster> commScrips = MarketData.MXScripmaster.Values.Where(scrip => scrip.Symbol == mxSymbol).ToList();
                    if (commScrips != null)
                    {
                        if (commScrips.Count > 0)
                        {
                            // Distinct expiries go to GetNearestExpiry, and the first scrip with
                            // the returned expiry supplies the code. Example: scrips with expiries
                            // A, B, B give distinct {A, B}. If B is returned, the first B scrip's
                            // code is used. With no scrips, the code stays null.
                            string nearestExpiry = GeneralFunctions.GetNearestExpiry(commScrips.Select(scrip => scrip.ExpiryDate).Distinct().ToList());
                            List<CommScripMaster> nearestScrips = commScrips.Where(scrip => scrip.ExpiryDate == nearestExpiry).ToList();
                            if (nearestScrips != null)
                            {
                                if (nearestScrips.Count > 0)
                                {
                                    scripCodeForMX = nearestScrips[0].ScripCode;
                                }
                            }
                        }
                    }
                    if (Reference.MarketWatchScripSubscriptionList.ContainsKey(scripCodeForMX))
                    {
                        var isFound = Reference.MarketWatchDockSite.MXExchange.MarketWatchFile.GetScrip(scripCodeForMX, ref tempMarketWatchVO);
                        // Unlike the other branches, a missing value object ends the method
                        // quietly by falling through, with no early return.
                        if (tempMarketWatchVO != null)
                        {
                            optInfo.LastTradedPrice = Convert.ToString(tempMarketWatchVO.LastTradedPrice);
                            CreateOptionChainToolWindow(StringResources.Get(82770), optInfo, null);
                        }
                    }
                    else
                    {
                        // Reached when the code is not subscribed, including when no MX scrip was
                        // found and the code is null.
                        UpdateOptionSheetInfo(optInfo, scripCodeForMX);
                    }
                }
            }
            catch (Exception exception)
            {
                // Only the exception message is logged, prefixed by a resource string. The stack
                // trace is not included, unlike in IsSelectedScripFuture.
                Logger.Logger.Instance.Error(StringResources.Get(147466) + exception.Message);
            }
        }

        #endregion
    }
}
