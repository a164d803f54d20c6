/*
 * Turns an OrderInfo into a one-item commodity bulk order request on the Constants.ExchangeOrder.F
 * path, and separately formats a pipe-delimited messenger string. PopulateAdvanceOrder fills a
 * header, resolves the contract from MasterCache, scales money and quantity fields by 100 into
 * whole-number strings, and fills the client fields by login type. It records the item under the
 * session ID in Constants.pushedOrdersComm and updates order info by reference before returning
 * the request. It also writes UserId, SccCode and StopLossPrice back onto the caller's orderInfo.
 * MessengerOrderInfo reads the same login type and exchange but builds its output on its own.
 */
namespace Pelralix.TradeTiger.MarketWatch
{
    using Pelralix.TradeTiger.Global;
    using System;
    using System.Collections.Generic;
    using System.Text;

    public class NFOrder : IOrderExcel
    {
        /// <summary>
        /// The single BulkorderItemComm built here is added both to comm.Orders and to itemComms,
        /// so the returned request and the record stored under the session ID point to the same
        /// item.
        /// </summary>
        public BulkOrderRequestCommodity PopulateAdvanceOrder(OrderInfo orderInfo)
        {
            try
            {
                OrderReportHeader header = new OrderReportHeader {
                    SessionID = Constants.SessionID.ToString(),
                    OrderDesignation = 1801.ToString(),
                    Path = Constants.ExchangeOrder.F
                };
                // AccountNo joins Path, the designation and, only when ClientCode is positive, F
                // plus the code. With ClientCode 25 it is Path + "1801" + F + "25", and with
                // ClientCode 0 it is Path + "1801".
                header.AccountNo = header.Path + header.OrderDesignation + ((orderInfo.ClientCode > 0) ? (Constants.ExchangeOrder.F + orderInfo.ClientCode.ToString()) : string.Empty);
                header.Client_Org_Id = Constants.ClientType.A.ToString();
                header.Comit_Ack = Constants.ClientType.A.ToString();
                header.Order_Ack = Constants.ClientType.A.ToString();
                List<BulkorderItemComm> itemComms = new List<BulkorderItemComm>();
                BulkOrderRequestCommodity comm = new BulkOrderRequestCommodity();
                // The header is applied to the request before any item or request field is set
                // here.
                comm.PopulateBulkOrderRequestCommodity(header);
                BulkorderItemComm comm3 = new BulkorderItemComm();
                // The default is written into orderInfo itself, so the caller sees the changed
                // UserId.
                if (string.IsNullOrEmpty(orderInfo.UserId))
                {
                    orderInfo.UserId = MasterConstans.notapplicable_value;
                }
                comm3.UserID = orderInfo.UserId;
                comm3.Group = orderInfo.Group;
                DerScripMaster master = (DerScripMaster) MasterCache.GetScripInfo(Constants.ExchangeOrder.F, orderInfo.SccCode);
                // When the requested expiry differs from the cached contract's expiry, the scrip
                // code is looked up again by upper-cased group and expiry. The lookup is
                // overwritten on orderInfo.SccCode and the contract is reloaded, so all later
                // fields come from the matching expiry.
                if (orderInfo.ExpiryDate != master.ExpiryDate)
                {
                    orderInfo.SccCode = MasterCache.GetScripCode(orderInfo.Group.ToUpper(), orderInfo.ExpiryDate);
                    master = (DerScripMaster) MasterCache.GetScripInfo(Constants.ExchangeOrder.F, orderInfo.SccCode);
                }
                comm3.ExpDay = master.ExpDay;
                // Keeps only the text before the first '-', so "27-Mar-2025" gives "27".
                comm3.ExpiryDate = master.ExpiryDate.Split("-".ToCharArray())[0];
                // Takes the first three characters of the month text before ToTitleCase. Substring
                // throws if that text is shorter than three characters.
                comm3.ExpMonth = master.ExpMonth.ToString().Substring(0, 3).ToTitleCase();
                comm3.Instrument = MasterCache.GetInstrumentName(master.InstrName);
                comm3.Stock = master.SecuCode;
                // An option type of exactly "XX" gets XA and no strike. Any other type keeps its
                // own code, and its strike is scaled by 100, so 150.5 becomes "15050".
                if (string.Compare(master.OptType, "XX") == 0)
                {
                    comm3.OptType = Constants.Order_Type.XA.ToString();
                    comm3.StrikePrice = MasterConstans.notapplicable_value;
                }
                else
                {
                    comm3.OptType = master.OptType;
                    comm3.StrikePrice = (master.StrikePrice * 100f).ToString();
                }
                comm3.TradeType = orderInfo.TradeType.ToString();
                comm3.Qty = orderInfo.Qty.ToString();
                // A disclosed quantity of "0" after trimming becomes the not-applicable value.
                // Otherwise it is multiplied by 100 and cut at the decimal point, so 12.345 gives
                // "1234.500" and then "1234".
                comm3.DisclosedQty = (string.Compare(Convert.ToString(orderInfo.DisclosedQty).Trim(), "0") == 0) ? MasterConstans.notapplicable_value : (Convert.ToDecimal(orderInfo.DisclosedQty) * 100).ToString().Split(new char[] { '.' })[0];
                // Same scaling as above, so an amount of 99.99 becomes "9999".
                comm3.Amount = (Convert.ToDecimal(orderInfo.Amount) * 100).ToString().Split(new char[] { '.' })[0];
                comm3.DueRate = orderInfo.DueRate.ToString();
                comm3.OpenClose = orderInfo.OpenClose.ToString();
                if (string.IsNullOrEmpty(orderInfo.StopLossPrice))
                {
                    orderInfo.StopLossPrice = MasterConstans.notapplicable_value;
                }
                // The stop loss uses the same ×100 truncation, applied after the empty-value
                // default above.
                comm3.StopLossPrice = (Convert.ToDecimal(orderInfo.StopLossPrice) * 100).ToString().Split(new char[] { '.' })[0];
                // L, SL, SLM and M take Rate from Price, and SLTOM and TSL take it from
                // TrailingValue. Any other price type leaves both TriggerPrice and Rate unset.
                switch (orderInfo.PriceType)
                {
                    case Constants.OrderType.L:
                    case Constants.OrderType.SL:
                    case Constants.OrderType.SLM:
                    case Constants.OrderType.M:
                        comm3.TriggerPrice = "0";
                        comm3.Rate = string.IsNullOrEmpty(orderInfo.Price) ? MasterConstans.notapplicable_value : orderInfo.Price;
                        break;

                    case Constants.OrderType.SLTOM:
                        comm3.TriggerPrice = "0";
                        comm3.Rate = orderInfo.TrailingValue.ToString();
                        break;

                    case Constants.OrderType.TSL:
                        comm3.TriggerPrice = "0";
                        comm3.Rate = orderInfo.TrailingValue.ToString();
                        break;
                }
                comm3.AppendedRemarks = MasterConstans.notapplicable_value;
                comm3.StrategyNumber = MasterConstans.notapplicable_value;
                comm3.OrderOrigin = MasterConstans.notapplicable_value;
                comm3.IsPan = Constants.LoginID;
                comm.Orders.Add(comm3);
                itemComms.Add(comm3);
                comm.Path = orderInfo.Group;
                comm.RemarkFlag = MasterConstans.notapplicable_value;
                comm.DBType = Constants.LoginID.Trim();
                comm.TimeStamp = Constants.ExchangeTime.ToString("yyyyMMddHHmm") + MasterConstans.notapplicable_value;
                comm.IncomingSeqNo = ((int) RandomNumber.GetRandomNumber()).ToString();
                // Offline users copy the client ID and name from orderInfo. Family users look the
                // client up in UserInfo.ClientList. Any other login type leaves ClientId and
                // ClientName unset.
                switch (CalculationManager.GetLoginType())
                {
                    case Constants.User.OfflineUser:
                        comm3.ClientCode = MasterConstans.notapplicable_value;
                        comm3.ClientId = orderInfo.ClientId;
                        comm3.ClientName = orderInfo.ClientName;
                        comm3.UserName = Constants.UserName;
                        break;

                    case Constants.User.FamilyUser:
                        comm3.ClientCode = MasterConstans.notapplicable_value;
                        // The loop does not break, so if several entries match, the last one wins.
                        // If none match, the ID and name stay unset.
                        foreach (AdminUserInfo info in UserInfo.ClientList)
                        {
                            if (info.ClientCode == orderInfo.ClientId)
                            {
                                comm3.ClientId = info.ClientCode;
                                comm3.ClientName = info.ClientName;
                            }
                        }
                        break;

                    case Constants.User.FastTrackUser:
                        // Fast-track users get only the fixed client code, with no ID or name.
                        comm3.ClientCode = 12.ToString();
                        break;
                }
                // Reference is prefix|AlertNumber|SessionID|ticks, e.g. "TVQ|7|<session>|<ticks>"
                // for an offline user. Other login types get no prefix, so the string starts with
                // "|". The ticks make successive references differ.
                StringBuilder builder = new StringBuilder();
                if (CalculationManager.GetLoginType() == Constants.User.OfflineUser)
                {
                    builder.Append("TVQ");
                }
                else if (CalculationManager.GetLoginType() == Constants.User.FamilyUser)
                {
                    builder.Append("IFN");
                }
                builder.Append("|");
                builder.Append(orderInfo.AlertNumber.ToString());
                builder.Append("|");
                builder.Append(header.SessionID);
                builder.Append("|");
                builder.Append(DateTime.Now.Ticks);
                comm3.Reference = builder.ToString();
                comm3.AccNo = orderInfo.GetAccountNumber();
                comm3.RefNo = string.Empty;
                comm.Account = Constants.ExchangeOrder.F;
                comm.Exchange = orderInfo.Exchange;
                // Action depends on the price type. M is not listed here, so a market order leaves
                // Action unset even though it got a Rate above.
                switch (orderInfo.PriceType)
                {
                    case Constants.OrderType.L:
                    case Constants.OrderType.SL:
                    case Constants.OrderType.SLM:
                        comm.Action = Constants.Order_Type.BuyOrSell.ToString();
                        break;

                    case Constants.OrderType.SLTOM:
                        comm.Action = Constants.Order_Type.Buy.ToString();
                        break;

                    case Constants.OrderType.TSL:
                        comm.Action = Constants.Order_Type.Sell.ToString();
                        break;
                }
                // The stored list is keyed by the header's session ID, which also appears inside
                // each item's Reference.
                Constants.pushedOrdersComm.Add(header.SessionID, itemComms);
                header.SessionID.UpdateOrderInfoByReference(orderInfo);
                return comm;
            }
            catch (Exception exception)
            {
                // Logs the message and stack, then rethrows with the original stack so callers
                // still see the failure.
                GeneralEvents.Reference(this, $"failed PopulateAdvanceCalculationRequestCommodities-{exception.Message}-{exception.StackTrace}");
                throw;
            }
        }

