using System;
using System.Windows;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Data;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.CustomMessageBox;

namespace Pelralix.TradeTiger
{
    using Pelralix.MCastRawSocket;
    using Pelralix.TradeTiger.ScripMasterDownloader;
    using Pelralix.TradeTiger.AddScrip;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.MFAddScrip;
    using Pelralix.TradeTiger.AdvancedMarketSummary;
    using Pelralix.TradeTiger.AdvanceOptionChain;
    using Pelralix.TradeTiger.AddStgyScrip;
    using Pelralix.TradeTiger.AlertToTrade;
    using Pelralix.TradeTiger.AdminReport;
    using Pelralix.TradeTiger.MFOrder;
    using Pelralix.TradeTiger.BulkOrder;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Downloader;
    using Global;
    using Chart;
    using GraphSettings;
    using Ignite.ViewModel;
    using Ignite;
    using Ignite.View;
    using IgniteScanner;
    using Pelralix.TradeTiger.Login;
    using MarketWatch;
    using MarketDepth;
    using MFMarketWatch;
    using MFOrderReport;
    using NewsandEventsNew;
    using Indices;
    using RelativeStrength;
    using OrderReport;
    using OptionChain;
    using OptionCalculator;
    using Order;
    using PriceAlert;
    using ReportServices;
    using Research.Controls;
    using Research;
    using TradeTigerLayer;
    using SpanCalculator;
    using StockBoard;
    using StrategySetting;
    using TradeHunter;
    using SheruAmibroker;
    using Tools;
    using UserSettings;
    using XltOption;
    using Ticker;
    using ExchangeIndices;
    using CustomerInfo;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;

    /// <summary>
    /// Members of the client that the start and the servers read.
    /// </summary>
    public sealed partial class TradeTigerClient
    {
        private TradingServerExchanges _objTradingServerExchange;
		public SpanCalculator.SpanCalculatorControl SpanCalculatorWindow
		{
			get
			{
				return this.oSpanCalculatorControl;
			}
			internal set
			{
				this.oSpanCalculatorControl = value;
			}
		}

		public PriceAlert.PriceAlertControl PriceAlertWindow
		{
			get
			{
				return this.oPriceAlertControl;
			}
			private set
			{
				this.oPriceAlertControl = value;
			}
		}

		public AllIndicesControl AllIndicesWindow
		{
			get
			{
				return this.oIndicesControl;
			}
			private set
			{
				this.oIndicesControl = value;
			}
		}

		public WorldIndicesControl WorldIndicesWindow
		{
			get
			{
				return this.wordIndicesControl;
			}
			private set
			{
				this.wordIndicesControl = value;
			}
		}

		/// <summary>
		/// Unlike the option sheet, each call here creates a new indices control and wires new
		/// handlers. The previous instance's handlers are not detached here.
		/// </summary>
		internal void InitAllIndices()
		{
			try
			{
				AllIndicesWindow = new AllIndicesControl();
				AllIndicesWindow.OnLogger += WorldIndices_OnLogger;
				AllIndicesWindow.OnAddInMarketWatch += Custom_OnAddInMarketWatchhanlder;
				AllIndicesWindow.OnAllIndicesSubUnSub += AllIndices_OnAllIndicesSubUnSub;
			}
			catch (Exception Ex)
			{
				TTLogger.GetLogger().Error(Ex);
			}
		}

		/// <summary>
		/// Every index in the market data is subscribed or unsubscribed as one batch under the
		/// exchange-indices module. The feed exchange is derived from each index's segment.
		/// </summary>
		private void AllIndices_OnAllIndicesSubUnSub(bool IsSubscribe)
		{
			List<Global.MarketWatchItem> indexExeSubUnSubList = new List<Global.MarketWatchItem>();
			foreach (KeyValuePair<string, Global.MarketIndex> indexVoControl in Global.MarketData.IndexValues)
			{
				indexExeSubUnSubList.Add(new Global.MarketWatchItem
				{
					Exchange = indexVoControl.Value.ExchangeName,
					ScripCode = indexVoControl.Value.ScripCode
				});
			}
			List<Global.MarketWatchItem> itemList = FeedServerExchanges.SubscribeUnsubscribeScrip(indexExeSubUnSubList, IsSubscribe, Global.Constants.TTModules.ExchangeIndices);
		}

		public void InitializeWorldIndices()
		{
			try
			{
				WorldIndicesWindow = new WorldIndicesControl();
				WorldIndicesWindow.OnWorldIndicesRequest += WorldIndices_OnRequest;
				WorldIndicesWindow.OnLogger += WorldIndices_OnLogger;
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteExceptionLog(ex);
			}
		}

		private void WorldIndices_OnLogger(object sender, string response)
		{
			GeneralEvents.Reference.WriteErrorLog(response);
		}

		private void WorldIndices_OnRequest(object request, string response)
		{
			FeedServer.SendRawRequest(response);
		}
    }
}
