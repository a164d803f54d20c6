/*
 * Turns an order from the advance window into a commodity bulk order request, and formats a short
 * text line describing an order for the messenger. PopulateAdvanceOrder fills one group header and
 * one order item from the OrderInfo, the scrip master lookup and static Constants values such as
 * session, user type, login and configuration. It then registers that item under the header's
 * GroupingID in Constants.pushedOrdersComm and through Constants.AddThisMinuteOrder, and returns
 * the request. Along the way it writes defaults back into the caller's OrderInfo (ClientUCC,
 * ScripKey, Day). MessengerOrderInfo is static and shares nothing with the other method except the
 * Constants values it reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.MarketWatch
{
    /// <summary>
    /// Stateless builder: the constructor sets nothing, so each call depends only on its OrderInfo
    /// argument and the static Constants state.
    /// </summary>
    public class BFOrder : IOrderExcel
    {
        public BFOrder()
        {
        }

        /// <summary>
        /// Method to populate a bulk order request from an order of the Advance Window.
        /// </summary>
        public BulkOrderRequestCommodity PopulateAdvanceOrder(OrderInfo orderInfo)
        {
            try
            {
                OrderReportHeader ordHEader = new OrderReportHeader();

                // The session ID becomes the GroupingID, which later keys the pushed-orders
                // registry and the per-minute order record and is embedded in FullKeyData.
                ordHEader.GroupingID = Convert.ToString(Constants.SessionID);

                ordHEader.ClientID = Convert.ToString(1803);

                ordHEader.FlowType =Constants.Equity;
                string accTrueOrFalse = Constants.TrueOrFalse(ordHEader.ClientID, ordHEader.FlowType);
                string forAdmin;
                // A positive ClientCode gets the configured client prefix, so 42 as the code
                // yields the prefix followed by "42"; zero or negative codes add nothing to the
                // account name.
                if (orderInfo.ClientCode > 0)
                {
                    string forClient = Constants.Config.ForClient;
                    forAdmin = string.Concat(forClient, orderInfo.ClientCode);               
                }
                else
                    forAdmin = string.Empty;
                
                ordHEader.AccountName = string.Concat(accTrueOrFalse, forAdmin);
                ordHEader.AccountType =Constants.Config.Client;
                ordHEader.Remarks = Constants.Config.Client;
                ordHEader.EndUserId = Constants.Config.Client;

                List<BulkorderItemComm> Items = new List<BulkorderItemComm>();
                BulkOrderRequestCommodity advOrdReq = new BulkOrderRequestCommodity();
                advOrdReq.GroupHeader = ordHEader;
                BulkorderItemComm advOrd = new BulkorderItemComm();              

                // Fills a missing UCC with the configured default on the caller's OrderInfo
                // itself, so the change is visible after this method returns.
                if (String.IsNullOrEmpty(orderInfo.ClientUCC))
                {
                    orderInfo.ClientUCC = Constants.Config.TrueorFalse;
                }
                advOrd.ClientUCC = orderInfo.ClientUCC;                

                advOrd.ClientCode = orderInfo.ClientSegment;

                DerScripMaster derScripMaster = (DerScripMaster)(Constants.GetScripMaster(Constants.Equity, orderInfo.ScripKey));
                // When the cached scrip master's token disagrees with the order's exchange token,
                // the scrip key is rebuilt from the segment and token and the master is fetched
                // again; the new key is also stored back on orderInfo.
                if (derScripMaster.AutoGenToken != orderInfo.ExchangeTockenNo)
                {
                    orderInfo.ScripKey = Constants.GetScripKey(Constants.GetSegmentId(orderInfo.ClientSegment), orderInfo.ExchangeTockenNo);
                    derScripMaster = (DerScripMaster)(Constants.GetScripMaster(Constants.Equity, orderInfo.ScripKey));
                 }


                advOrd.InstrumentName = derScripMaster.InstrumentName;
                advOrd.Exchange =derScripMaster.Exchange;

                advOrd.Symbol = derScripMaster.Symbol + Constants.EquityFormat;
                advOrd.Series = Constants.EquityFormat;
                advOrd.ExpirationDate = derScripMaster.ExpiryDate;

                // Entries without an option type send the blank option type and "NA" protection;
                // the others send the protection percentage scaled by 100, so 0.05 becomes "5".
                if (derScripMaster.OptionType == Constants.Config.NoOptionType)
                {
                    advOrd.OptionType = Constants.Config.BlankOptionType;
                    advOrd.OpenProtect ="NA";
                }
                else
                {
                    advOrd.OptionType = derScripMaster.OptionType;
                    advOrd.OpenProtect =(derScripMaster.OpenProtectionPercentage * 100f).ToString();
                }

                advOrd.TradeType =orderInfo.TradeType.ToString();
                advOrd.TriggerPrice =orderInfo.TriggerPrice.ToString();
                // The original quantity is converted to Int16 and compared as text with the
                // configured zero value; a match sends the default disclosed quantity instead of a
                // computed one.
                if (string.Compare(Convert.ToString(Convert.ToInt16(orderInfo.OriginalOrdQty)), Constants.Config.BlankVauleZero) == 0)
                {
                    advOrd.DisclosedQty = Constants.Config.TrueorFalse;

                }
                else
                {
                    // Divides by 100 and keeps the text before the first '.', truncating the
                    // fraction: 2550 gives 25.5 and then "25", while 2500 gives "25" directly.
                    advOrd.DisclosedQty = (Convert.ToDecimal(orderInfo.OriginalOrdQty) / 100).ToString().Split('.')[0];
                }

                advOrd.MinQty = (Convert.ToDecimal(orderInfo.MiniFillQty) / 100).ToString().Split('.')[0];
                advOrd.PriceProtect = orderInfo.AMORef.ToString();
                advOrd.MarketProtect = orderInfo.MarketProtection;
                // A missing Day is defaulted on the caller's object before the same divide-by-100
                // truncation is applied to it.
                if (string.IsNullOrEmpty(orderInfo.Day))
                {
                    orderInfo.Day = Constants.Config.TrueorFalse;
                }
                advOrd.DurationDay = (Convert.ToDecimal(orderInfo.Day) / 100).ToString().Split('.')[0];

                //In which product advanced order placed/modified
                switch (Convert.ToInt16(orderInfo.ProductSubType))
                {
                    // Limit, SL-L, SL-M and Sor share one path that uses the order's limit price
                    // or the default when it is empty; MIT and MITCO use the touch price instead.
                    // Sor appears only in this switch, so the Product switch below leaves Product
                    // as it was for Sor orders.
                    case (Int16)Constants.OrderType.Limit:
                    case (Int16)Constants.OrderType.SLL:
                    case (Int16)Constants.OrderType.SLM:
                    case (Int16)Constants.OrderType.Sor:
                        advOrd.ProRataQty = Constants.OpenString;
                        if (string.IsNullOrEmpty(orderInfo.LimitPrice))
                        {
                            advOrd.LimitPrice = Constants.Config.TrueorFalse;
                        }
                        else
                        {
                            advOrd.LimitPrice = orderInfo.LimitPrice;
                        }
                        break;
                    case (Int16)Constants.OrderType.MIT:
                        advOrd.ProRataQty = Constants.StopLimit;
                        advOrd.LimitPrice = orderInfo.TouchPrice;
                        break;
                    case (Int16)Constants.OrderType.MITCO:
                        advOrd.ProRataQty = Constants.CircuitLimitOrder;
                        advOrd.LimitPrice = orderInfo.TouchPrice;
                        break;
                }

                //FullKeyData
                StringBuilder sbFullKeyData = new StringBuilder();
                // FullKeyData is an optional user-type prefix (Admin and Support only) followed by
                // separator, exchange order type, separator, GroupingID, separator and the current
                // tick count, so two calls within one session still produce different keys.
                if (Constants.UserType == Constants.User.Admin)
                    sbFullKeyData.Append(Constants.Config.orderTwo);
                else if (Constants.UserType == Constants.User.Support)
                        sbFullKeyData.Append(Constants.Config.ServerPipe);
                sbFullKeyData.Append(Constants.Config.orderThree);
                sbFullKeyData.Append(orderInfo.ExchangeOrderType.ToString());
                sbFullKeyData.Append(Constants.Config.orderThree);
                sbFullKeyData.Append(ordHEader.GroupingID);
                sbFullKeyData.Append(Constants.Config.orderThree);
                sbFullKeyData.Append(DateTime.Now.Ticks);
                advOrd.FullKeyData = sbFullKeyData.ToString();

                advOrd.Validity = Constants.Config.TrueorFalse;
                advOrd.OrderSource = Constants.Config.OrderSource;
                advOrd.AccountType = Constants.Config.Client;
                advOrd.LogonID = Constants.LoginID;

              // The same item object goes into the request's Orders and into Items, so the list
              // registered below shares this instance with the returned request.
              advOrdReq.Orders.Add(advOrd);
                
                Items.Add(advOrd);

                advOrdReq.ClientSegment = orderInfo.ClientSegment;
                advOrdReq.AccountType = Constants.Config.Client; 
                advOrdReq.LogonID = Convert.ToString(Constants.LoginID);
                // Expiry is the exchange date in short-date form with the configured day-end time
                // appended as text.
                advOrdReq.OrderExpiryTime = Constants.ExchangeTime.Date.ToShortDateString() + Constants.Config.DayEndTime;
                advOrdReq.OrderNo = ((int)Constants.orderIncrementer).ToString();

                // Originator details are set for Admin from the logged-in user and for Support
                // from the client list; Client users only get a client type, and any other user
                // type leaves these fields unset.
                switch (Constants.UserType)
                {
                    case Constants.User.Admin:
                        advOrd.ClientType = Constants.Config.Client;
                        advOrd.OriginatorId = Constants.UserLoginId;
                        advOrd.OriginatorName = Constants.Data.ClientName;
                        advOrd.SubValue = Constants.Data.OutId;
                        break;
                    case Constants.User.Client:
                        advOrd.ClientType = Constants.Config.Admin;
                        break;
                    case Constants.User.Support:
                        advOrd.ClientType = Constants.Config.Client;
                        // The loop does not stop at the first match, so when several records share
                        // the order's UserId, the last one in the list sets the originator fields.
                        foreach (AdminUserInfo adminUserRecord in UserInfo.ClientList)
                        {
                            if (string.Equals(adminUserRecord.Symbol, orderInfo.UserId))
                            {
                                advOrd.OriginatorId = adminUserRecord.Symbol;
                                advOrd.OriginatorName = adminUserRecord.BranchCode;
                            }
                        }
                        break;
                    default:
                        break;


                }
                advOrd.ClientId = orderInfo.ClientId;
                advOrd.LocalOrdNo = string.Empty;
                advOrdReq.Channel = Constants.Config.Channel;
                advOrdReq.SessionId = orderInfo.SessionId;

                switch (Convert.ToInt16(orderInfo.ProductSubType))
                {
                    case (Int16)Constants.OrderType.Limit:
                    case (Int16)Constants.OrderType.SLL:
                    case (Int16)Constants.OrderType.SLM:
                        advOrdReq.Product = Constants.OpenString;
                        break;
                    case (Int16)Constants.OrderType.MIT:
                        advOrdReq.Product = Constants.StopLimit;
                        break;
                    case (Int16)Constants.OrderType.MITCO:
                        advOrdReq.Product = Constants.CircuitLimitOrder;
                        break;

                } 
                // Registration happens only after the request is fully built, so an exception
                // earlier in the method leaves nothing recorded under this GroupingID.
                Constants.pushedOrdersComm.Add(ordHEader.GroupingID, Items);
                Constants.AddThisMinuteOrder(ordHEader.GroupingID, orderInfo);
           
                return advOrdReq;
            }
            catch (Exception exception)
            {
                // Reports the error through the shared event channel and then rethrows with
                // `throw;`, which keeps the original stack trace for the caller.
                GeneralEvents.Reference.ThrowException(this, new BusinessErrorEventArgs("Method -PopulateOrder", exception.Message, Constants.ModuleName, exception.ToString()));
                throw;
            }
        }




        /// <summary>
        /// This method is used to send order info for messenger.
        /// </summary>
        public static string MessengerOrderInfo(OrderInfo orderInfo)
        {
            // For a quantity of exactly 1, the limit price on the caller's OrderInfo is cleared
            // unless it equals the exchange token number; this change outlives the call.
            if (orderInfo.Quantity == 1)
            {
                if (orderInfo.ExchangeTockenNo != orderInfo.LimitPrice)
                {
                    orderInfo.LimitPrice = string.Empty;
                }
            }


            StringBuilder order = new StringBuilder();

            order.Append(orderInfo.OrderMode);
            order.Append(Constants.Config.BlankSpace);

            // Client and Support users get the name from ScripeName(); every other user type,
            // Admin included, gets ClientScripeName.
            if (Constants.UserType == Constants.User.Client || Constants.UserType == Constants.User.Support)
            {
                order.Append(Constants.ScripeName());
                order.Append(Constants.Config.BlankSpace);
            }
            else
            {
                order.Append(Constants.ClientScripeName);
                order.Append(Constants.Config.BlankSpace);             
            }
            // Price types other than limit and stop-loss limit append an empty string plus a
            // space, so the quantity still follows a separator and the message keeps its mode,
            // scrip, type, quantity layout.
            switch (orderInfo.PriceType)
            {
                case Constants.Config.LimitOrder:
                    order.Append(Constants.Config.limitProductSubType);
                    order.Append(Constants.Config.BlankSpace);
                    break;
                case Constants.Config.StopLossLimitOrder:
                    order.Append(Constants.Config.stopLossLimit);
                    order.Append(Constants.Config.BlankSpace);
                    break;
                default:
                    order.Append(string.Empty);
                    order.Append(Constants.Config.BlankSpace);
                    break;
            }
            order.Append(orderInfo.Quantity);
            return Convert.ToString(order);
        }




    }
}
