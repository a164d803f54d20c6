/*
 * Maps a smart-search input to parameters. SearchParams resets Params, puts in the first scrip's
 * name, and sets a call status when a word reads "open", "close" or "closed" in any case. It
 * returns this instance, whose Params holds the outcome.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger.SmartSearch
{
    public class SSResearchIntraday : IDisposable, ParamHunt
    {
        /// <summary>
        /// Keys are lower case; both closing spellings point to SS_Status.CLOSE.
        /// </summary>
        private Dictionary<string, SS_Status> callStatus;
        private Dictionary<SS_Params, object> _params = new Dictionary<SS_Params, object>();

        public SSResearchIntraday()
        {
            _params = new Dictionary<SS_Params, object>();
            callStatus = new Dictionary<string, SS_Status>();

            callStatus.Add("open", SS_Status.OPEN);
            callStatus.Add("close", SS_Status.CLOSE);
            callStatus.Add("closed", SS_Status.CLOSE);
        }

        /// <summary>
        /// The reset ensures that a search with no matches leaves Params empty rather than holding
        /// old values.
        /// </summary>
        public ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            SmartSearchWindow ssw = sender as SmartSearchWindow;
            _params.Clear();
            SearchResearchCall(ssw, SsInput.Scrips, SearchWords);
            return this;
        }

        private void SearchResearchCall(SmartSearchWindow ssw, List<ScripDetail> Scrips, List<SearchWord> searchWord)
        {
            try
            {
                // Uses the first scrip alone; an empty scrip list leaves ScripName out.
                if (Scrips.Count() > 0)
                    _params[SS_Params.ScripName] = Scrips.First().ScripName;

                if (searchWord.Count() > 0)
                {

                    for (int i = 0; i < searchWord.Count(); i++)
                    {

                        // Matching ignores case, and later matches overwrite earlier ones: "Open
                        // Close" ends with CLOSE.
                        if (callStatus.ContainsKey(searchWord[i].Word.ToLower()))
                            _params[SS_Params.CallStatus] = callStatus[searchWord[i].Word.ToLower()];
                    }
                }
            }
            catch (Exception ex)
            {
                // A null list or a null word gets here; the message and stack trace are logged,
                // entries made before the failure remain, and this is still returned.
                SSUtility.Log(ex.Message + "-" + ex.StackTrace, LogType.Exception);
            }
        }

        public Dictionary<SS_Params, object> Params
        {
            get { return _params; }
            set { _params = value; }
        }

        public void Dispose()
        {
            _params.Clear();
        }

        public bool IsExixtsInModule(List<SearchWord> searchWord)
        {
            return false;
        }
        public bool IsCommandParamExists(CommandDetails commandDetails)
        {
            return false;
        }
    }
}
