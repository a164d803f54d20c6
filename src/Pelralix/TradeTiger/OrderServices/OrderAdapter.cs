/*
 * Converts between bulk order items, platform orders and display rows. GetOrder builds an IOrder
 * from a BulkOrderItemNew: it picks the advanced order type and the product first, creates the
 * order through TradePlatform.OrderAdd, copies and range-checks the fields, fills scrip details
 * through CheckFOScrip, then sets the bracket and trailing values. UpdateBulkOrder copies an order
 * back onto its bulk item and swaps the profit and stop-loss fields the same way GetOrder does, so
 * the two methods round-trip. Every public method except GetPriceType catches exceptions and logs
 * them through GeneralLog instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderServices
{
	/// <summary>
	/// Stateless helpers. The results depend on AppDefaults.UserType, the ScripMasters lookups and
	/// the exchange extension methods as they stand at the time of the call.
	/// </summary>
	public static class OrderAdapter
	{
		#region Functions

		#region Public Methods

		/// <summary>
		/// A null list throws inside the try, so the error is logged and an empty list is returned.
		/// If an element fails partway through, the rows built before it are returned. Null
		/// elements fail the type test and are skipped. OrderType and OrderPriceType are always
		/// Market and NormalDayOrder, whatever the source order holds.
		/// </summary>
		public static List<OrderInfo> GetOrderInfoList(List<IOrder> orders)
		{
			var orderInfoList = new List<OrderInfo>();

			try
			{
				OrderInfo order = null;

				foreach (var apOrd in orders)
				{
					if (apOrd is IOrder)
					{
						order = new OrderInfo();
						order.Exchanges = apOrd.Exchange.ToString();
						order.ScripName = ScripMasters.GetScripName(apOrd.Exchange, apOrd.Symbol);
						order.Symbol = apOrd.Symbol;
						order.Segment = ScripMasters.GetSegment(order.Exchanges);
						order.OrderType = Constants.OrderType.Market;
						order.OrderPriceType = Constants.OrderPriceType.NormalDayOrder;
						order.OrderID = apOrd.RequestedUID;
						order.OrderStatus = Convert.ToString(apOrd.Status);
						order.DisclosedQuantity = apOrd.DisclosedQuantity;
						order.OrderPlacedBy = ResourceHandler.GetMessage(1183);
						// Product is filled only for PowerTrader orders. For any other product it
						// keeps the default value of OrderInfo.
						if (apOrd.Product == ProductType.PowerTrader)
						{
							order.Product = apOrd.Product.ToString();
						}
						orderInfoList.Add(order);
					}
				}
			}
			catch (Exception ex)
			{
				GeneralLog.Write(GeneralEvents.Reference, null, ex);
			}

			return orderInfoList;
		}

		/// <summary>
		/// Maps each named Global trade type to the Constants value of the same name. Any value not
		/// listed, including undefined enum values, gives NoneSelected.
		/// </summary>
		public static Constants.OrderTradeType GetOrderTradeType(Global.OrderTradeType orderTradeType)
		{
			try
			{
				switch (orderTradeType)
				{
					case Pelralix.TradeTiger.Global.OrderTradeType.Confirm:
						return Constants.OrderTradeType.Confirm;

					case Pelralix.TradeTiger.Global.OrderTradeType.Intraday:
						return Constants.OrderTradeType.Intraday;

					case Pelralix.TradeTiger.Global.OrderTradeType.Auto:
						return Constants.OrderTradeType.Auto;

					case Pelralix.TradeTiger.Global.OrderTradeType.Pledge:
						return Constants.OrderTradeType.Pledge;

					case Pelralix.TradeTiger.Global.OrderTradeType.Delivery:
						return Constants.OrderTradeType.Delivery;

					case Pelralix.TradeTiger.Global.OrderTradeType.Auction:
						return Constants.OrderTradeType.Auction;

					case Pelralix.TradeTiger.Global.OrderTradeType.RolledOver:
						return Constants.OrderTradeType.RolledOver;

					default:
						return Constants.OrderTradeType.NoneSelected;
				}
			}
			catch (Exception ex)
			{
				GeneralLog.Write(GeneralEvents.Reference, null, ex);
				return Constants.OrderTradeType.NoneSelected;
			}
		}

		/// <summary>
		/// Returns Market only when both prices are present and both are zero, and Limit in every
		/// other case. For example, Price 100 with TriggerPrice 0 gives Limit, and Price 0 with a
		/// null TriggerPrice also gives Limit.
		/// </summary>
		public static OrderPriceType GetPriceType(BulkOrderItemNew order)
		{
			if (order.Price.HasValue && order.TriggerPrice.HasValue)
			{
				if (order.Price == 0 && order.TriggerPrice == 0)
				{
					return OrderPriceType.Market;
				}
			}

			if (order.Price.HasValue && order.Price > 0)
			{
				if (order.TriggerPrice.HasValue && order.TriggerPrice == 0)
				{
					return OrderPriceType.Limit;
				}
			}

			return OrderPriceType.Limit;
		}

		/// <summary>
		/// Returns null if TradePlatform.OrderAdd throws. If a later step throws, it returns the
		/// order with only the fields set before the failure, and the error is logged.
		/// </summary>
		public static IOrder GetOrder(BulkOrderItemNew bulkOrder)
		{
			IOrder order = null;

			try
			{
				// Nullable comparisons such as Profit > 0 are false when the value is null. So
				// Bracket is chosen only for Futures or when at least one of Profit, StopLoss or
				// RANTrailingStopLoss is positive. BracketTSL also requires an equity exchange.
				var advOrder = AdvOrderType.Normal;
				if (bulkOrder.Product == ProductType.Futures || bulkOrder.Profit > 0 || bulkOrder.StopLoss > 0 || bulkOrder.RANTrailingStopLoss > 0)
				{
					if ((bulkOrder.RANTrailingPrice.HasValue || bulkOrder.AdvOrderType == AdvOrderType.BracketTSL) && bulkOrder.Exchange.IsEquity())
					{
						advOrder = AdvOrderType.BracketTSL;
					}
					else
					{
						advOrder = AdvOrderType.Bracket;
					}
				}

				// Intraday bracket orders on currency or commodity exchanges go back to Normal.
				// For example, Intraday with Profit 5 on NseCommodities first becomes Bracket and
				// then Normal here.
				if (bulkOrder.Product == ProductType.Intraday && advOrder == AdvOrderType.Bracket)
				{
					if (bulkOrder.Exchange.IsCurrency() || bulkOrder.Exchange.IsCommodity())
					{
						if (advOrder == AdvOrderType.Bracket)
						{
							advOrder = AdvOrderType.Normal;
						}
					}
				}

				// The product falls back to Delivery when the exchange does not allow the
				// requested one. The next three blocks can still override it, and the result must
				// be final before OrderAdd, which takes it as an argument.
				var productType = ProductType.Delivery;
				if (bulkOrder.Exchange.IsProductAllowed(bulkOrder.Product))
				{
					productType = bulkOrder.Product;
				}

				if (advOrder != AdvOrderType.Normal && bulkOrder.Product == ProductType.PowerTrader)
				{
					if (bulkOrder.Exchange.IsEquity())
					{
						productType = ProductType.Delivery;
					}
				}

				if (bulkOrder.Exchange.IsCommodity())
				{
					if (bulkOrder.Product == ProductType.Intraday)
					{
						// Only commodity intraday items whose scrip master entry has the option
						// type given by message 5354 are moved to Delivery. If the lookup returns
						// no CommScripMaster, the product is left as it is.
						var commScrip = ScripMasters.GetScripMasterKey(bulkOrder.Exchange.ToString(), bulkOrder.SecurityId) as CommScripMaster;
						if (commScrip != null)
						{
							if (string.Equals(commScrip.OptionType, ResourceHandler.GetMessage(5354)) && productType == ProductType.Intraday)
							{
								productType = ProductType.Delivery;
							}
						}
					}
				}

				// This tests the advanced type requested on the item, not the advOrder computed
				// above. So a Mini user who asked for Bracket gets Intraday instead of Delivery
				// even if advOrder fell back to Normal.
				if (AppDefaults.UserType == Constants.UserType.Mini)
				{
					if (bulkOrder.AdvOrderType == AdvOrderType.Bracket || bulkOrder.AdvOrderType == AdvOrderType.BracketTSL)
					{
						if (productType == ProductType.Delivery)
						{
							productType = ProductType.Intraday;
						}
					}
				}

				order = TradePlatform.OrderAdd(bulkOrder.Exchange, advOrder, null, productType);

				// Symbol and SecurityId must be set before CheckFOScrip runs, because it looks up
				// the scrip by exchange and security id.
				order.UID = bulkOrder.ParentOrderUID;
				order.Symbol = bulkOrder.Symbol;
				order.SecurityId = bulkOrder.SecurityId;
				order.BuySellType = bulkOrder.BuySellType;
				order.OrderTradeType = AppDefaults.UserType == Constants.UserType.Dealer ? AppDefaults.DefaultOrderTradeType : bulkOrder.OrderTradeType;
				// A price is kept only if the integer part of its string form has at most 15
				// characters. For example, 1234.5 gives "1234", which has length 4, so it is kept.
				// Zero, null and longer values become 0. The same length check is used for the
				// trigger, stop-loss and trailing values below.
				order.Price = bulkOrder.Price.HasValue && bulkOrder.Price.Value.ToString().Split('.')[0].Length <= 15 && bulkOrder.Price.Value != 0 ? bulkOrder.Price.Value : 0;
				order.TriggerPrice = bulkOrder.TriggerPrice.HasValue && bulkOrder.TriggerPrice.Value.ToString().Split('.')[0].Length <= 15 && bulkOrder.TriggerPrice.Value != 0 ? bulkOrder.TriggerPrice.Value : 0;
				order.OrderType = OrderType.Normal;
				// Good-till days are kept only in the range 0 to 10. For example, 12 and -3 both
				// become 0.
				order.GoodTillDays = bulkOrder.GoodTillDays.HasValue && Math.Abs(bulkOrder.GoodTillDays.Value) <= 10 && bulkOrder.GoodTillDays.Value >= 0 ? bulkOrder.GoodTillDays.Value : 0;
				order.DisclosedQuantity = bulkOrder.DisclosedQuantity.HasValue && !bulkOrder.Exchange.IsDisclosedQuantityRestricted() && bulkOrder.DisclosedQuantity.Value >= 0 ? bulkOrder.DisclosedQuantity.Value : 0;
				order.UpdateType = AppDefaults.UserType == Constants.UserType.Dealer ? AppDefaults.DefaultUpdateType : bulkOrder.UpdateType;

				// Validity is checked against the created order's exchange and product, so it
				// follows any product override above. It is taken only if MarketStatistic allows
				// it and it is not immediate-or-cancel on a requested Bracket order. The expiry
				// date is written, in the format from message 5367, only for validities that
				// MarketStatistic treats as date-based.
				if (bulkOrder.Validity.HasValue)
				{
					if (MarketStatistic.GetOrderValidityStatus(order.Exchange, order.Product, bulkOrder.Validity.Value))
					{
						if (!(bulkOrder.AdvOrderType == AdvOrderType.Bracket && bulkOrder.Validity == OrderValidity.ImmediateOrCancel))
						{
							order.Validity = bulkOrder.Validity.Value;

							if (bulkOrder.ExpiryDate.HasValue)
							{
								if (MarketStatistic.IsDateValidity(order.Validity))
								{
									order.ExpiryDate = bulkOrder.ExpiryDate.Value.ToString(ResourceHandler.GetMessage(5367));
								}
							}
						}
					}
				}

				CheckFOScrip(order);

				order.IsDisclosedQuantity = false;
				order.IsOffline = true;

				// For a buy, the item's Profit goes into BracketStopLoss and its StopLoss into
				// BracketProfit. For a sell, each goes into the field of the same name.
				// UpdateBulkOrder reverses this mapping. Futures orders get a zero for the second
				// field.
				var advOrder2 = order as IBracketOrder;
				if (advOrder2 != null)
				{
					if (bulkOrder.BuySellType == BuySellType.Buy)
					{
						advOrder2.BracketStopLoss = bulkOrder.Profit;
						if (productType == ProductType.Futures)
						{
							advOrder2.BracketProfit = 0;
						}
						else
						{
							advOrder2.BracketProfit = bulkOrder.StopLoss.HasValue && bulkOrder.StopLoss.ToString().Split('.')[0].Length <= 15 ? bulkOrder.StopLoss : 0;
						}
					}
					else
					{
						advOrder2.BracketProfit = bulkOrder.Profit;
						if (productType == ProductType.Futures)
						{
							advOrder2.BracketStopLoss = 0;
						}
						else
						{
							advOrder2.BracketStopLoss = bulkOrder.StopLoss.ToString().Split('.')[0].Length <= 15 ? bulkOrder.StopLoss : 0;
						}
					}

					advOrder2.BracketStoplossTrigger = bulkOrder.RANTrailingStopLoss.HasValue && bulkOrder.RANTrailingStopLoss.ToString().Split('.')[0].Length <= 15 ? bulkOrder.RANTrailingStopLoss.Value : 0;

					// Only BracketTSL orders get trailing settings. The strategy is Case1 when the
					// trailing price is non-zero, and None otherwise.
					switch (order.AdvOrderType)
					{
						case AdvOrderType.Bracket:
						case AdvOrderType.Cover:
							break;
						case AdvOrderType.BracketTSL:
							IBracketTSLOrder bracketTSLOrder = (order as IBracketTSLOrder);
							if (bracketTSLOrder != null)
							{
								bracketTSLOrder.TrailingStatergy = bulkOrder.RANTrailingPrice.HasValue && bulkOrder.RANTrailingPrice.Value != 0 ? TSLStatergy.Case1 : TSLStatergy.None;
								bracketTSLOrder.TrailingStatergyValue = bulkOrder.RANTrailingPrice.HasValue && bulkOrder.RANTrailingPrice.Value.ToString().Split('.')[0].Length <= 15 ? bulkOrder.RANTrailingPrice.Value : 0;
							}
							break;
						default:
							break;
					}
				}
			}
			catch (Exception ex)
			{
				GeneralLog.Write(GeneralEvents.Reference, ResourceHandler.GetMessage(5388), ex);
			}

			return order;
		}

		/// <summary>
		/// Extension that writes the order's current values back onto the bulk item. It then stores
		/// a clone of the order in APBOrder, so later changes to the order do not reach the item
		/// through that reference.
		/// </summary>
		public static void UpdateBulkOrder(this BulkOrderItemNew bulkOrd, IOrder order)
		{
			try
			{
				bulkOrd.ParentOrderUID = order.UID;
				bulkOrd.RequestedUID = order.RequestedUID;
				bulkOrd.GoodTillDays = order.GoodTillDays;
				// Only GoodTillDays and GoodTillDate validities keep an expiry date. It is parsed
				// back from the string form that GetOrder wrote. For any other validity the date
				// is cleared.
				if (order.Validity == OrderValidity.GoodTillDays || order.Validity == OrderValidity.GoodTillDate)
				{
					bulkOrd.ExpiryDate = Convert.ToDateTime(order.ExpiryDate);
				}
				else
				{
					bulkOrd.ExpiryDate = null;
				}

				bulkOrd.Price = order.Price;
				bulkOrd.TriggerPrice = order.TriggerPrice;
				bulkOrd.OrderType = OrderType.Normal;
				bulkOrd.DisclosedQuantity = order.DisclosedQuantity;
				bulkOrd.OrderTradeType = order.OrderTradeType;
				bulkOrd.SecurityId = order.SecurityId;
				bulkOrd.Validity = order.Validity;
				bulkOrd.AdvOrderType = order.AdvOrderType;
				bulkOrd.Exchange = order.Exchange;
				bulkOrd.Product = order.Product;
				bulkOrd.Symbol = order.Symbol;

				// Undoes the buy and sell swap made in GetOrder, and turns a missing bracket value
				// into 0. Bracket and Cover orders clear the trailing fields. Orders that are not
				// bracket orders clear every bracket and trailing field.
				switch (order.AdvOrderType)
				{
					case AdvOrderType.Bracket:
					case AdvOrderType.Cover:
						if (order is IBracketOrder bracketOrder)
						{
							bulkOrd.StopLoss = bulkOrd.BuySellType != BuySellType.Buy ? (bracketOrder.BracketStopLoss.HasValue ? bracketOrder.BracketStopLoss : new decimal?(0)) : (bracketOrder.BracketProfit.HasValue ? bracketOrder.BracketProfit : new decimal?(0));
							bulkOrd.Profit = bulkOrd.BuySellType != BuySellType.Buy ? (bracketOrder.BracketProfit.HasValue ? bracketOrder.BracketProfit : new decimal?(0)) : (bracketOrder.BracketStopLoss.HasValue ? bracketOrder.BracketStopLoss : new decimal?(0));
							bulkOrd.RANTrailingStopLoss = bracketOrder.BracketStoplossTrigger;
						}
						bulkOrd.RANTrailingPrice = null;
						bulkOrd.RANTrailingTSLType = TSLStatergy.None;
						break;

					case AdvOrderType.BracketTSL:
						if (order is IBracketTSLOrder bracketTSLOrder)
						{
							bulkOrd.RANTrailingPrice = bracketTSLOrder.TrailingStatergyValue;
							bulkOrd.RANTrailingTSLType = bracketTSLOrder.TrailingStatergy;
							bulkOrd.StopLoss = bulkOrd.BuySellType != BuySellType.Buy ? (bracketTSLOrder.BracketStopLoss.HasValue ? bracketTSLOrder.BracketStopLoss : new decimal?(0)) : (bracketTSLOrder.BracketProfit.HasValue ? bracketTSLOrder.BracketProfit : new decimal?(0));
							bulkOrd.Profit = bulkOrd.BuySellType != BuySellType.Buy ? (bracketTSLOrder.BracketProfit.HasValue ? bracketTSLOrder.BracketProfit : new decimal?(0)) : (bracketTSLOrder.BracketStopLoss.HasValue ? bracketTSLOrder.BracketStopLoss : new decimal?(0));
							bulkOrd.RANTrailingStopLoss = bracketTSLOrder.BracketStoplossTrigger;
						}
						break;

					default:
						bulkOrd.StopLoss = bulkOrd.Profit = bulkOrd.RANTrailingStopLoss = null;
						bulkOrd.RANTrailingPrice = null;
						bulkOrd.RANTrailingTSLType = TSLStatergy.None;
						break;
				}
				bulkOrd.SLFlag = true;
				bulkOrd.IsDisclosedQuantity = true;
				// These flags are set on the order before Clone, so the stored copy carries them
				// too.
				order.IsDisclosedQuantity = false;
				order.IsOffline = true;
				bulkOrd.APBOrder = order.Clone() as IOrder;
			}
			catch (Exception ex)
			{
				GeneralLog.Write(GeneralEvents.Reference, ResourceHandler.GetMessage(5457), ex);
			}
		}

		#endregion Public Methods

		#region Private Methods

		/// <summary>
		/// Fills ISIN, scrip and instrument names, strike, option type and series from the scrip
		/// master for the four exchange pairs listed. Other exchanges, and orders with a blank
		/// symbol, are left unchanged. When the lookup does not return the expected master type,
		/// the names are filled from a resource message for that exchange group. Errors are logged
		/// and not rethrown, so GetOrder goes on.
		/// </summary>
		private static void CheckFOScrip(IOrder order)
		{
			try
			{
				if (!string.IsNullOrWhiteSpace(order.Symbol))
				{
					object scripInfo = ScripMasters.GetScripMasterKey(order.Exchange.ToString(), order.SecurityId);

					switch (order.Exchange)
					{
						case Pelralix.TradeTiger.Global.Exchange.NseCash:
						case Pelralix.TradeTiger.Global.Exchange.BseCash:

							var cashScripInfo = scripInfo as CashScripMaster;
							if (cashScripInfo != null)
							{
								order.ScripName = order.InstrumentName = string.IsNullOrWhiteSpace(cashScripInfo.ISIN) ? ResourceHandler.GetMessage(5540) : cashScripInfo.ISIN;
							}
							else
							{
								order.ScripName = order.InstrumentName = ResourceHandler.GetMessage(5540);
							}
							break;

						case Pelralix.TradeTiger.Global.Exchange.NseDerivatives:
						case Pelralix.TradeTiger.Global.Exchange.BseDerivatives:
							var derScripInfo = scripInfo as DerScripMaster;
							if (derScripInfo != null)
							{
								order.ISIN = order.ScripName = order.InstrumentName = derScripInfo.ISIN;
								order.StrikePrice = derScripInfo.StrikePrice;
								order.OptionType = derScripInfo.OptionType;
								order.Series = derScripInfo.Series;
							}
							else
							{
								order.ISIN = order.InstrumentName = ResourceHandler.GetMessage(4628);
							}
							break;

						case Pelralix.TradeTiger.Global.Exchange.NseCommodities:
						case Pelralix.TradeTiger.Global.Exchange.BseCommodities:
							var comScripInfo = scripInfo as CommScripMaster;
							if (comScripInfo != null)
							{
								order.StrikePrice = comScripInfo.StrikePrice;
								order.ScripName = order.InstrumentName = comScripInfo.InstrumentName;
								order.ISIN = comScripInfo.ISIN;
								order.OptionType = comScripInfo.OptionType;
								order.Series = comScripInfo.Series;
							}
							else
							{
								order.ScripName = order.InstrumentName = ResourceHandler.GetMessage(4623);
							}
							break;

						case Pelralix.TradeTiger.Global.Exchange.NseCurrency:
						case Pelralix.TradeTiger.Global.Exchange.BseCurrency:
							var curScripInfo = scripInfo as CurrencyScripMaster;
							if (curScripInfo != null)
							{
								order.ISIN = curScripInfo.ISIN;
								// For BseCurrency the instrument name comes from message 4628
								// rather than from the scrip master, while the scrip name always
								// uses the master's InstrumentName.
								order.InstrumentName = (order.Exchange == Pelralix.TradeTiger.Global.Exchange.BseCurrency) ? ResourceHandler.GetMessage(4628) : curScripInfo.InstrumentName;
								order.ScripName = curScripInfo.InstrumentName;
								order.OptionType = curScripInfo.OptionType;
								order.Series = curScripInfo.Series;
								order.StrikePrice = curScripInfo.StrikePrice;
							}
							else
							{
								order.ISIN = order.ScripName = order.InstrumentName = ResourceHandler.GetMessage(5545);
							}
							break;
					}
				}
			}
			catch (Exception ex)
			{
				GeneralLog.Write(GeneralEvents.Reference, ResourceHandler.GetMessage(5552), ex);
			}
		}

		#endregion Private Methods

		#endregion Functions
	}
}
