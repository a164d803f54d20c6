/*
 * Builds the item lists that the smart search shows, and converts news and event records into
 * search result objects. GetSearchResults picks a source by module (market watch scrip names,
 * chart settings, indicators or chart templates) and wraps each entry in a model that implements
 * ISearchResult. Some modules narrow the list to a single entry when matching search parameters
 * are given. HasSmartTextChanged passes typed text to the smart search form on the UI dispatcher
 * as a new request. The four Refine methods copy selected fields from news, corporate action,
 * earnings and macro event records into their search models, and every method catches and logs its
 * own exceptions through the shared logger rather than rethrowing.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.NewsandEventsNew;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using System.Collections;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.SmartSearch;
using Pelralix.TradeTiger.TraderLibrary;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        #region SmartSearch

        /// <summary>
        /// Returns a fully built list, not a lazy sequence, so callers can enumerate it more than
        /// once. Only the interval, chart type and present indicator modules read searchparams; for
        /// them a null dictionary or a missing key means the whole list is returned.
        /// </summary>
        private IEnumerable<ISearchResult> GetSearchResults(SS_Modules searchModules, Dictionary<SS_Params, object> searchparams = null)
        {
            // Created before the try so that the catch block can return whatever was added before
            // a failure, giving callers a partial list instead of null.
            var query = new List<ISearchResult>();
            try
            {
                // Each module fills query from its own static or login-based source, and the
                // results are rebuilt on every call, so changes in those sources show up on the
                // next search.
                switch (searchModules)
                {
                    case SS_Modules.MARKETWATCH:
                        {
                            // Each scrip name in the shared constant list becomes one market watch
                            // result, in list order.
                            foreach (var scripname in Constants.listForGMWData)
                            {
                                query.Add(new SS_MarketWatchModel { ScripName = scripname });
                            }
                            break;
                        }
                    case SS_Modules.FavouritesMarketWatch:
                        {
                            // Reads the logged-in client's local watch list, so these results
                            // follow the current user's favourites rather than the shared list
                            // used above.
                            var public_client = TradeTigerAppHelper.LogininfoData;
                            foreach (var scripname in public_client.LocalMktWatchList)
                            {
                                query.Add(new SS_MarketWatchModel { ScripName = scripname });
                            }
                            break;
                        }
                    // With no interval parameter, control reaches the loop that adds every entry
                    // of lstPeriods. With one, at most a single entry is added before the method
                    // leaves the switch.
                    case SS_Modules.IntervalSetting:
                        {
                            var lstPeriods = new List<string>();
                            string strPeriod = string.Empty;
                            if (searchparams != null && searchparams.ContainsKey(SS_Params.IntervalSetting_Interval))
                            {
                                // Unboxing requires the parameter to hold an SS_DaysMinutesAlias
                                // value (or its underlying integer type). Any other type throws
                                // InvalidCastException, which the outer catch logs before
                                // returning the list built so far. An alias with no case here
                                // leaves strPeriod empty.
                                switch ((SS_DaysMinutesAlias)searchparams[SS_Params.IntervalSetting_Interval])
                                {
                                    case SS_DaysMinutesAlias.Day:
                                        strPeriod = WinFormChartConstant.GraphIntervalType.Weekly.ToString();
                                        break;
                                    case SS_DaysMinutesAlias.Hours:
                                        strPeriod = WinFormChartConstant.GraphIntervalType.Quaterly.ToString();
                                        break;
                                    case SS_DaysMinutesAlias.HalfDay:
                                        strPeriod = WinFormChartConstant.GraphIntervalType.Halfyearly.ToString();
                                        break;
                                    case SS_DaysMinutesAlias.MINUTES:
                                        strPeriod = WinFormChartConstant.GraphIntervalType.Monthly.ToString();
                                        break;
                                    case SS_DaysMinutesAlias.OneMinute:
                                        strPeriod = WinFormChartConstant.GraphIntervalType.Thricely.ToString();
                                        break;
                                    case SS_DaysMinutesAlias.Seconds:
                                        strPeriod = WinFormChartConstant.GraphIntervalType.Yearly.ToString();
                                        break;
                                    case SS_DaysMinutesAlias.OneSecond:
                                        strPeriod = WinFormChartConstant.GraphIntervalType.Daily.ToString();
                                        break;
                                }
                                // The mapped name is added only when it is already a member of
                                // lstPeriods, so the filtered result can never contain a value
                                // outside the full list.
                                if (lstPeriods.Contains(strPeriod))
                                {
                                    query.Add(new SS_ChartGeneralModel { Value = strPeriod });
                                }
                                // This break leaves the switch, not just the if block, so the
                                // unfiltered loop below is skipped whenever an interval parameter
                                // was supplied.
                                break;
                            }
                            for (int i = 0; i < lstPeriods.Count; i++)
                            {
                                query.Add(new SS_ChartGeneralModel { Value = lstPeriods[i] });
                            }
                            break;
                        }
                    // Follows the same pattern as the interval module: the full chart type list
                    // when there is no parameter, or at most one matching entry when there is one.
                    case SS_Modules.ChartTypeSetting:
                        {
                            var lstChartsTypes = new List<string>();
                            string strCharttype = string.Empty;
                            if (searchparams != null && searchparams.ContainsKey(SS_Params.ChartTypeSetting_ChartType))
                            {
                                // The cast throws for a value that is not an SS_ChartType, and a
                                // member without a case leaves strCharttype empty.
                                switch ((SS_ChartType)searchparams[SS_Params.ChartTypeSetting_ChartType])
                                {
                                    case SS_ChartType.Candlestick:
                                        strCharttype = WinFormChartConstant.ChartType.Candlestick.ToString();
                                        break;
                                    case SS_ChartType.Hollow:
                                        strCharttype = WinFormChartConstant.ChartType.Hollow.ToString();
                                        break;
                                    case SS_ChartType.LINE:
                                        strCharttype = WinFormChartConstant.ChartType.Line.ToString();
                                        break;
                                    case SS_ChartType.OHLC:
                                        strCharttype = WinFormChartConstant.ChartType.OCHL.ToString();
                                        break;
                                    case SS_ChartType.Step:
                                        strCharttype = WinFormChartConstant.ChartType.Step.ToString();
                                        break;
                                }
                                // The membership test and the added value both use
                                // strCharttype.IsProperCase(), so the stored value has exactly the
                                // form that was matched against lstChartsTypes.
                                if (lstChartsTypes.Contains(strCharttype.IsProperCase()))
                                {
                                    query.Add(new SS_ChartGeneralModel { Value = strCharttype.IsProperCase() });
                                }
                                // As in the interval module, this break exits the switch, so the
                                // loop that copies the full list runs only when no chart type
                                // parameter was given.
                                break;
                            }
                            for (int i = 0; i < lstChartsTypes.Count; i++)
                            {
                                query.Add(new SS_ChartGeneralModel { Value = lstChartsTypes[i] });
                            }
                            break;
                        }
                    case SS_Modules.LastUsedIndicators:
                        {
                            // Each recent study supplies its DisplayName for display, while the
                            // study object itself is kept as IndicatorName.
                            foreach (var indicator in WinFormChartConstant.lstLastFourStudies)
                            {
                                query.Add(new SS_ChartIndicatorModel { IndicatorDisplayName = indicator.DisplayName, IndicatorName = indicator });
                            }
                            break;
                        }
                    case SS_Modules.PresentIndicators:
                        {
                            // Starts from every entry of the present indicator collection, taking
                            // the key as the display name and the value as the indicator. This
                            // full list is what the caller gets unless the add-indicator filter
                            // below replaces it.
                            var presentIndicators = WinFormChartConstant.PresentIndicators;
                            foreach (DictionaryEntry item in presentIndicators)
                            {
                                query.Add(
                                      new SS_ChartIndicatorModel
                                      {
                                          IndicatorDisplayName = Utility.ToStringOrEmpty(item.Key),
                                          IndicatorName = item.Value
                                      });
                            }
                            // Both the name key and the action key must be present; if either is
                            // missing, the full list built above is returned unchanged.
                            if (searchparams != null && searchparams.ContainsKey(SS_Params.PresentIndicators_Name) && searchparams.ContainsKey(SS_Params.PresentIndicators_Action))
                            {
                                // Any action other than AddIndicator keeps the full list and exits
                                // the switch.
                                if ((SS_ChartIndicatorsAction)searchparams[SS_Params.PresentIndicators_Action] != SS_ChartIndicatorsAction.AddIndicator)
                                {
                                    break;
                                }
                                var indicator = string.Empty;
                                // From here on the result holds at most one item: the entry for
                                // the requested indicator, or nothing if that indicator is not
                                // present.
                                query.Clear();
                                // This fallback text is used only when the switch below has no
                                // case for the requested indicator.
                                indicator = Utility.ToStringOrEmpty(searchparams[SS_Params.PresentIndicators_Name]);
                                // Each case replaces the fallback with the key used for that
                                // indicator in the present indicator collection. The parameter
                                // must hold an SS_ChartIndicators value; otherwise the cast
                                // throws, and because query was just cleared, the outer catch
                                // returns an empty list.
                                switch ((SS_ChartIndicators)searchparams[SS_Params.PresentIndicators_Name])
                                {
                                    case SS_ChartIndicators.Accumulative_Swing_Index:
                                        indicator = "LRS=ACCUMULATIVESWING";
                                        break;
                                    case SS_ChartIndicators.DCR:
                                        indicator = "LRS=DAILY";
                                        break;
                                    case SS_ChartIndicators.MAXWEEK52:
                                        indicator = "LRS=52W";
                                        break;
                                    case SS_ChartIndicators.MAXWEEK25:
                                        indicator = "LRS=25W";
                                        break;
                                    case SS_ChartIndicators.MAXWEEK12:
                                        indicator = "LRS=12W";
                                        break;
                                    case SS_ChartIndicators.MAX_1Y:
                                        indicator = "LRS=1Y";
                                        break;
                                    case SS_ChartIndicators.MAX_6M:
                                        indicator = "LRS=6M";
                                        break;
                                    case SS_ChartIndicators.MAX_3M:
                                        indicator = "LRS=3M";
                                        break;
                                    case SS_ChartIndicators.MAX_1M:
                                        indicator = "LRS=1M";
                                        break;
                                    case SS_ChartIndicators.MACD:
                                        indicator = "LRS=MACD";
                                        break;
                                    case SS_ChartIndicators.EMA:
                                        indicator = "LRS=EXPMOVAVE";
                                        break;
                                    case SS_ChartIndicators.MIN_1Y:
                                        indicator = "LRS=MIN1Y";
                                        break;
                                    case SS_ChartIndicators.MIN_25W:
                                        indicator = "LRS=MIN25W";
                                        break;
                                    case SS_ChartIndicators.MAX_12W:
                                        indicator = "LRS=MIN12W";
                                        break;
                                    case SS_ChartIndicators.MIN_52W:
                                        indicator = "LRS=MIN52W";
                                        break;
                                    case SS_ChartIndicators.MIN_6M:
                                        indicator = "LRS=MIN6M";
                                        break;
                                    case SS_ChartIndicators.MIN_3M:
                                        indicator = "LRS=MIN3M";
                                        break;
                                    case SS_ChartIndicators.MIN_1M:
                                        indicator = "LRS=MIN1M";
                                        break;
                                    case SS_ChartIndicators.NVI:
                                        indicator = "LRS=NEGATIVEVOLUMEINDEX";
                                        break;

                                    case SS_ChartIndicators.PPO:
                                        indicator = "LRS=PRICEPERCENTAGEOSCILLATOR";
                                        break;
                                    case SS_ChartIndicators.Reg_Slope:
                                        indicator = "LRS=REGRESIONSLOPE";
                                        break;
                                    case SS_ChartIndicators.ROC:
                                        indicator = "LRS=ROC";
                                        break;
                                    case SS_ChartIndicators.RSI:
                                        indicator = "LRS=RSI";
                                        break;
                                    case SS_ChartIndicators.PVI:
                                        indicator = "LRS=POSITIVEVOLUMEINDEX";
                                        break;
                                    case SS_ChartIndicators.SMA:
                                        indicator = "LRS=SAMPLEMOVAVE";
                                        break;
                                    case SS_ChartIndicators.SAR:
                                        indicator = "LRS=PARABOLICSART";
                                        break;

                                    case SS_ChartIndicators.SD:
                                        indicator = "LRS=STANDARDDEVIATIONS";
                                        break;
                                    case SS_ChartIndicators.Stochstics:
                                        indicator = "LRS=STOCSLOWSLOW";
                                        break;
                                    case SS_ChartIndicators.Swing_Index:
                                        indicator = "LRS=SWINGINDEX";
                                        break;
                                    case SS_ChartIndicators.TMA:
                                        indicator = "LRS=TRIANGULARMOVAVE";
                                        break;
                                    case SS_ChartIndicators.Volume_Chart:
                                        indicator = "LRS=VOLUMECHART";
                                        break;
                                    case SS_ChartIndicators.VMA:
                                        indicator = "LRS=VARIALBELLINE";
                                        break;
                                    case SS_ChartIndicators.VIDYA:
                                        indicator = "LRS=VARIABLEINDREX";
                                        break;
                                    case SS_ChartIndicators.VR:
                                        indicator = "LRS=VOLUMERATIO";
                                        break;
                                    case SS_ChartIndicators.AccumulationDistribution:
                                        indicator = "LRS=ACCUMULATION/DISTRIBUTION";
                                        break;
                                    case SS_ChartIndicators.AverageDirectionalMovementIndex:
                                        indicator = "LRS=AVERAGEDIRECTIONALINDEX";
                                        break;
                                    case SS_ChartIndicators.AverageTrueRange:
                                        indicator = "LRS=AVERAGETRUERANGE";
                                        break;
                                    case SS_ChartIndicators.BB:
                                        indicator = "LRS=BOLLINGERBANDS";
                                        break;
                                    case SS_ChartIndicators.CCI:
                                        indicator = "LRS=COMMODITYCHANNELINDEX";
                                        break;
                                    case SS_ChartIndicators.ChaikinMoneyFlow:
                                        indicator = "LRS=CHAIKINMONEYFLOW";
                                        break;
                                    case SS_ChartIndicators.ChaikinOscillator:
                                        indicator = "LRS=CHAIKINOSCILLATOR";
                                        break;
                                    case SS_ChartIndicators.ChaikinVolatility:
                                        indicator = "LRS=CHAIKINVOLATILITY";
                                        break;
                                    case SS_ChartIndicators.ChandeMomentumOscillator:
                                        indicator = "LRS=CHANDEDMOMENTUMOSCILLATOR";
                                        break;
                                    case SS_ChartIndicators.FourTickIndex:
                                        indicator = "LRS=FOURTICK$EX";
                                        break;
                                    case SS_ChartIndicators.ForceIndex:
                                        indicator = "LRS=FORCEINDEX";
                                        break;
                                    case SS_ChartIndicators.HighestHigh:
                                        indicator = "LRS=HIGHESTHIGH";
                                        break;
                                    case SS_ChartIndicators.HighMinusLow:
                                        indicator = "LRS=HIGHMINUSLOW";
                                        break;
                                    case SS_ChartIndicators.Intraday_Intensity_Index:
                                        indicator = "LRS=INTRADAYINITENSITYINDEX";
                                        break;
                                    case SS_ChartIndicators.LowestLow:
                                        indicator = "LRS=LOWESTLOW";
                                        break;
                                }
                                // A key that is not in the collection leaves the switch with the
                                // cleared list, so the caller sees no results rather than the full
                                // list.
                                if (!presentIndicators.ContainsKey(indicator)) { break; }
                                // For example, with name RSI and action AddIndicator, indicator
                                // becomes "LRS=RSI". If the collection holds that key, the single
                                // result has "LRS=RSI" as IndicatorName and the stored value,
                                // passed through Utility.ToStringOrEmpty, as its display name.
                                query.Add(new SS_ChartIndicatorModel { IndicatorDisplayName = Utility.ToStringOrEmpty(presentIndicators[indicator]), IndicatorName = indicator });
                            }
                            break;
                        }
                    case SS_Modules.ChartTemplateLayout:
                        {
                            // Horizontal templates are added before vertical ones. Each keeps its
                            // dictionary key as the name and its value as the path, and is tagged
                            // with its layout type so that both sets can share one list.
                            foreach (KeyValuePair<string, string> item in WinFormChartConstant.HTemplate)
                            {
                                query.Add(new SS_ChartTemplateModel { TemplateType = SS_ChartTemplateType.H, TemplateName = item.Key, TemplatePath = item.Value });
                            }
                            foreach (KeyValuePair<string, string> item in WinFormChartConstant.VTemplate)
                            {
                                query.Add(new SS_ChartTemplateModel { TemplateType = SS_ChartTemplateType.V, TemplateName = item.Key, TemplatePath = item.Value });
                            }
                            break;
                        }
                    // This module, like any module without a case, yields an empty list rather
                    // than null.
                    case SS_Modules.MenuIgnite:
                        {

                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
                return query;
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace under the method name; the return below still
                // hands back any items added before the exception.
                Logger.Logger.Instance.Error("GetSearchResults : " + ex.Message + " : " + ex.StackTrace);
                return query;
            }
        }

        /// <summary>
        /// Called with the current search text. It returns nothing and reports failure only through
        /// the log.
        /// </summary>
        private void HasSmartTextChanged(string value)
        {
            try
            {
                // Dispatcher.Invoke runs the lambda synchronously on the UI thread, so the calling
                // thread waits until the request has been appended. Exceptions thrown inside the
                // lambda are raised again on this thread and land in the catch below.
                App.Current.Dispatcher.Invoke(() =>
                {
                    StringBuilderRequest builderRequest = new StringBuilderRequest();
                    builderRequest.SearchText = value;
                    // Each call appends a new request carrying the text, so the form's
                    // StringRequest collection receives one entry per change, in call order.
                    frmSmartSearch.Instance.StringRequest.Add(builderRequest);
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error("HasSmartTextChanged : " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Copies the link, date, source and headline of each news record into a news search
        /// result, one result per input in input order.
        /// </summary>
        private List<ISearchResult> RefineNos(IEnumerable<NewsModel> news)
        {
            try
            {
                var query = new List<ISearchResult>();
                // A null sequence makes foreach throw, so null input ends in the catch and a null
                // return rather than an empty list.
                foreach (var s in news)
                {
                    query.Add(new SS_NewsModel { Url = s.Url, NewsDate = s.NewsDate, Source = s.Source, Headline = s.Headline });
                }
                return query;
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error("RefineNos : " + ex.Message + " : " + ex.StackTrace);
                // Unlike GetSearchResults, the Refine methods return null on failure instead of a
                // partial list, so callers must check for null before using the result.
                return null;
            }
        }
        /// <summary>
        /// Keeps only the ratio, ex-date and action of each corporate action record; no other
        /// fields are carried into the result.
        /// </summary>
        private List<ISearchResult> RefineCA(IEnumerable<CorporateActionsModel> ca)
        {
            try
            {
                var query = new List<ISearchResult>();
                // One result is produced per record in input order, so an empty input gives an
                // empty list rather than null.
                foreach (var s in ca)
                {
                    query.Add(new SS_CorporateActionsModel { Ratio = s.Ratio, ExDate = s.ExDate, Action = s.Action });
                }
                return query;
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error("RefineCA : " + ex.Message + " : " + ex.StackTrace);
                // Null here means the conversion failed, for example on null input. An empty input
                // gives an empty list instead.
                return null;
            }
        }
        /// <summary>
        /// Each earnings record becomes a result holding only its date and quarter, in input order.
        /// </summary>
        private List<ISearchResult> RefineEarning(IEnumerable<EarningModel> earning)
        {
            try
            {
                var query = new List<ISearchResult>();
                foreach (var s in earning)
                {
                    query.Add(new SS_EarningsModel { EarningsDate = s.EarningsDate, Quarter = s.Quarter });
                }
                return query;
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error("RefineEarning : " + ex.Message + " : " + ex.StackTrace);
                // Returns null on failure, in line with the other Refine methods, so callers can
                // treat null as an error here as well.
                return null;
            }
        }
        /// <summary>
        /// Copies the date, headline and source of each macro event into a macro event result, one
        /// per input record.
        /// </summary>
        private List<ISearchResult> RefineMacro(IEnumerable<MacroEventsModel> macro)
        {
            try
            {
                var query = new List<ISearchResult>();
                foreach (var s in macro)
                {
                    query.Add(new SS_MacroEventsModel { NewsDate = s.NewsDate, Headline = s.Headline, Source = s.Source });
                }
                return query;
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error("RefineMacro : " + ex.Message + " : " + ex.StackTrace);
                // Any exception during the copy is logged and null is returned, so a partially
                // filled list is never handed back from this method.
                return null;
            }
        }
        #endregion
    }

}
