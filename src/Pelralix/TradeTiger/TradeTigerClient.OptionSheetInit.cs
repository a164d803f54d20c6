/*
 * Connects the option sheet and option chain controls to the client. Each Init method builds its
 * control once and attaches handlers, and those handlers pass requests on to the feed exchanges,
 * the main window and order entry. Price requests from the option sheet are moved onto the main
 * window's dispatcher thread. There they either replay the stored tick of an already-subscribed
 * scrip through the sheet's tick event, or subscribe the scrip. Both controls share one feed
 * subscribe/unsubscribe handler tagged with the OptionChain module. Option chain row actions
 * become orders, market watch entries or market depth windows, and every other handler catches and
 * logs its own exceptions.
 */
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
		/// The properties below only wrap backing fields, and their private setters mean that only
		/// this class can replace these controls.
		/// </summary>
		public OptionCalculator.OptionCalculatorControl OptionCalculatorWindow
		{
			get
			{
				return this.oOptionCalculatorControl;
			}
			private set
			{
				this.oOptionCalculatorControl = value;
			}
		}



		public CustomerInfo.CustomerInfoControl CustomerInfoWindow
		{
			get
			{
				return this.myProfileControl;
			}
			private set
			{
				this.myProfileControl = value;
			}
		}

		public ResearchCallControl ResearchCallControlWindow
		{
			get
			{
				return this.researchCallWindow;
			}
			private set
			{
				this.researchCallWindow = value;
			}
		}


		public CloseResearchCall CloseResearchCallWindow
		{
			get
			{
				return this.closeResearchCallWindow;
			}
			private set
			{
				this.closeResearchCallWindow = value;
			}
		}

		public Distributor ResearchPopupAlertToolNew
		{
			get
			{
				return this.researchUCCtrlDistributor;
			}
			private set
			{
				this.researchUCCtrlDistributor = value;
			}
		}












		/// <summary>
		/// The control and its four handlers are created only on the first call, so repeated calls
		/// never attach handlers twice. The UAT record is logged on every call with the sheet's
		/// current segment, scrip, expiry and range.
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
				Global.UAT.UATOptionSheet uATOptionSheet = new Global.UAT.UATOptionSheet();
				uATOptionSheet.Segment = this.UcOptionSheet.Segment;
				uATOptionSheet.ScripName = this.UcOptionSheet.ScripName;
				uATOptionSheet.ExpiryDate = this.UcOptionSheet.ExpiryDate;
				uATOptionSheet.Range = this.UcOptionSheet.Range;
				GlobalLogger.LogUAT(uATOptionSheet);
			}
			catch (Exception Ex)
			{
				TTLogger.GetLogger().Error(Constants.LOG + Constants.generalErrorLog + Convert.ToString(Ex));
			}
		}

		/// <summary>
		/// Creates the user settings tool window on the tab named by SHOW_USER_SETTING_TAB, brings
		/// that window to its shown state, then moves focus to the general tab.
		/// </summary>
		private void UcOptionSheet_OnOpenUserSettings()
		{
			try
			{
				MainWindow.Reference.CreateUserSettingsToolWindow(Constants.SHOW_USER_SETTING_TAB);
				bool test = GlobalMethods.ManageWindowState(MainWindow.Reference, Constants.SHOW_USER_SETTING_TAB, true);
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
				MainWindow.Reference.SetAsTopBar(marketWatchItem);
			}
			catch (Exception Ex)
			{
				TTLogger.GetLogger().Error(Constants.LOG + Constants.generalErrorLog + Convert.ToString(Ex));
			}
		}

		/// <summary>
		/// Calls from other threads are queued asynchronously on the main window's dispatcher, and
		/// this call returns at once. The work therefore always runs on the UI thread, where the
		/// tool window title is set. The queued call is covered by setOptionChainScript's own
		/// try/catch.
		/// </summary>
		private void UcOptionSheet_OnMarketPriceRequest(object sender, string strike, string optiontype)
		{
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
		/// The strike parameter carries an exchange code and optiontype carries a scrip code, as
		/// the switch and the MarketWatchItem built below show.
		/// </summary>
		private void setOptionChainScript(string strike, string optiontype)
		{
			try
			{
				DataModel.MarketWatchVO marketWatchVO = null;
				// A scrip already in the subscription list is looked up in its exchange's
				// AddedMarketWatch so that its stored tick can be replayed instead of subscribing
				// again.
				if (Reference.MarketWatchScripSubscriptionList.Contains(optiontype))
				{
					bool flag;
					// Exchange codes are matched case-sensitively, so any code not listed, such as
					// "nfo" or "BSE", falls back to the NC exchange table.
					switch (strike)
					{
					case "Nse":
						flag = FeedServerExchanges.NCExchange.AddedMarketWatch.TryGetValue(optiontype, out marketWatchVO);
						break;
					case "NFO":
						flag = FeedServerExchanges.NFExchange.AddedMarketWatch.TryGetValue(optiontype, out marketWatchVO);
						break;
					case "NCD":
						flag = FeedServerExchanges.RNExchange.AddedMarketWatch.TryGetValue(optiontype, out marketWatchVO);
						break;
					case "BFO":
						flag = FeedServerExchanges.RMExchange.AddedMarketWatch.TryGetValue(optiontype, out marketWatchVO);
						break;
					case "Mcx":
						flag = FeedServerExchanges.MXExchange.AddedMarketWatch.TryGetValue(optiontype, out marketWatchVO);
						break;
					default:
						flag = FeedServerExchanges.NCExchange.AddedMarketWatch.TryGetValue(optiontype, out marketWatchVO);
						break;
					}
					// A failed lookup leaves marketWatchVO null and nothing is sent. A tick whose
					// LTP is zero or less is logged instead of pushed, so the sheet never receives
					// a non-positive price from here.
					if (marketWatchVO != null)
					{
						if (marketWatchVO.Tick.LTP > 0f)
						{
							if (OptionSheet.OnTickUpdateOptionChain != null)
							{
								OptionSheet.OnTickUpdateOptionChain(marketWatchVO.Tick);
							}
						}
						else
						{
							TTLogger.GetLogger().Error(Constants.METHOD_NAME + "ItemObj.LTP: " + marketWatchVO.Tick.LTP);
						}
					}
				}
				else if (optiontype != null)
				{
					FeedServerExchanges currentFeedExchanges = FeedServerExchanges;
					Global.MarketWatchItem item = new Global.MarketWatchItem();
					item.Exchange = strike;
					item.ScripCode = optiontype;
					bool result = currentFeedExchanges.SubscribeUnsubscribeScrip(new List<Global.MarketWatchItem> { item }, true, Global.Constants.TTModules.OptionChain).Count > 0;
				}
				// The title is refreshed whichever branch ran, but only when the sheet's direct
				// parent is a ToolWindow.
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

		/// <summary>
		/// This handler is shared by the option sheet's OnLtpRequest and the option chain's
		/// OnFeedSubUnsubRequest, and IsSubscribe chooses subscribe or unsubscribe for the whole
		/// list.
		/// </summary>
		private void UcOptionSheet_OnLtpRequest(bool IsSubscribe, List<Global.MarketWatchItem> optionSheetScrips)
		{
			try
			{
				List<Global.MarketWatchItem> itemList = FeedServerExchanges.SubscribeUnsubscribeScrip(optionSheetScrips, IsSubscribe, Global.Constants.TTModules.OptionChain);
			}
			catch (Exception Ex)
			{
				TTLogger.GetLogger().Error(Constants.LOG + Constants.generalErrorLog + Convert.ToString(Ex));
			}
		}

		/// <summary>
		/// As in InitOptionSheet, handlers are attached only when the control is first created, and
		/// feed requests reuse the option sheet's subscription handler.
		/// </summary>
		internal void InitOptionChain(Global.OptionChainInfo optChainInfo)
		{
			try
			{
				if (UCOptionChainCntrl == null)
				{
					UCOptionChainCntrl = new UCOptionChain();
					UCOptionChainCntrl.OnFeedSubUnsubRequest += UcOptionSheet_OnLtpRequest;
					UCOptionChainCntrl.OnChangeScrip += UcOptionChain_OnChangeScrip;
					UCOptionChainCntrl.OnOptionChainActionn += UCOptionChainCntrl_OnOptionChainActionn;
				}
			}
			catch (Exception Ex)
			{
				TTLogger.GetLogger().Error(Constants.LOG + Constants.generalErrorLog + Convert.ToString(Ex));
			}
		}

		/// <summary>
		/// This handler has no try/catch of its own. A missing action name, grid name or selected
		/// row returns silently, and action names not listed fall through the switch doing nothing.
		/// </summary>
		private void UCOptionChainCntrl_OnOptionChainActionn(OptionChainSelectedItemInfo selectedItemInfo)
		{
			if (selectedItemInfo == null || selectedItemInfo.ActionName.IsNullOrEmpty() || selectedItemInfo.SelectedGrid.IsNullOrEmpty() || selectedItemInfo.SelectedItem == null)
			{
				return;
			}
			// The lowercased action name is matched against the lowercase labels below.
			string actionName = selectedItemInfo.ActionName.ToLower();
			string marketWatchGroupName = Convert.ToString(selectedItemInfo.Params.Exchange).Trim();
			// The CE grid selects the call side of the row, and any other grid value takes the put
			// side.
			string marketWatchTabName = ((selectedItemInfo.SelectedGrid == "CE") ? selectedItemInfo.SelectedItem.Call.ScripCode : selectedItemInfo.SelectedItem.Put.ScripCode);
			switch (actionName)
			{
			case "orderputcall":
			case "orderput":
			case "betaorderput":
			case "betabuycall":
			case "betaordercall":
			case "betabuyput":
				// Orders are refused without a server session (SessionID 0): the user is told why
				// and no order is built.
				if (Global.Constants.SessionID == 0L)
				{
					CustomMessageBox.CustomMessageBox.Show(Constants.LOGIN_FIRST_A_LITTLE);
					break;
				}
				{
					// Sell actions are priced at the bid and buy actions at the ask. For example,
					// betaordercall on the CE grid takes Call.BidPrice and is placed as a Sell,
					// while betabuycall takes Call.AskPrice and is placed as a Buy.
					Global.PriceDetails priceDetails = new Global.PriceDetails();
					priceDetails.Exchange = selectedItemInfo.Params.Exchange;
					if (selectedItemInfo.SelectedGrid == "CE")
					{
						priceDetails.ScripCode = selectedItemInfo.SelectedItem.Call.Token;
						if (actionName == "orderput" || actionName == "betaordercall")
						{
							priceDetails.MarketPrice = (decimal)selectedItemInfo.SelectedItem.Call.BidPrice;
						}
						else
						{
							priceDetails.MarketPrice = (decimal)selectedItemInfo.SelectedItem.Call.AskPrice;
						}
					}
					else
					{
						priceDetails.ScripCode = selectedItemInfo.SelectedItem.Put.Token;
						if (actionName == "orderput" || actionName == "betaorderput")
						{
							priceDetails.MarketPrice = (decimal)selectedItemInfo.SelectedItem.Put.BidPrice;
						}
						else
						{
							priceDetails.MarketPrice = (decimal)selectedItemInfo.SelectedItem.Put.AskPrice;
						}
					}
					// The order entry takes the order from here, with its session, socket and rights checks.
					OrderServices.OrderTypeRights.PlaceOrder(priceDetails, (actionName == "orderput" || actionName == "betaordercall" || actionName == "betaorderput") ? Global.BuySellType.Sell : Global.BuySellType.Buy, (actionName == "orderput" || actionName == "betaorderput" || actionName == "betaordercall") ? Global.Constants.IgOrderType.Sell : Global.Constants.IgOrderType.Buy, false);
				}
				break;
			// Adds the selected option's scrip code to the market watch under its trimmed
			// exchange, tagged as coming from the option chain.
			case "marketwatch":
				FeedServerExchanges.AddScripsToMarketWatch(new List<Global.MarketWatchItem> { new Global.MarketWatchItem { Exchange = marketWatchGroupName, ScripCode = marketWatchTabName } }, true, Global.Constants.TTModules.OptionChain);
				break;
			// Opens the market depth window for the selected side's scrip code on that exchange,
			// tagged with the OptionChain module.
			case "marketdepth":
				GeneralEvents.Reference.OpenMarketDepthWindow(marketWatchGroupName, marketWatchTabName, false, Global.Constants.TTModules.OptionChain, false);
				break;
			}
		}
	}
}
