/*
 * Handles events raised by the global publisher for the main client. Exchange codes select a feed
 * exchange from the shared TradeTigerClient.Reference.FeedServerExchanges, and symbols are
 * subscribed to that exchange's socket feed. Market watch responses, scrip lists, request strings
 * and heat map tabs are passed on to their processors and handlers. ValidateLockUnlock reads an
 * unlock reply, runs its window and message box work on the main window's dispatcher thread, and
 * updates the shared lock flags in Constants and lockStatusTimerManual.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.OrderReport;
using static Pelralix.TradeTiger.Global.Constants;
using TradeMessageBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

namespace Pelralix.TradeTiger
{
	public sealed partial class TradeTigerClient
	{
		/// <summary>
		/// Each code, or pair of codes, selects one feed exchange: "NC", "BC", "NF"/"NSE",
		/// "BF"/"BSE", "RN"/"BFO", "MX"/"MCX" and "NX". Any other code, or a null one, leaves
		/// feedServerExchange null. The subscription step is then skipped, but market depth can
		/// still be requested.
		/// </summary>
		private void ExchangeObject_OnConnectionInformation(object sender, string ConnectedExch, string symbol)
		{
			FeedExchange feedServerExchange = null;
			
			try
			{
				if (ConnectedExch != null)
				{
					if (ConnectedExch != "NC")
					{
						if (ConnectedExch != "BC")
						{
							if (ConnectedExch != "NF" && ConnectedExch != "NSE")
							{
								if (ConnectedExch != "BF" && ConnectedExch != "BSE")
								{
									if (ConnectedExch != "RN" && ConnectedExch != "BFO")
									{
										if (ConnectedExch != "MX" && ConnectedExch != "MCX")
										{
											// NX is the last code tested, so an unknown code such
											// as "XY" reaches the empty branch with no exchange
											// picked.
											if (ConnectedExch != "NX")
											{
											}
											else
											{
												feedServerExchange = TradeTigerClient.Reference.FeedServerExchanges.NXExchange;
											}
										}
										else
										{
											feedServerExchange = TradeTigerClient.Reference.FeedServerExchanges.MXExchange;
										}
									}
									else
									{
										feedServerExchange = TradeTigerClient.Reference.FeedServerExchanges.RNExchange;
									}
								}
								else
								{
									feedServerExchange = TradeTigerClient.Reference.FeedServerExchanges.BFExchange;
								}
							}
							else
							{
								feedServerExchange = TradeTigerClient.Reference.FeedServerExchanges.NFExchange;
							}
						}
						else
						{
							feedServerExchange = TradeTigerClient.Reference.FeedServerExchanges.BCExchange;
						}
					}
					else
					{
						feedServerExchange = TradeTigerClient.Reference.FeedServerExchanges.NCExchange;
					}
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteErrorLog(ex.StackTrace);
			}
			// An empty symbol skips both the subscription and the market depth request.
			if (symbol.Length > 0)
			{
				// The Contains test on SocketExc stops a symbol that is already in this exchange's
				// socket set from being added a second time.
				if (feedServerExchange != null && !feedServerExchange.SocketExc.Contains(symbol))
				{
					FeedServerExchanges feedServerExchanges = TradeTigerClient.Reference.FeedServerExchanges;
					MarketWatchItem marketWatchItem = new MarketWatchItem();
					// The item keeps the code exactly as it was received, for example "NSE", and
					// not the short code of the matched exchange, "NF".
					marketWatchItem.Exchange = ConnectedExch;
					marketWatchItem.Symbol = symbol;
					bool flag = PluginsDataSource.AddToSocketExchange(feedServerExchanges, marketWatchItem, true, TTModules.Main);
				}
				// Depth is requested whenever the profile shows the best five bids, whether or not
				// the subscription above ran.
				if (CurrentProfile.Instance.ShowBest5Bid)
				{
					SeperateMarketDepthProcess(ConnectedExch, symbol, false, null, Constants.TTModules.MarketDepth);
				}
			}
		}

		private void PublisherGlobal_OnRequestQueue(string request, List<MarketWatchItem> response)
		{
		}

		private void PublisherGlobal_OnResponseMarketSnapshot(string request, List<MarketWatchItem> response)
		{
		}

		private void PublisherGlobal_OnResponseMarketWatch(List<MarketWatchItem> marketWatchItems, bool isDdeClient)
		{
			// The isDdeClient flag is passed through unchanged, and the response is tagged with
			// the Main module.
			List<MarketWatchItem> list = MarketWatchProcessor.Instance.ProcessResponseMarketWatch(GlobalVariableRepository.Instance, marketWatchItems, isDdeClient, TTModules.Main);
		}

		private void PublisherGlobal_OnTradeResult(string response, List<MarketWatchItem> responseObject)
		{
			// Only a response of exactly "S" passes the result objects on. Any other value,
			// including null, drops them.
			if (response != null && response == "S")
			{
				ExchangeResultFromServerUpdate.Instance.GetData(GlobalVariableRepository.Instance, responseObject, true, TTModules.Main);
			}
		}

		private void PublisherGlobal_OnResponseGetData(string request, string response)
		{
			try
			{
				// The response string, not the request string, is sent on as a new request.
				// Failures are written to the error log with message and stack trace and do not
				// propagate.
				RequestHandler.SendRequest(response, false);
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteErrorLog(ex.Message + ex.StackTrace);
			}
		}

		private void PublisherGlobal_OnDDEServerSNQRequest(string response, List<MarketWatchItem> responseObject)
		{
			MainWindow mainWindow = MainWindow.Reference;
			string text = Sentences.HeatMap;
			FeedServerExchanges feedServerExchanges = TradeTigerClient.Reference.FeedServerExchanges;
			// The count is read before it is increased, so the tab name uses the old value. A
			// count of 2 gives the tab suffix 2 and leaves HeatmapCount at 3.
			int heatmapCount = feedServerExchanges.HeatmapCount;
			feedServerExchanges.HeatmapCount = heatmapCount + 1;
			HeatMapUpdator.Instance.AddNewHeatMapTabToTabWindow(mainWindow, text + heatmapCount, response, responseObject, 0, null);
		}

		private void PublisherGlobal_SkipConnection()
		{
			bool flag = Registry.Instance.AddToDosPathRegistry(MainWindow.Reference, Sentences.SkipConnection, false);
		}

		private void PublisherGlobal_LicenceChk(string ResponseObject)
		{
			MathKeyGen.Instance.LicenceChk(ResponseObject, ConfigLoader.Instance.CurrentVersion());
		}

		private void PublisherGlobal_IndicesRule()
		{
			WindowFactoryUi.Instance.RearrangetoolOrderWindow(this, Sentences.IndicesChkRule);
		}

		private void PublisherGlobal_SkipConnectionRest()
		{
			bool flag = Registry.Instance.AddToDosPathRegistry(MainWindow.Reference, Sentences.IndicesChkRule, false);
		}

		private void PublisherGlobal_OnMFResponseMarketWatch(List<MarketWatchItem> marketWatchItems)
		{
			// Mutual fund market watch responses are always processed with isDdeClient set to true
			// and are tagged with the MFMarketWatch module.
			List<MarketWatchItem> list = MarketWatchProcessor.Instance.ProcessResponseMarketWatch(GlobalVariableRepository.Instance, marketWatchItems, true, Constants.TTModules.MFMarketWatch);
		}

		private void PublisherGlobal_OnMFAddScrip(string exchange, string symbol)
		{
			MarketWatchItem marketWatchItem = new MarketWatchItem();
			marketWatchItem.Exchange = exchange;
			marketWatchItem.Symbol = symbol;
			MarketWatchItem TradeObjectData = marketWatchItem;
			// This handler adds the scrip through the global variable repository. Unlike the
			// connection handler, it does not first check for an existing socket entry.
			bool flag = PluginsDataSource.AddToSocketExchange(GlobalVariableRepository.Instance, TradeObjectData, true, Constants.TTModules.MFMarketWatch);
		}

		private void PublisherGlobal_OnMFResponseGetData(string request, string response)
		{
		}

		/// <summary>
		/// Loads the symbol list for the named exchange, but only when that exchange's reverse
		/// scrip master is not empty. "BFO" and "RN" both read the RN exchange and load under
		/// "BFO". "NSE" reads NFExchange and "BSE" reads BFExchange. A null or unknown name does
		/// nothing.
		/// </summary>
		private void PublisherGlobal_AddScripRules(object sender, string response)
		{
			try
			{
				if (response != null)
				{
					if (response == "NSE")
					{
						if (TradeTigerClient.Reference.FeedServerExchanges.NFExchange.ReverseScripMaster.Count > 0)
						{
							ScripListHandler.LoadSymbol("NSE", TradeTigerClient.Reference.FeedServerExchanges.NFExchange.ReverseScripMaster);
						}
					}
					else if (response == "MCX")
					{
						if (TradeTigerClient.Reference.FeedServerExchanges.MXExchange.ReverseScripMaster.Count > 0)
						{
							ScripListHandler.LoadSymbol("MCX", TradeTigerClient.Reference.FeedServerExchanges.MXExchange.ReverseScripMaster);
						}
					}
					else if (response == "NX")
					{
						if (TradeTigerClient.Reference.FeedServerExchanges.NXExchange.ReverseScripMaster.Count > 0)
						{
							ScripListHandler.LoadSymbol("NX", TradeTigerClient.Reference.FeedServerExchanges.NXExchange.ReverseScripMaster);
						}
					}
					else if (response == "BSE")
					{
						if (TradeTigerClient.Reference.FeedServerExchanges.BFExchange.ReverseScripMaster.Count > 0)
						{
							ScripListHandler.LoadSymbol("BSE", TradeTigerClient.Reference.FeedServerExchanges.BFExchange.ReverseScripMaster);
						}
					}
					else if (response == "BFO" || response == "RN")
					{
						if (TradeTigerClient.Reference.FeedServerExchanges.RNExchange.ReverseScripMaster.Count > 0)
						{
							ScripListHandler.LoadSymbol("BFO", TradeTigerClient.Reference.FeedServerExchanges.RNExchange.ReverseScripMaster);
						}
					}
					else if (response == "RM")
					{
						if (TradeTigerClient.Reference.FeedServerExchanges.RMExchange.ReverseScripMaster.Count > 0)
						{
							ScripListHandler.LoadSymbol("RM", TradeTigerClient.Reference.FeedServerExchanges.RMExchange.ReverseScripMaster);
						}
					}
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteExceptionLog(ex);
			}
		}

		private void PublisherGlobal_OnDDERequest(object sender, string e)
		{
			// DDE requests go to DDERequestHandler, while trade requests below go to
			// RequestHandler. Both send with false as the second argument.
			DDERequestHandler.SendRequest(e, false);
		}

		private void PublisherGlobal_OnTradeRequest(object sender, string e)
		{
			RequestHandler.SendRequest(e, false);
		}

		private void PublisherGlobal_OpenOrderReportWindow()
		{
			ToolWindow toolWindow = MainWindow.Reference.GetToolWindow("CashAdvancedReport_TTest");
		}

		private void PublisherGlobal_ReArrangeAndSelectToolWindow()
		{
			ToolWindow toolWindow = MainWindow.Reference.GetToolWindow("CashAdvancedReport_TTest");
		}

		private void PublisherGlobal_SelectToolWindow()
		{
			ToolWindow toolWindow = MainWindow.Reference.GetToolWindow("CashAdvancedReport_TTest");
		}

		private void PublisherGlobal_ReArrangeToolWindow()
		{
			ToolWindow toolWindow = MainWindow.Reference.GetToolWindow("CashAdvancedReport_TTest");
		}

		private void PublisherGlobal_MessageBoxLogger(object sender, string e)
		{
			GeneralEvents.Reference.WriteErrorLog(e);
		}

		public void InitializeHotList()
		{
		}

		/// <summary>
		/// The reply in inData carries its result at index 9, so any array with fewer than ten
		/// elements throws, and the outer catch logs it. Success is decided by user type. On
		/// success the window is closed, the lock flags are cleared and reports are shown. On
		/// failure an error box is shown and the flags are reset.
		/// </summary>
		public void ValidateLockUnlock(string[] inData)
		{
			try
			{
				bool flag;
				switch (CurrentProfile.Instance.UserType)
				{
				case UserType.Drv:
					if (WindowFactoryUi.Instance.BrowserScreenfirstload)
					{
						// On the browser screen's first load, Drv users succeed when index 9 is
						// non-empty and, after trimming, equals Success.
						flag = !string.IsNullOrEmpty(inData[9]) && inData[9].Trim() == Sentences.Success;
						break;
					}
					else
					{
						// The fields from index 9 to the end are joined again with "~". A
						// 12-element array gives "a~b~c" from elements 9, 10 and 11.
						string text = string.Join("~", inData, 9, inData.Length - 9);
						MainWindow.Reference.LockUnlockWindow.MFTradeRequest(TradeRequestTranCode.UnlockMF, text);
						// ToDictionary throws on duplicate keys, and the lookup throws when
						// LoginResult is missing; the outer catch logs both. A LoginResult other
						// than S returns at once, with no message shown and no flag changed.
						if (inData.Where(IsKeyValueItem).ToDictionary(GetItemKey, GetItemValue)[Sentences.LoginResult] == Sentences.S)
						{
							flag = true;
							break;
						}
						else
						{
							return;
						}
					}
				default:
					// All other user types, including BackOffice and DrvMgr below, compare index 9
					// to Success without trimming it.
					flag = inData[9] == Sentences.Success;
					break;
				case UserType.BackOffice:
				case UserType.DrvMgr:
					flag = inData[9] == Sentences.Success;
					break;
				}
				if (flag)
				{
					// Window and message box work must run on the main window's dispatcher thread.
					// From any other thread it is queued with BeginInvoke and runs later, so the
					// flag changes below can happen before the unlock window closes.
					if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
					{
						DispatcherOperation operation = MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
						{
							if (Unlock != null)
							{
								Unlock.tbMessage.Text = MessageInfo.Unlocked;
								Unlock.Close();
							}
							LockUnlockStatus.Instance.UpdateStatus(MessageInfo.Unlocked);
							MainWindow.Reference.userCollection.Add(Sentences.CmbUser);
							MainWindow.Reference.userCollection.Add(ModalWindowFactory.Instance.CreateWindow(MainWindow.Reference, Sentences.PwdUser));
							TradeMessageBox.MessageBoxResult result = TradeMessageBox.Show(MessageInfo.Unlocked, Constants.ApplicationTitle, TradeMessageBox.MessageBoxButton.OK, TradeMessageBox.MessageBoxIcon.Information, TradeMessageBox.SetButtonFocus.First);
						}));
					}
					else
					{
						if (Unlock != null)
						{
							Unlock.tbMessage.Text = MessageInfo.Unlocked;
							Unlock.Close();
						}
						LockUnlockStatus.Instance.UpdateStatus(MessageInfo.Unlocked);
						MainWindow.Reference.userCollection.Add(Sentences.CmbUser);
						MainWindow.Reference.userCollection.Add(ModalWindowFactory.Instance.CreateWindow(MainWindow.Reference, Sentences.PwdUser));
						TradeMessageBox.MessageBoxResult result = TradeMessageBox.Show(MessageInfo.Unlocked, Constants.ApplicationTitle, TradeMessageBox.MessageBoxButton.OK, TradeMessageBox.MessageBoxIcon.Information, TradeMessageBox.SetButtonFocus.First);
					}
					// These resets run on the calling thread straight after the UI step has been
					// run or queued.
					MainWindow.Reference.IsUnlockSucces = true;
					lockStatusTimerManual.Instance.SetManualLockUnlock(0);
					Constants.IsTerminalLocked = false;
					Constants.IsManualLock = false;
					OpenRptOnLockUnlock.Instance.displayReportDictionary(Constants.dicReportsFromLayout);
					lockStatusTimerManual.Instance.IsTimeFirstTime = true;
					// Report display is sent to the dispatcher in the same way. Both this branch
					// and its catch return, so the failure path below runs only when the flag is
					// false.
					try
					{
						if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
						{
							DispatcherOperation operation = MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
							{
								DisplayRptOnLockUnlock();
							}));
						}
						else
						{
							DisplayRptOnLockUnlock();
						}
						return;
					}
					catch (Exception ex)
					{
						GeneralEvents.Reference.WriteExceptionLog(ex);
						return;
					}
				}
				if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
				{
					DispatcherOperation operation = MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
					{
						TradeMessageBox.MessageBoxResult result = TradeMessageBox.Show("Unlock failed. Please try again.", Constants.ApplicationTitle, TradeMessageBox.MessageBoxButton.OK, TradeMessageBox.MessageBoxIcon.Error, TradeMessageBox.SetButtonFocus.First);
					}));
				}
				else
				{
					TradeMessageBox.MessageBoxResult result = TradeMessageBox.Show("Unlock failed. Please try again.", Constants.ApplicationTitle, TradeMessageBox.MessageBoxButton.OK, TradeMessageBox.MessageBoxIcon.Error, TradeMessageBox.SetButtonFocus.First);
				}
				// A failed unlock clears IsUnlockSucces and IsTimeFirstTime, the same two values a
				// success sets to true.
				MainWindow.Reference.IsUnlockSucces = false;
				lockStatusTimerManual.Instance.IsTimeFirstTime = false;
			}
			catch (Exception ex2)
			{
				GeneralEvents.Reference.WriteExceptionLog(ex2);
			}
		}




		/// <summary>
		/// When the client is set to stay logged off, the status passed to Enablelock is forced to
		/// true, whatever the caller asked for. The status goes to Enablelock together with the
		/// main window's unlock timer tick handler. Exceptions are logged and not rethrown.
		/// </summary>
		public static void EnabledLock(bool status)
		{
			try
			{
				if (TradeTigerClient.Reference.IsStayLoggedOff)
				{
					status = true;
				}
				Enablelock.LockStatus(MainWindow.Reference.UnlockTimerTick, status);
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.WriteExceptionLog(ex);
			}
		}

		private void PublisherGlobal_AutoLock(object sender)
		{
			// Auto lock uses the same registry call as the skip connection handlers, keyed by the
			// AutoLock sentence.
			bool flag = Registry.Instance.AddToDosPathRegistry(MainWindow.Reference, Sentences.AutoLock, false);
		}

		private void PublisherGlobal_ErrorLogger(object sender, string e)
		{
			// Publisher error messages are written to the same error log that the message box
			// logger above uses.
			GeneralEvents.Reference.WriteErrorLog(e);
		}
	}
}
