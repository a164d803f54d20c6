/*
 * Reacts to a scrip being picked in the order entry control. It looks up the scrip's master
 * record, copies instrument details onto the order, and sets the quantity, disclosed quantity and
 * price steps used by the spin editors. SetCurrentLotSize then uses LotCalculator to derive a
 * default quantity and a quantity step for the exchange. The step properties raise PropertyChanged
 * so bound editors pick up new values. Other helpers move focus, request prices and big trade data
 * through delegate fields, correct the product type and reset bracket prices, while tick updates
 * from other threads are run on the UI dispatcher.
 */
#pragma warning disable 108
#pragma warning restore 108
namespace Pelralix.TradeTiger.Order
{
	using Pelralix.TradeTiger.DataModel;
	using Pelralix.TradeTiger.Global;
	using Pelralix.TradeTiger.OrderServices;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Linq;
	using System.Runtime.CompilerServices;
	using System.Threading;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Markup;
	using System.Windows.Media;
	using System.Windows.Threading;
	using Tools;

	public partial class OrderControlNew : UserControl, INotifyPropertyChanged, IComponentConnector
	{
		/// <summary>
		/// The set current lot size.
		/// </summary>
		/// <param name="exchangeName">The exchange name.</param>
		public void SetCurrentLotSize(Exchange exchangeName)
		{
			// By operator precedence this returns when ax is neither pAddButton nor nTextBox, when
			// the order is not GoodTillMet, when AdvOrderType is MOIS, or when MarketPrice is
			// null; only a GoodTillMet, non-MOIS order with a market price goes on.
			if (this.ax != OrderInvoke.pAddButton && this.ax != OrderInvoke.nTextBox || this.Order.OrderType != OrderType.GoodTillMet || this.Order.AdvOrderType == AdvOrderType.MOIS || this.MarketPrice == null) return;
			Tuple<long, long> tuple = null;
			try
			{
				// For a new GoodTillMet order past the freeze quantity (with au set), the quantity
				// is cleared and the method stops before any step or lot increment is changed.
				if (this.Order.IsFreezeQtyExceeded && this.au)
				{
					if (this.Order.OrderType == OrderType.GoodTillMet)
					{
						if (this.OrderInvokeType == OrderInvoke.pAddButton)
						{
							this.Order.Quantity = 0;
							return;
						}
					}
				}
				// Item1 of the tuple is the suggested order quantity and Item2 the spin step.
				// Exchanges not listed leave the tuple null, so SpinIncrement keeps its old value
				// while LotIncrement is still updated below.
				switch (exchangeName)
				{
					case Exchange.BSE:
					case Exchange.NSE:
						// Cash scrips step by the configured default cash quantity rather than by
						// a lot size.
						tuple = Tuple.Create<long, long>(LotCalculator.GetCashQuantity(Global.QuantitySettings, this.MarketPrice.LastTradedPrice, this.Order.OrderPrice), (long)Global.QuantitySettings.Defaults.CashQuantity);
						break;
					case Exchange.MCXSX:
					case Exchange.MCX:
						// For lot based segments the step is lot size times LotMultiplier, e.g.
						// lot 50 and multiplier 2 give a step of 100.
						tuple = Tuple.Create<long, long>(LotCalculator.GetCommodityQuantity(Global.QuantitySettings, this.MarketPrice.LastTradedPrice, (long)this.MarketPrice.LotSize, this.Order.OrderPrice, this.MarketPrice.PriceMultiplier), (long)this.MarketPrice.LotSize * Global.QuantitySettings.Defaults.LotMultiplier);
						break;
					case Exchange.NDX:
					case Exchange.NCX:
						// A null ScripName or one without "_OPTCUR" (compared in upper case) falls
						// through to the currency quantity.
						if (this.Order.ScripName != null)
						{
							if (this.Order.ScripName.ToUpper().Contains("_OPTCUR"))
							{
								tuple = Tuple.Create<long, long>(LotCalculator.GetCurrencyOptionQuantity(Global.QuantitySettings, this.MarketPrice.LastTradedPrice, (long)this.MarketPrice.LotSize, this.Order.OrderPrice), (long)this.MarketPrice.LotSize * Global.QuantitySettings.Defaults.LotMultiplier);
								break;
							}
						}
						tuple = Tuple.Create<long, long>(LotCalculator.GetCurrencyQuantity(Global.QuantitySettings, this.MarketPrice.LastTradedPrice, (long)this.MarketPrice.LotSize, this.Order.OrderPrice), (long)this.MarketPrice.LotSize * Global.QuantitySettings.Defaults.LotMultiplier);
						break;
					case Exchange.NFO:
					case Exchange.NBFO:
						// The same "_OPTCUR" test picks the option quantity here; every other
						// derivative uses the future quantity.
						if (this.Order.ScripName != null)
						{
							if (this.Order.ScripName.ToUpper().Contains("_OPTCUR"))
							{
								tuple = Tuple.Create<long, long>(LotCalculator.GetOptionQuantity(Global.QuantitySettings, this.MarketPrice.LastTradedPrice, (long)this.MarketPrice.LotSize, this.Order.OrderPrice), (long)this.MarketPrice.LotSize * Global.QuantitySettings.Defaults.LotMultiplier);
								break;
							}
						}
						tuple = Tuple.Create<long, long>(LotCalculator.GetFutureQuantity(Global.QuantitySettings, this.MarketPrice.LastTradedPrice, (long)this.MarketPrice.LotSize, this.Order.OrderPrice), (long)this.MarketPrice.LotSize * Global.QuantitySettings.Defaults.LotMultiplier);
						break;
				}
				if (tuple != null)
				{
					// The suggested quantity is written only for a new GoodTillMet order whose
					// quantity is still 0, so a quantity the user already typed is kept.
					// Convert.ToInt32 throws on a value above the int range, which ends in the
					// catch below.
					if (this.au)
					{
						if (this.Order.OrderType == OrderType.GoodTillMet)
						{
							if (this.OrderInvokeType == OrderInvoke.pAddButton)
							{
								if (this.Order.Quantity == 0)
								{
									this.Order.Quantity = Convert.ToInt32(tuple.Item1);
								}
							}
						}
					}
					this.SpinIncrement = Convert.ToInt64(tuple.Item2);
				}
				// LotIncrement always follows MarketPrice.LotSize, overwriting what the caller set
				// just before.
				this.LotIncrement = (long)this.MarketPrice.LotSize;
				this.PB();
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.RaiseOnShowMessageBox("Method MIS_Ct() : ", ex.Message + " Stack Trace::" + ex.StackTrace);
			}
		}

