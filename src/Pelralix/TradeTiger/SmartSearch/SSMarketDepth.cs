/*
 * Prepares parameters for the market depth module. SearchParams resets _params, stores the view
 * model's selected market watch items when there are any, and sets the command to MARKETDEPTH when
 * the input already carries at least one scrip. IsCommandParamExists and IsExixtsInModule return
 * false.
 */
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.SmartSearch;

namespace Pelralix.TradeTiger.SmartSearch
{
	public class SSMarketDepth: ParamHunt,System.IDisposable
	{
		private Dictionary<SS_Params,object> _params = new Dictionary<SS_Params, object>();
		#region ParamHunt Implementation
		public SSMarketDepth()
		{
		}		

		public bool IsCommandParamExists(CommandDetails commandDetails)
		{
			
			return false;
		}
		

		public ParamHunt SearchParams(object sender,List<SearchWord> SearchWords,ref SmartSearchInput SsInput)
		{

            _params.Clear();

            SmartSearchViewModel ssVM = sender as SmartSearchViewModel;
            if (ssVM != null)
            {
                List<MarketWatchItem> item = ssVM.GetMarketItemsForAction();
				// A null or empty item list adds nothing and does not stop the scrip check below.
				if (item != null)
					{

						if (item.Count > 0)
						{
							_params.Add(SS_Params.MarketWatchItems, item);
						}

					}
							
            }

			// Runs even when sender is not a SmartSearchViewModel. It replaces any command set
			// earlier with MARKETDEPTH alone, and SsInput.Scrips must not be null.
			if (SsInput.Scrips.Count > 0)
            {
                SsInput.Command = new List<SS_Command> { SS_Command.MARKETDEPTH };
               
            }

		    return this;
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
