/*
 * Parses chart intervals out of a search token and decides which module a smart-search input
 * should target. GetParamName_ChartInterval matches the token against the DAYS and MINUTES keyword
 * aliases and returns each number it finds together with its unit. FillModule and
 * FillKeyWordAndItsValues both work on a SmartSearchInput's Modules list and its IsFocusedModule
 * flag. FillModule falls back to the focused window's module and then to market depth when no
 * module was named, while FillKeyWordAndItsValues inserts, appends or replaces a module based on
 * the first command. GetMarketItemsForAction gathers the selected rows of the active market watch
 * tab, and every method here logs exceptions through SSUtility.Log instead of letting them escape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
namespace Pelralix.TradeTiger.SmartSearch
{
    public partial class SmartSearchViewModel: INotifyPropertyChanged
    {
        /// <summary>
        /// Returns one ChartIntervalInfo per number found next to an alias, with Id set to the
        /// absolute value as a string and Alias set to the group's unit. For example, with a DAYS
        /// alias "D", the token "15D" gives Id "15", and "-15D" also gives "15" because the prefix
        /// "-15" parses and Math.Abs is applied. A token with no match gives an empty list. The
        /// list may hold the same interval more than once, because every alias of every group is
        /// tried. A negative textIndex trims dash pieces before parsing and switches off the search
        /// inside undashed text.
        /// </summary>
        public List<ChartIntervalInfo> GetParamName_ChartInterval(string text, int textIndex = 0)
        {
            // Serves as the out target of every TryParse. Each match then parses the same
            // substring again with int.Parse, so only the absolute value is stored.
            int interval;
            // Filled across all groups and aliases and returned as it stands, also from the catch,
            // so a failure partway through still returns the matches found up to that point.
            List<ChartIntervalInfo> lstChartIntervalInfo = new List<ChartIntervalInfo>();
           
            try
            {
                // The DAYS and MINUTES keyword groups are looked up together. Each group is
                // scanned separately below, and the group's ParamWord decides which alias its
                // matches get.
                List<SearchParamWord> lstSearchParamWord = SearchKeyWord.GetLstSearchKeyWordForParam(new string[] { SS_DaysMinutesAlias.DAYS.ToString(), SS_DaysMinutesAlias.MINUTES.ToString() });
                

                // Each entry is one keyword group, DAYS or MINUTES, with its own list of aliases.
                for (int j = 0; j < lstSearchParamWord.Count(); j++)
                {
                    SearchParamWord days_minutes = lstSearchParamWord[j];
                    
                    // Every alias is tried in turn, and a matching alias adds its entries on its
                    // own, regardless of what other aliases have matched.
                    for (int i = 0; i < days_minutes.ParamAlias.Count(); i++)
                    {
                        // Only the alias is uppercased. The whole-token EndsWith tests use text as
                        // given, while the Contains and dash-piece tests uppercase text first, so
                        // only the latter ignore the case of the input.
                        string param_name = days_minutes.ParamAlias[i].ToString().ToUpper();
                        // The unit of the current group, uppercased and trimmed so it can be
                        // compared with the enum names below.
                        string day_min_alias = days_minutes.ParamWord.ToUpper().Trim();

                        // The DAYS rules are tried in this order: the whole token ends in the
                        // alias, then dash-separated pieces, then the alias found anywhere in the
                        // token.
                        if (day_min_alias == SS_DaysMinutesAlias.DAYS.ToString())
                        {
                            // Handles the whole-token case, such as "5D" with alias "D". This
                            // branch wins whenever the token ends in the alias, even if the prefix
                            // is not a number. So "5D-10D" lands here, its prefix "5D-10" fails to
                            // parse, and nothing is added for this alias.
                            if (text.EndsWith(param_name))
                            {
                                // The prefix is everything before the alias, so "ABC5D" gives
                                // "ABC5", which fails to parse and adds nothing.
                                if (int.TryParse(text.Substring(0, text.Length - param_name.Length), out interval))
                                {
                                    interval = Math.Abs(int.Parse(text.Substring(0, text.Length - param_name.Length)));
                                    lstChartIntervalInfo.Add(new ChartIntervalInfo() { Id = interval.ToString(), Alias = SS_DaysMinutesAlias.DAYS });
                                }
                            }
                            else if (textIndex >= 0 && text.ToUpper().Contains(param_name) && text.Contains("-"))
                            {
                                // Handles the dash form for a token that does not end in this
                                // alias. For example, "5D-10M" with alias "D" is split into "5D"
                                // and "10M", and only "5D" yields 5.
                                foreach (string str in text.Split(new char[] { '-' }))
                                {
                                    // Each piece is uppercased before the test, and the alias must
                                    // close the piece.
                                    if (str.ToUpper().EndsWith(param_name))
                                    {
                                        // The part of the piece before the alias is parsed without
                                        // trimming here, unlike the negative-textIndex branch
                                        // below.
                                        if (int.TryParse(str.Substring(0, str.Length - param_name.Length), out interval))
                                        {
                                            interval = Math.Abs(int.Parse(str.Substring(0, str.Length - param_name.Length)));
                                            lstChartIntervalInfo.Add(new ChartIntervalInfo() { Id = interval.ToString(), Alias = SS_DaysMinutesAlias.DAYS });
                                        }
                                    }
                                }
                                // After the dash pieces have been handled, the remaining checks
                                // for this alias are skipped and the loop moves on to the next
                                // alias.
                                continue;
                            }
                            else if (textIndex < 0 && text.ToUpper().Contains(param_name) && text.Contains("-"))
                            {
                                // Uses the same split as the branch above, taken when textIndex is
                                // negative. The prefix is trimmed before TryParse.
                                foreach (string str in text.Split(new char[] { '-' }))
                                {
                                    if (str.ToUpper().EndsWith(param_name) && int.TryParse(str.Substring(0, str.Length - param_name.Length).Trim(), out interval))
                                    {
                                        interval = Math.Abs(int.Parse(str.Substring(0, str.Length - param_name.Length)));
                                        lstChartIntervalInfo.Add(new ChartIntervalInfo() { Id = interval.ToString(), Alias = SS_DaysMinutesAlias.DAYS });
                                    }
                                }
                                continue;
                            }
                            else if (textIndex >= 0 && text.ToUpper().Contains(param_name))
                            {
                                // Holds the number text cut out of the token for one pairing of
                                // this alias with a DAYS alias.
                                string hasValue = string.Empty;
                                
                                // Pairs the current alias with every alias of the DAYS group, the
                                // current alias included.
                                foreach (string paraName in lstSearchParamWord.Where(w => w.ParamWord == SS_DaysMinutesAlias.DAYS.ToString()).FirstOrDefault().ParamAlias)
                                {
                                    // paraName is not uppercased, so it is only found in the
                                    // uppercased token if it is stored in upper case.
                                    if (text.ToUpper().Contains(paraName))
                                    {
                                        // When paraName is the current alias itself, both indexes
                                        // are equal, so the number runs from the start of the
                                        // token up to the alias. For example, "5DAYS X" with alias
                                        // "DAYS" gives "5".
                                        if (text.ToUpper().IndexOf(param_name) <= text.ToUpper().IndexOf(paraName))
                                        {
                                            // Slices the original token, while the index comes
                                            // from the uppercased one. The digits come out the
                                            // same either way.
                                            hasValue = text.Substring(0, text.ToUpper().IndexOf(param_name));
                                        }
                                        else
                                        {
                                            // When the other alias comes first, the number is
                                            // whatever lies between its end and the start of this
                                            // alias. For example, with aliases A and B, "A7B X"
                                            // gives the slice starting after A with length 2-0-1,
                                            // which is "7". If the two aliases overlap, the length
                                            // is negative, Substring throws, and the catch returns
                                            // the list gathered so far.
                                            hasValue = text.ToUpper().Substring((text.ToUpper().IndexOf(paraName) + paraName.Length), (text.ToUpper().IndexOf(param_name) - text.ToUpper().IndexOf(paraName) - paraName.Length));
                                        }
                                        // A slice that is not a whole number, such as words
                                        // between the aliases, adds nothing.
                                        if (int.TryParse(hasValue, out interval))
                                        {
                                            interval = Math.Abs(int.Parse(hasValue));
                                            lstChartIntervalInfo.Add(new ChartIntervalInfo() { Id = interval.ToString(), Alias = SS_DaysMinutesAlias.DAYS });
                                        }
                                    }
                                }
                            }
                        }
                        // The MINUTES rules mirror the DAYS rules. This is a separate if, but a
                        // group has only one ParamWord, so only one of the two blocks runs for it.
                        if (day_min_alias == SS_DaysMinutesAlias.MINUTES.ToString())
                        {
                            // Unlike the DAYS rule, the number test is part of this condition. A
                            // token that ends in the alias but has a non-numeric prefix therefore
                            // falls through to the dash rules. For example, with alias "M",
                            // "5D-10M" fails here on "5D-10", and the split below then yields 10
                            // from "10M".
                            if (text.EndsWith(param_name) && int.TryParse(text.Substring(0, text.Length - param_name.Length), out interval))
                            {
                                interval = Math.Abs(int.Parse(text.Substring(0, text.Length - param_name.Length)));
                                lstChartIntervalInfo.Add(new ChartIntervalInfo() { Id = interval.ToString(), Alias = SS_DaysMinutesAlias.MINUTES });
                            }
                            else if (textIndex >= 0 && text.ToUpper().Contains(param_name) && text.Contains("-"))
                            {
                                // Splits at each dash and keeps pieces that end in this MINUTES
                                // alias, parsing what comes before the alias.
                                foreach (string str in text.Split(new char[] { '-' }))
                                {
                                    if (str.ToUpper().EndsWith(param_name))
                                    {
                                        if (int.TryParse(str.Substring(0, str.Length - param_name.Length), out interval))
                                        {
                                            interval = Math.Abs(int.Parse(str.Substring(0, str.Length - param_name.Length)));
                                            lstChartIntervalInfo.Add(new ChartIntervalInfo() { Id = interval.ToString(), Alias = SS_DaysMinutesAlias.MINUTES });
                                        }
                                    }
                                }
                                // Moves on to the next alias once the dash pieces have been
                                // handled.
                                continue;
                            }
                            else if (textIndex < 0 && text.ToUpper().Contains(param_name) && text.Contains("-"))
                            {
                                // Used when textIndex is negative. The piece prefix is trimmed
                                // before TryParse, and the undashed search below is not reached.
                                foreach (string str in text.Split(new char[] { '-' }))
                                {
                                    if (str.ToUpper().EndsWith(param_name))
                                    {
                                        if (int.TryParse(str.Substring(0, str.Length - param_name.Length).Trim(), out interval))
                                        {
                                            interval = Math.Abs(int.Parse(str.Substring(0, str.Length - param_name.Length)));
                                            lstChartIntervalInfo.Add(new ChartIntervalInfo() { Id = interval.ToString(), Alias = SS_DaysMinutesAlias.MINUTES });
                                        }
                                    }
                                }
                                continue;
                            }
                            else if (textIndex >= 0 && text.ToUpper().Contains(param_name))
                            {
                                string hasValue = string.Empty;
                                // Pairs the current alias with every alias of the MINUTES group,
                                // the current alias included.
                                foreach (string paraName in lstSearchParamWord.Where(w => w.ParamWord == SS_DaysMinutesAlias.MINUTES.ToString()).FirstOrDefault().ParamAlias)
                                {
                                    if (text.ToUpper().Contains(paraName))
                                    {
                                        // The between-slice is taken only when the other alias
                                        // starts strictly earlier. Equal indexes, which happen
                                        // when the alias is paired with itself, take the prefix,
                                        // which is the same outcome as the DAYS rule.
                                        if (text.ToUpper().IndexOf(paraName) < text.ToUpper().IndexOf(param_name))
                                        {
                                            // For example, with MINUTES aliases A and B, "A30B X"
                                            // gives "30".
                                            hasValue = text.ToUpper().Substring(text.ToUpper().IndexOf(paraName) + paraName.Length, text.ToUpper().IndexOf(param_name) - text.ToUpper().IndexOf(paraName) - paraName.Length);
                                        }
                                        else
                                        {
                                            // This slice is taken from the uppercased token,
                                            // whereas the matching DAYS line slices the original
                                            // token.
                                            hasValue = text.ToUpper().Substring(0, text.ToUpper().IndexOf(param_name));
                                        }
                                        if (int.TryParse(hasValue, out interval))
                                        {
                                            interval = Math.Abs(int.Parse(hasValue));
                                            lstChartIntervalInfo.Add(new ChartIntervalInfo() { Id = interval.ToString(), Alias = SS_DaysMinutesAlias.MINUTES });
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
               // Reached after every group and alias has been tried, and returns all matches in
               // the order they were found.
               return lstChartIntervalInfo; 
            }
            catch (Exception ex)
            {
                // Any exception, such as a Substring range error, is logged, and the partial list
                // is returned instead of being discarded.
                SSUtility.Log("Exception " + ex.Message + " StackTrace " + ex.StackTrace, LogType.Exception);
                return lstChartIntervalInfo;
            }
        }
        /// <summary>
        /// Makes sure the input names at least one module. When none was named, it first applies
        /// the module of the focused window through the GetFocusedModule callback, and then adds
        /// market depth if the list is still empty.
        /// </summary>
        private void FillModule(SmartSearchInput smartSearchInput, SS_Modules module)
        {
            try
            {
                // Only an input with no module yet falls back to the focused window, so a module
                // named in the search is kept.
                if (smartSearchInput.Modules.Count == 0)
                {
                    // The callback may be unset. IsFocusedModule being set means a focused module
                    // was already applied to this input, so the callback is not asked again.
                    if (SSUtility.GetFocusedModule != null && !smartSearchInput.IsFocusedModule)
                    {
                        // The callback receives this view model and returns a module name. An
                        // empty name is skipped, while a null one throws on Length and ends in the
                        // catch below.
                        String FocusedModuleName = SSUtility.GetFocusedModule.Invoke(this);
                        if (FocusedModuleName.Length > 0)
                        {
                            // The name goes through the same Split as typed search text,
                            // uppercased first, so it is matched against the keywords.
                            List<SearchSplit> splits = Split(FocusedModuleName.ToUpper());
                            for (int splitIndex = 0; splitIndex < splits.Count; splitIndex++)
                            {
                                // Only splits recognised as command keywords fill the input, and
                                // the flag is set on each one.
                                if (splits[splitIndex].IsCommandKeyWord)
                                {
                                    FillSplitKeyWordAndItsValues(this, smartSearchInput, splits[splitIndex]);
                                    // Marks the modules as coming from the focused window. The
                                    // chart case of FillKeyWordAndItsValues uses this flag to drop
                                    // them in favour of the chart module.
                                    smartSearchInput.IsFocusedModule = true;
                                }
                            }
                        }
                    }
                }

                // Market depth is the default when nothing else named a module. It is added only
                // while Modules is still empty, and nothing is added if the keyword lookup returns
                // null.
                SearchKeyWord moduleSearchKeyWord = SearchKeyWord.GetSearchKeyWordFromType(SS_Modules.MARKETDEPTH);
                if (moduleSearchKeyWord != null)
                {
                    if (smartSearchInput.Modules.Count == 0)
                    {
                        // Builds the module from the keyword's ModuleName, Name and Value, the
                        // same way as the other module inserts in this document.
                        smartSearchInput.Modules.Add(new SearchModule()
                        {
                            ModuleName = moduleSearchKeyWord.ModuleName,
                            Name = moduleSearchKeyWord.Name,
                            Value = moduleSearchKeyWord.Value
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log("Exception " + ex.Message + " StackTrace " + ex.StackTrace, LogType.Exception);
            }
        }

        /// <summary>
        /// Adjusts the module list according to the first command only. Workspace commands leave
        /// the list unchanged, and order commands put the new-order module first. Chart commands
        /// append the chart module, settings commands replace the list with general settings, and
        /// any other command with no module may be filled as ALLMODULES.
        /// </summary>
        private void FillKeyWordAndItsValues(SmartSearchInput smartSearchInput, List<SearchWord> actionOnWindow)
        {
            try
            {   
                // With no command at all, the input is left as it is.
                if (smartSearchInput.Command.Count() > 0)
                {
                    // Only the first command decides the module; any later commands play no part
                    // here.
                    SS_Command command = smartSearchInput.Command.First();
                    switch (command)
                    {
                        #region WorkSpace

                        case SS_Command.OPEN:
                        case SS_Command.CLOSE:
                        case SS_Command.CLEAR:
                        case SS_Command.LOGIN:
                        case SS_Command.LOGOFF:
                        case SS_Command.LOCKTT:
                        case SS_Command.UNLOCKTT:
                            // Workspace commands return at once, so the module list is left
                            // exactly as it was.
                            return;

                        #endregion

                        #region Order Module

                        case SS_Command.BUY:
                        case SS_Command.SELL:
                        case SS_Command.BRACKETBUY:
                        case SS_Command.BRACKETSELL:
                        case SS_Command.IGNITEBUY:
                        case SS_Command.IGNITESELL:
                            //Force to add Order Module if only script or if no command word is not fill
                            if (smartSearchInput.Scrips.Count > 0 || smartSearchInput.Modules.Count == 0)
                            {
                                // Order commands add the module when the search holds scrips or
                                // names no module at all.
                                SearchKeyWord moduleSearchKeyWord1 = SearchKeyWord.GetSearchKeyWordFromType(SS_Modules.NEWORDER);
                                if (moduleSearchKeyWord1 != null)
                                {
                                    // Inserting at index 0 puts the order module ahead of any
                                    // module already in the list, and those modules are kept.
                                    smartSearchInput.Modules.Insert(0, new SearchModule()
                                    {
                                        ModuleName = moduleSearchKeyWord1.ModuleName,
                                        Name = moduleSearchKeyWord1.Name,
                                        Value = moduleSearchKeyWord1.Value
                                    });
                                    // Clearing the flag marks the list as no longer taken from the
                                    // focused window.
                                    smartSearchInput.IsFocusedModule = false;
                                }
                            }
                            // Returning here skips the ALLMODULES fallback at the end of the
                            // method.
                            return;

                        #endregion

                        #region Charting

                        case SS_Command.CHART:
                        case SS_Command.GRAPH:
                        case SS_Command.CHARTTYPE:
                        case SS_Command.LINECHART:
                        case SS_Command.BARCHART:
                        case SS_Command.CANDLECHART:
                        case SS_Command.HEIKINASHI:
                        case SS_Command.RENKO:
                        case SS_Command.ADDSTUDY:
                        case SS_Command.MODIFYSTUDY:
                        case SS_Command.HIDESTUDY:
                        case SS_Command.UNHIDESTUDY:
                        case SS_Command.REMOVESTUDY:
                        case SS_Command.SAVECHART:
                        case SS_Command.LOADCHART:
                        case SS_Command.SAVECHARTIMAGE:
                        case SS_Command.SAVETEMPLATE:
                        case SS_Command.LOADTEMPLATE:
                        case SS_Command.SAVECHARTDATA:
                        case SS_Command.INTERVAL:
                        case SS_Command.CHARTLINK:
                        case SS_Command.NONELINK:
                        case SS_Command.EXCHANGELINK:
                        case SS_Command.PERIODLINK:
                        case SS_Command.SCRIPLINK:
                        case SS_Command.SHOWVOLUME:
                        case SS_Command.HIDEVOLUME:
                        case SS_Command.SHOWVOLUMEPLUS:
                        case SS_Command.HIDEVOLUMEPLUS:
                        case SS_Command.CROSSHAIR:
                        case SS_Command.TRACKERBALL:
                        case SS_Command.CHARTTOOL:
                        case SS_Command.HIDETOOL:
                        case SS_Command.REMOVETOOL:
                        case SS_Command.SHOWTOOL:
                        case SS_Command.REMOVEALLTOOL:
                        case SS_Command.DATALIST:
                        case SS_Command.DATAWINDOW:
                        case SS_Command.PREVIOUSCLOSELINE:
                        case SS_Command.PREVIOUSOPENLINE:
                        case SS_Command.PREVIOUSLOWLINE:
                        case SS_Command.PREVIOUSHIGHLINE:
                        case SS_Command.TICKAVGLINE:
                        case SS_Command.BIDASKPANEL:
                        case SS_Command.CHANGESCRIP:
                        case SS_Command.NEWCHART:
                        case SS_Command.CHARTBOOK:
                        case SS_Command.DATERANGEZOOM:
                        case SS_Command.ZOOM:
                        case SS_Command.ZOOMRESET:
                        case SS_Command.ADVSTUDY:
                        case SS_Command.ADXSTUDY:
                        case SS_Command.AGOSTUDY:
                        case SS_Command.AVERAGESTUDY:
                        case SS_Command.BOLLINGERBANDSTUDY:
                        case SS_Command.BASINGCANDLESTUDY:
                        case SS_Command.CCISTUDY:
                        case SS_Command.CMOSTUDY:
                        case SS_Command.DATRSTUDY:
                        case SS_Command.DOUBLEAVERAGESTUDY:
                        case SS_Command.EASEOFMOVEMENTSTUDY:
                        case SS_Command.GANHILOSTUDY:
                        case SS_Command.HLMKRSTUDY:
                        case SS_Command.ICHIMOKUSTUDY:
                        case SS_Command.KELTENERCHANNELSTUDY:
                        case SS_Command.KNOWSURETHINGSTUDY:
                        case SS_Command.MACDSTUDY:
                        case SS_Command.MACDHISTOGRAMSTUDY:
                        case SS_Command.MONEYFLOWINDEXSTUDY:
                        case SS_Command.ONBALANCEVOLUMESTUDY:
                        case SS_Command.PIVOTSTUDY:
                        case SS_Command.PRICERELATIVESTUDY:
                        case SS_Command.PARABOLICSARSTUDY:
                        case SS_Command.PRICEVOLUMETRENDSTUDY:
                        case SS_Command.RATEOFCHANGESTUDY:
                        case SS_Command.RELATIVESTRENGTHINDEXSTUDY:
                        case SS_Command.SUPERTRENDSTUDY:
                        case SS_Command.STOCHASTICSSTUDY:
                        case SS_Command.TZSSTUDY:
                        case SS_Command.PROFESSIONALOPTIONSTRADERIVGAUGE:
                        case SS_Command.XLTZONEANALYSISSTUDY:
                        case SS_Command.PEBANDSTUDY:
                        case SS_Command.EXHAUSTIONCANDLESTUDY:

                            // Drops modules that only came from the focused window, so the chart
                            // module replaces them. Modules named in the search stay, and the
                            // chart module is appended after them. With no modules, the clear does
                            // nothing.
                            if (smartSearchInput.Modules.Count == 0 || (smartSearchInput.Modules.Count > 0 && smartSearchInput.IsFocusedModule))
                            {
                                smartSearchInput.Modules.Clear();
                            }

                            // If the CHART keyword is not found, nothing is added and
                            // IsFocusedModule keeps its value.
                            SearchKeyWord moduleSearchKeyWord2 = SearchKeyWord.GetSearchKeyWordFromType(SS_Modules.CHART);
                            if (moduleSearchKeyWord2 != null)
                            {
                                if (smartSearchInput.Modules.Count > 0)
                                {
                                    if (smartSearchInput.Modules[0].ModuleName != SS_Modules.CHART)
                                    {
                                        bool IsStudyCommand = CommandCallStudyModule.Contains(smartSearchInput.Command, smartSearchInput.Command.First());
                                    }
                                }
                                // Appended at the end, so a module named earlier in the search
                                // stays at index 0.
                                smartSearchInput.Modules.Add(new SearchModule()
                                {
                                    ModuleName = moduleSearchKeyWord2.ModuleName,
                                    Name = moduleSearchKeyWord2.Name,
                                    Value = moduleSearchKeyWord2.Value
                                });
                                // The list now counts as chosen by the command rather than by the
                                // focused window.
                                smartSearchInput.IsFocusedModule = false;
                            }
                            return;
                        #endregion

                        #region Setting
                        case SS_Command.CHARTSETTING:
                        case SS_Command.CHARTDATASETTING:
                        case SS_Command.CHARTTOOLBARSETTING:
                        case SS_Command.FIBONACCIEXTENSIONSETTING:
                        case SS_Command.HORIZONTALLINESETTING:
                        case SS_Command.TRENDLINESETTING:
                        case SS_Command.TEXTSETTING:
                        case SS_Command.FREELINESETTING:
                        case SS_Command.SYMBOLSETTING:
                        case SS_Command.RETRACEMENTSETTING:
                        case SS_Command.VERTICALLINESETTING:
                        case SS_Command.PIVOTLEVELSETTING:
                        case SS_Command.PITCHFORKSETTING:
                        case SS_Command.ENTRYLINESETTING:
                        case SS_Command.TARGETLINESETTING:
                        case SS_Command.STOPLOSSLINESETTING:
                        case SS_Command.PENCILSETTING:
                        case SS_Command.IGNITETOOLSETTING:
                        case SS_Command.DEMANDZONESETTING:
                        case SS_Command.SUPPLYZONESETTING:
                        case SS_Command.TICKAVERAGELINESETTING:
                        case SS_Command.PREVIOUSCLOSELINESETTING:
                        case SS_Command.PREVIOUSOPENLINESETTING:
                        case SS_Command.PREVIOUSHIGHLINESETTING:
                        case SS_Command.PREVIOUSLOWLINESETTING:
                        case SS_Command.DATALISTSETTING:
                        case SS_Command.DAYSEPARATORSETTING:
                        case SS_Command.MOUSEPOINTERSETTING:
                        case SS_Command.ALERTTOTRADESETTING:
                        case SS_Command.CHARTBOOKSETTING:
                        case SS_Command.GENERALSETTING:
                        case SS_Command.USERSETTING:
                        case SS_Command.USERSETTINGS:
                        case SS_Command.GENERALSETTINGS:
                        case SS_Command.RESEARCHSETTING:
                        case SS_Command.RESEARCHSETTINGS:
                        case SS_Command.IGNITESETTING:
                        case SS_Command.IGNITESETTINGS:
                        case SS_Command.RESEARCHLEGENDSSETTING:
                        case SS_Command.LAYOUTCOLORSETTING:
                        case SS_Command.MARKETWATCHSETTING:
                        case SS_Command.ADMINSETTING:
                        case SS_Command.SHORTCUTSETTING:
                        case SS_Command.SHORTCUTSETTINGS:
                        case SS_Command.NEWSANDEVENTSETTINGS:
                        case SS_Command.ORDERSETTING:
                        case SS_Command.EQUITYORDERSETTING:
                        case SS_Command.FUTUREORDERSETTING:
                        case SS_Command.FUTUREORDERSETTINGS:
                        case SS_Command.OPTIONORDERSETTING:
                        case SS_Command.OPTIONORDERSETTINGS:
                        case SS_Command.CURRENCYFUTUREORDERSETTING:
                        case SS_Command.CURRENCYFUTUREORDERSETTINGS:
                        case SS_Command.CURRENCYOPTIONORDERSETTING:
                        case SS_Command.CURRENCYOPTIONORDERSETTINGS:
                        case SS_Command.INCREMENTALVALUESETTINGS:
                        case SS_Command.INCREMENTALVALUESETTING:
                            {
                                // Settings commands always discard the existing modules, including
                                // ones typed in the search. If the general settings keyword is not
                                // found, the list stays empty.
                                smartSearchInput.Modules.Clear();
                                SearchKeyWord moduleSearchKeyWord3 = SearchKeyWord.GetSearchKeyWordFromType(SS_Modules.GENERALSETTINGS);
                                if (moduleSearchKeyWord3 != null)
                                {
                                    smartSearchInput.Modules.Add(new SearchModule()
                                    {
                                        ModuleName = moduleSearchKeyWord3.ModuleName,
                                        Name = moduleSearchKeyWord3.Name,
                                        Value = moduleSearchKeyWord3.Value
                                    });
                                    // The flag is cleared only when the settings module was
                                    // actually added.
                                    smartSearchInput.IsFocusedModule = false;
                                }
                                return;
                            }

                        #endregion

                    }

                    // Add Module if it is not specified
                    if (smartSearchInput.Modules.Count == 0)
                    {
                        // Covers commands outside the groups above. This finds the first command
                        // word entry that contains the command; if none matches, commandWord is
                        // null and the next line throws into the catch.
                        SearchCommandWord commandWord = LstCommands.FirstOrDefault(w => w.Contains(smartSearchInput.Command.First()));

                        // Only the ALLMODULES command word gets a module here, so any other
                        // command keeps an empty list.
                        if (commandWord.CommandWord == "ALLMODULES")
                        {
                            // Builds a MODULENAME command-keyword split from the command word and
                            // passes it to the same filler that FillModule uses, so the command
                            // word itself is treated as a module name.
                            FillSplitKeyWordAndItsValues(this, smartSearchInput, new SearchSplit() { IsCommandKeyWord = true, KeyWordType = KeyWordType.MODULENAME, KeyWord = commandWord.CommandWord }, false);
                            // Set so that a later FillModule call does not ask the focused-window
                            // callback again for this input.
                            smartSearchInput.IsFocusedModule = true;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log("Exception " + ex.Message + " StackTrace " + ex.StackTrace, LogType.Exception);
            }
        }


        /// <summary>
        ///  Collects the selected items of the active market watch tab.
        /// </summary>
        /// <returns>list of MarketWatchItem</returns>
        public List<MarketWatchItem> GetMarketItemsForAction()
        {
            try
            {
                List<MarketWatchItem> lstWatchItems = new List<MarketWatchItem>();
                // Uses the first MarketWatchViewManager returned by All; if there is none, the
                // result is an empty list.
                MarketWatchViewManager wm1 = All<MarketWatchViewManager>().OfType<MarketWatchViewManager>().FirstOrDefault();

                if (wm1 != null)
                {
                    // Slot 0 of the active tab is read as a MarketWatchManager. Because of the as
                    // cast, any other type becomes null instead of throwing.
                    MarketWatchManager watchMgr = wm1.ActiveTab.GetOne(0) as MarketWatchManager;

                    if (watchMgr != null)
                    {
                        lstWatchItems.AddRange(watchMgr.GetSelectedItems());
                    }
                    // Slot 1 is read as a MarketWatchGrid. Its selected rows are added after the
                    // manager's rows, and only when slot 0 also held a manager.
                    MarketWatchGrid watch = wm1.ActiveTab.GetOne(1) as MarketWatchGrid;

                    if (watch != null && watchMgr != null)
                    {
                        lstWatchItems.AddRange(watch.GetSelectedItems());
                    }
                }
                // An empty list means nothing was found or selected, which is different from the
                // null returned on failure.
                return lstWatchItems;
            }
            catch (Exception ex)
            {
                // On an exception, null is returned rather than the partial list, so callers must
                // handle both null and an empty list.
                SSUtility.Log("Exception:" + ex.Message + " Stack trace " + ex.StackTrace, LogType.Exception);
                return null;
            }
        }

        /// <summary>
        /// Keeps the first TextBlock that raises this handler, and leaves the field unchanged on
        /// later raises.
        /// </summary>
        public void OnbtnCommandInitialized(object sender, RoutedEventArgs e)
        {
            try
            {
                // The field is assigned only while it is null. A sender that is not a TextBlock
                // leaves it null, so a later raise can still set it.
                if (this.yr == null)
                {
                    yr = sender as TextBlock;
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log("Exception " + ex.Message + " StackTrace " + ex.StackTrace, LogType.Exception);
            }
        }

    }
}
