/*
 * Builds the lists of scrips each stock view feed needs, passes them to dn and records them per
 * feed in DicFeedScrips, which the release path reads back. On subscribe, the case for the feed
 * gathers items from the view's current state: dashboard lists, news scrips, the selected scrip,
 * the open index or peers. Feeds that keep an existing list are compared against it first, and
 * what dropped out is passed to dn with false. The result is stored and dn is called with true. On
 * release, items another feed still lists are dropped before dn is called with false; errors are
 * logged, not thrown.
 */
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.StockBoard
{
	public partial class StockViewCoreData : Notifier, IDisposable
	{
		/// <summary>
		/// isSubscribe picks the branch. Any exception in either branch is logged under one message
		/// and swallowed, so a failure partway can leave DicFeedScrips unchanged.
		/// </summary>
		public void ProcessAllSubscripUnSubscription(eStockViewFeed eFeed, bool isSubscribe)
		{
			try
			{
				if (isSubscribe)
				{
					List<MarketWatchItem> scrips = new List<MarketWatchItem>();
					// Scrips still wanted from the last round; they are stored with the feed but
					// not passed to dn again.
					List<MarketWatchItem> retainedScrips = new List<MarketWatchItem>();
					switch (eFeed)
					{
						case eStockViewFeed.DashBoard:
							// The dashboard diff runs only when fk is DashBoard and the list
							// exists, and it holds a lock on DashBoardSubscribe throughout.
							if (fk == eStockViewFeed.DashBoard && this.DashBoardSubscribe != null)
							{
								lock (this.DashBoardSubscribe)
								{
									// pendingScrips is DashBoardSubscribe minus anything in
									// DashBoardSubscribeExisting with the same code and feed. For
									// example, Subscribe {A,B} and Existing {A} leave pending {B}.
									List<MarketWatchItem> pendingScrips = new List<MarketWatchItem>();
									pendingScrips.AddRange(this.DashBoardSubscribe);
									if (this.DashBoardSubscribeExisting.Count > 0)
									{
										// Existing option items are always passed to dn with
										// false, whether or not they are still requested.
										List<MarketWatchItem> optionScrips = (from i in this.DashBoardSubscribeExisting
										where i.IsOptionSubscription
										select i).ToList<MarketWatchItem>();
										foreach (MarketWatchItem existingItem in this.DashBoardSubscribeExisting)
										{
											pendingScrips.RemoveAll((MarketWatchItem i) => existingItem.ScripCode == i.ScripCode && existingItem.Feed == i.Feed);
										}
										foreach (MarketWatchItem optionItem in optionScrips)
										{
											scrips.Add(optionItem);
										}
										if (scrips.Count > 0)
										{
											if (dn != null)
											{
												dn(false, scrips);
											}
											ListCleaner.CleanList(scrips);
										}
									}
									// If any scrip is new, the whole DashBoardSubscribe list is
									// added, not only the new ones. Subscribe {A,B} with Existing
									// {A} adds both A and B; Existing {A,B} adds nothing.
									if (pendingScrips.Count > 0)
									{
										foreach (MarketWatchItem item in this.DashBoardSubscribe)
										{
											scrips.Add(item);
										}
									}
								}
							}
							break;
						case eStockViewFeed.StockInFocus:
							if (fk == eStockViewFeed.StockInFocus)
							{
								// Distinct codes from the previous news set and the current one;
								// items without a ScripCodeList are ignored.
								List<int> existingNewsScrips = null;
								if (this.lstExistingNews != null)
								{
									existingNewsScrips = (from i in this.lstExistingNews
									where i.ScripCodeList != null
									select i.ScripCodeList.ScripCode).Distinct<int>().ToList<int>();
								}
								List<int> lstNews = null;
								if (this.lstNewsScripsSubscribed != null)
								{
									lstNews = (from i in this.lstNewsScripsSubscribed
									where i.ScripCodeList != null
									select i.ScripCodeList.ScripCode).Distinct<int>().ToList<int>();
								}
								if (existingNewsScrips != null)
								{
									// Only when both sets exist and the old one is non-empty. For
									// example, old {1,2} and new {2,3} give removed {1}, retained
									// {2}, and lstNews cut down to {3}. Otherwise every code in
									// lstNews is added below.
									if (existingNewsScrips.Count > 0 && lstNews != null)
									{
										if (lstNews.Count >= 0)
										{
											List<int> removedScrips = (from i in existingNewsScrips
											where !lstNews.Contains(i)
											select i).ToList<int>();
											foreach (int retainedScripCode in existingNewsScrips)
											{
												if (!lstNews.Contains(retainedScripCode))
												{
													continue;
												}
												// Lookup matches on ScripCode but the item is built
												// from CScripCode, as in every news and company
												// lookup here.
												StockViewScripDetail retainedDetail = (from i in this._scripdetails
												where i.ScripCode == retainedScripCode
												select i).FirstOrDefault<StockViewScripDetail>();
												if (retainedDetail != null)
												{
													retainedScrips.Add(new MarketWatchItem
													{
														Feed = KeyStore.K_IndicesOrScrip,
														Exchange = KeyStore.K_NSE,
														ScripCode = retainedDetail.CScripCode.ToString(),
														StockToken = retainedDetail.StockToken
													});
												}
											}
											// Strips every previously known code from lstNews, so
											// the loop at the end adds only newly arrived news
											// scrips.
											foreach (int existingScripCode in existingNewsScrips)
											{
												lstNews.RemoveAll((int i) => i == existingScripCode);
											}
											foreach (int removedScripCode in removedScrips)
											{
												// A code with no match in _scripdetails is skipped, so it is
												// never released.
												StockViewScripDetail stockViewScripDetail = (from i in this._scripdetails
												where i.ScripCode == removedScripCode
												select i).FirstOrDefault<StockViewScripDetail>();
												if (stockViewScripDetail != null)
												{
													scrips.Add(new MarketWatchItem
													{
														Feed = KeyStore.K_IndicesOrScrip,
														Exchange = KeyStore.K_NSE,
														ScripCode = stockViewScripDetail.CScripCode.ToString(),
														StockToken = stockViewScripDetail.StockToken
													});
												}
											}
											if (scrips.Count > 0)
											{
												if (dn != null)
												{
													dn(false, scrips);
												}
												ListCleaner.CleanList(scrips);
											}
										}
									}
								}
								if (lstNews != null)
								{
									foreach (int newsScripCode in lstNews)
									{
										StockViewScripDetail scripDetail = (from i in this._scripdetails
										where i.ScripCode == newsScripCode
										select i).FirstOrDefault<StockViewScripDetail>();
										if (scripDetail != null)
										{
											scrips.Add(new MarketWatchItem
											{
												Feed = KeyStore.K_IndicesOrScrip,
												Exchange = KeyStore.K_NSE,
												ScripCode = scripDetail.CScripCode.ToString(),
												StockToken = scripDetail.StockToken
											});
										}
									}
								}
							}
							break;
						case eStockViewFeed.CompanyDetails:
							// Depends on the global view flag, not on fk.
							if (Constants.IsCompanyDetailsViewOpen)
							{
								StockViewScripDetail selectedDetail = (from i in this._scripdetails
								where i.ScripCode == this.SelectedScripCode
								select i).FirstOrDefault<StockViewScripDetail>();
								if (selectedDetail != null)
								{
									scrips.Add(new MarketWatchItem
									{
										Feed = KeyStore.K_IndicesOrScrip,
										Exchange = KeyStore.K_NSE,
										ScripCode = this.SelectedScripCode.ToString(),
										StockToken = selectedDetail.StockToken
									});
								}
							}
							break;
						case eStockViewFeed.IndexView:
							if (fk == eStockViewFeed.IndexView)
							{
								// The index is found by Id equal to fl; fl also becomes the
								// ScripCode and the Id becomes the token, with the exchange
								// derived from the index's feed.
								IndexView indexView = (from cI in this._indexViews
								where cI.Id == this.fl
								select cI).FirstOrDefault<IndexView>();
								if (indexView != null)
								{
									scrips.Add(new MarketWatchItem
									{
										Feed = indexView.Feed,
										Exchange = Utility.GetExchange(indexView.Feed),
										ScripCode = this.fl.ToString(),
										StockToken = indexView.Id
									});
								}
							}
							break;
						case eStockViewFeed.MarketView:
							// Added with no condition, so MarketView always sends the selected
							// scrip.
							scrips.Add(new MarketWatchItem
							{
								Feed = KeyStore.K_IndicesOrScrip,
								Exchange = KeyStore.K_NSE,
								ScripCode = this.SelectedScripCode.ToString(),
								StockToken = this.GetStockToken(this.SelectedScripCode)
							});
							break;
						case eStockViewFeed.PeerComparison:
						{
							List<StockViewPeers> peers = (from i in this.LstPeerStocks
							where i.MarketCapFreeFloat > 0L
							select i).ToList<StockViewPeers>();
							if (peers != null)
							{
								// Peers with zero or negative free-float market cap are skipped.
								// The selected scrip is sent only when at least one peer remains,
								// followed by each peer with its code converted for NSE.
								if (peers.Count > 0)
								{
									scrips.Add(new MarketWatchItem
									{
										Feed = KeyStore.K_IndicesOrScrip,
										Exchange = KeyStore.K_NSE,
										ScripCode = this.SelectedScripCode.ToString(),
										StockToken = this.GetStockToken(this.SelectedScripCode)
									});
									foreach (StockViewPeers peer in peers)
									{
										scrips.Add(new MarketWatchItem
										{
											Feed = KeyStore.K_IndicesOrScrip,
											Exchange = KeyStore.K_NSE,
											ScripCode = Utility.ValueToScripCode(KeyStore.K_NSE, peer.ScripCode),
											StockToken = peer.ScripCode
										});
									}
								}
							}
							break;
						}
					}
					// When nothing was collected, the feed's entry in DicFeedScrips is left as it
					// was, even if retainedScrips has items.
					if (scrips.Count > 0)
					{
						if (this.DicFeedScrips.ContainsKey((int)eFeed))
						{
							// The stored list replaces the previous one and is retainedScrips
							// followed by scrips, while dn receives only scrips.
							this.DicFeedScrips[(int)eFeed] = retainedScrips.Concat(scrips).ToList<MarketWatchItem>();
						}
						else
						{
							this.DicFeedScrips.Add((int)eFeed, retainedScrips.Concat(scrips).ToList<MarketWatchItem>());
						}
						if (dn != null)
						{
							dn(true, scrips);
						}
					}
				}
				else
				{
					List<MarketWatchItem> feedScrips;
					// feedScrips is the dictionary's own list, so removals below change the stored
					// list in place.
					if (this.DicFeedScrips.TryGetValue((int)eFeed, out feedScrips))
					{
						if (feedScrips.Count > 0)
						{
							// Drops each item that another feed also lists with the same code,
							// feed and exchange, so shared scrips stay live. For example,
							// releasing PeerComparison {X,Y} while MarketView holds {X} passes
							// only {Y} to dn.
							foreach (KeyValuePair<int, List<MarketWatchItem>> entry in this.DicFeedScrips)
							{
								if (entry.Key != (int)eFeed)
								{
									List<MarketWatchItem> tempDicScrips = entry.Value;
									for (int j = 0; j < tempDicScrips.Count; j++)
									{
										MarketWatchItem marketWatchItem = feedScrips.FirstOrDefault((MarketWatchItem i) => i.ScripCode == tempDicScrips[j].ScripCode && i.Feed == tempDicScrips[j].Feed && i.Exchange == tempDicScrips[j].Exchange);
										if (marketWatchItem != null)
										{
											feedScrips.Remove(marketWatchItem);
										}
									}
								}
							}
							if (dn != null)
							{
								dn(false, feedScrips);
							}
							// The entry is removed only when it had items; an empty list stays in
							// the dictionary.
							this.DicFeedScrips.Remove((int)eFeed);
						}
					}
					// The dashboard source lists are passed to ListCleaner on every release of
					// that feed, even when no entry was found.
					if (eFeed == eStockViewFeed.DashBoard)
					{
						ListCleaner.CleanList(this.DashBoardSubscribe);
						ListCleaner.CleanList(this.DashBoardSubscribeExisting);
					}
				}
			}
			catch (Exception exception)
			{
				GeneralEvents.Reference.InvokeApplicationErrorLog("All Scrips - subscription : ", exception.Message);
			}
		}

		private void SubscribeData(List<MarketWatchItem> e)
		{
			try
			{
				if (dn != null)
				{
					dn(true, e);
				}
			}
			catch (Exception exception)
			{
				GeneralEvents.Reference.InvokeApplicationErrorLog(this, exception.Message);
			}
		}

		public void RemoveFeedSubscription(string ToolWndName)
		{
		}

		/// <summary>
		/// Delegates to _financialViews; on an exception it logs and returns null rather than an
		/// empty sequence.
		/// </summary>
		public IEnumerable<FinancialYears> GetFinancialYears(int scripCode)
		{
			try
			{
				return this._financialViews.GetFinancialYears(scripCode);
			}
			catch (Exception exception)
			{
				GeneralEvents.Reference.InvokeApplicationErrorLog("Finance Years : ", exception.Message);
			}
			return null;
		}

		/// <summary>
		/// Returns the first line of MarketMoodStatus.txt under the device status folder. A missing
		/// file, an empty file or a read error all yield "1".
		/// </summary>
		private string ReadMarketMoodStatus()
		{
			try
			{
				string text = string.Empty;
				string path = string.Concat(Constants.StockViewDeviceStatus, "MarketMoodStatus.txt");
				if (File.Exists(path))
				{
					using (StreamReader streamReader = new StreamReader(path))
					{
						// The loop body returns at once, so only the first line is ever read.
						while ((text = streamReader.ReadLine()) != null)
						{
							return text;
						}
					}
				}
			}
			catch (Exception exception)
			{
				GeneralEvents.Reference.InvokeApplicationErrorLog(this, exception.Message);
			}
			return "1";
		}
	}
}
