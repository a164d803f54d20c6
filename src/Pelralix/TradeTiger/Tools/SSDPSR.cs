/*
 * Extracts exchange and scrip parameters from a smart-search query. SearchParams clears the
 * dictionary, and Do fills it from the window's search words and the input's scrips. The same
 * instance is returned so the caller can read Params. Errors in either step are logged, and the
 * instance comes back holding whatever was added before the failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Tools
{
    public class SSDPSR : ParamHunt, IDisposable
    {
        private Dictionary<SSConstants.SS_Params, object> m_Params;

        #region "Properties"
        public override Dictionary<SSConstants.SS_Params, object> Params
        {
            get
            {
                return this.m_Params;
            }
            set
            {
                this.m_Params = value;
            }
        }

        #endregion

        public SSDPSR()
        {
            this.m_Params = new Dictionary<SSConstants.SS_Params, object>();
        }

        public override ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            try
            {
                // If sender is not a SmartSearchWindow, the cast yields null. Do then throws on
                // its first member access, and its own catch logs the error.
                SmartSearchWindow _SmartSearchWindow = sender as SmartSearchWindow;
                // Clearing first lets Do use Add on repeated calls. Without it, a second search
                // would throw on duplicate keys.
                this.m_Params.Clear();
                this.Do(_SmartSearchWindow, SsInput.Scrips, SearchWords);
                return this;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteErrorLog("SSDPSR.SearchParams  ", ex.Message + "\n" + ex.StackTrace);
                return this;
            }
        }

        private void Do(SmartSearchWindow _SmartSearchWindow, List<ScripDetail> Scrips, List<SearchWord> SearchWords)
        {
            try
            {
                if (_SmartSearchWindow.lstSearchWords.Count > 0)
                {
                    // Only the first exchange word counts. Its text is mapped through
                    // SearchData.dicExchanges and upper-cased. A word missing from that map throws
                    // KeyNotFoundException, which stops Do before the scrip is added.
                    SearchWord _ExchWord = _SmartSearchWindow.lstSearchWords.FirstOrDefault(pre => pre.SearchType == SSConstants.KeyWordType.Exchange);
                    if (_ExchWord != null)
                        this.m_Params.Add(SSConstants.SS_Params.Exchange, Convert.ToString(Pelralix.TradeTiger.SmartSearch.SearchData.dicExchanges[_ExchWord.Text.ToString()]).ToUpper());
                }

                if (Scrips.Count > 0)
                {
                    // Only the first scrip is used, even when several were recognized.
                    this.m_Params.Add(SSConstants.SS_Params.ScripName, Scrips.First().ScripName);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteErrorLog("SSDPSR.Do  ", ex.Message + "\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Dispose only empties the parameters, so the instance can still be reused afterwards.
        /// </summary>
        public void Dispose()
        {
            this.m_Params.Clear();
        }
    }
}
