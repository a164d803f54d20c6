/*
 * Opens the research, news, earnings, corporate action, macro and IPO tool windows, and works out
 * which modules a smart-search term belongs to. Each open method reuses a floating window that is
 * already open and otherwise launches a new one, then calls UTL.CheckWindowExists with the same
 * module name to locate it. GetSearchModules runs each search word through probe methods and
 * keeps, for each module key, the first word the probe accepts. Most probes make their SUT call
 * through a blocking Dispatcher.Invoke, so the call runs on the window's UI thread and the caller
 * waits for its result. ValidateSearch checks that a parsed search result carries the keys needed
 * to act on it.
 */
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.SmartSearch;
using Pelralix.TradeTiger.TradeTigerLayer;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Threading;
using System.Xml.Serialization;
using Microsoft.Win32;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region OpenResearch
        /// <summary>
        /// for research setting window
        /// </summary>
        private void OpenResearchIdeas(Constants.ResearchType RType)
        {
            // Any exception from loading or locating the window is logged by message only and not
            // rethrown, so the caller never sees the failure.
            try
            {
                // The reuse path needs both a live stock ideas control and a floating window
                // reported open by PKL; it updates the existing control to the requested research
                // type instead of loading another window.
                if (CCL.Instance().UCStockIdeas != null && PKL.FloatingWindowOpen(tooloptionchain))
                {
                    IDEASTPL.Update(CCL.Instance().UCStockIdeas, RType);
                    UTL.CheckWindowExists(this, "UCResearchSetting", true);
                }
                else
                {
                    // Only the fresh-load path calls SetToolWindow; the reuse path above skips it.
                    this.SetToolWindow();

                    IDEASTPL.LoadWindow(this, "UCResearchSetting", "", null, RType);

                    // The name passed here must match the one given to LoadWindow, or the newly
                    // loaded window is not found.
                    UTL.CheckWindowExists(this, "UCResearchSetting", true);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.WriteLog(ex.Message);
            }
        }

        private void OpenResearchScrip(Constants.ResearchType RType)
        {
            try
            {
                // The reuse branch only brings forward the window registered under the StockWatch
                // module name and does not pass RType, so an open research watch keeps its current
                // research type.
                if (CCL.Instance().UCResearchWatch != null && PKL.FloatingWindowOpen(toolResearchWatch))
                {
                    UTL.CheckWindowExists(this, Constants.eModuleName.StockWatch.ToString(), true);
                }
                else
                {
                    // Loading goes through MWObj rather than this, unlike the research ideas path.
                    RSTPL.LoadWindow(MWObj, RType);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.WriteLog(ex.Message);
            }
        }
        #endregion

        #region OpenNEWSEvents
        private void OpenNewsNEvents()
        {
            try
            {
                // Same reuse-or-launch pattern as the research methods: an open floating window is
                // only brought forward, otherwise it is launched with an empty second argument and
                // false, then located by the same module name.
                if (ToolWndNewsNEvents != null && PKL.FloatingWindowOpen(ToolWndNewsNEvents))
                {
                    UTL.CheckWindowExists(this, Constants.eModuleName.NewsNEvents.ToString(), true);
                }
                else
                {
                    // The enum name serves both as the launch key and as the lookup key for
                    // CheckWindowExists, so both calls must use the same enum value.
                    LaunchNewsNEvents(Constants.eModuleName.NewsNEvents.ToString(), "", false);
                    UTL.CheckWindowExists(this, Constants.eModuleName.NewsNEvents.ToString(), true);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.WriteLog(ex.Message);
            }
        }

        private void OpenEarnings()
        {
            try
            {
                if (ToolWndEarnings != null && PKL.FloatingWindowOpen(ToolWndEarnings))
                {
                    UTL.CheckWindowExists(this, Constants.eModuleName.Earnings.ToString(), true);
                }
                else
                {
                    LaunchEarnings(Constants.eModuleName.Earnings.ToString(), "", false);
                    UTL.CheckWindowExists(this, Constants.eModuleName.Earnings.ToString(), true);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.WriteLog(ex.Message);
            }
        }

        private void OpenCorporateActions()
        {
            try
            {
                if (ToolWndCA != null && PKL.FloatingWindowOpen(ToolWndCA))
                {
                    UTL.CheckWindowExists(this, Constants.eModuleName.CorporateActions.ToString(), true);
                }
                else
                {
                    LaunchCorporateActions(Constants.eModuleName.CorporateActions.ToString(), "", false);
                    UTL.CheckWindowExists(this, Constants.eModuleName.CorporateActions.ToString(), true);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.WriteLog(ex.Message);
            }
        }

        private void OpenMacroEvents()
        {
            try
            {
                if (ToolWndMACRO != null && PKL.FloatingWindowOpen(ToolWndMACRO))
                {
                    UTL.CheckWindowExists(this, Constants.eModuleName.MacroEvents.ToString(), true);
                }
                else
                {
                    // Unlike the other launchers, the macro events launcher is called with only
                    // the name and an empty string, with no boolean argument.
                    LaunchMacroEvents(Constants.eModuleName.MacroEvents.ToString(), "");
                    UTL.CheckWindowExists(this, Constants.eModuleName.MacroEvents.ToString(), true);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.WriteLog(ex.Message);
            }
        }

        private void OpenIPOEvents()
        {
            try
            {
                if (ToolWndIPO != null && PKL.FloatingWindowOpen(ToolWndIPO))
                {
                    UTL.CheckWindowExists(this, Constants.eModuleName.IPO.ToString(), true);
                }
                else
                {
                    LaunchIPO(Constants.eModuleName.IPO.ToString(), "", false);
                    UTL.CheckWindowExists(this, Constants.eModuleName.IPO.ToString(), true);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.WriteLog(ex.Message);
            }
        }
        #endregion

        #region Search Helpers
        /// <summary>
        /// Both fields are checked without short-circuit, but the result is the same: false when
        /// either ScripCode or Exchange is null. Empty strings still count as valid, and a null
        /// priceDetails throws.
        /// </summary>
        private bool IsValidPriceDetails(PriceDetails priceDetails)
        {
            bool isValid = true;
            if (priceDetails.ScripCode == null)
            {
                isValid = false;
            }
            if (priceDetails.Exchange == null)
            {
                isValid = false;
            }
            return isValid;
        }

        /// <summary>
        /// Returns at most one entry per module key. The probe runs before the ContainsKey test, so
        /// every word is probed, with any side effects inside SUT, even after its module is filled.
        /// Only the first accepted word in list order is stored. Example: for words [A, B] both
        /// accepted by UpdateModule, A is stored and B is probed but dropped. The sender argument
        /// is not read.
        /// </summary>
        private Dictionary<SS_Modules, object> GetSearchModules(object sender, List<SearchWord> lstSearchWord, SS_Modules ModuleCaller)
        {
            Dictionary<SS_Modules, object> dicModules = new Dictionary<SS_Modules, object>();
            SearchWord searchWord = new SearchWord();
            switch (ModuleCaller)
            {
                // Three separate passes over the list, one per probe; the market watch entry is
                // stored under the MarketWatchAll key, because ModuleCaller is used as the key.
                case SS_Modules.MarketWatchAll:
                    for (int i = 0; i < lstSearchWord.Count; i++)
                    {
                        if (UpdateModule(lstSearchWord[i]) && !dicModules.ContainsKey(SS_Modules.MarketWatchAll))
                        {
                            dicModules.Add(ModuleCaller, lstSearchWord[i]);
                        }
                    }
                    for (int i = 0; i < lstSearchWord.Count; i++)
                    {
                        if (UpdateSearchScrip(lstSearchWord[i]) && !dicModules.ContainsKey(SS_Modules.SearchScrip))
                        {
                            dicModules.Add(SS_Modules.SearchScrip, lstSearchWord[i]);
                        }
                    }
                    for (int i = 0; i < lstSearchWord.Count; i++)
                    {
                        if (GetIndexDetails(lstSearchWord[i]).Item1 && !dicModules.ContainsKey(SS_Modules.Indices))
                        {
                            dicModules.Add(SS_Modules.Indices, lstSearchWord[i]);
                        }
                    }
                    break;
                // Only the scrip search probe runs, so the result holds at most the SearchScrip
                // key.
                case SS_Modules.SearchScrip:
                    for (int i = 0; i < lstSearchWord.Count; i++)
                    {
                        if (UpdateSearchScrip(lstSearchWord[i]) && !dicModules.ContainsKey(SS_Modules.SearchScrip))
                        {
                            dicModules.Add(SS_Modules.SearchScrip, lstSearchWord[i]);
                        }
                    }
                    break;
                // Stored under ModuleCaller, which equals MarketWatch in this case.
                case SS_Modules.MarketWatch:
                    for (int i = 0; i < lstSearchWord.Count; i++)
                    {
                        if (UpdateModule(lstSearchWord[i]) && !dicModules.ContainsKey(SS_Modules.MarketWatch))
                        {
                            dicModules.Add(ModuleCaller, lstSearchWord[i]);
                        }
                    }
                    break;
                // The stored word has its SearchScriptName replaced by the resolved index name
                // from Item3. SearchWord is a reference type, since its list elements are assigned
                // through the indexer, so this change also alters the caller's list element.
                case SS_Modules.Indices:
                    Tuple<bool, string, string> indexDetails;
                    for (int i = 0; i < lstSearchWord.Count; i++)
                    {
                        indexDetails = GetIndexDetails(lstSearchWord[i]);
                        if (indexDetails.Item1 && !dicModules.ContainsKey(SS_Modules.Indices))
                        {
                            searchWord = lstSearchWord[i];
                            searchWord.SearchScriptName = indexDetails.Item3;
                            dicModules.Add(ModuleCaller, searchWord);
                        }
                    }
                    break;
                // Only the research probe runs; an exception from it is not caught here and leaves
                // this method.
                case SS_Modules.Research:
                    for (int i = 0; i < lstSearchWord.Count; i++)
                    {
                        if (UpdateResearchScrip(lstSearchWord[i]) && !dicModules.ContainsKey(SS_Modules.Research))
                        {
                            dicModules.Add(SS_Modules.Research, lstSearchWord[i]);
                        }
                    }
                    break;
                // Uses the same index test as Indices, but stores the word without assigning Item3
                // back. GetIndexDetails itself may still have rewritten the name on its BSE or
                // fall-through path.
                case SS_Modules.IndexWatch:
                    for (int i = 0; i < lstSearchWord.Count; i++)
                    {
                        if (GetIndexDetails(lstSearchWord[i]).Item1 && !dicModules.ContainsKey(SS_Modules.IndexWatch))
                        {
                            dicModules.Add(SS_Modules.IndexWatch, lstSearchWord[i]);
                        }
                    }
                    break;
                case SS_Modules.OptionChain:
                    for (int i = 0; i < lstSearchWord.Count; i++)
                    {
                        if (SearchInOptionChain(lstSearchWord[i]) && !dicModules.ContainsKey(SS_Modules.OptionChain))
                        {
                            dicModules.Add(SS_Modules.OptionChain, lstSearchWord[i]);
                        }
                    }
                    break;
                case SS_Modules.StockBoard:
                    for (int i = 0; i < lstSearchWord.Count; i++)
                    {
                        if (SearchInStockBoard(lstSearchWord[i]) && !dicModules.ContainsKey(SS_Modules.StockBoard))
                        {
                            dicModules.Add(SS_Modules.StockBoard, lstSearchWord[i]);
                        }
                    }
                    break;
                // A single pass tries each word against every probe in a fixed order. Each
                // accepting probe overwrites SelectedBy, so a word ends with the tag of the last
                // probe that stored it. Example: a word accepted by the index and market watch
                // probes ends as MarketWatch. The scrip search probe also tags MarketWatch.
                case SS_Modules.All:
                case SS_Modules.Default:
                default:
                    for (int i = 0; i < lstSearchWord.Count; i++)
                    {
                        if (GetIndexDetails(lstSearchWord[i]).Item1 && !dicModules.ContainsKey(SS_Modules.Indices))
                        {
                            lstSearchWord[i].SelectedBy = ModuleSelectedBy.Index;
                            dicModules.Add(SS_Modules.Indices, lstSearchWord[i]);
                        }
                        if (UpdateModule(lstSearchWord[i]) && !dicModules.ContainsKey(SS_Modules.MarketWatch))
                        {
                            lstSearchWord[i].SelectedBy = ModuleSelectedBy.MarketWatch;
                            dicModules.Add(SS_Modules.MarketWatch, lstSearchWord[i]);
                        }
                        if (UpdateSearchScrip(lstSearchWord[i]) && !dicModules.ContainsKey(SS_Modules.SearchScrip))
                        {
                            lstSearchWord[i].SelectedBy = ModuleSelectedBy.MarketWatch;
                            dicModules.Add(SS_Modules.SearchScrip, lstSearchWord[i]);
                        }
                        if (UpdateResearchScrip(lstSearchWord[i]) && !dicModules.ContainsKey(SS_Modules.Research))
                        {
                            lstSearchWord[i].SelectedBy = ModuleSelectedBy.Research;
                            dicModules.Add(SS_Modules.Research, lstSearchWord[i]);
                        }
                        if (SearchInOptionChain(lstSearchWord[i]) && !dicModules.ContainsKey(SS_Modules.OptionChain))
                        {
                            lstSearchWord[i].SelectedBy = ModuleSelectedBy.OptionChain;
                            dicModules.Add(SS_Modules.OptionChain, lstSearchWord[i]);
                        }
                        if (SearchInStockBoard(lstSearchWord[i]) && !dicModules.ContainsKey(SS_Modules.StockBoard))
                        {
                            lstSearchWord[i].SelectedBy = ModuleSelectedBy.StockBoard;
                            dicModules.Add(SS_Modules.StockBoard, lstSearchWord[i]);
                        }
                        // A fresh ChartParamInfo is made for each word. The Chart entry stores
                        // this chart info, not the search word.
                        ChartParamInfo chartInfo = new ChartParamInfo();
                        if (SearchChart(lstSearchWord[i], ref chartInfo) && !dicModules.ContainsKey(SS_Modules.Chart))
                        {
                            dicModules.Add(SS_Modules.Chart, chartInfo);
                            // SelectedBy changes only for Daily, Intraday and IntradayTick; any
                            // other chart option leaves the earlier tag in place.
                            switch (chartInfo.ChartOption)
                            {
                                case SS_ChartOption.Daily:
                                    lstSearchWord[i].SelectedBy = ModuleSelectedBy.ChartDaily;
                                    break;
                                case SS_ChartOption.Intraday:
                                case SS_ChartOption.IntradayTick:
                                    lstSearchWord[i].SelectedBy = ModuleSelectedBy.ChartIntraday;
                                    break;
                            }
                        }
                    }
                    break;
            }
            return dicModules;
        }
        #endregion

        #region Opening_Search_Window
        /// <summary>
        /// Returns the globally recorded last focused tool window; sender is ignored.
        /// </summary>
        private string GetModuleUC(object sender) { return Constants.LastFocusedToolWindow; }

        private bool UpdateSearchScrip(SearchWord SearchWord)
        {
            try
            {
                object lstSearchRslt = null;
                // Invoke does not return until the lambda has run on the UI thread, so
                // lstSearchRslt is set before the null test. Any non-null result counts as a
                // match.
                Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() => lstSearchRslt = SUT.UpdateSearch(SearchWord)));
                return lstSearchRslt != null;
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.WriteLog(ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Unlike the other probes, there is no try/catch here, so an exception from
        /// SUT.UpdateResearch propagates to the caller.
        /// </summary>
        private bool UpdateResearchScrip(SearchWord SearchWord)
        {
            object lstResearchRslt = null;
            Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() => lstResearchRslt = SUT.UpdateResearch(SearchWord)));
            return lstResearchRslt != null;
        }

        private bool UpdateModule(SearchWord SearchWord)
        {
            try
            {
                object aSearchRslt = null;
                // When the local main menu item is null, no search runs and the method returns
                // false.
                if (MainWindow.GetInstance().RbnmnuitmMainLocal != null)
                {
                    Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() => aSearchRslt = SUT.UpdateModule(SearchWord)));
                }
                return aSearchRslt != null;
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.WriteLog(ex.Message);
            }
            return false;
        }

        private bool SearchInOptionChain(SearchWord SearchWord)
        {
            bool IsExists = false;
            // A null SearchScriptName throws here, before any dispatch. The trimmed name is what
            // every later SUT call receives.
            string scripName = SearchWord.SearchScriptName.Trim();
            // Users who hold the AdvanceOptionChain access module get the advanced lookup; its
            // result alone decides the return value.
            if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.AdvanceOptionChain))
            {
                Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() => IsExists = SUT.UpdateAdvanceOptionChain(scripName)));
            }
            else
            {
                Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() => IsExists = SUT.UpdateOptionChain(scripName)));
            }
            // The option chain tab is refreshed whenever it is visible, whether or not the scrip
            // was found, and that call's result is ignored.
            if (RbntabOptionChain.Visibility == Visibility.Visible)
            {
                Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() => SUT.UpdateOptionChainTab(scripName)));
            }
            return IsExists;
        }

        private bool SearchInStockBoard(SearchWord SearchWord)
        {
            bool IsExists = false;
            string scripName = SearchWord.SearchScriptName.Trim();
            // True only when SUT reports that the trimmed scrip name updated the stock board.
            Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() => IsExists = SUT.UpdateStockBoard(scripName)));
            return IsExists;
        }

        private Tuple<string, string> GetScripDetails(string ScripName)
        {
            Tuple<string, string> scripDetails = null;
            string scripName = ScripName.Trim();
            // Returns whatever SUT gives back, null included, so callers must check for null
            // before reading the tuple.
            Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() => scripDetails = SUT.GetScripDetails(scripName)));
            return scripDetails;
        }

        /// <summary>
        /// Looks for the name in the NSE cash index master first, then the BSE master, then among
        /// three F&amp;O index names. Item2 is "NC", "BC", "FO" or empty, and Item3 is the resolved
        /// name. The index masters are read on the calling thread without the dispatcher.
        /// </summary>
        private Tuple<bool, string, string> GetIndexDetails(SearchWord SearchWord)
        {
            string indexName = string.Empty;
            // The exact match uses the untrimmed name, while the fallback below passes a trimmed
            // name to SUT.GetIndexName.
            CashIndexMaster nseIndex = MarketData.NCIndexMaster.Values.FirstOrDefault(x => x.IndexName == SearchWord.SearchScriptName);
            if (nseIndex == null)
            {
                indexName = SUT.GetIndexName(SearchWord.SearchScriptName.Trim());
                if (!string.IsNullOrEmpty(indexName))
                {
                    nseIndex = MarketData.NCIndexMaster.Values.FirstOrDefault(x => x.IndexName == indexName);
                }
            }
            // With no resolved name, the raw search name is returned as Item3.
            indexName = string.IsNullOrEmpty(indexName) ? SearchWord.SearchScriptName : indexName;
            if (nseIndex != null)
            {
                return Tuple.Create(true, "NC", indexName);
            }

            // The BSE lookup starts again from the raw search name, not from any name resolved
            // above.
            CashIndexMaster bseIndex = MarketData.BCIndexMaster.Values.FirstOrDefault(x => x.IndexName == SearchWord.SearchScriptName);
            if (bseIndex == null)
            {
                // GetIndexName is called a second time with the same input. Example: if the name
                // is absent from both masters but resolves to X, and X is in the BSE master, X is
                // found here and returned with "BC".
                indexName = SUT.GetIndexName(SearchWord.SearchScriptName.Trim());
                if (!string.IsNullOrEmpty(indexName))
                {
                    bseIndex = MarketData.BCIndexMaster.Values.FirstOrDefault(x => x.IndexName == indexName);
                }
            }
            indexName = string.IsNullOrEmpty(indexName) ? SearchWord.SearchScriptName : indexName;
            // From this point the search word itself is mutated, so callers see the resolved name
            // even when the final result is false.
            SearchWord.SearchScriptName = indexName;
            if (bseIndex != null)
            {
                return Tuple.Create(true, "BC", indexName);
            }

            // An exact, case-sensitive match on the trimmed name against the enum names NIFTY,
            // BANKNIFTY and FINNIFTY.
            if (SearchWord.SearchScriptName.Trim().Equals(FOPredefineMktWatch.NIFTY.ToString()) ||
                SearchWord.SearchScriptName.Trim().Equals(FOPredefineMktWatch.BANKNIFTY.ToString()) ||
                SearchWord.SearchScriptName.Trim().Equals(FOPredefineMktWatch.FINNIFTY.ToString()))
            {
                return Tuple.Create(true, "FO", SearchWord.SearchScriptName);
            }
            return Tuple.Create(false, string.Empty, SearchWord.SearchScriptName);
        }

        /// <summary>
        /// ChartInfo is overwritten whenever the dispatch succeeds, even if IsChart is false. On an
        /// exception it keeps the value the caller passed in, and false is returned.
        /// </summary>
        private bool SearchChart(SearchWord SearchWord, ref ChartParamInfo ChartInfo)
        {
            bool IsChart = false;
            ChartParamInfo chartParamInfo = new ChartParamInfo();
            try
            {
                Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() => IsChart = SUT.GetChartParams(SearchWord, ref chartParamInfo)));
                ChartInfo = chartParamInfo;
            }
            catch (Exception ex)
            {
                IsChart = false;
                Logger.Logger.Instance.WriteLog("Error while searching chart: " + ex.Message);
            }
            return IsChart;
        }
        #endregion

        #region Main Function - To Parse search Result
        /// <summary>
        /// The net rule is that true is returned only when ModuleInformation, LatestSearchWord and
        /// DefaultChartON are all present and DefaultChartON is True or False. Example:
        /// ModuleInformation with DefaultChartON = True but no LatestSearchWord returns false.
        /// Without ModuleInformation the result is always false.
        /// </summary>
        private bool ValidateSearch(Dictionary<SS_Params, object> SearchResult)
        {
            if (SearchResult.ContainsKey(SS_Params.ModuleInformation))
            {
                if (SearchResult.ContainsKey(SS_Params.DefaultChartON))
                {
                    if ((SS_ChartLoadOptionByName)SearchResult[SS_Params.DefaultChartON] == SS_ChartLoadOptionByName.False)
                    {
                        if (SearchResult.ContainsKey(SS_Params.ModuleInformation))
                        {
                            if (SearchResult.ContainsKey(SS_Params.LatestSearchWord))
                            {
                                if (SearchResult.ContainsKey(SS_Params.DefaultChartON))
                                {
                                    return true;
                                }
                            }
                        }

                        return false;
                    }
                    else if ((SS_ChartLoadOptionByName)SearchResult[SS_Params.DefaultChartON] == SS_ChartLoadOptionByName.True)
                    {
                        if (SearchResult.ContainsKey(SS_Params.ModuleInformation))
                        {
                            if (SearchResult.ContainsKey(SS_Params.LatestSearchWord))
                            {
                                if (SearchResult.ContainsKey(SS_Params.DefaultChartON))
                                {
                                    return true;
                                }
                            }
                        }

                        if (SearchResult.Keys.Where(s =>
                         s == SS_Params.ModuleInformation ||
                         s == SS_Params.LatestSearchWord ||
                         s == SS_Params.DefaultChartON
                         ).ToList().Count() == 0)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        // A DefaultChartON value other than True or False rejects the search.
                        return false;
                    }
                }
            }

            return false;
        }
        #endregion
    }
}
