/*
 * Opens a pair of market depth tool windows for a two-leg strategy scrip, one for the buy token
 * and one for the sell token, and fills each with current depth. The windows are created through
 * the shared TradeTigerClient instance, registered by token in
 * FeedServerExchanges.DicStgyMarketDepthCollection, and their layout keys are recorded in
 * dicStgyDepthKey. A two-pass loop then takes each leg's cached market watch entry from the
 * matching exchange feed, or a default tick, builds a DepthVO, pushes it into the control and
 * subscribes the control to live updates. Each window is then added to the main layout, positioned
 * and sized when floating, and titled with the exchange and scrip name. Any exception is logged
 * and not rethrown.
 */
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.StrategyMarketWatch;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
namespace Pelralix.TradeTiger
{
	public sealed partial class TradeTigerClient
	{
		/// <summary>
		/// Takes the strategy row's buy and sell legs as one dualScrip; each leg supplies its own
		/// exchange code and token, and the two legs may be on different exchanges.
		/// </summary>
		public void InvokeStgyMarketDepth(StrategyMarketWatchControl.dualScrip dual)
		{
			checked
			{
				try
				{
					// Both legs must have a non-empty token, otherwise nothing is opened and the
					// method returns without touching any state.
					if (dual.BuyToken.Length > 0 && dual.SellToken.Length > 0)
					{
						// The buy-leg objects use the unsuffixed names and the sell-leg objects
						// use the names ending in 2; the loop below keeps the same split, with
						// pass 0 for buy and pass 1 for sell.
						MarketDepthControl marketDepthControl = null;
						MarketDepthControl marketDepthControl2 = null;
						// key and key2 stay empty unless the windows are created below, and the
						// buy-side positioning check compares against key.
						string key = string.Empty;
						string key2 = string.Empty;
						// Exchange codes are trimmed because they are matched exactly against the
						// literal codes in the switches and size rules below.
						string exchange = dual.BuyExchangeCode.Trim();
						string exchange2 = dual.SellExchangeCode.Trim();
						// Set once a window is created in this call, so that a newly opened
						// floating window is positioned and sized even if it already has a stored
						// position.
						bool hasOpened = false;
						// The lock guards only the clearing of the shared token-to-key map; the
						// later reads and writes to it are made outside the lock.
						lock (this.dicStgyDepthKey)
						{
							this.dicStgyDepthKey.Clear();
						}
						if (!this.dicStgyDepthKey.ContainsKey(dual.BuyToken) && !this.dicStgyDepthKey.ContainsKey(dual.SellToken))
						{
							// The layout key joins the prefix, side, exchange and token with
							// underscores, for example buy token 22 on NSEEQ gives
							// StgyMarketDepth_Buy_NSEEQ_22, so the buy and sell windows of the
							// same token get distinct keys.
							key = "StgyMarketDepth" + "_" + "Buy" + "_" + exchange + "_" + dual.BuyToken;
							// Creates the window for the StgyMarketWatch module; the returned
							// control is used directly, so a null result throws and lands in the
							// catch below.
							marketDepthControl = TradeTigerClient.LoadCompleteTradeTiger().CreateMarketDepthToolWindow(key, exchange, dual.BuyToken, Constants.TTModules.StgyMarketWatch, null, false);
							hasOpened = true;
							// Hooks the control's depth request event to the main window's
							// ConnectClient, so the control's own requests go through the main
							// connection.
							marketDepthControl.registerMarketDepthReqHandler(new MarketDepthControl.OnMarketDepthReqHandler(MainWindow.Reference.ConnectClient));
							// The control is stored by token, and the loop below reads it back
							// from this collection by the same token rather than from the local
							// variable.
							this.FeedServerExchanges.DicStgyMarketDepthCollection.Add(dual.BuyToken, marketDepthControl);
							// Same pattern as the buy leg, with Sell in the key and the sell
							// exchange and token.
							key2 = "StgyMarketDepth" + "_" + "Sell" + "_" + exchange2 + "_" + dual.SellToken;
							marketDepthControl2 = TradeTigerClient.LoadCompleteTradeTiger().CreateMarketDepthToolWindow(key2, exchange2, dual.SellToken, Constants.TTModules.StgyMarketWatch, null, false);
							hasOpened = true;
							marketDepthControl2.registerMarketDepthReqHandler(new MarketDepthControl.OnMarketDepthReqHandler(MainWindow.Reference.ConnectClient));
							this.FeedServerExchanges.DicStgyMarketDepthCollection.Add(dual.SellToken, marketDepthControl2);
							if (this.dicStgyDepthKey.Count > 1)
							{
								foreach (KeyValuePair<string, string> keyValuePair in this.dicStgyDepthKey)
								{
									bool flag = this.dicStgyDepthKey.Remove(keyValuePair.Key);
								}
							}
							// Records which layout key belongs to each token; if both legs share
							// one token, the sell key overwrites the buy key.
							this.dicStgyDepthKey[dual.BuyToken] = key;
							this.dicStgyDepthKey[dual.SellToken] = key2;
						}
						// Runs twice, with pass 0 handling the buy leg and pass 1 the sell leg;
						// each pass fetches depth, feeds the control and lays out its window.
						for (int i = 0; i < 2; i++)
						{
							// Stays null when the exchange code is not one of the listed codes or
							// the token is not in that exchange's market watch cache, and the
							// default tick is then used.
							Tick tick = null;
							StringBuilder stringBuilder = new StringBuilder();
							if (i == 0)
							{
								// Picks the feed object for the buy exchange code; NSEEQ maps to
								// NCExchange, BSEEQ to BCExchange, NSEFNO to NFExchange, MCXCOM to
								// MXExchange, NSECUR to NXExchange, BSEFNO to BFExchange, MCXSX to
								// RNExchange and MCXAGRI to RMExchange.
								switch (exchange)
								{
								case "NSEEQ":
									if (this.FeedServerExchanges.NCExchange.AddedMarketWatch.ContainsKey(dual.BuyToken))
									{
										// RefreshDepth turns the cached market watch entry for the
										// token into the tick that is shown in the depth window.
										tick = TradeTigerClient.RefreshDepth(this.FeedServerExchanges.NCExchange.AddedMarketWatch[dual.BuyToken]);
									}
									break;
								case "BSEEQ":
									if (this.FeedServerExchanges.BCExchange.AddedMarketWatch.ContainsKey(dual.BuyToken))
									{
										tick = TradeTigerClient.RefreshDepth(this.FeedServerExchanges.BCExchange.AddedMarketWatch[dual.BuyToken]);
									}
									break;
								case "NSEFNO":
									if (this.FeedServerExchanges.NFExchange.AddedMarketWatch.ContainsKey(dual.BuyToken))
									{
										tick = TradeTigerClient.RefreshDepth(this.FeedServerExchanges.NFExchange.AddedMarketWatch[dual.BuyToken]);
									}
									break;
								case "MCXCOM":
									if (this.FeedServerExchanges.MXExchange.AddedMarketWatch.ContainsKey(dual.BuyToken))
									{
										tick = TradeTigerClient.RefreshDepth(this.FeedServerExchanges.MXExchange.AddedMarketWatch[dual.BuyToken]);
									}
									break;
								case "NSECUR":
									if (this.FeedServerExchanges.NXExchange.AddedMarketWatch.ContainsKey(dual.BuyToken))
									{
										tick = TradeTigerClient.RefreshDepth(this.FeedServerExchanges.NXExchange.AddedMarketWatch[dual.BuyToken]);
									}
									break;
								case "BSEFNO":
									if (this.FeedServerExchanges.BFExchange.AddedMarketWatch.ContainsKey(dual.BuyToken))
									{
										tick = TradeTigerClient.RefreshDepth(this.FeedServerExchanges.BFExchange.AddedMarketWatch[dual.BuyToken]);
									}
									break;
								case "MCXSX":
									if (this.FeedServerExchanges.RNExchange.AddedMarketWatch.ContainsKey(dual.BuyToken))
									{
										tick = TradeTigerClient.RefreshDepth(this.FeedServerExchanges.RNExchange.AddedMarketWatch[dual.BuyToken]);
									}
									break;
								case "MCXAGRI":
									if (this.FeedServerExchanges.RMExchange.AddedMarketWatch.ContainsKey(dual.BuyToken))
									{
										tick = TradeTigerClient.RefreshDepth(this.FeedServerExchanges.RMExchange.AddedMarketWatch[dual.BuyToken]);
									}
									break;
								}
							}
							else
							{
								// Same exchange-to-feed mapping as the buy switch, keyed by the
								// sell exchange and sell token.
								switch (exchange2)
								{
								case "NSEEQ":
									if (this.FeedServerExchanges.NCExchange.AddedMarketWatch.ContainsKey(dual.SellToken))
									{
										tick = TradeTigerClient.RefreshDepth(this.FeedServerExchanges.NCExchange.AddedMarketWatch[dual.SellToken]);
									}
									break;
								case "BSEEQ":
									if (this.FeedServerExchanges.BCExchange.AddedMarketWatch.ContainsKey(dual.SellToken))
									{
										tick = TradeTigerClient.RefreshDepth(this.FeedServerExchanges.BCExchange.AddedMarketWatch[dual.SellToken]);
									}
									break;
								case "NSEFNO":
									if (this.FeedServerExchanges.NFExchange.AddedMarketWatch.ContainsKey(dual.SellToken))
									{
										tick = TradeTigerClient.RefreshDepth(this.FeedServerExchanges.NFExchange.AddedMarketWatch[dual.SellToken]);
									}
									break;
								case "MCXCOM":
									if (this.FeedServerExchanges.MXExchange.AddedMarketWatch.ContainsKey(dual.SellToken))
									{
										tick = TradeTigerClient.RefreshDepth(this.FeedServerExchanges.MXExchange.AddedMarketWatch[dual.SellToken]);
									}
									break;
								case "NSECUR":
									if (this.FeedServerExchanges.NXExchange.AddedMarketWatch.ContainsKey(dual.SellToken))
									{
										tick = TradeTigerClient.RefreshDepth(this.FeedServerExchanges.NXExchange.AddedMarketWatch[dual.SellToken]);
									}
									break;
								case "BSEFNO":
									if (this.FeedServerExchanges.BFExchange.AddedMarketWatch.ContainsKey(dual.SellToken))
									{
										tick = TradeTigerClient.RefreshDepth(this.FeedServerExchanges.BFExchange.AddedMarketWatch[dual.SellToken]);
									}
									break;
								case "MCXSX":
									if (this.FeedServerExchanges.RNExchange.AddedMarketWatch.ContainsKey(dual.SellToken))
									{
										tick = TradeTigerClient.RefreshDepth(this.FeedServerExchanges.RNExchange.AddedMarketWatch[dual.SellToken]);
									}
									break;
								case "MCXAGRI":
									if (this.FeedServerExchanges.RMExchange.AddedMarketWatch.ContainsKey(dual.SellToken))
									{
										tick = TradeTigerClient.RefreshDepth(this.FeedServerExchanges.RMExchange.AddedMarketWatch[dual.SellToken]);
									}
									break;
								}
							}
							if (i == 0)
							{
								// The exchange code is converted once and used both for the
								// default tick and for the depth template, so the two stay
								// consistent.
								Constants.ExCode exCode = ExCodeConvertor.GetExCode(exchange);
								if (tick == null)
								{
									tick = TradeTigerClient.GetDefaultTickObject(exCode);
								}
								// The DepthVO pairs the exchange's depth structure with the tick,
								// and the same object feeds SetData, the bid/ask quantity totals
								// and the order log.
								DepthVO depthVO = TradeTigerClient.CreateDepthVO();
								depthVO.depth = TradeTigerClient.GetDepthFromEx(exCode);
								depthVO.tick = tick;
								ToolWindow toolWindow = null;
								TradeTigerClient.LogOrders(depthVO, exchange);
								marketDepthControl = this.FeedServerExchanges.DicStgyMarketDepthCollection[dual.BuyToken];
								marketDepthControl.SetData(depthVO);
								marketDepthControl.UpdateBidAskQty(TradeTigerClient.GetBidAsk(depthVO));
								// Subscribing after SetData means the window shows the cached or
								// default values first and then receives live updates.
								marketDepthControl.Subscribe(exchange, dual.BuyToken, true);
								// The control's Tag holds its hosting ToolWindow; when it is not a
								// ToolWindow, all docking, sizing and title work for the buy leg
								// is skipped.
								toolWindow = (marketDepthControl.Tag as ToolWindow);
								if (toolWindow != null)
								{
									// Adds the window to the main layout tabs only when its host
									// tab group is not already there, so reopening does not add it
									// twice.
									if (!TradeTigerClient.LoadCompleteTradeTiger().MainLayout.Tabs.Contains(FloatingWindowUtility.GetHostTabGroup(toolWindow)))
									{
										TradeTigerClient.LoadCompleteTradeTiger().MainLayout.Tabs.Add(toolWindow);
									}
									// Layout is applied to a window opened in this call that is
									// floating, or to any window that has no stored floating
									// top-left position.
									if ((hasOpened && toolWindow.State == DockingWindowState.Floating) || toolWindow.TryGetValue(FloatingWindowUtility.HostFloatingWindowTopLeftPositionKey, default(Point?)) == null)
									{
										// With more than one depth window open, the current leg's
										// window may be offset from the recently focused depth
										// window.
										if (this.FeedServerExchanges.DicStgyMarketDepthCollection.Count > 1)
										{
											ToolWindow toolWindow2 = null;
											if (i == 0)
											{
												toolWindow2 = (ToolWindow)this.FeedServerExchanges.DicStgyMarketDepthCollection[dual.BuyToken].Tag;
											}
											else
											{
												toolWindow2 = (ToolWindow)this.FeedServerExchanges.DicStgyMarketDepthCollection[dual.SellToken].Tag;
											}
											if (this.FeedServerExchanges.DicStgyMarketDepthCollection.ContainsKey(Constants.RecentlyFocusedMarketDepth) && this.FeedServerExchanges.DicMarketDepthCollection[Constants.RecentlyFocusedMarketDepth].Content.ToString().Equals(key))
											{
												string key3 = Constants.RecentlyFocusedMarketDepth;
												ToolWindow toolWindow3 = (ToolWindow)this.FeedServerExchanges.DicMarketDepthCollection[key3].Tag;
												// A missing stored position reads as (0,0) through
												// GetValueOrDefault and so falls into the last
												// offset case.
												double x = ((Point?)toolWindow3.GetValue(FloatingWindowUtility.HostFloatingWindowTopLeftPositionKey)).GetValueOrDefault().X;
												double y = ((Point?)toolWindow3.GetValue(FloatingWindowUtility.HostFloatingWindowTopLeftPositionKey)).GetValueOrDefault().Y;
												// The new window is placed 20 units from the focused
												// one while staying on screen: from (100,80) it goes
												// to (80,60), from (10,80) it goes to (30,60), and
												// from (100,10) it goes to (120,30).
												if (x - 20.0 > 0.0 && y - 20.0 > 0.0)
												{
													toolWindow2.SetValue(FloatingWindowUtility.HostFloatingWindowTopLeftPositionKey, new Point(x - 20.0, y - 20.0));
												}
												else if (x - 20.0 < 0.0 && y - 20.0 > 0.0)
												{
													toolWindow2.SetValue(FloatingWindowUtility.HostFloatingWindowTopLeftPositionKey, new Point(x + 20.0, y - 20.0));
												}
												else
												{
													toolWindow2.SetValue(FloatingWindowUtility.HostFloatingWindowTopLeftPositionKey, new Point(x + 20.0, y + 20.0));
												}
											}
										}
										// Windows that still have no floating position after the
										// offset step start at (600,150), so the size calls below
										// always have a position to read.
										if (toolWindow.TryGetValue(FloatingWindowUtility.HostFloatingWindowTopLeftPositionKey, default(Point?)) == null)
										{
											toolWindow.SetValue(FloatingWindowUtility.HostFloatingWindowTopLeftPositionKey, new Point(600.0, 150.0));
										}
										// Floating height depends on the exchange: 280 for NSEFNO,
										// BSEFNO and MCXSX, 260 for NSECUR, MCXCOM and MCXAGRI,
										// and 230 for the rest, all 330 wide.
										if (exchange == "NSEFNO" || exchange == "BSEFNO" || exchange == "MCXSX")
										{
											toolWindow.SetFloatingWindowSize(toolWindow.TryGetValue(FloatingWindowUtility.HostFloatingWindowTopLeftPositionKey, default(Point?)).Value, new Size(330.0, 280.0));
										}
										else if (exchange == "NSECUR" || exchange == "MCXCOM" || exchange == "MCXAGRI")
										{
											toolWindow.SetFloatingWindowSize(toolWindow.TryGetValue(FloatingWindowUtility.HostFloatingWindowTopLeftPositionKey, default(Point?)).Value, new Size(330.0, 260.0));
										}
										else
										{
											toolWindow.SetFloatingWindowSize(toolWindow.TryGetValue(FloatingWindowUtility.HostFloatingWindowTopLeftPositionKey, default(Point?)).Value, new Size(330.0, 230.0));
										}
									}
									// The builder is reset before reuse; the title reads, for
									// example, NSEEQ (scrip name) using the scrip master name for
									// the buy token.
									stringBuilder.Remove(0, stringBuilder.Length);
									stringBuilder.Append(exchange + " (");
									stringBuilder.Append(Utility.GetScripMasterBySecurity(exchange, dual.BuyToken).ScripName).Append(")");
									toolWindow.Title = stringBuilder.ToString();
									// The window Tag becomes the title plus a comma and the layout
									// key, for example NSEEQ (scrip
									// name),StgyMarketDepth_Buy_NSEEQ_22.
									toolWindow.Tag = stringBuilder.Append(',').Append(key).ToString();
								}
							}
							else
							{
								// The sell pass mirrors the buy pass, but converts the untrimmed
								// SellExchangeCode and logs orders under the converted code's
								// string form rather than the raw exchange text.
								Constants.ExCode exCode2 = ExCodeConvertor.GetExCode(dual.SellExchangeCode);
								if (tick == null)
								{
									tick = TradeTigerClient.GetDefaultTickObject(exCode2);
								}
								DepthVO depthVO2 = TradeTigerClient.CreateDepthVO();
								depthVO2.depth = TradeTigerClient.GetDepthFromEx(exCode2);
								depthVO2.tick = tick;
								ToolWindow toolWindow4 = null;
								TradeTigerClient.LogOrders(depthVO2, ExCodeConvertor.GetExCode(dual.SellExchangeCode).ToString());
								marketDepthControl2 = this.FeedServerExchanges.DicStgyMarketDepthCollection[dual.SellToken];
								marketDepthControl2.SetData(depthVO2);
								marketDepthControl2.UpdateBidAskQty(TradeTigerClient.GetBidAsk(depthVO2));
								// The sell control is subscribed with the trimmed sell exchange
								// code and the sell token.
								marketDepthControl2.Subscribe(exchange2, dual.SellToken, true);
								// The sell window is used without a null check, so a control whose
								// Tag is not a ToolWindow throws here and the catch below logs it.
								toolWindow4 = (marketDepthControl2.Tag as ToolWindow);
								if (!TradeTigerClient.LoadCompleteTradeTiger().MainLayout.Tabs.Contains(FloatingWindowUtility.GetHostTabGroup(toolWindow4)))
								{
									TradeTigerClient.LoadCompleteTradeTiger().MainLayout.Tabs.Add(toolWindow4);
								}
								// Same layout rule as the buy leg, applied to the sell window.
								if ((hasOpened && toolWindow4.State == DockingWindowState.Floating) || toolWindow4.TryGetValue(FloatingWindowUtility.HostFloatingWindowTopLeftPositionKey, default(Point?)) == null)
								{
									if (this.FeedServerExchanges.DicStgyMarketDepthCollection.Count > 1)
									{
										ToolWindow toolWindow5 = null;
										if (i == 0)
										{
											toolWindow5 = (ToolWindow)this.FeedServerExchanges.DicStgyMarketDepthCollection[dual.BuyToken].Tag;
										}
										else
										{
											toolWindow5 = (ToolWindow)this.FeedServerExchanges.DicStgyMarketDepthCollection[dual.SellToken].Tag;
										}
										if (this.FeedServerExchanges.DicStgyMarketDepthCollection.ContainsKey(Constants.RecentlyFocusedMarketDepth) && this.FeedServerExchanges.DicMarketDepthCollection[Constants.RecentlyFocusedMarketDepth].Content.ToString().Equals(key))
										{
											string key4 = Constants.RecentlyFocusedMarketDepth;
											ToolWindow toolWindow6 = (ToolWindow)this.FeedServerExchanges.DicMarketDepthCollection[key4].Tag;
											double x2 = ((Point?)toolWindow6.GetValue(FloatingWindowUtility.HostFloatingWindowTopLeftPositionKey)).GetValueOrDefault().X;
											double y2 = ((Point?)toolWindow6.GetValue(FloatingWindowUtility.HostFloatingWindowTopLeftPositionKey)).GetValueOrDefault().Y;
											if (x2 - 20.0 > 0.0 && y2 - 20.0 > 0.0)
											{
												toolWindow5.SetValue(FloatingWindowUtility.HostFloatingWindowTopLeftPositionKey, new Point(x2 - 20.0, y2 - 20.0));
											}
											else if (x2 - 20.0 < 0.0 && y2 - 20.0 > 0.0)
											{
												toolWindow5.SetValue(FloatingWindowUtility.HostFloatingWindowTopLeftPositionKey, new Point(x2 + 20.0, y2 - 20.0));
											}
											else
											{
												toolWindow5.SetValue(FloatingWindowUtility.HostFloatingWindowTopLeftPositionKey, new Point(x2 + 20.0, y2 + 20.0));
											}
										}
									}
									// Same default start position as the buy leg, so both windows
									// of a new pair open at (600,150) unless an offset was
									// applied.
									if (toolWindow4.TryGetValue(FloatingWindowUtility.HostFloatingWindowTopLeftPositionKey, default(Point?)) == null)
									{
										toolWindow4.SetValue(FloatingWindowUtility.HostFloatingWindowTopLeftPositionKey, new Point(600.0, 150.0));
									}
									// The size rule follows the sell exchange, so the two windows
									// of a pair can differ in height when the legs are on
									// different exchanges.
									if (exchange2 == "NSEFNO" || exchange2 == "BSEFNO" || exchange2 == "MCXSX")
									{
										toolWindow4.SetFloatingWindowSize(toolWindow4.TryGetValue(FloatingWindowUtility.HostFloatingWindowTopLeftPositionKey, default(Point?)).Value, new Size(330.0, 280.0));
									}
									else if (exchange2 == "NSECUR" || exchange2 == "MCXCOM" || exchange2 == "MCXAGRI")
									{
										toolWindow4.SetFloatingWindowSize(toolWindow4.TryGetValue(FloatingWindowUtility.HostFloatingWindowTopLeftPositionKey, default(Point?)).Value, new Size(330.0, 260.0));
									}
									else
									{
										toolWindow4.SetFloatingWindowSize(toolWindow4.TryGetValue(FloatingWindowUtility.HostFloatingWindowTopLeftPositionKey, default(Point?)).Value, new Size(330.0, 230.0));
									}
								}
								// Title and Tag follow the buy leg's format, using the sell
								// exchange, the sell token's scrip name and the sell layout key.
								stringBuilder.Remove(0, stringBuilder.Length);
								stringBuilder.Append(exchange2 + " (");
								stringBuilder.Append(Utility.GetScripMasterBySecurity(exchange2, dual.SellToken).ScripName).Append(")");
								toolWindow4.Title = stringBuilder.ToString();
								toolWindow4.Tag = stringBuilder.Append(',').Append(key2).ToString();
							}
						}
					}
				}
				catch (Exception e)
				{
					// Only the message and stack trace are logged and the caller sees no error;
					// windows and collection entries created before the failure stay in place.
					Logger.Logger.GetInstance.Log(e.Message + e.StackTrace);
				}
			}
		}
	}
}
