/*
 * Builds the tagged text form of an order confirmation from the order's own properties and the
 * current connection. ToString chooses the output: Send, CancelOrder and special external orders
 * use GetSetParams, and most others use GetMessage. GetMessage writes its segments in a fixed
 * order and calls GetTimeStamp for the price segment and GetLogOutSpacePad for the user-identity
 * segment. Building has side effects: GetMessage sets IsExchangeRecieved, and GetLogOutSpacePad
 * can overwrite LogoutSpace, MessageSpace and SpaceString. Each builder catches its own
 * exceptions, logs them and returns an empty string.
 */
namespace Pelralix.TradeTiger.Global {
	#region Using

	using System;
	using System.Text;

	#endregion

	public partial class OrderConfirmationMessage {
		/// <summary>
		/// Builds the status segment with the last traded price, then yesterday's close when it is
		/// positive. GetMessage passes in Symbol. Symbols in the fixed list have their prices
		/// passed through Constants.EncodeForXML, and all others have their prices parsed to float
		/// and printed again.
		/// </summary>
		private string GetTimeStamp(string strDateTime) {
			StringBuilder objStrBuilder;
			string strRetValue;

			try {
				objStrBuilder = new StringBuilder();
				// Uppercasing first makes the symbol match against the list case-insensitive.
				strDateTime = strDateTime.ToUpper();
				if (strDateTime != null
					&& (strDateTime == "SYMBOL1" || strDateTime == "SYMBOL2" || strDateTime == "SYMBOL3"
						|| strDateTime == "SYMBOL4" || strDateTime == "SYMBOL5" || strDateTime == "SYMBOL6")) {
					// Market orders get only the status words and no LTP value.
					if (OrderPriceType == Constants.OrderPriceType.Market) {
						objStrBuilder.Append("<STATUS>Awaiting Execution. ");
					} else {
						objStrBuilder.Append("<STATUS>Awaiting Execution. LTP=");
						objStrBuilder.Append(Constants.EncodeForXML("strTranslatedLTP", LastTradedPrice));
						objStrBuilder.Append(" </STATUS>");
					}
					// The close is written only when it parses to more than zero, so a zero or
					// negative close adds nothing.
					if (PreviousClosingPrice.ToFloat() > 0) {
						objStrBuilder.Append("<YESTERDAYS_CLOSE>");
						objStrBuilder.Append(Constants.EncodeForXML("strTranslatedLTP", PreviousClosingPrice));
						objStrBuilder.Append("</YESTERDAYS_CLOSE>");
					}
				} else {
					if (OrderPriceType == Constants.OrderPriceType.Market) {
						// IsRequireMarketData only adds the waiting-for-quote words to the market
						// status.
						objStrBuilder.Append("<STATUS>Awaiting Execution. ").Append(IsRequireMarketData ? "Waiting For Market Quote." : "");
					} else {
						// The price goes through a float round trip, so its text can change:
						// assuming ToFloat parses "101.50" as a number, the output is "101.5".
						float lastTradedPrice = LastTradedPrice.ToFloat();
						objStrBuilder.Append("<STATUS>Awaiting Execution. LTP=");
						objStrBuilder.Append(lastTradedPrice.ToString());
						objStrBuilder.Append(" </STATUS>");
					}

					if (PreviousClosingPrice.ToFloat() > 0) {
						float previousClosingPrice = PreviousClosingPrice.ToFloat();
						objStrBuilder.Append("<YESTERDAYS_CLOSE>");
						objStrBuilder.Append(previousClosingPrice.ToString());
						objStrBuilder.Append("</YESTERDAYS_CLOSE>");
					}
				}

				strRetValue = objStrBuilder.ToString();
			} catch (Exception ex) {
				Logger.Logger.LogError(GeneralEvents.Reference, this, "Exception occured while constructing Timestamp Message. Error :" + ex.ToDescription() + ex.ToMessage());
				strRetValue = string.Empty;
			}
			return strRetValue;
		}

