using System;

using System.Collections.Generic;

using System.Windows;

using System.Windows.Controls;


using System.Windows.Threading;

using FeedStructures;
using Constants = Pelralix.TradeTiger.Global.Constants;

using Pelralix.TradeTiger.Chart;

using Pelralix.TradeTiger.DataModel;

using Pelralix.TradeTiger.Global;

using Pelralix.TradeTiger.MarketDepth;

using Pelralix.TradeTiger.MFMarketWatch;


using Pelralix.TradeTiger.TraderLibrary;

using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger

{
	public partial class FeedServerExchanges
	{
		private void RNExchange_OnIVTickDataUpdation(object sender, IVTickData tickData)
		{
			// The tick is captured in a closure so that a re-queued call can replay the same data
			// later through the dispatcher.
			FeedServerExchanges.QST closure = new FeedServerExchanges.QST();
			closure.bjl = tickData;
			if (global::A.ODV.A(global::A.WWU.A(global::A.QHU.A())) != global::A.KDU.A())
			{
				// When the check above fails, the work is queued at Normal priority and this call
				// returns at once, so the graph loop below runs only on the path that does not
				// queue.
				DispatcherOperation operation = global::A.CCV.A(global::A.WWU.A(global::A.QHU.A()), DispatcherPriority.Normal, new System.Threading.ThreadStart(closure.A));
				return;
			}
			try
			{
				Dictionary<string, GraphContainer>.Enumerator enumerator = global::A.KVV.A(global::A.JIU.A(global::A.CHU.A()).DicGraphCollection);
				try
				{
					while (global::A.EVV.A(ref enumerator))
					{
						KeyValuePair<string, GraphContainer> graph = global::A.JVV.A(ref enumerator);
						// A graph receives the IV point only when both of its key parts match the
						// tick. A match on one part alone is ignored.
						if (global::A.DKU.A(global::A.PAV.A(global::A.HVV.A(global::A.GVV.A(ref graph))), global::A.SFAB.A(closure.bjl)))
						{
							if (global::A.DKU.A(global::A.QAV.A(global::A.HVV.A(global::A.GVV.A(ref graph))), global::A.RFAB.A(closure.bjl)))
							{
								global::A.OFAB.A(global::A.GVV.A(ref graph), new KeyValuePair<string, float>(global::A.QFAB.A(closure.bjl), global::A.HLU.A(global::A.PFAB.A(closure.bjl))));
							}
						}
					}
				}
				finally
				{
					// The enumerator is disposed in finally, so it is released even when a graph
					// update throws.
					enumerator.Dispose();
				}
			}
			catch (Exception ex)
			{
				A.WBU logger = global::A.WBU.A();
				string message = global::A.ADU.A(65306);
				Exception error = ex;
				string details;
				// When there is no exception object, the details are left null and only the
				// message is logged.
				if (ex == null)
				{
					details = null;
				}
				else
				{
					details = global::A.SDU.A(error);
				}
				logger.F(global::A.EJU.A(message, details));
			}
		}

		/// <summary>
		/// This handler takes the same path as the other summary handlers: it queues the work, or
		/// it forwards the data to the summary window when that window exists.
		/// </summary>
		private void RNExchange_OnAdvMarketSummaryCompletedByte(object sender, string exchange, string summaryType, System.Collections.Generic.List<object[]> rows)
		{
			FeedServerExchanges.RST closure = new FeedServerExchanges.RST();
			closure.bjm = exchange;
			closure.B = summaryType;
			closure.bjn = rows;
			try
			{
				// Unlike the tick handlers, this one has no early return. The else branch keeps
				// the queued path from also running the update.
				if (global::A.ODV.A(global::A.WWU.A(global::A.QHU.A())) != global::A.KDU.A())
				{
					DispatcherOperation operation = global::A.CCV.A(global::A.WWU.A(global::A.QHU.A()), DispatcherPriority.Normal, new System.Threading.ThreadStart(closure.A));
				}
				else
				{
					try
					{
						// The summary window may not be open. In that case the rows are dropped
						// and nothing is logged.
						if (global::A.CPX.B(global::A.CHU.A()) != null)
						{
							global::A.UFAB.A(global::A.CPX.B(global::A.CHU.A()), closure.bjm, closure.B, closure.bjn);
						}
					}
					catch (StackOverflowException overflow)
					{
						global::A.WBU.A().F(global::A.EJU.A(global::A.ADU.A(65333), global::A.MEU.A(overflow)));
					}
					catch (Exception error)
					{
						global::A.WBU.A().F(global::A.CEU.A(global::A.ADU.A(65360), global::A.PEU.A(error), global::A.ADU.A(61905), global::A.MEU.A(error)));
					}
				}
			}
			catch (Exception ex)
			{
				global::A.WBU.A().F(global::A.EJU.A(global::A.ADU.A(65387), global::A.MEU.A(ex)));
			}
		}

		private void RNExchange_OnBasicMarketSummaryCompletedByte(object sender, string exchange, string summaryType, List<MarketSummaryData> summaries)
		{
			FeedServerExchanges.SST closure = new FeedServerExchanges.SST();
			closure.bjo = exchange;
			closure.B = summaryType;
			closure.bjp = summaries;
			try
			{
				if (global::A.ODV.A(global::A.WWU.A(global::A.QHU.A())) != global::A.KDU.A())
				{
					DispatcherOperation operation = global::A.CCV.A(global::A.WWU.A(global::A.QHU.A()), DispatcherPriority.Normal, new System.Threading.ThreadStart(closure.A));
				}
				else
				{
					try
					{
						if (global::A.CPX.B(global::A.CHU.A()) != null)
						{
							global::A.TFAB.A(global::A.CPX.B(global::A.CHU.A()), closure.bjo, closure.B, closure.bjp);
						}
					}
					catch (StackOverflowException overflow)
					{
						global::A.WBU.A().F(global::A.CEU.A(global::A.ADU.A(62427), global::A.PEU.A(overflow), global::A.ADU.A(61905), global::A.MEU.A(overflow)));
					}
					catch (Exception error)
					{
						global::A.WBU.A().F(global::A.CEU.A(global::A.ADU.A(62546), global::A.PEU.A(error), global::A.ADU.A(61905), global::A.MEU.A(error)));
					}
				}
			}
			catch (Exception ex)
			{
				global::A.WBU.A().F(global::A.CEU.A(global::A.ADU.A(62546), global::A.PEU.A(ex), global::A.ADU.A(61905), global::A.MEU.A(ex)));
			}
		}

		private void RNExchange_OnIndicesComplete(object sender, MarketIndex index)
		{
			if (global::A.ODV.A(global::A.WWU.A(global::A.QHU.A())) != global::A.KDU.A())
			{
				// No return follows the queueing call, so the index check below also runs on the
				// calling thread.
				DispatcherOperation operation = global::A.CCV.A(global::A.WWU.A(global::A.QHU.A()), DispatcherPriority.Normal, FeedServerExchanges.b.bfq ?? (FeedServerExchanges.b.bfq = new System.Threading.ThreadStart(FeedServerExchanges.b.ber.Q)));
			}
			// The index is forwarded only while the target checked here is non-null.
			if (global::A.VZX.B(global::A.CHU.A()) != null)
			{
				this.A(index);
			}
		}

		private void RNExchange_OnExchangeMessage(object sender, Constants.ExCode exCode, string message)
		{
			FeedServerExchanges.TST closure = new FeedServerExchanges.TST();
			closure.bjq = exCode;
			closure.bjr = message;
			// SwingTraderPro ignores exchange messages completely. The check comes before any
			// queueing, so nothing reaches the dispatcher.
			if (Constants.AppID == Constants.AppIDs.SwingTraderPro)
			{
				return;
			}
			if (global::A.ODV.A(global::A.WWU.A(global::A.QHU.A())) != global::A.KDU.A())
			{
				DispatcherOperation operation = global::A.CCV.A(global::A.WWU.A(global::A.QHU.A()), DispatcherPriority.Normal, new System.Threading.ThreadStart(closure.A));
			}
			else
			{
				try
				{
					if (global::A.BPV.A(global::A.CHU.A()) != null)
					{
						global::A.MHAB.A(global::A.QHU.A(), closure.bjq, closure.bjr);
					}
				}
				catch (StackOverflowException overflow)
				{
					global::A.WBU.A().F(global::A.CEU.A(global::A.ADU.A(62427), global::A.PEU.A(overflow), global::A.ADU.A(61905), global::A.MEU.A(overflow)));
				}
				catch (Exception error)
				{
					global::A.WBU.A().F(global::A.CEU.A(global::A.ADU.A(62546), global::A.PEU.A(error), global::A.ADU.A(61905), global::A.MEU.A(error)));
				}
			}
		}

		private void RNExchange_OnMarketDepth(object sender, MarketDepthVO depth)
		{
			FeedServerExchanges.UST closure = new FeedServerExchanges.UST();
			closure.bjs = this;
			closure.bjt = depth;
			// bju refers to the same depth object as bjt. Both names are used below for that one
			// instance.
			closure.bju = closure.bjt;
			try
			{
				// The lookup key is built from two depth fields before any dispatching, so the
				// queued closure carries the key that was already computed.
				closure.bjv = global::A.EJU.A(global::A.QHAB.A(closure.bjt), global::A.RHAB.A(closure.bjt));
				if (global::A.ODV.A(global::A.WWU.A(global::A.QHU.A())) != global::A.KDU.A())
				{
					DispatcherOperation operation = global::A.CCV.A(global::A.WWU.A(global::A.QHU.A()), DispatcherPriority.Normal, new System.Threading.ThreadStart(closure.A));
				}
				else
				{
					try
					{
						// The depth view is updated only when its collection contains the key. The
						// strategy view below is checked separately, so one update may go to both
						// views.
						if (global::A.OCW.A(global::A.QTV.B(global::A.CHU.A()), closure.bjv))
						{
							global::A.ACW.A(global::A.SHAB.A(this, global::A.QHAB.A(closure.bjt), global::A.RHAB.A(closure.bjt), closure.bjv), closure.bju);
						}

						if (global::A.ZGU.A(global::A.BQY.B(global::A.CHU.A()), global::A.RHAB.A(closure.bjt)))
						{
							global::A.ACW.A(global::A.OBW.A(DicStgyMarketDepthCollection, global::A.RHAB.A(closure.bjt)), closure.bju);
						}
					}
					catch (StackOverflowException overflow)
					{
						global::A.WBU.A().F(global::A.CEU.A(global::A.ADU.A(62427), global::A.PEU.A(overflow), global::A.ADU.A(61905), global::A.MEU.A(overflow)));
					}
					catch (Exception error)
					{
						global::A.WBU.A().F(global::A.CEU.A(global::A.ADU.A(62546), global::A.PEU.A(error), global::A.ADU.A(61905), global::A.MEU.A(error)));
					}
				}

				// This graph loop sits outside the dispatch branch, so it runs on every call,
				// including calls that have just queued the UI update.
				try
				{
					Dictionary<string, GraphContainer>.Enumerator enumerator = global::A.KVV.A(global::A.JIU.A(global::A.CHU.A()).DicGraphCollection);
					try
					{
						while (global::A.EVV.A(ref enumerator))
						{
							KeyValuePair<string, GraphContainer> graph = global::A.JVV.A(ref enumerator);
							if (global::A.DKU.A(global::A.PAV.A(global::A.HVV.A(global::A.GVV.A(ref graph))), global::A.RHAB.A(closure.bjt)))
							{
								if (global::A.DKU.A(global::A.QAV.A(global::A.HVV.A(global::A.GVV.A(ref graph))), global::A.QHAB.A(closure.bjt)))
								{
									global::A.PHAB.A(global::A.GVV.A(ref graph), closure.bjt);
								}
							}
						}
					}
					finally
					{
						enumerator.Dispose();
					}
				}
				catch (Exception graphError)
				{
					// Graph failures are caught here so that the two forwards after this block
					// still run.
					global::A.WBU.A().A(graphError);
				}

				// These two forwards also run on both paths and receive the same depth instance as
				// the views.
				global::A.OHAB.A(global::A.TJV.A(), closure.bju);
				global::A.NHAB.A(global::A.YGW.A(), closure.bju);
			}
			catch (Exception ex)
			{
				global::A.WBU.A().F(global::A.CEU.A(global::A.ADU.A(62546), global::A.PEU.A(ex), global::A.ADU.A(61905), global::A.MEU.A(ex)));
			}
		}

		/// <summary>
		/// Ticks are not marshalled. Every consumer below receives the tick on the thread that
		/// raised the event, in the order written.
		/// </summary>
		private void RNExchange_OnTick(object sender, Tick tick)
		{
			try
			{
				if (global::A.CHU.A().BulkOrderControl != null)
				{
					global::A.RTX.A(global::A.CHU.A().BulkOrderControl, tick);
				}

				// The new order control and the F&O report queue are fed only when their feature
				// flags are set.
				if (Constants.IsNewOrderControl)
				{
					if (global::A.DEV.B(global::A.CHU.A()) != null)
					{
						global::A.YGV.A(global::A.DEV.B(global::A.CHU.A()), tick);
					}
				}

				if (Constants.IsNewFOReport)
				{
					if (global::A.NSU.A() != null)
					{
						// On the report path the tick is handed to oFeedQueue rather than
						// processed here.
						global::A.VVX.A(global::A.NSU.A().oFeedQueue, tick);
					}
				}

				if (global::A.ETW.B(global::A.CHU.A()) != null)
				{
					global::A.XIY.A(global::A.ETW.B(global::A.CHU.A()), tick);
				}

				global::A.TVX.A(global::A.MIV.A(), tick);
				if (global::A.GAV.B(global::A.CHU.A()) != null)
				{
					global::A.DHAB.A(global::A.CHU.A(), tick);
				}

				global::A.CYU.A(global::A.RXU.A(), tick);
			}
			catch (Exception ex)
			{
				A.WBU logger = global::A.WBU.A();
				string message = global::A.ADU.A(65418);
				Exception error = ex;
				string details;
				if (ex == null)
				{
					details = null;
				}
				else
				{
					details = global::A.SDU.A(error);
				}

				logger.F(global::A.EJU.A(message, details));
			}
		}

		private void RNExchange_OnAdvMarketSummaryCompleted(object sender, string[] fields)
		{
			FeedServerExchanges.VST closure = new FeedServerExchanges.VST();
			closure.bjw = fields;
			try
			{
				if (global::A.ODV.A(global::A.WWU.A(global::A.QHU.A())) != global::A.KDU.A())
				{
					DispatcherOperation operation = global::A.CCV.A(global::A.WWU.A(global::A.QHU.A()), DispatcherPriority.Normal, new System.Threading.ThreadStart(closure.A));
				}
				else
				{
					try
					{
						if (global::A.CPX.B(global::A.CHU.A()) != null)
						{
							global::A.CHAB.A(global::A.CPX.B(global::A.CHU.A()), closure.bjw);
						}
					}
					catch (StackOverflowException overflow)
					{
						global::A.WBU.A().F(global::A.CEU.A(global::A.ADU.A(62427), global::A.PEU.A(overflow), global::A.ADU.A(61905), global::A.MEU.A(overflow)));
					}
					catch (Exception error)
					{
						global::A.WBU.A().F(global::A.CEU.A(global::A.ADU.A(62546), global::A.PEU.A(error), global::A.ADU.A(61905), global::A.MEU.A(error)));
					}
				}
			}
			catch (Exception ex)
			{
				global::A.WBU.A().F(global::A.CEU.A(global::A.ADU.A(62546), global::A.PEU.A(ex), global::A.ADU.A(61905), global::A.MEU.A(ex)));
			}
		}

		private void RNExchange_OnActionWatch(object sender, ActionWatchItem item)
		{
		}

		private void RNExchange_OnTickQueryData(object sender, TickQueryData data)
		{
		}

		private void RNExchange_OnLMasterCompleted(object sender, string message)
		{
			try
			{
				// The reference folder and two fixed names make up the file path. The count is
				// logged only when the load call returns true.
				string filePath = global::A.YKU.A(global::A.EJU.A(global::A.TXV.A(Pelralix.TradeTiger.Tools.FoldersPath.Reference), global::A.ADU.A(65439)), global::A.ADU.A(3140));
				if (global::A.FHAB.A(this.RNExchange, filePath))
				{
					A.WBU logger = global::A.WBU.A();
					string text = global::A.ADU.A(65470);
					int count = global::A.CYV.A(global::A.EHAB.A(this.RNExchange));
					logger.D(global::A.EJU.A(text, global::A.TIU.A(ref count)));
				}
			}
			catch (Exception ex)
			{
				A.WBU logger = global::A.WBU.A();
				string text = global::A.ADU.A(65565);
				Exception error = ex;
				string details;
				if (ex == null)
				{
					details = null;
				}
				else
				{
					details = global::A.SDU.A(error);
				}

				logger.F(global::A.EJU.A(text, details));
			}
		}

		private void RNExchange_OnMarketWatch(object sender, MarketWatchVO marketWatch)
		{
			this.A(marketWatch, global::A.ADU.A(9786));
		}

		private void RNExchange_OnScripMasterVersionUpdate(object sender, Constants.ExCode exCode, long version)
		{
		}

		private void RNExchange_OnMasterProgress(object sender, string message)
		{
			global::A.KHAB.A(global::A.CHU.A().MasterDownloaderWindow, global::A.ADU.A(9786), message);
		}

		private void RNExchange_OnMasterCompleted(object sender, char sourceFlag, int count, string message)
		{
			try
			{
				// Any flag other than 'F' is replaced with the message-board flag before it is
				// shown or logged.
				if (sourceFlag != 'F')
				{
					sourceFlag = Constants.ScripMasterSourceFlagForMessageBoard;
				}

				// SwingTraderPro stops here, after the flag is normalised. No master is saved and
				// no window is refreshed.
				if (Constants.AppID == Constants.AppIDs.SwingTraderPro)
				{
					return;
				}

				// The same message goes to two outputs, the first call and the log.
				global::A.MHU.A(global::A.YEU.A(new string[] { global::A.ADU.A(65586), global::A.GKX.A(ref sourceFlag), global::A.ADU.A(63007), global::A.TIU.A(ref count), global::A.ADU.A(63012) }));
				global::A.WBU.A().D(global::A.YEU.A(new string[] { global::A.ADU.A(65586), global::A.GKX.A(ref sourceFlag), global::A.ADU.A(63007), global::A.TIU.A(ref count), global::A.ADU.A(63012) }));
				global::A.KHAB.A(global::A.CHU.A().MasterDownloaderWindow, global::A.ADU.A(9786), global::A.ADU.A(50355));
				Dictionary<string, CurrencyScripMaster> scripMaster = this.RNExchange.DicScripMaster;
				long version = global::A.MKU.B(this.RNExchange);
				bool saved = global::A.MUW.A(scripMaster, global::A.NOV.A(ref version), global::A.OUW.A(), this.RNExchange.ReverseScripMaster);
				// The step that runs only when EnableResearch is set comes before the fixed
				// refresh sequence.
				if (global::A.WXU.A().EnableResearch)
				{
					CB();
				}

				this.A();
				DB();
				G();
				EB();
				// The scrip windows are refreshed on a separate named thread that is started here,
				// so this handler does not wait for that refresh.
				System.Threading.Thread updateThread = global::A.NVX.A(new System.Threading.ThreadStart(UpdateNRScripWindows));
				global::A.UHU.A(updateThread, global::A.ADU.A(65675));
				global::A.THU.A(updateThread, true);
				global::A.SHU.A(updateThread);
				// These shared references are set after the worker starts. The worker reads
				// RNExchange directly, not these fields.
				MarketData.NRScripmaster = this.RNExchange.DicScripMaster;
				MarketData.ReverseNRScripMaster = this.RNExchange.ReverseScripMaster;
				if (global::A.CHU.A().AddScripWindow != null)
				{
					global::A.LUW.A(global::A.CHU.A().AddScripWindow, global::A.NKU.B(this.RNExchange), this.RNExchange.DicScripMaster);
				}

				global::A.TIAB.A(this.RNExchange.DicScripMaster);
			}
			catch (Exception ex)
			{
				A.WBU logger = global::A.WBU.A();
				string text = global::A.ADU.A(65706);
				Exception error = ex;
				string details;
				if (ex == null)
				{
					details = null;
				}
				else
				{
					details = global::A.SDU.A(error);
				}

				logger.F(global::A.EJU.A(text, details));
			}

			// This call sits in its own try, so it still runs when the master handling above
			// failed.
			try
			{
				global::A.NHV.A(Pelralix.TradeTiger.Global.Exchange.NR, global::A.PHV.A(), this.RNExchange.ReverseScripMaster);
			}
			catch (Exception ex)
			{
				global::A.WBU.A().A(ex);
			}
		}

		private void RNExchange_OnAddInMasterWindow(object sender, MasterDateItem item, bool isAdded)
		{
			global::A.JDAB.A(global::A.CHU.A().MasterDownloaderWindow, item, isAdded);
		}

		/// <summary>
		/// Unlike the downloaded-master path, this path posts no message, skips EB and the final
		/// call with the master, and sets the shared references after the add-scrip window has been
		/// refreshed.
		/// </summary>
		private void RNExchange_OnMasterCompletedFromFile(object sender, char sourceFlag, int count, string message)
		{
			try
			{
				Dictionary<string, CurrencyScripMaster> scripMaster = this.RNExchange.DicScripMaster;
				long version = global::A.MKU.B(this.RNExchange);
				bool saved = global::A.MUW.A(scripMaster, global::A.NOV.A(ref version), global::A.OUW.A(), this.RNExchange.ReverseScripMaster);
				if (global::A.WXU.A().EnableResearch)
				{
					CB();
				}

				this.A();
				DB();
				G();
				System.Threading.Thread updateThread = global::A.NVX.A(new System.Threading.ThreadStart(UpdateNRScripWindows));
				global::A.UHU.A(updateThread, global::A.ADU.A(65675));
				global::A.THU.A(updateThread, true);
				global::A.SHU.A(updateThread);
				if (global::A.CHU.A().AddScripWindow != null)
				{
					global::A.LUW.A(global::A.CHU.A().AddScripWindow, global::A.NKU.B(this.RNExchange), this.RNExchange.DicScripMaster);
				}

				MarketData.NRScripmaster = this.RNExchange.DicScripMaster;
				MarketData.ReverseNRScripMaster = this.RNExchange.ReverseScripMaster;
			}
			catch (Exception ex)
			{
				global::A.WBU.A().A(ex);
			}

			try
			{
				global::A.NHV.A(Pelralix.TradeTiger.Global.Exchange.NR, global::A.PHV.A(), this.RNExchange.ReverseScripMaster);
			}
			catch (Exception ex)
			{
				global::A.WBU.A().A(ex);
			}
		}

		/// <summary>
		/// This method runs on the worker thread started by the master handlers, so every window it
		/// touches is called from that thread.
		/// </summary>
		private void UpdateNRScripWindows()
		{
			try
			{
				if (global::A.ACV.B(global::A.CHU.A()) != null)
				{
					// Each window is refreshed only if it is currently open. The order is fixed
					// and AB runs last.
					global::A.BIW.A(global::A.ACV.B(global::A.CHU.A()), global::A.EGAB.A(this.RNExchange), this.RNExchange.ReverseScripMaster);
				}

				if (global::A.CHU.A().AddScripWindow != null)
				{
					global::A.LUW.A(global::A.CHU.A().AddScripWindow, global::A.NKU.B(this.RNExchange), this.RNExchange.DicScripMaster);
				}

				if (global::A.CHU.A().BulkOrderControl != null)
				{
					global::A.HVW.A(global::A.CHU.A().BulkOrderControl, global::A.ADU.A(65731), this.RNExchange.ReverseScripMaster);
				}

				if (global::A.CHU.A().AdminReportWindow != null)
				{
					global::A.ETX.A(global::A.CHU.A().AdminReportWindow, global::A.ADU.A(19324), this.RNExchange.ReverseScripMaster);
				}

				AB();
			}
			catch (Exception ex)
			{
				A.WBU logger = global::A.WBU.A();
				string text = global::A.ADU.A(65742);
				Exception error = ex;
				string details;
				if (ex == null)
				{
					details = null;
				}
				else
				{
					details = global::A.SDU.A(error);
				}

				logger.F(global::A.EJU.A(text, details));
			}
		}

		private void RNExchange_OnLogger(object sender, string message)
		{
			global::A.WBU.A().D(message);
		}

		private void InitializeNFExchange()
		{
			// Initialisation happens once. Later calls do nothing while NFExchange is set.
			if (this.NFExchange == null)
			{
				this.NFExchange = global::A.ZIAB.A();
				// SwingTraderPro configures the feed and returns without attaching any handlers or
				// making the final call below.
				if (Constants.AppID == Constants.AppIDs.SwingTraderPro)
				{
					global::A.YIAB.A(Constants.TradeStatus.SwingTrader);
					global::A.OCAB.A(this.NFExchange, Constants.ExCode.NC, global::A.ADU.A(9766), global::A.ADU.A(18740), 1, 1, 1, 1, 1);
					return;
				}

				global::A.OCAB.A(this.NFExchange, Constants.ExCode.NC, global::A.ADU.A(9766), global::A.ADU.A(18740), 1, 1, 1, 1, 1);
				global::A.LFAB.A(this.NFExchange, new FeedExchange.OnIndicesCompleteHandler(F));
				global::A.JFAB.A(this.NFExchange, new FeedExchange.OnLoggerHandler(CB));
				global::A.IFAB.A(this.NFExchange, new FeedExchange.OnMarketDepthHandler(F));
				global::A.HFAB.A(this.NFExchange, new FeedExchange.OnMarketStatusChangeHandler(F));
				global::A.GFAB.A(this.NFExchange, new FeedExchange.OnMarketSummaryCompletedHandler(this.C));
				global::A.FFAB.A(this.NFExchange, new FeedExchange.OnAdvMarketSummaryCompletedHandler(G));
				global::A.CFAB.A(this.NFExchange, new FeedExchange.OnAdvMarketSummaryCompletedHandlerByte(E));
				global::A.EFAB.A(this.NFExchange, new FeedExchange.OnErrorMessageHandler(Q));
				global::A.BFAB.A(this.NFExchange, new FeedExchange.OnBasicMarketSummaryCompletedHandlerByte(E));
				global::A.ZEAB.A(this.NFExchange, new FeedExchange.OnMarketWatchHandler(F));
				global::A.YEAB.A(this.NFExchange, new FeedExchange.OnMasterCompletedHandler(L));
				global::A.XEAB.A(this.NFExchange, new FeedExchange.OnMasterCompletedFromFileHandler(K));
				global::A.WEAB.A(this.NFExchange, new FeedExchange.OnMasterProgressHandler(BB));
				global::A.NCAB.A(this.NFExchange, new FeedExchange.OnScripMasterVersionUpdateHandler(G));
				global::A.VEAB.A(this.NFExchange, new FeedExchange.OnADSCompleteHandler(F));
				global::A.TEAB.A(this.NFExchange, new FeedExchange.OnLMasterCompletedHandler(AB));
				global::A.SEAB.A(this.NFExchange, new FeedExchange.OnLMasterProgressHandler(Z));
				global::A.REAB.A(this.NFExchange, new FeedExchange.OnAddInMasterWindowHandler(F));
				global::A.AFAB.A(this.NFExchange, new FeedExchange.OnActionWatchdHandler(E));
				global::A.QEAB.A(this.NFExchange, new FeedExchange.OnTickQueryDataHandler(E));
				global::A.PEAB.A(this.NFExchange, new FeedExchange.OnGraphHeadDataHanlder(F));
				global::A.HCAB.A(this.NFExchange, new FeedExchange.OnExchangeMessageHanlder(F));
				global::A.OEAB.A(this.NFExchange, new FeedExchange.OnGraphIntradayRequestHandler(Y));
				global::A.NEAB.A(this.NFExchange, new FeedExchange.OnRelativeStrengthHandler(this.A));
				global::A.MEAB.A(this.NFExchange, new FeedExchange.OnAlertToTradeHandler(NCExchange_OnAlertToTrade));
				global::A.LEAB.A(this.NFExchange, new FeedExchange.OnIVTickDataUpdationHandler(F));
				global::A.CCAB.A(this.NFExchange, new FeedExchange.OnHeckylDataUpdatedHandler(G));
				global::A.HIAB.A(this.NFExchange, new FeedExchange.OnOIDataUpdateHandler(this.B));
				global::A.XIAB.A(this.NFExchange, new FeedExchange.OnPCRDataUpdateHandler(NFExchange_OnPCRDataUpdate));
				global::A.DFAB.A(this.NFExchange, new FeedExchange.OnDOCFCompletedHandler(this.C));
				global::A.WIAB.A(this.NFExchange, new FeedExchange.OnFOBigTradeDataHanlder(this.B));
				global::A.VIAB.A(this.NFExchange, new FeedExchange.OnFOCircuitDataHanlder(this.A));
				global::A.UHAB.A(this.NFExchange, new FeedExchange.OnAllDFTServerResponseCompletedHandler(NFExchange_OnAllDFTServerResponseCompleted));
				global::A.UIAB.A(this.NFExchange, new FeedExchange.OnAggregateOIResponseHandler(this.C));
				global::A.ZBAB.A(this.NFExchange, new FeedExchange.OnOISRDataCompletedHandler(this.A));
				global::A.YBAB.A(this.NFExchange, new FeedExchange.OnTotalOIDataCompletedHandler(this.A));
				global::A.XBAB.A(this.NFExchange, new FeedExchange.OnTotalOIDataCompletedHandler(this.B));
				// This call comes only after every handler has been attached.
				global::A.WBAB.A(this.NFExchange);
			}
		}

		private void NFExchange_OnAllDFTServerResponseCompleted(object sender, object response, string message)
		{
			// The sender must be a DFTDerivativeScripMaster array. Any other sender throws
			// InvalidCastException here.
			global::A.CHU.A().A((DFTDerivativeScripMaster[])sender);
		}

		private void A(Tick tick)
		{
			// The constant 2 is passed through unchanged with each tick.
			global::A.AJAB.A(global::A.CHU.A(), tick, 2);
		}

		private void B(Tick tick)
		{
			if (global::A.DEV.B(global::A.CHU.A()) != null)
			{
				global::A.AHV.A(global::A.DEV.B(global::A.CHU.A()), tick);
			}

			if (global::A.CHU.A().AdvanceBulkOrderWindow != null)
			{
				global::A.ZGV.A(global::A.CHU.A().AdvanceBulkOrderWindow, tick);
			}
		}

		private void NFExchange_OnPCRDataUpdate(object sender, PCRUpdateData pcrData)
		{
			FeedServerExchanges.WST closure = new FeedServerExchanges.WST();
			closure.bjx = pcrData;
			// PCR data follows the same pattern as IV ticks: it is queued and returns, or it
			// updates only the graphs whose two key parts both match.
			if (global::A.ODV.A(global::A.WWU.A(global::A.QHU.A())) != global::A.KDU.A())
			{
				DispatcherOperation operation = global::A.CCV.A(global::A.WWU.A(global::A.QHU.A()), DispatcherPriority.Normal, new System.Threading.ThreadStart(closure.A));
				return;
			}
			try
			{
				Dictionary<string, GraphContainer>.Enumerator enumerator = global::A.KVV.A(global::A.JIU.A(global::A.CHU.A()).DicGraphCollection);
				try
				{
					while (global::A.EVV.A(ref enumerator))
					{
						KeyValuePair<string, GraphContainer> graph = global::A.JVV.A(ref enumerator);
						if (global::A.DKU.A(global::A.PAV.A(global::A.HVV.A(global::A.GVV.A(ref graph))), global::A.EJAB.A(closure.bjx)))
						{
							if (global::A.DKU.A(global::A.QAV.A(global::A.HVV.A(global::A.GVV.A(ref graph))), global::A.DJAB.A(closure.bjx)))
							{
								global::A.BJAB.A(global::A.GVV.A(ref graph), global::A.HLU.A(global::A.CJAB.A(closure.bjx)));
							}
						}
					}
				}
				finally
				{
					enumerator.Dispose();
				}
			}
			catch (Exception ex)
			{
				A.WBU logger = global::A.WBU.A();
				string message = global::A.ADU.A(65757);
				Exception error = ex;
				string details;
				if (ex == null)
				{
					details = null;
				}
				else
				{
					details = global::A.SDU.A(error);
				}

				logger.F(global::A.EJU.A(message, details));
			}
		}
	}
}
