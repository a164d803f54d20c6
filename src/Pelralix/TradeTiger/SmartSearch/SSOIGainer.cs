/*
 * SearchParams returns null and both checks return false, so this ParamHunt module reports no
 * match and no parameters. The dictionary stays as callers leave it.
 */
using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.SmartSearch
{
    public class SSOIGainer : IDisposable, ParamHunt
    {
        Dictionary<SS_Params, object> _paramGroup = new Dictionary<SS_Params, object>();

        public SSOIGainer()
        {
        }
        public bool IsCommandParamExists(CommandDetails commandDetails)
        {
            return false;
        }
        public ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            return null;
        }
        public Dictionary<SS_Params, object> Params
        {
            get { return _paramGroup; }
            set { _paramGroup = value; }
        }
        public bool IsExixtsInModule(List<SearchWord> searchWord)
        {
            return false;
        }
        /// <summary>
        /// Clears the current dictionary, including one supplied through Params.
        /// </summary>
        public void Dispose()
        {
            Params.Clear();
        }
    }
}