		/// <summary>
		/// Concatenates the whole confirmation in one fixed sequence. A culture prefix is added
		/// only for en-US and fa-IR, and any other culture gets none. strRetValue is reused as
		/// scratch space for the culture, then the instrument type, then the result.
		/// </summary>
		private string GetMessage() {
			StringBuilder objStrBuilder;
			string strRetValue;

			try {
				objStrBuilder = new StringBuilder();

				strRetValue = CultureManager.CurrentCulture.ToStr();
				if (strRetValue != null) {
					if (strRetValue == "en-US") {
						objStrBuilder.Append(Constants.CompanyName).Append(":EN");
					} else if (strRetValue == "fa-IR") {
						objStrBuilder.Append(Constants.CompanyName).Append(":FA");
					}
				}
				objStrBuilder.Append(Constants.CompanyName).Append(":<ACCOUNT_ID>").Append(AccountID).Append("</ACCOUNT_ID>");
				if (!String.IsNullOrEmpty(Symbol)) {
					objStrBuilder.Append("</TQ_SYMBOL>").Append("<TQ_SYMBOL>").Append(Symbol.ToString().ToUpper()).Append("</TQ_SYMBOL>");
				}
				objStrBuilder.Append("<ORDER_NO>").Append(OrderID.ToString()).Append("</ORDER_NO>");
				// Only the instrument types PE, AWAITING EXECUTE and OC add status words, and any
				// other value adds nothing here.
				if (!String.IsNullOrEmpty(InstrumentType)) {
					strRetValue = InstrumentType.ToUpper();
					switch (strRetValue) {
					case "PE":
						objStrBuilder.Append("Awaiting Execution");
						break;
					case "AWAITING EXECUTE":
						objStrBuilder.Append("Pending Execution");
						break;
					case "OC":
						objStrBuilder.Append("Order Confirmed");
						break;
					}
				}
				objStrBuilder.Append("</TQ_SPACE>").Append("<TQ_EXCHANGE>");
				// Each listed trade type writes its side term and sets IsExchangeRecieved: buy
				// kinds (B, BM, BMP) set C_YES, and sell kinds (S, SS, SM, SMP) set C_NO. A type
				// not listed adds no term and leaves the flag as it was.
				switch (OrderTradeType) {
				case Constants.OrderTradeType.B:
					if (ProdType == ProductType.EMF) {
						objStrBuilder.Append("Mutual Fund + ");
					} else {
						objStrBuilder.Append(Constants.C_ORDER_CONFIRMATION_TERM_BUY);
					}
					IsExchangeRecieved = Constants.C_YES;
					break;
				case Constants.OrderTradeType.S:
					if (ProdType == ProductType.EMF) {
						objStrBuilder.Append("Mutual Fund - ");
					} else {
						objStrBuilder.Append(Constants.C_ORDER_CONFIRMATION_TERM_SELL);
					}
					IsExchangeRecieved = Constants.C_NO;
					break;
				case Constants.OrderTradeType.SS:
					objStrBuilder.Append(Constants.C_ORDER_CONFIRMATION_TERM_SHORTSELL);
					IsExchangeRecieved = Constants.C_NO;
					break;
				case Constants.OrderTradeType.BM:
					// NIFTY, BANKNIFTY, or XX and XX- with an OC instrument type get the Nifty
					// rollover text, and any other symbol gets the plain rollover text. A null
					// Symbol throws here, and the catch turns the whole message into an empty
					// string.
					if (Symbol.ToUpper().Equals("NIFTY") || Symbol.ToUpper().Equals("BANKNIFTY")) {
						objStrBuilder.Append("strRollOverNiftyBuy").Append("</TQ_EXCHANGE>");
					} else if ((Symbol.ToUpper().Equals("XX") || Symbol.ToUpper().Equals("XX-")) && "OC".Equals(InstrumentType?.ToUpper())) {
						objStrBuilder.Append("strRollOverNiftyBuy").Append("</TQ_EXCHANGE>");
					} else {
						objStrBuilder.Append("strRollOverBuy").Append("</TQ_EXCHANGE>");
					}
					IsExchangeRecieved = Constants.C_YES;
					break;
				case Constants.OrderTradeType.SM:
					if (Symbol.ToUpper().Equals("NIFTY") || Symbol.ToUpper().Equals("BANKNIFTY")) {
						objStrBuilder.Append("strRollOverNiftySell").Append("</TQ_EXCHANGE>");
					} else if ((Symbol.ToUpper().Equals("XX") || Symbol.ToUpper().Equals("XX-")) && InstrumentType.ToUpper().Equals("OC")) {
						objStrBuilder.Append("strRollOverNiftySell").Append("</TQ_EXCHANGE>");
					} else {
						objStrBuilder.Append("strRollOverSell").Append("</TQ_EXCHANGE>");
					}
					IsExchangeRecieved = Constants.C_NO;
					break;
				case Constants.OrderTradeType.BMP:
					objStrBuilder.Append("strRollOverNiftyBuy").Append("</TQ_EXCHANGE>");
					IsExchangeRecieved = Constants.C_YES;
					break;
				case Constants.OrderTradeType.SMP:
					objStrBuilder.Append("strRollOverNiftySell").Append("</TQ_EXCHANGE>");
					IsExchangeRecieved = Constants.C_NO;
					break;
				}
				// SpaceString is written here, before GetLogOutSpacePad runs further down. A value
				// that the PowerBroker lookup assigns to it therefore appears only in messages
				// built later.
				objStrBuilder.Append("</TQ_SPACE>").Append("<TQ_SPACE>").Append(SpaceString).Append("</TQ_SPACE>");
				if (!String.IsNullOrEmpty(CustomerOrderValidityString)) {
					if (CustomerOrderValidityString != null) {
						objStrBuilder.Append("<ORDER_VALIDITY>").Append(CustomerOrderValidityString).Append("</TQ_SPACE>");
					}
				}
				objStrBuilder.Append("<TIME_STAMP>").Append(OrderTimeStamp).Append("</TIME_STAMP>");
				// The price segment from GetTimeStamp follows the raw order timestamp.
				objStrBuilder.Append(GetTimeStamp(Symbol));
				if (!String.IsNullOrEmpty(InstrumentType)) {
					strRetValue = InstrumentType.ToUpper();
					if (strRetValue == "AWAITING EXECUTE") {
						// The disclosed quantity and the released price are tested with ToInt but
						// written out as floats.
						if (DiscloseQty.ToInt() > 0) {
							float disclosedQuantity = DiscloseQty.ToFloat();
							objStrBuilder.Append("<TQ_LINETYPE>").Append(Convert.ToString(disclosedQuantity)).Append("</TQ_LINETYPE>");
						}
						if (RemainingAlertPrice.ToInt() > 0) {
							float remainingAlertPrice = RemainingAlertPrice.ToFloat();
							objStrBuilder.Append("<TQ_PRICE>Price Released for ").Append(remainingAlertPrice.ToString()).Append("</TQ_LINETYPE>");
						}
					} else if (strRetValue == "OC") {
						// The price, trigger and quantity block is written only for OC orders
						// whose price is above zero.
						if (OrderPrice.ToInt() > 0) {
							float limitPrice = OrderPrice.ToFloat();
							objStrBuilder.Append("<TQ_PRICE>").Append(limitPrice.ToString()).Append("</TQ_SPACE>");
							float triggerPrice = TriggerPrice.ToFloat();
							objStrBuilder.Append(" @ ").Append(triggerPrice.ToString()).Append("</TQ_PRICE>");
							// A null Quantity is replaced with "0" on the object itself, so the
							// change persists after this call.
							if (Quantity == null) {
								Quantity = "0";
							}
							float quantity = Quantity.ToFloat();
							// For example, Quantity "25" on a product other than BigTradePlus
							// gives " Qty: 25". Quantity "0", or any BigTradePlus order, gives "
							// Qty: -".
							if (ProdType != ProductType.BigTradePlus && quantity > 0f) {
								objStrBuilder.Append(" Qty: ").Append(Quantity.ToString()).Append("</TQ_PRICE>");
							} else {
								objStrBuilder.Append(" Qty: -").Append("</TQ_PRICE>");
							}
						}
					}
				}
				objStrBuilder.Append("<TQ_DBLINK1>");
				objStrBuilder.Append(GetLogOutSpacePad());
				objStrBuilder.Append("<TQ_DBLINK5>").Append(OrderClientTypeID).Append("</TQ_DBLINK5>");
				objStrBuilder.Append("<TQ_ACTION>").Append(TransactionType).Append("</TQ_ACTION>");
				strRetValue = objStrBuilder.ToString();
			} catch (Exception ex) {
				Logger.Logger.LogError(GeneralEvents.Reference, this, "Exception occured while constructing Timestamp Message. Error :" + ex.ToDescription() + ex.ToMessage());
				strRetValue = string.Empty;
			}
			return strRetValue;
		}

