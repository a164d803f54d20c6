/*
 * Handles the client's side of order confirmations and feed subscriptions.
 * CashOrderConfirmationNew looks up the locally kept order for a server confirmation and reads
 * exchange-specific fields from the message array. It builds an OrderConfirmationMessage for
 * display and records risk data in the shared DicOrderDetails map through the
 * SaveOrderDetailsToLocal overloads. SubscribeMWList hands market watch items to LowLatencyData
 * after counting them against a watch limit, while ReceiveFeeds and PopulateIndices turn
 * subscribed feed data or index values into the shared ct tick. SubscribeUnsubscripeMktDepth keeps
 * subscribedScrips as a per-scrip list of modules, sending a subscribe message only for the first
 * module and an unsubscribe message only when the last module leaves.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Forms;
using System.Windows.Controls.Primitives;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.ServiceModel;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.TS.Equity;


namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {

        #region  Public Members

        /// <summary>
        /// To receive the cash order confirmation from Server side
        /// </summary>
        /// <param name="data">Array string data</param>
        public void CashOrderConfirmationNew(string[] data)
        {
            // Any failure is caught below and logged, such as a data array shorter than the
            // indexes read here; steps already done, like the first risk-data save, stay in
            // effect.
            try
            {
                #region Variable Declaration

                // spName, surName and brName carry the order number, log id and order user type
                // picked by exchange below; they stay empty for currency and mutual fund
                // confirmations, so the message then shows empty values.
                string spName = string.Empty;
                string surName = string.Empty;
                string brName = string.Empty;
                // data[3] is the local order id that keys the pending order; GetOrderDetail
                // returns a pair whose first item is the order, and a null pair or null order ends
                // the method with nothing shown.
                var ordFn = OrderHelper.GetOrderDetail(data[3]);
                IOrder neword = null;

                #endregion Variable Declaration
                if (ordFn != null)
                    neword = ordFn.Item1;
                if (neword == null)
                    return;

                // This first save keys the risk data by the local order id from data[3]; a second
                // save near the end keys it by data[10], the same field later put on the message
                // as the gateway id.
                SaveOrderDetailsToLocal(data[3], neword);

                // For a broker login, the gateway order number in data[10] is tied to the selected
                // client id.
                if (Constants.User.AsBroker == Ticker.Global.Utility.Helper.GetUserType())
                {
                    OBOHelper.SSaveOBOOrderNoToSPData(Constants.SelectedClientId, data[10]);
                }
                Constants.OrderTradeType orderTradeType;
                var exc = neword.ExchangeType;

                // The exchange decides the field offsets: equity and F&O messages carry the three
                // values at 12 to 14, commodity messages one field earlier at 11 to 13.
                switch (exc)
                {
                    //For NSE
                    case Exchange.NSE:
                    case Exchange.BSE:
                    case Exchange.NFO:
                    case Exchange.BFO:
                        #region NSE

                        // Order No
                        spName = data[12];
                        // LogID
                        surName = data[13];
                        //OrderUserType
                        brName = data[14];
                        break;
                    #endregion
                    //For MCX
                    case Exchange.MCX:
                    case Exchange.NCDEX:
                        #region MCX
                        // Order No
                        spName = data[11];
                        // LogID
                        surName = data[12];
                        //OrderUserType
                        brName = data[13];
                        break;
                    #endregion
                    case Exchange.Currencyfo:
                        break;
                    //MF
                    case Exchange.Mutual_Fund:
                        break;
                }

                // If the trade type text does not parse as an OrderTradeType, TryParse leaves
                // orderTradeType at the enum's zero value and the method goes on.
                System.Enum.TryParse(Helper.GetTradeType(neword).ToString(), out orderTradeType);
                // Create the OrderConfirmation Message to Show the Order Confirmation 
                var ocm = new OrderConfirmationMessage();
                ocm.OrderID = spName;
                ocm.LogId = surName;
                ocm.OrderUserType = brName;
                ocm.ExchangeType = neword.ExchangeType.ToString();

                ocm.AccountId = data[9];
                ocm.GatewayId = data[10];
                // The order takes whatever Status the new message object starts with, since
                // nothing above sets ocm.Status.
                neword.OrderStatus = ocm.Status;

                ocm.OrderPrice = neword.Price.ToString();

                // A zero price marks a market order; any other price, e.g. 250.50, is shown as a
                // limit order.
                ocm.OrderPriceType = neword.Price == decimal.Zero ? Constants.OrderPriceType.Market : Constants.OrderPriceType.Limit;
                ocm.Type = neword.Type;
                ocm.ProductType = neword.TradeType;
                ocm.ScripId = neword.ItemId.ToString();
                ocm.CompanyName = neword.Name;
                ocm.ScripPrice = neword.ScripPrice.ToString();
                ocm.TradedOrderType = neword.SubType;
                ocm.ExpDate = neword.ExpiryDate;
                ocm.Quantity = neword.Quantity;
                ocm.Strategy = neword.AdvOrderType;
                ocm.TradeType = neword.TradeType.ToString().ToUpper();
                ocm.OrderTradeType = orderTradeType;

                // Only bracket, bracket-TSL, normal and TSL orders get a message text here; any
                // other advanced type leaves Message unset.
                switch (neword.AdvOrderType)
                {
                    #region Bracket Order and Bracket with TSL Order

                    case AdvOrderType.Bracket:
                    case AdvOrderType.BracketTSL:
                        ocm.Message = Language.GetMsgById(5801);

                        var bracketOrder = neword as IBracketOrder;
                        if (bracketOrder != null)
                        {
                            // For a sell, target and stop-loss are swapped on the message, so the
                            // StopLoss value appears as the target and TargetPrice as the
                            // stop-loss.
                            switch (neword.Type)
                            {
                                case BuySellType.Buy:
                                    {
                                        ocm.TargetPrice = bracketOrder.TargetPrice.ToString();
                                        ocm.StoplossPrice = bracketOrder.StopLoss.ToString();
                                        break;
                                    }
                                case BuySellType.Sell:
                                    {
                                        ocm.TargetPrice = bracketOrder.StopLoss.ToString();
                                        ocm.StoplossPrice = bracketOrder.TargetPrice.ToString();
                                        break;
                                    }
                            }

                            // Disclosed quantity is filled only for bracket and TSL orders; normal
                            // orders leave it unset.
                            ocm.DiscloseQty = bracketOrder.DiscloseQty.ToString();
                        }

                        // An order that also implements IBracketTSLOrder gets a trailing price on
                        // top of the bracket fields set above.
                        var order = neword as IBracketTSLOrder;
                        if (order != null)
                        {
                            switch (neword.Type)
                            {
                                case BuySellType.Buy:
                                    {
                                        // Trailing price is the scrip price moved by the trigger
                                        // offset, up for buys and down for sells; e.g. scrip price
                                        // 100 with trigger 2 gives 102 for a buy and 98 for a
                                        // sell.
                                        ocm.TrailingPrice = Helper.FormatTrailingString(neword.ScripPrice + order.StopLossTriggerPrice);
                                        break;
                                    }
                                case BuySellType.Sell:
                                    {
                                        ocm.TrailingPrice = Helper.FormatTrailingString(neword.ScripPrice - order.StopLossTriggerPrice);
                                        break;
                                    }
                            }
                        }

                        break;

                    #endregion Bracket Order and Bracket with TSL Order

                    #region Normal Order

                    case AdvOrderType.Normal:
                        ocm.Message = Language.GetMsgById(5816);
                        break;

                    #endregion Normal Order

                    #region TSL Order

                    case AdvOrderType.TSL:
                        ocm.Message = Language.GetMsgById(5829);
                        // TSL orders use the same trailing rule as bracket TSL orders but fill no
                        // target or stop-loss.
                        var tslOrder = neword as ITSLOrder;
                        if (tslOrder != null)
                        {
                            switch (neword.Type)
                            {
                                case BuySellType.Buy:
                                    {
                                        ocm.TrailingPrice = Helper.FormatTrailingString(neword.ScripPrice + tslOrder.StopLossTriggerPrice);
                                        break;
                                    }
                                case BuySellType.Sell:
                                    {
                                        ocm.TrailingPrice = Helper.FormatTrailingString(neword.ScripPrice - tslOrder.StopLossTriggerPrice);
                                        break;
                                    }
                            }

                            ocm.DiscloseQty = tslOrder.DiscloseQty.ToString();
                        }
                        break;

                    #endregion TSL Order
                }
                // The dialog is skipped when the user has turned off order confirmation messages;
                // clearing the fields and saving risk data still happen.
                if (!AppSettings.GetInstance().DoNotShowMsgOrderConfirmation)
                {
                    CustomMessageBox.ShowDailogBox(ocm.ToString(), Helper.PrepareOrderConfirmationMessage(ocm));
                }

                //Clear the order placement window            
                CommonHelpers.ClearOrderFields();
                //Save Order details in RiskData for risk management mesages
                SaveOrderDetailsToLocal(data[10], Helper.ConvertIOrderToOrder(neword));
                if (Constants.GetUserType() == Constants.UserType.Broker)
                {
                    var isRptActive = AppSettings.GetInstance().isRptActive;
                    if (isRptActive == true && Constants.IsNewReport == true)
                    {
                        // ShowNewReport runs through Dispatcher.Invoke, so this thread waits until
                        // the UI thread has run it.
                        System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(ShowNewReport));
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(ex);
            }


        }
        #endregion

        #region Tick
        /// <summary>
        /// Finds or creates the RiskData entry for a local order id in the shared DicOrderDetails
        /// map. An existing entry keeps its ClientId and only has account, TSL flag and
        /// ParentOrderNo refreshed, while a new one gets ClientId set to NotApplicable.
        /// ParentOrderNo is filled from the order's Price. A null order throws on the first read
        /// and lands in the catch, which logs the error with the order id.
        /// </summary>
        private static void SaveOrderDetailsToLocal(string localOrderId, OrderInfo order)
        {
            try
            {
                RiskData riskData;
                // To find or add the risk data based on the local order id
                if (Client.GetInstance().DicOrderDetails.ContainsKey(localOrderId))
                {
                    // ContainsKey followed by the indexer or Add keeps one entry per id, so
                    // calling again with the same id updates rather than duplicates it.
                    riskData = Client.GetInstance().DicOrderDetails[localOrderId];
                    riskData.AccountId = Convert.ToString(order.AccountId);
                    riskData.IsTslTarget = order.IsTslTarget;
                    riskData.ParentOrderNo = order.Price;
                }
                else
                {
                    riskData = new RiskData();
                    riskData.AccountId = Convert.ToString(order.AccountId);
                    riskData.IsTslTarget = order.IsTslTarget;
                    riskData.ClientId = Constants.NotApplicable;
                    riskData.ParentOrderNo = order.Price;
                    Client.GetInstance().DicOrderDetails.Add(localOrderId, riskData);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged, not rethrown, so the caller carries on with its
                // confirmation flow.
                GeneralEvents.Reference.Log(Language.GetMsgById(68) + ex + Language.GetMsgById(69) + localOrderId);
            }
        }

        // Save the risk data for sp order
        private static void SaveOrderDetailsToLocal(string localOrderId, IPlan order)
        {
            // Same find-or-add as the OrderInfo overload, but AccountId is assigned directly
            // rather than converted to a string, and a null order returns early without logging.
            try
            {
                if (order == null)
                {
                    return;
                }


                RiskData riskData;
                // To find or add the risk data based on the local order id
                if (Client.GetInstance().DicOrderDetails.ContainsKey(localOrderId))
                {
                    // To get the local order details and to update the riskdata details
                    riskData = Client.GetInstance().DicOrderDetails[localOrderId];
                    riskData.AccountId = order.AccountId;
                    riskData.IsTslTarget = order.IsTslTarget;
                    riskData.ParentOrderNo = order.Price;
                }
                else
                {
                    riskData = new RiskData();
                    riskData.AccountId = order.AccountId;
                    riskData.IsTslTarget = order.IsTslTarget;
                    riskData.ClientId = Constants.NotApplicable;
                    riskData.ParentOrderNo = order.Price;
                    Client.GetInstance().DicOrderDetails.Add(localOrderId, riskData);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(Language.GetMsgById(68) + ex + Language.GetMsgById(69) + localOrderId);
            }
        }
        /// <summary>
        /// Subscribes broker-house messages for a user only when a TTServer connection exists.
        /// NSE_MCX goes through SPRequestClass, MCX_SX goes through SXRequestClass, and any other
        /// server does nothing; sender is not read.
        /// </summary>
        private void SubscribeBrokerHouse(object sender, Constants.Server ks, string userId)
        {
            if (this.TTServer != null)
            {
                switch (ks)
                {
                    case Constants.Server.NSE_MCX:
                        SPRequestClass.GetInstance(this).SubScribeSPMsgs(userId, false);
                        break;

                    case Constants.Server.MCX_SX:
                        SXRequestClass.GetInstance(this).SubScribeSPMsgs(userId, false);
                        break;
                    default:
                        break;
                }
            }
        }

               

        // Subscribe Watch list

        private List<Tick> SubscribeMWList(List<MarketWatchItem> mwi, bool isSubscribe, Constants.TTModules module)
        {

            #region Variable Declaration
            // Nothing is ever added to listTick, so callers receive an empty list on success and
            // null when there is no server or a step throws.
            List<Tick> listTick = new List<Tick>();
            int allWatchCount;
            bool isEquityWatchSubscribed;
            #endregion Variable Declaration

            if (this.TTServer != null)
            {

                try
                {

                    #region Get Count For ALL Watch Scrips
                    // Check to Get the Count for ALL Watch Scrips

                    if (isSubscribe)
                    {
                        // Counting starts from the scrips already subscribed on the five feed
                        // exchanges; e.g. 40 NSE, 20 BSE, 30 NFO and none elsewhere gives 90.
                        allWatchCount =
                            Pelralix.TradeTiger.OrderReport.General.GetCount(this.FeedServerExchanges.NCExchange.ScripSubscriptionList) +
                            Pelralix.TradeTiger.OrderReport.General.GetCount(this.FeedServerExchanges.BCExchange.ScripSubscriptionList) +
                            Pelralix.TradeTiger.OrderReport.General.GetCount(this.FeedServerExchanges.NFExchange.ScripSubscriptionList) +
                            Pelralix.TradeTiger.OrderReport.General.GetCount(this.FeedServerExchanges.MXExchange.ScripSubscriptionList) +
                            Pelralix.TradeTiger.OrderReport.General.GetCount(this.FeedServerExchanges.NXExchange.ScripSubscriptionList);

                        //To Define whether equity watch is completely subscribed or not
                        isEquityWatchSubscribed = false;

                        // Each item on one of the five counted feed exchanges adds one, and once
                        // the total passes CountForMarketWatch the flag stops further counting.
                        // With a limit of 100 and 99 already subscribed, the first counted item
                        // makes 100 and the second makes 101, so that second item is the one
                        // stored.
                        mwi.ForEach(item =>
                        {
                            // To Check whether equity watch is completely subscribed or not
                            // If "isEquityWatchSubscribed" is false then execute the code.
                            //else no need to execute it
                            if (!isEquityWatchSubscribed)
                            {

                                allWatchCount = item.FeedExchangeToken.Equals(Constants.NSE) ? allWatchCount + 1 :
                                item.FeedExchangeToken.Equals(Constants.BSE) ? allWatchCount + 1 :
                                item.FeedExchangeToken.Equals(Constants.NFO) ? allWatchCount + 1 :
                                item.FeedExchangeToken.Equals(Constants.MCX) ? allWatchCount + 1 :
                                item.FeedExchangeToken.Equals(Constants.NCDEX) ? allWatchCount + 1 :
                                allWatchCount;

                                // Compares the allwatchcount with the count allowed for the market watch and 
                                //if the count is greater than it then only
                                //it removes the scrip from the MW and prevent from subscribing.
                                if (allWatchCount > Constants.CountForMarketWatch)
                                {
                                    // These two class fields are only set here; the whole list is
                                    // still passed on for subscription below.
                                    _isMarketWatchCountIsAware = true;
                                    isEquityWatchSubscribed = true;
                                    _mwiItem = item;
                                }
                            }

                        });
                    }

                    #endregion Get Count For ALL Watch Scrips

                    // Subscribe To list of Scrips
                    if (mwi.Count > 1)
                    {
                        // Two or more items go in one batch call, a single item goes through
                        // HandleSingleWatch, and an empty list is not sent at all; the returned
                        // values are not used.
                        var watches = LowLatencyData.GetInstance(this).HandleWatches(mwi, isSubscribe, module);
                    }
                    else if (mwi.Count == 1)
                    {
                        var tick = LowLatencyData.GetInstance(this).HandleSingleWatch(mwi[0], isSubscribe, module);
                    }

                    return listTick;
                }
                catch (Exception)
                {
                    // Any exception, such as a null mwi, turns the result into null.
                    listTick = null;
                }
            }
            else
            {
                return null;
            }

            return listTick;
        }

        /// <summary>
        /// Returns true only when the scrip is not subscribed on fe, size is below ApplicationCount
        /// and no index matches the item's toolbar name; every other path, including exceptions,
        /// returns false. Its main effect is to leave the newest tick in the shared ct field.
        /// </summary>
        private bool ReceiveFeeds(FeedExchange fe, MarketWatchItem mwi, int size)
        {
            try
            {
                // Update the Market Summary or Market watch based on the scrip subscribed
                if (!fe.ScripSubscriptionList.Contains(mwi.ScripCode))
                {
                    // At or above ApplicationCount an unsubscribed scrip is dropped; the braced
                    // block below is a plain block that runs whenever size is under the limit.
                    if (size >= Constants.ApplicationCount) return false;
                    {
                        // TO UPDATE THE INDICES VALUES
                        var dic = MarketData.IndexValues.FirstOrDefault(x => x.Value.ToolbarScrip == mwi.ToolbarScripName);
                        // FirstOrDefault on the index map yields a default pair whose Value is
                        // null when no ToolbarScrip matches, which this check relies on.
                        var ind = dic.Value;
                        if (ind == null) return true;
                        PopulateIndices(ind);
                        return false;
                    }

                }
                // A subscribed scrip with a cached entry is converted into ct; a subscribed scrip
                // with no entry leaves ct as it was.
                if (fe.ScripTickList.ContainsKey(mwi.ScripCode))
                {
                    ct = Helpers.ToTick(fe.ScripTickList[mwi.ScripCode]);
                }
                // A matching index then replaces ct through PopulateIndices, so for an index scrip
                // the index values win over the cached feed tick.
                var item = MarketData.IndexValues.FirstOrDefault(x => x.Value.ToolbarScrip == mwi.ToolbarScripName);
                var index = item.Value;
                if (index != null)
                {
                    PopulateIndices(index);
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Builds a fresh tick for the index's scrip from the index values and stores it in ct. The
        /// time stamp is the current exchange time, and FormatedDateTime keeps only its time of
        /// day, e.g. 09:15:30 for a morning stamp. TotalBuyQuantity passes through text before
        /// becoming a double.
        /// </summary>
        private void PopulateIndices(MarketIndex mi)
        {
            var a = mi;
            var temp = Helpers.CreateTick(a.Scrip.ScripCode);
            temp.LowerCircuitLimit = mi.Scrip.LowerCircuitLimit;
            temp.UpperCircuitLimit = mi.Scrip.UpperCircuitLimit;
            temp.LastTradedPrice1 = a.IndexValue;
            temp.AverageTradedPrice = a.AverageTradedPrice;
            temp.ClosingPrice = a.ClosePrice;
            temp.High = a.HighValue;
            temp.Low = a.LowValue;
            temp.High52Week = a.YearHigh;
            temp.Low52Week = a.YearLow;
            temp.OpenInterest = a.OpenInterest;
            temp.OpenPrice = a.OpenValue;
            temp.Sell1 = a.Sell1Rate;
            temp.Bid1 = a.Bid1Rate;
            temp.LastUpdateTime = Constants.ExchangeTime;
            var dateTime = temp.LastUpdateTime;
            temp.FormatedDateTime = dateTime.TimeOfDay.ToString();
            temp.TotalBuyQuantity = Convert.ToDouble(a.TotalBuyQuantity.ToString());

            // ct is assigned only after every field is copied, so an exception above leaves the
            // previous tick in place.
            ct = temp;
        }
        /// <summary>
        /// Sends a market depth request on behalf of Module43. The reply from
        /// SubscribeUnsubscripeMktDepth is kept in res and not passed on, so this method returns
        /// null in every case; errors are logged.
        /// </summary>
        private MarketDepthVO SendMarketDepthSubscribeRequest(MarketDepthRequest mdr, bool isSubscribe)
        {
            MarketDepthVO marketData = null;
            try
            {
                MarketDepthVO res = this.SubscribeUnsubscripeMktDepth(mdr, isSubscribe, Constants.TTModules.Module43);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(Helpers.GetStackTraceAsString(ex) + ex.Message);
            }
            return marketData;
        }

      
        /// <summary>
        /// Reference-counts market depth subscriptions per scrip in subscribedScrips. A subscribe
        /// sends the server message only when the key is new, then returns the depth object already
        /// held for that scrip, if any. An unsubscribe removes the module and sends the server
        /// message only once no module remains. Returns null for unsubscribes, for unknown
        /// exchanges and on errors.
        /// </summary>
        public MarketDepthVO SubscribeUnsubscripeMktDepth(MarketDepthRequest mdr, bool subscribe, Constants.TTModules module)
        {
            MarketDepthVO modVO = null;
            try
            {

                // The key joins the exchange code and scrip code with nothing between, so each
                // exchange's scrip gets its own entry.
                string scCode = string.Concat(Helper.GetExchangeCode(mdr.Exchange), mdr.ScripCode);
                string strOperation = Constants.NotApplicable;
                // The message reads start char, session id, operation, segment, MarketDepthInfo,
                // then exchange code and scrip code joined by MSG_ATTR_DELIMITER, then end char,
                // each part separated by DELIMITER_MSG; sbMsg and res refer to the same builder.
                StringBuilder res = new StringBuilder();

                // Check for subscription or unsuscription request
                if (subscribe)
                {
                    // The same message layout serves both directions; only the transaction code
                    // and the segment derived from it change.
                    strOperation = Helper.GetTranCode(Constants.RequestTranCode.SUBSCRIBE_MARKET_DEPTH);
                }
                else
                {
                    strOperation = Helper.GetTranCode(Constants.RequestTranCode.UNSUBSCRIBE_MARKET_DEPTH);
                }

                // Prepare Message Pattern respective to request type
                var sbMsg = res
                .Append(Constants.SERVER_REQUEST_MSG_START_CHAR)
                .Append(Constants.DELIMITER_MSG)
                .Append(Constants.SessionID)
                .Append(Constants.DELIMITER_MSG)
                .Append(strOperation)
                .Append(Constants.DELIMITER_MSG)
                .Append(Helper.GetSegment(strOperation, Helper.GetExchangeCode(mdr.Exchange)))
                .Append(Constants.DELIMITER_MSG)
                .Append(Constants.MarketDepthInfo)
                .Append(Constants.DELIMITER_MSG)
                .Append(Helper.GetExchangeCode(mdr.Exchange))
                .Append(Constants.MSG_ATTR_DELIMITER)
                .Append(mdr.ScripCode)
                .Append(Constants.DELIMITER_MSG)
                .Append(Constants.SERVER_REQUEST_MSG_END_CHAR);

                // Check for subscription or unsuscription request
                if (subscribe)
                {
                    //Checks to Send the Equity watch to MDreader or not
                    if (subscribedScrips.ContainsKey(scCode) == false)
                    {
                        // For a new key, Module11 requests are refused once the depth collection
                        // holds more than CountForMarketDepth entries, while other modules are
                        // always let through. A refused request sends nothing and registers no
                        // module.
                        if (module != TradeTiger.Global.Constants.TTModules.Module11 ||
                            this.FeedServerExchanges.DicMarketDepthCollection.Count <= Constants.CountForMarketDepth ||
                            this.FeedServerExchanges.DicMarketDepthCollection.Count == 0)
                        {
                            // The key is registered with the calling module before the message is
                            // sent, so a repeat call from any module skips the send.
                            subscribedScrips[scCode] = new List<Constants.TTModules>() { module };
                            modVO = null;
                            SPRequestClass.GetInstance(this).SubScribeSPMsgs(res.ToString(), false);
                        }
                    }

                    List<Constants.TTModules> modules;
                    // Whether the scrip was sent now or earlier, the depth object already held for
                    // it is looked up on its exchange. Mutual funds use LowLatencyData's MF
                    // exchange, and any other exchange code leaves modVO null.
                    switch (Helper.GetExchangeCode(mdr.Exchange))
                    {
                        case Constants.NSE:
                            if (this.FeedServerExchanges.NCExchange.MarketDepthScripSubscriptionList.ContainsKey(mdr.ScripCode))
                                modVO = this.FeedServerExchanges.NCExchange.MarketDepthScripSubscriptionList[mdr.ScripCode];
                            break;
                        case Constants.NFO:
                            if (this.FeedServerExchanges.NFExchange.MarketDepthScripSubscriptionList.ContainsKey(mdr.ScripCode))
                                modVO = this.FeedServerExchanges.NFExchange.MarketDepthScripSubscriptionList[mdr.ScripCode];
                            break;
                        case Constants.BSE:
                            if (this.FeedServerExchanges.BCExchange.MarketDepthScripSubscriptionList.ContainsKey(mdr.ScripCode))
                                modVO = this.FeedServerExchanges.BCExchange.MarketDepthScripSubscriptionList[mdr.ScripCode];
                            break;
                        case Constants.MCX:
                            if (this.FeedServerExchanges.MXExchange.MarketDepthScripSubscriptionList.ContainsKey(mdr.ScripCode))
                                modVO = this.FeedServerExchanges.MXExchange.MarketDepthScripSubscriptionList[mdr.ScripCode];
                            break;
                        case Constants.NCDEX:
                            if (this.FeedServerExchanges.NXExchange.MarketDepthScripSubscriptionList.ContainsKey(mdr.ScripCode))
                                modVO = this.FeedServerExchanges.NXExchange.MarketDepthScripSubscriptionList[mdr.ScripCode];
                            break;
                        case Constants.MF:
                            if (LowLatencyData.GetInstance(this).MFExchange.MarketDepthScripSubscriptionList.ContainsKey(mdr.ScripCode))
                                modVO = LowLatencyData.GetInstance(this).MFExchange.MarketDepthScripSubscriptionList[mdr.ScripCode];
                            break;
                    }
                    // This new list is discarded: TryGetValue sets modules to null when the key is
                    // absent, as after a refused Module11 request.
                    modules = new List<Constants.TTModules>();
                    //To Get the Scrip Key Value Pair 

                    /*This Condition Prevent to Send the subscribtion Message to Server if it is Already Subscribed */

                    subscribedScrips.TryGetValue(scCode, out modules);
                    // A module joins an existing key once, so repeated subscribes from it add no
                    // duplicate.
                    if (modules != null)
                    {
                        if (!modules.Contains(module))
                        {
                            modules.Add(module);
                        }
                    }
                }
                else if (!subscribe)
                {
                    //Check any scrip is still subscribed
                    List<Constants.TTModules> modules = null;

                    subscribedScrips.TryGetValue(scCode, out modules);
                    // Unsubscribing a scrip that no module holds does nothing and returns null.
                    if (modules == null || modules.Count <= 0)
                    {
                        return null;
                    }

                    // Remove takes out one occurrence; if the module was not listed, the count is
                    // unchanged and nothing is sent unless the list was already empty.
                    var ind = modules.Remove(module);

                    // Only the last module's departure sends the unsubscribe. With Module11 and
                    // Module43 listed, dropping Module43 leaves Module11 and sends nothing;
                    // dropping Module11 next empties the list and unsubscribes.
                    if (modules.Count == 0)
                    {
                        try
                        {
                            List<Constants.TTModules> removedModules = null;
                            var isRemoved = subscribedScrips.TryRemove(scCode, out removedModules);
                        }
                        catch (Exception removeEx)
                        {
                            GeneralEvents.Reference.Log("SubscribeUnsubscripeMktDepth: " + removeEx);
                        }

                        SPRequestClass.GetInstance(this).SubScribeSPMsgs(res.ToString(), false);

                        // The scrip's feed watch is also released through HandleSingleWatch,
                        // always as Module11, using the scrip code as the token.
                        var watchItem = new MarketWatchItem();
                        watchItem.Exchange = mdr.Exchange;
                        watchItem.Token = mdr.ScripCode;
                        var isHandled = LowLatencyData.GetInstance(this).HandleSingleWatch(watchItem, false, Constants.TTModules.Module11);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(Helpers.GetStackTraceAsString(ex) + ex.Message);
            }
            // For subscribes this is the depth object found above, or null if none is held yet;
            // the unsubscribe path never sets it.
            return modVO;
        }

        #endregion

    }
}
