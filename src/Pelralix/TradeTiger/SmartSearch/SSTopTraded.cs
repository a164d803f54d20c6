/*
 * Command and module checks return false and SearchParams returns null in this ParamHunt module.
 * The dictionary holds only what a caller assigns.
 */
using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.SmartSearch
{
    public class SSTopTraded : IDisposable, ParamHunt
    {
        Dictionary<SS_Params, object> _paramGroup = new Dictionary<SS_Params, object>();

        public SSTopTraded()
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
        /// Empties whatever dictionary Params holds now, including a shared one.
        /// </summary>
        public void Dispose()
        {
            Params.Clear();
        }
    }
}