		/// <summary>
		/// Send, CancelOrder or a special external flag leads to GetSetParams. Otherwise, on the
		/// NFO exchange an empty TransactionType also leads to GetSetParams. Every remaining case
		/// uses GetMessage. A null ExchangeCode throws, so the method returns an empty string.
		/// </summary>
		public override string ToString() {
			try {
				string retString = string.Empty;
				// A null TransactionType is normalized on the object so the later Equals calls
				// cannot throw. After this step, empty and null are treated the same.
				if (TransactionType == null) {
					TransactionType = string.Empty;
				}
				if (TransactionType.Equals(nameof(Constants.OrderConfirmationTransactionType.Send)) || string.Compare(FlagExternalOrder, Constants.ORDER_IS_SPECIAL.ToString()) == 0 || TransactionType.Equals(nameof(Constants.OrderConfirmationTransactionType.CancelOrder))) {
					retString = GetSetParams();
				} else if (ExchangeCode.Equals(Constants.SYMBOLEXCHANGE_NFO)) {
					if (TransactionType.Equals(nameof(Constants.OrderConfirmationTransactionType.Send)) || string.Compare(FlagExternalOrder, Constants.ORDER_IS_SPECIAL.ToString()) == 0 || TransactionType.Equals(nameof(Constants.OrderConfirmationTransactionType.CancelOrder))) {
						retString = GetSetParams();
					} else if (String.IsNullOrEmpty(TransactionType)) {
						retString = GetSetParams();
					} else {
						retString = GetMessage();
					}
				} else {
					retString = GetMessage();
				}
				return retString.ToStr();
			} catch (Exception ex) {
				Logger.Logger.LogError(GeneralEvents.Reference, this, "Exception occured while constructing DSPlus Connect Success Response. Error :" + ex.ToDescription() + ex.ToMessage());
				return string.Empty;
			}
		}

