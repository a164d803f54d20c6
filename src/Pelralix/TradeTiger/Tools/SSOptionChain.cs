/*
 * Builds option-chain search parameters from the first scrip in the smart-search input. A fresh
 * OptionChainInfo from the helper gets the instrument "OPTIDX" and that scrip's exchange, and it
 * is stored under the OptionChainInfo key. With no scrips the dictionary is left empty. Any
 * exception is shown in an error message box, and the instance is still returned.
 */
namespace Pelralix.TradeTiger.Tools
{
    using Pelralix.TradeTiger.Global;
    using System;
    using System.Collections.Generic;

    public class SSOptionChain : ParamHunt, IDisposable
    {
        private Dictionary<SSConstants.SS_Params, object> _params = new Dictionary<SSConstants.SS_Params, object>();
        private OptionChainInfo OptnChainInfo;

        public override ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {
            try
            {
                // A new info object on every call keeps fields set during a previous search from
                // carrying over. If this call throws, Clear has not run yet, so the previous
                // entries remain.
                this.OptnChainInfo = SmartSearchHelper.InitOptionChainInfo();
                this._params.Clear();
                // Only Scrips[0] is used; with several scrips, the rest are ignored.
                if (SsInput.Scrips.Count > 0)
                {
                    ScripDetail _oScripDetail = SsInput.Scrips[0];
                    this.OptnChainInfo.Instrument = "OPTIDX";
                    this.OptnChainInfo.Exchange = _oScripDetail.Exchange;
                    this._params.Add(SSConstants.SS_Params.OptionChainInfo, this.OptnChainInfo);
                }
            }
            catch (Exception exception)
            {
                // The exception is reported rather than rethrown, so the caller gets this with
                // whatever the dictionary held when the failure happened.
                GeneralEvents.Reference.ShowMessageBoxError("SSG_OptionChain", ExceptionUtility.FormatExceptionMessage(exception));
            }
            return this;
        }

        public override Dictionary<SSConstants.SS_Params, object> Params
        {
            get
            {
                return this._params;
            }
            set
            {
                this._params = value;
            }
        }

        public void Dispose()
        {
            this.Params.Clear();
        }
    }
}
