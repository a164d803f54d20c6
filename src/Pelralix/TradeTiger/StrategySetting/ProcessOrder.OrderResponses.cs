/*
 * Applies broker order replies and risk-check (RMS) replies to the strategy order record and to
 * per-user counters, all keyed by SheruId. Each handler maps SheruId to a user ID through
 * dicSheruIDvsUserID, fetches the order record from dg, then branches on OrderJoinType: join types
 * 211 to 218 and the exit types 400 and 401. Every branch moves a quantity from the open side to
 * the traded side of the record and adds it to the user's counter in dh. A branch-specific test
 * then calls the matching OnJoinType…Traded handler, or settles the leg by decrementing a pending
 * count, writing the user's df entry and possibly calling dq; in case 211 of the broker handler it
 * can do both. Join types not listed change only the status fields set at the top, and both
 * handlers log and swallow every exception, so writes made before a failure stay in place.
 */
using System;
using System.Reflection;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.StrategySetting
{
	public partial class ProcessOrder
	{
		/// <summary>
		/// Applies one broker reply. It records the exchange order ID and marks the record
		/// BROKER_RESPONSE, then settles quantities by join type. The amount used is the reply's
		/// ExecutedQty, or the whole open quantity when the status is one of the four settling
		/// codes.
		/// </summary>
		private void ProcessOrderResponse(OrderResp1Leg orderResp)
		{
			try
			{
				// Both lookups use the dictionary indexer, so a SheruId missing from either map
				// throws and goes to the catch block before anything on the record is changed.
				int userID = this.dicSheruIDvsUserID[orderResp.SheruId];
				OrderFromStrategy orderFromStrategy = this.dg[orderResp.SheruId];
				orderFromStrategy.ExchangeOrderID = orderResp.ExchID;
				orderFromStrategy.ResponseStatus = "BROKER_RESPONSE";
				// UpdateStrategyOrder runs before the quantity arithmetic. At this point the
				// record carries the new exchange ID and status, but its open and traded
				// quantities are still those from before this reply.
				this.UpdateStrategyOrder(orderFromStrategy);
				// There is no default branch: for a join type outside 211–218, 400 and 401, the
				// reply changes only the exchange ID and ResponseStatus.
				switch (orderFromStrategy.OrderJoinType)
				{
				case 211:
					Logger.Logger.LogString("BROKER BUY WITH ORDER id Status:");
					// For these four status codes the reply's own Qty is discarded and the whole
					// remaining open quantity is used. Example: BuyOpenQty 50 and reply Qty 10
					// with Status "C" gives Qty 50, so open becomes 0 and traded goes up by 50.
					// This writes to orderResp itself, so later reads of orderResp.ExecutedQty see the new
					// value.
					if (orderResp.Status == "C" || orderResp.Status == "UC" || orderResp.Status == "UR" || orderResp.Status == "R")
					{
						orderResp.ExecutedQty = orderFromStrategy.BuyOpenQty;
					}
					// ExecutedQty is subtracted from open and added to traded in the same step, so
					// BuyOpenQty plus BuyTradedQty is unchanged by a reply. Example: open 50,
					// traded 0 and a reply of 20 give open 30, traded 20.
					orderFromStrategy.BuyOpenQty = orderFromStrategy.BuyOpenQty - orderResp.ExecutedQty;
					orderFromStrategy.BuyTradedQty = orderFromStrategy.BuyTradedQty + orderResp.ExecutedQty;
					OrderCounter orderCounter = this.dh[userID];
					// The user's BUY_OPEN counter grows by each executed amount and is never
					// reduced here, so it sums across every reply for that user's buy orders.
					orderCounter.BUY_OPEN = orderCounter.BUY_OPEN + orderResp.ExecutedQty;
					// Only this branch also requires BuyRemainingQty to be above zero. Example:
					// total 100, traded 60 after this reply and remaining 40 call
					// OnJoinType211Traded, but total 100, traded 100 and remaining 0 do not.
					if (orderFromStrategy.BuyRemainingQty == orderFromStrategy.BuyTotalQty - orderFromStrategy.BuyTradedQty && orderFromStrategy.BuyRemainingQty > 0)
					{
						this.OnJoinType211Traded(orderFromStrategy, orderResp.SheruId, userID);
					}
					// This compares the total with this single reply's quantity, not the running
					// traded sum. One reply of 100 on a total of 100 settles the leg, while two
					// replies of 50 never match here. A settling status meets the test when the
					// open quantity still equals the total.
					if (orderFromStrategy.BuyTotalQty == orderResp.ExecutedQty)
					{
						orderCounter.BUY_PENDING = orderCounter.BUY_PENDING - 1;
						this.df[userID].BuyLegStatus = 0;
						this.df[userID].BuyLegMessage = "ORDER_FILLED";
						// Unlike the exit branches, this call does not wait for BUY_PENDING and
						// SELL_PENDING to both reach zero.
						this.dq(this.df[userID], 3);
					}
					break;
				// Cases 212, 213, 217 and 218 repeat the buy-side steps of 211 without the filled
				// check. They call their trade handler also when the remaining quantity is zero.
				// Cases 214 to 216 do the same on the sell-side fields and SELL_OPEN.
				case 212:
					if (orderResp.Status == "C" || orderResp.Status == "UC" || orderResp.Status == "UR" || orderResp.Status == "R")
					{
						orderResp.ExecutedQty = orderFromStrategy.BuyOpenQty;
					}
					orderFromStrategy.BuyOpenQty = orderFromStrategy.BuyOpenQty - orderResp.ExecutedQty;
					orderFromStrategy.BuyTradedQty = orderFromStrategy.BuyTradedQty + orderResp.ExecutedQty;
					OrderCounter orderCounter2 = this.dh[userID];
					orderCounter2.BUY_OPEN = orderCounter2.BUY_OPEN + orderResp.ExecutedQty;
					if (orderFromStrategy.BuyRemainingQty == orderFromStrategy.BuyTotalQty - orderFromStrategy.BuyTradedQty)
					{
						this.OnJoinType212Traded(orderFromStrategy, orderResp.SheruId, userID);
					}
					break;
				case 213:
					if (orderResp.Status == "C" || orderResp.Status == "UC" || orderResp.Status == "UR" || orderResp.Status == "R")
					{
						orderResp.ExecutedQty = orderFromStrategy.BuyOpenQty;
					}
					orderFromStrategy.BuyOpenQty = orderFromStrategy.BuyOpenQty - orderResp.ExecutedQty;
					orderFromStrategy.BuyTradedQty = orderFromStrategy.BuyTradedQty + orderResp.ExecutedQty;
					OrderCounter orderCounter3 = this.dh[userID];
					orderCounter3.BUY_OPEN = orderCounter3.BUY_OPEN + orderResp.ExecutedQty;
					if (orderFromStrategy.BuyRemainingQty == orderFromStrategy.BuyTotalQty - orderFromStrategy.BuyTradedQty)
					{
						this.OnJoinType213Traded(orderFromStrategy, orderResp.SheruId, userID);
					}
					break;
				case 214:
					if (orderResp.Status == "C" || orderResp.Status == "UC" || orderResp.Status == "UR" || orderResp.Status == "R")
					{
						orderResp.ExecutedQty = orderFromStrategy.SellOpenQty;
					}
					orderFromStrategy.SellOpenQty = orderFromStrategy.SellOpenQty - orderResp.ExecutedQty;
					orderFromStrategy.SellTradedQty = orderFromStrategy.SellTradedQty + orderResp.ExecutedQty;
					OrderCounter orderCounter4 = this.dh[userID];
					orderCounter4.SELL_OPEN = orderCounter4.SELL_OPEN + orderResp.ExecutedQty;
					// Example: total 60, traded 40 after this reply and remaining 20 match, so
					// OnJoinType214Traded runs; a remaining quantity of 10 would not.
					if (orderFromStrategy.SellRemainingQty == orderFromStrategy.SellTotalQty - orderFromStrategy.SellTradedQty)
					{
						this.OnJoinType214Traded(orderFromStrategy, orderResp.SheruId, userID);
					}
					break;
				case 215:
					if (orderResp.Status == "C" || orderResp.Status == "UC" || orderResp.Status == "UR" || orderResp.Status == "R")
					{
						orderResp.ExecutedQty = orderFromStrategy.SellOpenQty;
					}
					orderFromStrategy.SellOpenQty = orderFromStrategy.SellOpenQty - orderResp.ExecutedQty;
					orderFromStrategy.SellTradedQty = orderFromStrategy.SellTradedQty + orderResp.ExecutedQty;
					OrderCounter orderCounter5 = this.dh[userID];
					orderCounter5.SELL_OPEN = orderCounter5.SELL_OPEN + orderResp.ExecutedQty;
					if (orderFromStrategy.SellRemainingQty == orderFromStrategy.SellTotalQty - orderFromStrategy.SellTradedQty)
					{
						this.OnJoinType215Traded(orderFromStrategy, orderResp.SheruId, userID);
					}
					break;
				case 216:
					if (orderResp.Status == "C" || orderResp.Status == "UC" || orderResp.Status == "UR" || orderResp.Status == "R")
					{
						orderResp.ExecutedQty = orderFromStrategy.SellOpenQty;
					}
					orderFromStrategy.SellOpenQty = orderFromStrategy.SellOpenQty - orderResp.ExecutedQty;
					orderFromStrategy.SellTradedQty = orderFromStrategy.SellTradedQty + orderResp.ExecutedQty;
					OrderCounter orderCounter6 = this.dh[userID];
					orderCounter6.SELL_OPEN = orderCounter6.SELL_OPEN + orderResp.ExecutedQty;
					if (orderFromStrategy.SellRemainingQty == orderFromStrategy.SellTotalQty - orderFromStrategy.SellTradedQty)
					{
						this.OnJoinType216Traded(orderFromStrategy, orderResp.SheruId, userID);
					}
					break;
				case 217:
					if (orderResp.Status == "C" || orderResp.Status == "UC" || orderResp.Status == "UR" || orderResp.Status == "R")
					{
						orderResp.ExecutedQty = orderFromStrategy.BuyOpenQty;
					}
					orderFromStrategy.BuyOpenQty = orderFromStrategy.BuyOpenQty - orderResp.ExecutedQty;
					orderFromStrategy.BuyTradedQty = orderFromStrategy.BuyTradedQty + orderResp.ExecutedQty;
					OrderCounter orderCounter7 = this.dh[userID];
					orderCounter7.BUY_OPEN = orderCounter7.BUY_OPEN + orderResp.ExecutedQty;
					if (orderFromStrategy.BuyRemainingQty == orderFromStrategy.BuyTotalQty - orderFromStrategy.BuyTradedQty)
					{
						this.OnJoinType217Traded(orderFromStrategy, orderResp.SheruId, userID);
					}
					break;
				case 218:
					if (orderResp.Status == "C" || orderResp.Status == "UC" || orderResp.Status == "UR" || orderResp.Status == "R")
					{
						orderResp.ExecutedQty = orderFromStrategy.BuyOpenQty;
					}
					orderFromStrategy.BuyOpenQty = orderFromStrategy.BuyOpenQty - orderResp.ExecutedQty;
					orderFromStrategy.BuyTradedQty = orderFromStrategy.BuyTradedQty + orderResp.ExecutedQty;
					OrderCounter orderCounter8 = this.dh[userID];
					orderCounter8.BUY_OPEN = orderCounter8.BUY_OPEN + orderResp.ExecutedQty;
					if (orderFromStrategy.BuyRemainingQty == orderFromStrategy.BuyTotalQty - orderFromStrategy.BuyTradedQty)
					{
						this.OnJoinType218Traded(orderFromStrategy, orderResp.SheruId, userID);
					}
					break;
				// The exit branches decide the full-open case from the status stored on the record
				// (BuyStatus here, SellStatus in 401), not from orderResp.Status.
				case 400:
					Logger.Logger.LogString("BROKER EXIT SELL");
					if (orderFromStrategy.BuyStatus == "C" || orderFromStrategy.BuyStatus == "UC" || orderFromStrategy.BuyStatus == "UR" || orderFromStrategy.BuyStatus == "R")
					{
						orderResp.ExecutedQty = orderFromStrategy.BuyOpenQty;
					}
					orderFromStrategy.BuyOpenQty = orderFromStrategy.BuyOpenQty - orderResp.ExecutedQty;
					orderFromStrategy.BuyTradedQty = orderFromStrategy.BuyTradedQty + orderResp.ExecutedQty;
					OrderCounter orderCounter9 = this.dh[userID];
					orderCounter9.BUY_OPEN = orderCounter9.BUY_OPEN + orderResp.ExecutedQty;
					// The leg settles once traded plus remaining equals the total. Example: total
					// 100, traded 70 and remaining 30 settle; traded 50 and remaining 30 leave the
					// leg pending.
					if (orderFromStrategy.BuyTotalQty == orderFromStrategy.BuyTradedQty + orderFromStrategy.BuyRemainingQty)
					{
						orderCounter9.BUY_PENDING = orderCounter9.BUY_PENDING - 1;
						this.df[userID].BuyLegStatus = 0;
						// The broker's ErrMsg is copied into the leg message, and the traded total
						// is copied as well, so the df entry handed to dq carries both.
						this.df[userID].BuyLegMessage = orderResp.ErrMsg;
						this.df[userID].BuyTradedQty = orderFromStrategy.BuyTradedQty;
						// dq runs only when no buy or sell leg of this user is still pending. With
						// both legs open, the first leg to settle only updates df, and the second
						// one triggers the call.
						if (orderCounter9.BUY_PENDING == 0 && orderCounter9.SELL_PENDING == 0)
						{
							this.dq(this.df[userID], 3);
						}
					}
					break;
				// This mirrors case 400 on the sell-side fields: SellStatus, SellOpenQty,
				// SellTradedQty, SELL_OPEN and SELL_PENDING.
				case 401:
					Logger.Logger.LogString("BROKER EXIT BUY");
					if (orderFromStrategy.SellStatus == "C" || orderFromStrategy.SellStatus == "UC" || orderFromStrategy.SellStatus == "UR" || orderFromStrategy.SellStatus == "R")
					{
						orderResp.ExecutedQty = orderFromStrategy.SellOpenQty;
					}
					orderFromStrategy.SellOpenQty = orderFromStrategy.SellOpenQty - orderResp.ExecutedQty;
					orderFromStrategy.SellTradedQty = orderFromStrategy.SellTradedQty + orderResp.ExecutedQty;
					OrderCounter orderCounter10 = this.dh[userID];
					orderCounter10.SELL_OPEN = orderCounter10.SELL_OPEN + orderResp.ExecutedQty;
					if (orderFromStrategy.SellTotalQty == orderFromStrategy.SellTradedQty + orderFromStrategy.SellRemainingQty)
					{
						orderCounter10.SELL_PENDING = orderCounter10.SELL_PENDING - 1;
						this.df[userID].SellLegStatus = 0;
						this.df[userID].SellTradedQty = orderFromStrategy.SellTradedQty;
						this.df[userID].SellLegMessage = orderResp.ErrMsg;
						if (orderCounter10.BUY_PENDING == 0 && orderCounter10.SELL_PENDING == 0)
						{
							this.dq(this.df[userID], 3);
						}
					}
					break;
				}
			}
			catch (System.Exception ex)
			{
				// The exception is logged with this method's name and not rethrown, so the caller
				// gets no signal that the reply was only partly applied.
				Logger.Logger.LogError(Logger.Logger.GetLogger(), MethodBase.GetCurrentMethod().Name, ex);
			}
		}

		/// <summary>
		/// Applies a risk-check reply. Unlike ProcessOrderResponse, it does not touch
		/// ExchangeOrderID or call UpdateStrategyOrder. It also takes no quantity from the reply:
		/// the amount moved is either the record's whole open quantity or zero.
		/// </summary>
		private void ProcessRMSResponse(OrderRMSResp1Leg rmsResp)
		{
			try
			{
				Logger.Logger.LogString("BROKER FOR RMS CALLBACK");
				// These are the same lookups as in the broker handler; a missing SheruId throws
				// before ResponseStatus is set.
				int userID = this.dicSheruIDvsUserID[rmsResp.SheruId];
				OrderFromStrategy orderFromStrategy = this.dg[rmsResp.SheruId];
				orderFromStrategy.ResponseStatus = "RMS_RESPONSE";
				// qty stays 0 unless the stored status is one of the four settling codes. With 0,
				// each branch's arithmetic leaves open, traded and the user's counter unchanged.
				int qty = 0;
				switch (orderFromStrategy.OrderJoinType)
				{
				case 211:
					Logger.Logger.LogString("BROKER RMS CALLBACK BUY WITH ORDER ID _PL:");
					if (orderFromStrategy.BuyStatus == "C" || orderFromStrategy.BuyStatus == "UC" || orderFromStrategy.BuyStatus == "UR" || orderFromStrategy.BuyStatus == "R")
					{
						qty = orderFromStrategy.BuyOpenQty;
					}
					orderFromStrategy.BuyOpenQty = orderFromStrategy.BuyOpenQty - qty;
					orderFromStrategy.BuyTradedQty = orderFromStrategy.BuyTradedQty + qty;
					OrderCounter orderCounter = this.dh[userID];
					orderCounter.BUY_OPEN = orderCounter.BUY_OPEN + qty;
					// This compares the total with the moved amount. A total of 100 with 100 open
					// and a settling status gives qty 100 and settles the leg; if 30 had already
					// traded, qty is 70 and the leg stays pending.
					if (orderFromStrategy.BuyTotalQty == qty)
					{
						orderCounter.BUY_PENDING = orderCounter.BUY_PENDING - 1;
						this.df[userID].BuyLegStatus = 0;
						// Risk-check settlements use a fixed message, not rmsResp.ErrMsg; only
						// the exit cases 400 and 401 copy the reply's message.
						this.df[userID].BuyLegMessage = "CHECK_RMS1";
						if (orderCounter.BUY_PENDING == 0 && orderCounter.SELL_PENDING == 0)
						{
							this.dq(this.df[userID], 3);
						}
					}
					break;
				case 212:
					if (orderFromStrategy.BuyStatus == "C" || orderFromStrategy.BuyStatus == "UC" || orderFromStrategy.BuyStatus == "UR" || orderFromStrategy.BuyStatus == "R")
					{
						qty = orderFromStrategy.BuyOpenQty;
					}
					orderFromStrategy.BuyOpenQty = orderFromStrategy.BuyOpenQty - qty;
					orderFromStrategy.BuyTradedQty = orderFromStrategy.BuyTradedQty + qty;
					OrderCounter orderCounter2 = this.dh[userID];
					orderCounter2.BUY_OPEN = orderCounter2.BUY_OPEN + qty;
					if (orderFromStrategy.BuyTotalQty == qty)
					{
						orderCounter2.BUY_PENDING = orderCounter2.BUY_PENDING - 1;
						this.df[userID].BuyLegStatus = 0;
						this.df[userID].BuyLegMessage = "CHECK_RMS1";
						if (orderCounter2.BUY_PENDING == 0 && orderCounter2.SELL_PENDING == 0)
						{
							this.dq(this.df[userID], 3);
						}
					}
					break;
				case 213:
					if (orderFromStrategy.BuyStatus == "C" || orderFromStrategy.BuyStatus == "UC" || orderFromStrategy.BuyStatus == "UR" || orderFromStrategy.BuyStatus == "R")
					{
						qty = orderFromStrategy.BuyOpenQty;
					}
					orderFromStrategy.BuyOpenQty = orderFromStrategy.BuyOpenQty - qty;
					orderFromStrategy.BuyTradedQty = orderFromStrategy.BuyTradedQty + qty;
					OrderCounter orderCounter3 = this.dh[userID];
					orderCounter3.BUY_OPEN = orderCounter3.BUY_OPEN + qty;
					if (orderFromStrategy.BuyTotalQty == qty)
					{
						orderCounter3.BUY_PENDING = orderCounter3.BUY_PENDING - 1;
						this.df[userID].BuyLegStatus = 0;
						this.df[userID].BuyLegMessage = "CHECK_RMS1";
						if (orderCounter3.BUY_PENDING == 0 && orderCounter3.SELL_PENDING == 0)
						{
							this.dq(this.df[userID], 3);
						}
					}
					break;
				// This is the sell-side version of the steps above, using SellOpenQty,
				// SellTradedQty, SELL_OPEN and SELL_PENDING, with SellLegMessage set to the fixed
				// text.
				case 214:
					if (orderFromStrategy.BuyStatus == "C" || orderFromStrategy.BuyStatus == "UC" || orderFromStrategy.BuyStatus == "UR" || orderFromStrategy.BuyStatus == "R")
					{
						qty = orderFromStrategy.SellOpenQty;
					}
					orderFromStrategy.SellOpenQty = orderFromStrategy.SellOpenQty - qty;
					orderFromStrategy.SellTradedQty = orderFromStrategy.SellTradedQty + qty;
					OrderCounter orderCounter4 = this.dh[userID];
					orderCounter4.SELL_OPEN = orderCounter4.SELL_OPEN + qty;
					if (orderFromStrategy.SellTotalQty == qty)
					{
						orderCounter4.SELL_PENDING = orderCounter4.SELL_PENDING - 1;
						this.df[userID].SellLegStatus = 0;
						this.df[userID].SellLegMessage = "CHECK_RMS1";
						if (orderCounter4.BUY_PENDING == 0 && orderCounter4.SELL_PENDING == 0)
						{
							this.dq(this.df[userID], 3);
						}
					}
					break;
				case 215:
					if (orderFromStrategy.BuyStatus == "C" || orderFromStrategy.BuyStatus == "UC" || orderFromStrategy.BuyStatus == "UR" || orderFromStrategy.BuyStatus == "R")
					{
						qty = orderFromStrategy.SellOpenQty;
					}
					orderFromStrategy.SellOpenQty = orderFromStrategy.SellOpenQty - qty;
					orderFromStrategy.SellTradedQty = orderFromStrategy.SellTradedQty + qty;
					OrderCounter orderCounter5 = this.dh[userID];
					orderCounter5.SELL_OPEN = orderCounter5.SELL_OPEN + qty;
					if (orderFromStrategy.SellTotalQty == qty)
					{
						orderCounter5.SELL_PENDING = orderCounter5.SELL_PENDING - 1;
						this.df[userID].SellLegStatus = 0;
						this.df[userID].SellLegMessage = "CHECK_RMS1";
						if (orderCounter5.BUY_PENDING == 0 && orderCounter5.SELL_PENDING == 0)
						{
							this.dq(this.df[userID], 3);
						}
					}
					break;
				case 216:
					if (orderFromStrategy.BuyStatus == "C" || orderFromStrategy.BuyStatus == "UC" || orderFromStrategy.BuyStatus == "UR" || orderFromStrategy.BuyStatus == "R")
					{
						qty = orderFromStrategy.SellOpenQty;
					}
					orderFromStrategy.SellOpenQty = orderFromStrategy.SellOpenQty - qty;
					orderFromStrategy.SellTradedQty = orderFromStrategy.SellTradedQty + qty;
					OrderCounter orderCounter6 = this.dh[userID];
					orderCounter6.SELL_OPEN = orderCounter6.SELL_OPEN + qty;
					if (orderFromStrategy.SellTotalQty == qty)
					{
						orderCounter6.SELL_PENDING = orderCounter6.SELL_PENDING - 1;
						this.df[userID].SellLegStatus = 0;
						this.df[userID].SellLegMessage = "CHECK_RMS1";
						if (orderCounter6.BUY_PENDING == 0 && orderCounter6.SELL_PENDING == 0)
						{
							this.dq(this.df[userID], 3);
						}
					}
					break;
				case 217:
					if (orderFromStrategy.BuyStatus == "C" || orderFromStrategy.BuyStatus == "UC" || orderFromStrategy.BuyStatus == "UR" || orderFromStrategy.BuyStatus == "R")
					{
						qty = orderFromStrategy.BuyOpenQty;
					}
					orderFromStrategy.BuyOpenQty = orderFromStrategy.BuyOpenQty - qty;
					orderFromStrategy.BuyTradedQty = orderFromStrategy.BuyTradedQty + qty;
					OrderCounter orderCounter7 = this.dh[userID];
					orderCounter7.BUY_OPEN = orderCounter7.BUY_OPEN + qty;
					if (orderFromStrategy.SellTotalQty == qty)
					{
						orderCounter7.SELL_PENDING = orderCounter7.SELL_PENDING - 1;
						this.df[userID].SellLegStatus = 0;
						this.df[userID].SellLegMessage = "CHECK_RMS1";
						if (orderCounter7.BUY_PENDING == 0 && orderCounter7.SELL_PENDING == 0)
						{
							this.dq(this.df[userID], 3);
						}
					}
					break;
				case 218:
					if (orderFromStrategy.BuyStatus == "C" || orderFromStrategy.BuyStatus == "UC" || orderFromStrategy.BuyStatus == "UR" || orderFromStrategy.BuyStatus == "R")
					{
						qty = orderFromStrategy.BuyOpenQty;
					}
					orderFromStrategy.BuyOpenQty = orderFromStrategy.BuyOpenQty - qty;
					orderFromStrategy.BuyTradedQty = orderFromStrategy.BuyTradedQty + qty;
					OrderCounter orderCounter8 = this.dh[userID];
					orderCounter8.BUY_OPEN = orderCounter8.BUY_OPEN + qty;
					if (orderFromStrategy.SellTotalQty == qty)
					{
						orderCounter8.SELL_PENDING = orderCounter8.SELL_PENDING - 1;
						this.df[userID].SellLegStatus = 0;
						this.df[userID].SellLegMessage = "CHECK_RMS1";
						if (orderCounter8.BUY_PENDING == 0 && orderCounter8.SELL_PENDING == 0)
						{
							this.dq(this.df[userID], 3);
						}
					}
					break;
				case 400:
					Logger.Logger.LogString("BROKER RMS CALLBACK EXIT SELL WITH ORDER ID");
					if (orderFromStrategy.BuyStatus == "C" || orderFromStrategy.BuyStatus == "UC" || orderFromStrategy.BuyStatus == "UR" || orderFromStrategy.BuyStatus == "R")
					{
						qty = orderFromStrategy.BuyOpenQty;
					}
					orderFromStrategy.BuyOpenQty = orderFromStrategy.BuyOpenQty - qty;
					orderFromStrategy.BuyTradedQty = orderFromStrategy.BuyTradedQty + qty;
					OrderCounter orderCounter9 = this.dh[userID];
					orderCounter9.BUY_OPEN = orderCounter9.BUY_OPEN + qty;
					// This uses the same settlement test as exit case 400 of ProcessOrderResponse.
					// The difference is the code passed to dq, which is 4 here instead of 3.
					if (orderFromStrategy.BuyTotalQty == orderFromStrategy.BuyTradedQty + orderFromStrategy.BuyRemainingQty)
					{
						orderCounter9.BUY_PENDING = orderCounter9.BUY_PENDING - 1;
						this.df[userID].BuyLegStatus = 0;
						this.df[userID].BuyLegMessage = rmsResp.ErrMsg;
						this.df[userID].BuyTradedQty = orderFromStrategy.BuyTradedQty;
						if (orderCounter9.BUY_PENDING == 0 && orderCounter9.SELL_PENDING == 0)
						{
							this.dq(this.df[userID], 4);
						}
					}
					break;
				case 401:
					Logger.Logger.LogString("BROKER RMS CALLBACK EXTI BUY WITH ORDER ID");
					if (orderFromStrategy.SellStatus == "C" || orderFromStrategy.SellStatus == "UC" || orderFromStrategy.SellStatus == "UR" || orderFromStrategy.SellStatus == "R")
					{
						qty = orderFromStrategy.SellOpenQty;
					}
					orderFromStrategy.SellOpenQty = orderFromStrategy.SellOpenQty - qty;
					orderFromStrategy.SellTradedQty = orderFromStrategy.SellTradedQty + qty;
					OrderCounter orderCounter10 = this.dh[userID];
					orderCounter10.SELL_OPEN = orderCounter10.SELL_OPEN + qty;
					// This is the sell-side mirror of case 400 above, which also passes 4 to dq
					// once both of the user's pending counts are zero.
					if (orderFromStrategy.SellTotalQty == orderFromStrategy.SellTradedQty + orderFromStrategy.SellRemainingQty)
					{
						orderCounter10.SELL_PENDING = orderCounter10.SELL_PENDING - 1;
						this.df[userID].SellLegStatus = 0;
						this.df[userID].SellTradedQty = orderFromStrategy.SellTradedQty;
						this.df[userID].SellLegMessage = rmsResp.ErrMsg;
						if (orderCounter10.BUY_PENDING == 0 && orderCounter10.SELL_PENDING == 0)
						{
							this.dq(this.df[userID], 4);
						}
					}
					break;
				}
			}
			catch (System.Exception ex)
			{
				// The exception is logged and swallowed as in ProcessOrderResponse. If the failure
				// came inside a branch, the record already shows RMS_RESPONSE and may hold partly
				// updated quantities.
				Logger.Logger.LogError(Logger.Logger.GetLogger(), MethodBase.GetCurrentMethod().Name, ex);
			}
		}
	}
}
