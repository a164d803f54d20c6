/*
 * Turns the ticked rows of the order table into a bulk order request for the commodity screen.
 * From the current product view, the method first fills the report header and picks an exchange
 * code, a product code and a suffix. The suffix then sets both the price scaling and the
 * per-segment branch taken for each row. Each row that passes the status, client or branch, and
 * quantity checks becomes one item, added to both the request's order list and the caller's list.
 * The method also writes instance state: productView is rewritten for each row, lastOrderReference
 * ends holding the last built row's reference, and isDuplicateFound is set once a generated client
 * order id is already being tracked.
 */
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.BulkOrder
{
	public partial class BulkOrderComposer : UserControl
	{
		/// <summary>
		/// Builds the bulk order request from the ticked grid rows. Rows that fail a check are
		/// skipped silently, and any exception is shown in a message box, so the request may hold
		/// only the orders built before the failure; isValidRequest is then set to false.
		/// </summary>
		private void ConvertDataTableDataToRequest(BulkOrderRequestCommodity requestParam, OrderReportHeader productOrderReportHeader, ref List<BulkorderItemComm> productBulkOrderList, ref bool isValidRequest)
		{
			try
			{
				// The view is captured once because the loop below overwrites productView with its
				// upper-cased, trimmed form; the segment used inside the loop comes from this
				// snapshot, not from the rewritten field.
				string productName = Convert.ToString(this.productView);
				productOrderReportHeader.SessionId = Constants.SessionID.ToString(CultureInfo.InvariantCulture);
				productOrderReportHeader.VersionNo = string.Empty;
				productOrderReportHeader.UserName = "TBA";
				productOrderReportHeader.ProductId = "TBA";
				productOrderReportHeader.IsRefundAllowedStatus = "TBA";
				productOrderReportHeader.Remarks = string.Empty;
				requestParam.Header = productOrderReportHeader;

				string headerExchange = null;
				string headerProduct = null;
				string headerSuffix = null;
				// Each view code, alone or with its aliases, maps to an exchange, a product and a
				// suffix, and VersionNo becomes exchange followed by suffix. For example, "718" or
				// "4454" gives exchange "1801" and suffix "4454", so VersionNo is "18014454". Four
				// groups also set requestParam.ProductId.
				switch (this.productView.ToUpper())
				{
					case "693":
					case "832":
						headerExchange = 1800.ToString();
						headerProduct = "832";
						headerSuffix = "832";
						break;
					case "718":
					case "4454":
						headerExchange = 1801.ToString();
						headerProduct = "4454";
						headerSuffix = "4454";
						break;
					case "700":
					case "837":
						headerExchange = 1802.ToString();
						headerProduct = "837";
						headerSuffix = "837";
						break;
					case "707":
					case "4737":
						headerExchange = 1803.ToString();
						headerProduct = "4737";
						headerSuffix = "4737";
						break;
					case "796":
					case "5192":
						requestParam.ProductId = "785";
						headerExchange = 1804.ToString();
						headerProduct = "5192";
						headerSuffix = "5192";
						break;
					case "744":
					case "5719":
						requestParam.ProductId = "729";
						headerExchange = 1805.ToString();
						headerProduct = "5719";
						headerSuffix = "5719";
						break;
					// In this group and the next, the product code differs from the suffix.
					// VersionNo uses the suffix, so "3325" gives "18062027", not "180617475".
					case "755":
					case "3325":
					case "2027":
						requestParam.ProductId = "755";
						headerExchange = 1806.ToString();
						headerProduct = "17475";
						headerSuffix = "2027";
						break;
					case "770":
					case "2107":
						requestParam.ProductId = "770";
						headerExchange = 1807.ToString();
						headerProduct = "17488";
						headerSuffix = "2107";
						break;
				}
				// headerProduct stays null only when no case matched. The header then keeps the
				// empty VersionNo set above, and its exchange and product names are left
				// untouched.
				if (headerProduct != null)
				{
					productOrderReportHeader.ExchangeName = headerExchange;
					productOrderReportHeader.ProductName = headerProduct;
					productOrderReportHeader.VersionNo = string.Concat(headerExchange, headerSuffix);
				}

				for (int i = 0; i < this.dtOrders.Rows.Count; i++)
				{
					DataRow row = this.dtOrders.Rows[i];
					if (!Convert.ToBoolean(row["TxtStatus"]))
					{
						continue;
					}
					string text = Convert.ToString(row["ClientID"]);
					string text2 = Convert.ToString(row["Branch"]);
					// Only dealers are checked here. A non-empty client id must be valid, and the
					// branch is checked only when the client id is empty, so an empty client id
					// with an empty branch still passes.
					if (Utility.GetUserType() == Constants.User.Dealer)
					{
						if (!string.IsNullOrEmpty(text))
						{
							if (!Utility.IsValidClientId(text))
							{
								continue;
							}
						}
						else if (!string.IsNullOrEmpty(text2) && !Utility.IsValidBranch(text2))
						{
							continue;
						}
					}
					// The quantity is parsed as a whole number through its text form. Zero or
					// negative quantities skip the row, while text that is not a whole number
					// throws and ends the whole conversion in the catch block.
					if (Convert.ToInt64(Convert.ToString(row["Qty"])) <= 0L)
					{
						continue;
					}

					BulkorderItemComm bulkOrderItem = new BulkorderItemComm();
					bulkOrderItem.ExchangeName = Convert.ToString(row["209"]);
					bulkOrderItem.TransactionType = Convert.ToString(row["226"]);
					bulkOrderItem.ProductType = Convert.ToString(row["469"]);
					bulkOrderItem.ClientId = text;
					bulkOrderItem.Branch = text2;
					this.productView = productName.ToUpper().Trim();
					bulkOrderItem.Symbol = Convert.ToString(row["TxnType"]);

					// When a header case matched, the segment is its suffix; otherwise it is the
					// upper-cased product name. Both the price scaling and the instrument switch
					// below key on this value.
					string segment = headerSuffix ?? productName.ToUpper();
					double priceMultiplier;
					// Prices are sent as scaled numbers. With segment "4454", a price of 12.5
					// becomes "1250"; with "2027" or "2107", it becomes "125000". The text is
					// formatted with the current culture.
					switch (segment)
					{
						case "2027":
						case "2107":
							priceMultiplier = 10000.0;
							break;
						default:
							priceMultiplier = 100.0;
							break;
					}
					// Symbol keeps only the text before the first space of TxnType. The derivative
					// and currency branches below read the second space-separated token as the
					// expiry.
					bulkOrderItem.Symbol = bulkOrderItem.Symbol.Split(new char[] { ' ' })[0];
					double num = Convert.ToDouble(Convert.ToString(row["Price"])) * priceMultiplier;
					bulkOrderItem.Price = num.ToString();
					// The trigger price uses the same multiplier as the price, so both stay in the
					// same units.
					double num2 = Convert.ToDouble(Convert.ToString(row["TriggerPrice"])) * priceMultiplier;
					bulkOrderItem.TriggerPrice = num2.ToString();
					// The disclosed quantity is a count, not a price, so it goes unscaled.
					double num3 = Convert.ToDouble(Convert.ToString(row["DiscQty"]));
					bulkOrderItem.DiscQty = num3.ToString();

					// The order-type column is matched after upper-casing. An unmatched code
					// leaves OrderType and OrderSubType as the new item holds them, and two of the
					// codes also set the sub type.
					switch (Convert.ToString(row["Ot"]).ToUpper())
					{
						case "2730":
							bulkOrderItem.OrderType = Constants.OrderTradeType.Regular.ToString();
							break;
						case "2737":
							bulkOrderItem.OrderSubType = "17575";
							bulkOrderItem.OrderType = Constants.OrderTradeType.Regular.ToString();
							break;
						case "14362":
						case "17501":
							bulkOrderItem.OrderType = Constants.OrderTradeType.GoodTillCancel.ToString();
							break;
						case "823":
							bulkOrderItem.OrderType = Constants.OrderTradeType.AfterMarket.ToString();
							break;
						case "2923":
							bulkOrderItem.OrderSubType = "17575";
							bulkOrderItem.OrderType = Constants.OrderTradeType.AfterMarket.ToString();
							break;
						case "14404":
						case "17524":
							bulkOrderItem.OrderType = Constants.OrderTradeType.EndOfSession.ToString();
							break;
						case "17549":
						case "9175":
						case "6438":
						case "17568":
							bulkOrderItem.OrderType = Constants.OrderTradeType.GoodTillDate.ToString();
							break;
					}

					// The quantity is parsed again and written back as integer text, so "010" is
					// sent as "10".
					bulkOrderItem.Qty = Convert.ToInt64(Convert.ToString(row["Qty"])).ToString();
					this.lastOrderReference = Convert.ToString(row["SystemOrderId"]).ToUpper();
					bulkOrderItem.OrderReference = this.lastOrderReference;
					// A reference equal to "TBA" replaces both the reference number and the
					// trigger price with fixed text, discarding the scaled trigger price set
					// above; any other reference takes its number from the Rf column.
					if (this.lastOrderReference.ToUpper().Equals("TBA"))
					{
						bulkOrderItem.OrderRefNumber = "803";
						bulkOrderItem.TriggerPrice = "803";
					}
					else
					{
						bulkOrderItem.OrderRefNumber = Convert.ToString(row["Rf"]);
					}
					bulkOrderItem.BranchId = Convert.ToString(row["BranchId"]);

					// This switch fills the instrument fields for each segment. A segment with no
					// case here leaves those fields and Exchange as the item already holds them,
					// and Exchange is then covered by the fallback after the switch.
					switch (segment)
					{
						case "5192":
						{
							// The "as" cast means a lookup that returns null or another type skips
							// this whole block, leaving the item without expiry, instrument,
							// strike or remark.
							CommScripMaster commScripMaster = Utility.GetScripFromRuntimeRepository("5192", bulkOrderItem.ScripName) as CommScripMaster;
							if (commScripMaster != null)
							{
								bulkOrderItem.ExchangeName = "785";
								bulkOrderItem.OrderSubType = "17582";
								// The expiry comes from the second space-separated token of
								// TxnType; a value with no space throws, and the catch block ends
								// the conversion.
								bulkOrderItem.ExpiryDate = Utility.FormatExpiryDate(Convert.ToString(row["TxnType"]).Split(new char[] { ' ' })[1], "17589");
								bulkOrderItem.InstrumentName = commScripMaster.InstrumentName;
								// Three instrument names get fixed strike and option text. Any
								// other instrument sends the strike multiplied by 100 as a float,
								// so 42.5 becomes "4250".
								if (commScripMaster.InstrumentName == "2634" || commScripMaster.InstrumentName == "17608" || commScripMaster.InstrumentName == "3427")
								{
									bulkOrderItem.StrikePrice = "17613";
									bulkOrderItem.OptionType = "17618";
								}
								else
								{
									float strikePrice = commScripMaster.StrikePrice * 100f;
									bulkOrderItem.StrikePrice = strikePrice.ToString();
									bulkOrderItem.OptionType = commScripMaster.OptionType;
								}
								// Every branch follows this pattern: selection "952" takes the
								// exchange configured for the segment, and any other selection
								// takes the row's Exchange column.
								if (bulkOrderItem.ExchangeSelection.ToUpper() == "952")
								{
									bulkOrderItem.Exchange = Utility.GetPrimaryCommodityExchange();
								}
								else
								{
									bulkOrderItem.Exchange = Convert.ToString(row["Exchange"]);
								}
								bulkOrderItem.Remark = "17623";
							}
							break;
						}
						case "5719":
						{
							// This branch mirrors the one above with a different segment code.
							// Here only one instrument name gets the fixed values, the other path
							// also replaces InstrumentName with fixed text, and the secondary
							// commodity exchange is used.
							CommScripMaster commScripMaster2 = Utility.GetScripFromRuntimeRepository("5719", bulkOrderItem.ScripName) as CommScripMaster;
							if (commScripMaster2 != null)
							{
								bulkOrderItem.OrderSubType = "17582";
								bulkOrderItem.ExchangeName = "729";
								bulkOrderItem.ExpiryDate = Utility.FormatExpiryDate(Convert.ToString(row["TxnType"]).Split(new char[] { ' ' })[1], "11613");
								bulkOrderItem.InstrumentName = commScripMaster2.InstrumentName;
								if (commScripMaster2.InstrumentName == "2634")
								{
									bulkOrderItem.StrikePrice = "17613";
									bulkOrderItem.OptionType = "17618";
								}
								else
								{
									bulkOrderItem.InstrumentName = "17626";
									float strikePrice = commScripMaster2.StrikePrice * 100f;
									bulkOrderItem.StrikePrice = strikePrice.ToString();
									bulkOrderItem.OptionType = commScripMaster2.OptionType;
								}
								if (bulkOrderItem.ExchangeSelection.ToUpper() == "952")
								{
									bulkOrderItem.Exchange = Utility.GetSecondaryCommodityExchange();
								}
								else
								{
									bulkOrderItem.Exchange = Convert.ToString(row["Exchange"]);
								}
								bulkOrderItem.Remark = "17623";
							}
							break;
						}
						case "4454":
						{
							// A direct cast is used here, unlike the "as" cast in the commodity
							// branches. When the option type matches "10074", fixed text is sent;
							// otherwise the strike is scaled by 100 in decimal arithmetic rather
							// than float.
							DerScripMaster derScripMaster = (DerScripMaster)Utility.GetScripFromRuntimeRepository("4454", bulkOrderItem.ScripName);
							bulkOrderItem.OrderSubType = "17582";
							bulkOrderItem.ExpiryDate = Utility.FormatExpiryDate(Convert.ToString(row["TxnType"]).Split(new char[] { ' ' })[1], "11613");
							bulkOrderItem.InstrumentName = derScripMaster.InstrumentName;
							if (derScripMaster.OptionType == "10074")
							{
								bulkOrderItem.OptionType = "17618";
								bulkOrderItem.StrikePrice = "17613";
							}
							else
							{
								bulkOrderItem.OptionType = derScripMaster.OptionType;
								decimal strikePrice = Convert.ToDecimal(derScripMaster.StrikePrice) * 100m;
								bulkOrderItem.StrikePrice = strikePrice.ToString("17631");
							}
							if (bulkOrderItem.ExchangeSelection.ToUpper() == "952")
							{
								bulkOrderItem.Exchange = Utility.GetPrimaryDerivativeExchange();
							}
							else
							{
								bulkOrderItem.Exchange = Convert.ToString(row["Exchange"]);
							}
							bulkOrderItem.Remark = "17623";
							break;
						}
						case "4737":
						{
							DerScripMaster derScripMaster2 = (DerScripMaster)Utility.GetScripFromRuntimeRepository("4737", bulkOrderItem.ScripName);
							bulkOrderItem.OrderSubType = "17582";
							// This segment formats its expiry with ConvertExpiryDate rather than
							// FormatExpiryDate, and it scales the strike as a float.
							bulkOrderItem.ExpiryDate = Utility.ConvertExpiryDate(Convert.ToString(row["TxnType"]).Split(new char[] { ' ' })[1], "17589");
							bulkOrderItem.InstrumentName = derScripMaster2.InstrumentName;
							if (derScripMaster2.OptionType == "10074")
							{
								bulkOrderItem.OptionType = "17618";
								bulkOrderItem.StrikePrice = "17613";
							}
							else
							{
								bulkOrderItem.OptionType = derScripMaster2.OptionType;
								float strikePrice = derScripMaster2.StrikePrice * 100f;
								bulkOrderItem.StrikePrice = strikePrice.ToString();
							}
							if (bulkOrderItem.ExchangeSelection.ToUpper() == "952")
							{
								bulkOrderItem.Exchange = Utility.GetSecondaryDerivativeExchange();
							}
							else
							{
								bulkOrderItem.Exchange = Convert.ToString(row["Exchange"]);
							}
							bulkOrderItem.Remark = "17623";
							break;
						}
						case "693":
						case "832":
							// Equity orders carry no expiry, instrument, option or strike, so
							// these fields are sent as empty strings.
							bulkOrderItem.ExpiryDate = string.Empty;
							bulkOrderItem.InstrumentName = string.Empty;
							bulkOrderItem.OptionType = string.Empty;
							bulkOrderItem.StrikePrice = string.Empty;
							if (bulkOrderItem.ExchangeSelection.ToUpper() == "952")
							{
								bulkOrderItem.Exchange = Utility.GetPrimaryEquityExchange();
							}
							else
							{
								bulkOrderItem.Exchange = Convert.ToString(row["Exchange"]);
							}
							// The remark depends on whether the NSE market is closed at the moment
							// of conversion.
							if (MarketData.MarketStatus[Constants.ExCode.NSE] == Constants.Status.Closed)
							{
								bulkOrderItem.Remark = "17634";
							}
							else
							{
								bulkOrderItem.Remark = "17623";
							}
							break;
						case "700":
						case "837":
							bulkOrderItem.ExpiryDate = string.Empty;
							bulkOrderItem.InstrumentName = string.Empty;
							bulkOrderItem.OptionType = string.Empty;
							bulkOrderItem.StrikePrice = string.Empty;
							if (bulkOrderItem.ExchangeSelection.ToUpper() == "952")
							{
								bulkOrderItem.Exchange = Utility.GetSecondaryEquityExchange();
							}
							else
							{
								bulkOrderItem.Exchange = Convert.ToString(row["Exchange"]);
							}
							// Same as the branch above, but keyed on BSE status and the secondary
							// equity exchange.
							if (MarketData.MarketStatus[Constants.ExCode.BSE] == Constants.Status.Closed)
							{
								bulkOrderItem.Remark = "17634";
							}
							else
							{
								bulkOrderItem.Remark = "17623";
							}
							break;
						case "2027":
						{
							CurrencyScripMaster currencyScripMaster = (CurrencyScripMaster)Utility.GetScripFromRuntimeRepository("2027", bulkOrderItem.ScripName);
							bulkOrderItem.OrderSubType = "17582";
							bulkOrderItem.InstrumentName = currencyScripMaster.InstrumentName;
							// Only two instrument types fill the expiry, option and strike. Any
							// other type leaves them unset, and the strike is scaled by the
							// currency multiplier rather than by 100.
							if (currencyScripMaster.InstrumentType == "17637")
							{
								bulkOrderItem.ExpiryDate = Utility.FormatExpiryDate(Convert.ToString(row["TxnType"]).Split(new char[] { ' ' })[1], "11613");
								bulkOrderItem.OptionType = "17618";
								bulkOrderItem.StrikePrice = "17613";
							}
							else if (currencyScripMaster.InstrumentType == "17650")
							{
								bulkOrderItem.ExpiryDate = Utility.FormatExpiryDate(Convert.ToString(row["TxnType"]).Split(new char[] { ' ' })[1], "11613");
								bulkOrderItem.OptionType = currencyScripMaster.OptionType;
								float strikePrice = currencyScripMaster.StrikePrice * Constants.CurrStrikePriceMultiplier;
								bulkOrderItem.StrikePrice = strikePrice.ToString();
							}
							if (bulkOrderItem.ExchangeSelection.ToUpper() == "952")
							{
								bulkOrderItem.Exchange = Utility.GetPrimaryCurrencyExchange();
							}
							else
							{
								bulkOrderItem.Exchange = Convert.ToString(row["Exchange"]);
							}
							bulkOrderItem.Remark = "17623";
							break;
						}
						case "2107":
						{
							CurrencyScripMaster currencyScripMaster2 = (CurrencyScripMaster)Utility.GetScripFromRuntimeRepository("2107", bulkOrderItem.ScripName);
							bulkOrderItem.OrderSubType = "17582";
							bulkOrderItem.InstrumentName = currencyScripMaster2.InstrumentName;
							// Unlike the branch above, this one chooses on OptionType rather than
							// InstrumentType, and an unmatched option type likewise leaves the
							// expiry, option and strike unset.
							if (currencyScripMaster2.OptionType == "10074")
							{
								bulkOrderItem.ExpiryDate = Utility.FormatExpiryDate(Convert.ToString(row["TxnType"]).Split(new char[] { ' ' })[1], "11613");
								bulkOrderItem.OptionType = "17618";
								bulkOrderItem.StrikePrice = "17613";
							}
							else if (currencyScripMaster2.OptionType == "17663")
							{
								bulkOrderItem.ExpiryDate = Utility.FormatExpiryDate(Convert.ToString(row["TxnType"]).Split(new char[] { ' ' })[1], "11613");
								bulkOrderItem.OptionType = currencyScripMaster2.OptionType;
								float strikePrice = currencyScripMaster2.StrikePrice * Constants.CurrStrikePriceMultiplier;
								bulkOrderItem.StrikePrice = strikePrice.ToString();
							}
							if (bulkOrderItem.ExchangeSelection.ToUpper() == "952")
							{
								bulkOrderItem.Exchange = Utility.GetSecondaryCurrencyExchange();
							}
							else
							{
								bulkOrderItem.Exchange = Convert.ToString(row["Exchange"]);
							}
							bulkOrderItem.Remark = "17623";
							break;
						}
					}

					// This fallback covers both segments that never set Exchange and rows whose
					// Exchange column is empty.
					if (string.IsNullOrEmpty(bulkOrderItem.Exchange))
					{
						bulkOrderItem.Exchange = "17670";
					}
					bulkOrderItem.Source = "17670";
					bulkOrderItem.Session = "15816";
					// A fresh id is generated for every item; the duplicate check below compares
					// against it.
					bulkOrderItem.ClientOrderId = Utility.GetUniqueOrderId();
					// Only these three user types get an authentication mode; any other type
					// leaves the field as created.
					switch (Utility.GetUserType())
					{
						case Constants.User.Employee:
							bulkOrderItem.AuthenticationMode = "TBA";
							break;
						case Constants.User.Dealer:
							bulkOrderItem.AuthenticationMode = "15851";
							break;
						case Constants.User.Partner:
							bulkOrderItem.AuthenticationMode = "15848";
							break;
					}
					bulkOrderItem.ProductId = Constants.ProductId;
					bulkOrderItem.BusinessUnit = "TBA";
					// Validity is read from the ScripToken column, and an empty value falls back
					// to "11430".
					bulkOrderItem.Validity = Convert.ToString(row["ScripToken"]);
					if (string.IsNullOrEmpty(bulkOrderItem.Validity))
					{
						bulkOrderItem.Validity = "11430";
					}
					// For these two validity codes, the validity date comes from the row's
					// ExpiryDate column, parsed with the current culture and joined as
					// day-month-year without zero padding, so the fifth day of the third month
					// starts "5-3-". Every other code sends an empty date.
					if (bulkOrderItem.Validity == "2455" || bulkOrderItem.Validity.ToUpper() == "2268".ToUpperInvariant())
					{
						DateTime dateTime = Convert.ToDateTime(Convert.ToString(row["ExpiryDate"]));
						bulkOrderItem.ValidityDate = string.Concat(new string[]
						{
							dateTime.Day.ToString(),
							"-",
							dateTime.Month.ToString(),
							"-",
							dateTime.Year.ToString()
						});
					}
					else
					{
						bulkOrderItem.ValidityDate = string.Empty;
					}
					bulkOrderItem.ClientPassword = Convert.ToString(row["ClientPassword"]);
					// The item goes into both lists so the caller's list matches the request's
					// orders.
					requestParam.Orders.Add(bulkOrderItem);
					productBulkOrderList.Add(bulkOrderItem);
					// The scan runs only while both tracking objects exist and no duplicate has
					// been found yet. Once the flag is set, later rows skip the lookup, and
					// nothing in this method clears the flag.
					if (this.orderTrackingView != null && this.orderTrackingList != null && !this.isDuplicateFound)
					{
						if (Enumerable.Count<OrderInfo>(Enumerable.Where<OrderInfo>((IEnumerable<OrderInfo>)this.orderTrackingList, (OrderInfo x) => x.ClientOrderId.Equals(bulkOrderItem.ClientOrderId))) > 0)
						{
							this.isDuplicateFound = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Orders added before the failure stay in both lists; only the flag tells the
				// caller the request is incomplete.
				isValidRequest = false;
				this.ShowBox(ex.ToString());
			}
		}
	}
}
