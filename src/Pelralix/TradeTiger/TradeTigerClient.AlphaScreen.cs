using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO.Compression;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Threading;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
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
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.NewsandEventsNew;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.SmartSearch;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.TS.Equity;
namespace Pelralix.TradeTiger
{
	public sealed partial class TradeTigerClient
		public bool IsWordIndicesToolWndOpen()
		{
			bool flag = false;
			try
			{
				// IndicesUI.IsOpen is read on the UI thread. Invoke blocks until the value is
				// copied into flag.
				MainWindow.Reference.Dispatcher.Invoke(delegate
				{
					flag = IndicesUI.IsOpen;
				}, DispatcherPriority.Normal);
				return flag;
			}
			catch (Exception exception)
			{
				TTLogger.GetLogger().Debug("TradeTigerClient_OpenIndicesScreen_" + exception.Message + "_" + exception.StackTrace);
				return flag;
			}
		}

		public void OpenAlphaScreen(Constants.AlphaScreenModules ModuleName, bool IsFromViewTutorial)
		{
			try
			{
				if (!IsFromViewTutorial)
				{
					// Automatic opens are skipped for unknown modules, disabled ones, or ones
					// already shown today. Opening from the tutorial bypasses all three checks.
					if (!AlphaScreenData.DicModules.ContainsKey(ModuleName.ToString()) || !AlphaScreenData.DicModules[ModuleName.ToString()].IsAlphaEnabled || AlphaScreenData.DicModules[ModuleName.ToString()].HasAlphaShownToday)
					{
						return;
					}
				}
				// Only one intro screen exists at a time; any previous one is closed before the
				// new one is created.
				if (co != null)
				{
					co.Close();
					co = null;
				}
				// When opened from the tutorial, this indexer throws KeyNotFoundException for a
				// module missing from DicModules; the catch only logs it.
				AlphaScreenData.DicModules[ModuleName.ToString()].HasAlphaShownToday = true;
				co = new AlphaScreenControl(ModuleName.ToString());
				co.RegisterToolWindow(MainWindow.Reference);
				Nullable<bool> flag = co.IsRegistered;
			}
			catch (Exception exception)
			{
				TTLogger.GetLogger().Debug("TradeTigerClient_OpenDetailedQuote_" + exception.Message + "_" + exception.StackTrace);
			}
		}

		public void ResetAlphaScreen()
		{
			try
			{
				foreach (KeyValuePair<string, Tools.Module> current in AlphaScreenData.DicModules)
				{
					if (current.Value.HasAlphaShownToday)
					{
						current.Value.HasAlphaShownToday = false;
					}
				}
				// Day flags are saved only while a user is recorded. Clearing UserId afterwards
				// means a second reset does not save again until the next login sets it.
				if (!string.IsNullOrEmpty(AlphaScreenData.UserId))
				{
					AlphaScreenData.SaveAlphaScreensPerDay(AlphaScreenData.UserId);
					AlphaScreenData.UserId = string.Empty;
				}
			}
			catch (Exception exception)
			{
				TTLogger.GetLogger().Debug("TradeTigerClient_OpenDetailedQuote_" + exception.Message + "_" + exception.StackTrace);
			}
		}

		public void OpenAlphaScreenAfterLogin()
		{
			try
			{
				AlphaScreenData.UserId = Login.Login.UserID;

				// Loads this user's per-day shown state before choosing a module, so a screen
				// already shown today is not picked again.
				AlphaScreenData.ResetAlphaScreensPerDay(AlphaScreenData.UserId);
				// Picks the first module that still has shows left and whose window covers today.
				// The end date is compared against now minus one day, so a module whose end date
				// is up to one day before the current time still counts as active.
				KeyValuePair<string, Tools.Module> keyValuePair = AlphaScreenData.DicModules.FirstOrDefault(x =>
					x.Value.AlphaTotalCountShow > x.Value.AlphaAlreadyShowCount
					&& x.Value.AlphaFromDate.CompareTo(DateTime.Now) <= 0
					&& x.Value.AlphaToDate.CompareTo(DateTime.Now.AddDays(-1)) >= 0);
				// FirstOrDefault on a dictionary yields a default pair with a null key when
				// nothing matches, so a null key means no intro screen is due.
				if (keyValuePair.Key != null)
				{
					// Enum.Parse throws if the dictionary key is not an AlphaScreenModules name;
					// the catch below only logs it.
					Constants.AlphaScreenModules alphaScreenModules = (Constants.AlphaScreenModules)Enum.Parse(typeof(Constants.AlphaScreenModules), keyValuePair.Key);
					AlphaScreenData.DicModules[alphaScreenModules.ToString()].HasAlphaShownInBackground = false;
					OpenAlphaScreen(alphaScreenModules, false);
				}
			}
			catch (Exception exception)
			{
				TTLogger.GetLogger().Debug("TradeTigerClient_OpenAlpayScreenAfterLogin_" + exception.Message + "_" + exception.StackTrace);
			}
		}

