using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using System;
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger
{
	public sealed partial class TradeTigerClient
	{
		public void RequestIgnitePlanDownLoad()
		{
			try
			{
				OrderReportHeader orderReportHeader = new OrderReportHeader();
				orderReportHeader.SequenceNumber = Constants.SessionID.ToString();
				int messageCode = 16075;
				orderReportHeader.MessageCode = messageCode.ToString();
				orderReportHeader.MessageKey = messageCode.ToString() + Constants.ProductId;
				orderReportHeader.Surrogate = Constants.Surrogate.Server.ToString("D");
				orderReportHeader.Exchange = "0";
				orderReportHeader.User = "0";
				orderReportHeader.Remarks = string.Empty;
				orderReportHeader.Status = "0";
				MessengerHeader messengerHeader = new MessengerHeader();
				messengerHeader.Header = orderReportHeader;
				messengerHeader.ProductId = Constants.ProductId;
				messengerHeader.MessageCode = messageCode.ToString();
				messengerHeader.UserID = Constants.UserID;
				messengerHeader.Surrogate = Constants.Surrogate.Server.ToString("D");
				messengerHeader.LoadPage = "0";
				messengerHeader.CoLoadPage = "0";
				messengerHeader.Remarks = string.Empty;
				messengerHeader.ErrorCode = "0";
				messengerHeader.RecordCount = "0";
				messengerHeader.PageNumber = "0";
				messengerHeader.StartIndex = "0";
				messengerHeader.EndIndex = "0";
				messengerHeader.Filter = string.Empty;
				messengerHeader.Data = string.Empty;
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.SendPlanDownloadRequest(messengerHeader);
				// The download sends DealerId before UserID; the update request below sends them
				// in the opposite order.
				stringBuilder.Append(Constants.DealerId).Append("|");
				stringBuilder.Append(Constants.UserID).Append("|");
				// The download asks only for alert plans newer than the highest serial number
				// already held, so a missing or empty "Alert" list sends 0 and requests the whole
				// set.
				if (Ignite.CmdIgnite.GetInstance().DicIgniteValues.Count() > 0 && Ignite.CmdIgnite.GetInstance().DicIgniteValues.ContainsKey("Alert"))
				{
					if (Ignite.CmdIgnite.GetInstance().DicIgniteValues["Alert"].Count == 0)
					{
						// The zero case writes "0|;" while the non-empty case writes the serial
						// with no "|" before ";".
						stringBuilder.Append(0).Append("|").Append(";");
					}
					else
					{
						// Max is safe here only because the empty list is handled in the branch
						// above; Max on an empty sequence throws.
						int maxSerialNumber = Ignite.CmdIgnite.GetInstance().DicIgniteValues["Alert"].Max((RiskData o) => o.SerialNumber);
						stringBuilder.Append(maxSerialNumber).Append(";");
					}
				}
				else
				{
					stringBuilder.Append(0).Append("|").Append(";");
				}
				ServerConnection.RequestGeneralData(stringBuilder.ToString(), false);
			}
			catch (Exception data)
			{
				GeneralEvents.Reference.Info("Error in igniteplandownload " + data);
			}
		}

		public void RequestIgnitePlanUpdatation(RiskData oriskData)
		{
			try
			{
				OrderReportHeader orderReportHeader = new OrderReportHeader();
				orderReportHeader.SequenceNumber = Constants.SessionID.ToString();
				int messageCode = 16076;
				orderReportHeader.MessageCode = messageCode.ToString();
				orderReportHeader.MessageKey = messageCode.ToString() + Constants.ProductId;
				orderReportHeader.Surrogate = Constants.Surrogate.Server.ToString("D");
				orderReportHeader.Exchange = "0";
				orderReportHeader.User = "0";
				orderReportHeader.Remarks = string.Empty;
				orderReportHeader.Status = "0";
				MessengerHeader messengerHeader = new MessengerHeader();
				messengerHeader.Header = orderReportHeader;
				messengerHeader.ProductId = Constants.ProductId;
				messengerHeader.MessageCode = messageCode.ToString();
				messengerHeader.UserID = Constants.UserID;
				messengerHeader.Surrogate = Constants.Surrogate.Server.ToString("D");
				messengerHeader.LoadPage = "0";
				messengerHeader.CoLoadPage = "0";
				messengerHeader.Remarks = string.Empty;
				messengerHeader.ErrorCode = "0";
				messengerHeader.RecordCount = "0";
				messengerHeader.PageNumber = "0";
				messengerHeader.StartIndex = "0";
				messengerHeader.EndIndex = "0";
				messengerHeader.Filter = string.Empty;
				messengerHeader.Data = string.Empty;
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.SendPlanDownloadRequest(messengerHeader);
				stringBuilder.Append(Constants.UserID).Append("|");
				stringBuilder.Append(Constants.DealerId).Append("|");
				// Fields after the header are "|"-separated and the record ends with ";". The
				// constant 1 is sent ahead of the plan's fields.
				stringBuilder.Append(1).Append("|");
				stringBuilder.Append(oriskData.SerialNumber).Append("|");
				stringBuilder.Append(oriskData.RMSStockCode).Append("|");
				stringBuilder.Append(oriskData.ScripCode).Append("|");
				stringBuilder.Append(oriskData.Exchange).Append("|");
				// PlanType is sent as its byte value; Convert.ToByte throws OverflowException
				// above 255, which the catch below only logs.
				stringBuilder.Append(Convert.ToByte(oriskData.PlanType)).Append("|");
				stringBuilder.Append(oriskData.ContractDate).Append(";");
				ServerConnection.RequestGeneralData(stringBuilder.ToString(), false);
			}
			catch (Exception data)
			{
				GeneralEvents.Reference.Info("Error in igniteplandownload " + data);
			}
		}

		/// <summary>
		/// Subscription request (code 1023) uses a fixed surrogate "15" and a message key ending in
		/// "0", unlike the plan requests, which use the server surrogate and the product id.
		/// </summary>
		private void RequestFASubscription(string subscriptionText)
		{
			OrderReportHeader orderReportHeader = new OrderReportHeader();
			orderReportHeader.SequenceNumber = Constants.SessionID.ToString();
			int messageCode = 1023;
			orderReportHeader.MessageCode = messageCode.ToString();
			orderReportHeader.MessageKey = messageCode.ToString() + "0";
			orderReportHeader.Surrogate = "15";
			orderReportHeader.Exchange = "0";
			orderReportHeader.User = "0";
			orderReportHeader.Remarks = "";
			orderReportHeader.Status = "0";
			FASubscription fASubscription = new FASubscription();
			fASubscription.Header = orderReportHeader;
			fASubscription.UserId = Constants.UserID;
			fASubscription.Scrips = subscriptionText;
			ServerConnection.RequestGeneralData(fASubscription.ToString(), false);
		}

		/// <summary>
		/// A null message sends nothing. Any failure while building or sending is only logged, so
		/// the broadcast stays unacknowledged with no error raised to the caller.
		/// </summary>
		public void GenerateAckMsg(CustomMsg customMsg)
		{
			try
			{
				if (customMsg == null)
				{
					return;
				}
				CustomMsgAckHeader customMsgAckHeader = new CustomMsgAckHeader();
				OrderReportHeader orderReportHeader = new OrderReportHeader();
				orderReportHeader.SequenceNumber = Constants.SessionID.ToString();
				int messageCode = 11003;
				orderReportHeader.MessageCode = messageCode.ToString();
				orderReportHeader.MessageKey = messageCode.ToString() + "0";
				orderReportHeader.Surrogate = Constants.Surrogate.Server.ToString("D");
				orderReportHeader.Exchange = "0";
				orderReportHeader.User = "0";
				orderReportHeader.Remarks = string.Empty;
				orderReportHeader.Status = "0";
				MessengerHeader messengerHeader = new MessengerHeader();
				messengerHeader.Header = orderReportHeader;
				messengerHeader.ProductId = Constants.ProductId;
				messengerHeader.MessageCode = messageCode.ToString();
				messengerHeader.UserID = Constants.UserID;
				messengerHeader.Surrogate = Constants.Surrogate.Server.ToString("D");
				messengerHeader.LoadPage = "0";
				messengerHeader.CoLoadPage = "0";
				messengerHeader.Remarks = string.Empty;
				messengerHeader.ErrorCode = "0";
				messengerHeader.RecordCount = "0";
				messengerHeader.PageNumber = "0";
				messengerHeader.StartIndex = "0";
				messengerHeader.EndIndex = "0";
				messengerHeader.Filter = string.Empty;
				messengerHeader.Data = string.Empty;
				customMsgAckHeader.Header = messengerHeader;
				customMsgAckHeader.MessageId = customMsg.MessageId;
				customMsgAckHeader.UserId = Constants.UserID;
				// Only dealer logins send their dealer id; every other user type sends "0".
				customMsgAckHeader.DealerId = ((Constants.LoggedInUserType == Constants.UserType.Dealer) ? Constants.DealerId : "0");
				customMsgAckHeader.Status = "0";
				// The received time is converted to server time before formatting.
				customMsgAckHeader.ReceivedTime = Utility.FormatDate(Utility.ToServerTime(customMsg.ReceivedTime));
				string ackText = customMsgAckHeader.ToString();
				ServerConnection.RequestGeneralData(ackText, false);
			}
			catch (Exception data)
			{
				GeneralEvents.Reference.Info("Error in Sendigacknolegementmsg " + data);
			}
		}

		public static void AHOrderConfirmationNew(string[] data)
		{
			try
			{
				string prodType = string.Empty;
				string contractNumber = string.Empty;
				string stockCode = string.Empty;
				// data[3] is the key the pending order was stored under; no match means this
				// acknowledgement is not for an order this client placed (or was already handled),
				// so nothing is shown.
				Tuple<IOrder, OrderInvoke> pendingOrder = GetPendingOrder(data[3]);
				IOrder iOrder = ((pendingOrder != null) ? pendingOrder.Item1 : null);
				if (iOrder == null)
				{
					return;
				}
				// The pending entry is removed before the message is built, so a repeated
				// acknowledgement for the same key finds nothing and returns without a second
				// confirmation.
				RemovePendingOrder(data[3], iOrder);
				if (Constants.CurrentUser == Constants.User.Ignite)
				{
					IgniteOrderController.Instance.UpdateOrderStatus(data[10]);
				}
				switch (iOrder.Exchange)
				{
				case Global.Exchange.NSE:
				case Global.Exchange.BSE:
					// For NSE and BSE both ProdType and ContractNumber come from data[12]; other
					// exchanges take ProdType from data[11]. Any exchange not listed leaves all
					// three fields empty.
					prodType = data[12];
					contractNumber = data[12];
					stockCode = data[13];
					break;
				case Global.Exchange.MCX:
				case Global.Exchange.INDICES:
				case Global.Exchange.CURRENCY:
				case Global.Exchange.NONMARKETPRICE:
					prodType = data[11];
					contractNumber = data[12];
					stockCode = data[13];
					break;
				}
				// A price of exactly zero marks a market order; any other price, including a
				// negative one, is labelled limit.
				Constants.OrderPriceType orderPriceType = ((iOrder.OrderPrice == 0m) ? Constants.OrderPriceType.Market : Constants.OrderPriceType.Limit);
				Constants.OrderTradeType orderTradeType = Constants.OrderTradeType.Delivery;
				Constants.OrderType orderType = Constants.OrderType.Regular;
				// The order's trade type is matched to Constants.OrderTradeType by enum name.
				// TryParse writes the default value to the out variable on failure, so the
				// Delivery set above does not survive an unmatched name.
				Enum.TryParse<Constants.OrderTradeType>(iOrder.TradeType.ToString(), out orderTradeType);
				switch (iOrder.OrderType)
				{
				case Global.OrderType.BracketOrder:
					orderType = Constants.OrderType.BracketOrder;
					break;
				case Global.OrderType.TrailingSL:
					orderType = Constants.OrderType.TrailingSL;
					break;
				case Global.OrderType.Regular:
					orderType = Constants.OrderType.Regular;
					break;
				}
				OrderConfirmationMessage orderConfirmationMessage = new OrderConfirmationMessage();
				orderConfirmationMessage.ProdType = prodType;
				orderConfirmationMessage.ContractNumber = contractNumber;
				orderConfirmationMessage.StockCode = stockCode;
				orderConfirmationMessage.ExchangeName = iOrder.Exchange.ToString();
				orderConfirmationMessage.BuyOrderType = data[9];
				orderConfirmationMessage.SellOrderType = data[10];
				// Read only after ProdType, ContractNumber, StockCode and Exchange are set, since
				// DisplayName is read back from the message.
				iOrder.DisplayName = orderConfirmationMessage.DisplayName;
				orderConfirmationMessage.OrderPrice = iOrder.OrderPrice.ToString();
				orderConfirmationMessage.OrderPriceType = orderPriceType;
				orderConfirmationMessage.OrderTradeType = orderTradeType;
				orderConfirmationMessage.OrderType = orderType;
				orderConfirmationMessage.Quantity = iOrder.Quantity.ToString();
				orderConfirmationMessage.Validity = iOrder.Validity;
				orderConfirmationMessage.TriggerPrice = iOrder.TriggerPrice.ToString();
				orderConfirmationMessage.ScripName = iOrder.ScripName;
				orderConfirmationMessage.Symbol = iOrder.Symbol;
				orderConfirmationMessage.ExpiryDate = iOrder.ExpiryDate;
				orderConfirmationMessage.DiscloseQty = iOrder.DisclosedQty.ToString();
				orderConfirmationMessage.BuySell = iOrder.BuySell;
				switch (iOrder.AdvOrderType)
				{
				case AdvOrderType.BracketOrder:
				case AdvOrderType.CoverOrder:
				{
					orderConfirmationMessage.AdvOrderTypeText = "Bracket Order";
					IBracketOrder bracketOrder = iOrder as IBracketOrder;
					if (bracketOrder != null)
					{
						// For a sell bracket order the stop loss and target are swapped into each
						// other's field, so the message shows a sell's stop loss under the target
						// label and its target under the stop-loss label.
						switch (iOrder.BuySell)
						{
						case BuySellType.Buy:
							orderConfirmationMessage.TargetPrice = bracketOrder.TargetPrice.ToString();
							orderConfirmationMessage.StopLossPrice = bracketOrder.StopLossPrice.ToString();
							break;
						case BuySellType.Sell:
							orderConfirmationMessage.TargetPrice = bracketOrder.StopLossPrice.ToString();
							orderConfirmationMessage.StopLossPrice = bracketOrder.TargetPrice.ToString();
							break;
						}
						orderConfirmationMessage.TrailingTicks = bracketOrder.TrailingTicks.ToString();
					}
					break;
				}
				case AdvOrderType.None:
					orderConfirmationMessage.AdvOrderTypeText = "Regular Order";
					break;
				case AdvOrderType.TrailingSL:
				{
					orderConfirmationMessage.AdvOrderTypeText = "Trailing Stop Loss";
					ITSLOrder tslOrder = iOrder as ITSLOrder;
					if (tslOrder != null)
					{
						switch (iOrder.BuySell)
						{
						case BuySellType.Buy:
							// Buy: trigger 100.50 with offset 0.25 gives 100.25. Sell: trigger
							// plus offset, so 100.75.
							orderConfirmationMessage.TrailingStopPrice = Convert.ToString(iOrder.TriggerPrice - tslOrder.TrailingOffset);
							break;
						case BuySellType.Sell:
							orderConfirmationMessage.TrailingStopPrice = Convert.ToString(iOrder.TriggerPrice + tslOrder.TrailingOffset);
							break;
						}
						orderConfirmationMessage.TrailingGap = tslOrder.TrailingGap.ToString();
					}
					break;
				}
				}
				// The acknowledgement is consumed and the pending order removed even when the user
				// has turned off confirmation popups.
				if (!OrderSettings.Instance.DoNotShowMsgOrderConfirmation)
				{
					MessageWindow.ShowMessageService(orderConfirmationMessage.ToString(), orderConfirmationMessage.Heading);
				}
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.Error(ex);
			}
		}
	}
}
