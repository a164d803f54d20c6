/*
 * Extracts corporate-action filters from a smart-search query. The constructor fills two fixed
 * word tables, one giving an interval and one an action type. SearchParams empties the shared
 * _params dictionary, and populateParams refills it with the first scrip's description, if any
 * scrip was supplied, and with the value of each word that matches a table. Callers read the
 * result through Params once SearchParams has returned.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger.SmartSearch
{
    public class SSCorporateActions : IDisposable, ParamHunt
    {
        /// <summary>
        /// Word-to-interval table, matched case-sensitively by the default comparer. Unspaced
        /// spellings such as "7days" or "sday" give lastWeek, while hyphenated or spaced ones such
        /// as "7-day" or "7 days" give nextWeek.
        /// </summary>
        private Dictionary<string, SS_CorporateActionsInterval> _period;
        private Dictionary<string, SS_CorporateActionsType> _CAType;
        /// <summary>
        /// Output of the latest query; it holds one value per parameter kind, because entries go in
        /// through Add.
        /// </summary>
        private Dictionary<SS_Params, object> _params;

        public SSCorporateActions()
        {
            _params = new Dictionary<SS_Params, object>();
            _period = new Dictionary<string, SS_CorporateActionsInterval>();
            // Every key must be distinct, since a repeated key would make Add throw here and the
            // object could not be built.
            _period.Add("today", SS_CorporateActionsInterval.today);
            _period.Add("news", SS_CorporateActionsInterval.today);
            _period.Add("7day", SS_CorporateActionsInterval.lastWeek);
            _period.Add("7days", SS_CorporateActionsInterval.lastWeek);
            _period.Add("7daye", SS_CorporateActionsInterval.lastWeek);
            _period.Add("sday", SS_CorporateActionsInterval.lastWeek);
            _period.Add("s'day", SS_CorporateActionsInterval.lastWeek);
            _period.Add("seven", SS_CorporateActionsInterval.lastWeek);
            _period.Add("7'day", SS_CorporateActionsInterval.lastWeek);
            _period.Add("7eday", SS_CorporateActionsInterval.lastWeek);
            _period.Add("7-day", SS_CorporateActionsInterval.nextWeek);
            _period.Add("7-days", SS_CorporateActionsInterval.nextWeek);
            _period.Add("7-daye", SS_CorporateActionsInterval.nextWeek);
            _period.Add("7 day", SS_CorporateActionsInterval.nextWeek);
            _period.Add("7 days", SS_CorporateActionsInterval.nextWeek);
            _period.Add("7 daye", SS_CorporateActionsInterval.nextWeek);
            _period.Add("7 'day", SS_CorporateActionsInterval.nextWeek);
            _period.Add("7 eday", SS_CorporateActionsInterval.nextWeek);
            _period.Add("1month", SS_CorporateActionsInterval.lastOneMonth);
            _period.Add("1-month", SS_CorporateActionsInterval.lastOneMonth);
            _period.Add("1'month", SS_CorporateActionsInterval.lastOneMonth);
            _period.Add("1emonth", SS_CorporateActionsInterval.lastOneMonth);
            _period.Add("1 month", SS_CorporateActionsInterval.lastOneMonth);
            _period.Add("1 eMonth", SS_CorporateActionsInterval.lastOneMonth);
            _period.Add("1 'month", SS_CorporateActionsInterval.lastOneMonth);
            _period.Add("1 emonth", SS_CorporateActionsInterval.lastOneMonth);
            _period.Add("1qtr", SS_CorporateActionsInterval.lastOneQTR);
            _period.Add("1quater", SS_CorporateActionsInterval.lastOneQTR);
            _period.Add("1 qtr", SS_CorporateActionsInterval.lastOneQTR);
            _period.Add("1 'qtr", SS_CorporateActionsInterval.lastOneQTR);
            _period.Add("1 quater", SS_CorporateActionsInterval.lastOneQTR);
            _period.Add("1 'quater", SS_CorporateActionsInterval.lastOneQTR);
            _period.Add("1-qtr", SS_CorporateActionsInterval.lastOneQTR);
            _period.Add("1-quater", SS_CorporateActionsInterval.lastOneQTR);
            _CAType = new Dictionary<string, SS_CorporateActionsType>();
            _CAType.Add("all", SS_CorporateActionsType.ALL);
            _CAType.Add("bonus", SS_CorporateActionsType.BONUS);
            _CAType.Add("dividend", SS_CorporateActionsType.DIVIDEND);
            _CAType.Add("interimdividend", SS_CorporateActionsType.INTERIMDIVIDEND);
            _CAType.Add("consolidation", SS_CorporateActionsType.CONSOLIDATION);
            _CAType.Add("rights", SS_CorporateActionsType.RIGHTSISSUE);
            _CAType.Add("split", SS_CorporateActionsType.SPLIT);
        }

        public bool IsCommandParamExists(CommandDetails commandDetails)
        {
            return false;
        }

        /// <summary>
        /// Returns this instance both after success and after a logged exception, so Params can be
        /// read either way; after an exception it may be empty or hold only the entries added
        /// before the failure.
        /// </summary>
        public ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            try
            {
                var _news = (sender as SmartSearchWindow);
                // Must run before populateParams: keys left from the previous query would make its
                // Add calls throw, and their values would leak into this result.
                _params.Clear();
                populateParams(_news, SsInput.Scrips, SearchWords);
                return this;
            }
            catch (Exception e)
            {
                SSUtility.Log(e.Message + " : " + e.StackTrace, LogType.Exception);
                return this;
            }
        }

        private void populateParams(SmartSearchWindow searchwindow, List<ScripDetail> scripDetails, List<SearchWord> searchWords)
        {
            try
            {
                if (scripDetails.Count > 0)
                {
                    _params.Add(SS_Params.ScripName, SmartSearchWindow.GetDescription(scripDetails.First()));
                }

                if (searchWords.Count > 0)
                {
                    // Each word is tried against both tables. Example: the words "1 month" and
                    // "split" give CorporateActionInterval = lastOneMonth and CorporateActionType
                    // = SPLIT.
                    for (int f1 = 0; f1 < searchWords.Count; f1++)
                    {
                        //CorporateActionsPeriod
                        if (_period.ContainsKey(searchWords[f1].Word))
                        {
                            // A second word that also matches the interval table makes this Add
                            // throw ArgumentException; the catch logs it and ends the loop, so the
                            // first match stays and later words are skipped.
                            _params.Add(SS_Params.CorporateActionInterval, _period[searchWords[f1].Word]);
                        }

                        //CorporateActionsType
                        if (_CAType.ContainsKey(searchWords[f1].Word))
                        {
                            _params.Add(SS_Params.CorporateActionType, _CAType[searchWords[f1].Word]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log(ex.Message + " : " + ex.StackTrace, LogType.Exception);
            }
        }

        /// <summary>
        /// Hands out the live dictionary rather than a copy, so the next SearchParams or Dispose
        /// empties what a caller holds; after a set, later calls fill and clear the assigned
        /// dictionary.
        /// </summary>
        public Dictionary<SS_Params, object> Params
        {
            get
            {
                return _params;
            }
            set
            {
                _params = value;
            }
        }


        public bool IsExixtsInModule(List<SearchWord> searchWord)
        {
            return false;
        }

        /// <summary>
        /// Only empties the result; the word tables stay filled.
        /// </summary>
        public void Dispose()
        {
            _params.Clear();
        }
    }

}
