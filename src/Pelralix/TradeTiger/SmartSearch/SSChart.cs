/*
 * Turns a tokenised smart-search query into chart parameters. SearchParams walks the words once,
 * maps each word to a canonical keyword and records what that keyword means in the Params
 * dictionary, keyed by SS_Params. Alongside, it builds SearchResult, the ordered list of
 * suggestion-panel sections, and stores that list into Params under ChartSuggestionPanel at the
 * end. Callers then query the same instance: IsCommandParamExists tests whether the parameters a
 * module needs were found, and chkChartKeyWords tests a single word against the keyword
 * dictionaries. Each SearchParams call clears both collections first, so an earlier query's values
 * do not carry over, and Dispose clears Params again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;


namespace Pelralix.TradeTiger.SmartSearch
{
    /// <summary>
    /// Implements ParamHunt so the smart-search pipeline can treat charts like other modules;
    /// SearchParams returns the instance itself, so the caller reads Params straight from the
    /// returned object.
    /// </summary>
    public class SSChart : IDisposable, ParamHunt
    {
        /// <summary>
        /// Uppercase keyword lookups read only by chkChartKeyWords; SearchParams matches against
        /// enum names instead and never touches these nine dictionaries.
        /// </summary>
        private Dictionary<string, SS_ChartType> SS_ChartTypeDictionary;
        private Dictionary<string, SS_ChartOption> SS_ChartOptionDictionary;
        private Dictionary<string, SS_ChartLink> SS_ChartLinkDictionary;
        private Dictionary<string, SS_ChartVolume> SS_ChartVolumeDictionary;
        private Dictionary<string, SS_ChartVolumePlus> SS_ChartVolumePlusDictionary;
        private Dictionary<string, SS_ChartTool> SS_ChartToolDictionary;
        private Dictionary<string, SS_ChartShowOptions> SS_ChartShowOptionsDictionary;
        private Dictionary<string, SS_ChartScrip> SS_ChartScripDictionary;
        private Dictionary<string, SS_ChartBook> SS_ChartBookDictionary;
        /// <summary>
        /// Suggestion-panel sections gathered during one SearchParams call, kept in insertion order
        /// because that order is the order handed to the panel; cleared at the start of every call
        /// and published through Params only when it ends up non-empty.
        /// </summary>
        private List<SS_ChartEnum> SearchResult = new List<SS_ChartEnum>();
        /// <summary>
        /// Everything recognised from the last query, keyed by parameter kind. Values are boxed
        /// enums, a market watch item, a booklet object, a name string or the panel list, so
        /// readers must cast to the exact type the writing step used.
        /// </summary>
        private Dictionary<SS_Params, object> _Params = new Dictionary<SS_Params, object>();

        
        public SSChart()
        {

        }

        /// <summary>
        /// Exposes the parameter dictionary directly; every step in this class goes through this
        /// property, so replacing the dictionary through the setter changes what later SearchParams
        /// calls clear and fill.
        /// </summary>
        public Dictionary<SS_Params, object> Params
        {
            get { return _Params; }
            set { _Params = value; }
        }

        /// <summary>
        /// Fills Params and SearchResult from the query words and returns this. The steps run in a
        /// fixed order: seed the selected scrip from the view, classify each word, apply defaults
        /// for the indicator action and chart book type, let a clicked chart button override the
        /// result, and finally derive extra panel sections from the collected params. SsInput
        /// supplies the scrip list, and its Command is handed to SSHelper.SetSSInput whenever a
        /// command is decided.
        /// </summary>
        public ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            // Any exception is caught below and only logged; the method still returns this, so
            // callers see whatever params were gathered before the failing step.
            try
            {
                // Both collections are reset so each query starts from nothing; every later
                // ContainsKey test relies on a missing key meaning the query did not mention that
                // parameter.
                Params.Clear();
                SearchResult.Clear();
                // The sender may be something other than the view model; then the cast yields null
                // and every view-dependent step (selected item, interval search, chart buttons) is
                // skipped.
                SmartSearchViewModel SmartSearchView = sender as SmartSearchViewModel;
                string Match = string.Empty;
                // With no words nothing is parsed and the method returns with Params and
                // SearchResult both empty.
                if (SearchWords.Count() > 0)
                {
                    // Default interval list. It is replaced whenever a word has no keyword match
                    // and a view is present, and the replacement carries over to later words
                    // because the variable is not reset inside the loop.
                    List<ChartIntervalInfo> ChartIntervalDays = SSHelper.GetChartIntervalInfo();
                    // Only when the input names at least one scrip is the newly selected market
                    // watch item recorded; its presence later decides whether unmatched words or a
                    // chart type imply changing the scrip.
                    if (SsInput.Scrips.Count() > 0 )
                    {
                        List<MarketWatchItem> NewMarketWatchItem = null;
                        if (SmartSearchView != null)
                        {
                            NewMarketWatchItem = SSHelper.GetNewMarketWatchItem(SmartSearchView);
                        }
                        if (NewMarketWatchItem != null)
                        {
                            if (NewMarketWatchItem.Count() > 0)
                            {
                                // A blank instrument type, or one equal to the option type, is
                                // treated as unset and filled with the mode identified from the
                                // option type before the item is stored.
                                if (string.IsNullOrWhiteSpace(NewMarketWatchItem[0].InstrumentType) || NewMarketWatchItem[0].InstrumentType == NewMarketWatchItem[0].OptionType)
                                {
                                    SSHelper.SetModeInInstrumentType(NewMarketWatchItem[0], SSHelper.IdentifyModeFromInstrumentToken(NewMarketWatchItem[0].OptionType));
                                }
                                // Only the first item is kept, even when the helper returns
                                // several.
                                SSHelper.addParamHelper(Params, SS_Params.MarketWatchItems, NewMarketWatchItem[0]);
                            }
                        }
                    }
                    // The independent if blocks below all test the same Match, so one keyword that
                    // is a name in several enums sets several params. A break inside this loop
                    // stops processing all remaining words, not just the current block, while the
                    // steps after the loop still run.
                    for (int i = 0; i < SearchWords.Count(); i++)
                    {
                        string KeyWords = SearchWords[i].Word.ToUpper().Trim();
                        // Match is empty for a word that maps to no keyword; that empty value is
                        // exactly what the days/minutes loop further down tests for.
                        Match = SSHelper.MatchWithKeyWord(KeyWords);

                        // A non-keyword word is treated as possible interval text and searched
                        // together with its word type; the list returned feeds the days/minutes
                        // loop further down.
                        if (string.IsNullOrWhiteSpace(Match) && null != SmartSearchView)
                        {
                            ChartIntervalDays = SSHelper.SearchIntervals(SmartSearchView, KeyWords, SearchWords[i].Type);
                        }
                        // Scrip keyword: once NEWSCRIP is stored it is kept, and any other stored
                        // value is replaced by the latest scrip keyword. Example: a match of
                        // CHANGESCRIP followed by NEWSCRIP ends as NEWSCRIP, and NEWSCRIP followed
                        // by CHANGESCRIP also stays NEWSCRIP.
                        if (Enum.GetNames(typeof(SS_ChartScrip)).Contains(Match))
                        {
                            SS_ChartScrip ChartScrip = (SS_ChartScrip)Enum.Parse(typeof(SS_ChartScrip), Match);
                            if (Params.ContainsKey(SS_Params.IsNewChart))
                            {
                                if ((SS_ChartScrip)Params[SS_Params.IsNewChart] != SS_ChartScrip.NEWSCRIP)
                                {
                                    Params[SS_Params.IsNewChart] = ChartScrip;
                                }
                            }
                            else
                            {
                                SSHelper.addParamHelper(Params, SS_Params.IsNewChart, ChartScrip);
                            }
                        }
                        else if (Params.ContainsKey(SS_Params.MarketWatchItems))
                        {
                            if (i == (SearchWords.Count() - 1))
                            {
                                if (!Params.ContainsKey(SS_Params.IsNewChart))
                                {
                                    SSHelper.addParamHelper(Params, SS_Params.IsNewChart, SS_ChartScrip.CHANGESCRIP);
                                    // Only a one-word query becomes a direct scrip-change command;
                                    // longer queries just carry the CHANGESCRIP flag.
                                    if (SearchWords.Count() == 1)
                                    {
                                        SSHelper.SetSSInput(SsInput.Command, SS_Command.CHANGESCRIP);
                                    }
                                }
                            }
                        }
                        
                        // Panel-section keywords seed SearchResult only while it is empty, so the
                        // first panel entry in the query shapes the panel. Example: CHART then
                        // INDICATOR gives RESENTCHART, CHARTTYPE, CHARTINTERVAL, CHARTBOOK,
                        // CHARTTEMPLATE; INDICATOR then CHART gives only ALLINDICATOR.
                        if (Enum.GetNames(typeof(SS_ChartEnum)).Contains(Match))
                        {
                            SS_ChartEnum ChartEnum = (SS_ChartEnum)Enum.Parse(typeof(SS_ChartEnum), Match);
                            switch (ChartEnum)
                            {
                                // A bare CHART keyword opens the full panel; the order of these
                                // five adds is the order in which the sections appear in the
                                // published list.
                                case SS_ChartEnum.CHART:
                                    if (SearchResult.Count() == 0)
                                    {
                                        if (!SearchResult.Contains(SS_ChartEnum.RESENTCHART))
                                        {
                                            SearchResult.Add(SS_ChartEnum.RESENTCHART);
                                        }
                                        if (!SearchResult.Contains(SS_ChartEnum.CHARTTYPE))
                                        {
                                            SearchResult.Add(SS_ChartEnum.CHARTTYPE);
                                        }
                                        if (!SearchResult.Contains(SS_ChartEnum.CHARTINTERVAL))
                                        {
                                            SearchResult.Add(SS_ChartEnum.CHARTINTERVAL);
                                        }
                                        if (!SearchResult.Contains(SS_ChartEnum.CHARTBOOK))
                                        {
                                            SearchResult.Add(SS_ChartEnum.CHARTBOOK);
                                        }
                                        if (!SearchResult.Contains(SS_ChartEnum.CHARTTEMPLATE))
                                        {
                                            SearchResult.Add(SS_ChartEnum.CHARTTEMPLATE);
                                        }
                                    }
                                    break;
                                case SS_ChartEnum.INDICATOR:
                                    if (SearchResult.Count() == 0)
                                    {
                                        if (!SearchResult.Contains(SS_ChartEnum.ALLINDICATOR))
                                        {
                                            SearchResult.Add(SS_ChartEnum.ALLINDICATOR);
                                        }
                                    }
                                    break;
                                case SS_ChartEnum.CHARTTYPE:
                                    if (SearchResult.Count() == 0)
                                    {
                                        if (!SearchResult.Contains(SS_ChartEnum.CHARTTYPE))
                                        {
                                            SearchResult.Add(SS_ChartEnum.CHARTTYPE);
                                        }
                                    }
                                    break;
                                case SS_ChartEnum.CHARTINTERVAL:
                                    if (SearchResult.Count() == 0)
                                    {
                                        if (!SearchResult.Contains(SS_ChartEnum.CHARTINTERVAL))
                                        {
                                            SearchResult.Add(SS_ChartEnum.CHARTINTERVAL);
                                        }
                                    }
                                    break;
                                case SS_ChartEnum.CHARTBOOK:
                                    if (SearchResult.Count() == 0)
                                    {
                                        if (!SearchResult.Contains(SS_ChartEnum.CHARTBOOK))
                                        {
                                            SearchResult.Add(SS_ChartEnum.CHARTBOOK);
                                        }
                                    }
                                    break;
                                case SS_ChartEnum.CHARTTEMPLATE:
                                    if (SearchResult.Count() == 0)
                                    {
                                        if (!SearchResult.Contains(SS_ChartEnum.CHARTTEMPLATE))
                                        {
                                            SearchResult.Add(SS_ChartEnum.CHARTTEMPLATE);
                                        }
                                    }
                                    break;
                            }
                        }

                        // Graph keyword: the latest one replaces any earlier value under Chart;
                        // together with a market watch item it later removes RESENTCHART from the
                        // panel.
                        if (Enum.GetNames(typeof(SS_Graph)).Contains(Match))
                        {
                            SS_Graph ChartGraphType = (SS_Graph)Enum.Parse(typeof(SS_Graph), Match);
                            if (Params.ContainsKey(SS_Params.Chart))
                            {
                                Params[SS_Params.Chart] = ChartGraphType;
                            }
                            else
                            {
                                SSHelper.addParamHelper(Params, SS_Params.Chart, ChartGraphType);
                            }
                        }

                        // Chart type: later types overwrite earlier ones. Only on the first store
                        // is a scrip change implied (market watch item present, no scrip keyword
                        // yet), and only then can the mode check end the word loop.
                        if (Enum.GetNames(typeof(SS_ChartType)).Contains(Match))
                        {
                            SS_ChartType ChartType = (SS_ChartType)Enum.Parse(typeof(SS_ChartType), Match);
                            if (Params.ContainsKey(SS_Params.ChartType))
                            {
                                Params[SS_Params.ChartType] = ChartType;
                            }
                            else
                            {
                                SSHelper.addParamHelper(Params, SS_Params.ChartType, ChartType);
                                if (Params.ContainsKey(SS_Params.MarketWatchItems))
                                {
                                    if (!Params.ContainsKey(SS_Params.IsNewChart))
                                    {
                                        SSHelper.addParamHelper(Params, SS_Params.IsNewChart, SS_ChartScrip.CHANGESCRIP);
                                    }
                                }
                                // A mode above 1 on this word ends the whole word loop right after
                                // the first chart type is stored; the same pattern follows most
                                // first-time stores below, so keywords after that word are
                                // ignored.
                                if (SSHelper.GetModeFromCommand(SearchWords[i]) > 1)
                                {
                                    break;
                                }
                            }
                        }

                        // Runs for every word but acts only on words without a keyword match. Each
                        // interval entry with a non-blank value is written as NoOfDays for the
                        // DAYS alias or Interval for MINUTES; with several entries the last of
                        // each kind wins, and entries with other aliases are skipped.
                        foreach (ChartIntervalInfo IntervalDays in ChartIntervalDays)
                        {
                            if (string.IsNullOrWhiteSpace(Match))
                            {
                                if (!string.IsNullOrWhiteSpace(SSHelper.GetDaysMinutesFromCharIntervalInfo(IntervalDays)))
                                {
                                    switch (SSHelper.GetDaysMinutesAliasFromCharIntervalInfo(IntervalDays))
                                    {
                                        case SS_DaysMinutesAlias.DAYS:
                                            if (Params.ContainsKey(SS_Params.NoOfDays))
                                            {
                                                Params[SS_Params.NoOfDays] = SSHelper.GetDaysMinutesFromCharIntervalInfo(IntervalDays);
                                            }
                                            else
                                            {
                                                SSHelper.addParamHelper(Params, SS_Params.NoOfDays, SSHelper.GetDaysMinutesFromCharIntervalInfo(IntervalDays));
                                            }
                                            break;
                                        case SS_DaysMinutesAlias.MINUTES:
                                            if (Params.ContainsKey(SS_Params.Interval))
                                            {
                                                Params[SS_Params.Interval] = SSHelper.GetDaysMinutesFromCharIntervalInfo(IntervalDays);
                                            }
                                            else
                                            {
                                                SSHelper.addParamHelper(Params, SS_Params.Interval, SSHelper.GetDaysMinutesFromCharIntervalInfo(IntervalDays));
                                            }
                                            break;

                                    }
                                }
                            }
                        }

                        // Period aliases (daily through yearly, plus intraday) go into
                        // YearInterval, latest wins; other alias names such as DAYS or MINUTES are
                        // ignored by this block.
                        if (Enum.GetNames(typeof(SS_DaysMinutesAlias)).Contains(Match))
                        {
                            SS_DaysMinutesAlias DaysMinutesAlias = (SS_DaysMinutesAlias)Enum.Parse(typeof(SS_DaysMinutesAlias), Match);
                            if (DaysMinutesAlias == SS_DaysMinutesAlias.DAILY || DaysMinutesAlias == SS_DaysMinutesAlias.MONTHLY ||
                                DaysMinutesAlias == SS_DaysMinutesAlias.QUARTERLY || DaysMinutesAlias == SS_DaysMinutesAlias.WEEKLY ||
                                DaysMinutesAlias == SS_DaysMinutesAlias.HALFYEARLY || DaysMinutesAlias == SS_DaysMinutesAlias.YEARLY || DaysMinutesAlias == SS_DaysMinutesAlias.INTRADAY)
                            {
                                if (Params.ContainsKey(SS_Params.YearInterval))
                                {
                                    Params[SS_Params.YearInterval] = DaysMinutesAlias;
                                }
                                else
                                {
                                    SSHelper.addParamHelper(Params, SS_Params.YearInterval, DaysMinutesAlias);
                                }
                            }
                        }

                        // The same alias names are tested again, but only CUSTOME is stored, under
                        // CustomInterval, so a custom request is kept apart from any period chosen
                        // above.
                        if (Enum.GetNames(typeof(SS_DaysMinutesAlias)).Contains(Match))
                        {
                            SS_DaysMinutesAlias CustomInterval = (SS_DaysMinutesAlias)Enum.Parse(typeof(SS_DaysMinutesAlias), Match);
                            if (CustomInterval == SS_DaysMinutesAlias.CUSTOME)
                            {
                                if (Params.ContainsKey(SS_Params.CustomInterval))
                                {
                                    Params[SS_Params.CustomInterval] = CustomInterval;
                                }
                                else
                                {
                                    SSHelper.addParamHelper(Params, SS_Params.CustomInterval, CustomInterval);
                                }
                            }
                        }

                        // Chart option: the first option other than NOTHING sticks, because a
                        // stored value is replaced only while it is NOTHING. Example: NOTHING then
                        // LOADTEMPLATE ends as LOADTEMPLATE; LOADTEMPLATE then NOTHING stays
                        // LOADTEMPLATE. Only a first-stored LOADTEMPLATE adds the template section
                        // to the panel, whatever the panel already holds; a LOADTEMPLATE that
                        // replaces NOTHING does not.
                        if (Enum.GetNames(typeof(SS_ChartOption)).Contains(Match))
                        {
                            SS_ChartOption ChartOption = (SS_ChartOption)Enum.Parse(typeof(SS_ChartOption), Match);
                            if (Params.ContainsKey(SS_Params.ChartOption))
                            {
                                if ((SS_ChartOption)Params[SS_Params.ChartOption] == SS_ChartOption.NOTHING)
                                {
                                    Params[SS_Params.ChartOption] = ChartOption;
                                }
                            }
                            else
                            {
                                 SSHelper.addParamHelper(Params, SS_Params.ChartOption, ChartOption);
                                if (ChartOption == SS_ChartOption.LOADTEMPLATE)
                                {
                                    if (!SearchResult.Contains(SS_ChartEnum.CHARTTEMPLATE))
                                    {
                                        SearchResult.Add(SS_ChartEnum.CHARTTEMPLATE);
                                    }
                                }
                                if (SSHelper.GetModeFromCommand(SearchWords[i]) > 1)
                                {
                                    break;
                                }
                            }
                        }

                        // Linking, volume, cursor and volume-plus keywords all follow one pattern:
                        // latest wins, and the mode check can end the word loop only on the first
                        // store.
                        if (Enum.GetNames(typeof(SS_ChartLink)).Contains(Match))
                        {
                            SS_ChartLink ChartLink = (SS_ChartLink)Enum.Parse(typeof(SS_ChartLink), Match);
                            if (Params.ContainsKey(SS_Params.ChartLinking))
                            {
                                Params[SS_Params.ChartLinking] = ChartLink;
                            }
                            else
                            {
                                SSHelper.addParamHelper(Params, SS_Params.ChartLinking, ChartLink);
                                if (SSHelper.GetModeFromCommand(SearchWords[i]) > 1)
                                {
                                    break;
                                }
                            }
                        }

                        if (Enum.GetNames(typeof(SS_ChartVolume)).Contains(Match))
                        {
                            SS_ChartVolume ChartVolume = (SS_ChartVolume)Enum.Parse(typeof(SS_ChartVolume), Match);
                            if (Params.ContainsKey(SS_Params.ChartVolume))
                            {
                                Params[SS_Params.ChartVolume] = ChartVolume;
                            }
                            else
                            {
                                SSHelper.addParamHelper(Params, SS_Params.ChartVolume, ChartVolume);
                                if (SSHelper.GetModeFromCommand(SearchWords[i]) > 1)
                                {
                                    break;
                                }
                            }
                        }

                        if (Enum.GetNames(typeof(SS_ChartCursor)).Contains(Match))
                        {
                            SS_ChartCursor ChartCursor = (SS_ChartCursor)Enum.Parse(typeof(SS_ChartCursor), Match);
                            if (Params.ContainsKey(SS_Params.ChartCursor))
                            {
                                Params[SS_Params.ChartCursor] = ChartCursor;
                            }
                            else
                            {
                                SSHelper.addParamHelper(Params, SS_Params.ChartCursor, ChartCursor);
                                if (SSHelper.GetModeFromCommand(SearchWords[i]) > 1)
                                {
                                    break;
                                }
                            }
                        }

                        if (Enum.GetNames(typeof(SS_ChartVolumePlus)).Contains(Match))
                        {
                            SS_ChartVolumePlus ChartVolumePlus = (SS_ChartVolumePlus)Enum.Parse(typeof(SS_ChartVolumePlus), Match);
                            if (Params.ContainsKey(SS_Params.ChartVolumePlus))
                            {
                                Params[SS_Params.ChartVolumePlus] = ChartVolumePlus;
                            }
                            else
                            {
                                SSHelper.addParamHelper(Params, SS_Params.ChartVolumePlus, ChartVolumePlus);
                                if (SSHelper.GetModeFromCommand(SearchWords[i]) > 1)
                                {
                                    break;
                                }
                            }
                        }

                        // Tool options: once HIDETOOL or REMOVETOOL is stored it is kept; any
                        // other stored option is replaced by the latest one.
                        if (Enum.GetNames(typeof(SS_ChartToolOptions)).Contains(Match))
                        {
                            SS_ChartToolOptions ChartToolOptions = (SS_ChartToolOptions)Enum.Parse(typeof(SS_ChartToolOptions), Match);
                            if (Params.ContainsKey(SS_Params.ChartToolOptions))
                            {
                                if ((SS_ChartToolOptions)Params[SS_Params.ChartToolOptions] != SS_ChartToolOptions.HIDETOOL
                                    && (SS_ChartToolOptions)Params[SS_Params.ChartToolOptions] != SS_ChartToolOptions.REMOVETOOL)
                                {
                                    Params[SS_Params.ChartToolOptions] = ChartToolOptions;
                                }
                            }
                            else
                            {
                                SSHelper.addParamHelper(Params, SS_Params.ChartToolOptions, ChartToolOptions);
                            }

                            // Scans the whole query, words before and after this one alike, for
                            // tool names; the last tool name found becomes ChartTool. Unlike the
                            // blocks above, the mode check after the scan can end the loop even
                            // when the option was already stored.
                            if (Params.ContainsKey(SS_Params.ChartToolOptions))
                            {
                                string subWord = string.Empty;
                                for (int toolWord = 0; toolWord < SearchWords.Count(); toolWord++)
                                {
                                    // Each word gets the same upper-case, trim and keyword mapping
                                    // as in the outer loop, but its text is read through
                                    // GetWordValueFromSearchWord.
                                    subWord = SSHelper.MatchWithKeyWord(SSHelper.GetWordValueFromSearchWord(SearchWords[toolWord]).Trim().ToUpper());
                                    if (Enum.GetNames(typeof(SS_ChartTool)).Contains(subWord))
                                    {
                                        SS_ChartTool ChartToolsSub = (SS_ChartTool)Enum.Parse(typeof(SS_ChartTool), subWord);
                                        if (Params.ContainsKey(SS_Params.ChartTool))
                                        {
                                            Params[SS_Params.ChartTool] = ChartToolsSub;
                                        }
                                        else
                                        {
                                            SSHelper.addParamHelper(Params, SS_Params.ChartTool, ChartToolsSub);
                                        }
                                    }
                                }
                            }

                            if (SSHelper.GetModeFromCommand(SearchWords[i]) > 1)
                            {
                                break;
                            }
                        }

                        // A tool named directly sets ChartTool too, so the value left at the end
                        // depends on whether this block or the tool-option scan ran last.
                        if (Enum.GetNames(typeof(SS_ChartTool)).Contains(Match))
                        {
                            SS_ChartTool ChartTools = (SS_ChartTool)Enum.Parse(typeof(SS_ChartTool), Match);
                            if (Params.ContainsKey(SS_Params.ChartTool))
                            {
                                Params[SS_Params.ChartTool] = ChartTools;
                            }
                            else
                            {
                                SSHelper.addParamHelper(Params, SS_Params.ChartTool, ChartTools);
                            }
                        }

                        // Show options overwrite, then the whole query is scanned for show-option
                        // actions with the last one winning, as for tool options; the mode check
                        // here also runs on every match, not only the first.
                        if (Enum.GetNames(typeof(SS_ChartShowOptions)).Contains(Match))
                        {
                            SS_ChartShowOptions ChartShowOption = (SS_ChartShowOptions)Enum.Parse(typeof(SS_ChartShowOptions), Match);
                            if (Params.ContainsKey(SS_Params.ChartShowOption))
                            {
                                Params[SS_Params.ChartShowOption] = ChartShowOption;
                            }
                            else
                            {
                                SSHelper.addParamHelper(Params, SS_Params.ChartShowOption, ChartShowOption);
                            }
                            if (Params.ContainsKey(SS_Params.ChartShowOption))
                            {
                                string subWord = string.Empty;
                                for (int Actionword = 0; Actionword < SearchWords.Count(); Actionword++)
                                {
                                    subWord = SSHelper.MatchWithKeyWord(SSHelper.GetWordValueFromSearchWord(SearchWords[Actionword]).Trim().ToUpper());
                                    if (Enum.GetNames(typeof(SS_ChartShowOptionAction)).Contains(subWord))
                                    {
                                        SS_ChartShowOptionAction ChartShowOptionAction = (SS_ChartShowOptionAction)Enum.Parse(typeof(SS_ChartShowOptionAction), subWord);
                                        if (Params.ContainsKey(SS_Params.ChartShowOptionAction))
                                        {
                                            Params[SS_Params.ChartShowOptionAction] = ChartShowOptionAction;
                                        }
                                        else
                                        {
                                            SSHelper.addParamHelper(Params, SS_Params.ChartShowOptionAction, ChartShowOptionAction);
                                        }
                                    }
                                }
                            }
                            if (SSHelper.GetModeFromCommand(SearchWords[i]) > 1)
                            {
                                break;
                            }
                        }

                        // Zoom: a stored zoom is replaced directly unless it is RESETZOOM; when
                        // nothing is stored, or RESETZOOM is stored, the value goes through
                        // addParamHelper instead, and only that branch can end the word loop.
                        if (Enum.GetNames(typeof(SS_ChartZoom)).Contains(Match))
                        {
                            SS_ChartZoom ChartZoom = (SS_ChartZoom)Enum.Parse(typeof(SS_ChartZoom), Match);
                            if (Params.ContainsKey(SS_Params.ChartZoom) && (SS_ChartZoom)Params[SS_Params.ChartZoom] != SS_ChartZoom.RESETZOOM)
                            { 
                                Params[SS_Params.ChartZoom] = ChartZoom;
                            }
                            else
                            {
                                SSHelper.addParamHelper(Params, SS_Params.ChartZoom, ChartZoom);
                                if (SSHelper.GetModeFromCommand(SearchWords[i]) > 1)
                                {
                                    break;
                                }
                            }
                        }
                        // Alerts are kept under AlertList, latest wins; the first store can end
                        // the loop through the mode check.
                        if (Enum.GetNames(typeof(SS_ChartAlert)).Contains(Match))
                        {
                            SS_ChartAlert ChartAlert = (SS_ChartAlert)Enum.Parse(typeof(SS_ChartAlert), Match);
                            if (Params.ContainsKey(SS_Params.AlertList))
                            {
                                Params[SS_Params.AlertList] = ChartAlert;
                            }
                            else
                            {
                                SSHelper.addParamHelper(Params, SS_Params.AlertList, ChartAlert);
                                if (SSHelper.GetModeFromCommand(SearchWords[i]) > 1)
                                {
                                    break;
                                }
                            }
                        }

                        // Indicator keyword: the latest indicator is stored, then the whole query
                        // is scanned for indicator actions, so an action word anywhere in the
                        // query applies to it; the last action name found is kept.
                        if (Enum.GetNames(typeof(SS_ChartIndicators)).Contains(Match))
                        {
                            SS_ChartIndicators ChartIndicators = (SS_ChartIndicators)Enum.Parse(typeof(SS_ChartIndicators), Match);
                            if (Params.ContainsKey(SS_Params.Indicators))
                            {
                                Params[SS_Params.Indicators] = ChartIndicators;
                            }
                            else
                            {
                                SSHelper.addParamHelper(Params, SS_Params.Indicators, ChartIndicators);
                            }
                            if (Params.ContainsKey(SS_Params.Indicators))
                            {
                                string subWord = string.Empty;
                                for (int Indicatorsword = 0; Indicatorsword < SearchWords.Count(); Indicatorsword++)
                                {
                                    subWord = SSHelper.MatchWithKeyWord(SSHelper.GetWordValueFromSearchWord(SearchWords[Indicatorsword]).Trim().ToUpper());
                                    if (Enum.GetNames(typeof(SS_ChartIndicatorsAction)).Contains(subWord))
                                    {
                                        SS_ChartIndicatorsAction ChartIndicatorsAction = (SS_ChartIndicatorsAction)Enum.Parse(typeof(SS_ChartIndicatorsAction), subWord);
                                        if (Params.ContainsKey(SS_Params.IndicatorsAction))
                                        {
                                            Params[SS_Params.IndicatorsAction] = ChartIndicatorsAction;
                                        }
                                        else
                                        {
                                            SSHelper.addParamHelper(Params, SS_Params.IndicatorsAction, ChartIndicatorsAction);
                                        }
                                    }
                                }
                            }
                            if (SSHelper.GetModeFromCommand(SearchWords[i]) > 1)
                            {
                                break;
                            }
                        }

                        // A directly matched action replaces a stored NONE; in every other case it
                        // goes through addParamHelper.
                        if (Enum.GetNames(typeof(SS_ChartIndicatorsAction)).Contains(Match))
                        {
                            SS_ChartIndicatorsAction ChartIndicatorsAction = (SS_ChartIndicatorsAction)Enum.Parse(typeof(SS_ChartIndicatorsAction), Match);
                            if (Params.ContainsKey(SS_Params.IndicatorsAction) && (SS_ChartIndicatorsAction)Params[SS_Params.IndicatorsAction] == SS_ChartIndicatorsAction.NONE)
                            {
                                Params[SS_Params.IndicatorsAction] = ChartIndicatorsAction;
                            }
                            else
                            {
                                SSHelper.addParamHelper(Params, SS_Params.IndicatorsAction, ChartIndicatorsAction);
                            }
                            // NONE also seeds ALLINDICATOR while the panel is still empty, so a
                            // query whose first panel-relevant word is that action shows the
                            // indicator list.
                            if (ChartIndicatorsAction == SS_ChartIndicatorsAction.NONE)
                            {
                                if (SearchResult.Count() == 0)
                                {
                                    SearchResult.Add(SS_ChartEnum.ALLINDICATOR);
                                }
                            }
                        }

                        // Chart book keyword: latest wins and the first store can end the loop;
                        // the book kind is turned into a ChartBookType after the loop.
                        if (Enum.GetNames(typeof(SS_ChartBook)).Contains(Match))
                        {
                            SS_ChartBook ChartBook = (SS_ChartBook)Enum.Parse(typeof(SS_ChartBook), Match);
                            if (Params.ContainsKey(SS_Params.ChartBook))
                            {
                                Params[SS_Params.ChartBook] = ChartBook;
                            }
                            else
                            {
                                SSHelper.addParamHelper(Params, SS_Params.ChartBook, ChartBook);
                                if (SSHelper.GetModeFromCommand(SearchWords[i]) > 1)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    // A named indicator with no action word anywhere in the query is treated as
                    // adding a study.
                    if (Params.ContainsKey(SS_Params.Indicators))
                    {
                        if (!Params.ContainsKey(SS_Params.IndicatorsAction))
                        {
                            SSHelper.addParamHelper(Params, SS_Params.IndicatorsAction, SS_ChartIndicatorsAction.ADDSTUDY);
                        }
                    }

                    // Resolves which book to open. For NEWCHARTBOOK, query words are matched
                    // case-insensitively first against predefined booklets (type PREDEFINE, value
                    // the booklet object), then, only if none matched, against saved booklet names
                    // (type SAVEDMW, value the upper-cased word).
                    if (Params.ContainsKey(SS_Params.ChartBook))
                    {
                        SS_ChartBook BookTypeEnum = (SS_ChartBook)Params[SS_Params.ChartBook];
                        switch (BookTypeEnum)
                        {
                            case SS_ChartBook.NEWCHARTBOOK:
                                if (!Params.ContainsKey(SS_Params.ChartBookName)) 
                                {
                                    ChartBooklet ChartBookletType = null;
                                    for (int BookWord = 0; BookWord < SearchWords.Count(); BookWord++)
                                    {
                                        // The booklet query runs twice per word, once to test and
                                        // once to fetch; both sides are upper-cased, so case
                                        // differences between the word and the booklet name do not
                                        // matter.
                                        if (SSHelper.GetChartBooklets().Where(d => d.BookletName.ToUpper() == SSHelper.GetWordValueFromSearchWord(SearchWords[BookWord]).ToUpper()).Any())
                                        {
                                            ChartBookletType = SSHelper.GetChartBooklets().Where(d => d.BookletName.ToUpper() == SSHelper.GetWordValueFromSearchWord(SearchWords[BookWord]).ToUpper()).FirstOrDefault();
                                            // A later matching word replaces both name and type,
                                            // so the last predefined booklet named in the query is
                                            // the one used.
                                            if (Params.ContainsKey(SS_Params.ChartBookName))
                                            {
                                                Params[SS_Params.ChartBookName] = ChartBookletType;
                                                Params[SS_Params.ChartBookType] = SS_ChartBookType.PREDEFINE;
                                            }
                                            else
                                            {
                                                SSHelper.addParamHelper(Params, SS_Params.ChartBookName, ChartBookletType);
                                                SSHelper.addParamHelper(Params, SS_Params.ChartBookType, SS_ChartBookType.PREDEFINE);
                                            }
                                        }
                                    }
                                }
                                if (!Params.ContainsKey(SS_Params.ChartBookName))
                                {
                                    List<string> ChartBookNames = SSHelper.GetAllChartBookletNames();
                                    for (int BookWord = 0; BookWord < SearchWords.Count(); BookWord++)
                                    {
                                        if (ChartBookNames.Any(d => d.ToUpper() == SSHelper.GetWordValueFromSearchWord(SearchWords[BookWord]).ToUpper()))
                                        {
                                            if (Params.ContainsKey(SS_Params.ChartBookName))
                                            {
                                                // The saved name is stored as the upper-cased query
                                                // word, not in the booklet's own spelling; again the
                                                // last matching word wins.
                                                Params[SS_Params.ChartBookName] = SSHelper.GetWordValueFromSearchWord(SearchWords[BookWord]).ToUpper();
                                                Params[SS_Params.ChartBookType] = SS_ChartBookType.SAVEDMW;
                                            }
                                            else
                                            {
                                                SSHelper.addParamHelper(Params, SS_Params.ChartBookName, SSHelper.GetWordValueFromSearchWord(SearchWords[BookWord]).ToUpper());
                                                SSHelper.addParamHelper(Params, SS_Params.ChartBookType, SS_ChartBookType.SAVEDMW);
                                            }
                                        }
                                    }
                                }
                                break;
                            // Favourite books need no name, so only the type is set.
                            case SS_ChartBook.FAVORITECHARTBOOK:
                                SSHelper.addParamHelper(Params, SS_Params.ChartBookType, SS_ChartBookType.FAVOURITE);
                                break;
                        }
                        // Any book request that resolved no name, other than favourites, falls
                        // back to LASTVIEWED; this covers an unmatched NEWCHARTBOOK and every
                        // other SS_ChartBook value.
                        if (!Params.ContainsKey(SS_Params.ChartBookName) && (BookTypeEnum != SS_ChartBook.FAVORITECHARTBOOK))
                        {
                            SSHelper.addParamHelper(Params, SS_Params.ChartBookType, SS_ChartBookType.LASTVIEWED);
                        }
                    }

                    // Chart-button override: when the view has search results and its module list
                    // holds a CHART command carrying a ChartParamInfo with a non-blank button
                    // type, that command is stored as ChartTemplate and decides the load mode and
                    // input command.
                    if (SmartSearchView != null)
                    {
                        if (SSHelper.GetSearchResult(SmartSearchView).Count > 0)
                        {
                            if (SSHelper.ContainsCommands(SmartSearchView.SearchModuleList, SS_Modules.CHART))
                            {
                                ChartParamInfo ChartParamForLoading = SSHelper.GetCommands(SmartSearchView.SearchModuleList, SS_Modules.CHART) as ChartParamInfo;
                                if (ChartParamForLoading != null)
                                {
                                    if (!string.IsNullOrWhiteSpace(SSHelper.GetChartButtonType(ChartParamForLoading)))
                                    {
                                        // If a chart option was parsed, everything gathered so far
                                        // is discarded, including scrip, interval and indicator
                                        // params, and only LOADTEMPLATE is kept before the
                                        // template is added.
                                        if (Params.ContainsKey(SS_Params.ChartOption))
                                        {
                                            Params.Clear();
                                            SSHelper.addParamHelper(Params, SS_Params.ChartOption, SS_ChartOption.LOADTEMPLATE);
                                        }
                                        SSHelper.addParamHelper(Params, SS_Params.ChartTemplate, ChartParamForLoading);
                                        // LOADCHARTBYNAME loads a saved chart, while LOADTEMPLATE
                                        // and LOADTEMPLATEBYNAME load a template; any other button
                                        // type keeps the template param but sets no load mode and
                                        // no command.
                                        switch (SSHelper.GetChartButtonEnumType(ChartParamForLoading))
                                        {
                                            case SS_ChartOption.LOADCHARTBYNAME:
                                                SSHelper.addParamHelper(Params, SS_Params.ChartLoadByName, SS_ChartLoadOptionByName.SAVEDCHART);
                                                SSHelper.SetSSInput(SsInput.Command, SS_Command.LOADCHART);
                                                break;
                                            case SS_ChartOption.LOADTEMPLATE:
                                            case SS_ChartOption.LOADTEMPLATEBYNAME:
                                                SSHelper.addParamHelper(Params, SS_Params.ChartLoadByName, SS_ChartLoadOptionByName.TEMPLATE);
                                                SSHelper.SetSSInput(SsInput.Command, SS_Command.LOADTEMPLATE);
                                                break;
                                            default:
                                                break;
                                        }
                                        // Only a template load adds the template section to the
                                        // panel; a saved-chart load leaves the panel as it is.
                                        if (Params.ContainsKey(SS_Params.ChartLoadByName))
                                        {
                                            if (!SearchResult.Contains(SS_ChartEnum.CHARTTEMPLATE))
                                            {
                                                if ((SS_ChartLoadOptionByName)Params[SS_Params.ChartLoadByName] == SS_ChartLoadOptionByName.TEMPLATE)
                                                {
                                                    SearchResult.Add(SS_ChartEnum.CHARTTEMPLATE);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Derived panel sections: each is appended only if absent, after whatever
                    // keywords and the chart button added, so these come last in the list.
                    // Example: a query naming only a chart type ends with a panel holding just
                    // CHARTTYPE.
                    if (!SearchResult.Contains(SS_ChartEnum.ALLINDICATOR))
                    {
                        // The indicator list needs both an indicator and an action in Params.
                        if (Params.ContainsKey(SS_Params.IndicatorsAction))
                        {
                            if (Params.ContainsKey(SS_Params.Indicators))
                            {
                                SearchResult.Add(SS_ChartEnum.ALLINDICATOR);
                            }
                        }
                    }
                    // Any period alias stored under YearInterval brings in the interval section;
                    // days, minutes and custom intervals do not.
                    if (!SearchResult.Contains(SS_ChartEnum.CHARTINTERVAL))
                    {
                        if (Params.ContainsKey(SS_Params.YearInterval))
                        {
                            SearchResult.Add(SS_ChartEnum.CHARTINTERVAL);
                        }
                    }
                    // A parsed chart type brings in the chart-type section even when no CHART
                    // keyword opened the panel.
                    if (!SearchResult.Contains(SS_ChartEnum.CHARTTYPE))
                    {
                        if (Params.ContainsKey(SS_Params.ChartType))
                        {
                            SearchResult.Add(SS_ChartEnum.CHARTTYPE);
                        }
                    }
                    // The panel list is published only when non-empty, so a missing
                    // ChartSuggestionPanel means no sections. With a graph keyword and a selected
                    // market watch item the recent-charts section is dropped before publishing.
                    if (SearchResult.Count() > 0)
                    {
                        if (Params.ContainsKey(SS_Params.Chart))
                        {
                            if (Params.ContainsKey(SS_Params.MarketWatchItems))
                            {
                                if (SearchResult.Contains(SS_ChartEnum.RESENTCHART))
                                {
                                    SearchResult.Remove(SS_ChartEnum.RESENTCHART);
                                }
                            }
                        }
                        // Order in the published list: keyword and button sections first, then
                        // ALLINDICATOR, CHARTINTERVAL and CHARTTYPE as they apply.
                        SSHelper.addParamHelper(Params, SS_Params.ChartSuggestionPanel, SearchResult);
                    }
                }
            }
            catch (Exception Ex)
            {
                // Logs the exception with its stack trace and swallows it, so Params may hold a
                // partial result.
                SSUtility.Log(SSHelper.AppendStackTrace(Ex), LogType.Exception);
            }
            // The same instance is returned in every case, including empty input and after an
            // exception.
            return this;
        }

        /// <summary>
        /// Reports whether the last parse found a parameter a module needs, by substring match on
        /// the module name. Checks run in the order written and the first satisfied one returns
        /// true, so a name containing several phrases can be satisfied by any of them; everything
        /// else, including names matching no phrase, returns false.
        /// </summary>
        public bool IsCommandParamExists(CommandDetails commandDetails)
        {
            if (commandDetails.ModuleName.Contains("Chart Indicators"))
            {
                if (Params.ContainsKey(SS_Params.Indicators))
                {
                    return true;
                }
            }
            // Any of the four interval params counts, so a day, minute, period or custom interval
            // all satisfy this module.
            if (commandDetails.ModuleName.Contains("Chart Interval"))
            {
                if (Params.ContainsKey(SS_Params.NoOfDays) || Params.ContainsKey(SS_Params.Interval) ||
                    Params.ContainsKey(SS_Params.YearInterval) || Params.ContainsKey(SS_Params.CustomInterval))
                {
                    return true;
                }
            }
            // A "Chart Linking" name is satisfied here by an indicator param; the same name also
            // contains "Chart Link", which is tested further down against ChartLinking.
            if (commandDetails.ModuleName.Contains("Chart Linking"))
            {
                if (Params.ContainsKey(SS_Params.Indicators))
                {
                    return true;
                }
            }
            if (commandDetails.ModuleName.ToUpper().Contains("Chart ShowOptions"))
            {
                if (Params.ContainsKey(SS_Params.ChartTool))
                {
                    return true;
                }
            }
            if (commandDetails.ModuleName.Contains("Chart Interval Year"))
            {
                if (Params.ContainsKey(SS_Params.YearInterval))
                {
                    return true;
                }
            }
            // Clock-time and day-count modules accept only NoOfDays or Interval, the two values
            // filled from non-keyword interval text.
            if (commandDetails.ModuleName.Contains("Chart Intervals Clock Time") || commandDetails.ModuleName.Contains("Chart Intervals for Days"))
            {
                if (Params.ContainsKey(SS_Params.NoOfDays) || Params.ContainsKey(SS_Params.Interval))
                {
                    return true;
                }
            }
            // Satisfied by any stored chart type, whichever word set it.
            if (commandDetails.ModuleName.Contains("Chart Type"))
            {
                if (Params.ContainsKey(SS_Params.ChartType))
                {
                    return true;
                }
            }
            if (commandDetails.ModuleName.Contains("Chart Link"))
            {
                if (Params.ContainsKey(SS_Params.ChartLinking))
                {
                    return true;
                }
            }
            // Predefined templates only need some chart option, whatever its value, including
            // NOTHING.
            if (commandDetails.ModuleName.Contains("Chart - Predefined Chart Templates"))
            {
                if (Params.ContainsKey(SS_Params.ChartOption))
                {
                    return true;
                }
            }
            // Show Options modules accept either a show-option action or a chosen tool, tested one
            // after the other.
            if (commandDetails.ModuleName.Contains("Chart Show Options"))
            {
                if (Params.ContainsKey(SS_Params.ChartShowOptionAction))
                {
                    return true;
                }
            }
            if (commandDetails.ModuleName.Contains("Chart Show Options"))
            {
                if (Params.ContainsKey(SS_Params.ChartTool))
                {
                    return true;
                }
            }
            
            return false;
        }

        /// <summary>
        /// Tests the upper-cased raw word, not the MatchWithKeyWord result, against each keyword
        /// dictionary in turn and returns true on the first hit. No trimming is applied, so a word
        /// with surrounding spaces matches only a key that has them too.
        /// </summary>
        public bool chkChartKeyWords(SearchWord searchWord)
        {
            if (SS_ChartTypeDictionary.ContainsKey(searchWord.Word.ToUpper()))
            {
                return true;
            }
            if (SS_ChartOptionDictionary.ContainsKey(searchWord.Word.ToUpper()))
            {
                return true;
            }
            if (SS_ChartLinkDictionary.ContainsKey(searchWord.Word.ToUpper()))
            {
                return true;
            }
            if (SS_ChartVolumeDictionary.ContainsKey(searchWord.Word.ToUpper()))
            {
                return true;
            }
            if (SS_ChartVolumePlusDictionary.ContainsKey(searchWord.Word.ToUpper()))
            {
                return true;
            }
            if (SS_ChartToolDictionary.ContainsKey(searchWord.Word.ToUpper()))
            {
                return true;
            }
            if (SS_ChartShowOptionsDictionary.ContainsKey(searchWord.Word.ToUpper()))
            {
                return true;
            }
            if (SS_ChartScripDictionary.ContainsKey(searchWord.Word.ToUpper()))
            {
                return true;
            }
            if (SS_ChartBookDictionary.ContainsKey(searchWord.Word.ToUpper()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false for every input; the word list is not examined.
        /// </summary>
        public bool IsExixtsInModule(List<SearchWord> searchWord)
        {
            return false;
        }

        /// <summary>
        /// Clears the parsed parameters only; SearchResult and the keyword dictionaries are left as
        /// they are, and a later SearchParams call clears and refills both collections anyway.
        /// </summary>
        public void Dispose()
        {
            Params.Clear();
        }
    }

}
