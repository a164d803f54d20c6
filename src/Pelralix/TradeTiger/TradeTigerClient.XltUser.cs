/*
 * Handles two kinds of user queries for the client: showing an Ignite call popup and checking
 * whether the user holds the XltPicks or XltOption module. The popup request is handed to a shared
 * distributor, and each module check reads a flag from the user's module dictionary. All three
 * methods catch and log exceptions instead of passing them on, and the checks answer false after
 * any failure.
 */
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
		public void ShowIgniteCallPopup(string exchange, string scripName, int igniteCallId, Constants.eAccessModule pType)
		{
			try
			{
				// This runs before the distributor is used on every call. Note that the
				// distributor takes pType ahead of igniteCallId, a different order from this
				// method's parameters.
				InitIgnitePopupDistributor();
				ignitePopupDistributor.ShowIgniteCallPopup(exchange, scripName, pType, igniteCallId);
			}
			catch (Exception ex)
			{
				// The failure is only logged, so the caller gets no sign that the popup was not
				// shown.
				GeneralEvents.Reference.LogException(StringTable.Get(6208), ex);
			}
		}
		public bool IsXltUser()
		{
			try
			{
				// Checking the key first avoids a KeyNotFoundException. A module missing from the
				// dictionary counts as not granted, the same as a false flag.
				if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.XltPicks))
				{
					if (UserInfo.DicModule[Constants.eAccessModule.XltPicks])
					{
						return true;
					}
				}
				return false;
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException(ex);
			}
			// This is reached only after an exception, for example a NullReferenceException when
			// UserInfo or its DicModule is null.
			return false;
		}
		public bool IsXltOptionUser()
		{
			try
			{
				if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.XltOption))
				{
					if (UserInfo.DicModule[Constants.eAccessModule.XltOption])
					{
						return true;
					}
				}
				return false;
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.LogException(StringTable.Get(7849), ex);
			}
			return false;
		}
	}
}
