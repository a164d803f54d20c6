using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
	public sealed partial class TradeTigerClient
	{
		/// <summary>
		/// The option sheet is created and its events wired only once. Repeated calls reuse the
		/// same instance, so handlers are never attached twice. The UAT record is built from the
		/// sheet's current state on every call.
		/// </summary>
		internal void InitOptionSheet(Global.OptionChainInfo optChainInfo)
		{
			try
			{
				if (this.UcOptionSheet == null)
				{
					this.UcOptionSheet = new OptionSheet();
					this.UcOptionSheet.OnMarketPriceRequest += UcOptionSheet_OnMarketPriceRequest;
					this.UcOptionSheet.OnLtpRequest += UcOptionSheet_OnLtpRequest;
					this.UcOptionSheet.OnSetAsTopBar += UcOptionSheet_OnSetAsTopBar;
					this.UcOptionSheet.OnOpenUserSettings += UcOptionSheet_OnOpenUserSettings;
				}
				// The optChainInfo argument is not read here. The UAT record takes segment, scrip,
				// expiry and range from the existing sheet.
				Global.UAT.UATOptionSheet uATOptionSheet = new Global.UAT.UATOptionSheet();
				uATOptionSheet.Segment = this.UcOptionSheet.Segment;
				uATOptionSheet.ScripName = this.UcOptionSheet.ScripName;
				uATOptionSheet.ExpiryDate = this.UcOptionSheet.ExpiryDate;
				uATOptionSheet.Range = this.UcOptionSheet.Range;
				DCACoreComponents.UatManager(uATOptionSheet);
			}
			catch (Exception Ex)
			{
				TTLogger.GetLogger().Error(Constants.LOG + Constants.generalErrorLog + Convert.ToString(Ex));
			}
		}

		private void UcOptionSheet_OnOpenUserSettings()
		{
			try
			{
				MainWindow.Reference.LoadUserSettings(TTModuleConstants.USERSETTINGS_OPTION_SHEET_LTP);
				bool test = MainWindow.Reference.IsWindowOpen(TTModuleConstants.USERSETTINGS_OPTION_SHEET_LTP, true);
				bool HnSLiveLtp = UserSettingsWindow.TiGeneral.Focus();
			}
			catch (Exception Ex)
			{
				TTLogger.GetLogger().Error(Constants.LOG + "Exception received :" + Convert.ToString(Ex));
			}
		}

		private void UcOptionSheet_OnSetAsTopBar(Global.MarketWatchItem marketWatchItem)
		{
			try
			{
				MainWindow.Reference.ProccessTopBarChange(marketWatchItem);
			}
			catch (Exception Ex)
			{
				TTLogger.GetLogger().Error(Constants.LOG + Constants.generalErrorLog + Convert.ToString(Ex));
			}
		}

		private void UcOptionSheet_OnMarketPriceRequest(object sender, string strike, string optiontype)
		{
			// Market-price requests can arrive off the UI thread; they are re-posted to the main
			// window's dispatcher and this call returns at once. Only the UI-thread path is
			// wrapped in the try/catch here, so the posted call relies on the try/catch inside
			// setOptionChainScript.
			if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
			{
				MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
				{
					setOptionChainScript(strike, optiontype);
				});
				return;
			}
			try
			{
				setOptionChainScript(strike, optiontype);
			}
			catch (Exception Ex)
			{
				TTLogger.GetLogger().Error(Constants.LOG + Constants.generalErrorLog + Convert.ToString(Ex));
			}
		}

		/// <summary>
		/// Despite the parameter names, "strike" is used as the feed exchange code ("Nse", "NFO",
		/// "NCD", "BFO", "Mcx") and "optiontype" as the scrip code. If the scrip is already
		/// subscribed, its last traded price is pushed to the option sheet. Otherwise a
		/// subscription is requested for the option-chain module, and the price arrives later
		/// through the feed.
		/// </summary>
		private void setOptionChainScript(string strike, string optiontype)
		{
			try
			{
				DataModel.MarketWatchVO marketWatchVO = null;
				if (Reference.MarketWatchScripSubscriptionList.Contains(optiontype))
				{
					bool flag;
					switch (strike)
					{
					case "Nse":
						flag = FeedServerExchanges.NCExchange.ScripCollection.TryGetValue(optiontype, out marketWatchVO);
						break;
					case "NFO":
						flag = FeedServerExchanges.NFExchange.ScripCollection.TryGetValue(optiontype, out marketWatchVO);
						break;
					case "NCD":
						flag = FeedServerExchanges.RNExchange.ScripCollection.TryGetValue(optiontype, out marketWatchVO);
						break;
					case "BFO":
						flag = FeedServerExchanges.RMExchange.ScripCollection.TryGetValue(optiontype, out marketWatchVO);
						break;
					case "Mcx":
						flag = FeedServerExchanges.MXExchange.ScripCollection.TryGetValue(optiontype, out marketWatchVO);
						break;
					// Any unrecognised exchange code falls back to the NC exchange collection, so
					// an unknown code looks up the wrong collection instead of failing.
					default:
						flag = FeedServerExchanges.NCExchange.ScripCollection.TryGetValue(optiontype, out marketWatchVO);
						break;
					}
					if (marketWatchVO != null)
					{
						// A zero or negative LTP is logged and not forwarded, so the option sheet
						// never receives a non-positive price from this path.
						if (Convert.ToSingle(marketWatchVO.LTP) > 0f)
						{
							if (OptionSheet.OnTickUpdateOptionChain != null)
							{
								OptionSheet.OnTickUpdateOptionChain(marketWatchVO.LTP);
							}
						}
						else
						{
							TTLogger.GetLogger().Error(Constants.METHOD_NAME + "ItemObj.LTP: " + marketWatchVO.LTP);
						}
					}
				}
				else if (optiontype != null)
				{
					FeedServerExchanges currentFeedExchanges = FeedServerExchanges;
					Global.MarketWatchItem item = new Global.MarketWatchItem();
					item.Segment = Global.Constants.GetProductType(strike);
					item.FExch = strike;
					item.ScripCode = optiontype;
					bool result = CHelper.SubscribeUnsubscribeScrip(currentFeedExchanges, item, true, Global.Constants.TTModules.OptionChain);
				}
				// The tool window title is refreshed on every price request, whether or not a
				// price was found.
				if (UcOptionSheet != null)
				{
					ToolWindow toolWindow = UcOptionSheet.Parent as ToolWindow;
					if (toolWindow != null)
					{
						toolWindow.Title = "Option - " + UcOptionSheet.ScripName;
					}
				}
			}
			catch (Exception Ex)
			{
				TTLogger.GetLogger().Error(Constants.LOG + Constants.generalErrorLog + Convert.ToString(Ex));
			}
		}
	}
}