		/// <summary>
		/// Moves focus to the quantity box, or to the scrip lookup while no scrip is chosen.
		/// </summary>
		private void EB()
		{
			// When a symbol is chosen, focus goes to the quantity box; otherwise it goes to the
			// lookup editor for the order's exchange so the user can pick a scrip. Exchanges not
			// listed leave focus unchanged.
			try
			{
				if (!string.IsNullOrWhiteSpace(this.Order.Symbol))
				{
					this.ce.SelectAll();
					this.ce.Focus();
				}
				else
				{
					switch (this.Order.Exchange)
					{
						case Exchange.BSE:
						case Exchange.NSE:
						case Exchange.MCXSX:
						case Exchange.MCX:
						case Exchange.NDX:
						case Exchange.NCX:
							this.cd.SelectAll();
							this.cd.Focus();
							break;
						case Exchange.NFO:
							this.cmbLookUpEditScripNF.SelectAll();
							this.cmbLookUpEditScripNF.Focus();
							break;
						case Exchange.NBFO:
							this.cmbLookUpEditScripBF.SelectAll();
							this.cmbLookUpEditScripBF.Focus();
							break;
					}
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.RaiseOnShowMessageBox("Method MIS_Dt() : ", ex.Message + " Stack Trace::" + ex.StackTrace);
			}
		}

		/// <summary>
		/// Sets the visiblity show product.
		/// </summary>
		private void FB()
		{
			try
			{
				// Nothing is done until a symbol is chosen, so an empty order keeps its current
				// steps.
				if (string.IsNullOrWhiteSpace(this.Order.Symbol))
				{
					return;
				}
				this.ck.Visibility = Visibility.Visible;
				// The master record is fetched by exchange name and scrip code, then cast to the
				// master type for the exchange family; a failed cast takes the fallback branch.
				object obj = Global.MarketData.FetchScrip(this.Order.Exchange.ToString(), this.Order.ScripCode);
				
				switch (this.Order.Exchange)
				{
					case Exchange.BSE:
					case Exchange.NSE:
					{
						CashScripMaster cashScripMaster = obj as CashScripMaster;
						if (cashScripMaster != null)
						{
							
							OrderServices.IOrder cix = this.Order;
							OrderServices.IOrder ciy = this.Order;
							// An empty or blank Instrument falls back to "MIS", which becomes both
							// Series and DisplaySeries.
							string text = string.IsNullOrWhiteSpace(cashScripMaster.Instrument) ? "MIS" : cashScripMaster.Instrument;
							string when = text;
							ciy.DisplaySeries = text;
							cix.Series = when;
							// A nonzero tick size already held on ar takes precedence over the
							// master's tick size.
							if (this.ar != null && this.ar.TickSize != 0m)
							{
								this.SpinIncrementPrice = this.ar.TickSize;
							}
							else
							{
								this.SpinIncrementPrice = cashScripMaster.TickSize;
							}
						}
						else
						{
							this.Order.Series = this.Order.DisplaySeries = "MIS";
							this.SpinIncrementPrice = 0.05m;
						}
						// Cash scrips trade in units, so the lot size and all quantity steps are 1
						// before SetCurrentLotSize, which may replace SpinIncrement with the
						// configured cash step.
						this.ar.LotSize = 1m;
						long num = this.SpinIncrement = 1L;
						this.SpinDiscIncrement = num;
						this.LotIncrement = 1L;
						// This call must come after the increments are set, because it overwrites
						// SpinIncrement and LotIncrement with market-based values.
						this.SetCurrentLotSize(this.Order.Exchange);
						break;
					}
					case Exchange.NFO:
					case Exchange.NBFO:
					{
						DerScripMaster derScripMaster = obj as DerScripMaster;
						if (derScripMaster != null)
						{
							this.ar.LotSize = derScripMaster.LotSize;
							string cit = derScripMaster.Instrument;
							// The instrument string fills InstrType, Series and DisplaySeries
							// together.
							this.Order.InstrType = this.Order.Series = this.Order.DisplaySeries = cit;
							this.Order.ExpiryDate = derScripMaster.ExpiryDate;
							this.Order.StrikePrice = derScripMaster.StrikePrice;
							this.Order.OptionType = derScripMaster.OptionType;
							this.SpinIncrementPrice = 0.05m;
							long num2 = this.SpinIncrement = derScripMaster.LotSize;
							this.SpinDiscIncrement = num2;
							this.LotIncrement = derScripMaster.LotSize;
							this.SetCurrentLotSize(this.Order.Exchange);
						}
						else
						{
							this.Order.InstrType = this.Order.DisplaySeries = "NDF";
						}
						// The derivative tick is set to 0.05 whether or not a master record was
						// found.
						this.ar.TickSize = 0.05m;
						break;
					}
					case Exchange.MCX:
					case Exchange.MCXSX:
					{
						CommScripMaster commScripMaster = obj as CommScripMaster;
						if (commScripMaster != null)
						{
							this.ar.PriceMultiplier = Convert.ToDecimal(commScripMaster.Multiplier);
							this.ar.LotSize = commScripMaster.LotSize;
							this.Order.ExpiryDate = commScripMaster.ExpiryDate;
							this.ar.TickSize = Convert.ToDecimal(commScripMaster.PriceTick);
							this.Order.Series = this.Order.DisplaySeries = commScripMaster.Series;
							this.Order.InstrType = commScripMaster.InstrumentType;
							this.Order.StrikePrice = commScripMaster.StrikePrice;
							this.Order.OptionType = commScripMaster.OptionType;
							long num3 = this.SpinIncrement = (long)this.ar.LotSize;
							this.LotIncrement = num3;
							this.SpinDiscIncrement = num3;
							// The commodity tick is divided by 100 for the price step, e.g. a
							// PriceTick of 5 gives a step of 0.05.
							this.SpinIncrementPrice = this.ar.TickSize / 100m;
							this.SetCurrentLotSize(this.Order.Exchange);
							// This runs after SetCurrentLotSize, so it fills in one lot only when
							// that call left the quantity at 0.
							if (this.Order.OrderType == OrderType.GoodTillMet && this.ax == OrderInvoke.pAddButton)
							{
								if (this.Order.Quantity == 0)
								{
									this.Order.Quantity = (int)this.ar.LotSize;
								}
							}
						}
						else
						{
							this.Order.Series = this.Order.DisplaySeries = "APR";
						}
						break;
					}
					case Exchange.NDX:
					case Exchange.NCX:
					{
						CurrencyScripMaster currencyScripMaster = obj as CurrencyScripMaster;

						if (currencyScripMaster != null)
						{
							this.Order.InstrType = currencyScripMaster.Instrument;
							// NCX shows "NDF" on screen but still stores the real series code in
							// Series.
							this.Order.DisplaySeries = (this.Order.Exchange == Exchange.NCX) ? "NDF" : currencyScripMaster.SeriesCode;
							this.Order.Series = currencyScripMaster.SeriesCode;
							this.Order.StrikePrice = currencyScripMaster.StrikePrice;
							// NDX takes the lot size from LotSize, NCX from MarketLot.
							if (this.Order.Exchange == Exchange.NDX)
							{
								this.ar.LotSize = currencyScripMaster.LotSize;
							}
							else
							{
								this.ar.LotSize = currencyScripMaster.MarketLot;
							}
							this.Order.OptionType = currencyScripMaster.OptionType;
							this.Order.ExpiryDate = currencyScripMaster.ExpiryDate;
							
							this.ar.TickSize = Convert.ToDecimal(currencyScripMaster.TickSize);
							
							long num4 = this.SpinIncrement = (long)this.ar.LotSize;
							this.LotIncrement = num4;
							this.SpinDiscIncrement = num4;
							// The currency tick is divided by 10000 for the price step, e.g. a
							// TickSize of 25 gives 0.0025.
							this.SpinIncrementPrice = Convert.ToDecimal(currencyScripMaster.TickSize) / 10000m;
							this.SetCurrentLotSize(this.Order.Exchange);
						}
						else
						{
							this.Order.InstrType = this.Order.Series = this.Order.DisplaySeries = "CDF";
						}
						break;
					}
				}
				
				this.PB();
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.RaiseOnShowMessageBox("Method MIS_Et() : ", ex.Message + " Stack Trace::" + ex.StackTrace);
			}
		}

		/// <summary>
		/// Switches to default tab.
		/// </summary>
		private void GB()
		{
			try
			{
				// at is set only while SelectDefaultTab runs, so handlers raised during the tab
				// switch can tell it apart from a user action.
				this.at = true;
				this.SelectDefaultTab(this.Order);
				this.at = false;
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.RaiseOnShowMessageBox("Method MIS_Ft() : ", ex.Message + " Stack Trace::" + ex.StackTrace);
			}
		}

		/// <summary>
		/// Falls back to the default product when the order's product is not in the list.
		/// </summary>
		private void HB()
		{
			try
			{
				// With no product list bound, the order falls back to MIS; with a list, MIS is
				// forced only when the current product is not in it.
				if (this.cs.ItemsSource == null)
				{
					this.Order.ProductType = ProductType.MIS;
					return;
				}
				if (((List<ProductType>)this.cs.ItemsSource).Contains(this.Order.ProductType))
					return;
				this.Order.ProductType = ProductType.MIS;
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.RaiseOnShowMessageBox("Method MIS_Ga() : ", ex.Message + " Stack Trace::" + ex.StackTrace);
			}
		}

		/// <summary>
		/// Requests the market price of the selected scrip.
		/// </summary>
		private void IB()
		{
			try
			{
				if (this.x != null)
				{
					if (!string.IsNullOrWhiteSpace(this.Order.Symbol))
					{
						if (this.Order != null)
						{
							// A GoodTillMet order's price is cleared for the new scrip unless the
							// user has edited it, so the incoming quote can fill it.
							if (this.Order.OrderType == OrderType.GoodTillMet)
							{
								if (!this.Order.IsPriceModified)
								{
									this.Order.OrderPrice = 0m;
								}
							}
						}
						// be is set before the request goes out through x, with the exchange code
						// and scrip code; the big trade request for derivatives follows.
						this.be = true;
						this.x(Global.GetExchangeCode(this.Order.Exchange), this.Order.ScripCode);
						this.JB();
					}
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.RaiseOnShowMessageBox("Method MIS_Ha() : ", ex.Message + " Stack Trace::" + ex.StackTrace);
			}
		}

		/// <summary>
		/// Requests big trade information for derivative scrips.
		/// </summary>
		private void JB()
		{
			try
			{
				// Big trade data is asked for only on NFO and NBFO; ai is called with the Order
				// module tag so replies can be routed back.
				if (this.Order.Exchange == Exchange.NFO || this.Order.Exchange == Exchange.NBFO)
				{
					ScripMaster scripMaster = (ScripMaster)Global.MarketData.FetchScrip(this.Order.Exchange.ToString(), this.Order.ScripCode);
					if (this.ai != null)
					{
						this.ai(Global.GetExchangeCode(this.Order.Exchange), this.Order.ScripCode, TTModules.Order);
					}
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.RaiseOnShowMessageBox("Method MIS_Ia() : ", ex.Message + " Stack Trace::" + ex.StackTrace);
			}
		}

		/// <summary>
		/// The Tad req for order.
		/// </summary>
		/// <param name="symbol">The symbol.</param>
		private void H(string symbol)
		{
			// The request is forwarded only when a handler is attached to ab; otherwise it is
			// dropped quietly.
			if (this.ab != null)
			{
				this.ab(symbol);
			}
		}

		/// <summary>
		/// The order event log.
		/// </summary>
		/// <param name="logMessage">The log message.</param>
		/// <param name="logColor">The log color.</param>
		private void C(string logMessage, System.Windows.Media.Brush logColor)
		{
			// Log lines go out through ac with their brush; with no handler attached they are
			// discarded.
			if (this.ac != null)
			{
				this.ac(logMessage, logColor);
			}
		}

		/// <summary>
		/// Gets or sets the order.
		/// </summary>
		public OrderServices.IOrder Order
		{
			get
			{
				// Unlike the step properties, this raises no change notification when set.
				return this.br;
			}
			set
			{
				this.br = value;
			}
		}

		/// <summary>
		/// Represents the public value for spin Increment.
		/// </summary>
		public long SpinIncrement
		{
			get
			{
				return this.bs;
			}
			set
			{
				this.bs = value;
				// Every setter here raises PropertyChanged with its own name so the bound spin
				// editor picks up the new step.
				this.I("SpinIncrement");
			}
		}

		/// <summary>
		/// Gets or sets the lot increment.
		/// </summary>
		public long LotIncrement
		{
			get
			{
				return this.bt;
			}
			set
			{
				this.bt = value;
				this.I("LotIncrement");
			}
		}

		/// <summary>
		/// Gets or sets the disclosed quantity increment.
		/// </summary>
		public long SpinDiscIncrement
		{
			get
			{
				return this.bu;
			}
			set
			{
				this.bu = value;
				this.I("SpinDiscIncrement");
			}
		}

		/// <summary>
		/// Gets or sets the price increment.
		/// </summary>
		public decimal SpinIncrementPrice
		{
			get
			{
				return this.bv;
			}
			set
			{
				this.bv = value;
				this.I("SpinIncrementPrice");
			}
		}


		/// <summary>
		/// Updates the tick size of particular price from masters
		/// </summary>
		/// <param name="tick">The tick size.</param>
		public void UpdatePriceTickSize(Tick tick)
		{
			// The tick and this control are packed into a state object, whose A method runs on the
			// UI thread.
			OrderControlNew.MMDB state = new OrderControlNew.MMDB();
			state.oc = this;
			state.od = tick;
			try
			{
				if (this.Order == null)
				{
					return;
				}
				// Dispatcher.Invoke is synchronous, so the feed thread waits until the update is
				// applied; nothing runs while no order is loaded.
				this.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(state.A));
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.RaiseOnShowMessageBox("Method UpdatePriceTickSize() : ", ex.Message + " Stack Trace::" + ex.StackTrace);
			}
		}

		/// <summary>
		/// The update bN big trade info.
		/// </summary>
		/// <param name="tick">The tick.</param>
		public void UpdateNFBigTradeInfo(Tick tick)
		{
			OrderControlNew.NMDB state = new OrderControlNew.NMDB();
			state.oe = this;
			state.of = tick;
			try
			{
				if (this.Order == null)
				{
					return;
				}
				// Runs synchronously on the UI thread in the same way as the tick size update.
				this.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(state.A));
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.RaiseOnShowMessageBox("Method UpdateNFBigTradeInfo() : ", ex.Message + " Stack Trace::" + ex.StackTrace);
			}
		}

		/// <summary>
		/// The update f os circuit.
		/// </summary>
		/// <param name="tick">The tick.</param>
		public void UpdateFOCircuitPrice(Tick tick)
		{
			OrderControlNew.OMDB state = new OrderControlNew.OMDB();
			state.og = this;
			state.oh = tick;
			try
			{
				if (this.Order == null)
				{
					return;
				}
				// Runs synchronously on the UI thread in the same way as the tick size update.
				this.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(state.A));
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.RaiseOnShowMessageBox("Method UpdateFOCircuitPrice() : ", ex.Message + " Stack Trace::" + ex.StackTrace);
			}
		}

