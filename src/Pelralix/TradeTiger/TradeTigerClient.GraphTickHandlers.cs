using Pelralix.TradeTiger;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.UserSettings;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;

namespace Pelralix.TradeTiger
{
	public sealed partial class TradeTigerClient
	{
		/// <summary>
		/// Converts chart scrips into market-watch rows, deriving the exchange name from each
		/// exchange code, and adds them in one batch tagged as coming from the chart module.
		/// </summary>
		private void Graph_OnAddToMWandSaveScripList(GraphContainer mContainer, List<ScripData> lstScripData)
		{
			try
			{
				List<MarketWatchItem> list = new List<MarketWatchItem>();
				foreach (ScripData scripData in lstScripData)
				{
					list.Add(new MarketWatchItem
					{
						ExchangeCode = scripData.Exchange,
						ScripCode = scripData.ScripCode,
						Symbol = scripData.Symbol,
						Exchange = Constants.GetExchangeName(scripData.Exchange)
					});
				}
				this.AddToMarketWatch(list, TTModules.Graph);
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogError(StringResource.AddToMarketWatchError + ex);
			}
		}

		/// <summary>
		/// Fetches the current tick and loads the matching contract list into the container:
		/// commodity lists for the commodity exchange, derivative lists otherwise. Empty or null
		/// lists leave the container unchanged.
		/// </summary>
		private Tick Graph_OnADDCurrentTickData(GraphContainer mContainer, ScripData scripdata, int reqLat = 100, string req = "")
		{
			Tick tick = null;
			try
			{
				tick = this.GetTick(scripdata.Exchange, scripdata.ScripCode, Constants.RequestTranCode.AnnualReport);
				if (mContainer.GraphKey.Exchange == StringResource.CommodityExCode)
				{
					CommScripMaster[] array = mContainer.GetCommScripMaster(tick, reqLat, "");
					if (array != null && array.Length > 0)
					{
						mContainer.SetCommScripMaster(array);
					}
				}
				else
				{
					DerScripMaster[] array2 = mContainer.GetDerScripMaster(tick, reqLat, req);
					if (array2 != null && array2.Length > 0)
					{
						mContainer.SetDerScripMaster(array2);
					}
				}
			}
			catch (Exception ex)
			{
				// Failures are reported as a status message and the tick fetched so far, possibly
				// null, is still returned.
				GeneralEvents.Reference.InvokeStatusMessage(this, StringResource.CurrentTickError + ex);
			}
			return tick;
		}
	}
}
