using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
	public partial class TopBarControlNew
	{
		public void SettingWndPos()
		{
			try
			{
				if (!isFirstTime)
				{
					// The first call passes screen size plus fixed offsets; later calls pass this
					// window's own size.
					this.GetDefferedParentWindow().SetLocOfWindow(AppGlobal._tsEquityView.SystemParameters_PrimaryScreenWidth + 250.0, AppGlobal._tsEquityView.SystemParameters_PrimaryScreenHeight + 300.0);
					isFirstTime = true;
				}
				else
				{
					this.GetDefferedParentWindow().SetLocOfWindow(this.Width, this.Height);
				}
			}
			catch (Exception ex)
			{
				Logger.Logger.LogWrite(ex.Message + "->" + ex.StackTrace);
			}
		}

		/// <summary>
		/// Updates non-index rows. BSE ticks touch only ScripIndex items; NSE, MCX, NCDEX and their
		/// F&amp;O ticks touch only ContractIndex items, which also carry open interest.
		/// </summary>
		public void UpdateNonIndices(MarketWatchVO e)
		{
			try
			{
				switch (AppGlobal.GetExCode(e.ExchangeCode))
				{
					case Constants.ExCode.BSE:
					case Constants.ExCode.BSEFO:
						IEnumerator<IIndices> enumIndices = this.LstIndices.GetEnumerator();
						try
						{
							while (enumIndices.MoveNext())
							{
								IIndices defaultIndices = enumIndices.Current;
								if (defaultIndices is ScripIndex)
								{
									if (defaultIndices.ScripCode == e.ScripCode)
									{
										defaultIndices.LTP = e.LastTradeRate;
										defaultIndices.ChangePer = Convert.ToString(e.PriceChangePer);
										defaultIndices.Change = e.PriceChange;
										defaultIndices.TotalQtyTrade = e.TotalQuantityTraded;
										defaultIndices.Yesterday = e.PreviousClosePrice;
										defaultIndices.FullQtyInfo = e.FullQtyInfo;
										ScripIndex indices = ((ScripIndex)defaultIndices);
										indices.Turnover = e.Turnover;
									}
								}
							}
						}
						finally
						{
                            if (enumIndices != null)
                            {
                                enumIndices.Dispose();
                            }
						}
						break;
					case Constants.ExCode.NSE:
					case Constants.ExCode.NSEFO:
					case Constants.ExCode.MCX:
					case Constants.ExCode.NCDEX:
					case Constants.ExCode.NCDEXFO:
					case Constants.ExCode.MCXFO:
						IEnumerator<IIndices> enumIndices1 = this.LstIndices.GetEnumerator();
						try
						{
							while (enumIndices1.MoveNext())
							{
								IIndices defaultIndices = enumIndices1.Current;

								if (defaultIndices is ContractIndex)
								{
									if (defaultIndices.ScripCode == e.ScripCode)
									{
										defaultIndices.LTP = e.LastTradeRate;
										defaultIndices.ChangePer = Convert.ToString(e.PriceChangePer);
										defaultIndices.Change = e.PriceChange;
										defaultIndices.TotalQtyTrade = e.TotalQuantityTraded;
										defaultIndices.Yesterday = e.PreviousClosePrice;
										defaultIndices.FullQtyInfo = e.FullQtyInfo;
										((ContractIndex)defaultIndices).Turnover = e.Turnover;
										((ContractIndex)defaultIndices).OpenInterest = e.OpenInterest;
									}
								}
							}
						}
						finally
						{
                            if (enumIndices1 != null)
                            {
                                enumIndices1.Dispose();
                            }
						}
						break;
				}
			}
			catch (Exception ex)
			{
				Logger.Logger.LogWrite(ex.Message + "->" + ex.StackTrace);
			}
		}


		/// <summary>
		/// Every update is moved onto the main view's dispatcher at Send priority, so the bound
		/// collection and its items are changed only on the UI thread. The percentage is formatted
		/// before the list is walked.
		/// </summary>
		public void UpdateIndicesNew(MarketWatchVO e)
		{
			AppGlobal._tsEquityView.Dispatcher.BeginInvoke(DispatcherPriority.Send, new System.Threading.ThreadStart(() =>
			{
				try
				{
					string changePer = UpdateChangeIndNew(e);

					IEnumerator<IIndices> enumIndices = this.LstIndices.GetEnumerator();
					try
					{
						while (enumIndices.MoveNext())
						{
							IIndices defaultIndices = enumIndices.Current;
							// Several entries may share a scrip code, and each one of them is
							// updated.
							if (defaultIndices.ScripCode == e.ScripCode)
							{
								defaultIndices.LTP = e.LastTradeRate;
								defaultIndices.ChangePer = changePer;
								defaultIndices.TotalQtyTrade = e.TotalQuantityTraded;
								defaultIndices.Change = e.PriceChange;
								defaultIndices.Yesterday = e.PreviousClosePrice;
								defaultIndices.FullQtyInfo = e.FullQtyInfo;
								switch (AppGlobal.GetExCode(e.ExchangeCode))
								{
									// The hard casts assume BSE and BSEFO entries are EquityIndex,
									// and MCX and NCDEX entries are CommodityIndex. Any other type
									// throws, and the remaining items are skipped for this tick.
									case Constants.ExCode.BSE:
									case Constants.ExCode.BSEFO:
										((EquityIndex)defaultIndices).BidPrice = (decimal)e.BestBuyRate;
										break;
									case Constants.ExCode.MCX:
									case Constants.ExCode.NCDEX:
										((CommodityIndex)defaultIndices).BidPrice = (decimal)e.BestBuyRate;
										break;
								}
							}

							// Currency children are checked for every currency entry, whether or
							// not its own scrip code matched, because a tick may belong to any one
							// of its child contracts.
							if (defaultIndices.Exchange == Constants.NSECD || defaultIndices.Exchange == Constants.BSECD)
							{
								if (defaultIndices.IsIndices)
								{
									IEnumerator<CurrencyChildIndices> enumChild = ((CurrencyIndex)defaultIndices).ChildInfo.GetEnumerator();
									try
									{
										while (enumChild.MoveNext())
										{
											CurrencyChildIndices childs = enumChild.Current;
											if (childs.ScripCode == e.ScripCode)
											{
												childs.LTP = e.LastTradeRate;
												childs.ChangePer = Convert.ToString(e.PriceChangePer);
											}
										}
									}
									finally
									{
										if (enumChild != null)
										{
											enumChild.Dispose();
										}
									}
								}
							}
						}
					}
					finally
					{
                        if (enumIndices != null)
                        {
                            enumIndices.Dispose();
                        }
					}
				}
				catch (Exception ex)
				{
					Logger.Logger.LogWrite(ex.Message + "->" + ex.StackTrace);
				}
			}));
		}

		/// <summary>
		/// Updates only the fixed default index code of each exchange. For the currency exchanges,
		/// it matches on description instead, because those entries are keyed by contract name.
		/// </summary>
		public void UpdateScripMarketInfoNew(MarketWatchVO e)
		{
			try
			{
				IEnumerator<IIndices> enumIndices = this.LstIndices.GetEnumerator();
				try
				{
					while (enumIndices.MoveNext())
					{
						IIndices defaultIndices = enumIndices.Current;
						if (defaultIndices is ScripIndex || defaultIndices is ContractIndex)
						{
							switch (defaultIndices.Exchange)
							{
								case Constants.NSE:
									if (e.ScripCode == Constants.NSE_INDEX_SCRIPCODE)
									{
										((ScripIndex)defaultIndices).IndexName = e.ScripDescription;
										((ScripIndex)defaultIndices).LTP = e.LastTradeRate;
										((ScripIndex)defaultIndices).ChangePer = Convert.ToString(e.PriceChangePer);
									}
									break;
								case Constants.BSE:
									if (e.ScripCode == Constants.BSE_INDEX_SCRIPCODE)
									{
										((ScripIndex)defaultIndices).IndexName = e.ScripDescription;
										((ScripIndex)defaultIndices).LTP = e.LastTradeRate;
										((ScripIndex)defaultIndices).ChangePer = Convert.ToString(e.PriceChangePer);
									}
									break;
								case Constants.MCX:
									if (e.ScripCode == Constants.MCX_INDEX_SCRIPCODE)
									{
										((ContractIndex)defaultIndices).IndexName = e.ScripDescription;
										((ContractIndex)defaultIndices).LTP = e.LastTradeRate;
										((ContractIndex)defaultIndices).ChangePer = Convert.ToString(e.PriceChangePer);
									}
									break;
								case Constants.NCDEX:
									if (e.ScripCode == Constants.NCDEX_INDEX_SCRIPCODE)
									{
										((ContractIndex)defaultIndices).IndexName = e.ScripDescription;
										((ContractIndex)defaultIndices).LTP = e.LastTradeRate;
										((ContractIndex)defaultIndices).ChangePer = Convert.ToString(e.PriceChangePer);
									}
									break;
								case Constants.NSEFO:
									if (e.ScripCode == Constants.NSE_INDEX_SCRIPCODE)
									{
										((ContractIndex)defaultIndices).IndexName = e.ScripDescription;
										((ContractIndex)defaultIndices).LTP = e.LastTradeRate;
										((ContractIndex)defaultIndices).ChangePer = Convert.ToString(e.PriceChangePer);
									}
									break;
								case Constants.BSEFO:
									if (e.ScripCode == Constants.BSE_INDEX_SCRIPCODE)
									{
										((ContractIndex)defaultIndices).IndexName = e.ScripDescription;
										((ContractIndex)defaultIndices).LTP = e.LastTradeRate;
										((ContractIndex)defaultIndices).ChangePer = Convert.ToString(e.PriceChangePer);
									}
									break;
								case Constants.NSECD:
								case Constants.BSECD:
									// The name is compared exactly (ordinal, case-sensitive), so a
									// description that differs even slightly leaves the entry
									// unchanged.
									if (string.Equals(e.ScripDescription, defaultIndices.IndexName))
									{
										((ContractIndex)defaultIndices).IndexName = e.ScripDescription;
										((ContractIndex)defaultIndices).LTP = e.LastTradeRate;
										((ContractIndex)defaultIndices).ChangePer = Convert.ToString(e.PriceChangePer);
									}
									break;
							}
						}
					}
				}
				finally
				{
					if (enumIndices != null)
					{
						enumIndices.Dispose();
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Logger.LogWrite(ex.Message + "->" + ex.StackTrace);
			}
		}

		/// <summary>
		/// Use to clear all the indicies.
		/// </summary>
		public void ClearAllIndices()
		{
			try
			{
				IEnumerator<IIndices> enumIndices = this.LstIndices.GetEnumerator();
				try
				{
					while (enumIndices.MoveNext())
					{
						IIndices defaultIndices = enumIndices.Current;
						defaultIndices.LTP = 0;
						// ChangePer is a string, so it is reset to "0" and not to a number.
						defaultIndices.ChangePer = "0";
						defaultIndices.TotalQtyTrade = 0;
						defaultIndices.Change = 0;
						defaultIndices.Yesterday = 0;
						defaultIndices.FullQtyInfo = 0;

						if (defaultIndices.IsIndices == true)
						{
							switch (defaultIndices.Exchange)
							{
								case Constants.NSE:
								case Constants.BSE:
									((EquityIndex)defaultIndices).BidPrice = 0;
									((EquityIndex)defaultIndices).EqAdv = 0;
									((EquityIndex)defaultIndices).Offer = Constants.DEFAULT_OFFER;
									((EquityIndex)defaultIndices).OfferQty = Constants.DEFAULT_OFFER_QTY;
									((EquityIndex)defaultIndices).Volume = Constants.DEFAULT_VOLUME;
									break;
								case Constants.MCX:
								case Constants.NCDEX:
									((CommodityIndex)defaultIndices).BidPrice = 0;
									((CommodityIndex)defaultIndices).Offer = Constants.DEFAULT_OFFER;
									((CommodityIndex)defaultIndices).OfferQty = Constants.DEFAULT_OFFER_QTY;
									((CommodityIndex)defaultIndices).Volume = Constants.DEFAULT_VOLUME;
									break;
								case Constants.NSECD:
								case Constants.BSECD:
									if (((CurrencyIndex)defaultIndices).ChildInfo != null)
									{
										IEnumerator<CurrencyChildIndices> enumCurrencyInd = ((CurrencyIndex)defaultIndices).ChildInfo.GetEnumerator();
										try
										{
											while (enumCurrencyInd.MoveNext())
											{
												CurrencyChildIndices childIndices = enumCurrencyInd.Current;
												childIndices.LTP = 0;
												childIndices.ChangePer = "0";
											}
										}
										finally
										{
                                            if (enumCurrencyInd != null)
                                            {
                                                enumCurrencyInd.Dispose();
                                            }
										}
									}
									break;
							}
						}
						else
						{
							switch (defaultIndices.Exchange)
							{
								case Constants.NSE:
								case Constants.BSE:
									((ScripIndex)defaultIndices).Turnover = 0;
									break;
								case Constants.MCX:
								case Constants.NCDEX:
								case Constants.NSEFO:
								case Constants.BSEFO:
								case Constants.NSECD:
								case Constants.BSECD:
									((ContractIndex)defaultIndices).Turnover = 0;
									((ContractIndex)defaultIndices).OpenInterest = 0;
									break;
							}
						}
					}
				}
				finally
				{
					if (enumIndices != null)
					{
						enumIndices.Dispose();
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Logger.LogWrite(ex.Message + "->" + ex.StackTrace);
			}
		}


		/// <summary>
		/// Change indicies
		/// </summary>
		/// <param name="e"></param>
		public static void UpdateChangeInd(MarketIndex e)
		{
			try
			{
				float change;
				// Only the formatting differs for this exact name: the change is the current value
				// minus the previous close. For example, 100.5 - 98 gives 2.5 before formatting.
				if (e.IndexName == "NIFTY BANK")
				{
					change = e.IndicesCurrentValue - e.IndicesPreviousClosingValue;
					e.IndicesChangePer = change.ToString(Constants.BANKNIFTY_CHANGE_FORMAT);
				}
				else
				{
					change = e.IndicesCurrentValue - e.IndicesPreviousClosingValue;
					e.IndicesChangePer = change.ToString(Constants.INDICES_CHANGE_FORMAT);
				}
			}
			catch (FormatException fe)
			{
				Logger.Logger.LogWrite(fe.TargetSite + "->" + fe.StackTrace);
			}
			catch (Exception ex)
			{
				Logger.Logger.LogWrite(ex.TargetSite + "->" + ex.StackTrace);
			}

		}


		/// <summary>
		/// Formats the feed's percentage. If formatting throws, an empty string is returned and
		/// written to ChangePer.
		/// </summary>
		public static string UpdateChangeIndNew(MarketWatchVO e)
		{
			string percentage = string.Empty;

			try
			{
				float changePer;
				if (e.ScripName == "NIFTY BANK")
				{
					changePer = e.PriceChangePer;
					percentage = changePer.ToString(Constants.BANKNIFTY_CHANGE_FORMAT);
				}
				else
				{
					changePer = e.PriceChangePer;
					percentage = changePer.ToString(Constants.INDICES_CHANGE_FORMAT);
				}
			}
			catch (Exception ex)
			{
				Logger.Logger.LogWrite(ex.Message + "->" + ex.StackTrace);
			}

			return percentage;
		}

		/// <summary>
		/// Update ADS
		/// </summary>
		/// <param name="ads"></param>
		public void UpdateADS(MarketADS ads)
		{
			try
			{
				// BSE, BSEFO, MCX and NCDEX write advance/decline counts. NSE and NSEFO are routed
				// to BSEAdvanceDecline, which stores only the point difference.
				Constants.ExCode Ex = AppGlobal.GetExCode(ads.ExchangeCode);
				switch (Ex)
				{
					case Constants.ExCode.BSE:
					case Constants.ExCode.BSEFO:
					case Constants.ExCode.MCX:
					case Constants.ExCode.NCDEX:
						IEnumerator<IIndices> enumIndices = this.LstIndices.GetEnumerator();
						try
						{
							while (enumIndices.MoveNext())
							{
								IIndices defaultIndices = enumIndices.Current;
								if (defaultIndices.ScripCode == ads.ScripCode)
								{
									// Hard cast: any entry with a matching scrip code must
									// implement IIndexDetails.
									IIndexDetails idxDetails = ((IIndexDetails)defaultIndices);
									idxDetails.AdvCount = ads.AdvCount;
									idxDetails.DecCount = ads.DecCount;
									idxDetails.UnChangeCount = ads.UnchangeCount;
								}
							}
						}
						finally
						{
                            if (enumIndices != null)
                            {
                                enumIndices.Dispose();
                            }
						}
						break;
					case Constants.ExCode.NSE:
					case Constants.ExCode.NSEFO:
						BSEAdvanceDecline(ads);
						break;
				}
			}
			catch (Exception ex)
			{
				Logger.Logger.LogWrite(ex.Message + "->" + ex.StackTrace);
			}
		}

		/// <summary>
		/// BSE AdvanceDecline
		/// </summary>
		/// <param name="e"></param>
		private void BSEAdvanceDecline(MarketADS e)
		{
			try
			{
				IEnumerator<IIndices> enumInd = LstIndices.GetEnumerator();
				try
				{
					while (enumInd.MoveNext())
					{
						IIndices defaultInd = enumInd.Current;
						if (defaultInd.Exchange == Constants.NSE)
						{
							if (AppGlobal.GetExCode(e.ExchangeCode) == Constants.ExCode.NSE)
							{
								if (defaultInd.ScripCode == e.ScripCode)
								{
									((EquityIndex)defaultInd).EqAdv = e.AdvDecPointDiff;
								}
							}
						}

						// An NSEFO exchange code updates entries whose exchange is BSE.
						if (defaultInd.Exchange == Constants.BSE)
						{
							if (AppGlobal.GetExCode(e.ExchangeCode) == Constants.ExCode.NSEFO)
							{
								if (defaultInd.ScripCode == e.ScripCode)
								{
									((EquityIndex)defaultInd).EqAdv = e.AdvDecPointDiff;
								}
							}
						}
					}
				}
				finally
				{
					if (enumInd != null)
					{
						enumInd.Dispose();
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Logger.LogWrite(ex.Message + "->" + ex.StackTrace);
			}
		}


		/// <summary>
		/// Rebuilds the bar from fixed positions in DefualtIndicesList: 0 and 1 are equity, 2 is
		/// commodity and 4 is currency. The list must hold at least five entries for the MTrader
		/// and EliteWeb layouts. The MTrader display order (equity, equity, currency, commodity)
		/// differs from the source positions.
		/// </summary>
		public void GetDefaultIndices()
		{
			try
			{
				AppGlobal.ClearCollection(TopBarData.lstMarketIndex);

				if (Constants.AppID == Constants.AppIDs.MTrader)
				{
					EquityIndex Nifty = new EquityIndex();
					Nifty.IndexName = TopBarData.DefualtIndicesList[0].IndexName;
					Nifty.Exchange = TopBarData.DefualtIndicesList[0].Exchange;
					Nifty.ScripCode = TopBarData.DefualtIndicesList[0].ScripCode;
					Nifty.IsIndices = TopBarData.DefualtIndicesList[0].IsIndices;
					Nifty.IndexToBeDisplayed = Application.Current.FindResource(Constants.STR_NSE_Indices).ToString();
					TopBarData.lstMarketIndex.Add(Nifty);

					EquityIndex BP = new EquityIndex();
					BP.IndexName = TopBarData.DefualtIndicesList[1].IndexName;
					BP.Exchange = TopBarData.DefualtIndicesList[1].Exchange;
					BP.ScripCode = TopBarData.DefualtIndicesList[1].ScripCode;
					BP.IsIndices = TopBarData.DefualtIndicesList[1].IsIndices;
					BP.IndexToBeDisplayed = Application.Current.FindResource(Constants.STR_BSE_Indices).ToString();
					TopBarData.lstMarketIndex.Add(BP);

					CurrencyIndex CD = new CurrencyIndex();

					CD.IndexName = TopBarData.DefualtIndicesList[4].IndexName;
					CD.Exchange = TopBarData.DefualtIndicesList[4].Exchange;
					CD.ScripCode = TopBarData.DefualtIndicesList[4].ScripCode;
					CD.IsIndices = TopBarData.DefualtIndicesList[4].IsIndices;
					// Children are rebuilt for the current month each time the defaults are
					// loaded.
					CD.ChildInfo = GenericOperations.currentMonthContarct();
					CD.IndexToBeDisplayed = Application.Current.FindResource(Constants.STR_CD_Indices).ToString();

					TopBarData.lstMarketIndex.Add(CD);

					CommodityIndex G = new CommodityIndex();

					G.IndexName = TopBarData.DefualtIndicesList[2].IndexName;
					G.Exchange = TopBarData.DefualtIndicesList[2].Exchange;
					G.ScripCode = TopBarData.DefualtIndicesList[2].ScripCode;
					G.IsIndices = TopBarData.DefualtIndicesList[2].IsIndices;
					G.IndexToBeDisplayed = Application.Current.FindResource(Constants.STR_Commodity_Indices).ToString();

					TopBarData.lstMarketIndex.Add(G);
				}
				else if (Constants.AppID == Constants.AppIDs.EliteWeb)
				{
					EquityIndex Nifty = new EquityIndex();
					Nifty.IndexName = TopBarData.DefualtIndicesList[0].IndexName;
					Nifty.Exchange = TopBarData.DefualtIndicesList[0].Exchange;
					Nifty.ScripCode = TopBarData.DefualtIndicesList[0].ScripCode;
					Nifty.IsIndices = TopBarData.DefualtIndicesList[0].IsIndices;
					Nifty.IndexToBeDisplayed = Application.Current.FindResource(Constants.STR_NSE_Indices).ToString();

					TopBarData.lstMarketIndex.Add(Nifty);

					EquityIndex BP = new EquityIndex();
					BP.IndexName = TopBarData.DefualtIndicesList[1].IndexName;
					BP.Exchange = TopBarData.DefualtIndicesList[1].Exchange;
					BP.ScripCode = TopBarData.DefualtIndicesList[1].ScripCode;
					BP.IsIndices = TopBarData.DefualtIndicesList[1].IsIndices;
					BP.IndexToBeDisplayed = Application.Current.FindResource(Constants.STR_BSE_Indices).ToString();
					TopBarData.lstMarketIndex.Add(BP);

					CurrencyIndex CD = new CurrencyIndex();

					CD.IndexName = TopBarData.DefualtIndicesList[4].IndexName;
					CD.Exchange = TopBarData.DefualtIndicesList[4].Exchange;
					CD.ScripCode = TopBarData.DefualtIndicesList[4].ScripCode;
					CD.IsIndices = TopBarData.DefualtIndicesList[4].IsIndices;
					CD.ChildInfo = GenericOperations.currentMonthContarct();
					CD.IndexToBeDisplayed = Application.Current.FindResource(Constants.STR_CD_Indices).ToString();
					TopBarData.lstMarketIndex.Add(CD);
				}
				else if (Constants.AppID == Constants.AppIDs.Elite)
				{
					CommodityIndex G = new CommodityIndex();

					G.IndexName = TopBarData.DefualtIndicesList[2].IndexName;
					G.Exchange = TopBarData.DefualtIndicesList[2].Exchange;
					G.ScripCode = TopBarData.DefualtIndicesList[2].ScripCode;
					G.IsIndices = TopBarData.DefualtIndicesList[2].IsIndices;
					G.IndexToBeDisplayed = Application.Current.FindResource(Constants.STR_Commodity_Indices).ToString();

					TopBarData.lstMarketIndex.Add(G);
				}

				// A failure here or above is logged with the message only, with no stack trace.
				AppGlobal._tsEquityView.GetMarketSummary(false);
			}
			catch (Exception ex)
			{
				Logger.Logger.LogWrite(ex.Message);
			}
		}

		/// <summary>
		/// Fills or subscribes the feed for an index being added. Unless IsReset is set, it first
		/// looks for a bar entry already carrying the same feed and copies its name, LTP and
		/// ChangePer. When such an entry exists and IsSubscibe is false, it returns without doing
		/// anything. Only when no entry matches does it ask the scrip master for the exchange's
		/// default index code. With IsReset set, it always goes straight to the scrip master.
		/// </summary>
		public void SetScripMarketInfo(IIndices Index, bool IsSubscibe, bool IsReset)
		{
			try
			{
				switch (Index.Exchange)
				{
					case Constants.NSE:
						//EQ Scrip Ticker
						if (!IsReset)
						{
							IIndices sameIndex = TopBarData.lstMarketIndex.FirstOrDefault(x => x.ScripCode == Constants.NSE_INDEX_SCRIPCODE);

							if (sameIndex != null)
							{
								if (!IsSubscibe)
									return;
								((ScripIndex)Index).IndexName = sameIndex.IndexName;
								((ScripIndex)Index).LTP = sameIndex.LTP;
								((ScripIndex)Index).ChangePer = sameIndex.ChangePer;
								return;
							}

							// Looks for another equity entry on the same exchange, leaving out the
							// index being filled so it cannot copy from itself.
							IIndices nseEQ = TopBarData.lstMarketIndex.FirstOrDefault(x => x.Exchange == Constants.NSE && !x.IsIndices && x.ScripCode != Index.ScripCode);

							if (nseEQ != null)
							{
								if (!IsSubscibe)
									return;
								((ScripIndex)Index).IndexName = ((ScripIndex)nseEQ).IndexName;
								((ScripIndex)Index).LTP = ((ScripIndex)nseEQ).LTP;
								((ScripIndex)Index).ChangePer = ((ScripIndex)nseEQ).ChangePer;
								return;
							}

							// Falls back to a futures entry of the same exchange; its values are
							// read through ContractIndex but written through ScripIndex.
							IIndices nseFut = TopBarData.lstMarketIndex.FirstOrDefault(x => x.Exchange == Constants.NSEFO && !x.IsIndices && x.ScripCode != Index.ScripCode);

							if (nseFut != null)
							{
								if (!IsSubscibe)
									return;
								((ScripIndex)Index).IndexName = ((ContractIndex)nseFut).IndexName;
								((ScripIndex)Index).LTP = ((ContractIndex)nseFut).LTP;
								((ScripIndex)Index).ChangePer = ((ContractIndex)nseFut).ChangePer;
								return;
							}

							MarketWatchItem marketWatchItem = new MarketWatchItem();
							marketWatchItem.ExchangeCode = Constants.NSE;
							marketWatchItem.ScripCode = Constants.NSE_INDEX_SCRIPCODE;
							BackupImportAndExport.GetScripDetailsfromScripMaster(this.GetDefferedParentWindow().TopBar, marketWatchItem, IsSubscibe, Constants.TTModules.TopBar);
							return;
						}
						else
						{
							//Reset  
							MarketWatchItem marketWatchItem = new MarketWatchItem();
							marketWatchItem.ExchangeCode = Constants.NSE;
							marketWatchItem.ScripCode = Constants.NSE_INDEX_SCRIPCODE;
							BackupImportAndExport.GetScripDetailsfromScripMaster(this.GetDefferedParentWindow().TopBar, marketWatchItem, IsSubscibe, Constants.TTModules.TopBar);
							return;
						}
					case Constants.NSEFO:
						//FUT Scrip Ticker
						if (!IsReset)
						{
							IIndices sameIndex = TopBarData.lstMarketIndex.FirstOrDefault(x => x.ScripCode == Constants.NSE_INDEX_SCRIPCODE);

							if (sameIndex != null)
							{
								if (!IsSubscibe)
									return;
								((ContractIndex)Index).IndexName = sameIndex.IndexName;
								((ContractIndex)Index).LTP = sameIndex.LTP;
								((ContractIndex)Index).ChangePer = sameIndex.ChangePer;
								return;
							}

							// For futures, the order is reversed: a futures entry is checked
							// before an equity one.
							IIndices nseFut = TopBarData.lstMarketIndex.FirstOrDefault(x => x.Exchange == Constants.NSEFO && !x.IsIndices && x.ScripCode != Index.ScripCode);

							if (nseFut != null)
							{
								if (!IsSubscibe)
									return;
								((ContractIndex)Index).IndexName = ((ContractIndex)nseFut).IndexName;
								((ContractIndex)Index).LTP = ((ContractIndex)nseFut).LTP;
								((ContractIndex)Index).ChangePer = ((ContractIndex)nseFut).ChangePer;
								return;
							}

							IIndices nseEQ = TopBarData.lstMarketIndex.FirstOrDefault(x => x.Exchange == Constants.NSE && !x.IsIndices && x.ScripCode != Index.ScripCode);

							if (nseEQ != null)
							{
								if (!IsSubscibe)
									return;
								((ContractIndex)Index).IndexName = ((ScripIndex)nseEQ).IndexName;
								((ContractIndex)Index).LTP = ((ScripIndex)nseEQ).LTP;
								((ContractIndex)Index).ChangePer = ((ScripIndex)nseEQ).ChangePer;
								return;
							}

							MarketWatchItem marketWatchItem = new MarketWatchItem();
							// The default subscription for NSE futures still uses the NSE exchange
							// code and the NSE index scrip code, not NSEFO.
							marketWatchItem.ExchangeCode = Constants.NSE;
							marketWatchItem.ScripCode = Constants.NSE_INDEX_SCRIPCODE;
							BackupImportAndExport.GetScripDetailsfromScripMaster(this.GetDefferedParentWindow().TopBar, marketWatchItem, IsSubscibe, Constants.TTModules.TopBar);
							return;
						}
						else
						{
							//Reset  
							MarketWatchItem marketWatchItem = new MarketWatchItem();
							marketWatchItem.ExchangeCode = Constants.NSE;
							marketWatchItem.ScripCode = Constants.NSE_INDEX_SCRIPCODE;
							BackupImportAndExport.GetScripDetailsfromScripMaster(this.GetDefferedParentWindow().TopBar, marketWatchItem, IsSubscibe, Constants.TTModules.TopBar);
							return;
						}
					case Constants.BSE:
						//EQ Scrip Ticker
						if (!IsReset)
						{
							IIndices sameIndex = TopBarData.lstMarketIndex.FirstOrDefault(x => x.ScripCode == Constants.BSE_INDEX_SCRIPCODE);

							if (sameIndex != null)
							{
								if (!IsSubscibe)
									return;
								((ScripIndex)Index).IndexName = sameIndex.IndexName;
								((ScripIndex)Index).LTP = sameIndex.LTP;
								((ScripIndex)Index).ChangePer = sameIndex.ChangePer;
								return;
							}

							IIndices bseEQ = TopBarData.lstMarketIndex.FirstOrDefault(x => x.Exchange == Constants.BSE && !x.IsIndices && x.ScripCode != Index.ScripCode);

							if (bseEQ != null)
							{
								if (!IsSubscibe)
									return;
								((ScripIndex)Index).IndexName = ((ScripIndex)bseEQ).IndexName;
								((ScripIndex)Index).LTP = ((ScripIndex)bseEQ).LTP;
								((ScripIndex)Index).ChangePer = ((ScripIndex)bseEQ).ChangePer;
								return;
							}

							IIndices BSEFut = TopBarData.lstMarketIndex.FirstOrDefault(x => x.Exchange == Constants.BSEFO && !x.IsIndices && x.ScripCode != Index.ScripCode);

							if (BSEFut != null)
							{
								if (!IsSubscibe)
									return;
								((ScripIndex)Index).IndexName = ((ContractIndex)BSEFut).IndexName;
								((ScripIndex)Index).LTP = ((ContractIndex)BSEFut).LTP;
								((ScripIndex)Index).ChangePer = ((ContractIndex)BSEFut).ChangePer;
								return;
							}

							MarketWatchItem marketWatchItem = new MarketWatchItem();
							marketWatchItem.ExchangeCode = Constants.BSE;
							marketWatchItem.ScripCode = Constants.BSE_INDEX_SCRIPCODE;
							BackupImportAndExport.GetScripDetailsfromScripMaster(this.GetDefferedParentWindow().TopBar, marketWatchItem, IsSubscibe, Constants.TTModules.TopBar);
							return;
						}
						else
						{
							//Reset  
							MarketWatchItem marketWatchItem = new MarketWatchItem();
							marketWatchItem.ExchangeCode = Constants.BSE;
							marketWatchItem.ScripCode = Constants.BSE_INDEX_SCRIPCODE;
							BackupImportAndExport.GetScripDetailsfromScripMaster(this.GetDefferedParentWindow().TopBar, marketWatchItem, IsSubscibe, Constants.TTModules.TopBar);
							return;
						}
					case Constants.BSEFO:
						//FUT Scrip Ticker
						if (!IsReset)
						{
							IIndices sameIndex = TopBarData.lstMarketIndex.FirstOrDefault(x => x.ScripCode == Constants.BSE_INDEX_SCRIPCODE);

							if (sameIndex != null)
							{
								if (!IsSubscibe)
									return;
								((ContractIndex)Index).IndexName = sameIndex.IndexName;
								((ContractIndex)Index).LTP = sameIndex.LTP;
								((ContractIndex)Index).ChangePer = sameIndex.ChangePer;
								return;
							}

							IIndices BSEFut = TopBarData.lstMarketIndex.FirstOrDefault(x => x.Exchange == Constants.BSEFO && !x.IsIndices && x.ScripCode != Index.ScripCode);

							if (BSEFut != null)
							{
								if (!IsSubscibe)
									return;
								((ContractIndex)Index).IndexName = ((ContractIndex)BSEFut).IndexName;
								((ContractIndex)Index).LTP = ((ContractIndex)BSEFut).LTP;
								((ContractIndex)Index).ChangePer = ((ContractIndex)BSEFut).ChangePer;
								return;
							}

							IIndices bseEQ = TopBarData.lstMarketIndex.FirstOrDefault(x => x.Exchange == Constants.BSE && !x.IsIndices && x.ScripCode != Index.ScripCode);

							if (bseEQ != null)
							{
								if (!IsSubscibe)
									return;
								((ContractIndex)Index).IndexName = ((ScripIndex)bseEQ).IndexName;
								((ContractIndex)Index).LTP = ((ScripIndex)bseEQ).LTP;
								((ContractIndex)Index).ChangePer = ((ScripIndex)bseEQ).ChangePer;
								return;
							}

							MarketWatchItem marketWatchItem = new MarketWatchItem();
							// The BSE futures default also subscribes using the BSE code and index
							// scrip code.
							marketWatchItem.ExchangeCode = Constants.BSE;
							marketWatchItem.ScripCode = Constants.BSE_INDEX_SCRIPCODE;
							BackupImportAndExport.GetScripDetailsfromScripMaster(this.GetDefferedParentWindow().TopBar, marketWatchItem, IsSubscibe, Constants.TTModules.TopBar);
							return;
						}
						else
						{
							//Reset   
							MarketWatchItem marketWatchItem = new MarketWatchItem();
							marketWatchItem.ExchangeCode = Constants.BSE;
							marketWatchItem.ScripCode = Constants.BSE_INDEX_SCRIPCODE;
							BackupImportAndExport.GetScripDetailsfromScripMaster(this.GetDefferedParentWindow().TopBar, marketWatchItem, IsSubscibe, Constants.TTModules.TopBar);
							return;
						}
					case Constants.MCX:
						//MCX Ticker
						if (!IsReset)
						{
							IIndices sameIndex = TopBarData.lstMarketIndex.FirstOrDefault(x => x.ScripCode == Constants.MCX_INDEX_SCRIPCODE);
							if (sameIndex != null)
							{
								if (!IsSubscibe)
									return;
								((ContractIndex)Index).IndexName = sameIndex.IndexName;
								((ContractIndex)Index).LTP = sameIndex.LTP;
								((ContractIndex)Index).ChangePer = sameIndex.ChangePer;
								return;
							}
							IIndices mcxFut = TopBarData.lstMarketIndex.FirstOrDefault(x => x.Exchange == Constants.MCX && !x.IsIndices && x.ScripCode != Index.ScripCode);
							if (mcxFut != null)
							{
								if (!IsSubscibe)
									return;
								((ContractIndex)Index).IndexName = ((ContractIndex)mcxFut).IndexName;
								((ContractIndex)Index).LTP = ((ContractIndex)mcxFut).LTP;
								((ContractIndex)Index).ChangePer = ((ContractIndex)mcxFut).ChangePer;
								return;
							}
							//set default
							MarketWatchItem objMktScrip = new MarketWatchItem();
							objMktScrip.ExchangeCode = Constants.MCX;
							objMktScrip.ScripCode = Constants.MCX_INDEX_SCRIPCODE;
							BackupImportAndExport.GetScripDetailsfromScripMaster(this.GetDefferedParentWindow().TopBar, objMktScrip, IsSubscibe, Constants.TTModules.TopBar);
							return;
						}
						else
						{
							//Reset  
							MarketWatchItem objMktScrip = new MarketWatchItem();
							objMktScrip.ExchangeCode = Constants.MCX;
							objMktScrip.ScripCode = Constants.MCX_INDEX_SCRIPCODE;
							BackupImportAndExport.GetScripDetailsfromScripMaster(this.GetDefferedParentWindow().TopBar, objMktScrip, IsSubscibe, Constants.TTModules.TopBar);
							return;
						}
					case Constants.NCDEX:
						//NCDEX Ticker
						if (!IsReset)
						{
							IIndices sameIndex = TopBarData.lstMarketIndex.FirstOrDefault(x => x.ScripCode == Constants.NCDEX_INDEX_SCRIPCODE);
							if (sameIndex != null)
							{
								if (!IsSubscibe)
									return;
								((ContractIndex)Index).IndexName = sameIndex.IndexName;
								((ContractIndex)Index).LTP = sameIndex.LTP;
								((ContractIndex)Index).ChangePer = sameIndex.ChangePer;
								return;
							}
							IIndices ncdexFut = TopBarData.lstMarketIndex.FirstOrDefault(x => x.Exchange == Constants.NCDEX && !x.IsIndices && x.ScripCode != Index.ScripCode);
							if (ncdexFut != null)
							{
								if (!IsSubscibe)
									return;
								((ContractIndex)Index).IndexName = ((ContractIndex)ncdexFut).IndexName;
								((ContractIndex)Index).LTP = ((ContractIndex)ncdexFut).LTP;
								((ContractIndex)Index).ChangePer = ((ContractIndex)ncdexFut).ChangePer;
								return;
							}
							//set default
							MarketWatchItem objMktScrip = new MarketWatchItem();
							objMktScrip.ExchangeCode = Constants.NCDEX;
							objMktScrip.ScripCode = Constants.NCDEX_INDEX_SCRIPCODE;
							BackupImportAndExport.GetScripDetailsfromScripMaster(this.GetDefferedParentWindow().TopBar, objMktScrip, IsSubscibe, Constants.TTModules.TopBar);
							return;
						}
						else
						{
							//Reset  
							MarketWatchItem objMktScrip = new MarketWatchItem();
							objMktScrip.ExchangeCode = Constants.NCDEX;
							objMktScrip.ScripCode = Constants.NCDEX_INDEX_SCRIPCODE;
							BackupImportAndExport.GetScripDetailsfromScripMaster(this.GetDefferedParentWindow().TopBar, objMktScrip, IsSubscibe, Constants.TTModules.TopBar);
							return;
						}
					case Constants.NSECD:
					case Constants.BSECD:
						//NSE CD  
						if (!IsReset)
						{
							// Any of the four currency contract codes counts as the currency entry
							// already on the bar; only the first match is used.
							IIndices NseCDMonth = TopBarData.lstMarketIndex.FirstOrDefault(x => x.ScripCode == Constants.CD_FIRST_SCRIPCODE || x.ScripCode == Constants.CD_SECOND_SCRIPCODE || x.ScripCode == Constants.CD_THIRD_SCRIPCODE || x.ScripCode == Constants.CD_FOURTH_SCRIPCODE);
							if (NseCDMonth != null)
							{
								if (IsSubscibe)
								{
									// When the names match, the values come straight from the
									// bar's currency entry; otherwise the child contracts are
									// searched by name.
									if (string.Equals(Index.IndexName, ((CurrencyIndex)NseCDMonth).IndexName))
									{
										((ContractIndex)Index).IndexName = ((CurrencyIndex)NseCDMonth).IndexName;
										((ContractIndex)Index).LTP = ((CurrencyIndex)NseCDMonth).LTP;
										((ContractIndex)Index).ChangePer = ((CurrencyIndex)NseCDMonth).ChangePer;
									}
									else
									{
										// This builds a fresh list of current-month contracts
										// rather than reading the bar's own ChildInfo, so the
										// copied LTP and ChangePer are whatever that new list
										// holds.
										IEnumerator<CurrencyChildIndices> enumCurrencyInd = GenericOperations.currentMonthContarct().GetEnumerator();
										try
										{
											while (enumCurrencyInd.MoveNext())
											{
												CurrencyChildIndices keys = enumCurrencyInd.Current;
												if (string.Equals(keys.IndexName, Index.IndexName))
												{
													((ContractIndex)Index).IndexName = keys.IndexName;
													((ContractIndex)Index).LTP = keys.LTP;
													((ContractIndex)Index).ChangePer = keys.ChangePer;
												}
											}
										}
										finally
										{
                                            if (enumCurrencyInd != null)
                                            {
                                                enumCurrencyInd.Dispose();
                                            }
										}
									}
								}
							}
							else
							{
								// Takes everything after the first space of IndexName as the month
								// key; with no space, IndexOf returns -1 and the whole name is
								// used, which then matches no month case and nothing is
								// subscribed.
								string CDValue = Index.IndexName.Substring(Index.IndexName.IndexOf(' ') + 1);
								MarketWatchItem objMktScripNSECD;
								IIndices sameMonth;
								switch (CDValue)
								{
									case Constants.CD_FIRST_MONTH:
										sameMonth = TopBarData.lstMarketIndex.FirstOrDefault(x => x.Exchange == Constants.NSECD && !x.IsIndices && x.ScripCode != Index.ScripCode && string.Equals(x.IndexName, Index.IndexName));
										if (sameMonth != null)
										{
											if (!IsSubscibe)
												return;
											((ContractIndex)Index).IndexName = ((ContractIndex)sameMonth).IndexName;
											((ContractIndex)Index).LTP = ((ContractIndex)sameMonth).LTP;
											((ContractIndex)Index).ChangePer = ((ContractIndex)sameMonth).ChangePer;
											return;
										}
										//Default
										objMktScripNSECD = new MarketWatchItem();
										objMktScripNSECD.ExchangeCode = Constants.NSECD;
										objMktScripNSECD.ScripCode = Constants.CD_FIRST_SCRIPCODE;
										BackupImportAndExport.GetScripDetailsfromScripMaster(this.GetDefferedParentWindow().TopBar, objMktScripNSECD, IsSubscibe, Constants.TTModules.TopBar);
										return;
									case Constants.CD_SECOND_MONTH:
										sameMonth = TopBarData.lstMarketIndex.FirstOrDefault(x => x.Exchange == Constants.NSECD && !x.IsIndices && x.ScripCode != Index.ScripCode && string.Equals(x.IndexName, Index.IndexName));
										if (sameMonth != null)
										{
											if (!IsSubscibe)
												return;
											((ContractIndex)Index).IndexName = ((ContractIndex)sameMonth).IndexName;
											((ContractIndex)Index).LTP = ((ContractIndex)sameMonth).LTP;
											((ContractIndex)Index).ChangePer = ((ContractIndex)sameMonth).ChangePer;
											return;
										}
										//Default
										objMktScripNSECD = new MarketWatchItem();
										objMktScripNSECD.ExchangeCode = Constants.NSECD;
										objMktScripNSECD.ScripCode = Constants.CD_SECOND_SCRIPCODE;
										BackupImportAndExport.GetScripDetailsfromScripMaster(this.GetDefferedParentWindow().TopBar, objMktScripNSECD, IsSubscibe, Constants.TTModules.TopBar);
										return;
									case Constants.CD_THIRD_MONTH:
										sameMonth = TopBarData.lstMarketIndex.FirstOrDefault(x => x.Exchange == Constants.NSECD && !x.IsIndices && x.ScripCode != Index.ScripCode && string.Equals(x.IndexName, Index.IndexName));
										if (sameMonth != null)
										{
											if (!IsSubscibe)
												return;
											((ContractIndex)Index).IndexName = ((ContractIndex)sameMonth).IndexName;
											((ContractIndex)Index).LTP = ((ContractIndex)sameMonth).LTP;
											((ContractIndex)Index).ChangePer = ((ContractIndex)sameMonth).ChangePer;
											return;
										}
										//Default
										objMktScripNSECD = new MarketWatchItem();
										objMktScripNSECD.ExchangeCode = Constants.NSECD;
										objMktScripNSECD.ScripCode = Constants.CD_THIRD_SCRIPCODE;
										BackupImportAndExport.GetScripDetailsfromScripMaster(this.GetDefferedParentWindow().TopBar, objMktScripNSECD, IsSubscibe, Constants.TTModules.TopBar);
										return;
									case Constants.CD_FOURTH_MONTH:
										// Unlike the other three months, this case falls through
										// to break instead of returning; the outcome is the same
										// because nothing follows the switch.
										sameMonth = TopBarData.lstMarketIndex.FirstOrDefault(x => x.Exchange == Constants.NSECD && !x.IsIndices && x.ScripCode != Index.ScripCode && string.Equals(x.IndexName, Index.IndexName));
										if (sameMonth != null)
										{
											if (IsSubscibe)
											{
												((ContractIndex)Index).IndexName = ((ContractIndex)sameMonth).IndexName;
												((ContractIndex)Index).LTP = ((ContractIndex)sameMonth).LTP;
												((ContractIndex)Index).ChangePer = ((ContractIndex)sameMonth).ChangePer;
											}
										}
										else
										{
											//Default
											objMktScripNSECD = new MarketWatchItem();
											objMktScripNSECD.ExchangeCode = Constants.NSECD;
											objMktScripNSECD.ScripCode = Constants.CD_FOURTH_SCRIPCODE;
											BackupImportAndExport.GetScripDetailsfromScripMaster(this.GetDefferedParentWindow().TopBar, objMktScripNSECD, IsSubscibe, Constants.TTModules.TopBar);
										}
										break;
								}
							}
						}
						else
						{
							//Reset
							string CDValue = Index.IndexName.Substring(Index.IndexName.IndexOf(' ') + 1);
							// Stays null when the month key matches none of the four cases, and
							// that null is what gets passed to the scrip master lookup below.
							MarketWatchItem objMktScripNSECD = null;
							switch (CDValue)
							{
								case Constants.CD_FIRST_MONTH:
									objMktScripNSECD = new MarketWatchItem();
									objMktScripNSECD.ExchangeCode = Constants.NSECD;
									objMktScripNSECD.ScripCode = Constants.CD_FIRST_SCRIPCODE;
									break;
								case Constants.CD_SECOND_MONTH:
									objMktScripNSECD = new MarketWatchItem();
									objMktScripNSECD.ExchangeCode = Constants.NSECD;
									objMktScripNSECD.ScripCode = Constants.CD_SECOND_SCRIPCODE;
									break;
								case Constants.CD_THIRD_MONTH:
									objMktScripNSECD = new MarketWatchItem();
									objMktScripNSECD.ExchangeCode = Constants.NSECD;
									objMktScripNSECD.ScripCode = Constants.CD_THIRD_SCRIPCODE;
									break;
								case Constants.CD_FOURTH_MONTH:
									objMktScripNSECD = new MarketWatchItem();
									objMktScripNSECD.ExchangeCode = Constants.NSECD;
									objMktScripNSECD.ScripCode = Constants.CD_FOURTH_SCRIPCODE;
									break;
							}
							BackupImportAndExport.GetScripDetailsfromScripMaster(this.GetDefferedParentWindow().TopBar, objMktScripNSECD, IsSubscibe, Constants.TTModules.TopBar);
						}

						break;
				}
			}
			catch (Exception ex)
			{
				Logger.Logger.LogWrite(ex.Message + "->" + ex.StackTrace);
			}
		}
	}
}
