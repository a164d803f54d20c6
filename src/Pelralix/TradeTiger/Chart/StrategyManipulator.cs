/*
 * Fills the two public lists with strategies for one scrip on one exchange, and each method clears
 * its list first so the list holds only the latest results. GetSubStrategies looks up the scrip's
 * trimmed symbol and queries subscribed strategies by it. GetAlertStrategies queries alert
 * strategies by the numeric scrip code and reports failures through GeneralEvents instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.StrategyRepository;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.Chart
{
	public class StrategyManipulator
	{
		public List<SubscribedStrategy> lstSubscribedStrategy = new List<SubscribedStrategy>();
		public List<StrategyMaster> lstStrategyMaster = new List<StrategyMaster>();
	
		public void GetSubStrategies(string ExchShort, string ScripCode)
		{
			lstSubscribedStrategy.Clear();
			string a = A(ExchShort, ScripCode);
			IEnumerable<SubscribedStrategy> b = StrategyDataAccess.GetSubscribedStrategies(Ignite.BusinessConfiguration, ExchShort, a);
			foreach (SubscribedStrategy c in b)
			{
				// A Mode of 0 is rewritten as 1 on the strategy object itself before it is listed.
				if (c.Mode == 0)
				{
					c.Mode = 1;
				}
				lstSubscribedStrategy.Add(c);
			}
		}
	
		public void GetAlertStrategies(string ExchShort, string ScripCode)
		{
			try
			{
				lstStrategyMaster.Clear();
				int ScripID = 0;
				// A non-numeric scrip code leaves the list empty and skips the query.
				if (int.TryParse(ScripCode, out ScripID) != true)
					return;
				IEnumerable<StrategyMaster> StrategyMasters = StrategyDataAccess.GetAlertStrategies(Ignite.BusinessConfiguration, ExchShort, ScripID);
				if (StrategyMasters != null)
				{
					foreach (StrategyMaster a in StrategyMasters)
					{
						lstStrategyMaster.Add(a);
					}
				}
			}
			catch (System.Exception Ex)
			{
				GeneralEvents.Reference.RaiseException(this, Ex.ToString());
			}
		}
	
		private static string A(string a, string e)
		{
			// This yields an empty string when the scrip is not found and calls GetScrip twice
			// when it is.
			string b = (ScripMasterProvider.GetScrip(a, e.ToString()) != null)
				? ((ScripMaster)ScripMasterProvider.GetScrip(a, e.ToString())).ScripSymbol
				: string.Empty;
	
			return b.Trim();
		}
	}
}
