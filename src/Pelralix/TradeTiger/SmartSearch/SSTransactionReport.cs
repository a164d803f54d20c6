/*
 * Implements the ParamHunt and IDisposable members without reading input. SearchParams returns
 * null, both query methods return false, and Params starts empty; Dispose clears whichever
 * dictionary is assigned.
 */
using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.SmartSearch
{
    public class SSTransactionReport : IDisposable, ParamHunt
    {
        private Dictionary<SS_Params, object> _params = new Dictionary<SS_Params, object>();
        public bool IsCommandParamExists(CommandDetails commandDetails)
        {
            return false;
        }

        /// <summary>
        /// Always null here, so callers receive no parameter holder from this class.
        /// </summary>
        public ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            return null;
        }

        public Dictionary<SS_Params, object> Params
        {
            get { return _params; }
            set { _params = value; }
        }
        public bool IsExixtsInModule(List<SearchWord> searchWord)
        {
            return false;
        }

        public void Dispose()
        {
            _params.Clear();
        }
    }
}
