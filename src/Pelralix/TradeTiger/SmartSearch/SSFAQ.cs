/*
 * Pulls the FAQ keyword out of a smart search: SearchParams clears Params and, when the sender is
 * a SmartSearchViewModel whose SearchModuleList holds an FAQ entry that is a SearchWord, stores
 * that word's text under SS_Params.FAQKeyword. The SearchWords list and SsInput are not read, and
 * IsCommandParamExists and IsExixtsInModule return false for any input.
 */
using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.SmartSearch
{
    /// <summary>
    /// SS FAQ, which holds the FAQ Parameters
    /// </summary>
    public class SSFAQ : IDisposable, ParamHunt
    {
        #region MEMBERS
        Dictionary<SS_Params, object> _Params = new Dictionary<SS_Params, object>();
        #endregion

        #region Public
        /// <summary>
        /// SS FAQ
        /// </summary>
        public SSFAQ()
        {
        }
        /// <summary>
        /// IsCommandParamExists
        /// </summary>
        /// <param name="commandDetails"></param>
        /// <returns></returns>
        public bool IsCommandParamExists(CommandDetails commandDetails)
        {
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
            // Clearing before the lookup drops a keyword from an earlier query and keeps the Add
            // below from hitting a duplicate key.
            _Params.Clear();

            var tmpSearchVM = sender as SmartSearchViewModel;
            // A null sender or one of another type leaves Params empty instead of throwing.
            if (tmpSearchVM != null)
            {
                if (tmpSearchVM.SearchModuleList.ContainsKey(SS_Modules.FAQ))
                {
                    // The entry is cast with as, so a value that is not a SearchWord is skipped.
                    var tmpSearchWord = tmpSearchVM.SearchModuleList[SS_Modules.FAQ] as SearchWord;
                    if (tmpSearchWord != null)
                        _Params.Add(SS_Params.FAQKeyword, tmpSearchWord.Word);
                }
            }

            return this;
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
