/*
 * Builds option chain parameters from the first scrip of the smart-search input. Each SearchParams
 * call creates a fresh OptionChainInfo, clears _params and, when a scrip is present, sets up the
 * info with the indices option and the scrip code before storing it under OptionChainInfo.
 * Exceptions are logged and swallowed, so the caller gets this instance back whether or not the
 * lookup worked.
 */
using System.Collections.Generic;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.SmartSearch;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.SmartSearch
{
	public class SSOptionChain: ParamHunt,System.IDisposable
	{
        OptionChainInfo _optionChainInfo;
		private Dictionary<SS_Params,object> _params = new Dictionary<SS_Params, object>();
		#region ParamHunt Implementation
		public SSOptionChain()
		{
		}		

		public bool IsCommandParamExists(CommandDetails commandDetails)
		{
			
			return false;
		}
		
        public ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput)
        {

            try
            {
                // A new object per call means an OptionChainInfo returned by an earlier search is
                // not altered by this one.
                _optionChainInfo = new OptionChainInfo();

                _params.Clear();
                // With no scrips the result carries no parameters; Scrips itself must not be null.
                if (SsInput.Scrips.Count > 0)
                {

					// Only the first scrip is used; its name is overwritten from the scrip code lookup,
					// changing the caller's ScripDetail.
					ScripDetail scripDetail = SsInput.Scrips[0];
					scripDetail.ScripName = MarketData.GetScripNameFromScripCode(scripDetail.ScripCode);
					
                    // Set is given the indices constant before the scrip code is assigned, so the
                    // code written next is not affected by what Set does.
                    _optionChainInfo.Set(StringConstant.OPTION_CHAIN_INDICES);
                    // The code is stored upper-cased.
                    _optionChainInfo.ScripCode = scripDetail.ScripCode.ToUpper();

                    _params.Add(SS_Params.OptionChainInfo,_optionChainInfo);
                }

                return this;

            }
            catch (System.Exception ex)
            {
                // The log line joins the class name, the method label, the message and the stack
                // trace. A failure before the final Add leaves _params empty.
                SSUtility.Log("SSOptionChain" + StringConstant.METHOD + "-Search" + ex.Message + " " + ex.StackTrace, LogType.Exception);
                return this;
            }

        }

		public Dictionary<SS_Params, object> Params
		{
			set{ _params = value;}
			get{ return _params;}
		}
		#endregion
		#region IDisposable
		public void Dispose()
        {
			_params.Clear();
        }

		public bool IsExixtsInModule(List<SearchWord> searchWord)
        {
            return false;
        }
		#endregion
	}
}
