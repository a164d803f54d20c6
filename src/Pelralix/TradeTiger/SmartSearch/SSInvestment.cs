/*
 * Satisfies ParamHunt for investment queries without extracting any parameters: SearchParams
 * returns null and never touches _params, and both query checks return false.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.SmartSearch
{
    public class SSInvestment : IDisposable, ParamHunt
    {
        private Dictionary<SS_Params, object> _params = new Dictionary<SS_Params, object>();

        public SSInvestment()
        {

        }

        public bool IsCommandParamExists(CommandDetails commandDetails)
        {
            return false;
        }

        /// <summary>
        /// The null return, in place of this instance, gives callers no ParamHunt to read Params
        /// from.
        /// </summary>
        public ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            return null;
        }

        public Dictionary<SS_Params, object> Params
        {
            get
            {
                return _params;
            }
            set
            {
                _params = value;
            }
        }

        public bool IsExixtsInModule(List<SearchWord> searchWord)
        {
            return false;
        }

        /// <summary>
        /// Empties whatever dictionary Params last held.
        /// </summary>
        public void Dispose()
        {
            _params.Clear();
        }
    }

}