		private void ExternalRequest(SS_Modules Module, object[] ModuleParameters)
		{
			try
			{
				// Search requests from the web app id are ignored.
				if (Constants.AppID != Constants.AppIDs.WEB)
				{
					switch (Module)
					{
						case SS_Modules.STOCK_NEWS:
							if (NewsandEvents == null)
							{
								AddNewNews();
							}
							// If the window is not showing, it is opened and the subscribe flag
							// set. If it is already open, only the stock subscription is sent.
							if (MainWindow.Reference.ToolWndNewsNEvents == null || !MainWindow.Reference.ToolWndNewsNEvents.IsShownTW)
							{
								this.NewsandEvents.OpenNews();
								this.NewsandEvents.IsSubscribestockinNews = true;
							}
							else
							{
								SubscribeStockToClient(Module.ToString());
							}
							break;
						case SS_Modules.CORPORATE_ACTION:
							if (NewCA == null)
							{
								AddNewCA();
							}
							if (MainWindow.Reference.ToolWndCA == null || !MainWindow.Reference.ToolWndCA.IsShownTW)
							{
								this.NewCA.OpenCA();
								this.NewCA.IsSubscribeCA = true;
							}
							else
							{
								SubscribeStockToClient(Module.ToString());
							}
							break;
						case SS_Modules.EARNING:
							if (NewEarnings == null)
							{
								AddNewEarnings();
							}
							if (MainWindow.Reference.ToolWndEarnings == null || !MainWindow.Reference.ToolWndEarnings.IsShownTW)
							{
								this.NewEarnings.OpenAddEarning();
								this.NewEarnings.IsSubscribeEarnings = true;
							}
							else
							{
								SubscribeStockToClient(Module.ToString());
							}
							break;
						case SS_Modules.MACRO_EVENT:
							if (NewMacro == null)
							{
								AddNewMACRO();
							}
							if (MainWindow.Reference.ToolWndMACRO == null || !MainWindow.Reference.ToolWndMACRO.IsShownTW)
							{
								this.NewMacro.OpenMacroEvents();
							}
							else
							{
								SubscribeStockToClient(Module.ToString());
							}
							break;
						case SS_Modules.INITIAL_PUBLIC_OFFER_PENDING:
						case SS_Modules.INITIAL_PUBLIC_OFFER_CURRENT:
						case SS_Modules.INITIAL_PUBLIC_OFFER_UPCOMING:
						case SS_Modules.INITIAL_PUBLIC_OFFER:
							if (NewIpo == null)
							{
								this.AddNewIPO();
							}
							if (MainWindow.Reference.ToolWndIPO == null || !MainWindow.Reference.ToolWndIPO.IsShownTW)
							{
								this.NewIpo.OpenIPOInWindow(Module.ToString());
								this.NewIpo.IsSubscribeIPO = true;
							}
							else if (Module == SS_Modules.INITIAL_PUBLIC_OFFER)
							{
								this.NewIpo.OpenIPOInWindow(Module.ToString());
							}
							else
							{
								SubscribeStockToClient(Module.ToString());
							}
							break;
					}
				}
			}
			catch (Exception exception)
			{
				TTLogger.GetLogger().Debug("TradeTigerClient_ExternalRequest_" + exception.Message + "_" + exception.StackTrace);
			}
		}

