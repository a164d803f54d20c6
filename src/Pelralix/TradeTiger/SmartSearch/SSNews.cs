/*
 * Extracts a news period and a news type from a smart-search query. The constructor fills a period
 * table and a type table. SearchParams clears _params, and populateParams adds the first scrip's
 * description when a scrip is present, plus the value of each word found in either table. SSFNA,
 * also here, implements the same interface but returns null from SearchParams and extracts
 * nothing.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger.SmartSearch
{
    public class SSNews : IDisposable, ParamHunt
    {
        /// <summary>
        /// Period table; besides "yesterday", variant forms such as "recenet", "pasts" and "lasst"
        /// also give twoDay, and "week" and "weeks" give sevenDay.
        /// </summary>
        private Dictionary<string, SS_NewsPeriod> _period;
        /// <summary>
        /// Type table; "my", "mystocks" and "portfolio" all select MYDPSTOCKNEWS.
        /// </summary>
        private Dictionary<string, SS_NewsType> _newsType;
        private Dictionary<SS_Params, object> _params = new Dictionary<SS_Params, object>();

        public SSNews()
        {
            _params = new Dictionary<SS_Params, object>();
            _period = new Dictionary<string, SS_NewsPeriod>();
            _period.Add("today", SS_NewsPeriod.today);
            _period.Add("news", SS_NewsPeriod.today);
            _period.Add("yesterday", SS_NewsPeriod.twoDay);
            _period.Add("yesterdays", SS_NewsPeriod.twoDay);
            _period.Add("recent", SS_NewsPeriod.twoDay);
            _period.Add("recents", SS_NewsPeriod.twoDay);
            _period.Add("recenet", SS_NewsPeriod.twoDay);
            _period.Add("recenets", SS_NewsPeriod.twoDay);
            _period.Add("past", SS_NewsPeriod.twoDay);
            _period.Add("pasts", SS_NewsPeriod.twoDay);
            _period.Add("lasst", SS_NewsPeriod.twoDay);
            _period.Add("week", SS_NewsPeriod.sevenDay);
            _period.Add("weeks", SS_NewsPeriod.sevenDay);
            _newsType = new Dictionary<string, SS_NewsType>();
            _newsType.Add("all", SS_NewsType.ALL);
            _newsType.Add("generalnews", SS_NewsType.GENERALNEWS);
            _newsType.Add("general", SS_NewsType.GENERALNEWS);
            _newsType.Add("mystocks", SS_NewsType.MYDPSTOCKNEWS);
            _newsType.Add("portfolio", SS_NewsType.MYDPSTOCKNEWS);
            _newsType.Add("my", SS_NewsType.MYDPSTOCKNEWS);
        }

        public bool IsCommandParamExists(CommandDetails commandDetails)
        {
            return false;
        }

        /// <summary>
        /// Returns this after a logged exception as well, so Params may then hold only the entries
        /// added before the failure.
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

        private void populateParams(SmartSearchWindow searchwindow,List<ScripDetail> scripDetails ,List<SearchWord> searchWords)
        {
            try
            {
                if (scripDetails.Count > 0)
                {
                    _params.Add(SS_Params.ScripName, SmartSearchWindow.GetDescription(scripDetails.First()));
                }

                if (searchWords.Count > 0)
                {
                    // Example: the words "my" and "week" give NewsType = MYDPSTOCKNEWS and
                    // NewsPeriod = sevenDay; "news" alone would give NewsPeriod = today.
                    for (int f1 = 0; f1 < searchWords.Count; f1++)
                    {
                        //NewsPeriod
                        if (_period.ContainsKey(searchWords[f1].Word))
                        {
                            // A second period word, such as "recent" after "today", makes Add
                            // throw on the existing key; the catch logs it and ends the loop.
                            _params.Add(SS_Params.NewsPeriod, _period[searchWords[f1].Word]);
                        }

                        //NewsType
                        if (_newsType.ContainsKey(searchWords[f1].Word))
                        {
                            _params.Add(SS_Params.NewsType, _newsType[searchWords[f1].Word]);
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
        /// Callers get the live dictionary, which the next SearchParams empties.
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

        public void Dispose()
        {
            _params.Clear();
        }
    }

    /// <summary>
    /// Implements ParamHunt with no parameter extraction of its own.
    /// </summary>
    public class SSFNA : IDisposable, ParamHunt
    {
        private Dictionary<SS_Params, object> _params = new Dictionary<SS_Params, object>();

        public SSFNA()
        {

        }

        public bool IsCommandParamExists(CommandDetails commandDetails)
        {
            return false;
        }

        /// <summary>
        /// Returns null rather than this instance, and _params is not filled.
        /// </summary>
        public ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            return null;
        }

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
        /// Empties whatever dictionary Params currently refers to.
        /// </summary>
        public void Dispose()
        {
            _params.Clear();
        }
    }
}
