/*
 * Extracts net-position search parameters: exchange, first scrip and product type. SearchParams
 * clears the parameter dictionary, and Do fills it from the window's exchange word, the input's
 * scrips and the search words. The same instance is returned for the caller to read Params.
 * Product type is matched by exact, case-sensitive word text against a fixed three-entry table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Tools
{
    public class SSNetPosition : ParamHunt, IDisposable
    {
        /// <summary>
        /// Maps a search word to a product type. The default comparer is used, so "intraday" in
        /// lower case finds nothing.
        /// </summary>
        private Dictionary<string, SSConstants.SS_ProductType> m_dicProductType;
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

        public SSNetPosition()
        {
            this.m_Params = new Dictionary<SSConstants.SS_Params, object>();

            // Intraday and Delivery both map to INVESTMENT, so either word gives the same filter
            // value.
            this.m_dicProductType = new Dictionary<string, SSConstants.SS_ProductType>();
            this.m_dicProductType.Add("Intraday", SSConstants.SS_ProductType.INVESTMENT);
            this.m_dicProductType.Add("Delivery", SSConstants.SS_ProductType.INVESTMENT);
            this.m_dicProductType.Add("BigTrade", SSConstants.SS_ProductType.BIGTRADE);
        }

        public override ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            try
            {
                SmartSearchWindow _SmartSearchWindow = sender as SmartSearchWindow;
                // Clearing first lets Do use Add again without duplicate-key errors from an
                // earlier search.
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
                    SearchWord _ExchWord = _SmartSearchWindow.lstSearchWords.FirstOrDefault(pre => pre.SearchType == SSConstants.KeyWordType.Exchange);
                    // An exchange word missing from dicExchanges throws, and the catch in Do ends
                    // the method. In that case the scrip and product type are never added.
                    if (_ExchWord != null)
                        this.m_Params.Add(SSConstants.SS_Params.Exchange, Convert.ToString(Pelralix.TradeTiger.SmartSearch.SearchData.dicExchanges[_ExchWord.Text.ToString()]).ToUpper());
                }

                if (Scrips.Count > 0)
                {
                    // Only the first scrip is used.
                    this.m_Params.Add(SSConstants.SS_Params.ScripName, Scrips.First().ScripName);
                }

                if (SearchWords.Count > 0)
                {
                    // Every word is checked against the table. A second product-type word calls
                    // Add with a key already present, which throws and is logged, so the first
                    // match wins. For example, "Intraday BigTrade" keeps INVESTMENT.
                    for (int i = 0; i < SearchWords.Count; i++)
                    {
                        if (m_dicProductType.ContainsKey(SearchWords[i].Text.ToString()))
                        {
                            this.m_Params.Add(SSConstants.SS_Params.ProductType, this.m_dicProductType[SearchWords[i].Text.ToString()]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteErrorLog("SSDPSR.Do  ", ex.Message + "\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Dispose only empties the parameters. The lookup table is kept, and the instance can
        /// still be used.
        /// </summary>
        public void Dispose()
        {
            this.m_Params.Clear();
        }
    }
}
