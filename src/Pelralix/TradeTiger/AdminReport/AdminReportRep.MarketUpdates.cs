/*
 * Keeps the admin report's exchange list, symbol lists, client names and report rows in step with
 * exchange status and live prices. FillExchangeCombo lists the exchanges whose status is open,
 * LoadScrip rebuilds sorted per-exchange symbol lists and then refreshes them on the UI thread,
 * and UpdateClientLisst copies client names into ao. RequestGraphMarketPrice collects one
 * subscription per exchange segment and strike price from aa's rows and records each key in bs.
 * UpdateMarketTicker later checks bs to decide whether an incoming tick touches any row, so ticks
 * with no recorded key are ignored. Most entry points marshal work onto the Dispatcher thread with
 * synchronous Invoke calls, and most methods log errors instead of rethrowing them.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Threading;
namespace Pelralix.TradeTiger.AdminReport
{

	public partial class AdminReportRep
	{
		/// <summary>
		/// Read from dy on each access; no count is stored in this class.
		/// </summary>
		public int GetRecordCount
		{
			get
			{
				return this.dy.VisibleRowCount;
			}
		}

		private void FillExchangeCombo(string selectedExchange)
		{
			try
			{
				Constants.TradeStatus tradeStatus = Constants.TradeStatus.Default;
				string text = string.Empty;
				this.bx.Items.Clear();
				// Nine slots are tried in a fixed order, so the list order follows the cases.
				// Slots 1 and 2 are only considered when bv's first item is selected, and their
				// continue skips the add check.
				for (int i = 0; i < 9; i++)
				{
					switch (i)
					{
					case 0:
						// The combined entry shows when either of the first two statuses is open,
						// and takes the second status when the first is not open.
						if (UserInfo.ExchangeStatus1 == Constants.TradeStatus.Open || UserInfo.ExchangeStatus2 == Constants.TradeStatus.Open || UserInfo.ExchangeStatus1 == Constants.TradeStatus.OpenNet || UserInfo.ExchangeStatus2 == Constants.TradeStatus.OpenNet)
						{
							text = ResourceManager.GetString("B1222");
							if (UserInfo.ExchangeStatus1 != Constants.TradeStatus.Open && UserInfo.ExchangeStatus1 != Constants.TradeStatus.OpenNet)
							{
								tradeStatus = UserInfo.ExchangeStatus2;
							}
							else
							{
								tradeStatus = UserInfo.ExchangeStatus1;
							}
						}
						else
						{
							tradeStatus = Constants.TradeStatus.Default;
						}
						break;
					case 1:
						if (this.bv.SelectedIndex != 0)
						{
							continue;
						}
						tradeStatus = UserInfo.ExchangeStatus1;
						text = ResourceManager.GetString("B1237");
						break;
					case 2:
						if (this.bv.SelectedIndex != 0)
						{
							continue;
						}
						tradeStatus = UserInfo.ExchangeStatus2;
						text = ResourceManager.GetString("B1244");
						break;
					case 3:
						tradeStatus = UserInfo.ExchangeStatus3;
						text = ResourceManager.GetString("B1251");
						break;
					case 4:
						tradeStatus = UserInfo.ExchangeStatus4;
						text = ResourceManager.GetString("B1262");
						break;
					case 5:
						tradeStatus = UserInfo.ExchangeStatus5;
						text = ResourceManager.GetString("B4174");
						break;
					case 6:
						tradeStatus = UserInfo.ExchangeStatus6;
						text = ResourceManager.GetString("B4185");
						break;
					case 7:
						tradeStatus = UserInfo.ExchangeStatus7;
						text = ResourceManager.GetString("B4200");
						break;
					case 8:
						tradeStatus = UserInfo.ExchangeStatus8;
						text = ResourceManager.GetString("B4215");
						break;
					}
					// Only Open and OpenNet count. A slot with any other status adds nothing, so
					// the list can end up with anywhere from zero to nine entries.
					if (tradeStatus == Constants.TradeStatus.Open || tradeStatus == Constants.TradeStatus.OpenNet)
					{
						this.bx.Items.Add(text);
					}
				}
				// Keeps the caller's choice when it is still listed, for example after a status
				// change removes another exchange; otherwise it falls back to the first entry.
				if (this.bx.Items.Contains(selectedExchange))
				{
					this.bx.SelectedItem = selectedExchange;
				}
				else
				{
					this.bx.SelectedIndex = 0;
				}
			}
			catch (Exception ex)
			{
				this.LogError(ResourceManager.GetString("B4230") + ex.Message);
			}
		}

		public void UpdateClientLisst()
		{
			// Holding the ClientList lock through the copy and LoadClientList keeps other code
			// that locks the same list from changing it during enumeration.
			lock (UserInfo.ClientList)
			{
				foreach (AdminUserInfo current in UserInfo.ClientList)
				{
					try
					{
						// The indexer adds or overwrites, so a repeated CustomerID keeps the last
						// description.
						this.ao[current.CustomerID] = current.CustomerName;
					}
					catch (Exception ex)
					{
						// A failing client is logged and skipped, so the remaining clients are
						// still copied.
						GeneralEvents.OnExceptionWriteToLog(GeneralEvents.Reference, this, ResourceManager.GetString("B3858") + ex.Message + ResourceManager.GetString("B253") + ex.StackTrace);
					}
				}
				this.LoadClientList();
			}
		}

		/// <summary>
		/// Returns an empty string both for an absent key and on error, so callers cannot tell
		/// either case from a stored empty value.
		/// </summary>
		private string LookupValue(string key)
		{
			try
			{
				if (this.an.ContainsKey(key))
				{
					return this.an[key];
				}
				return string.Empty;
			}
			catch (Exception ex)
			{
				this.LogError(ResourceManager.GetString("B4291") + ex.Message + ex.StackTrace);
				return string.Empty;
			}
		}

		private void InvokeRowUpdate(int first, int second, int third)
		{
			try
			{
				// Invoke is synchronous: the calling thread waits until UpdatePregressBar has run
				// on the Dispatcher thread with the three captured values.
				object result = this.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() => this.UpdatePregressBar(first, second, third)));
			}
			catch (Exception ex)
			{
				this.LogError(ResourceManager.GetString("B4354") + ex.Message + ex.StackTrace);
			}
		}

		public void StopProgressbar()
		{
			try
			{
				// Runs FinalStep on the Dispatcher thread and blocks the caller until it finishes.
				object result = this.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(this.FinalStep));
			}
			catch (Exception ex)
			{
				this.LogError(ResourceManager.GetString("B4431") + ex.Message + ex.StackTrace);
			}
		}

		public void GrapahHeadRequest()
		{
			try
			{
				// On the Dispatcher thread the request runs directly; from any other thread it is
				// marshalled and the caller waits for it.
				if (this.Dispatcher.Thread != Thread.CurrentThread)
				{
					object result = this.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(this.RequestGraphMarketPrice));
				}
				else
				{
					this.RequestGraphMarketPrice();
				}
			}
			catch (Exception ex)
			{
				this.LogError(ResourceManager.GetString("B4504") + ex.Message + ex.StackTrace);
			}
		}

		/// <summary>
		/// Builds the unique subscription list from the report rows and hands it to OnGraphMarketPriceRequest; ai and bs
		/// are rebuilt from scratch each time.
		/// </summary>
		private void RequestGraphMarketPrice()
		{
			try
			{
				this.ai.Clear();
				this.bs.Clear();
				// With no rows, ai and bs stay empty after the clears above, so the request below
				// is not raised.
				if (this.aa.Rows.Count != 0)
				{
					MarketWatchItem marketWatchItem;
					// Locking aa during enumeration holds only against other code that takes the
					// same lock.
					lock (this.aa)
					{
						foreach (DataRow dataRow in this.aa.Rows)
						{
							try
							{
								marketWatchItem = new MarketWatchItem();
								// ScripName joins the trimmed StrikePrice with Symbol, while
								// ScripCode keeps StrikePrice untrimmed.
								marketWatchItem.ScripName = Convert.ToString(dataRow["StrikePrice"]).Trim() + Convert.ToString(dataRow["Symbol"]);
								marketWatchItem.ScripCode = Convert.ToString(dataRow["StrikePrice"]);
								marketWatchItem.ExchangeSegment = Convert.ToString(dataRow[global::A.ZHB.A(4581)]).Trim();
								// The key is the segment plus the trimmed StrikePrice. For
								// example, segment "X" and StrikePrice " 500" give "X500". A
								// second row with the same pair is skipped, so ai holds one item
								// per pair, and UpdateMarketTicker looks up ExchangeName plus
								// ScripCode in this same shape.
								if (!this.bs.ContainsKey(marketWatchItem.ExchangeSegment + Convert.ToString(dataRow["StrikePrice"]).Trim()))
								{
									this.bs.Add(marketWatchItem.ExchangeSegment + Convert.ToString(dataRow["StrikePrice"]).Trim(), marketWatchItem.ScripCode);
									this.ai.Add(marketWatchItem);
								}
							}
							catch (Exception ex)
							{
								// A bad row is logged and skipped; items added before it stay in
								// ai and bs.
								GeneralEvents.OnExceptionWriteToLog(GeneralEvents.Reference, this, ResourceManager.GetString("B4617") + ex.Message + ex.StackTrace);
							}
						}
					}
				}
				// OnGraphMarketPriceRequest is raised only when at least one item was built and a handler is attached.
				if (this.ai.Count > 0 && this.OnGraphMarketPriceRequest != null)
				{
					this.OnGraphMarketPriceRequest(this.ai);
				}
			}
			catch (Exception ex2)
			{
				GeneralEvents.OnExceptionWriteToLog(GeneralEvents.Reference, this, ResourceManager.GetString("B4617") + ex2.Message + ex2.StackTrace);
			}
		}

		public void LoadScrip(string exchange, Dictionary<string, string> dicScrip)
		{
			try
			{
				// Null or empty input, or a null exchange, leaves every list unchanged, but
				// RefreshScripList below still runs.
				if (dicScrip != null && dicScrip.Count > 0 && exchange != null)
				{
					if (exchange == ResourceManager.GetString("B1222"))
					{
						this.bj.Clear();
						// The combined list uses no keys from dicScrip. It takes bk followed by
						// bl's items that are not in bk, drops duplicates and sorts the result, so
						// the placeholder from each source appears once at its sorted position
						// rather than first. It reflects whatever bk and bl hold from earlier
						// calls.
						this.bj = this.bk.Union(this.bl.Except(this.bk)).OrderBy((string i) => i).ToList<string>();
						this.SortGridPositionColumn(0);
					}
					else if (exchange == ResourceManager.GetString("B1237"))
					{
						// The old list object is emptied and then replaced by a new sorted copy of
						// the keys. Empty keys are dropped for this exchange, and the placeholder
						// goes at index 0.
						this.bk.Clear();
						// The lock on dicScrip holds only against other code that locks the same
						// dictionary while its keys are enumerated.
						lock (dicScrip)
						{
							this.bk = dicScrip.Keys.Where((string i) => i != string.Empty).OrderBy((string i) => i).ToList<string>();
							this.bk.Insert(0, ResourceManager.GetString("B3598"));
						}
					}
					else if (exchange == ResourceManager.GetString("B1251"))
					{
						// Unlike bk, bl and bq, this list keeps empty keys, so an empty key sorts
						// first and ends up at index 1, just after the placeholder.
						this.bm.Clear();
						lock (dicScrip)
						{
							this.bm = dicScrip.Keys.OrderBy((string i) => i).ToList<string>();
							this.bm.Insert(0, ResourceManager.GetString("B3598"));
						}
					}
					else if (exchange == ResourceManager.GetString("B1262"))
					{
						this.bn.Clear();
						lock (dicScrip)
						{
							this.bn = dicScrip.Keys.OrderBy((string i) => i).ToList<string>();
							this.bn.Insert(0, ResourceManager.GetString("B3598"));
						}
					}
					else if (exchange == ResourceManager.GetString("B1244"))
					{
						this.bl.Clear();
						lock (dicScrip)
						{
							this.bl = dicScrip.Keys.Where((string i) => i != string.Empty).OrderBy((string i) => i).ToList<string>();
							this.bl.Insert(0, ResourceManager.GetString("B3598"));
						}
					}
					else if (exchange == ResourceManager.GetString("B4174"))
					{
						this.bo.Clear();
						lock (dicScrip)
						{
							this.bo = dicScrip.Keys.OrderBy((string i) => i).ToList<string>();
							this.bo.Insert(0, ResourceManager.GetString("B3598"));
						}
					}
					else if (exchange == ResourceManager.GetString("B4185"))
					{
						this.bp.Clear();
						lock (dicScrip)
						{
							this.bp = dicScrip.Keys.OrderBy((string i) => i).ToList<string>();
							this.bp.Insert(0, ResourceManager.GetString("B3598"));
						}
					}
					else if (exchange == ResourceManager.GetString("B4200"))
					{
						this.bq.Clear();
						lock (dicScrip)
						{
							this.bq = dicScrip.Keys.Where((string i) => i != string.Empty).OrderBy((string i) => i).ToList<string>();
							this.bq.Insert(0, ResourceManager.GetString("B3598"));
						}
					}
					else if (exchange == ResourceManager.GetString("B4215"))
					{
						this.br.Clear();
						lock (dicScrip)
						{
							this.br = dicScrip.Keys.OrderBy((string i) => i).ToList<string>();
							this.br.Insert(0, ResourceManager.GetString("B3598"));
						}
					}
				}
				// Invoke waits for RefreshScripList on the Dispatcher thread, and it runs on every
				// call whether or not the exchange matched a branch.
				object result = this.Dispatcher.Invoke(new System.Windows.Forms.MethodInvoker(() => this.RefreshScripList(exchange)), new object[0]);
			}
			catch (Exception ex)
			{
				GeneralEvents.OnExceptionWriteToLog(GeneralEvents.Reference, this, ResourceManager.GetString("B4670") + ex.Message + ResourceManager.GetString("B253") + ex.StackTrace);
			}
		}

		public void ClearAllReports()
		{
			try
			{
				// All clearing happens under the lock on dy, so callers that also lock dy wait
				// until the reset and the layout pass are complete.
				lock (this.dy)
				{
					try
					{
						if (this.aa != null)
						{
							// Tables are cleared in the order rows, then constraints, then
							// columns, because DataColumnCollection will not remove a column that
							// a constraint still uses. dtReportChild and dtReportChildTemp are
							// static, so this also clears them for every other instance.
							AdminReportRep.dtReportChild.Rows.Clear();
							this.aa.Rows.Clear();
							AdminReportRep.dtReportChild.Constraints.Clear();
							this.aa.Constraints.Clear();
							AdminReportRep.dtReportChild.Columns.Clear();
							this.aa.Columns.Clear();
							AdminReportRep.dtReportChildTemp.Rows.Clear();
							AdminReportRep.dtReportChildTemp.Constraints.Clear();
							AdminReportRep.dtReportChildTemp.Columns.Clear();
						}
						// This table keeps its columns; of the tables below, only ah also loses
						// its schema.
						if (this.ac != null)
						{
							this.ac.Rows.Clear();
						}
						if (this.ag != null)
						{
							this.ag.Rows.Clear();
						}
						if (this.ah != null)
						{
							this.ah.Rows.Clear();
							this.ah.Columns.Clear();
						}
						// af is cleared under the null check on ad, not under a check of its own.
						if (this.ad != null)
						{
							this.ad.Rows.Clear();
							this.af.Rows.Clear();
						}
						if (this.ae != null)
						{
							this.ae.Rows.Clear();
						}
						// Only a List<AdminUserInfo> source is emptied; any other source type
						// casts to null and is left alone.
						List<AdminUserInfo> list = (object)this.cc.ItemsSource as List<AdminUserInfo>;
						if (list != null)
						{
							list.Clear();
						}
						this.dy.ItemsSource = null;
						this.ResetReportView();
						this.UpdateLayout();
					}
					catch (Exception ex)
					{
						this.LogError(Convert.ToString(ex));
					}
				}
			}
			catch (Exception ex2)
			{
				GeneralEvents.OnExceptionWriteToLog(GeneralEvents.Reference, this, ResourceManager.GetString("B4757") + ex2.Message + ex2.StackTrace);
			}
		}

		public void DisplayReport(string reportName, AdminEventArgs objAdminEventArgs)
		{
			// reportName plays no part: only objAdminEventArgs is forwarded, with null as the
			// first argument.
			this.ShowReport(null, objAdminEventArgs);
		}

		private void UpdateMarketTicker(Pelralix.TradeTiger.DataModel.Tick tick)
		{
			try
			{
				string text = string.Empty;
				lock (this.bs)
				{
					// The key check uses the segment-plus-code shape that RequestGraphMarketPrice
					// stored in bs, so ticks for scrips not requested there change nothing. bs
					// stays locked while the rows update.
					if (this.bs.ContainsKey(string.Concat(tick.ExchangeName, tick.ScripCode)))
					{
						text = ((ScripMaster)MarketData.FetchScrip(tick.ExchangeName, tick.ScripCode)).ShortName;
						// Single quotes in the short name are doubled to keep the DataTable filter
						// expression valid. StrikePrice is compared unquoted, and only rows with
						// isloggedin 'True' match.
						foreach (DataRow dataRow in this.aa.Select(string.Concat(new string[]
						{
							"Symbol = '",
							text.Replace("'", "''"),
							"' and StrikePrice = ",
							Convert.ToString(tick.ScripCode),
							" and isloggedin = 'True'"
						})))
						{
							float num2 = tick.LTP;
							if (string.IsNullOrWhiteSpace(num2.ToString()))
							{
								dataRow["Buy/Sell"] = "Sell";
							}
							// Prices and P&L are written only when the table has a Logs_Pnl
							// column.
							if (this.aa.Columns.Contains("Logs_Pnl"))
							{
								try
								{
									num2 = tick.LTP;
									// Worked example with LTP 10.5, BuyQty 100, SellQty 50 and
									// Value_Sell 10: Buy/Sell becomes "10.50" and Pnl ends as 10.5
									// × 150 = "1575.00". Logs_RealisedPNL is 10 × 150 = "1500.00",
									// SquaredPnl is "75.00", and PerPnl is 75 × 100 / 1500 =
									// "5.00".
									decimal input = Convert.ToDecimal(num2.ToString());
									decimal d = input * Convert.ToDecimal(Convert.ToString(dataRow["SellQty"]));
									dataRow["Buy/Sell"] = Math.Round(input, 2).ToString("0.00");
									dataRow["Pnl"] = Math.Round(d, 2).ToString("0.00");
									num2 = tick.LTP;
									dataRow["Pnl"] = Math.Round(Convert.ToDouble(num2.ToString()) * (Convert.ToDouble(Convert.ToString(dataRow["BuyQty"])) + Convert.ToDouble(Convert.ToString(dataRow["SellQty"]))), 2).ToString("0.00");
									dataRow["Logs_RealisedPNL"] = Math.Round(Convert.ToSingle(Convert.ToString(dataRow["Value_Sell"])) * (Convert.ToDouble(Convert.ToString(dataRow["BuyQty"])) + Convert.ToDouble(Convert.ToString(dataRow["SellQty"]))), 2).ToString("0.00");
									dataRow["SquaredPnl"] = Math.Round(Convert.ToSingle(Convert.ToString(dataRow["Pnl"])) - Convert.ToSingle(Convert.ToString(dataRow["Logs_RealisedPNL"])), 2).ToString("0.00");
									// A zero or negative Logs_RealisedPNL sets PerPnl to "0.00"
									// instead of dividing.
									if (Convert.ToSingle(Convert.ToString(dataRow["Logs_RealisedPNL"])) > 0f)
									{
										dataRow["PerPnl"] = Math.Round(Convert.ToSingle(Convert.ToString(dataRow["SquaredPnl"])) * 100f / Convert.ToSingle(Convert.ToString(dataRow["Logs_RealisedPNL"])), 2).ToString("0.00");
									}
									else
									{
										dataRow["PerPnl"] = "0.00";
									}
								}
								catch (Exception ex)
								{
									// A failing row is logged, and the loop moves on to the next
									// matching row.
									GeneralEvents.OnExceptionWriteToLog(GeneralEvents.Reference, this, "Problem in UpdateMarketTicker()" + ex.Message + ex.StackTrace);
								}
							}
						}
					}
				}
			}
			catch (Exception ex2)
			{
				GeneralEvents.OnExceptionWriteToLog(GeneralEvents.Reference, this, "Problem in UpdateMarketTicker()" + ex2.Message + ResourceManager.GetString("B253") + ex2.StackTrace);
			}
		}

		public void UpdateMarketPrice(Pelralix.TradeTiger.DataModel.Tick tick)
		{
			// A tick from another thread is run through dy's Dispatcher and the caller waits; on
			// the owning thread the update runs directly.
			if (this.Dispatcher.Thread != Thread.CurrentThread)
			{
				object result = this.dy.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() => this.UpdateMarketTicker(tick)));
				return;
			}
			this.UpdateMarketTicker(tick);
		}

		public void UpdateVLoggFile(DataTable dt, string sExchange)
		{
			string line = string.Empty;
			// The path comes from a resource string, and the write runs synchronously on the
			// Dispatcher thread with the captured table and exchange.
			FileInfo fileInfo = new FileInfo();
			fileInfo.PathFile = ResourceManager.GetString("B5033");
			object result = this.Dispatcher.Invoke(new System.Windows.Forms.MethodInvoker(() => this.WriteVLogFile(dt, sExchange, fileInfo, line)), new object[0]);
		}
	}
}
