using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.AddScrip;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.AccessControl;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Pelralix.TradeTiger.Data;
using System.Windows.Forms;
using Pelralix.TradeTiger.TradeTigerLayer;
using FeedStructures;
using Constants = Pelralix.TradeTiger.Global.Constants;
using TR = Pelralix.TradeTiger.Global.EquityTradeRequestConstants;
#pragma warning disable CS0169
#pragma warning disable CS0219
#pragma warning disable CS0168

namespace Pelralix.TradeTiger
{
	public sealed partial class TradeTigerClient
	{
		/// <summary>
		/// Run Startup Tasks
		/// </summary>
		internal void RunStartupTasks()
		{
			// Runs the startup subscriptions in four stages: market feeds per segment, then either
			// trade-journal window closing or chart refresh, then the remaining items, then the
			// connecting status. Every stage logs its own failures, so one failing stage does not
			// stop the ones after it.
			try
			{
				Logger.Logger.Instance.CreateTTLogFile("TTStartup-Start");
				WebSocketsImplementation.InsertSubscriptionRequestToDB(this);

				List<string> bufferScripList = null;
				List<string> liveIndices = IndicesHelper.GetLiveIndices();
				StringBuilder strReqBuffer = CommonFunctions.CreateStringBuilder();
				StringBuilder strDepthReqBuffer = CommonFunctions.CreateStringBuilder();
				string exchSegment = string.Empty;
				int refreshInterval = 0;
				var feedTranCode = Constants.GetNumericDelimiterFromCode(Constants.RequestTranCode.ReqBegin);
				string depthTranCode = 3052.ToString();
				string scripCode;

				try
				{
					// Each value from 0 to 6 stands for one exchange segment, in the fixed order
					// NC, BC, NF, MX, BF, RN, RM. The switch and RequestForMarketStatus both rely
					// on this mapping.
					for (int funcran = 0; funcran < 7; funcran++)
					{
						switch (funcran)
						{
#region Equity Related
							case 0:
								// When a segment's quantity flag is Off, its identifier is taken
								// out of liveIndices. The later pass over AvailableItemList only
								// subscribes keys whose two-character prefix is not in
								// liveIndices, so that pass picks up this segment's items instead.
								if (Constants.NCMQuantityFlag != Constants.TradeStatus.Off)
								{
									bufferScripList = FeedServerExchanges.NCExchange.ScripSubscriptionList.ToList();
								}
								else
								{
									CommonFunctions.RemoveIndicesFromList(liveIndices, Constants.IndexIdentifierNC);
								}
								exchSegment = Constants.IndexIdentifierNC;
								break;

							case 1:
								if (Constants.BCMQuantityFlag != Constants.TradeStatus.Off)
								{
									bufferScripList = FeedServerExchanges.BCExchange.ScripSubscriptionList.ToList();
								}
								else
								{
									CommonFunctions.RemoveIndicesFromList(liveIndices, Constants.IndexIdentifierBC);
								}
								exchSegment = Constants.IndexIdentifierBC;
								break;

							case 2:
								if (Constants.NFOQuantityFlag != Constants.TradeStatus.Off)
								{
									bufferScripList = FeedServerExchanges.NFExchange.ScripSubscriptionList.ToList();
								}
								else
								{
									CommonFunctions.RemoveIndicesFromList(liveIndices, Constants.IndexIdentifierNF);
								}
								exchSegment = Constants.IndexIdentifierNF;
								break;

							case 3:
								if (Constants.MCXQuantityFlag != Constants.TradeStatus.Off)
								{
									bufferScripList = FeedServerExchanges.MXExchange.ScripSubscriptionList.ToList();
								}
								else
								{
									CommonFunctions.RemoveIndicesFromList(liveIndices, Constants.IndexIdentifierMX);
								}
								exchSegment = Constants.IndexIdentifierMX;
								break;

							case 4:
								if (Constants.BFOQuantityFlag != Constants.TradeStatus.Off)
								{
									bufferScripList = FeedServerExchanges.BFExchange.ScripSubscriptionList.ToList();
								}
								else
								{
									CommonFunctions.RemoveIndicesFromList(liveIndices, Constants.IndexIdentifierBF);
								}
								// BF scrips are added to the depth session whatever the BFO flag
								// is set to.
								SmartDepthHelper.AddBSEFScripInDepthSession(FeedServerExchanges.BFExchange.ScripSubscriptionList);
								exchSegment = Constants.IndexIdentifierBF;
								break;

							case 5:
								if (Constants.NXMQuantityFlag != Constants.TradeStatus.Off)
								{
									bufferScripList = FeedServerExchanges.RNExchange.ScripSubscriptionList.ToList();
								}
								else
								{
									CommonFunctions.RemoveIndicesFromList(liveIndices, Constants.IndexIdentifierRN);
								}
								exchSegment = Constants.IndexIdentifierRN;
								break;

							case 6:
								if (Constants.MCDQuantityFlag != Constants.TradeStatus.Off)
								{
									bufferScripList = FeedServerExchanges.RMExchange.ScripSubscriptionList.ToList();
								}
								else
								{
									CommonFunctions.RemoveIndicesFromList(liveIndices, Constants.IndexIdentifierRM);
								}
								exchSegment = Constants.IndexIdentifierRM;
								break;
								#endregion
						}
						// bufferScripList is set back to null once a segment's batch has been
						// sent. An empty list sends nothing.
						if (bufferScripList != null)
						{
							if (bufferScripList.Count() > 0)
							{
								// The counter and both buffers start fresh for each segment, so a
								// batch never mixes items from two segments.
								refreshInterval = 0;
								strReqBuffer.Clear();
								strDepthReqBuffer.Clear();

								bufferScripList.ForEach(delegate (string itemList)
								{
									CommonFunctions.AppendDataToStringBuilder(strReqBuffer, exchSegment, Constants.RequestID, itemList, Constants.RequestTranCode.ReqSubscribeBegin);
									refreshInterval = refreshInterval + 1;
									// Items go out in batches of 100. With 250 scrips, messages
									// are sent after the 100th and 200th items, and the remaining
									// 50 go in the flush after the loop.
									if (refreshInterval == 100)
									{
										ConnectionManager.SendMessage(_PelraLixClient, true, Constants.TTModules.Startup, strReqBuffer, feedTranCode);
										Logger.Logger.Instance.CreateTTLogFile(Constants.TT_NEXT_100_MARKET_FEEDS_REQUEST + strReqBuffer);
										strReqBuffer.Clear();
										refreshInterval = 0;
									}

									List<Constants.TTModules> lstModules = null;
									// An item gets a depth subscription only when it is in
									// AvailableItemList with at least one module. A missing key, a
									// null list or an empty list all skip it.
									bool isItemAvailable = AvailableItemList.TryGetValue(itemList, out lstModules);
									if (lstModules != null)
									{
										if (lstModules.Count > 0)
										{
											CommonFunctions.AddItemToSubscribeDepth(_PelraLixClient, exchSegment, itemList, false);
										}
									}
								});

								// This flushes the last partial batch, which holds fewer than 100
								// items.
								if (CommonFunctions.GetStringBuilderLength(strReqBuffer) > 0)
								{
									ConnectionManager.SendMessage(_PelraLixClient, true, Constants.TTModules.Startup, strReqBuffer, feedTranCode);
									Logger.Logger.Instance.CreateTTLogFile("Market Feed Request for " + exchSegment + " : " + strReqBuffer.ToString());
									strReqBuffer.Clear();
								}
								if (CommonFunctions.GetStringBuilderLength(strDepthReqBuffer) > 0)
								{
									ConnectionManager.SendMessage(_PelraLixClient, true, Constants.TTModules.Startup, strDepthReqBuffer, depthTranCode);
									Logger.Logger.Instance.CreateTTLogFile("Market Feed Request for " + exchSegment + " : " + strDepthReqBuffer.ToString());
									strDepthReqBuffer.Clear();
								}
								bufferScripList = null;
							}
						}
					}
				}
				catch (Exception exp)
				{
					Logger.Logger.Instance.WriteExceptionToLogWithMethodName(exp);
				}

				// Both checks are needed: the module must be present in DicModule and also
				// accessible.
				if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.RealisedProfitLossSummary) && CommonFunctions.IsModuleAccessible(UserInfo.DicModule, Constants.eAccessModule.RealisedProfitLossSummary))
				{
					// Matching windows are collected first and closed afterwards. Closing them
					// inside the foreach would change dockSite.ToolWindows while it is being
					// enumerated.
					List<ToolWindow> tradeJournalWindows = new List<ToolWindow>();
					ThreadStart closeTradeJournalWindows = delegate
					{
						try
						{
							// The message box is modal, so the windows are only closed after the
							// user presses OK.
							CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show("Load Window first when status would be On.", Constants.MessageBoxTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);

							foreach (ToolWindow toolWindow in MainWindow.Reference.dockSiteMain.ToolWindows)
							{
								string strContentID = toolWindow.ContentId;

								if (toolWindow.ContentId.Equals(Constants.WT_ID_TradeJournyReport))
								{
									tradeJournalWindows.Add(toolWindow);
								}
							}
							tradeJournalWindows.ForEach(toolWindow => toolWindow.Close());
						}
						catch (Exception ex)
						{
							Logger.Logger.Instance.WriteExceptionToLogWithMethodName(ex);
						}
					};

					Dispatcher dispatcher = MainWindow.Reference.Dispatcher;
					// Tool windows must be touched on the UI thread. BeginInvoke does not wait, so
					// when this runs on another thread, RunStartupTasks carries on before the
					// windows are actually closed.
					if (dispatcher.Thread != Thread.CurrentThread)
					{
						dispatcher.BeginInvoke(DispatcherPriority.Normal, closeTradeJournalWindows);
					}
					else
					{
						closeTradeJournalWindows();
					}
				}
				else
				{
					try
					{
						// The refresh runs only when the exchange time is later than both the app
						// start and the last reconnect refresh. Line 312 stores the current
						// exchange time, so a second reconnect with the same exchange time falls
						// through to SubscribeChart instead.
						if (Constants.ExchangeTime > Constants.AppStartDate && Constants.ExchangeTime > Pelralix.TradeTiger.Chart.WinFormChartConstant.ReconnectRefreshChartDate)
						{
							Logger.Logger.Instance.CreateTTLogFile("Refreshing chart values when Intial reconnection(after first day)");
							// All storage buffers are removed before the snapshot queue is cleared
							// and the buffers are rebuilt. This means no stale buffer or queued
							// snapshot survives into the new buffers.
							foreach (Chart.GraphContainer oTimeGraphContainer in FeedServerExchanges.DicGraphCollection.Values)
							{
								ScripData.Instance.StorageBufferRemove(oTimeGraphContainer, oTimeGraphContainer.GraphInfo, false, null);
							}

							FirstLevelStorageComplete = null;
							if (ReqSnapshotQueue != null)
							{
								ReqSnapshotQueue.Clear();
							}

							foreach (Chart.GraphContainer oTimeGraphContainer in FeedServerExchanges.DicGraphCollection.Values)
							{
								// Only time graphs get their maximum OHLC item count and
								// periods-per-day recalculated. Every graph, whatever its type,
								// gets its current chart buffer updated at line 309.
								if (ScripRulesTS.GetGraphDataType(oTimeGraphContainer.GraphInfo) == Constants.GraphDataType.TIME_GRAPH)
								{
									Logger.Logger.Instance.CreateTTLogFile("Chart Data added in Storage buffer when Intial Reconnection for : " + oTimeGraphContainer.GraphInfo.ToString());

									oTimeGraphContainer.GraphInfo.SetMaximumOHLCDataItems(ScripRulesTS.MaximumTimeGraphDataItems(oTimeGraphContainer.GraphInfo.ExchangeSegment, 1, false));
									oTimeGraphContainer.GraphInfo.NoOfPeriodsPerDay = ScripRulesTS.NoOfPeriodsPerDay(oTimeGraphContainer.GraphInfo.ExchangeSegment, oTimeGraphContainer.GraphInfo.Periodicity, oTimeGraphContainer.GraphInfo.PriceLevelForOptions);
									Logger.Logger.Instance.CreateTTLogFile("Chart Data added in Storage buffer for : " + oTimeGraphContainer.GraphInfo.ToString());
								}

								ChartBuffer oChartBufTemp = ScripData.Instance.ScripCurrentChartBufferUpdate(oTimeGraphContainer, oTimeGraphContainer.GraphInfo);
							}

							Pelralix.TradeTiger.Chart.WinFormChartConstant.ReconnectRefreshChartDate = Constants.ExchangeTime;
							Logger.Logger.Instance.CreateTTLogFile("Refreshing Chart Last Updated DateTime  : " + Pelralix.TradeTiger.Chart.WinFormChartConstant.ReconnectRefreshChartDate.ToString());
							IndicatorSettings.GetSingnalDataForIndicatorChart.PostMessageForIndicatorSettingsChart();
						}
						else
						{
							try
							{
								Logger.Logger.Instance.CreateTTLogFile("Subscribing all charts - Start");
								// Without a new exchange day, each chart is subscribed again with
								// the data it already holds, tagged "StartupTask".
								foreach (KeyValuePair<string, Chart.GraphContainer> graphItem in FeedServerExchanges.DicGraphCollection)
								{
									SubscribeChart(graphItem.Value.GraphInfo.ExchangeSegment, graphItem.Value.GraphInfo.ScripCode, false, graphItem.Key, graphItem.Value.GraphInfo, graphItem.Value.ChartDataInfo, false, false, false, "StartupTask", false, false, null, false);
								}
								Logger.Logger.Instance.CreateTTLogFile("Subscribing all charts - End");
							}
							catch (Exception ex)
							{
								Logger.Logger.Instance.WriteErrorLog("Error while subscribing all charts : " + ex.ToString());
							}
						}
					}
					catch (Exception exp)
					{
						Logger.Logger.Instance.WriteErrorLog("Error while refreshing charts on startup : " + exp.ToString());
					}
				}