		/// <summary>
		/// Writes three identity fields chosen by the connector's user type. A user type not listed
		/// here yields an empty string.
		/// </summary>
		private string GetLogOutSpacePad() {
			StringBuilder objStrBuilder;
			string strRetVal;

			try {
				objStrBuilder = new StringBuilder();
				switch (Connector.Instance.UserType) {
				case Constants.UserType.Normal:
					// If any of the three stored ids is missing, the logged-in user id fills both
					// space fields. The message field becomes that id plus the time as
					// HHmmssffffff, uppercased. For example, user ab12 at 09:05:07.123456 gives
					// AB12090507123456.
					if (string.IsNullOrEmpty(ClientCode) || string.IsNullOrEmpty(PowerBrokerID) || string.IsNullOrEmpty(DealerID)) {
						objStrBuilder.Append("<SPACE1>" + Connector.Instance.UserID + Constants.C_GET_LOGOUT_SPACE_PAD_SPACE);
						objStrBuilder.Append("<SPACE2>" + Connector.Instance.UserID + Constants.C_GET_LOGOUT_SPACE_PAD_SPACE);
						objStrBuilder.Append("<MESSAGE>" + (App.CONNECTOR.UserID + DateTime.Now.ToString("HHmmssffffff")).ToUpper());
					} else {
						objStrBuilder.Append("<SPACE1>" + ClientCode + Constants.C_GET_LOGOUT_SPACE_PAD_SPACE);
						objStrBuilder.Append("<SPACE2>" + PowerBrokerID + Constants.C_GET_LOGOUT_SPACE_PAD_SPACE);
						objStrBuilder.Append("<MESSAGE>" + DealerID.ToUpper());
					}
					break;
				case Constants.UserType.PowerBroker:
					// ClientCode is non-null inside this branch, so the IsNullOrEmpty checks on it
					// are true only for an empty string. When both lookups run, the client
					// lookup's MessageSpace replaces the power broker's.
					if (ClientCode != null) {
						if (string.IsNullOrEmpty(ClientCode) || string.IsNullOrEmpty(DealerID)) {
							AdminUserInfo objPowerBrokerConfig = App.CONNECTOR.GetRangedUserMap(PowerBrokerID);
							if (objPowerBrokerConfig != null) {
								LogoutSpace = objPowerBrokerConfig.bNLPBrokerType;
								MessageSpace = objPowerBrokerConfig.BNLPBrokerNameID;
							}
						}
						if (string.IsNullOrEmpty(PowerBrokerID) || string.IsNullOrEmpty(DealerID)) {
							AdminUserInfo objClientConfig = App.CONNECTOR.GetAdminUserInfo(ClientCode);
							if (objClientConfig != null) {
								SpaceString = objClientConfig.nNodeType;
								MessageSpace = objClientConfig.BNLPBrokerNameID;
							}
						}
						// The fields are written from the stored ids whether or not a lookup
						// succeeded. A null DealerID leaves the message field empty.
						objStrBuilder.Append("<SPACE1>" + ClientCode + Constants.C_GET_LOGOUT_SPACE_PAD_SPACE);
						objStrBuilder.Append("<SPACE2>" + PowerBrokerID + Constants.C_GET_LOGOUT_SPACE_PAD_SPACE);
						objStrBuilder.Append("<MESSAGE>" + DealerID?.ToUpper());
					} else {
						// With no client code at all, the connector's admin id, login id and user
						// id are used instead.
						objStrBuilder.Append("<SPACE1>" + App.CONNECTOR.GetAdminUserInfoID() + Constants.C_GET_LOGOUT_SPACE_PAD_SPACE);
						objStrBuilder.Append("<SPACE2>" + App.CONNECTOR.GetLoginUserID() + Constants.C_GET_LOGOUT_SPACE_PAD_SPACE);
						objStrBuilder.Append("<MESSAGE>" + Connector.Instance.UserID.ToUpper());
					}
					break;
				case Constants.UserType.DNTExecutive:
					// Executives always use the connector's own ids and never the order's stored
					// ids.
					objStrBuilder.Append("<SPACE1>" + App.CONNECTOR.GetAdminUserInfoID() + Constants.C_GET_LOGOUT_SPACE_PAD_SPACE);
					objStrBuilder.Append("<SPACE2>" + App.CONNECTOR.GetLoginUserID() + Constants.C_GET_LOGOUT_SPACE_PAD_SPACE);
					objStrBuilder.Append("<MESSAGE>" + Connector.Instance.UserID.ToUpper());
					break;
				}
				strRetVal = objStrBuilder.ToString();
				return strRetVal;
			} catch (Exception ex) {
				Logger.Logger.LogError(GeneralEvents.Reference, this, "Exception while returning data from GetOrderValidity(), Error :" + ex.ToDescription() + ex.ToMessage());
				return string.Empty;
			}
		}
	}
}
