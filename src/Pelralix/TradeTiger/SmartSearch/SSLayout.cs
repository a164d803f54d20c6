/*
 * Captures the layout name from a smart search: SearchParams clears Params, then, for a
 * SmartSearchViewModel sender, stores the text of the LAYOUT entry in SearchModuleList under
 * SS_Params.LayouttName. The name is looked up twice, first by the private overload and then by
 * the public method behind a ContainsKey guard, so at most one entry is kept. Exceptions are
 * logged and the method still returns this.
 */
using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.SmartSearch
{
    /// <summary>
    /// Layout search, which will parse keyword search
    /// </summary>
    public class SSLayout : IDisposable, ParamHunt
    {
        #region MEMBERS
        Dictionary<SS_Params, object> _Params = new Dictionary<SS_Params, object>();
        #endregion

        #region PUBLIC
        /// <summary>
        /// SS Layout
        /// </summary>
        public SSLayout()
        {
        }
        /// <summary>
        /// ISCommandParamsExits
        /// </summary>
        /// <param name="commandDetails"></param>
        /// <returns></returns>
        public bool IsCommandParamExists(CommandDetails commandDetails)
        {
            return false;
        }
        /// <summary>
        /// Search Params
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
                    // Runs before the lookup below; the private overload catches and logs its own
                    // exceptions, so a failure there does not stop the second attempt.
                    SearchParams(tmpSearchVM, SsInput.Scrips, SearchWords);
                    if (tmpSearchVM.SearchModuleList.ContainsKey(SS_Modules.LAYOUT))
                    {
                        var tmpSearchWord = tmpSearchVM.SearchModuleList[SS_Modules.LAYOUT] as SearchWord;
                        if (tmpSearchWord != null)
                        {
                            // When the entry is a SearchWord the private overload has already
                            // stored it, so this guard skips the Add that would otherwise throw on
                            // the duplicate key.
                            if (!this._Params.ContainsKey(SS_Params.LayouttName))
                                this._Params.Add(SS_Params.LayouttName, tmpSearchWord.Word);
                        }
                    }
                }

                // Returns this so the caller can read Params from the result.
                return this;
            }
            catch (Exception ex)
            {
                SSUtility.Log("SSLayout.SearchParams " + ex.Message + "\t" + ex.StackTrace, LogType.Exception);
                return this;
            }
        }

        /// <summary>
        /// Requires a non-null searchVM; the public caller only passes one after its null check.
        /// </summary>
        private void SearchParams(SmartSearchViewModel searchVM, List<ScripDetail> scrips, List<SearchWord> searchWords)
        {
            try
            {
                if (searchVM.SearchModuleList.ContainsKey(SS_Modules.LAYOUT))
                {
                    var tmpSearchWord = searchVM.SearchModuleList[SS_Modules.LAYOUT] as SearchWord;
                    if (tmpSearchWord != null)
                        _Params.Add(SS_Params.LayouttName, tmpSearchWord.Word);
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log("SearchParams " + ex.Message + "\t" + ex.StackTrace, LogType.Exception);
            }
        }
        /// <summary>
        /// Parmas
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