		/// <summary>
		/// The update client list.
		/// </summary>
		public void UpdateClientList()
		{
			try
			{
				// Called off the UI thread, the work is queued with BeginInvoke and this returns
				// at once; on the UI thread KB runs directly.
				if (this.cr.Dispatcher.Thread != Thread.CurrentThread)
				{
					DispatcherOperation dispatcherOperation = this.cr.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(this.TB));
				}
				else
				{
					this.KB();
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.RaiseOnShowMessageBox("Method UpdateOHLC() : ", ex.Message + " Stack Trace::" + ex.StackTrace);
			}
		}

		/// <summary>
		/// The update client list.
		/// </summary>
		private void KB()
		{
			try
			{
				if (this.Order == null)
				{
					return;
				}
				// Both client selectors are hidden and both client ids cleared first, so any user
				// type other than Master ends with none shown.
				this.cq.Visibility = Visibility.Collapsed;
				this.cr.Visibility = Visibility.Collapsed;
				this.Order.ClientId = null;
				this.Order.AdvanceClientId = null;
				this.cm.Text = "CLIENTID";
				switch (Global.GetUserType())
				{
					case Constants.User.Master:
						{
							// A master user with advance orders allowed globally and enabled for
							// this login gets the advance client selector and the "ADV" label, and
							// no default client id.
							if (Global.IsAdvanceOrderAllowed)
							{
								if (Global.LoginInfo.IsAdvanceOrderEnabled)
								{
									this.cr.Visibility = Visibility.Visible;
									this.cm.Text = "ADV";
									break;
								}
							}
							// Otherwise the DP id list is loaded on first use, and the first
							// entry, if any, is preselected as the client id.
							if (Constants.lstDpIDNormal.Count == 0)
							{
								Global.LoadDpIdList();
							}
							this.cq.Visibility = Visibility.Visible;
							if (Constants.lstDpIDNormal.Count > 0)
							{
								this.Order.ClientId = Constants.lstDpIDNormal[0];
							}
							this.cm.Text = "CLIENTID";
							break;
						}
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.RaiseOnShowMessageBox("Method MIS_Ga() : ", ex.Message + " Stack Trace::" + ex.StackTrace);
			}
		}

		/// <summary>
		/// Raises the property changed event.
		/// </summary>
		private void I(string name)
		{
			// The event is raised only when at least one handler is attached to bw.
			if (this.bw != null)
			{
				this.bw(this, new PropertyChangedEventArgs(name));
			}
		}

		/// <summary>
		/// Clears the symbol error and resets the bracket order prices.
		/// </summary>
		private void LB()
		{
			try
			{
				// The stale symbol error is cleared, since a scrip has now been chosen.
				if (this.Order.Validator != null)
				{
					this.Order.Validator.ClearError("Symbol");
				}
				// For new orders the square off, stop loss and trailing prices are zeroed so
				// values from the previous scrip don't carry over; a modify keeps its saved
				// prices.
				if (this.OrderInvokeType != OrderInvoke.Modify)
				{
					IBracketOrder iBracketOrder = this.Order as IBracketOrder;
					if (iBracketOrder != null)
					{
						iBracketOrder.SquareOffPrice = 0m;
						iBracketOrder.StopLossPrice = 0m;
						iBracketOrder.TrailingStopLoss = 0m;
					}
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.RaiseOnShowMessageBox("Method MIS_Ja() : ", ex.Message + " Stack Trace::" + ex.StackTrace);
			}
		}
	}
}