				// The buffer and counter are reused from the first pass, so both are reset before
				// the second pass builds its own batches of 100.
				strReqBuffer.Clear();
				refreshInterval = 0;
				try
				{
					foreach (string itemKey in AvailableItemList.Keys)
					{
						// Each key is read as a two-character segment followed by the scrip code.
						// A key shorter than two characters makes Substring throw, and the catch
						// at 377 then abandons the rest of this pass.
						if (!liveIndices.Contains(itemKey.Substring(0, 2)))
						{
							exchSegment = itemKey.Substring(0, 2);
							scripCode = itemKey.Substring(2);
							// This pass sends plain segment+scrip entries separated by
							// ScripListSeparator, tagged as Connection. The first pass used
							// AppendDataToStringBuilder under Startup instead.
							strReqBuffer.Append(string.Concat(exchSegment, scripCode, Constants.ScripListSeparator));
							refreshInterval = refreshInterval + 1;
							if (refreshInterval == 100)
							{
								ConnectionManager.SendMessage(_PelraLixClient, true, Constants.TTModules.Connection, strReqBuffer, feedTranCode);
								Logger.Logger.Instance.CreateTTLogFile(Constants.TT_NEXT_100_MARKET_FEEDS_REQUEST + strReqBuffer.ToString());
								strReqBuffer.Clear();
								refreshInterval = 0;
							}

							List<Constants.TTModules> lstModules = null;
							bool isItemAvailable = AvailableItemList.TryGetValue(itemKey, out lstModules);
							if (lstModules != null)
							{
								if (lstModules.Count > 0)
								{
									// Depth is requested here one item at a time through
									// FeedConnection, not batched through ConnectionManager.
									SubscribeMarketDepth(exchSegment, scripCode, true);
								}
							}
						}
					}
					if (CommonFunctions.GetStringBuilderLength(strReqBuffer) > 0)
					{
						ConnectionManager.SendMessage(_PelraLixClient, true, Constants.TTModules.Connection, strReqBuffer, feedTranCode);
						Logger.Logger.Instance.CreateTTLogFile(Constants.TT_NEXT_100_MARKET_FEEDS_REQUEST + strReqBuffer.ToString());
						strReqBuffer.Clear();
					}
				}
				catch (Exception exp)
				{
					Logger.Logger.Instance.WriteExceptionToLogWithMethodName(exp);
				}

