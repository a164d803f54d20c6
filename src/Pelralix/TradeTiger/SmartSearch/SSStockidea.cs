/*
 * Reads smart-search words into stock-idea parameters. SearchParams clears Params, then
 * SearchStockidea stores the first scrip's name, a research call and a stock idea type from
 * matching words. A second, exact-case pass runs only if nothing was stored. For scrip X and words
 * "Fresh Buy", Params ends with ScripName X, StockIdeaType NEW and ResearchCall BUY.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger.SmartSearch
{
    public class SSStockidea : IDisposable, ParamHunt
    {
        /// <summary>
        /// Lower-case word to research call; "buy" and "recommend" both give BUY, and "stop" gives
        /// HOLD.
        /// </summary>
        private Dictionary<string, SS_ResearchCall> callStatus;
        /// <summary>
        /// Lower-case word to stock idea type with synonyms: "fresh", "new" and "reinstated" give
        /// NEW, "booked" and "expired" give BOOKED, and "all" and "pending" give ALL.
        /// </summary>
        private Dictionary<string, SS_StockIdeaType> stockideaStatus;
        private Dictionary<SS_Params, object> _params = new Dictionary<SS_Params, object>();

        public SSStockidea()
        {
            _params = new Dictionary<SS_Params, object>();
            callStatus = new Dictionary<string, SS_ResearchCall>();
            stockideaStatus = new Dictionary<string, SS_StockIdeaType>();

            callStatus.Add("buy", SS_ResearchCall.BUY);
            callStatus.Add("recommend", SS_ResearchCall.BUY);
            callStatus.Add("sell", SS_ResearchCall.SELL);
            callStatus.Add("stop", SS_ResearchCall.HOLD);
            callStatus.Add("reduce", SS_ResearchCall.REDUCE);

            stockideaStatus.Add("booked", SS_StockIdeaType.BOOKED);
            stockideaStatus.Add("fresh", SS_StockIdeaType.NEW);
            stockideaStatus.Add("expired", SS_StockIdeaType.BOOKED);

            stockideaStatus.Add("new", SS_StockIdeaType.NEW);
            stockideaStatus.Add("reinstated", SS_StockIdeaType.NEW);

            stockideaStatus.Add("all", SS_StockIdeaType.ALL);
            stockideaStatus.Add("pending", SS_StockIdeaType.ALL);

        }

        /// <summary>
        /// Returns this even when nothing matched, so an empty Params means no parameters were
        /// found.
        /// </summary>
        public ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            SmartSearchWindow ssw = sender as SmartSearchWindow;
            _params.Clear();
            SearchStockidea(ssw, SsInput.Scrips, SearchWords);
            return this;
        }

        private void SearchStockidea(SmartSearchWindow ssw, List<ScripDetail> Scrips, List<SearchWord> searchWord)
        {
            try
            {
                if (Scrips.Count() > 0)
                    _params[SS_Params.ScripName] = Scrips.First().ScripName;

                if (searchWord.Count() > 0)
                {

                    for (int i = 0; i < searchWord.Count(); i++)
                    {

                        // Each word is checked against both tables, so one search can set both
                        // entries; a later match replaces an earlier one, so "buy sell" stores
                        // SELL.
                        if (callStatus.ContainsKey(searchWord[i].Word.ToLower()))
                            _params[SS_Params.ResearchCall] = callStatus[searchWord[i].Word.ToLower()];

                        if (stockideaStatus.ContainsKey(searchWord[i].Word.ToLower()))
                            _params[SS_Params.StockIdeaType] = stockideaStatus[searchWord[i].Word.ToLower()];

                    }
                }

                // Entered only when the pass above stored nothing, scrip name included. Keys are
                // compared with exact case, a word with no key yields the enum's default value,
                // and the first type other than NONE is stored before the loop stops.
                if (_params.Count() == 0)
                {
                    for (int j = 0; j < searchWord.Count(); j++)
                    {
                        SS_StockIdeaType status = stockideaStatus.Where(x => searchWord[j].Word == x.Key.ToString()).Select(x => x.Value).FirstOrDefault();
                        if (status != SS_StockIdeaType.NONE)
                        {
                            if (!_params.ContainsKey(SS_Params.StockIdeaType))
                            {
                                _params[SS_Params.StockIdeaType] = status;
                                break;
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // A null list or null word text throws; the error is logged and any entries
                // already stored remain.
                SSUtility.Log(ex.Message + "-" + ex.StackTrace, LogType.Exception);
            }
        }

        public Dictionary<SS_Params, object> Params
        {
            get { return _params; }
            set { _params = value; }
        }


        public bool IsCommandParamExists(CommandDetails commandDetails)
        {
            return false;
        }

        public void Dispose()
        {
            _params.Clear();
        }
        public bool IsExixtsInModule(List<SearchWord> searchWord)
        {
            return false;
        }
    }
}
