/*
 * Keeps the strategy calls held by StrategyMasterDatas in step with incoming server data: the live
 * StrategyCalls list, the ActedStrategyCalls list and the SubscribedStrategyCalls subset. Incoming
 * records are pipe-delimited strings whose fields are read by fixed position, with the call id in
 * field 21 for call records. AddActedCalls and UpdateStrategycall merge records into existing
 * entries by that id, and AddCallHistory appends history rows to the matching calls. Listeners
 * learn of changes through the OnActedCalls, OnStrategyCallAddUpdate and OnCMPrequest events. The
 * getters filter these lists and the subscription list by product, strategy or scrip, and most
 * methods report exceptions through GeneralEvents and return a default value instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.StrategyRepository.Models;
using Pelralix.TradeTiger.StrategyRepository.Views;

namespace Pelralix.TradeTiger.StrategyRepository
{
    public partial class StrategyMasterDatas
    {
        #region [Operation Handlers]
        /*---------------------------------------------------------------------[ HANDLERS ]*/


        /*---------------------------[ ADD ]*/
        #region [Add Acted Calls]

        public void AddActedCalls(bool isDeltaDownload, List<string> data)
        {
            // Each string in data is one acted call. An acted entry with the same call id is
            // reused and overwritten; otherwise a new StrategyCall is filled. Sending the same
            // record twice therefore updates the entry and does not duplicate it.
            try
            {
                for (int i = 0; i < data.Count; i++)
                {
                    string[] str = data[i].Split('|');

                    // Field 21 holds the StrategyCallId and is parsed again for each comparison. A
                    // record with fewer than 27 fields throws at the first missing index. The
                    // outer catch then ends the whole batch, so later records are not processed.
                    var mSC = ActedStrategyCalls.FirstOrDefault(s => s.StrategyCallId == Utility.ToLong(str[21]));

                    if (mSC == null)
                    {
                        mSC = new StrategyCall();
                    }

                    // Fields map by fixed position 0 to 26. Fields 8, 16, 23 and 24 are stored as
                    // raw text, while the others go through the Utility and Utilities converters.
                    mSC.StrategyId = Utility.ToInteger(str[0]);
                    mSC.StrategyCode = Utility.ToInteger(str[1]);
                    mSC.AssetID = Utility.ToInteger(str[2]);
                    mSC.AssetCode = Utility.ToInteger(str[3]);
                    mSC.ExchangeId = Utility.ToInteger(str[4]);
                    mSC.ExchangeCode = Utility.ToInteger(str[5]);
                    mSC.LanguageId = Utility.ToInteger(str[6]);
                    mSC.ProductId = Utility.ToInteger(str[7]);
                    mSC.Remarks = str[8];
                    mSC.OrderTypeID = Utility.ToByte(str[9]);
                    mSC.LastTradedPrice = Utility.ToDecimal(str[10]);
                    mSC.OpenPrice = Utility.ToDecimal(str[11]);
                    mSC.ClosePrice = Utility.ToDecimal(str[12]);
                    mSC.HighPrice = Utility.ToDecimal(str[13]);
                    mSC.LowPrice = Utility.ToDecimal(str[14]);
                    mSC.APR_LTP = Utility.ToDecimal(str[15]);
                    mSC.OrderDisclosedQuanity = str[16];
                    mSC.ReferenceNo = Utility.ToInteger(str[17]);
                    mSC.TotalTradeQuantity = Utility.ToInteger(str[18]);
                    mSC.MarketLot = Utility.ToInteger(str[19]);
                    mSC.DateAndTime = Utilities.ToDateTime(str[20]);
                    mSC.StrategyCallId = Utility.ToLong(str[21]);
                    mSC.IsNeedToHideDelete = Utilities.ToBoolean(str[22]);
                    mSC.CallNumber = str[23];
                    mSC.ReferenceCallNumber = str[24];
                    mSC.AlertId = Utility.ToLong(str[25]);
                    mSC.ScripRefNo = Utility.ToInteger(str[26]);
                    mSC.IsActed = true;

                    // The same call can also exist in the live StrategyCalls list as a separate
                    // object. Flagging that object as acted keeps both lists showing the same
                    // state.
                    var y = StrategyCalls.FirstOrDefault(s => s.StrategyCallId == mSC.StrategyCallId);

                    if (y != null)
                        y.IsActed = true;

                    // Only a newly created entry passes this check, because a reused one is
                    // already in the list. So OnActedCalls fires with Create once per call id, and
                    // later updates of an existing acted call raise no event.
                    if (!ActedStrategyCalls.Any(l => l.StrategyCallId == mSC.StrategyCallId))
                    {
                        mSC.IsActed = true;

                        ActedStrategyCalls.Add(mSC);

                        if (OnActedCalls != null)
                            OnActedCalls(Constants.eCRUD.Create, mSC);
                    }
                }

                // On a delta download, reconciliation runs once after the whole batch is merged.
                // The full acted list is then passed to OnCMPrequest as a new list made by ToList.
                if (isDeltaDownload)
                {
                    // Acted Calls Start
                    ReconcileActedCalls();
                    // Acted Calls End

                    if (OnCMPrequest != null)
                        OnCMPrequest(true, ActedStrategyCalls.ToList());
                }
            }
            catch (Exception exception)
            {
                // The error is reported with the method name and swallowed. Entries merged before
                // the failing record stay in the list.
                GeneralEvents.Reference.Investor_General_Exception("AddActedCalls", exception);
            }
        }
        #endregion

        public IEnumerable<StrategyCall> GetActedStrategyCalls(int productID)
        {

            // Keeps acted calls of the given product whose ScripRefNo is positive, so entries with
            // zero or negative references are left out. ToArray returns a snapshot that later list
            // changes do not affect.
            var y = ActedStrategyCalls.Where(s => s.ProductId == productID && s.ScripRefNo > 0).ToArray();
            return y;
        }

        /// <summary>
        /// Splits each requested scrip name on the delimiter characters, dropping empty parts, and
        /// collects the first live call whose ScripName equals each part. The matches are appended
        /// to SubscribedStrategyCalls with no duplicate check, so a call already subscribed can be
        /// added again.
        /// </summary>
        private void AddSubscriptionCalls(SubscribeScripName subscriptionCall)
        {
            try
            {
                StrategyCall mSC = null;
                IList<StrategyCall> lstCalls = new List<StrategyCall>();
                // The search runs under the StrategyCalls lock and gathers matches in a local
                // list. SubscribedStrategyCalls is locked only afterwards, so the two locks are
                // never held at the same time.
                lock (StrategyCalls)
                {
                    foreach (var item in subscriptionCall.Scrip)
                    {
                        string[] scripNames = item.ScripName.Split(Constants.DELIMETER_CHARETERS.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                        foreach (var scripName in scripNames)
                        {
                            mSC = StrategyCalls.FirstOrDefault(s => s.ScripName == scripName);

                            if (mSC != null)
                                lstCalls.Add(mSC);
                        }
                    }
                };

                if (lstCalls.Count() > 0)
                {
                    lock (SubscribedStrategyCalls)
                    {
                        SubscribedStrategyCalls.AddRange(lstCalls);
                    };

                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.Investor_General_Exception("AddSubscriptionCalls", exception);
            }
        }

        /// <summary>
        /// Works like the overload above, but a live call must also match the given strategy code,
        /// status and product. One lookup runs for each non-empty part of the split name, and every
        /// match found is appended under the SubscribedStrategyCalls lock.
        /// </summary>
        private void AddSubscriptionCalls(int strategyCode, int statusID, int productID, string ScripName)
        {
            try
            {
                StrategyCall sCall = null;
                IList<StrategyCall> lstCalls = new List<StrategyCall>();
                lock (StrategyCalls)
                {
                    string[] scripNames = ScripName.Split(Constants.DELIMETER_CHARETERS.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    foreach (var scripName in scripNames)
                    {
                        sCall = StrategyCalls.FirstOrDefault(s => s.StrategyCode == strategyCode && s.StatusID == statusID && s.ProductId == productID && s.ScripName == ScripName);

                        if (sCall != null)
                            lstCalls.Add(sCall);
                    }
                };

                if (lstCalls.Count() > 0)
                {
                    lock (SubscribedStrategyCalls)
                    {
                        SubscribedStrategyCalls.AddRange(lstCalls);
                    };
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.Investor_General_Exception("AddSubscriptionCalls", exception);
            }
        }

        public void UpdateNewsToStrategy(string scripName, string News)
        {
        }

        public void UpdateStrategycall(List<string> data)
        {
            // Each record is matched to a live call by the id in field 21. A live match is updated
            // through SetAddtionalData with the record's fields. If
            // IsNeedToBeAddedinSubscribedCalls allows it, the call is added to the subscribed list
            // when absent and OnStrategyCallAddUpdate fires with Update. Any separate acted copy
            // of the call gets the same fields.
            try
            {
                for (int i = 0; i < data.Count; i++)
                {
                    StrategyCall mStrategy = null;
                    string[] str = data[i].Split('|');

                    lock (StrategyCalls)
                    {
                        mStrategy = StrategyCalls.FirstOrDefault(s => s.StrategyCallId == Utility.ToLong(str[21]));
                    }

                    if (mStrategy == null)
                    {
                        //If not available in Memory then there are chances it may be "Acted Call" 
                        GetActedStrategyRecord(isDeltaDownload: false, data: data);
                    }
                    else
                    {
                        SetAddtionalData(mStrategy, str);

                        // The subscription check, the subscribed-list change and the update of the
                        // acted copy all run under the StrategyCalls lock, as one step per record.
                        lock (StrategyCalls)
                        {
                            if (IsNeedToBeAddedinSubscribedCalls(mStrategy.StrategyCode, mStrategy.StatusID, mStrategy.ProductId, mStrategy.ScripName))
                            {
                                if (!SubscribedStrategyCalls.Any(s => s.StrategyCallId == mStrategy.StrategyCallId))
                                    SubscribedStrategyCalls.Add(mStrategy);

                                // The Update event fires whenever the call qualifies for
                                // subscription, including when it was already subscribed before
                                // this record.
                                if (OnStrategyCallAddUpdate != null)
                                    OnStrategyCallAddUpdate(Constants.eCRUD.Update, mStrategy);
                            }

                            var h = ActedStrategyCalls.FirstOrDefault(m => m.StrategyCallId == mStrategy.StrategyCallId);
                            // The reference check skips the acted entry when it is the same object
                            // as the live call, so the fields are applied only once.
                            if (h != null && (h != mStrategy))
                            {
                                SetAddtionalData(h, str);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.Investor_General_Exception("UpdateStrategycall", exception);
            }
        }

        public void AddCallHistory(List<string> data)
        {
            // All rows in data belong to one call, whose id is taken from field 0 of the first
            // row. An empty list throws on data[0], and the catch reports it.
            try
            {
                var x = Utility.ToLong(data[0].Split('|')[0]);
                var scs = StrategyCalls.FirstOrDefault(s => s.StrategyCallId == x);
                var sca = ActedStrategyCalls.FirstOrDefault(s => s.StrategyCallId == x);

                // When the live and acted lookups return the same object, the acted reference is
                // dropped. Each row is then added to that object's Histories once, not twice.
                if (sca != null) if (sca == scs) sca = null;

                // BeginInvoke queues the clearing of the alert log on the dispatcher and returns
                // at once. The clearing therefore runs later on that dispatcher's thread, not
                // before this method continues.
                System.Windows.Threading.DispatcherOperation v = AlertWatch.References.ParentDi.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                                                                                        new ThreadStart(delegate()
                                                                                        {
                                                                                            AlertWatch.References.vmAlertWatchView.AlertLog.Clear();
                                                                                        }));

                foreach (string p in data)
                {
                    string[] tp = p.Split('|');
                    // Each row becomes one history item: field 1 is the exchange name, 2 the
                    // operation, 3 the price, 4 the net profit or loss and 5 the comment. The
                    // timestamp is taken from a new Timestamp at processing time, not from the
                    // row.
                    var x2 = new StrategyCallHistory { ExchangeName = Utility.ConvertToString(tp[1]), TimeStamp = (new Timestamp()).MilliSecondsTime, OperationID = Utility.ToByte(tp[2]), LastTradedPrice = Utility.ToDecimal(tp[3]), NetProfitLoss = Utility.ToDecimal(tp[4]), Comment = tp[5] };

                    if (scs != null)
                    {
                        x2.StrategyCall = GetStrategyData(Utility.ConvertToString(tp[1]), scs.ScripRefNo);
                        scs.Histories.Add(x2);
                    }

                    // When both a live and a separate acted call exist, they share the same
                    // history object. Its StrategyCall is reassigned here, so the value looked up
                    // for the acted call is the one kept.
                    if (sca != null)
                    {
                        x2.StrategyCall = GetStrategyData(Utility.ConvertToString(tp[1]), sca.ScripRefNo);
                        sca.Histories.Add(x2);
                    }
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.Investor_General_Exception("AddCallHistory", exception);
            }
        }

        #endregion

        #region [Get Data]
        /*---------------------------------------------------------------------[ GETTERS ]*/

        public IList<StrategyCall> GetStrategyData(int productID)
        {
            try
            {
                // Returns a new list of subscribed calls for the product whose ScripRefNo is
                // positive, or null after an error.
                return SubscribedStrategyCalls.Where(s => s.ProductId == productID && s.ScripRefNo > 0).ToList();
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.Investor_General_Exception("GetStrategyData", exception);
                return null;
            }
        }

        public StrategyCall GetStrategyData(long strategyCallId)
        {
            try
            {
                // The lock covers only the search. The returned call is the list's own object, so
                // changes made through it are visible to every holder.
                lock (StrategyCalls)
                {
                    return StrategyCalls.FirstOrDefault(s => s.StrategyCallId == strategyCallId);
                };
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.Investor_General_Exception("GetStrategyData", exception);
                return null;
            }
        }
        public IEnumerable<SubscribedStrategy> GetSubscribedStrategy(int productID)
        {
            try
            {
                IEnumerable<SubscribedStrategy> list;

                lock (SubscriptionList)
                {
                    // Projects each subscribed strategy of the product, ordered by StrategyOrder,
                    // into a new SubscribedStrategy with the same values. The query is deferred
                    // and runs when the caller enumerates the result.
                    list = SubscriptionList.Where(s => s.ProductID == productID)
                                               .OrderBy(s => s.StrategyOrder)
                                               .Select(m => new SubscribedStrategy { AssetID = m.AssetId, AssetName = m.AssetName, AssetCode = m.AssetCode, MarketLot = m.MarketLot, Multiplier = m.Multiplier, ScripRefNo = m.ScripRefNo, ExchangeID = m.ExchangeId, ExchangeName = m.ExchangeName, ExchangeCode = m.ExchangeCode, ScripName = m.ScripName, ClosePrice = m.ClosePrice, HighPrice = m.HighPrice, LastTradedPrice = m.LastTradedPrice, LowPrice = m.LowPrice, OpenPrice = m.OpenPrice, ProductID = m.ProductID, ProductName = m.ProductName, News = m.News, Symbol = m.Symbol, Series = m.Series, ExpiryDate = m.ExpiryDate, StrikePrice = m.StrikePrice, OptionType = m.OptionType, UnderlyingScripName = m.UnderlyingScripName, StrategyName = m.StrategyName, ShortDescription = m.ShortDescription, FilterCounts = m.FilterCounts, ActiveCalls = m.ActiveCalls, ProfitLoss = m.ProfitLoss, Wins = m.Wins, Loss = m.Loss, LossPercentage = m.LossPercentage, WinPercentage = m.WinPercentage, MaxSingleLoss = m.MaxSingleLoss, MaxDrawdownAmount = m.MaxDrawdownAmount, ArchiveFlag = m.ArchiveFlag, PerformancePercentage = m.PerformancePercentage, PerformanceLTP = m.PerformanceLTP, StrategyOrder = m.StrategyOrder });

                    // Distinct removes only items that SubscribedStrategy's own equality treats as
                    // equal.
                    return list.Distinct();
                };
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.Investor_General_Exception("GetSubscribedStrategy", exception);
                return null;
            }
        }

        public IEnumerable<Strategy> GetSubscribedStrategyAllColumns()
        {
            try
            {
                lock (SubscriptionList)
                {
                    return SubscriptionList.AsEnumerable();
                };
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.Investor_General_Exception("GetSubscribedStrategyAllColumns", exception);
                return null;
            }
        }

        public int GetAssetID(int exchID, string scripName)
        {
            try
            {
                AssetExchangeDetail assetExchangeDetail;
                // For the exchange named "NSECURR", a scrip name containing one of the listed
                // future markers selects the first detail whose AssetCategoryID equals
                // FUTURE_CATEGORY_ID. Any other name on that exchange selects by MapingID instead.
                // Every other exchange takes its first asset detail. For example, a name
                // containing "FUTIDX" on that exchange picks the first future-category detail.
                var mExchange = GetExchangeName(exchID);

                if (mExchange == "NSECURR")
                {
                    if ((scripName.Contains("FUTSTK")) || (scripName.Contains("FUTIDX")) || (scripName.Contains("FUTSTKAUGUST")) || (scripName.Contains("FUTIDXAUGUST")))
                        assetExchangeDetail = AssetExchangeDetails.FirstOrDefault(e => e.ExchangeID == exchID && e.AssetCategoryID == Constants.FUTURE_CATEGORY_ID);
                    else
                        assetExchangeDetail = AssetExchangeDetails.FirstOrDefault(e => e.ExchangeID == exchID && e.MapingID == Constants.FUTURE_CATEGORY_ID);
                }
                else
                {
                    assetExchangeDetail = AssetExchangeDetails.FirstOrDefault(e => e.ExchangeID == exchID);
                }

                return assetExchangeDetail.AssetID;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.Investor_General_Exception("GetAssetID", exception);
                return 0;
            }
        }

        public string GetRemark(int statusID, byte orderType)
        {
            try
            {
                string remark = string.Empty;

                // Neutral and Open remarks depend on the order type, and any value other than Buy
                // gets the short or sell text. For example, Open with a Sell order gives "Open
                // with Sell Price". Target and Stop share one text, and every other status uses
                // GetStatusName.
                switch (statusID)
                {
                    case (int)Constants.eTradingStatus.Neutral:
                        if (orderType == (Byte)Constants.eOrderType.Buy)
                            remark = "Will enter in Long position & Current Status";
                        else
                            remark = "Will enter in Short Position & Current Status";
                        break;
                    case (int)Constants.eTradingStatus.Open:
                        if (orderType == (Byte)Constants.eOrderType.Buy)
                            remark = "Open with Buy Price";
                        else
                            remark = "Open with Sell Price";
                        break;
                    case (int)Constants.eTradingStatus.Target:
                    case (int)Constants.eTradingStatus.Stop:
                        remark = "P&L is not equal to zero";
                        break;
                    default:
                        remark = GetStatusName(statusID);
                        break;
                }

                return remark;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.Investor_General_Exception("GetRemark", exception);
                return string.Empty;
            }
        }

        public string GetStrategyName(int strategyID)
        {
            try
            {
                // An unknown id returns null, but an error returns an empty string, so callers may
                // see either value.
                var mStrategy = AllStrategy.FirstOrDefault(s => s.StrategyId == strategyID);

                if (mStrategy == null)
                    return null;
                else
                    return mStrategy.StrategyName;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.Investor_General_Exception("GetStrategyName", exception);
                return string.Empty;
            }
        }

        public int GetStrategyDisplayOrder(int strategyID)
        {
            try
            {
                // Returns 0 both for an unknown id and after an error. A 0 result therefore cannot
                // tell a missing strategy from one whose display order is 0.
                var mStrategy = AllStrategy.FirstOrDefault(s => s.StrategyId == strategyID);

                if (mStrategy == null)
                    return 0;
                else
                    return mStrategy.StrategyOrder;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.Investor_General_Exception("GetStrategyDisplayOrder", exception);
                return 0;
            }
        }
        #endregion

        #region [ Operations ]
        /*---------------------------------------------------------------------[ OPERATIONS ]*/
        public void ClearAllStrategies()
        {
            // Only the live and subscribed lists are emptied. ActedStrategyCalls and
            // SubscriptionList keep their contents.
            StrategyCalls.Clear();
            SubscribedStrategyCalls.Clear();
        }

        public string GetOrderType(byte orderType)
        {
            try
            {
                // Maps byte 0 to "SELL" and 1 to "BUY" with literal values, unlike the reverse
                // overload, which uses eOrderType. Any other byte returns null.
                switch (orderType)
                {
                    case 0:
                        return "SELL";
                    case 1:
                        return "BUY";
                    default:
                        return null;
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.Investor_General_Exception(this, exception.ToString());
                return null;
            }
        }

        public byte GetOrderType(string orderType)
        {
            byte return_type = 0;

            try
            {
                // Only the exact spellings "BUY", "Buy", "SELL" and "Sell" match. Any other text,
                // such as "buy", returns 0, and so does null, because a switch on a null string
                // matches no case.
                switch (orderType)
                {
                    case "BUY":
                    case "Buy":
                        return_type = (byte)Constants.eOrderType.Buy;
                        break;

                    case "SELL":
                    case "Sell":
                        return_type = (byte)Constants.eOrderType.Sell;
                        break;
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.Investor_General_Exception(this, exception.ToString());
            }

            return return_type;
        }
        /* ****************************************************** */
        #endregion

        public StrategyCall GetStrategyCall(long strateyCallID)
        {
            try
            {
                // Returns the first live call with the given id, or null when none matches or an
                // error occurs.
                return StrategyCalls.FirstOrDefault(s => s.StrategyCallId == strateyCallID);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.Investor_General_Exception("GetStrategyCall", exception);
                return null;
            }
        }

        public StrategyCall GetStrategyCalls(string exchangeShortName, int scripCode, int strategyId)
        {
            try
            {
                // The short exchange name is first converted with GetExchangeName. The result is
                // compared with each call's ExchangeShortName, together with the scrip code and
                // strategy id, and the first match or null is returned.
                var exchangeName = GetExchangeName(exchangeShortName);
                return StrategyCalls.FirstOrDefault(s => s.ExchangeShortName == exchangeName && s.ScripCode == scripCode && s.StrategyId == strategyId);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.Investor_General_Exception("GetStrategyCalls", exception);
                return null;
            }
        }


        #region [ Best Performance Scrip List Request for Subscription ]


        public IList<BestStrategyScrip> GetBestPerformScrips(int productId, int strategyID)
        {
            try
            {
               // Best-performing scrips are grouped per product, and the first group for the
               // product is filtered by strategy id. An unknown product gives an empty list, while
               // an error gives null.
               BestStrategyScrips bestScrips = lstBestStrategyScrips.FirstOrDefault(s=>s.ProductID==productId);
               if(bestScrips!=null)
               {
                   return bestScrips.Where(s=>s.StrategyID==strategyID).ToList(); 
               }

               
               return new List<BestStrategyScrip>();
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.Investor_General_Exception("GetBestPerformScrips", exception);
                return null;
            }
        }
        #endregion
    }
}
