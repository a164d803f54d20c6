/*
 * Turns the words of a smart-search query into the modules and commands held by a
 * SmartSearchInput. ProcessWithoutModuleWords drives the work. It resolves module names through
 * ProcessModuleNames and GetCommandNameFromText. It asks the SSUtility.GetModule delegate for a
 * dictionary of matched modules and copies each recognised one into ssi.Modules. It then falls
 * back to the focused module, and to market depth when scrips are present but no module was found.
 * ProcessWithModuleWords matches words against command words, and SearchFilling turns each
 * resulting SearchSplit into a module or command entry. SetProcessedtoChild flags child words in
 * the lstSearchWords field so later passes treat them as handled, and each method logs its
 * exceptions through SSUtility.Log instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.SmartSearch
{
    public partial class SmartSearchViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// searching for modules
        /// </summary>
        /// <param name="searchstring"></param>
        /// <returns></returns>
        private List<SearchSplit> GetModuleNameFromText(string searchstring)
        {
            // The list is created before the try block so the catch can return whatever was
            // collected before an exception was thrown.
            List<SearchSplit> lstSpliter = new List<SearchSplit>();
            try
            {
                // A null input returns null rather than an empty list, so callers that iterate the
                // result must be ready for both.
                if (searchstring == null)
                    return null;

                searchstring = searchstring.Trim();
                // Each keyword carries a ModuleName. A keyword whose ModuleName is NONE produces
                // no entry in the result, so the list holds only recognised modules.
                List<SearchKeyWord> lstKeyWords = SSUtility.KeyWords(searchstring);

                if (lstKeyWords != null)
                {
                    if (lstKeyWords.Count > 0)
                    {
                        for (var j = 0; j < lstKeyWords.Count; j++)
                        {
                            SearchSplit spl = new SearchSplit();
                            // Only keywords tied to a real module reach the list, all marked
                            // MODULENAME and processed. For example, three keywords with modules
                            // CHART, NONE and SCANNER give a two-element list.
                            if (lstKeyWords[j].ModuleName != Pelralix.TradeTiger.Global.SS_Modules.NONE)
                            {
                                // The module is stored by its enum name so SearchFilling can turn
                                // it back into an SS_Modules value with Enum.Parse.
                                spl.Module = lstKeyWords[j].ModuleName.ToString();
                                spl.KeyWordType = KeyWordType.MODULENAME;
                                spl.IsProcessed = true;
                                lstSpliter.Add(spl);
                            }
                            else
                            {
                                // This split is filled in but never added to lstSpliter, so
                                // unmatched keywords leave no trace in the result.
                                spl.KeyWordType = KeyWordType.NONE;
                                spl.IsProcessed = false;
                            }
                        }
                    }
                }
                return lstSpliter;
            }
            catch (Exception ec)
            {
                // The error is logged and the partial list is returned, so a failing keyword
                // lookup looks to the caller like fewer matches.
                SSUtility.Log(ec.Message + "::" + ec.StackTrace, LogType.Exception);
                return lstSpliter;
            }
        }

        /// <summary>
        /// split search string based on modules & actions
        /// </summary>
        /// <param name="ssi"></param>
        /// <param name="spl"></param>
        /// <param name="isInsert"></param>
        public void SearchFilling(SmartSearchInput ssi, SearchSplit spl, bool isInsert = false)
        {
            try
            {
                // Only MODULENAME and ACTION splits change ssi. Any other KeyWordType, including
                // NONE, falls through the switch and leaves the input untouched.
                switch (spl.KeyWordType)
                {
                    case KeyWordType.MODULENAME:
                        // spl.Module must be the name of an SS_Modules member, as
                        // GetModuleNameFromText and GetCommandNameFromText produce. A name that
                        // does not parse throws, and the catch below logs it without adding
                        // anything.
                        SS_Modules moduleid = (SS_Modules)Enum.Parse(typeof(SS_Modules), spl.Module);
                        SearchKeyWord sskw = SmartSearchManager.GetKeyWordbyModuleID(moduleid);
                        // Without a registered keyword for the module there is no region or search
                        // string to copy, so nothing is added.
                        if (sskw == null)
                            return;

                        // Appending keeps modules in discovery order. Inserting at index 0 makes
                        // this module the first one, and ProcessWithoutModuleWords reads
                        // Modules.First() for its main lookup.
                        if (!isInsert)
                        {
                            ssi.Modules.Add(new SearchModule()
                            {
                                ModuleName = moduleid,
                                RegionType = sskw.RegionName,
                                SearchString = sskw.SearchString,
                                uniqueKey = sskw.uniqueKey,
                                Version = sskw.Version,
                            });

                        }
                        else
                        {
                            // Same fields as the append branch; only the position differs, so a
                            // module found by ProcessWithModuleWords takes priority over any
                            // already present.
                            ssi.Modules.Insert(0, new SearchModule()
                            {
                                ModuleName = moduleid,
                                RegionType = sskw.RegionName,
                                SearchString = sskw.SearchString,
                                uniqueKey = sskw.uniqueKey,
                                Version = sskw.Version,
                            });
                        }
                        break;

                    // For actions, spl.Module holds a command name that GetActionName took from
                    // CommandModule.ToString(), so that value must match an SS_Command member
                    // name. The isInsert flag has no effect here, because commands are always
                    // appended.
                    case KeyWordType.ACTION:
                        ssi.Command.Add((SS_Command)Enum.Parse(typeof(SS_Command), spl.Module.Trim()));
                        break;
                }
            }
            catch (Exception ec)
            {
                SSUtility.Log(ec.Message + "::" + ec.StackTrace, LogType.Exception);
            }
        }

        /// <summary>
        /// Each int in list is compared with the Module value of the SearchWord entries in the
        /// lstSearchWords field, and the first match is flagged as processed. This keeps child
        /// words from being treated as separate search terms.
        /// </summary>
        public void SetProcessedtoChild(List<int> list)
        {
            try
            {
                // The first exception stops the loop, so ids after it are not flagged; the
                // exception is logged below.
                for (int i = 0; i < list.Count; i++)
                {
                    SearchWord s = lstSearchWords.Where(x => x.Module == list[i]).FirstOrDefault();
                    s.IsProcessed = true;
                }
            }
            catch (Exception ec)
            {
                SSUtility.Log(ec.Message + "::" + ec.StackTrace, LogType.Exception);
            }
        }

        private void ProcessWithModuleWords(List<SearchWord> lstsearch, ref SmartSearchInput ssi)
        {
            try
            {
                // Work continues only when the input already has a focused module, has no modules
                // yet, or starts with CHART. In every other case the method returns at once, so
                // command words are not applied on top of an explicit non-chart module.
                if (ssi.IsFocusedModule == true || ssi.Modules.Count == 0 || (ssi.Modules.Count > 0 && ssi.Modules[0].ModuleName == SS_Modules.CHART))
                {
                }
                else
                {
                    return;
                }

                // For each word, the matching entry in the lstSearchWords field is looked up by
                // Module so its state can be updated once the word resolves to a command.
                for (int j = 0; j < lstsearch.Count; j++)
                {
                    SearchWord module = lstSearchWords.Where(x => x.Module == lstsearch[j].Module).FirstOrDefault();
                    // The trimmed word is matched against the command list. The ssi argument is
                    // passed by reference, but GetActionName does not change it.
                    SearchSplit spl = GetActionName(lstsearch[j].Word.Trim(), ref ssi);
                    if (spl.IsProcessed)
                    {
                        // Passing true inserts a resolved module at the front. For an ACTION split
                        // the command is simply appended to ssi.Command.
                        SearchFilling(ssi, spl, true);
                        module.IsProcessed = true;
                        // The field entry records the word's resolved type, and its child modules
                        // are flagged so they are not processed again as separate words.
                        module.KeyWordType = spl.KeyWordType;

                        if (module.ChildModules.Count > 0)
                            SetProcessedtoChild(module.ChildModules);
                    }

                }
            }
            catch (Exception ec)
            {
                SSUtility.Log(ec.Message + "::" + ec.StackTrace, LogType.Exception);
            }
        }

        private SearchSplit GetActionName(string searchstring, ref SmartSearchInput ssi)
        {
            SearchSplit spl = new SearchSplit();
            try
            {
                if (searchstring == null)
                    return null;
                // The comparison trims and upper-cases both sides, so case and surrounding spaces
                // do not matter. For example, " Buy " matches a command word "BUY". The first
                // matching command wins.
                SearchCommandWord s = LstCommands.FirstOrDefault(x => x.CommandWord.Trim().ToUpper() == searchstring.Trim().ToUpper());
                if (s != null)
                {
                    // The command's module name is stored in Module, where SearchFilling later
                    // parses it as an SS_Command.
                    spl.Module = s.CommandModule.ToString();

                    spl.KeyWordType = KeyWordType.ACTION;
                    spl.IsProcessed = true;
                    return spl;
                }
                else
                {
                    // No command matched. The caller tests IsProcessed, so a NONE split with
                    // IsProcessed false means the word is ignored.
                    spl.KeyWordType = KeyWordType.NONE;
                    spl.IsProcessed = false;
                }
            }
            catch (Exception ec)
            {
                SSUtility.Log(ec.Message + "::" + ec.StackTrace, LogType.Exception);
            }
            // The split is returned even after an exception, in whatever state it reached, which
            // is unprocessed unless the match had already completed.
            return spl;
        }

        /// <summary>
        /// The lstSearchWords parameter hides the field of the same name, so every use of
        /// lstSearchWords in this method refers to the list passed in.
        /// </summary>
        private void ProcessWithoutModuleWords(SmartSearchInput ssi, List<SearchWord> lstSearchWords, SearchSplit splitter)
        {
            try
            {
                // The focused-module flag is reset first. Only the focus fallback and the
                // market-depth default below set it back to true.
                ssi.IsFocusedModule = false;
                // Module names inside the words are resolved only when no module has been chosen
                // yet, so an earlier explicit module is not joined by guessed ones.
                if (ssi.Modules.Count == 0)
                {
                    ProcessModuleNames(ssi, lstSearchWords);
                }
                string stringname = string.Empty;
                SearchWord sw = null;
                // GetModule is a delegate that may be unassigned. When it is null,
                // SearchModuleList keeps whatever it already held.
                if (SSUtility.GetModule != null)
                {
                    if (ssi.Modules.Count == 0)
                    {
                        // With no module known, the delegate is asked with NONE, so it searches
                        // the words across all modules.
                        SearchModuleList = SSUtility.GetModule(this, lstSearchWords, SS_Modules.NONE);
                    }
                    else if (ISModuleRequired(ssi.Modules.First().ModuleName))
                    {
                        // With a first module that ISModuleRequired accepts, the lookup is
                        // narrowed to that module. The child words of every SearchWord it returns
                        // are then flagged as processed.
                        SearchModuleList = SSUtility.GetModule(this, lstSearchWords, ssi.Modules.First().ModuleName);
                        if (SearchModuleList.Count > 0)
                        {
                            foreach (object objCourse in SearchModuleList.Values)
                            {
                                SearchWord modules = objCourse as SearchWord;
                                if (modules != null)
                                {
                                    SetProcessedtoChild(modules.ChildModules);
                                }
                            }
                        }
                    }
                }

                // SearchModuleList is keyed by SS_Modules. Each block below handles one key, and
                // the blocks run in a fixed order, so several modules can be added from a single
                // query.
                if (SearchModuleList.Count > 0)
                {
                    /*LocalMarketWatch*/
                    if (SearchModuleList.ContainsKey(SS_Modules.LOCALMARKETWATCH))
                    {
                        sw = SearchModuleList[SS_Modules.LOCALMARKETWATCH] as SearchWord;
                        if (sw != null)
                        {
                            // When the matched word is itself a keyword that the splitter marks as
                            // processed, the ProcessWithoutoutModules overload taking a module id
                            // runs first for this module.
                            if (sw.KeyWordType != KeyWordType.NONE && splitter.GetModuleSplit(sw.Word).IsProcessed)  /*search string entered as marketwatch all*/
                            {
                                ProcessWithoutoutModules(ssi, SS_Modules.LOCALMARKETWATCH);
                            }
                            stringname = sw.Word;
                            // A module already in ssi only gets its search string replaced, so
                            // each module appears at most once from these blocks.
                            if (ssi.Modules.Count(q => q.ModuleName == SS_Modules.LOCALMARKETWATCH) == 0)
                            {
                                ssi.Modules.Add(new SearchModule()
                                {
                                    ModuleName = SS_Modules.LOCALMARKETWATCH,
                                    RegionType = SS_RegionType.MARKETWATCH,
                                    SearchString = stringname,
                                });
                            }
                            else
                            {
                                ssi.Modules.FirstOrDefault(q => q.ModuleName == SS_Modules.LOCALMARKETWATCH).SearchString = stringname;
                            }
                        }
                    }

                    /*GlobalMarketWatch*/
                    if (SearchModuleList.ContainsKey(SS_Modules.GLOBALMARKETWATCH))
                    {
                        sw = SearchModuleList[SS_Modules.GLOBALMARKETWATCH] as SearchWord;
                        if (sw != null)
                        {
                            if (sw.KeyWordType != KeyWordType.NONE && splitter.GetModuleSplit(sw.Word).IsProcessed) /*search string entered as marketwatch all*/
                            {
                                ProcessWithoutoutModules(ssi, SS_Modules.GLOBALMARKETWATCH);
                            }
                            stringname = sw.Word;
                            if (ssi.Modules.Count(q => q.ModuleName == SS_Modules.GLOBALMARKETWATCH) == 0)
                            {
                                ssi.Modules.Add(new SearchModule()
                                {
                                    ModuleName = SS_Modules.GLOBALMARKETWATCH,
                                    RegionType = SS_RegionType.MARKETWATCH,
                                    SearchString = stringname,
                                });
                            }
                            else
                            {
                                ssi.Modules.FirstOrDefault(q => q.ModuleName == SS_Modules.GLOBALMARKETWATCH).SearchString = stringname;
                            }
                        }
                    }

                    /*PredefinedMarketwatch*/
                    if (SearchModuleList.ContainsKey(SS_Modules.PREDEFINEDMARKETWATCH))
                    {
                        sw = SearchModuleList[SS_Modules.PREDEFINEDMARKETWATCH] as SearchWord;
                        if (sw != null)
                        {
                            if (sw.KeyWordType != KeyWordType.NONE && splitter.GetModuleSplit(sw.Word).IsProcessed)  /*search string entered as marketwatch all*/
                            {
                                ProcessWithoutoutModules(ssi, SS_Modules.PREDEFINEDMARKETWATCH);
                            }
                            stringname = sw.Word;
                            if (ssi.Modules.Count(q => q.ModuleName == SS_Modules.PREDEFINEDMARKETWATCH) == 0)
                            {
                                ssi.Modules.Add(new SearchModule()
                                {
                                    ModuleName = SS_Modules.PREDEFINEDMARKETWATCH,
                                    RegionType = SS_RegionType.MARKETWATCH,
                                    SearchString = stringname,
                                });
                            }
                            else
                            {
                                ssi.Modules.FirstOrDefault(q => q.ModuleName == SS_Modules.PREDEFINEDMARKETWATCH).SearchString = stringname;
                            }
                        }
                    }

                    /*LayoutManager*/
                    if (SearchModuleList.ContainsKey(SS_Modules.LAYOUT))
                    {
                        sw = SearchModuleList[SS_Modules.LAYOUT] as SearchWord;
                        if (sw != null)
                        {
                            if (sw.KeyWordType != KeyWordType.NONE && splitter.GetModuleSplit(sw.Word).IsProcessed)  /*search string entered as marketwatch all*/
                            {
                                ProcessWithoutoutModules(ssi, SS_Modules.LAYOUT);
                            }
                            // Layout, dynamic filter, scanner and Excel entries build their search
                            // string from a help constant followed by the word, and use the TOOLS
                            // region instead of MARKETWATCH.
                            stringname = Global.BOConstants.LAYOUTHELP + sw.Word;
                            if (ssi.Modules.Count(q => q.ModuleName == SS_Modules.LAYOUT) == 0)
                            {
                                ssi.Modules.Add(new SearchModule()
                                {
                                    ModuleName = SS_Modules.LAYOUT,
                                    RegionType = SS_RegionType.TOOLS,
                                    SearchString = stringname,
                                });
                            }
                            else
                            {
                                ssi.Modules.FirstOrDefault(q => q.ModuleName == SS_Modules.LAYOUT).SearchString = stringname;
                            }
                        }
                    }

                    /*Dynamic onclick filter*/
                    if (SearchModuleList.ContainsKey(SS_Modules.DYNAMICONECLICKFILTER))
                    {
                        sw = SearchModuleList[SS_Modules.DYNAMICONECLICKFILTER] as SearchWord;
                        if (sw != null)
                        {
                            if (sw.KeyWordType != KeyWordType.NONE && splitter.GetModuleSplit(sw.Word).IsProcessed)  /*search string entered as marketwatch all*/
                            {
                                ProcessWithoutoutModules(ssi, SS_Modules.DYNAMICONECLICKFILTER);
                            }
                            // Same pattern as the layout block, with the dynamic filters help
                            // constant as the prefix.
                            stringname = Global.BOConstants.DYNAMICFILTERSHELP + sw.Word;
                            if (ssi.Modules.Count(q => q.ModuleName == SS_Modules.DYNAMICONECLICKFILTER) == 0)
                            {
                                ssi.Modules.Add(new SearchModule()
                                {
                                    ModuleName = SS_Modules.DYNAMICONECLICKFILTER,
                                    RegionType = SS_RegionType.TOOLS,
                                    SearchString = stringname,
                                });
                            }
                            else
                            {
                                ssi.Modules.FirstOrDefault(q => q.ModuleName == SS_Modules.DYNAMICONECLICKFILTER).SearchString = stringname;
                            }
                        }
                    }

                    /*Scanner*/
                    if (SearchModuleList.ContainsKey(SS_Modules.SCANNER))
                    {
                        sw = SearchModuleList[SS_Modules.SCANNER] as SearchWord;
                        if (sw != null)
                        {
                            if (sw.KeyWordType != KeyWordType.NONE && splitter.GetModuleSplit(sw.Word).IsProcessed) /*search string entered as marketwatch all*/
                            {
                                ProcessWithoutoutModules(ssi, SS_Modules.SCANNER);
                            }
                            // Same pattern, with the scanner chart area help page constant as the
                            // prefix.
                            stringname = Global.BOConstants.SCANNERCHARTAREAHELPPAGE + sw.Word;
                            if (ssi.Modules.Count(q => q.ModuleName == SS_Modules.SCANNER) == 0)
                            {
                                ssi.Modules.Add(new SearchModule()
                                {
                                    ModuleName = SS_Modules.SCANNER,
                                    RegionType = SS_RegionType.TOOLS,
                                    SearchString = stringname,
                                });
                            }
                            else
                            {
                                ssi.Modules.FirstOrDefault(q => q.ModuleName == SS_Modules.SCANNER).SearchString = stringname;
                            }
                        }
                    }

                    /*SnapToExcel*/
                    if (SearchModuleList.ContainsKey(SS_Modules.SNAPTOEXCEL))
                    {
                        sw = SearchModuleList[SS_Modules.SNAPTOEXCEL] as SearchWord;
                        if (sw != null)
                        {
                            if (sw.KeyWordType != KeyWordType.NONE && splitter.GetModuleSplit(sw.Word).IsProcessed) /*search string entered as marketwatch all*/
                            {
                                ProcessWithoutoutModules(ssi, SS_Modules.SNAPTOEXCEL);
                            }
                            // Same pattern, with the Excel help page constant as the prefix.
                            stringname = Global.BOConstants.EXCECLHELPPAGE + sw.Word;
                            if (ssi.Modules.Count(q => q.ModuleName == SS_Modules.SNAPTOEXCEL) == 0)
                            {
                                ssi.Modules.Add(new SearchModule()
                                {
                                    ModuleName = SS_Modules.SNAPTOEXCEL,
                                    RegionType = SS_RegionType.TOOLS,
                                    SearchString = stringname,
                                });
                            }
                            else
                            {
                                ssi.Modules.FirstOrDefault(q => q.ModuleName == SS_Modules.SNAPTOEXCEL).SearchString = stringname;
                            }
                        }
                    }

                    /*Chart*/
                    if (SearchModuleList.ContainsKey(SS_Modules.CHART))
                    {
                        // The chart entry is a ChartParamInfo rather than a SearchWord, and its
                        // search string is built from the chart parameters.
                        ChartParamInfo cpi = SearchModuleList[SS_Modules.CHART] as ChartParamInfo;
                        if (cpi != null)
                        {
                            // If the value is not a ChartParamInfo, stringname keeps the value set
                            // by the last block above that ran, or the empty string if none ran.
                            stringname = cpi.GetChartParamString();
                        }
                        // Unlike the other blocks, the chart module is added without checking
                        // whether one is already present.
                        ssi.Modules.Add(new SearchModule()
                        {
                            ModuleName = SS_Modules.CHART,
                            RegionType = SS_RegionType.CHART,
                            SearchString = stringname,
                        });
                    }
                }
                // This fallback runs only when no module was found, a focus delegate is assigned,
                // and no focus was already applied. It uses the module the user currently has
                // focused.
                if (ssi.Modules.Count == 0 && SSUtility.GetFocusedModule != null && ssi.IsFocusedModule == false)
                {
                    string focusstring = SSUtility.GetFocusedModule(this);
                    if (focusstring.Length > 0)
                    {
                        List<SearchSplit> lstSpliter = GetModuleNameFromText(focusstring);
                        // Each processed split clears the modules before it is filled in, so only
                        // the last recognised module in the focus string remains. For example, a
                        // focus string naming CHART then SCANNER leaves just SCANNER.
                        for (int j = 0; j < lstSpliter.Count; j++)
                        {
                            if (lstSpliter[j].IsProcessed)
                            {
                                ssi.Modules.Clear();
                                SearchFilling(ssi, lstSpliter[j]);
                                ssi.IsFocusedModule = true;
                            }
                        }
                    }
                }

                // Market depth is the default module when scrips were recognised but still no
                // module was chosen. It counts as a focused choice so later steps treat it as
                // deliberate.
                if (ssi.Scrips.Count > 0)
                {
                    SearchKeyWord skw;
                    skw = SmartSearchManager.GetKeyWordbyModuleID(SS_Modules.MARKETDEPTH);
                    if (skw != null)
                    {
                        if (ssi.Modules.Count == 0)
                        {
                            ssi.Modules.Add(new SearchModule()
                            {
                                ModuleName = skw.ModuleName,
                                RegionType = skw.RegionName,
                                SearchString = skw.SearchString,
                            });
                            ssi.IsFocusedModule = true;
                        }
                    }
                }
            }
            catch (Exception ec)
            {
                // Any failure in this chain is logged with the full exception text, and ssi keeps
                // whatever modules were added before the failure.
                SSUtility.Log("  ::Trouble in Processwithotmodule" + "::" + ec.ToString(), LogType.Exception);
            }
        }

        /*searchstring does not contain any module*/
        private void ProcessWithoutoutModules(SmartSearchInput ssi, List<SearchWord> lstsearch)
        {
            try
            {
                #region FAQ
                // Each word is checked on its own against the FAQ search, so one query can add
                // several FAQ modules, one per matching word.
                FAQ f = null;
                for (int j = 0; j < lstsearch.Count; j++)
                {
                    // Words that contain the FAQ keyword constant are skipped, so the keyword
                    // itself is never searched as a question.
                    if (lstsearch[j].Word.Trim().Contains(Global.BOConstants.KEYWORD_FAQ))
                        continue;
                    f = SearchManager.getSuggestedSearchFAQ(lstsearch[j].Word.Trim());
                    if (f != null)
                    {
                        // The word is recorded under the FAQ key in SearchModuleList before the
                        // FAQ module is added. The module's search string comes from the FAQ
                        // found, not from the word.
                        HelperMethods.UpdateSkippedResult(SearchModuleList, SS_Modules.FAQ, lstsearch[j]);
                        ssi.Modules.Add(new SearchModule()
                        {
                            ModuleName = SS_Modules.FAQ,
                            RegionType = SS_RegionType.FAQ,
                            SearchString = f.FAQSearchString,
                            ModuleSelectedType = ModuleSelectedBy.FAQ
                        });

                    }
                }
                #endregion
            }
            catch (Exception ec)
            {
                SSUtility.Log("  ::Trouble in Processwithoutmodules" + "::" + ec.ToString(), LogType.Exception);
            }
        }

        private void ProcessModuleNames(SmartSearchInput ssi, List<SearchWord> lstsearch)
        {
            try
            {
                // The words are walked with the list's own enumerator, so lstsearch must not
                // change while ProcessModuleNames runs.
                List<SearchWord>.Enumerator enumerator = lstsearch.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    SearchWord lstws = enumerator.Current;

                    // Here lstSearchWords is the field. The entry is found by exact Word text, so
                    // the first entry with the same text is the one updated.
                    SearchWord module = lstSearchWords.Where(x => x.Word == lstws.Word).FirstOrDefault();

                    // Each trimmed word is checked against the set-command keywords, which yields
                    // at most one module split.
                    List<SearchSplit> lstSpliter = GetCommandNameFromText(lstws.Word.Trim());

                    for (int j = 0; j < lstSpliter.Count; j++)
                    {
                        if (lstSpliter[j].IsProcessed)
                        {
                            // A recognised module name is appended to ssi.Modules, and the
                            // matching field entry is marked processed as a module name.
                            SearchFilling(ssi, lstSpliter[j]);
                            module.IsProcessed = true;
                            module.KeyWordType = KeyWordType.MODULENAME;
                        }
                    }

                    if (lstSpliter.Any(x => x.IsProcessed == true))
                    {
                        // Children are flagged only when the word has more than one child module.
                        // In ProcessWithModuleWords a single child is already enough.
                        if (module.ChildModules.Count > 1)
                        {
                            SetProcessedtoChild(module.ChildModules);
                        }
                    }
                }

            }
            catch (Exception ec)
            {
                SSUtility.Log("  ::Trouble in Processwithotmodule" + "::" + ec.ToString(), LogType.Exception);
            }
        }

        /// <summary>
        /// Resolves one word to at most one module by matching the set-command keywords. A null
        /// input returns null, and any other input returns a list with zero or one split.
        /// </summary>
        private List<SearchSplit> GetCommandNameFromText(string searchstring)
        {
            List<SearchSplit> lstSpliter = new List<SearchSplit>();
            try
            {
                if (searchstring == null)
                    return null;

                // The text is lower-cased before both lookups, so matching ignores case.
                searchstring = searchstring.Trim().ToLower();
                SearchParamWord keyword = SSUtility.KeyWordsSetCommand(searchstring);
                if (keyword == null)
                {
                    // The exact-length lookup is tried only when the first lookup finds nothing,
                    // so the first lookup takes priority.
                    keyword = SSUtility.KeyWordsSetCommandExactLength(searchstring);
                }

                if (keyword != null)
                {
                    SearchSplit spl = new SearchSplit();
                    // A keyword with no module yields an empty list, the same as no keyword at
                    // all.
                    if (keyword.ParamModule != Pelralix.TradeTiger.Global.SS_Modules.NONE)
                    {
                        spl.Module = keyword.ParamModule.ToString();
                        spl.KeyWordType = KeyWordType.MODULENAME;
                        spl.IsProcessed = true;
                        lstSpliter.Add(spl);
                    }
                    else
                    {
                        spl.KeyWordType = KeyWordType.NONE;
                        spl.IsProcessed = false;
                    }
                }
                return lstSpliter;
            }
            catch (Exception ec)
            {
                // An exception is logged and the list is returned in whatever state it reached.
                SSUtility.Log(ec.Message + "::" + ec.StackTrace, LogType.Exception);
                return lstSpliter;
            }
        }
    }
}
