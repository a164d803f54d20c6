/*
 * Routes market-watch items into the report feeds and module lists that track them, and sets up
 * the client list, square-off and cash report windows on this client. GraphHeadRequest resolves
 * each item's token against the scrip master's per-exchange scrip lists and hands the found scrip
 * to the report manager singletons, the admin report window, the bulk order control or the MIS
 * module, depending on the calling module. Items it cannot route are gathered into one
 * notification message. The remaining methods configure or lazily create windows held in this
 * client's fields and wire their callbacks back to this class.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.TraderLibrary;

namespace Pelralix.TradeTiger
{
	public sealed partial class TradeTigerClient
	{
		/// <summary>
		/// Sends each item's scrip to the report feeds and, by ttmodule, to the bulk order
		/// composer, the MIS module or the square-off list. Items whose token is not in the
		/// matching exchange's scrip list, or for which the MIS check returns true, are collected
		/// as exchange plus token text. If any were collected, one notification listing them is
		/// shown. Items with a null exchange, or an exchange matching none of the known codes, are
		/// dropped without being listed.
		/// </summary>
		public void GraphHeadRequest(List<MarketWatchItem> e, TTModules ttmodule = TTModules.PopCandleStick)
		{
			try
			{
				StringBuilder stringBuilder = new StringBuilder();
				// Reset for every item by the MIS check below. A true value sends the item to the
				// unmatched text even when its token is known.
				bool flag = false;
				foreach (MarketWatchItem m in e)
				{
					try
					{
						FeedExchange feedExchange = this.scripMaster.GetFeedExchangeFromString(m.Exchange);
						// Passed the item itself and zero. The result decides whether the item is
						// routed or listed as unmatched.
						flag = this.scripMaster.IsMISOrderEntryAllow(feedExchange, m, 0);
						string exch = m.Exchange;
						if (exch == null)
						{
							continue;
						}
						// The first two exchange branches pick the feed manager with IsNewReport
						// and also feed the EMF list. The later branches use IsNewFOReport and
						// have no EMF step.
						if (exch == global::A.ADU.A(9441))
						{
							if (!flag && this.scripMaster.NCExchange.ScripList.ContainsKey(m.Token))
							{
								var scrip = this.scripMaster.NCExchange.ScripList[m.Token].ScripInfo;
								if (Constants.IsNewReport)
								{
									NewReportManager.Instance.oFeedQueue.Enqueue(scrip);
								}
								else
								{
									ReportManager.Instance.oFeedQueue.Enqueue(scrip);
								}
								if (Constants.EMF)
								{
									NewReportManager.Instance.emfDetail.Add(scrip);
								}
								if (this.AdminReportWindow != null)
								{
									this.AdminReportWindow.AddScrip(scrip);
								}
								if (ttmodule == TTModules.BulkOrderComposerControl && this.BulkOrderControl != null)
								{
									this.BulkOrderControl.AddScrip(scrip);
								}
								if (ttmodule == TTModules.MIS)
								{
									MIS.Instance.AddScrip(scrip);
								}
								// Square-off registration appears only in this first exchange
								// branch, keyed by token with the scrip's symbol.
								if (ttmodule == TTModules.SquareOffMaxTrade)
								{
									this.scripMaster.AddSquareOffScrip(m.Token, scrip.Symbol);
								}
							}
							else
							{
								// Records the unrouted item as exchange and token run together,
								// closed by a fixed separator. For example, exchange X and token
								// 1234 give "X1234" plus the separator, so several items form one
								// run of text.
								stringBuilder.Append(m.Exchange + m.Token + global::A.ADU.A(1418));
							}
						}
						else if (exch == global::A.ADU.A(9446))
						{
							if (!flag && this.scripMaster.BCExchange.ScripList.ContainsKey(m.Token))
							{
								var scrip = this.scripMaster.BCExchange.ScripList[m.Token].ScripInfo;
								if (Constants.IsNewReport)
								{
									NewReportManager.Instance.oFeedQueue.Enqueue(scrip);
								}
								else
								{
									ReportManager.Instance.oFeedQueue.Enqueue(scrip);
								}
								if (Constants.EMF)
								{
									NewReportManager.Instance.emfDetail.Add(scrip);
								}
								if (this.AdminReportWindow != null)
								{
									this.AdminReportWindow.AddScrip(scrip);
								}
								if (ttmodule == TTModules.BulkOrderComposerControl && this.BulkOrderControl != null)
								{
									this.BulkOrderControl.AddScrip(scrip);
								}
								if (ttmodule == TTModules.MIS)
								{
									MIS.Instance.AddScrip(scrip);
								}
							}
							else
							{
								stringBuilder.Append(m.Exchange + m.Token + global::A.ADU.A(1418));
							}
						}
						else if (exch == global::A.ADU.A(9766))
						{
							if (!flag && this.scripMaster.NFExchange.ScripList.ContainsKey(m.Token))
							{
								var scrip = this.scripMaster.NFExchange.ScripList[m.Token].ScripInfo;
								if (Constants.IsNewFOReport)
								{
									NewReportManager.Instance.oFeedQueue.Enqueue(scrip);
								}
								else
								{
									ReportManager.Instance.oFeedQueue.Enqueue(scrip);
								}
								if (this.AdminReportWindow != null)
								{
									this.AdminReportWindow.AddScrip(scrip);
								}
								if (ttmodule == TTModules.BulkOrderComposerControl && this.BulkOrderControl != null)
								{
									this.BulkOrderControl.AddScrip(scrip);
								}
								if (ttmodule == TTModules.MIS)
								{
									MIS.Instance.AddScrip(scrip);
								}
							}
							else
							{
								stringBuilder.Append(m.Exchange + m.Token + global::A.ADU.A(1418));
							}
						}
						else if (exch == global::A.ADU.A(9771))
						{
							if (!flag && this.scripMaster.BFExchange.ScripList.ContainsKey(m.Token))
							{
								var scrip = this.scripMaster.BFExchange.ScripList[m.Token].ScripInfo;
								if (Constants.IsNewFOReport)
								{
									NewReportManager.Instance.oFeedQueue.Enqueue(scrip);
								}
								else
								{
									ReportManager.Instance.oFeedQueue.Enqueue(scrip);
								}
								if (this.AdminReportWindow != null)
								{
									this.AdminReportWindow.AddScrip(scrip);
								}
								if (ttmodule == TTModules.BulkOrderComposerControl && this.BulkOrderControl != null)
								{
									this.BulkOrderControl.AddScrip(scrip);
								}
								if (ttmodule == TTModules.MIS)
								{
									MIS.Instance.AddScrip(scrip);
								}
							}
							else
							{
								stringBuilder.Append(m.Exchange + m.Token + global::A.ADU.A(1418));
							}
						}
						else if (exch == global::A.ADU.A(9776))
						{
							if (!flag && this.scripMaster.MXExchange.ScripList.ContainsKey(m.Token))
							{
								var scrip = this.scripMaster.MXExchange.ScripList[m.Token].ScripInfo;
								if (Constants.IsNewFOReport)
								{
									NewReportManager.Instance.oFeedQueue.Enqueue(scrip);
								}
								else
								{
									ReportManager.Instance.oFeedQueue.Enqueue(scrip);
								}
								if (this.AdminReportWindow != null)
								{
									this.AdminReportWindow.AddScrip(scrip);
								}
								if (ttmodule == TTModules.BulkOrderComposerControl && this.BulkOrderControl != null)
								{
									this.BulkOrderControl.AddScrip(scrip);
								}
								if (ttmodule == TTModules.MIS)
								{
									MIS.Instance.AddScrip(scrip);
								}
							}
							else
							{
								stringBuilder.Append(m.Exchange + m.Token + global::A.ADU.A(1418));
							}
						}
						else if (exch == global::A.ADU.A(9781))
						{
							if (!flag && this.scripMaster.NXExchange.ScripList.ContainsKey(m.Token))
							{
								var scrip = this.scripMaster.NXExchange.ScripList[m.Token].ScripInfo;
								if (Constants.IsNewFOReport)
								{
									NewReportManager.Instance.oFeedQueue.Enqueue(scrip);
								}
								else
								{
									ReportManager.Instance.oFeedQueue.Enqueue(scrip);
								}
								if (this.AdminReportWindow != null)
								{
									this.AdminReportWindow.AddScrip(scrip);
								}
								if (ttmodule == TTModules.BulkOrderComposerControl && this.BulkOrderControl != null)
								{
									this.BulkOrderControl.AddScrip(scrip);
								}
								if (ttmodule == TTModules.MIS)
								{
									MIS.Instance.AddScrip(scrip);
								}
							}
							else
							{
								stringBuilder.Append(m.Exchange + m.Token + global::A.ADU.A(1418));
							}
						}
						else if (exch == global::A.ADU.A(19324) || exch == global::A.ADU.A(18291) || exch == global::A.ADU.A(9786))
						{
							if (!flag && this.scripMaster.RNExchange.ScripList.ContainsKey(m.Token))
							{
								var scrip = this.scripMaster.RNExchange.ScripList[m.Token].ScripInfo;
								if (Constants.IsNewFOReport)
								{
									NewReportManager.Instance.oFeedQueue.Enqueue(scrip);
								}
								else
								{
									ReportManager.Instance.oFeedQueue.Enqueue(scrip);
								}
								if (this.AdminReportWindow != null)
								{
									this.AdminReportWindow.AddScrip(scrip);
								}
								if (ttmodule == TTModules.BulkOrderComposerControl && this.BulkOrderControl != null)
								{
									this.BulkOrderControl.AddScrip(scrip);
								}
								if (ttmodule == TTModules.MIS)
								{
									MIS.Instance.AddScrip(scrip);
								}
							}
							else
							{
								stringBuilder.Append(m.Exchange + m.Token + global::A.ADU.A(1418));
							}
						}
						else if (exch == global::A.ADU.A(9791) || exch == global::A.ADU.A(3088))
						{
							if (!flag && this.scripMaster.RMExchange.ScripList.ContainsKey(m.Token))
							{
								var scrip = this.scripMaster.RMExchange.ScripList[m.Token].ScripInfo;
								if (Constants.IsNewFOReport)
								{
									NewReportManager.Instance.oFeedQueue.Enqueue(scrip);
								}
								else
								{
									ReportManager.Instance.oFeedQueue.Enqueue(scrip);
								}
								if (this.AdminReportWindow != null)
								{
									this.AdminReportWindow.AddScrip(scrip);
								}
								if (ttmodule == TTModules.BulkOrderComposerControl && this.BulkOrderControl != null)
								{
									this.BulkOrderControl.AddScrip(scrip);
								}
								if (ttmodule == TTModules.MIS)
								{
									MIS.Instance.AddScrip(scrip);
								}
							}
							else
							{
								stringBuilder.Append(m.Exchange + m.Token + global::A.ADU.A(1418));
							}
						}
					}
					catch (Exception e2)
					{
						// Caught per item, so a failure logs its message and line number and the
						// loop goes on with the next item.
						GeneralEvents.Reference.Error(global::A.ADU.A(42597) + e2.Message + global::A.ADU.A(440) + Ignite.Model.ErrorHandler.GetCurrentLineNumber(e2));
					}
				}
				// Nothing is shown when every item was routed or skipped, or when the collected
				// text is only whitespace.
				if (string.IsNullOrEmpty(stringBuilder.ToString()) || stringBuilder.ToString().Trim().Length == 0)
				{
					return;
				}
				// Builds the notification from fixed segments, each followed by the same
				// separator: a header, the session ID, the message code twice, a fixed part, the
				// collected item text and a closing segment.
				StringBuilder stringBuilder2 = new StringBuilder();
				stringBuilder2.Append(global::A.ADU.A(13978)).Append(global::A.ADU.A(2809));
				stringBuilder2.Append(Constants.SessionID).Append(global::A.ADU.A(2809));
				// Fixed code 3035 is written once plain and once after SuppressScriptCharacters
				// with a fixed suffix.
				int messageCode = 3035;
				stringBuilder2.Append(messageCode.ToString()).Append(global::A.ADU.A(2809));
				stringBuilder2.Append(messageCode.ToString().SuppressScriptCharacters("")).Append(global::A.ADU.A(42684)).Append(global::A.ADU.A(2809));
				stringBuilder2.Append(global::A.ADU.A(13990)).Append(global::A.ADU.A(2809));
				stringBuilder2.Append(stringBuilder.ToString()).Append(global::A.ADU.A(2809));
				stringBuilder2.Append(global::A.ADU.A(13993));
				this.notificationWindow.ShowMessage(stringBuilder2.ToString(), false);
				// The MIS module shows the notification but gets no info log line of the unmatched
				// items.
				if (ttmodule != TTModules.MIS)
				{
					GeneralEvents.Reference.Info(global::A.ADU.A(39033) + stringBuilder.ToString());
				}
			}
			catch (Exception e3)
			{
				// The outer catch covers message building and display, so a failure there is
				// logged and not rethrown.
				GeneralEvents.Reference.Error(global::A.ADU.A(42691) + e3.Message + global::A.ADU.A(440) + Ignite.Model.ErrorHandler.GetCurrentLineNumber(e3));
			}
		}

		/// <summary>
		/// Configures the shared client list for a report, in this order: title, report name,
		/// dispatcher, then clearing the product filter before LoadCMBS loads it.
		/// Dispatcher.CurrentDispatcher is the calling thread's dispatcher, so the list is bound to
		/// whichever thread makes this call. Failures are logged, not thrown.
		/// </summary>
		public void InalizeClientList(string repName)
		{
			try
			{
				this.oClientList.SetTitle(global::A.ADU.A(42766));
				this.oClientList.SetReport(repName);
				this.oClientList.SetDispatcher(Dispatcher.CurrentDispatcher);
				this.oClientList.ClearFilterByProduct();
				this.oClientList.LoadCMBS();
			}
			catch (Exception e)
			{
				GeneralEvents.Reference.Error(e.ToString());
			}
		}

		/// <summary>
		/// Replaces any earlier square-off instance with a new one built from lst. The square-off
		/// and cancel handlers are attached only after CreateSquareOffDetail returns, so events
		/// raised during that call reach no handler here. Errors are logged and leave the field as
		/// far as it got.
		/// </summary>
		public void InitializeSquareOffMaxTrade(List<SquareOffQty> lst)
		{
			try
			{
				this.squareOffMaxTrade = new SquareOffMaxTrade();
				this.squareOffMaxTrade.CreateSquareOffDetail(lst);
				this.squareOffMaxTrade.OnSquareOff += new SquareOffMaxTrade.SquareOffHandler(this.SquareOffMaxTrade_Square);
				this.squareOffMaxTrade.OnCancelSquareOff += new SquareOffMaxTrade.CancelSquareOffHandler(this.SquareOffMaxTrade_CancelSquare);
			}
			catch (Exception e)
			{
				GeneralEvents.Reference.Error(e.ToString());
			}
		}

		/// <summary>
		/// Handles the cancel event by reading a boolean from the user's config when the key
		/// exists. A value that Convert.ToBoolean cannot parse throws, and the catch logs it.
		/// </summary>
		private void SquareOffMaxTrade_CancelSquare()
		{
			try
			{
				if (UserSession.Instance.IneUserInfo.IneUserConfig.ContainsKey(global::A.ADU.A(42803)))
				{
					bool flag = Convert.ToBoolean(UserSession.Instance.IneUserInfo.IneUserConfig[global::A.ADU.A(42803)]);
				}
			}
			catch (Exception e)
			{
				GeneralEvents.Reference.Error(e.ToString());
			}
		}

		/// <summary>
		/// Opens a cash report window for reportName. When separate report windows are off, every
		/// name goes to the combined cash report. Otherwise each name has its own show method, and
		/// names not listed in the switch do nothing.
		/// </summary>
		public void InitializeNewCashReport(ReportsName reportName)
		{
			try
			{
				if (!ConfigHelper.Instance.ShowSeparateReportsWnd)
				{
					this.ShowCombinedCashReport(reportName);
				}
				else
				{
					switch (reportName)
					{
					case ReportsName.CashTradeReport:
						this.ShowCashTradeReport();
						break;
					case ReportsName.CashNetPositionReport:
						this.ShowCashNetPositionReport();
						break;
					case ReportsName.CashOrderReport:
						this.ShowCashOrderReport();
						break;
					case ReportsName.CashSpeculativeReport:
						this.ShowCashSpeculativeReport();
						break;
					case ReportsName.CashAlertReport:
						this.ShowCashAlertReport();
						break;
					case ReportsName.CashShareReport:
						// Created once and reused on later calls. Only this window also gets the
						// add-to-market-watch callback.
						if (this.cashShareObligationRptWindow == null)
						{
							this.cashShareObligationRptWindow = new CashReportWindow();
							this.cashShareObligationRptWindow.OnChangeReportHeader = new Action<ReportsName, AdminUserInfo>(this.ChangeReportHeader);
							this.cashShareObligationRptWindow.OnAddInMarketWatch = new Action<string, List<MarketWatchItem>>(this.AddInMarketWatch);
						}
						this.cashShareObligationRptWindow.ShowReport(reportName);
						break;
					case ReportsName.CashCAReport:
						// The CA window is also kept after first use, but it gets only the
						// header-change callback.
						if (this.cashCaObligationRptWindow == null)
						{
							this.cashCaObligationRptWindow = new CashReportWindow();
							this.cashCaObligationRptWindow.OnChangeReportHeader = new Action<ReportsName, AdminUserInfo>(this.ChangeReportHeader);
						}
						this.cashCaObligationRptWindow.ShowReport(reportName);
						break;
					case ReportsName.CashSpeculativeResultReport:
						this.ShowCashSpeculativeResultReport();
						break;
					case ReportsName.CashMTMReport:
						this.ShowCashMTMReport();
						break;
					case ReportsName.NetPositionResultReport:
						this.ShowNetPositionResultReport();
						break;
					case ReportsName.DematHistoryReport:
						this.ShowDematHistoryReport();
						break;
					case ReportsName.CashHoldingReport:
						this.ShowCashHoldingReport();
						break;
					}
				}
			}
			catch (Exception e)
			{
				// Any failure while choosing or showing a report is logged in full and not
				// rethrown.
				GeneralEvents.Reference.Error(e.ToString());
			}
		}
	}
}
