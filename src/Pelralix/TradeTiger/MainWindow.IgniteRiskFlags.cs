/*
 * Keeps Ignite risk-profile entries in the ribbon in step with whether each profile's service is
 * running, and clears two references when an event fires. IgniteAddRemoveRiskFlag walks six ribbon
 * menus and looks up each submenu's header in the shared DicIgniteValues of CmdIgnite. For each
 * matching RiskData it reads IsServiceStarted. EN, HO and SN are gated by module access and enable
 * their items only while the service is stopped. FN, IO and TN always run and enable their items
 * only while it is started, so the two groups are enabled in opposite states.
 */
using DevExpress.Data;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.Properties;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.TS.Equity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Windows.Interop;

namespace Pelralix.TradeTiger
{
	public partial class MainWindow : Window
	{

		/// <summary>
		/// An item is left with its current IsEnabled value when its parent header has no entry or
		/// its own header matches no ProfileName. The method only changes items it has data for.
		/// </summary>
		private void IgniteAddRemoveRiskFlag()
		{
			try
			{
				// A module missing from DicModule and one mapped to false are treated alike, and
				// the EN menu is left untouched.
				if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.IGNITE_ADD_RISK_MODULE))
				{
					if (UserInfo.DicModule[Constants.eAccessModule.IGNITE_ADD_RISK_MODULE])
					{
						foreach (RibbonMenuItem profileMenu in EN.Items)
						{
							foreach (RibbonMenuItem profileItem in profileMenu.Items)
							{
								if (CmdIgnite.GetInstance().DicIgniteValues.ContainsKey(profileMenu.Header.ToString()))
								{
									// The parent menu's header selects the profile list, and the
									// item's header selects the RiskData by ProfileName. If names
									// are duplicated, only the first match counts.
									RiskData riskData = CmdIgnite.GetInstance().DicIgniteValues[profileMenu.Header.ToString()].FirstOrDefault(risk => risk.ProfileName == Convert.ToString(profileItem.Header));
									if (riskData != null)
									{
										// The item is enabled only while the service is stopped,
										// so IsServiceStarted true gives IsEnabled false.
										profileItem.IsEnabled = !riskData.IsServiceStarted;
									}
								}
							}
						}
					}
				}
				// HO follows the same pattern as EN under its own access key.
				if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.IGNITE_FUT_ADD_RISK_MODULE))
				{
					if (UserInfo.DicModule[Constants.eAccessModule.IGNITE_FUT_ADD_RISK_MODULE])
					{
						foreach (RibbonMenuItem profileMenu in HO.Items)
						{
							foreach (RibbonMenuItem profileItem in profileMenu.Items)
							{
								if (CmdIgnite.GetInstance().DicIgniteValues.ContainsKey(profileMenu.Header.ToString()))
								{
									RiskData riskData = CmdIgnite.GetInstance().DicIgniteValues[profileMenu.Header.ToString()].FirstOrDefault(risk => risk.ProfileName == Convert.ToString(profileItem.Header));
									if (riskData != null)
									{
										profileItem.IsEnabled = !riskData.IsServiceStarted;
									}
								}
							}
						}
					}
				}
				// SN follows the same pattern as EN under its own access key.
				if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.IGNITE_OPT_ADD_RISK_MODULE))
				{
					if (UserInfo.DicModule[Constants.eAccessModule.IGNITE_OPT_ADD_RISK_MODULE])
					{
						foreach (RibbonMenuItem profileMenu in SN.Items)
						{
							foreach (RibbonMenuItem profileItem in profileMenu.Items)
							{
								if (CmdIgnite.GetInstance().DicIgniteValues.ContainsKey(profileMenu.Header.ToString()))
								{
									RiskData riskData = CmdIgnite.GetInstance().DicIgniteValues[profileMenu.Header.ToString()].FirstOrDefault(risk => risk.ProfileName == Convert.ToString(profileItem.Header));
									if (riskData != null)
									{
										profileItem.IsEnabled = !riskData.IsServiceStarted;
									}
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Because the exception is logged here, the FN, IO and TN passes below still run
				// after a failure in the gated passes.
				Logger.Logger.LogFatal("MainWindow" + ex);
			}
			// These passes run outside the try and without an access check, so an exception here
			// reaches the caller. Their enabled state is the inverse of the three gated menus.
			foreach (RibbonMenuItem profileMenu in FN.Items)
			{
				foreach (RibbonMenuItem profileItem in profileMenu.Items)
				{
					if (CmdIgnite.GetInstance().DicIgniteValues.ContainsKey(profileMenu.Header.ToString()))
					{
						RiskData riskData = CmdIgnite.GetInstance().DicIgniteValues[profileMenu.Header.ToString()].FirstOrDefault(risk => risk.ProfileName == Convert.ToString(profileItem.Header));
						if (riskData != null)
						{
							// The item is enabled only while the service is running, so
							// IsServiceStarted false gives IsEnabled false.
							profileItem.IsEnabled = riskData.IsServiceStarted;
						}
					}
				}
			}
			foreach (RibbonMenuItem profileMenu in IO.Items)
			{
				foreach (RibbonMenuItem profileItem in profileMenu.Items)
				{
					if (CmdIgnite.GetInstance().DicIgniteValues.ContainsKey(profileMenu.Header.ToString()))
					{
						RiskData riskData = CmdIgnite.GetInstance().DicIgniteValues[profileMenu.Header.ToString()].FirstOrDefault(risk => risk.ProfileName == Convert.ToString(profileItem.Header));
						if (riskData != null)
						{
							profileItem.IsEnabled = riskData.IsServiceStarted;
						}
					}
				}
			}
			foreach (RibbonMenuItem profileMenu in TN.Items)
			{
				foreach (RibbonMenuItem profileItem in profileMenu.Items)
				{
					if (CmdIgnite.GetInstance().DicIgniteValues.ContainsKey(profileMenu.Header.ToString()))
					{
						RiskData riskData = CmdIgnite.GetInstance().DicIgniteValues[profileMenu.Header.ToString()].FirstOrDefault(risk => risk.ProfileName == Convert.ToString(profileItem.Header));
						if (riskData != null)
						{
							profileItem.IsEnabled = riskData.IsServiceStarted;
						}
					}
				}
			}
		}

		/// <summary>
		/// This handler drops the lf and xltoptCallGenerate references by setting both to null. It
		/// ignores its sender and event arguments.
		/// </summary>
		private void als(object sen, EventArgs ee)
		{
			lf = null;
			TradeTigerClient.Reference.xltoptCallGenerate = null;
		}
	}
}
