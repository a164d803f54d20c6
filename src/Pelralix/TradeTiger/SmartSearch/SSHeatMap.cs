/*
 * Gathers heat-map parameters from a smart search into Params: the HEATMAP module word from the
 * view model, the first EXCHANGE word parsed into the Exchange enum, and codes for exchange and
 * DP-stock keywords among the words. SearchParams clears Params first, so the dictionary holds
 * only the latest query. Any exception is logged and the method returns this with whatever was
 * added before the failure. Keyword matching uses the constructor's dictionaries with exact,
 * case-sensitive keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.SmartSearch
{
    /// <summary>
    /// HeatMap Search
    /// </summary>
    public class SSHeatMap : IDisposable, ParamHunt
    {
        #region MEMBERS
        Dictionary<SS_Params, object> _Params = new Dictionary<SS_Params, object>();
        Dictionary<string, SS_HeapMapName> _HeatMapName;
        /// <summary>
        /// Several spellings map to one value, so the loop below guards this key and keeps only the
        /// first match.
        /// </summary>
        Dictionary<string, SS_HeapMapName> _DPStocksName;
        /// <summary>
        /// The loop stores the int of the matched value, not the enum itself.
        /// </summary>
        Dictionary<string, SS_HeatMapExch> _HeatMapExchange;
        #endregion

        #region Public
        /// <summary>
        /// SS Heat Map
        /// </summary>
        public SSHeatMap()
        {
            _Params = new Dictionary<SS_Params, object>();
            _DPStocksName = new Dictionary<string, SS_HeapMapName>();
            _HeatMapName = new Dictionary<string, SS_HeapMapName>();
            _DPStocksName.Add("MFARR", SS_HeapMapName.MYDPSTOCKS);
            _DPStocksName.Add("MY DPSTOCKS", SS_HeapMapName.MYDPSTOCKS);
            _DPStocksName.Add("DPSTOCKS", SS_HeapMapName.MYDPSTOCKS);
            _DPStocksName.Add("MY-DPSTOCKS", SS_HeapMapName.MYDPSTOCKS);
            _HeatMapExchange = new Dictionary<string, SS_HeatMapExch>();
            _HeatMapExchange.Add("NSEHEATMAP", SS_HeatMapExch.NSE);
            _HeatMapExchange.Add("NSE HEATMAP", SS_HeatMapExch.NSE);
            _HeatMapExchange.Add("NSE-HEATMAP", SS_HeatMapExch.NSE);
            _HeatMapExchange.Add("BSEHEATMAP", SS_HeatMapExch.BSE);
            _HeatMapExchange.Add("BSE HEATMAP", SS_HeatMapExch.BSE);
        }
        /// <summary>
        /// IsCommandParamExists
        /// </summary>
        /// <param name="commandDetails"></param>
        /// <returns></returns>
        public bool IsCommandParamExists(CommandDetails commandDetails)
        {
            // Returns false for every command.
            return false;
        }
        /// <summary>
        /// SearchParams
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="SearchWords"></param>
        /// <param name="SsInput"></param>
        /// <returns></returns>
        public ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            try
            {
                _Params.Clear();

                var tmpSearchVM = sender as SmartSearchViewModel;
                if (tmpSearchVM != null)
                {
                    // The module entry is stored as raw word text under HeatmapName.
                    if (tmpSearchVM.SearchModuleList.ContainsKey(SS_Modules.HEATMAP))
                    {
                        var tmpSearchWord = tmpSearchVM.SearchModuleList[SS_Modules.HEATMAP] as SearchWord;
                        if (tmpSearchWord != null)
                            _Params.Add(SS_Params.HeatmapName, tmpSearchWord.Word);
                    }
                }

                // Unlike the other entries, this stores the Exchange enum value returned by
                // Enum.Parse; a word naming no member throws and lands in the catch.
                var exchangeWord = SearchWords.FirstOrDefault(word => word.KeyWordType == KeyWordType.EXCHANGE);
                if (exchangeWord != null)
                {
                    if (!this._Params.ContainsKey(SS_Params.Exchange))
                        this._Params.Add(SS_Params.Exchange, Enum.Parse(typeof(Exchange), exchangeWord.Word.ToString()));
                }

                if (SearchWords.Count > 0)
                {
                    for (int i = 0; i < SearchWords.Count; i++)
                    {
                        if (_HeatMapName.ContainsKey(SearchWords[i].Word.ToString()) == true)
                            _Params.Add(SS_Params.HeatmapName, (int)_HeatMapName[SearchWords[i].Word.ToString()]);
                        // A second exchange keyword in one query, for example "NSEHEATMAP" then
                        // "BSE HEATMAP", makes this Add throw; the catch then returns with NSE
                        // stored and later words unread.
                        if (_HeatMapExchange.ContainsKey(SearchWords[i].Word.ToString()) == true)
                            _Params.Add(SS_Params.HeatmapExch, (int)_HeatMapExchange[SearchWords[i].Word.ToString()]);
                        if (_DPStocksName.ContainsKey(SearchWords[i].Word.ToString()) == true)
                        {
                            // The guard keeps the first DP-stocks spelling, so "DPSTOCKS" and
                            // "MY-DPSTOCKS" together store MYDPSTOCKS once without error.
                            if (!this._Params.ContainsKey(SS_Params.HeatmapDpStocks))
                                _Params.Add(SS_Params.HeatmapDpStocks, _DPStocksName[SearchWords[i].Word.ToString()]);
                        }
                    }
                }

                return this;
            }
            catch (Exception ex)
            {
                SSUtility.Log("SSHeatMap.SearchParams " + ex.Message + "\t" + ex.StackTrace, LogType.Exception);
                // Returning this on failure lets the caller read the partial Params rather than
                // handle the exception.
                return this;
            }
        }
        /// <summary>
        /// Params
        /// </summary>
        public Dictionary<SS_Params, object> Params
        {
            get { return _Params; }
            set { _Params = value; }
        }
        /// <summary>
        /// IsExixtsInModule
        /// </summary>
        /// <param name="searchWord"></param>
        /// <returns></returns>
        public bool IsExixtsInModule(List<SearchWord> searchWord)
        {
            return false;
        }
        #endregion

        #region DISPOSE
        public void Dispose()
        {
            _Params.Clear();
        }
        #endregion
    }
}