        /// <summary>
        /// Returns Script|ID|exchange code|Action. With an unlisted exchange the code field is
        /// empty, e.g. "ABC|u1||2".
        /// </summary>
        public static string MessengerOrderInfo(OrderInfo orderInfo)
        {
            // For Action 1, Price on the caller's object is cleared unless it equals ExpiryDate.
            // The returned string does not include Price.
            if (orderInfo.Action == 1)
            {
                if (orderInfo.ExpiryDate != orderInfo.Price)
                {
                    orderInfo.Price = string.Empty;
                }
            }
            StringBuilder builder = new StringBuilder();
            builder.Append(orderInfo.Script).Append("|");
            // Fast-track and family users are identified by LoginID, and all other login types by
            // UserID.
            if ((CalculationManager.GetLoginType() == Constants.User.FastTrackUser) || (CalculationManager.GetLoginType() == Constants.User.FamilyUser))
            {
                builder.Append(Constants.LoginID).Append("|");
            }
            else
            {
                builder.Append(Constants.UserID).Append("|");
            }
            // Each known exchange appends its integer constant in decimal form. Any other exchange
            // appends an empty field, so the field count stays at four.
            switch (orderInfo.Exchange)
            {
                case "NSE":
                    builder.Append(0x136f).Append("|");
                    break;

                case "BSE":
                    builder.Append(0x1374).Append("|");
                    break;

                default:
                    builder.Append(string.Empty).Append("|");
                    break;
            }
            builder.Append(orderInfo.Action);
            return builder.ToString();
        }
    }
}