		private List<ISearchResult> FillResult(bool IsFullyMatched, bool IsISIN, SS_Modules Module, object[] ModuleParameters)
		{
			try
			{
				List<ISearchResult> list = new List<ISearchResult>();
				switch (Module)
				{
					case SS_Modules.STOCK_NEWS:
						if (NewsandEvents != null)
						{
							IEnumerable<NewsModel> enumerable = MainWindow.Reference.NewsandEvents.FillResult(IsFullyMatched, ModuleParameters);
							// Retry only when the first query found nothing and the caller gave no
							// period in slot 1; the period is then forced to today and written
							// back into the caller's array, so the caller sees the changed value.
							if (enumerable != null && enumerable.Count() == 0 && string.IsNullOrEmpty(Convert.ToString(ModuleParameters[1])))
							{
								ModuleParameters[1] = SS_NewsPeriod.today;
								enumerable = MainWindow.Reference.NewsandEvents.FillResult(IsFullyMatched, ModuleParameters);
							}
							if (enumerable != null && enumerable.Count() > 0)
							{
								list = this.functionFillReasultNews(enumerable);
							}
						}
						break;
					case SS_Modules.CORPORATE_ACTION:
						if (NewCA != null)
						{
							IEnumerable<CorporateActionsModel> enumerable3 = MainWindow.Reference.NewCA.FillResult(IsFullyMatched, ModuleParameters);
							if (enumerable3 != null && enumerable3.Count() == 0 && string.IsNullOrEmpty(Convert.ToString(ModuleParameters[1])))
							{
								// With no interval supplied and nothing found, the search widens
								// to the last three months and the caller's array is changed in
								// place.
								ModuleParameters[1] = SS_CorporateActionsInterval.LAST_3_MONTH;
								enumerable3 = MainWindow.Reference.NewCA.FillResult(IsFullyMatched, ModuleParameters);
							}
							if (enumerable3 != null && enumerable3.Count() > 0)
							{
								list = this.functionFillReasultCA(enumerable3);
							}
						}
						break;
					case SS_Modules.EARNING:
						if (NewEarnings != null)
						{
							IEnumerable<EarningModel> enumerable5 = MainWindow.Reference.NewEarnings.FillResult(IsFullyMatched, ModuleParameters);
							if (enumerable5 != null && enumerable5.Count() == 0 && string.IsNullOrEmpty(Convert.ToString(ModuleParameters[1])))
							{
								// Same fallback as corporate actions: an empty interval and empty
								// result retry over the last three months, changing the caller's
								// array.
								ModuleParameters[1] = SS_EarningInterval.LAST_3_MONTH;
								enumerable5 = MainWindow.Reference.NewEarnings.FillResult(IsFullyMatched, ModuleParameters);
							}
							if (enumerable5 != null && enumerable5.Count() > 0)
							{
								list = this.functionFillReasultEarnings(enumerable5);
							}
						}
						break;
					case SS_Modules.MACRO_EVENT:
						if (NewMacro != null)
						{
							IEnumerable<MacroEventsModel> enumerable7 = MainWindow.Reference.NewMacro.FillResult(IsFullyMatched, ModuleParameters);
							// Macro events keep their interval in slot 0, not slot 1 as news,
							// corporate actions and earnings do; an empty slot 0 after an empty
							// result is replaced with today and the query is run again.
							if (enumerable7 != null && enumerable7.Count() == 0 && string.IsNullOrEmpty(Convert.ToString(ModuleParameters[0])))
							{
								ModuleParameters[0] = SS_MacroInterval.TODAY;
								enumerable7 = MainWindow.Reference.NewMacro.FillResult(IsFullyMatched, ModuleParameters);
							}
							if (enumerable7 != null && enumerable7.Count() > 0)
							{
								list = this.functionFillReasultMacro(enumerable7);
							}
						}
						break;
					case SS_Modules.INITIAL_PUBLIC_OFFER_PENDING:
					case SS_Modules.INITIAL_PUBLIC_OFFER_CURRENT:
					case SS_Modules.INITIAL_PUBLIC_OFFER_UPCOMING:
					case SS_Modules.INITIAL_PUBLIC_OFFER:
					{
						// IPO results are filtered by module name, not by ModuleParameters.
						if (NewIpo == null)
						{
							break;
						}
						ObservableCollection<IPOModle> observableCollection = MainWindow.Reference.NewIpo.FillResult(IsFullyMatched, Module.ToString());
						if (observableCollection != null)
						{
							list = this.functionFillReasultIpo(observableCollection, Module);
						}
						break;
					}
				}
				// An empty list means no results or no window created yet. A null return means an
				// exception was logged.
				return list;
			}
			catch (Exception exception)
			{
				TTLogger.GetLogger().Debug("TradeTigerClient_FillResult_" + exception.Message + "_" + exception.StackTrace);
				return null;
			}
		}

		private void SubscribeStockToClient(int SymbolToken)
		{
			try
			{
				// Nothing happens until the news component exists. The window is then created and
				// centred if it is not showing.
				if (NewsandEvents != null)
				{
					if (MainWindow.Reference.ToolWndNewsNEvents == null || !MainWindow.Reference.ToolWndNewsNEvents.IsShownTW)
					{
						MainWindow.Reference.CreateWindow("NewsNEventsMenuItem", "", false);
						PositionWindow.CenterWindowOnScreen(MainWindow.Reference.ToolWndNewsNEvents);
					}
					NewsandEvents.SubscribeStockToClient(SymbolToken);
				}
			}
			catch (Exception exception)
			{
				TTLogger.GetLogger().Debug("TradeTigerClient_SubscribeStockToClient_" + exception.Message + "_" + exception.StackTrace);
			}
		}
	}
}
