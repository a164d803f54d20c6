/*
 * Finds the time window for macro events in a smart-search query. One word table built in the
 * constructor maps words to an SS_MacroInterval. SearchParams clears _params, and populateParams
 * adds the first scrip's description, if there is a scrip, plus the interval of a matching word.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger.SmartSearch
{
    public class SSMacroEvents : IDisposable, ParamHunt
    {
        /// <summary>
        /// Several spellings map to each window: "today", "todays", "todaye" and "news" give
        /// TODAYSEVENTS, "next" and "nxt" give NEXTWEEKEVENTS, and "past" and "last" give
        /// LASTWEEKEVENTS.
        /// </summary>
        private Dictionary<string, SS_MacroInterval> _macroInterval;
        private Dictionary<SS_Params, object> _params = new Dictionary<SS_Params, object>();

        public SSMacroEvents()
        {
            _params = new Dictionary<SS_Params, object>();
            _macroInterval = new Dictionary<string, SS_MacroInterval>();
            _macroInterval.Add("today", SS_MacroInterval.TODAYSEVENTS);
            _macroInterval.Add("news", SS_MacroInterval.TODAYSEVENTS);
            _macroInterval.Add("todaye", SS_MacroInterval.TODAYSEVENTS);
            _macroInterval.Add("todays", SS_MacroInterval.TODAYSEVENTS);
            _macroInterval.Add("nxt", SS_MacroInterval.NEXTWEEKEVENTS);
            _macroInterval.Add("next", SS_MacroInterval.NEXTWEEKEVENTS);
            _macroInterval.Add("past", SS_MacroInterval.LASTWEEKEVENTS);
            _macroInterval.Add("last", SS_MacroInterval.LASTWEEKEVENTS);
        }

        public bool IsCommandParamExists(CommandDetails commandDetails)
        {
            return false;
        }
        /// <summary>
        /// Clears the previous result before refilling it, and returns this instance on both the
        /// normal and the exception path.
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
                    // Example: the words "today" and "past" first add MacroInterval =
                    // TODAYSEVENTS; the second Add then throws for the existing key and is logged,
                    // and the result keeps TODAYSEVENTS.
                    for (int f1 = 0; f1 < searchWords.Count; f1++)
                    {
                        //MacroInterval
                        if (_macroInterval.ContainsKey(searchWords[f1].Word))
                        {
                            _params.Add(SS_Params.MacroInterval, _macroInterval[searchWords[f1].Word]);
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
        /// Exposes the dictionary itself, so its contents change with the next query.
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
        /// Only the result is cleared; the word table stays.
        /// </summary>
        public void Dispose()
        {
            _params.Clear();
        }

    }

}
