/*
 * Picks an IPO category out of a smart-search query. The constructor fills one word table;
 * SearchParams clears _params, and populateParams adds IPOType for a word found in that table. No
 * ScripName entry is added here, whatever scrips the input carries.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.SmartSearch
{
    public class SSIPO : IDisposable, ParamHunt
    {
        /// <summary>
        /// Word-to-category table; keys are matched exactly, so "to be" with its space is a
        /// separate key from "tobe", though both give TOBELISTEDIPO.
        /// </summary>
        private Dictionary<string, SS_IPOType> _IPOType;
        private Dictionary<SS_Params, object> _params;

        public SSIPO()
        {
            _params = new Dictionary<SS_Params, object>();

            _IPOType = new Dictionary<string, SS_IPOType>();
            _IPOType.Add("upcoming", SS_IPOType.UPCOMINGIPO);
            _IPOType.Add("upcmng", SS_IPOType.UPCOMINGIPO);
            _IPOType.Add("upcmg", SS_IPOType.UPCOMINGIPO);
            _IPOType.Add("toam", SS_IPOType.UPCOMINGIPO);
            _IPOType.Add("newadd", SS_IPOType.NEWLISTINGIPO);
            _IPOType.Add("newlist", SS_IPOType.NEWLISTINGIPO);
            _IPOType.Add("newly", SS_IPOType.NEWLISTINGIPO);
            _IPOType.Add("now", SS_IPOType.OPENNOWIPO);
            _IPOType.Add("open", SS_IPOType.OPENNOWIPO);
            _IPOType.Add("opennow", SS_IPOType.OPENNOWIPO);
            _IPOType.Add("tobe", SS_IPOType.TOBELISTEDIPO);
            _IPOType.Add("2am", SS_IPOType.TOBELISTEDIPO);
            _IPOType.Add("to be", SS_IPOType.TOBELISTEDIPO);


        }

        public bool IsCommandParamExists(CommandDetails commandDetails)
        {
            return false;
        }

        /// <summary>
        /// Returns this even when an exception is caught and logged, so the caller gets the same
        /// instance back in both cases.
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
                // Example: the words "open" and "ipo" give IPOType = OPENNOWIPO, since "ipo" is
                // not in the table.
                if (searchWords.Count > 0)
                {
                    for (int f1 = 0; f1 < searchWords.Count; f1++)
                    {
                        //IPO
                        if (_IPOType.ContainsKey(searchWords[f1].Word))
                        {
                            // Only one IPOType fits: a second matching word, such as "now" after
                            // "open", makes Add throw; the catch logs it and keeps the first
                            // value.
                            _params.Add(SS_Params.IPOType, _IPOType[searchWords[f1].Word]);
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
        /// The getter returns the live dictionary, which the next SearchParams empties.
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
        /// Only the result entries are removed.
        /// </summary>
        public void Dispose()
        {
            _params.Clear();
        }
    }

}