				// When there are no items at all, the connecting status is still sent, since no
				// feed request went out to trigger it.
				if (AvailableItemList.Count == 0)
				{
					ConnectionManager.GetInstance().SendConnectingServerStatus(true);
				}
			}
			catch (Exception exp)
			{
				Logger.Logger.Instance.WriteExceptionToLogWithMethodName(exp);
			}

		}

		/// <summary>
		/// Set TextBoxes which displays login information
		/// </summary>
		public void SetUserTextBox()
		{
			try
			{
				// Login details are only filled in when a login ID exists. The user type is set on
				// the window either way.
				if (!string.IsNullOrEmpty(UserInfo.LoginID))
				{
					CommonFunctions.SetLoginDetails();
				}
				CommonFunctions.SetUserTypeOnWindow(MainWindow.Reference, Constants.UserType);

				List<AdminUserInfo> lstAdminUserInfo;
				switch (Constants.UserType)
				{
					case Constants.User.Trader:
						if (AdvanceOrderWindow != null)
						{
							AdminHandler.CloseAdvanceOrderWindow(AdvanceOrderWindow);
						}
						CommonFunctions.RemoveRequestFromSupportContainer(this, Constants.TradeRequestTranCode.TT_SWITCOVER_START_REQUEST);
						CommonFunctions.SetUserText(MainWindow.Reference, string.Concat(new string[] { UserInfo.Title, UserInfo.LoginID, Constants.UserTextSeparator, UserInfo.ActCode, Constants.VersionSeparator, Constants.AppVersion, Constants.UserTextSuffix }));
						break;

					case Constants.User.Admin:
						lstAdminUserInfo = AdminHandler.GetAdminUsers();
						// An empty admin user list sets cn and queues an all-users request. cn is
						// sent as 1 by the next SendPBClientList and then cleared.
						if (lstAdminUserInfo.Count == 0)
						{
							cn = true;
							UserInfo.SetAdminRequestList(TradeTigerClient.Reference.oAdminList);
							AdminHandler.AddRequestToSupportCollection(this, Constants.TradeRequestTranCode.ADMINALLUSERSREQUEST);
						}
						else
						{
							AdminHandler.MuxDemuxAdminData(ClientConnection, this, lstAdminUserInfo, lstAdminUserInfo.Count);
							AdminHandler.AddAdminTcpRequestToSupportCollection(this, Constants.TradeRequestTranCode.ADMINUSERINFOREQ);
							AdminHandler.UpdateAdminClientList(this, lstAdminUserInfo);

							// When no client is selected, the first client in the observer list
							// becomes the default selection.
							if (AdminHandler.SelectedClient == null)
							{
								AdminHandler.SelectClient(UserInfo.ClientListObserver.GetClient(0));
							}
							// With advance orders disabled and the terminal unlocked, the advance
							// module, its windows and the admin reports are all closed. In every
							// other case a single client view is opened with the connect button
							// shown.
							if (AppSettings.GetInstance().IsAdvanceOrderEnabled == false && Constants.IsTerminalLocked == false)
							{
								AdminHandler.CloseAdvanceModule(MainWindow.Reference);
								AdminHandler.CloseAllWindowsOfAdvanceOrder(MainWindow.Reference);
								AdminHandler.CloseAllAdminReports(TradeTigerClient.Reference);
							}
							else
							{
								AdminHandler.OpenSingleClient(MainWindow.Reference);
								AdminHandler.ShowConnectClientButton(MainWindow.Reference);
							}
						}

						// The status window and advance orders must both be enabled for the
						// advance module to open at trader level. Otherwise the advance order
						// window is closed and the connect client button is hidden.
						if (UserInfo.IsShowAdminStatusWindow && AppSettings.GetInstance().IsAdvanceOrderEnabled)
						{
							if (AdvanceOrderWindow != null)
							{
								AdminHandler.OpenAdvanceModuleAtTraderLevel(AdvanceOrderWindow, lstAdminUserInfo);
							}
							AdminHandler.HideConnectClientButton(MainWindow.Reference, false);
							if (ClientManagementWindow != null)
							{
								AdminHandler.ShowClientOnClientManagement(ClientManagementWindow, lstAdminUserInfo);
							}
						}
						else
						{
							if (AdvanceOrderWindow != null)
							{
								AdminHandler.CloseAdvanceOrderWindow(AdvanceOrderWindow);
							}
							AdminHandler.HideConnectClientButton(MainWindow.Reference, true);
						}

						// Client management is refreshed after the show or close decision, so it
						// reflects the client list set above.
						if (ClientManagementWindow != null)
						{
							AdminHandler.RefreshClientManagement(ClientManagementWindow);
						}
						break;

					case Constants.User.Switchover:
						if (AdvanceOrderWindow != null)
						{
							AdminHandler.CloseAdvanceOrderWindow(AdvanceOrderWindow);
						}
						break;
				}
			}
			catch (Exception exp)
			{
				Logger.Logger.Instance.WriteExceptionToLogWithMethodName(exp);
			}
		}

		public void SendAdvanceModuleRequest()
		{
			OrderReportHeader ortHeader = OrderReportHeaderHandler.GetOrderReportHeader();
			// Every header below is filled the same way: the session ID as process type,
			// ALLDATAINTERVAL as ActCode, the account code as object ID, and branch, user type and
			// group left empty.
			ortHeader.MessageProcessType = Constants.SessionID.ToString();
			ortHeader.MessageTranCode = 1921.ToString();
			ortHeader.UserID = OrderReportHeaderHandler.GetObjectId(ortHeader) + UserInfo.ActCode;
			ortHeader.ActCode = Constants.ALLDATAINTERVAL;
			ortHeader.BranchCode = string.Empty;
			ortHeader.UserType = string.Empty;
			ortHeader.GroupCode = string.Empty;
			ortHeader.ObjectID = UserInfo.ActCode;
			StringBuilder sBuild = CommonFunctions.CreateStringBuilder();
			// The advance module request carries its action type, a data delimiter and the
			// terminator, while the risk position request at 621 carries only the action type
			// before the terminator.
			sBuild.Append(ortHeader.ToString()).Append(TR.ActionTypeAdvanceModule).Append(DELIMITER.DataDelimiterString).Append("~").Append(Constants.RequestTerminator);
			TradeConnection.SendMessage(sBuild.ToString(), false);
		}

		public void SendIgniteRiskPositionAnalyzerRequest()
		{
			OrderReportHeader ortHeader = OrderReportHeaderHandler.GetOrderReportHeader();
			ortHeader.MessageProcessType = Constants.SessionID.ToString();
			ortHeader.MessageTranCode = 16001.ToString();
			ortHeader.UserID = OrderReportHeaderHandler.GetObjectId(ortHeader) + UserInfo.ActCode;
			ortHeader.ActCode = Constants.ALLDATAINTERVAL;
			ortHeader.BranchCode = string.Empty;
			ortHeader.UserType = string.Empty;
			ortHeader.GroupCode = string.Empty;
			ortHeader.ObjectID = UserInfo.ActCode;
			StringBuilder sBuild = CommonFunctions.CreateStringBuilder();
			sBuild.Append(ortHeader.ToString()).Append(TR.ActionTypeSuscribeRiskPosition).Append(Constants.RequestTerminator);
			TradeConnection.SendMessage(sBuild.ToString(), false);
		}

		public void RequestForPBClientList(Constants.TradeRequestTranCode tranCode)
		{
			try
			{
				Pelralix.TradeTiger.OrderReport.PBDetailsRequest pbDetailsRequest = PBRequestDetailsHelper.GetPBRequestDetails();

				OrderReportHeader ortHeader = OrderReportHeaderHandler.GetOrderReportHeader();
				ortHeader.MessageProcessType = Constants.SessionID.ToString();
				ortHeader.MessageTranCode = ((int)tranCode).ToString();
				ortHeader.UserID = OrderReportHeaderHandler.GetObjectId(ortHeader) + UserInfo.ActCode;
				ortHeader.ActCode = Constants.ALLDATAINTERVAL;
				ortHeader.BranchCode = string.Empty;
				ortHeader.UserType = string.Empty;
				ortHeader.GroupCode = string.Empty;
				ortHeader.ObjectID = UserInfo.ActCode;
				pbDetailsRequest.REQ_HEADER = ortHeader;
				pbDetailsRequest.REQ_BODY = DELIMITER.DataDelimiterString;

				TradeConnection.SendMessage(pbDetailsRequest.ToString(), false);
			}
			catch (Exception exp)
			{
				Logger.Logger.Instance.WriteExceptionToLogWithMethodName(exp);
			}
		}

		/// <summary>
		/// The body carries cn as 0 or 1. cn is cleared after the send, so only the first request
		/// after an empty admin list reports 1. If the send throws, cn stays set.
		/// </summary>
		private void SendPBClientList(Constants.TradeRequestTranCode e)
		{
			try
			{
				OrderReportHeader ortHeader = OrderReportHeaderHandler.GetOrderReportHeader();
				ortHeader.MessageProcessType = Constants.SessionID.ToString();
				ortHeader.MessageTranCode = ((int)e).ToString();
				ortHeader.UserID = OrderReportHeaderHandler.GetObjectId(ortHeader) + UserInfo.ActCode;
				ortHeader.ActCode = Constants.ALLDATAINTERVAL;
				ortHeader.BranchCode = string.Empty;
				ortHeader.UserType = string.Empty;
				ortHeader.GroupCode = string.Empty;
				ortHeader.ObjectID = UserInfo.ActCode;
				StringBuilder strBld = CommonFunctions.CreateStringBuilder();
				strBld.Append(ortHeader.ToString()).Append(DELIMITER.DataDelimiterString).Append("~").Append(Convert.ToInt16(cn)).Append("~");
				strBld.Append(Constants.RequestTerminator);
				TradeConnection.SendMessage(strBld.ToString(), false);
				cn = false;
			}
			catch (Exception exp)
			{
				Logger.Logger.Instance.WriteExceptionToLogWithMethodName(exp);
			}
		}

		/// <summary>
		/// Sends the same header and body as RequestForPBClientList. Only the transaction code
		/// passed in tells the two apart.
		/// </summary>
		public void NotifyAvailablePBList(Constants.TradeRequestTranCode tranCode)
		{
			try
			{
				Pelralix.TradeTiger.OrderReport.PBDetailsRequest pbDetailsRequest = PBRequestDetailsHelper.GetPBRequestDetails();

				OrderReportHeader ortHeader = OrderReportHeaderHandler.GetOrderReportHeader();
				ortHeader.MessageProcessType = Constants.SessionID.ToString();
				ortHeader.MessageTranCode = ((int)tranCode).ToString();
				ortHeader.UserID = OrderReportHeaderHandler.GetObjectId(ortHeader) + UserInfo.ActCode;
				ortHeader.ActCode = Constants.ALLDATAINTERVAL;
				ortHeader.BranchCode = string.Empty;
				ortHeader.UserType = string.Empty;
				ortHeader.GroupCode = string.Empty;
				ortHeader.ObjectID = UserInfo.ActCode;
				pbDetailsRequest.REQ_HEADER = ortHeader;
				pbDetailsRequest.REQ_BODY = DELIMITER.DataDelimiterString;

				TradeConnection.SendMessage(pbDetailsRequest.ToString(), false);
			}
			catch (Exception exp)
			{
				Logger.Logger.Instance.WriteExceptionToLogWithMethodName(exp);
			}
		}

	}
}
