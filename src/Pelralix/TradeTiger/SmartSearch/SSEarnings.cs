/*
 * Reads an earnings interval and an earnings status out of a smart-search query. Two word tables
 * built in the constructor supply the values. Each SearchParams call clears _params, then adds the
 * first scrip's description when a scrip is given, plus the value of each word found in a table.
 * The filled dictionary is read through Params.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger.SmartSearch
{
    public class SSEarnings : IDisposable, ParamHunt
    {
        /// <summary>
        /// Several different words share a value here: "weekly", "day", "today" and "news" all give
        /// TODAY, and "yesterday" gives TWODAY, the same as "2days".
        /// </summary>
        private Dictionary<string, SS_EarningInterval> _period;
        /// <summary>
        /// Status table; "last" and "recent" give the combined AWAITEDANDDECLEARED value.
        /// </summary>
        private Dictionary<string, SS_EarningStatus> _earningType;
        private Dictionary<SS_Params, object> _params = new Dictionary<SS_Params, object>();

        public SSEarnings()
        {
            _params = new Dictionary<SS_Params, object>();

            _period = new Dictionary<string, SS_EarningInterval>();
            _period.Add("all", SS_EarningInterval.ALLDAYS);
            _period.Add("alldays", SS_EarningInterval.ALLDAYS);
            _period.Add("2days", SS_EarningInterval.TWODAY);
            _period.Add("yesterday", SS_EarningInterval.TWODAY);
            _period.Add("past2days", SS_EarningInterval.TWODAY);
            _period.Add("recent2days", SS_EarningInterval.TWODAY);
            _period.Add("7days", SS_EarningInterval.SEVENDAY);
            _period.Add("7daye", SS_EarningInterval.SEVENDAY);
            _period.Add("weekly", SS_EarningInterval.TODAY);
            _period.Add("isnt", SS_EarningInterval.TODAY);
            _period.Add("isit", SS_EarningInterval.TODAY);
            _period.Add("day", SS_EarningInterval.TODAY);
            _period.Add("today", SS_EarningInterval.TODAY);
            _period.Add("news", SS_EarningInterval.TODAY);
            _earningType = new Dictionary<string, SS_EarningStatus>();
            _earningType.Add("annouce", SS_EarningStatus.AWAITED);
            _earningType.Add("coming", SS_EarningStatus.AWAITED);
            _earningType.Add("declare", SS_EarningStatus.DECLARED);
            _earningType.Add("delcare", SS_EarningStatus.DECLARED);
            _earningType.Add("declear", SS_EarningStatus.DECLARED);
            _earningType.Add("last", SS_EarningStatus.AWAITEDANDDECLEARED);
            _earningType.Add("recent", SS_EarningStatus.AWAITEDANDDECLEARED);
        }

        public bool IsCommandParamExists(CommandDetails commandDetails)
        {
            return false;
        }

        /// <summary>
        /// Empties _params first so the Add calls below start without keys from the previous query,
        /// and returns this whether or not an exception was logged.
        /// </summary>
        public ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            try
            {
                var _news = (sender as SmartSearchWindow);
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
                    // Example: the words "recent" and "2days" give EarningStatus =
                    // AWAITEDANDDECLEARED and EarningsInterval = TWODAY; a word in neither table
                    // adds nothing.
                    for (int f1 = 0; f1 < searchWords.Count; f1++)
                    {
                        //EarningsInterval
                        if (_period.ContainsKey(searchWords[f1].Word))
                        {
                            // When a second word matches this table, Add throws for the existing
                            // key; the catch logs it and the remaining words are not examined.
                            _params.Add(SS_Params.EarningsInterval, _period[searchWords[f1].Word]);
                        }

                        //EarningStatus
                        if (_earningType.ContainsKey(searchWords[f1].Word))
                        {
                            _params.Add(SS_Params.EarningStatus, _earningType[searchWords[f1].Word]);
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
        /// Returns the same dictionary that the next query clears, not a snapshot.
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
        /// Clears the result but keeps both word tables, so SearchParams can still be called after
        /// this.
        /// </summary>
        public void Dispose()
        {
            _params.Clear();
        }
    }

}
