/*
 * Handles replies for strategy orders, namely risk-check replies, exchange order responses and
 * trade fills, and applies each one to the matching single-leg or two-leg order record.
 * A(OrderRMSResp1Leg) records which SheruID a returned TT id belongs to, in either the one-leg or
 * the two-leg map, and then replays any fills that arrived before that link existed. A(OrderTrade)
 * applies a fill straight away, or parks its fill number in dicTTSheruIdvFillNumbers under the
 * numeric TT id until that reply comes. The order-response A overloads send OrderStatus 1, 2 and 3
 * to B, D and C, and the one-leg versions of these record each response under a key built from TT
 * id, status and response number. Every handler catches and logs its own exceptions, so one bad
 * message stops only its own handling.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using StringTable = global::TradeTiger.StringTable;

namespace Pelralix.TradeTiger.StrategySetting
{
	public partial class ProcessOrder
	{
		/// <summary>
		/// Only replies whose SheruID is a known request are handled. Status equal to string 1771
		/// and an empty status both link the TT id and send an alert, and any other status updates
		/// the dg leg and hands the reply to B.
		/// </summary>
		private void A(OrderRMSResp1Leg e) {
			try {
				if (dicSheruIDvsUserID.ContainsKey(e.SheruID)) {
					if (e.Status == StringTable.Get(1771)) {
						int userId = dicSheruIDvsUserID[e.SheruID];
						// The text after the first '=' is kept, so "ID=12345" gives "12345". A
						// value with no '=' throws IndexOutOfRangeException, which the catch below
						// logs.
						string ttSheruId = e.TTSheruID.Split(new char[] { '=' })[1];
						if (de.ContainsKey(userId)) {
							// The link is added only once, so a repeated reply does not throw on a
							// duplicate key. A(OrderTrade) needs this link to find the order for
							// later fills.
							if (!dicTTSheruIdvsSheruID1Leg.ContainsKey(ttSheruId)) dicTTSheruIdvsSheruID1Leg.Add(ttSheruId, e.SheruID);
							Order1Leg order = de[userId];
							// The existing message is kept when the reply's text after '=' equals
							// string 1802. Otherwise the whole reply message replaces it.
							order.Message = e.Message.Split(new char[] { '=' })[1] == StringTable.Get(1802) ? order.Message : e.Message;
							order.TTSheruID = e.TTSheruID;
							order.Status = "";
							int parkedKey;
							// Each parked fill still in dicTradeDetails is removed before it is
							// passed again to A(OrderTrade). That method drops fill numbers it
							// already holds, and since the one-leg map now has the TT id, the fill
							// gets applied instead of parked again.
							if (int.TryParse(ttSheruId, out parkedKey) && dicTTSheruIdvFillNumbers.ContainsKey(parkedKey)) {
								foreach (int fillNumber in dicTTSheruIdvFillNumbers[parkedKey]) {
									if (dicTradeDetails.ContainsKey(fillNumber)) {
										var parkedTrade = dicTradeDetails[fillNumber];
										dicTradeDetails.Remove(fillNumber);
										A(parkedTrade);
									}
								}
								// The parked list is dropped once all of its fills have been
								// replayed.
								dicTTSheruIdvFillNumbers.Remove(parkedKey);
							}
						} else if (df.ContainsKey(userId)) {
							if (!dicTTSheruIDvsSheruID2L.ContainsKey(ttSheruId)) dicTTSheruIDvsSheruID2L.Add(ttSheruId, e.SheruID);
							LegOrderDetail leg = dg[e.SheruID];
							leg.Message = e.Message.Split(new char[] { '=' })[1] == StringTable.Get(1802) ? leg.Message : e.Message;
							leg.TTSheruID = e.TTSheruID;
							// LegNo 400 clears Leg1Status and 401 clears Leg2Status. Any other
							// value leaves both unchanged.
							switch (leg.LegNo) {
							case 400:
								df[userId].Leg1Status = "";
								break;
							case 401:
								df[userId].Leg2Status = "";
								break;
							}
							// Convert.ToInt32 throws on a non-numeric id. The catch then logs it,
							// and the alert below is not sent.
							int ttKey = Convert.ToInt32(ttSheruId);
							if (dicTTSheruIdvFillNumbers.ContainsKey(ttKey)) {
								foreach (int fillNumber in dicTTSheruIdvFillNumbers[ttKey]) {
									if (dicTradeDetails.ContainsKey(fillNumber)) {
										// On the two-leg path, parked fills go to B and stay both
										// in dicTradeDetails and in the parked list. The strategy
										// id for the log is found through the TT id maps,
										// dicSheruIDvsUserID and StrategyData.
										B(dicTradeDetails[fillNumber]);
										int sheruId = dicTTSheruIdvsSheruID1Leg.ContainsKey(ttSheruId) ? dicTTSheruIdvsSheruID1Leg[ttSheruId] : dicTTSheruIDvsSheruID2L[ttSheruId];
										long strategyId = StrategyData.Instance.dicUserIDvs2LStgyId[dicSheruIDvsUserID[sheruId]];
										WriteLog(StringTable.Get(932) + strategyId.ToString() + StringTable.Get(1811));
									}
								}
							}
						}
						// The alert carries the trimmed TT id as its SheruID.
						UATOAlertOrders alert = new UATOAlertOrders();
						alert.SheruID = ttSheruId;
						alert.ModuleName = TTUserTracking.StrategySetting;
						alert.ModuleTranscode = 15005;
						UATTracker.SendAlertOrder(alert);
					} else if (string.IsNullOrEmpty(e.Status)) {
						int userId = dicSheruIDvsUserID[e.SheruID];
						if (de.ContainsKey(userId)) {
							if (!dicTTSheruIdvsSheruID1Leg.ContainsKey(e.TTSheruID)) dicTTSheruIdvsSheruID1Leg.Add(e.TTSheruID, e.SheruID);
							de[userId].Message = e.Message;
							de[userId].TTSheruID = e.TTSheruID;
						} else if (df.ContainsKey(userId)) {
							if (!dicTTSheruIDvsSheruID2L.ContainsKey(e.TTSheruID)) dicTTSheruIDvsSheruID2L.Add(e.TTSheruID, e.SheruID);
							LegOrderDetail leg = dg[e.SheruID];
							leg.Message = e.Message;
							leg.TTSheruID = e.TTSheruID;
							switch (leg.LegNo) {
							case 400:
								df[userId].Leg1Status = "";
								break;
							case 401:
								df[userId].Leg2Status = "";
								break;
							}
							int ttKey = Convert.ToInt32(e.TTSheruID);
							if (dicTTSheruIdvFillNumbers.ContainsKey(ttKey)) {
								foreach (int fillNumber in dicTTSheruIdvFillNumbers[ttKey]) {
									if (dicTradeDetails.ContainsKey(fillNumber)) {
										B(dicTradeDetails[fillNumber]);
										int sheruId = dicTTSheruIdvsSheruID1Leg.ContainsKey(e.TTSheruID) ? dicTTSheruIdvsSheruID1Leg[e.TTSheruID] : dicTTSheruIDvsSheruID2L[e.TTSheruID];
										long strategyId = StrategyData.Instance.dicUserIDvs2LStgyId[dicSheruIDvsUserID[sheruId]];
										WriteLog(StringTable.Get(932) + strategyId.ToString() + StringTable.Get(1811));
									}
								}
							}
						}
						UATOAlertOrders alert = new UATOAlertOrders();
						// Unlike the first case, this alert also carries the request's SheruID as
						// its RequestID.
						alert.RequestID = e.SheruID.ToString();
						alert.SheruID = e.TTSheruID;
						alert.ModuleName = TTUserTracking.StrategySetting;
						alert.ModuleTranscode = 15005;
						UATTracker.SendAlertOrder(alert);
					} else {
						// Indexing dg directly throws KeyNotFoundException when the SheruID has no
						// leg entry, and the catch then logs it.
						LegOrderDetail leg = dg[e.SheruID];
						leg.Message = e.Message;
						leg.TTSheruID = e.TTSheruID;
						B(e);
					}
				}
			} catch (Exception ex) {
				Logger.Logger.LogException(Logger.Logger.Source, Convert.ToString(MethodBase.GetCurrentMethod()), ex);
			}
		}

		/// <summary>
		/// Statuses other than 1, 2 and 3 are ignored.
		/// </summary>
		private void A(OrderResp1Leg e) {
			try {
				switch (e.OrderStatus) {
				case 1:
					B(e);
					break;
				case 2:
					D(e);
					break;
				case 3:
					C(e);
					break;
				}
			} catch (Exception ex) {
				Logger.Logger.LogException(Logger.Logger.Source, Convert.ToString(MethodBase.GetCurrentMethod()), ex);
			}
		}

		private void A(OrderTrade e) {
			try {
				// The fill number is stored before any lookup, so a repeated fill is logged and
				// dropped even when the first copy could only be parked.
				if (!dicTradeDetails.ContainsKey(e.FillNumber)) {
					dicTradeDetails.Add(e.FillNumber, e);
					if (dicTTSheruIdvsSheruID1Leg.ContainsKey(e.TTSheruID)) {
						int sheruId = dicTTSheruIdvsSheruID1Leg[e.TTSheruID];
						int userId = dicSheruIDvsUserID[sheruId];
						if (de.ContainsKey(userId)) {
							Order1Leg order = de[userId];
							order.ExchangeOrderNo = e.ExchangeOrderNo;
							// This uses the FilledQty from before this fill, so it must run before
							// the increment. For example, 10 filled at 100 plus 5 at 106 gives
							// (1000 + 530) / 15 = 102.
							order.AvgTradePrice = (order.AvgTradePrice * order.FilledQty + e.TradePrice * e.TradeQty) / (e.TradeQty + order.FilledQty);
							order.FilledQty += e.TradeQty;
							order.PendingQty = order.PendingQty - e.TradeQty;
							order.Status = StringTable.Get(1918);
							dp(order, 2);
							SaveTrade(e);
						}
					} else if (dicTTSheruIDvsSheruID2L.ContainsKey(e.TTSheruID)) {
						WriteLog(StringTable.Get(1929));
						B(e);
						WriteLog(StringTable.Get(1964));
						SaveTrade(e);
					} else {
						// In this branch neither map holds the TT id, so sheruId comes out 0 and
						// the fill is parked.
						int sheruId = dicTTSheruIdvsSheruID1Leg.ContainsKey(e.TTSheruID) ? dicTTSheruIdvsSheruID1Leg[e.TTSheruID] : dicTTSheruIDvsSheruID2L.ContainsKey(e.TTSheruID) ? dicTTSheruIDvsSheruID2L[e.TTSheruID] : 0;
						if (sheruId == 0) {
							// The list is created on the first fill for a TT id and appended to
							// after that. A(OrderRMSResp1Leg) replays it once the reply links the
							// id.
							int ttKey = Convert.ToInt32(e.TTSheruID);
							if (dicTTSheruIdvFillNumbers.ContainsKey(ttKey)) {
								List<int> fills = dicTTSheruIdvFillNumbers[ttKey];
								fills.Add(Convert.ToInt32(e.FillNumber));
							} else {
								List<int> fills = new List<int>();
								fills.Add(Convert.ToInt32(e.FillNumber));
								dicTTSheruIdvFillNumbers.Add(ttKey, fills);
							}
							WriteLog(StringTable.Get(1999) + e.RequestID.ToString() + StringTable.Get(2116) + e.TTSheruID + StringTable.Get(2147) + e.FillNumber.ToString());
						}
					}
				} else {
					// A repeated fill number is only logged.
					WriteLog(StringTable.Get(2178) + e.TTSheruID + StringTable.Get(2203));
				}
			} catch (Exception ex) {
				Logger.Logger.LogException(Logger.Logger.Source, Convert.ToString(MethodBase.GetCurrentMethod()), ex);
			}
		}

		/// <summary>
		/// Uses the same status dispatch as the one-leg overload.
		/// </summary>
		private void A(OrderResp2Leg e) {
			try {
				switch (e.OrderStatus) {
				case 1:
					B(e);
					break;
				case 2:
					D(e);
					break;
				case 3:
					C(e);
					break;
				}
			} catch (Exception ex) {
				Logger.Logger.LogException(Logger.Logger.Source, Convert.ToString(MethodBase.GetCurrentMethod()), ex);
			}
		}

		private void B(OrderResp1Leg e) {
			try {
				// This key is what marks repeats: TT id, separator string 2282, status, separator,
				// response number.
				string key = Convert.ToString(e.TTSheruID) + StringTable.Get(2282) + e.OrderStatus.ToString() + StringTable.Get(2282) + e.ResponseNo.ToString();
				if (!dicOrderExchResp1L.ContainsKey(key)) {
					dicOrderExchResp1L.Add(key, e);
					// The response's SheruID is overwritten from the TT id maps, trying the
					// one-leg map first. If neither map has the id, it keeps its incoming value.
					if (dicTTSheruIdvsSheruID1Leg.ContainsKey(e.TTSheruID)) e.SheruID = dicTTSheruIdvsSheruID1Leg[e.TTSheruID]; else if (dicTTSheruIDvsSheruID2L.ContainsKey(e.TTSheruID)) e.SheruID = dicTTSheruIDvsSheruID2L[e.TTSheruID];
					if (dicSheruIDvsUserID.ContainsKey(e.SheruID)) {
						int userId = dicSheruIDvsUserID[e.SheruID];
						if (de.ContainsKey(userId)) {
							Order1Leg order = de[userId];
							order.ExchangeOrderNo = e.ExchangeOrderNo;
							order.Status = StringTable.Get(2285);
							order.IsConfirmed = true;
							dp(order, 1);
						} else if (df.ContainsKey(userId)) {
							LegOrderDetail leg = dg[e.SheruID];
							leg.ExchangeOrderNo = e.ExchangeOrderNo;
							OrderStatusHelper.UpdateLegStatus(leg, StringTable.Get(2308));
						}
					}
				} else {
					// A repeated key is not stored again, but it applies the same confirmation as
					// a first response.
					if (dicTTSheruIdvsSheruID1Leg.ContainsKey(e.TTSheruID)) e.SheruID = dicTTSheruIdvsSheruID1Leg[e.TTSheruID]; else if (dicTTSheruIDvsSheruID2L.ContainsKey(e.TTSheruID)) e.SheruID = dicTTSheruIDvsSheruID2L[e.TTSheruID];
					if (dicSheruIDvsUserID.ContainsKey(e.SheruID)) {
						int userId = dicSheruIDvsUserID[e.SheruID];
						if (de.ContainsKey(userId)) {
							Order1Leg order = de[userId];
							order.ExchangeOrderNo = e.ExchangeOrderNo;
							order.Status = StringTable.Get(2285);
							order.IsConfirmed = true;
							dp(order, 1);
						} else if (df.ContainsKey(userId)) {
							LegOrderDetail leg = dg[e.SheruID];
							leg.ExchangeOrderNo = e.ExchangeOrderNo;
							OrderStatusHelper.UpdateLegStatus(leg, StringTable.Get(2308));
						}
					}
				}
			} catch (Exception ex) {
				Logger.Logger.LogException(Logger.Logger.Source, Convert.ToString(MethodBase.GetCurrentMethod()), ex);
			}
		}

		/// <summary>
		/// The key is the same as in B, but only the first occurrence is applied here and repeats
		/// are ignored.
		/// </summary>
		private void C(OrderResp1Leg e) {
			try {
				string key = Convert.ToString(e.TTSheruID) + StringTable.Get(2282) + e.OrderStatus.ToString() + StringTable.Get(2282) + e.ResponseNo.ToString();
				WriteLog(StringTable.Get(2335) + key);
				if (!dicOrderExchResp1L.ContainsKey(key)) {
					dicOrderExchResp1L.Add(key, e);
					if (dicTTSheruIdvsSheruID1Leg.ContainsKey(e.TTSheruID)) e.SheruID = dicTTSheruIdvsSheruID1Leg[e.TTSheruID]; else if (dicTTSheruIDvsSheruID2L.ContainsKey(e.TTSheruID)) e.SheruID = dicTTSheruIDvsSheruID2L[e.TTSheruID];
					if (dicSheruIDvsUserID.ContainsKey(e.SheruID)) {
						int userId = dicSheruIDvsUserID[e.SheruID];
						if (de.ContainsKey(userId)) {
							Order1Leg order = de[userId];
							order.ExchangeOrderNo = e.ExchangeOrderNo;
							// PendingQty drops by the cancelled amount, and CancelledQty is
							// replaced by the reply value rather than added to.
							order.PendingQty = order.PendingQty - e.CancelledQty;
							order.CancelledQty = e.CancelledQty;
							order.Status = StringTable.Get(2360);
							dp(order, 1);
						} else if (df.ContainsKey(userId)) {
							LegOrderDetail leg = dg[e.SheruID];
							// For a two-leg order only the leg message is set, and the rest is
							// left to E.
							leg.Message = e.Message;
							E(e);
						}
					}
				}
			} catch (Exception ex) {
				Logger.Logger.LogException(Logger.Logger.Source, Convert.ToString(MethodBase.GetCurrentMethod()), ex);
			}
		}

		private void D(OrderResp1Leg e) {
			try {
				string key = Convert.ToString(e.TTSheruID) + StringTable.Get(2282) + e.OrderStatus.ToString() + StringTable.Get(2282) + e.ResponseNo.ToString();
				WriteLog(StringTable.Get(2371) + key);
				if (!dicOrderExchResp1L.ContainsKey(key)) {
					dicOrderExchResp1L.Add(key, e);
					if (dicTTSheruIdvsSheruID1Leg.ContainsKey(e.TTSheruID)) e.SheruID = dicTTSheruIdvsSheruID1Leg[e.TTSheruID]; else if (dicTTSheruIDvsSheruID2L.ContainsKey(e.TTSheruID)) e.SheruID = dicTTSheruIDvsSheruID2L[e.TTSheruID];
					if (dicSheruIDvsUserID.ContainsKey(e.SheruID)) {
						int userId = dicSheruIDvsUserID[e.SheruID];
						// Orders whose RequestType equals string 2398 and all other one-leg orders
						// are updated the same way, except that the second branch also copies
						// BuySell from the order onto the response.
						if (de.ContainsKey(userId) && de[userId].RequestType == StringTable.Get(2398)) {
							Order1Leg order = de[userId];
							order.ExchangeOrderNo = e.ExchangeOrderNo;
							order.PendingQty = order.PendingQty - e.CancelledQty;
							order.CancelledQty = e.CancelledQty;
							order.Status = StringTable.Get(2405);
							// dp is called with 3 only when the cancelled and traded quantities
							// add up to the order quantity. For example, 100 ordered, 40 cancelled
							// and 60 traded.
							if (order.Quantity - e.CancelledQty == order.TradedQty) {
								dp(order, 3);
							}
						} else if (de.ContainsKey(userId)) {
							Order1Leg order = de[userId];
							e.BuySell = order.BuySell;
							order.ExchangeOrderNo = e.ExchangeOrderNo;
							order.PendingQty = order.PendingQty - e.CancelledQty;
							order.CancelledQty = e.CancelledQty;
							order.Status = StringTable.Get(2405);
							if (order.Quantity - e.CancelledQty == order.TradedQty) {
								dp(order, 3);
							}
						} else if (df.ContainsKey(userId)) {
							E(e);
						}
					}
				}
			} catch (Exception ex) {
				Logger.Logger.LogException(Logger.Logger.Source, Convert.ToString(MethodBase.GetCurrentMethod()), ex);
			}
		}

		/// <summary>
		/// Acts only for a known SheruID whose user has a df entry. OrderStatus 400 or 401 sets
		/// Leg1Status to string 2418, and any other status changes nothing.
		/// </summary>
		private void B(OrderResp2Leg e) {
			try {
				if (dicSheruIDvsUserID.ContainsKey(e.SheruID)) {
					int userId = dicSheruIDvsUserID[e.SheruID];
					if (df.ContainsKey(userId)) {
						Order2Leg order = df[userId];
						switch (e.OrderStatus) {
						case 400:
							order.Leg1Status = StringTable.Get(2418);
							break;
						case 401:
							order.Leg1Status = StringTable.Get(2418);
							break;
						}
					}
				}
			} catch (Exception ex) {
				Logger.Logger.LogException(Logger.Logger.Source, Convert.ToString(MethodBase.GetCurrentMethod()), ex);
			}
		}

		private void C(OrderResp2Leg e) {
		}

		private void D(OrderResp2Leg e) {
		}
	}
}
