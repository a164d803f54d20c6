/*
 * Parameter parser whose dictionary stays empty unless the caller assigns one. SearchParams
 * returns null without reading the input, and Dispose clears the dictionary.
 */
using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Tools
{
    public class SSFundTransfer : ParamHunt, IDisposable
    {
        private Dictionary<SSConstants.SS_Params, object> m_Params = new Dictionary<SSConstants.SS_Params, object>();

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

        public void Dispose()
        {
            this.m_Params.Clear();
        }

        /// <summary>
        /// Ignores all arguments and returns null instead of this instance.
        /// </summary>
        public override ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            return null;
        }
    }
}
