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
		private void DisplayIgniteAddRemoveRiskSingleProfile()
		{
			// The whole rebuild runs only when a granted segment's start list is still empty, or
			// when the remove-risk module is granted. Once built, the menus are left as they are,
			// and IgniteAddRemoveRiskFlag refreshes their enabled state.
			if ((UserInfo.DicModule[Constants.eAccessModule.IGNITE_ADD_RISK_MODULE] && EN.Items.Count <= 0) || (UserInfo.DicModule[Constants.eAccessModule.IGNITE_FUT_ADD_RISK_MODULE] && HO.Items.Count <= 0) || UserInfo.DicModule[Constants.eAccessModule.IGNITE_REMOVE_RISK_MODULE] || (UserInfo.DicModule[Constants.eAccessModule.IGNITE_OPT_ADD_RISK_MODULE] && SN.Items.Count <= 0))
			{
				try
				{
					// EN is cleared before the user-type check, so a non-MULTI user is left with
					// an empty EN and no other list touched.
					EN.Items.Clear();
					if (UserInfo.UserType != Constants.UserType.MULTI)
					{
						return;
					}
					FN.Items.Clear();
					HO.Items.Clear();
					IO.Items.Clear();
					SN.Items.Clear();
					TN.Items.Clear();
					// Each key gives one submenu per granted segment, with one child per RiskData
					// profile in that key's list. A key with an empty list still gets an empty
					// submenu.
					foreach (KeyValuePair<string, List<RiskData>> dicIgniteValue in CmdIgnite.GetInstance().DicIgniteValues)
					{
						// Entries with an empty key get no submenu.
						if (dicIgniteValue.Key == "")
						{
							continue;
						}
						// ContainsKey is checked before the indexer because a module missing from
						// DicModule would throw KeyNotFoundException. Present with false means not
						// granted.
						if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.IGNITE_ADD_RISK_MODULE))
						{
							if (UserInfo.DicModule[Constants.eAccessModule.IGNITE_ADD_RISK_MODULE])
							{
								RibbonMenuItem addMenu = new RibbonMenuItem();
								RibbonMenuItem removeMenu = new RibbonMenuItem();
								addMenu.Header = dicIgniteValue.Key;
								removeMenu.Header = dicIgniteValue.Key;
								// EN and FN are filled in step, so the two hold submenus with the
								// same headers in the same order.
								EN.Items.Add(addMenu);
								FN.Items.Add(removeMenu);
								foreach (RiskData current in dicIgniteValue.Value)
								{
									RibbonMenuItem addItem = new RibbonMenuItem();
									// Start and stop entries share one handler, so the click has
									// to be told apart by the item or its parent.
									addItem.Click += rmSub_Click;
									addItem.Header = current.ProfileName;
									// Start is enabled only while the profile's service is
									// stopped, and stop only while it runs. Exactly one of each
									// pair is clickable at a time.
									addItem.IsEnabled = !current.IsServiceStarted;
									addMenu.Items.Add(addItem);
									RibbonMenuItem removeItem = new RibbonMenuItem();
									removeItem.Click += rmSub_Click;
									removeItem.Header = current.ProfileName;
									removeItem.IsEnabled = current.IsServiceStarted;
									removeMenu.Items.Add(removeItem);
								}
							}
						}
						if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.IGNITE_FUT_ADD_RISK_MODULE))
						{
							if (UserInfo.DicModule[Constants.eAccessModule.IGNITE_FUT_ADD_RISK_MODULE])
							{
								RibbonMenuItem addMenu = new RibbonMenuItem();
								RibbonMenuItem removeMenu = new RibbonMenuItem();
								addMenu.Header = dicIgniteValue.Key;
								removeMenu.Header = dicIgniteValue.Key;
								// Same pairing as above, filling HO and IO in step.
								HO.Items.Add(addMenu);
								IO.Items.Add(removeMenu);
								foreach (RiskData current in dicIgniteValue.Value)
								{
									RibbonMenuItem addItem = new RibbonMenuItem();
									addItem.Click += rmSub_Click;
									addItem.Header = current.ProfileName;
									addItem.IsEnabled = !current.IsServiceStarted;
									addMenu.Items.Add(addItem);
									RibbonMenuItem removeItem = new RibbonMenuItem();
									removeItem.Click += rmSub_Click;
									removeItem.Header = current.ProfileName;
									removeItem.IsEnabled = current.IsServiceStarted;
									removeMenu.Items.Add(removeItem);
								}
							}
						}
						if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.IGNITE_REMOVE_RISK_MODULE))
						{
							if (UserInfo.DicModule[Constants.eAccessModule.IGNITE_REMOVE_RISK_MODULE])
							{
								RibbonMenuItem addMenu = new RibbonMenuItem();
								RibbonMenuItem removeMenu = new RibbonMenuItem();
								addMenu.Header = dicIgniteValue.Key;
								removeMenu.Header = dicIgniteValue.Key;
								foreach (RiskData current in dicIgniteValue.Value)
								{
									RibbonMenuItem addItem = new RibbonMenuItem();
									addItem.Click += rmSub_Click;
									addItem.Header = current.ProfileName;
									addItem.IsEnabled = !current.IsServiceStarted;
									addMenu.Items.Add(addItem);
									RibbonMenuItem removeItem = new RibbonMenuItem();
									removeItem.Click += rmSub_Click;
									removeItem.Header = current.ProfileName;
									removeItem.IsEnabled = current.IsServiceStarted;
									removeMenu.Items.Add(removeItem);
								}
							}
						}
						if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.IGNITE_OPT_ADD_RISK_MODULE))
						{
							if (UserInfo.DicModule[Constants.eAccessModule.IGNITE_OPT_ADD_RISK_MODULE])
							{
								RibbonMenuItem addMenu = new RibbonMenuItem();
								RibbonMenuItem removeMenu = new RibbonMenuItem();
								addMenu.Header = dicIgniteValue.Key;
								removeMenu.Header = dicIgniteValue.Key;
								// Same pairing as above, filling SN and TN in step.
								SN.Items.Add(addMenu);
								TN.Items.Add(removeMenu);
								foreach (RiskData current in dicIgniteValue.Value)
								{
									RibbonMenuItem addItem = new RibbonMenuItem();
									addItem.Click += rmSub_Click;
									addItem.Header = current.ProfileName;
									addItem.IsEnabled = !current.IsServiceStarted;
									addMenu.Items.Add(addItem);
									RibbonMenuItem removeItem = new RibbonMenuItem();
									removeItem.Click += rmSub_Click;
									removeItem.Header = current.ProfileName;
									removeItem.IsEnabled = current.IsServiceStarted;
									removeMenu.Items.Add(removeItem);
								}
							}
						}
					}
				}
				catch (Exception ex)
				{
					// Any exception ends the rebuild and is only logged, so the menus keep
					// whatever was added before the failure.
					Logger.Logger.LogFatal("MainWindow" + ex);
				}
			}
		}
	}
}
