/*
 * Extracts order-search parameters from a smart-search query: exchange, first scrip, order status,
 * buy/sell side and order type. Three fixed tables map exact word text to enum values.
 * SearchParams clears the parameter dictionary, Do fills it, and the same instance is returned so
 * the caller can read Params. Every step uses Dictionary.Add, so the first failure (an unknown
 * exchange word or a repeated key) ends Do and leaves earlier entries in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Tools
{
    public class SSOrder : ParamHunt, IDisposable
    {
        private Dictionary<string, SSConstants.SS_OrderStatus> m_dicOrderStatus;
        private Dictionary<string, SSConstants.SS_OrderType> m_dicOrderType;
        private Dictionary<string, SSConstants.SS_BuySellType> m_dicBuySellType;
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

        public SSOrder()
        {
            this.m_Params = new Dictionary<SSConstants.SS_Params, object>();

            // Lookup is by exact, case-sensitive text. Several words share one status, so for
            // example "Rejected" and "Completed" give the same value as "Cancelled".
            this.m_dicOrderStatus = new Dictionary<string, SSConstants.SS_OrderStatus>();
            this.m_dicOrderStatus.Add("Pending", SSConstants.SS_OrderStatus.PENDING);
            this.m_dicOrderStatus.Add("Released", SSConstants.SS_OrderStatus.PENDING);
            this.m_dicOrderStatus.Add("Cancelled", SSConstants.SS_OrderStatus.CANCELLED);
            this.m_dicOrderStatus.Add("Rejected", SSConstants.SS_OrderStatus.CANCELLED);
            this.m_dicOrderStatus.Add("Completed", SSConstants.SS_OrderStatus.CANCELLED);
            this.m_dicOrderStatus.Add("Traded", SSConstants.SS_OrderStatus.FULLYEXECUTED);
            this.m_dicOrderStatus.Add("Triggered", SSConstants.SS_OrderStatus.TRIGGERED);
            this.m_dicOrderStatus.Add("Trigger", SSConstants.SS_OrderStatus.TRIGGERED);
            // This key contains a space, so it matches only when a single search word's text holds
            // both parts.
            this.m_dicOrderStatus.Add("SL TRIGGER", SSConstants.SS_OrderStatus.TRIGGERED);

            this.m_dicOrderType = new Dictionary<string, SSConstants.SS_OrderType>();
            this.m_dicOrderType.Add("NORMAL", SSConstants.SS_OrderType.NORMAL);
            this.m_dicOrderType.Add("SIMPLE BRACKET", SSConstants.SS_OrderType.BRACKET);
            this.m_dicOrderType.Add("CROSS", SSConstants.SS_OrderType.BRACKET);

            // "S" and "SELL" both give S. This table has no one-letter form for buy.
            this.m_dicBuySellType = new Dictionary<string, SSConstants.SS_BuySellType>();
            this.m_dicBuySellType.Add("BUY", SSConstants.SS_BuySellType.B);
            this.m_dicBuySellType.Add("SELL", SSConstants.SS_BuySellType.S);
            this.m_dicBuySellType.Add("S", SSConstants.SS_BuySellType.S);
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
                    // the method before any scrip, status, side or type is added.
                    if (_ExchWord != null)
                        this.m_Params.Add(SSConstants.SS_Params.Exchange, Convert.ToString(Pelralix.TradeTiger.SmartSearch.SearchData.dicExchanges[_ExchWord.Text.ToString()]).ToUpper());
                }

                if (Scrips.Count > 0)
                {
                    this.m_Params.Add(SSConstants.SS_Params.ScripName, Scrips.First().ScripName);
                }

                if (SearchWords.Count > 0)
                {
                    // Each word is tried against all three tables in turn. No key appears in more
                    // than one table, so a word sets at most one parameter.
                    for (int i = 0; i < SearchWords.Count; i++)
                    {
                        if (m_dicOrderStatus.ContainsKey(SearchWords[i].Text.ToString()))
                        {
                            // A second status word throws on Add, is logged, and stops the loop,
                            // so later words are dropped even if they are a side or type. For
                            // example, "Pending Traded BUY" keeps PENDING and never adds BUY. The
                            // same holds for a repeated side or order type.
                            this.m_Params.Add(SSConstants.SS_Params.OrderStatus, this.m_dicOrderStatus[SearchWords[i].Text.ToString()]);
                        }
                        if (m_dicBuySellType.ContainsKey(SearchWords[i].Text.ToString()))
                        {
                            this.m_Params.Add(SSConstants.SS_Params.BuySellType, this.m_dicBuySellType[SearchWords[i].Text.ToString()]);
                        }
                        if (m_dicOrderType.ContainsKey(SearchWords[i].Text.ToString()))
                        {
                            this.m_Params.Add(SSConstants.SS_Params.OrderType, this.m_dicOrderType[SearchWords[i].Text.ToString()]);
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
        /// Dispose only empties the parameters. The three lookup tables stay, and the instance can
        /// still be used.
        /// </summary>
        public void Dispose()
        {
            this.m_Params.Clear();
        }
    }
}
