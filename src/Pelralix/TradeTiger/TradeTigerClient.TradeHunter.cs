using StringTable = global::TradeTiger.StringTable;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Ignite.View;
using Pelralix.TradeTiger.Ignite.ViewModel;
using Pelralix.TradeTiger.Ignite.Model;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using IOrder = Pelralix.TradeTiger.OrderServices.IOrder;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.TradeHunter;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.XltOption;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Threading;

namespace Pelralix.TradeTiger
{
	public sealed partial class TradeTigerClient
	{
		internal void InitTradeHunterLevelWatch()
		{
			try
			{
				if (tradehunterLevelWatch == null)
				{
					tradehunterLevelWatch = new LevelWatch();
					LevelWatchVM.OpenChartFromTradeHunterLevelWatchCallback += OnOpenChartFromTHLevelWatch;
					LevelWatchPopupDistributer.OnOpenUserSettings += OnFetchUserSettings;
					LevelWatchVM.TradeHunterOrderPlaceCallback += PlaceTradeHunterOrder;
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException(StringTable.Get(8554), ex);
			}
		}
		/// <summary>
		/// The scanner object is created once, but Init runs on every call.
		/// </summary>
		internal void InitCaveatScanner()
		{
			try
			{
				if (thCeveatScanner == null)
				{
					thCeveatScanner = new CeveatScanner();
				}
				thCeveatScanner.InitializeCeveatScanner();
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException(StringTable.Get(8643), ex);
			}
		}
		private void OnFetchUserSettings()
		{
			try
			{
				RequestManager.Reference.GetModuleRestrictValue(StringTable.Get(8198));
				bool onState = RequestManager.Reference.GetHasRight(StringTable.Get(8198), true);
				bool igniteTabState = UserSettingsWindow.tabIgnite.IsEnabled;
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException(StringTable.Get(8223), ex);
			}
		}
		private void PlaceTradeHunterOrder(IOrder order, Tick md)
		{
			try
			{
				PopulateOrder(order, md, OrderInvoke.LocalOrder, 0);
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException(StringTable.Get(8332), ex);
			}
		}
	}
}
