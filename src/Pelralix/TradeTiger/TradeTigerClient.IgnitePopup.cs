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
		/// <summary>
		/// The distributor is created lazily on first use, so its handlers are attached only once.
		/// </summary>
		internal void InitIgnitePopupDistributor()
		{
			if (ignitePopupDistributor == null)
			{
				ignitePopupDistributor = new IgnitePopupDistributor();
				ignitePopupDistributor.OnIgniteShowChart += OpenIgniteChart;
				ignitePopupDistributor.OpenIgniteSettings += OpenIgniteUserSettings;
			}
		}
		/// <summary>
		/// The Ignite pop-ups' settings button (IgnitePopupDistributor.OpenIgniteSettings): selects the Ignite page
		/// (tabIgnite) of the user settings window, when that window has been made.
		/// </summary>
		private void OpenIgniteUserSettings()
		{
			if (UserSettingsWindow != null)
			{
				UserSettingsWindow.tabIgnite.IsSelected = true;
			}
		}
	}
}
