using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
	public sealed partial class TradeTigerClient
	{
		public void InvokeGraph(string exCode, string scripCode, bool isNew, bool IsFromATCAlertWindow = false, bool IsAlertCall = false, bool IsViaShortCut = false, string invokfrom = null, List<MarketWatchItem> lstm = null)
		{
			string invokeCount = string.Empty;
			try
			{
				// When reusing, the recently opened form key is kept unless it names an alert
				// window and no chart is open; in that case a fresh "Form" + TWGraph key is issued
				// and the counter advanced, e.g. TWGraph 3 gives "Form3" and leaves 4.
				if (!isNew && string.Compare(Pelralix.TradeTiger.Global.Constants.RecentlyOpenedGraph, string.Empty) != 0)
				{
					if (!Pelralix.TradeTiger.Global.Constants.RecentlyOpenedGraph.Contains("Alert"))
					{
						invokeCount = Pelralix.TradeTiger.Global.Constants.RecentlyOpenedGraph;
					}
					else if (this.FeedServerExchanges.DicGraphCollection.Count > 0)
					{
						invokeCount = Pelralix.TradeTiger.Global.Constants.RecentlyOpenedGraph;
					}
					else
					{
						invokeCount = "Form" + Pelralix.TradeTiger.Global.Constants.TWGraph;
						++Pelralix.TradeTiger.Global.Constants.TWGraph;
					}
					Pelralix.TradeTiger.Global.Constants.RecentlyOpenedGraph = invokeCount;
				}
				else
				{
					invokeCount = "Form" + Pelralix.TradeTiger.Global.Constants.TWGraph;
					++Pelralix.TradeTiger.Global.Constants.TWGraph;
				}
				// The counter has already advanced by this point, so a null exchange or scrip code
				// still consumes a form number without opening a chart.
				if (exCode == null || scripCode == null)
					return;
				this.InvokeGraph(exCode, scripCode, isNew, invokeCount, null, null, IsFromATCAlertWindow, IsAlertCall, IsViaShortCut, invokfrom, false, false, lstm, false);
			}
			catch (Exception ex)
			{
				ErrorLog.WriteLog(string.Concat("InvokeGraphMethodException", ex.Message, ex.StackTrace));
			}
		}
	}
}
