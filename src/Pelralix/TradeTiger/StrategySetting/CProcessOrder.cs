using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.DataModel;
using System.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections;
using System.Reflection;
using System.Xml.Linq;

namespace Pelralix.TradeTiger.StrategySetting
{
    /// <summary>
    /// Holds one shared set of strategies, depth snapshots, order records and id maps. The tick
    /// thread creates order records and raises blocked counters, while the adapter thread reads
    /// those records and lowers the counters again. For that reason the blocked, existing and PL
    /// counters on a strategy change inside lock blocks on that strategy object, and
    /// dicOrderidVsStgyId is read and written only under a lock on itself.
    /// </summary>
    public class CProcessOrder
    {
        public delegate void onDepthChangeHandler(CStrategyDetails objstgydetails);

        public event onDepthChangeHandler onDepthChanged;

        public delegate void onStgyUpdateHandler(CStrategyDetails objstgydetails);

        /// <summary>
        /// Raised with the shared strategy object itself rather than a snapshot, so handlers read
        /// values that the worker threads keep changing after the call returns.
        /// </summary>
        public event onStgyUpdateHandler onStgyUpdate;

        public delegate void OnMarketDepthReqHandler(Constants.FeedRequest sender, string e);

        /// <summary>
        /// Raised only by Subscribe, with MARKET_DEPTH_SUBSCRIBE_UNSUBSCRIBE and the finished
        /// request text; the handler is what actually sends the request onward.
        /// </summary>
        public event OnMarketDepthReqHandler OnMarketDepthReq;

        /// <summary>
        /// Set to true once the strategies have been checked against the NF scrip master
        /// </summary>
        private bool checkscrip = false;

        /// <summary>
        /// Backing field for Reference; it stays null until the first read of Reference creates the
        /// instance.
        /// </summary>
        private static CProcessOrder objOrderProcessor = null;

        /// <summary>
        /// Invokes onStgyUpdate synchronously on whichever worker thread calls it, after a null
        /// check so an empty subscriber list is a no-op. Any subscriber that touches UI must
        /// marshal to its own thread. An exception thrown by a handler propagates into the caller's
        /// catch block, which logs it and skips the rest of that caller's work, such as queuing the
        /// strategy's log line.
        /// </summary>
        public void RaiseonStgyUpdate(CStrategyDetails stgydetails)
        {
            if (onStgyUpdate != null)
            {
                onStgyUpdate(stgydetails);
            }
        }

        /// <summary>
        /// Latest depth snapshot per token. Both legs of a strategy need an entry here before any
        /// of the four strategy routines will price it; DeSerailize can replace the whole
        /// dictionary from a saved file.
        /// </summary>
        public Dictionary<int, Depth> dicTokenVsDepth = new Dictionary<int, Depth>();

        /// <summary>
        /// Token to the strategy ids that trade it, held in an untyped ArrayList whose elements
        /// ProcessTick unboxes as long, so ids must be stored as boxed long values.
        /// </summary>
        public Dictionary<int, ArrayList> dicTokenVsStgys = new Dictionary<int, ArrayList>();

        /// <summary>
        /// All strategies by id. The same CStrategyDetails objects are read and changed by the tick
        /// thread and the adapter thread, and each one is also the lock object that guards its own
        /// counters.
        /// </summary>
        public Dictionary<long, CStrategyDetails> dicStrategyMaster = new Dictionary<long, CStrategyDetails>();

        /// <summary>
        /// Per strategy, an OrderMaster whose dicOrderMaster holds every OrderDetails by internal
        /// order id; each response handler resolves the strategy first and then finds its record
        /// here.
        /// </summary>
        public Dictionary<long, OrderMaster> dicStgyVsOrderDetails = new Dictionary<long, OrderMaster>();
        /// <summary>
        /// Internal order id to strategy id. The tick thread adds an entry when it creates an order
        /// and the adapter thread looks it up when a response arrives, each under a lock on this
        /// dictionary.
        /// </summary>
        public Dictionary<int, long> dicOrderidVsStgyId = new Dictionary<int, long>();
        /// <summary>
        /// SheruOrderId to internal order id, filled by TransactionResp. Because UpdateOrders sets
        /// SheruOrderId equal to ReqId, each entry maps an id to the same number.
        /// </summary>
        public Dictionary<int, int> dicSheruOrderidVsOrderId = new Dictionary<int, int>();
        /// <summary>
        /// Exchange order id to SheruOrderId, filled by ExchangeOrderResp; the cancel and fill
        /// handlers begin their lookup chain here.
        /// </summary>
        public Dictionary<long, int> dicExchIdVsSheruOrderId = new Dictionary<long, int>();
        /// <summary>
        /// Seed for internal order ids: the whole seconds between the DateTime that CommonFunctions
        /// returns for 0 ms and now, so each run starts numbering from a time-based base.
        /// GetOrderID increments it before returning.
        /// </summary>
        public int OrdId = Convert.ToInt32(DateTime.Now.Subtract(CommonFunctions.DateTimefromJavaTimeInMilliseconds(0L)).TotalSeconds);

        /// <summary>
        /// Seed for exchange order ids, taken in milliseconds; TransactionResp hands out one value
        /// per order and then increments it.
        /// </summary>
        public static long TradeOrderid = Convert.ToInt64(DateTime.Now.Subtract(CommonFunctions.DateTimefromJavaTimeInMilliseconds(0L)).TotalMilliseconds);

        /// <summary>
        /// Private so every caller obtains the shared instance through Reference and works on the
        /// same dictionaries and queues.
        /// </summary>
        private CProcessOrder()
        {
        }

        /// <summary>
        /// Worker threads created by UpdateThread. th_ProcessQToken runs ProcessDepth under the
        /// thread name ProcessDepthThread.
        /// </summary>
        Thread th_ProcessTick, th_ProcessQToken, th_CreateTransaction, th_UpdateOrders;

        /// <summary>
        /// Requests built by CreateSqOffTransaction, CreateNewTransaction and SendManualSqOff; only
        /// UpdateOrders takes items from it.
        /// </summary>
        CQueue<Order> QTransactionRequest = new CQueue<Order>();

        /// <summary>
        /// Orders awaiting dispatch by ProcessOutboundAdapter. It is fed by UpdateOrders and also
        /// by the response handlers, which put the same Order back under its next transaction code.
        /// </summary>
        CQueue<Order> QOutboundAdapter = new CQueue<Order>();

        public CQueue<DepthVO> QDepth = new CQueue<DepthVO>();

        /// <summary>
        /// Token ids to evaluate. ProcessTick takes them one at a time, so a token queued several
        /// times is evaluated that many times.
        /// </summary>
        public CQueue<Int32> QToken = new CQueue<Int32>();

        /// <summary>
        /// flag for sending and receiving order.
        /// </summary>
        bool sendrecieveorder = true;

        /// <summary>
        /// Entry point to the shared instance; every dictionary, queue and thread of the processor
        /// lives on the object it returns.
        /// </summary>
        public static CProcessOrder Reference
        {
            get
            {

                // Created on the first read; every later read returns that same object.
                if (objOrderProcessor == null)
                    objOrderProcessor = new CProcessOrder();
                return objOrderProcessor;
            }
        }

        /// <summary>
        /// Interlocked.Increment makes the read, add and write one atomic step, so the tick thread
        /// and any caller of SendManualSqOff paths each receive a distinct id. The first id handed
        /// out is the time-based seed plus one.
        /// </summary>
        public int GetOrderID()
        {
            return Interlocked.Increment(ref OrdId);
        }

        /// <summary>
        /// The lock is needed because the tick thread adds entries to this dictionary while the
        /// adapter thread reads it, and Dictionary does not support concurrent reads and writes. A
        /// missing id returns false instead of throwing.
        /// </summary>
        private bool TryGetStgyId(int orderId, out long stgyId)
        {
            lock (dicOrderidVsStgyId)
            {
                return dicOrderidVsStgyId.TryGetValue(orderId, out stgyId);
            }
        }

        /// <summary>
        /// Uses the indexer, so an id that was never registered throws KeyNotFoundException; each
        /// caller depends on its own catch block to log that case.
        /// </summary>
        private long GetStgyId(int orderId)
        {
            lock (dicOrderidVsStgyId)
            {
                return dicOrderidVsStgyId[orderId];
            }
        }

        /// <summary>
        /// Creates and starts the four background workers in order: tick processing, outbound
        /// dispatch, request forwarding and the depth worker. Each start goes through UpdateThread,
        /// which logs its own failures, so one failed start does not prevent the others.
        /// </summary>
        public void StartThreads()
        {
            try
            {
                UpdateThread(ref th_ProcessTick, "ProcessTickThread");
                UpdateThread(ref th_CreateTransaction, "CreateTransactionThread");
                UpdateThread(ref th_UpdateOrders, "UpdateOrdersThread");
                UpdateThread(ref th_ProcessQToken, "ProcessDepthThread");
            }
            catch (Exception ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);
            }
        }

        /// <summary>
        /// Maps a fixed thread name to its loop method, then names the thread, marks it as
        /// background and starts it, writing it back through the ref parameter. A name outside the
        /// four cases leaves th exactly as it was passed in.
        /// </summary>
        void UpdateThread(ref Thread th, string s)
        {
            try
            {
                switch (s)
                {
                    case "ProcessTickThread":
                        th = new Thread(new ThreadStart(this.ProcessTick));
                        break;
                    case "CreateTransactionThread":
                        th = new Thread(new ThreadStart(this.ProcessOutboundAdapter));
                        break;
                    case "UpdateOrdersThread":
                        th = new Thread(new ThreadStart(this.UpdateOrders));
                        break;
                    case "ProcessDepthThread":
                        th = new Thread(new ThreadStart(this.ProcessDepth));
                        break;
                }
                if (th != null)
                {
                    th.Name = s;
                    // Background threads do not keep the process alive, so these endless loops end
                    // when the application's foreground threads finish.
                    th.IsBackground = true;
                    th.Start();
                }
            }
            catch (System.Threading.ThreadStateException ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);
            }
            catch (InvalidOperationException ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);

            }
            catch (System.Security.SecurityException ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);
            }
            catch (OutOfMemoryException ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);
            }
            catch (ThreadAbortException ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);
            }
            catch (Exception ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);
            }
        }

        /// <summary>
        /// Aborts the worker if one is set, and always clears the field, so the field is null
        /// afterwards even when Abort itself failed.
        /// </summary>
        void DestroyThread(ref Thread th)
        {
            if (th == null)
                return;
            try
            {
                // The ThreadAbortException raised inside the worker is caught and logged by that
                // loop's own handler, but the runtime re-raises it at the end of the catch, so the
                // endless loop still ends.
                th.Abort();
            }
            catch (System.Security.SecurityException ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);
            }
            catch (ThreadStateException ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);
            }
            catch (ThreadAbortException ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);
            }
            catch (Exception ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);
            }
            finally
            {
                // Cleared in finally so a later StartThreads sees an empty field whatever happened
                // during Abort.
                th = null;
            }
        }

        /// <summary>
        /// Stops only the tick-processing thread, so no new strategy orders are created. The
        /// request and adapter threads keep running and keep handling orders already queued.
        /// </summary>
        public void StopThreads()
        {
            try
            {
                DestroyThread(ref th_ProcessTick);
            }
            catch (Exception ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);
            }
        }

        public void ProcessDepth()
        {
        }

        /// <summary>
        /// Logic to process tick received from Xstream
        /// </summary>
        public void ProcessTick()
        {
            // Runs forever on ProcessTickThread. Each pass takes one token from QToken and
            // evaluates every strategy id mapped to it in list order, so one token can lead to
            // orders for several strategies in a single pass. The try sits inside the loop, so an
            // exception in one pass is logged and the thread continues with the next token.
            while (true)
            {
                try
                {
                    // The dequeued value is used directly as the token id; a token with no entry
                    // in dicTokenVsStgys is dropped without any work.
                    int token = QToken.Dequeue();

                    if (dicTokenVsStgys.ContainsKey(token))
                    {

                        // Each ArrayList element is unboxed to long here. An element of another
                        // type throws InvalidCastException, which ends this token's pass and
                        // leaves the remaining strategies unevaluated until the token comes round
                        // again.
                        foreach (long stgyID in dicTokenVsStgys[token])
                        {
                            // An id listed under the token but absent from dicStrategyMaster, for
                            // example after checkForExpiryStgy removed it, is only written to the
                            // debug log and nothing else happens for it.
                            if (dicStrategyMaster.ContainsKey(stgyID))
                            {
                                // Inactive strategies are skipped entirely: no spread, M2M, order
                                // or update event is produced for them on this tick.
                                if (dicStrategyMaster[stgyID].isActive)
                                {
                                    // OrderType selects which of the four routines prices and
                                    // trades the pair. A value matching none of the four constants
                                    // falls through the switch, and the strategy does nothing.
                                    switch (dicStrategyMaster[stgyID].OrderType)
                                    {
                                        case Constants.BUY_SELL:
                                            BuySell(stgyID);
                                            break;
                                        case Constants.SELL_BUY:
                                            SellBuy(stgyID);
                                            break;
                                        case Constants.BUY_BUY:
                                            BuyBuy(stgyID);
                                            break;
                                        case Constants.SELL_SELL:
                                            SellSell(stgyID);
                                            break;

                                    }
                                }
                            }
                            else
                            {
                                CELogging.WriteToDebug(MethodInfo.GetCurrentMethod(), "strategymaster not contains key startegy id");
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);
                }
            }
        }

        /// <summary>
        /// Buy both scrips on entry and sell both on square off
        /// </summary>
        /// <param name="stgyID">stgyid</param>
        private void BuySell(long stgyID)
        {

            // Evaluates one BUY_SELL strategy against current depth: the bid side of both scrips
            // drives the square-off test and the ask side drives the entry test. One tick can
            // place a square-off or an entry for the strategy but not both. Unless it returns
            // early for missing depth, it finishes by updating M2M where possible, raising
            // onStgyUpdate and queuing a log line.
            try
            {

                // The shared strategy object is read and changed directly, so the CurrDiff and M2M
                // written below land on the same object the adapter thread and event handlers use.
                CStrategyDetails objStgyDetails = dicStrategyMaster[stgyID];
                Int32 scrip1ID = objStgyDetails.Token1;
                Int32 scrip2ID = objStgyDetails.Token2;

                // Both legs need a depth snapshot. If either token has none yet, the method
                // returns before reading any price, and CurrDiff, M2M and the update event stay as
                // they were.
                if (!dicTokenVsDepth.ContainsKey(scrip1ID))
                {
                    return;
                }
                if (!dicTokenVsDepth.ContainsKey(scrip2ID))
                {
                    return;
                }
                Depth objDepth1 = dicTokenVsDepth[scrip1ID];
                Depth objDepth2 = dicTokenVsDepth[scrip2ID];
                // Price1/Qty1 and Price2/Qty2 hold the bid (buy side) price and quantity of scrip
                // 1 and scrip 2; Price3/Qty3 and Price4/Qty4 hold their ask (sell side) values.
                // All start at 0, so a depth setting outside 1 to 5 leaves them 0 and every
                // quantity test below fails.
                double Price1 = 0, Price3 = 0, Price2 = 0, Price4 = 0;
                int Qty1 = 0, Qty3 = 0, Qty2 = 0, Qty4 = 0;
                // Setting 1 reads the best level through the unsuffixed getters, and settings 2 to
                // 5 read the getters suffixed 1 to 4, so the setting is always one more than the
                // getter suffix. Quantities pass through Convert.ToInt32 whatever type the getters
                // return.
                switch (objStgyDetails.Scrip1Depth)
                {
                    case 1:
                        Price1 = objDepth1.GetBuyPrice();
                        Qty1 = Convert.ToInt32(objDepth1.GetBidQty());
                        Price3 = objDepth1.GetSellPrice();
                        Qty3 = Convert.ToInt32(objDepth1.GetAskQty());
                        break;
                    case 2:
                        Price1 = objDepth1.GetBuyPrice1();
                        Qty1 = Convert.ToInt32(objDepth1.GetBidQty1());
                        Price3 = objDepth1.GetSellPrice1();
                        Qty3 = Convert.ToInt32(objDepth1.GetAskQty1());
                        break;
                    case 3:
                        Price1 = objDepth1.GetBuyPrice2();
                        Qty1 = Convert.ToInt32(objDepth1.GetBidQty2());
                        Price3 = objDepth1.GetSellPrice2();
                        Qty3 = Convert.ToInt32(objDepth1.GetAskQty2());
                        break;
                    case 4:
                        Price1 = objDepth1.GetBuyPrice3();
                        Qty1 = Convert.ToInt32(objDepth1.GetBidQty3());
                        Price3 = objDepth1.GetSellPrice3();
                        Qty3 = Convert.ToInt32(objDepth1.GetAskQty3());
                        break;
                    case 5:
                        Price1 = objDepth1.GetBuyPrice4();
                        Qty1 = Convert.ToInt32(objDepth1.GetBidQty4());
                        Price3 = objDepth1.GetSellPrice4();
                        Qty3 = Convert.ToInt32(objDepth1.GetAskQty4());
                        break;

                }
                // Same level mapping for scrip 2, using its own Scrip2Depth setting, so the two
                // legs may be read at different depth levels.
                switch (objStgyDetails.Scrip2Depth)
                {
                    case 1:
                        Price2 = objDepth2.GetBuyPrice();
                        Qty2 = Convert.ToInt32(objDepth2.GetBidQty());
                        Price4 = objDepth2.GetSellPrice();
                        Qty4 = Convert.ToInt32(objDepth2.GetAskQty());
                        break;
                    case 2:
                        Price2 = objDepth2.GetBuyPrice1();
                        Qty2 = Convert.ToInt32(objDepth2.GetBidQty1());
                        Price4 = objDepth2.GetSellPrice1();
                        Qty4 = Convert.ToInt32(objDepth2.GetAskQty1());
                        break;
                    case 3:
                        Price2 = objDepth2.GetBuyPrice2();
                        Qty2 = Convert.ToInt32(objDepth2.GetBidQty2());
                        Price4 = objDepth2.GetSellPrice2();
                        Qty4 = Convert.ToInt32(objDepth2.GetAskQty2());
                        break;
                    case 4:
                        Price2 = objDepth2.GetBuyPrice3();
                        Qty2 = Convert.ToInt32(objDepth2.GetBidQty3());
                        Price4 = objDepth2.GetSellPrice3();
                        Qty4 = Convert.ToInt32(objDepth2.GetAskQty3());
                        break;
                    case 5:
                        Price2 = objDepth2.GetBuyPrice4();
                        Qty2 = Convert.ToInt32(objDepth2.GetBidQty4());
                        Price4 = objDepth2.GetSellPrice4();
                        Qty4 = Convert.ToInt32(objDepth2.GetAskQty4());
                        break;
                }

                // flag records that a square-off was queued on this tick. It blocks the entry
                // section below, so one tick never sends both an exit and an entry for the same
                // strategy.
                bool flag = false;

                // A BUY_SELL square-off sells both legs, so its spread is the sum of the two bids.
                // For example, bids 150.5 and 149.5 give CurrDiff 300, and with SqOffDiff 299 the
                // exit test passes.
                if (objStgyDetails.isSqOffAllowed)
                {

                    if (Qty1 > 0 && Qty2 > 0)
                        objStgyDetails.CurrDiff = Price1 + Price2;
                    else
                        objStgyDetails.CurrDiff = 0; //Skip This Tick 

                    // The quantity test is repeated inside because CurrDiff is forced to 0 when a
                    // bid is empty, and 0 >= SqOffDiff would pass for a zero or negative
                    // SqOffDiff.
                    if (objStgyDetails.CurrDiff >= objStgyDetails.SqOffDiff)
                    {
                        if (Qty1 > 0 && Qty2 > 0)
                        {

                            int QtyToExec = Math.Min(Qty1, Qty2);//max val that can be placed at a time
                            QtyToExec = Math.Min(QtyToExec, objStgyDetails.ExistingQty - objStgyDetails.BlockedSqOffQty);//existing-blockedsqoffqty (already placed sqoffqty)
                            // Worked example: bid quantities 50 and 30, ExistingQty 40 and
                            // BlockedSqOffQty 15 give min(50, 30) = 30, then min(30, 25) = 25. A
                            // result of 0 or below, meaning all held quantity is already committed
                            // to pending exits, places nothing.
                            if (QtyToExec > 0)
                            {
                                // Clone supplies the OrderDetails record for this order. The
                                // fields set after it give the record the traded prices, quantity
                                // and SQ_QTY_BLOCKED status, and the response handlers later read
                                // that status to know which counter to release.
                                OrderDetails objOrderDetails = objStgyDetails.Clone();
                                // This id becomes ReqId on the outgoing Order and is the key used
                                // by every later lookup for the order.
                                objOrderDetails.OrderId = GetOrderID();
                                objOrderDetails.Price1 = Price1;
                                objOrderDetails.Price2 = Price2;
                                objOrderDetails.FinalOrderQty = QtyToExec;
                                objOrderDetails.BlockedSqOffQty = objOrderDetails.BlockedSqOffQty + QtyToExec;
                                objOrderDetails.OrderStatus = (int)OrderDetails.SCRIP_ORDER_STATUS.SQ_QTY_BLOCKED;
                                objOrderDetails.Remarks = "Square Off Qty Blocked";
                                // The id is mapped to its strategy before CreateSqOffTransaction
                                // queues the order, so the adapter thread can resolve the
                                // response. The lock matches the one used by TryGetStgyId and
                                // GetStgyId. A repeated id would make Add throw and end this
                                // strategy's evaluation for the tick.
                                lock (dicOrderidVsStgyId)
                                {
                                    dicOrderidVsStgyId.Add(objOrderDetails.OrderId, objOrderDetails.StgyId);
                                }
                                // The record is stored in the strategy's OrderMaster, which is
                                // created on that strategy's first order. Response handlers look
                                // records up in the same place after resolving the strategy.
                                if (dicStgyVsOrderDetails.ContainsKey(stgyID))
                                    dicStgyVsOrderDetails[stgyID].dicOrderMaster.Add(objOrderDetails.OrderId, objOrderDetails);
                                else
                                {
                                    OrderMaster objOrderMaster = new OrderMaster();
                                    objOrderMaster.dicOrderMaster.Add(objOrderDetails.OrderId, objOrderDetails);
                                    dicStgyVsOrderDetails.Add(stgyID, objOrderMaster);
                                }
                                // BlockedSqOffQty is raised under the strategy lock because
                                // RejectionRes, CancelRejection, EOS and TradeConfirmation lower
                                // it from the adapter thread. Two unguarded read, add and write
                                // steps could lose one of the updates.
                                lock (dicStrategyMaster[stgyID])
                                {
                                    dicStrategyMaster[stgyID].BlockedSqOffQty = dicStrategyMaster[stgyID].BlockedSqOffQty + QtyToExec;
                                }
                                // The order is queued only after the record, id map and counter
                                // are in place, so a response handled straight away finds
                                // everything it needs.
                                CreateSqOffTransaction(objOrderDetails);
                                flag = true;
                            }
                        }
                    }


                }
                else
                {
                    // With square-off disabled, CurrDiff is still tracked for M2M, but only while
                    // a position is held and both bids have quantity; otherwise it is set to 0.
                    if (objStgyDetails.ExistingQty > 0 && Qty1 > 0 && Qty2 > 0)
                    {

                        objStgyDetails.CurrDiff = Price1 + Price2;
                    }
                    else
                        objStgyDetails.CurrDiff = 0;
                }

                // A BUY_SELL entry buys both legs at the asks, so its spread is the ask sum, and
                // it must be at or below NewOrderDiff. For example, asks 151 and 150 give 301,
                // which passes for NewOrderDiff 302 and fails for 300.
                if (objStgyDetails.isNewOrderAllowed && !flag)
                {
                    double tdiff = 0;
                    if (Qty3 > 0 && Qty4 > 0)
                        tdiff = Price3 + Price4;

                    // tdiff stays 0 when either ask is empty, and 0 <= NewOrderDiff holds for any
                    // non-negative setting, so the inner quantity check is what stops an order on
                    // an empty book.
                    if (tdiff <= objStgyDetails.NewOrderDiff)
                    {
                        if (Qty3 > 0 && Qty4 > 0)
                        {
                            int QtyToExec = Math.Min(Qty3, Qty4);
                            // The room under MaxQty counts both held and pending quantity. MaxQty
                            // 100, ExistingQty 40 and BlockedQty 20 leave 40, and ask quantities
                            // 25 and 60 then give an order for 25. The size is recalculated on
                            // every tick, so a large target is reached over several ticks.
                            QtyToExec = Math.Min(QtyToExec, objStgyDetails.MaxQty - (objStgyDetails.ExistingQty + objStgyDetails.BlockedQty));
                            if (QtyToExec > 0)
                            {
                                OrderDetails objOrderDetails = objStgyDetails.Clone();
                                objOrderDetails.OrderId = GetOrderID();
                                objOrderDetails.Price1 = Price3;
                                objOrderDetails.Price2 = Price4;
                                objOrderDetails.FinalOrderQty = QtyToExec;
                                // Marked QTY_BLOCKED so that a later reject or cancel returns
                                // FinalOrderQty to the strategy's BlockedQty and not to
                                // BlockedSqOffQty.
                                objOrderDetails.BlockedQty = objOrderDetails.BlockedQty + QtyToExec;
                                objOrderDetails.OrderStatus = (int)OrderDetails.SCRIP_ORDER_STATUS.QTY_BLOCKED;
                                objOrderDetails.Remarks = "Qty Blocked";
                                lock (dicOrderidVsStgyId)
                                {
                                    dicOrderidVsStgyId.Add(objOrderDetails.OrderId, objOrderDetails.StgyId);
                                }
                                if (dicStgyVsOrderDetails.ContainsKey(stgyID))
                                    dicStgyVsOrderDetails[stgyID].dicOrderMaster.Add(objOrderDetails.OrderId, objOrderDetails);
                                else
                                {
                                    OrderMaster objOrderMaster = new OrderMaster();
                                    objOrderMaster.dicOrderMaster.Add(objOrderDetails.OrderId, objOrderDetails);
                                    dicStgyVsOrderDetails.Add(stgyID, objOrderMaster);
                                }
                                // BlockedQty is raised before any fill arrives, so the next tick's
                                // room calculation already subtracts this pending order. The lock
                                // guards against the adapter thread lowering the same counter at
                                // the same moment.
                                lock (dicStrategyMaster[stgyID])
                                {
                                    dicStrategyMaster[stgyID].BlockedQty = dicStrategyMaster[stgyID].BlockedQty + QtyToExec;
                                }
                                CreateNewTransaction(objOrderDetails);

                            }
                        }

                    }
                }

                // A long spread gains as the spread rises. For example, 10 held at an average of
                // 300 with CurrDiff 302 gives M2M 20. With no position, or on a skipped tick
                // (CurrDiff 0), M2M keeps its last value.
                if (objStgyDetails.ExistingQty > 0 && objStgyDetails.CurrDiff != 0)
                    objStgyDetails.M2M = objStgyDetails.ExistingQty * (objStgyDetails.CurrDiff - objStgyDetails.AvgExistingDiff);
                // The event and log line follow every evaluation that gets this far, whether or
                // not an order was placed, so listeners see each tick's CurrDiff.
                RaiseonStgyUpdate(objStgyDetails);
                CStrategyLogger.Reference.Qlogger.Enqueue(objStgyDetails.ToString());

            }
            catch (Exception ex)
            {
                // Any exception, including KeyNotFoundException if the strategy is removed between
                // ProcessTick's check and the read above, is logged and loses only this strategy's
                // evaluation for the tick.
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);

            }
        }


        /// <summary>
        /// Buy scrip 1 and sell scrip 2 on entry, reverse on square off
        /// </summary>
        /// <param name="stgyID"></param>
        private void SellBuy(long stgyID)
        {

            // Evaluates one SELL_BUY strategy, whose entry buys scrip 1 and sells scrip 2 and
            // whose exit does the reverse. The spread is scrip 2's price minus scrip 1's: entry
            // wants it high and exit wants it low. Depth loading, size limits, bookkeeping and the
            // one-order-per-tick rule follow BuySell.
            try
            {
                CStrategyDetails objStgyDetails = dicStrategyMaster[stgyID];
                Int32 scrip1ID = objStgyDetails.Token1;
                Int32 scrip2ID = objStgyDetails.Token2;


                // Missing depth for either leg ends the evaluation with nothing changed and no
                // event raised.
                if (!dicTokenVsDepth.ContainsKey(scrip1ID))
                {
                    return;
                }
                if (!dicTokenVsDepth.ContainsKey(scrip2ID))
                {
                    return;
                }
                Depth objDepth1 = dicTokenVsDepth[scrip1ID];
                Depth objDepth2 = dicTokenVsDepth[scrip2ID];
                // Price1/Qty1 and Price2/Qty2 are the bids of scrip 1 and scrip 2; Price3/Qty3 and
                // Price4/Qty4 are their asks.
                double Price1 = 0, Price3 = 0, Price2 = 0, Price4 = 0;
                int Qty1 = 0, Qty3 = 0, Qty2 = 0, Qty4 = 0;
                switch (objStgyDetails.Scrip1Depth)
                {
                    case 1:
                        Price1 = objDepth1.GetBuyPrice();
                        Qty1 = Convert.ToInt32(objDepth1.GetBidQty());
                        Price3 = objDepth1.GetSellPrice();
                        Qty3 = Convert.ToInt32(objDepth1.GetAskQty());
                        break;
                    case 2:
                        Price1 = objDepth1.GetBuyPrice1();
                        Qty1 = Convert.ToInt32(objDepth1.GetBidQty1());
                        Price3 = objDepth1.GetSellPrice1();
                        Qty3 = Convert.ToInt32(objDepth1.GetAskQty1());
                        break;
                    case 3:
                        Price1 = objDepth1.GetBuyPrice2();
                        Qty1 = Convert.ToInt32(objDepth1.GetBidQty2());
                        Price3 = objDepth1.GetSellPrice2();
                        Qty3 = Convert.ToInt32(objDepth1.GetAskQty2());
                        break;
                    case 4:
                        Price1 = objDepth1.GetBuyPrice3();
                        Qty1 = Convert.ToInt32(objDepth1.GetBidQty3());
                        Price3 = objDepth1.GetSellPrice3();
                        Qty3 = Convert.ToInt32(objDepth1.GetAskQty3());
                        break;
                    case 5:
                        Price1 = objDepth1.GetBuyPrice4();
                        Qty1 = Convert.ToInt32(objDepth1.GetBidQty4());
                        Price3 = objDepth1.GetSellPrice4();
                        Qty3 = Convert.ToInt32(objDepth1.GetAskQty4());
                        break;

                }
                switch (objStgyDetails.Scrip2Depth)
                {
                    case 1:
                        Price2 = objDepth2.GetBuyPrice();
                        Qty2 = Convert.ToInt32(objDepth2.GetBidQty());
                        Price4 = objDepth2.GetSellPrice();
                        Qty4 = Convert.ToInt32(objDepth2.GetAskQty());
                        break;
                    case 2:
                        Price2 = objDepth2.GetBuyPrice1();
                        Qty2 = Convert.ToInt32(objDepth2.GetBidQty1());
                        Price4 = objDepth2.GetSellPrice1();
                        Qty4 = Convert.ToInt32(objDepth2.GetAskQty1());
                        break;
                    case 3:
                        Price2 = objDepth2.GetBuyPrice2();
                        Qty2 = Convert.ToInt32(objDepth2.GetBidQty2());
                        Price4 = objDepth2.GetSellPrice2();
                        Qty4 = Convert.ToInt32(objDepth2.GetAskQty2());
                        break;
                    case 4:
                        Price2 = objDepth2.GetBuyPrice3();
                        Qty2 = Convert.ToInt32(objDepth2.GetBidQty3());
                        Price4 = objDepth2.GetSellPrice3();
                        Qty4 = Convert.ToInt32(objDepth2.GetAskQty3());
                        break;
                    case 5:
                        Price2 = objDepth2.GetBuyPrice4();
                        Qty2 = Convert.ToInt32(objDepth2.GetBidQty4());
                        Price4 = objDepth2.GetSellPrice4();
                        Qty4 = Convert.ToInt32(objDepth2.GetAskQty4());
                        break;
                }

                bool flag = false;

                // The exit sells scrip 1 at its bid and buys scrip 2 at its ask, so CurrDiff =
                // Price4 - Price1. For example, a scrip 2 ask of 205 and a scrip 1 bid of 200 give
                // 5, and with SqOffDiff 6 the exit fires because a lower spread is the target
                // here.
                if (objStgyDetails.isSqOffAllowed)
                {

                    if (Qty1 > 0 && Qty4 > 0)
                        objStgyDetails.CurrDiff = Price4 - Price1;
                    else
                        objStgyDetails.CurrDiff = 0; //Skip This Tick 

                    // The inner quantity test stops an empty-book CurrDiff of 0 from passing when
                    // SqOffDiff is zero or positive.
                    if (objStgyDetails.CurrDiff <= objStgyDetails.SqOffDiff)
                    {
                        if (Qty1 > 0 && Qty4 > 0)
                        {

                            // The exit size is limited by the scrip 1 bid quantity and the scrip 2
                            // ask quantity, then by held quantity not yet committed to a pending
                            // exit.
                            int QtyToExec = Math.Min(Qty1, Qty4);
                            QtyToExec = Math.Min(QtyToExec, objStgyDetails.ExistingQty - objStgyDetails.BlockedSqOffQty);
                            if (QtyToExec > 0)
                            {
                                OrderDetails objOrderDetails = objStgyDetails.Clone();
                                objOrderDetails.OrderId = GetOrderID();
                                // Price1 carries the scrip 1 bid and Price2 the scrip 2 ask,
                                // matching the legs that CreateSqOffTransaction sells and buys for
                                // SELL_BUY.
                                objOrderDetails.Price1 = Price1;
                                objOrderDetails.Price2 = Price4;
                                objOrderDetails.FinalOrderQty = QtyToExec;
                                objOrderDetails.BlockedSqOffQty = objOrderDetails.BlockedSqOffQty + QtyToExec;
                                objOrderDetails.OrderStatus = (int)OrderDetails.SCRIP_ORDER_STATUS.SQ_QTY_BLOCKED;
                                objOrderDetails.Remarks = "Square Off Qty Blocked";
                                lock (dicOrderidVsStgyId)
                                {
                                    dicOrderidVsStgyId.Add(objOrderDetails.OrderId, objOrderDetails.StgyId);
                                }
                                if (dicStgyVsOrderDetails.ContainsKey(stgyID))
                                    dicStgyVsOrderDetails[stgyID].dicOrderMaster.Add(objOrderDetails.OrderId, objOrderDetails);
                                else
                                {
                                    OrderMaster objOrderMaster = new OrderMaster();
                                    objOrderMaster.dicOrderMaster.Add(objOrderDetails.OrderId, objOrderDetails);
                                    dicStgyVsOrderDetails.Add(stgyID, objOrderMaster);
                                }
                                // The square-off reservation is made under the strategy lock so it
                                // cannot interleave with releases made on the adapter thread.
                                lock (dicStrategyMaster[stgyID])
                                {
                                    dicStrategyMaster[stgyID].BlockedSqOffQty = dicStrategyMaster[stgyID].BlockedSqOffQty + QtyToExec;
                                }
                                CreateSqOffTransaction(objOrderDetails);
                                flag = true;
                            }
                        }
                    }


                }
                else
                {
                    // Without square-off, the spread is kept for M2M only while a position exists
                    // and both quotes it uses have quantity.
                    if (objStgyDetails.ExistingQty > 0 && Qty1 > 0 && Qty4 > 0)
                    {

                        objStgyDetails.CurrDiff = Price4 - Price1;
                    }
                    else
                        objStgyDetails.CurrDiff = 0;
                }

                // The entry buys scrip 1 at its ask and sells scrip 2 at its bid, so tdiff =
                // Price2 - Price3, and it must reach NewOrderDiff. For example, a scrip 2 bid of
                // 210 and a scrip 1 ask of 203 give 7, which passes for NewOrderDiff 6.
                if (objStgyDetails.isNewOrderAllowed && !flag)
                {
                    double tdiff = 0;
                    if (Qty3 > 0 && Qty2 > 0)
                        tdiff = Price2 - Price3;

                    // An empty book leaves tdiff at 0, which passes for a NewOrderDiff of 0 or
                    // below, so the quantity check inside is what blocks the order.
                    if (tdiff >= objStgyDetails.NewOrderDiff)
                    {
                        if (Qty3 > 0 && Qty2 > 0)
                        {
                            // The size comes from the scrip 1 ask quantity and the scrip 2 bid
                            // quantity, capped by the room left under MaxQty after held and
                            // already blocked quantity.
                            int QtyToExec = Math.Min(Qty3, Qty2);
                            QtyToExec = Math.Min(QtyToExec, objStgyDetails.MaxQty - (objStgyDetails.ExistingQty + objStgyDetails.BlockedQty));
                            if (QtyToExec > 0)
                            {
                                OrderDetails objOrderDetails = objStgyDetails.Clone();
                                objOrderDetails.OrderId = GetOrderID();
                                // Price1 holds the scrip 1 ask and Price2 the scrip 2 bid, the two
                                // prices CreateNewTransaction uses for the buy and the sell.
                                objOrderDetails.Price1 = Price3;
                                objOrderDetails.Price2 = Price2;
                                objOrderDetails.FinalOrderQty = QtyToExec;
                                objOrderDetails.BlockedQty = objOrderDetails.BlockedQty + QtyToExec;
                                objOrderDetails.OrderStatus = (int)OrderDetails.SCRIP_ORDER_STATUS.QTY_BLOCKED;
                                objOrderDetails.Remarks = "Qty Blocked";
                                lock (dicOrderidVsStgyId)
                                {
                                    dicOrderidVsStgyId.Add(objOrderDetails.OrderId, objOrderDetails.StgyId);
                                }
                                if (dicStgyVsOrderDetails.ContainsKey(stgyID))
                                    dicStgyVsOrderDetails[stgyID].dicOrderMaster.Add(objOrderDetails.OrderId, objOrderDetails);
                                else
                                {
                                    OrderMaster objOrderMaster = new OrderMaster();
                                    objOrderMaster.dicOrderMaster.Add(objOrderDetails.OrderId, objOrderDetails);
                                    dicStgyVsOrderDetails.Add(stgyID, objOrderMaster);
                                }
                                lock (dicStrategyMaster[stgyID])
                                {
                                    dicStrategyMaster[stgyID].BlockedQty = dicStrategyMaster[stgyID].BlockedQty + QtyToExec;
                                }
                                CreateNewTransaction(objOrderDetails);

                            }
                        }

                    }
                }

                // For this pair a falling spread is a gain: 10 held at an average of 8 with
                // CurrDiff 5 gives M2M 30. M2M keeps its last value on ticks where nothing is held
                // or one of the quotes is empty.
                if (objStgyDetails.ExistingQty > 0 && Qty1 > 0 && Qty4 > 0)
                    objStgyDetails.M2M = objStgyDetails.ExistingQty * (objStgyDetails.AvgExistingDiff - objStgyDetails.CurrDiff);
                RaiseonStgyUpdate(objStgyDetails);
                CStrategyLogger.Reference.Qlogger.Enqueue(objStgyDetails.ToString());

            }
            catch (Exception ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);

            }
        }


        /// <summary>
        /// Sell scrip 1 and buy scrip 2 on entry, reverse on square off
        /// </summary>
        /// <param name="stgyID"></param>
        private void BuyBuy(long stgyID)
        {

            // Evaluates one BUY_BUY strategy. As CreateNewTransaction and CreateSqOffTransaction
            // build it, entry sells scrip 1 and buys scrip 2, and the exit buys scrip 1 and sells
            // scrip 2. The spread is scrip 2 minus scrip 1; entry wants it low and exit wants it
            // high. The bookkeeping is the same as in BuySell.
            try
            {
                CStrategyDetails objStgyDetails = dicStrategyMaster[stgyID];
                Int32 scrip1ID = objStgyDetails.Token1;
                Int32 scrip2ID = objStgyDetails.Token2;


                // Either leg without depth stops the evaluation before anything changes.
                if (!dicTokenVsDepth.ContainsKey(scrip1ID))
                {
                    return;
                }
                if (!dicTokenVsDepth.ContainsKey(scrip2ID))
                {
                    return;
                }
                Depth objDepth1 = dicTokenVsDepth[scrip1ID];
                Depth objDepth2 = dicTokenVsDepth[scrip2ID];
                // As in the other routines, Price1/Price2 are the bids and Price3/Price4 the asks
                // of scrip 1 and scrip 2, with matching quantities.
                double Price1 = 0, Price3 = 0, Price2 = 0, Price4 = 0;
                int Qty1 = 0, Qty3 = 0, Qty2 = 0, Qty4 = 0;
                switch (objStgyDetails.Scrip1Depth)
                {
                    case 1:
                        Price1 = objDepth1.GetBuyPrice();
                        Qty1 = Convert.ToInt32(objDepth1.GetBidQty());
                        Price3 = objDepth1.GetSellPrice();
                        Qty3 = Convert.ToInt32(objDepth1.GetAskQty());
                        break;
                    case 2:
                        Price1 = objDepth1.GetBuyPrice1();
                        Qty1 = Convert.ToInt32(objDepth1.GetBidQty1());
                        Price3 = objDepth1.GetSellPrice1();
                        Qty3 = Convert.ToInt32(objDepth1.GetAskQty1());
                        break;
                    case 3:
                        Price1 = objDepth1.GetBuyPrice2();
                        Qty1 = Convert.ToInt32(objDepth1.GetBidQty2());
                        Price3 = objDepth1.GetSellPrice2();
                        Qty3 = Convert.ToInt32(objDepth1.GetAskQty2());
                        break;
                    case 4:
                        Price1 = objDepth1.GetBuyPrice3();
                        Qty1 = Convert.ToInt32(objDepth1.GetBidQty3());
                        Price3 = objDepth1.GetSellPrice3();
                        Qty3 = Convert.ToInt32(objDepth1.GetAskQty3());
                        break;
                    case 5:
                        Price1 = objDepth1.GetBuyPrice4();
                        Qty1 = Convert.ToInt32(objDepth1.GetBidQty4());
                        Price3 = objDepth1.GetSellPrice4();
                        Qty3 = Convert.ToInt32(objDepth1.GetAskQty4());
                        break;

                }
                switch (objStgyDetails.Scrip2Depth)
                {
                    case 1:
                        Price2 = objDepth2.GetBuyPrice();
                        Qty2 = Convert.ToInt32(objDepth2.GetBidQty());
                        Price4 = objDepth2.GetSellPrice();
                        Qty4 = Convert.ToInt32(objDepth2.GetAskQty());
                        break;
                    case 2:
                        Price2 = objDepth2.GetBuyPrice1();
                        Qty2 = Convert.ToInt32(objDepth2.GetBidQty1());
                        Price4 = objDepth2.GetSellPrice1();
                        Qty4 = Convert.ToInt32(objDepth2.GetAskQty1());
                        break;
                    case 3:
                        Price2 = objDepth2.GetBuyPrice2();
                        Qty2 = Convert.ToInt32(objDepth2.GetBidQty2());
                        Price4 = objDepth2.GetSellPrice2();
                        Qty4 = Convert.ToInt32(objDepth2.GetAskQty2());
                        break;
                    case 4:
                        Price2 = objDepth2.GetBuyPrice3();
                        Qty2 = Convert.ToInt32(objDepth2.GetBidQty3());
                        Price4 = objDepth2.GetSellPrice3();
                        Qty4 = Convert.ToInt32(objDepth2.GetAskQty3());
                        break;
                    case 5:
                        Price2 = objDepth2.GetBuyPrice4();
                        Qty2 = Convert.ToInt32(objDepth2.GetBidQty4());
                        Price4 = objDepth2.GetSellPrice4();
                        Qty4 = Convert.ToInt32(objDepth2.GetAskQty4());
                        break;
                }

                bool flag = false;

                // The exit buys scrip 1 at its ask and sells scrip 2 at its bid, so CurrDiff =
                // Price2 - Price3. For example, a scrip 2 bid of 310 and a scrip 1 ask of 300 give
                // 10, which passes for SqOffDiff 9.
                if (objStgyDetails.isSqOffAllowed)
                {

                    if (Qty3 > 0 && Qty2 > 0)
                        objStgyDetails.CurrDiff = Price2 - Price3;
                    else
                        objStgyDetails.CurrDiff = 0; //Skip This Tick 

                    // When a quote is empty CurrDiff is 0, which passes for a SqOffDiff of 0 or
                    // below, so the repeated quantity check decides.
                    if (objStgyDetails.CurrDiff >= objStgyDetails.SqOffDiff)
                    {
                        if (Qty3 > 0 && Qty2 > 0)
                        {

                            // The quantity is bounded by the scrip 1 ask and scrip 2 bid
                            // quantities, and by held quantity minus what pending exits already
                            // reserve.
                            int QtyToExec = Math.Min(Qty3, Qty2);
                            QtyToExec = Math.Min(QtyToExec, objStgyDetails.ExistingQty - objStgyDetails.BlockedSqOffQty);
                            if (QtyToExec > 0)
                            {
                                OrderDetails objOrderDetails = objStgyDetails.Clone();
                                objOrderDetails.OrderId = GetOrderID();
                                // Price1 is the scrip 1 ask and Price2 the scrip 2 bid;
                                // CreateSqOffTransaction's BUY_BUY case buys the first and sells
                                // the second.
                                objOrderDetails.Price1 = Price3;
                                objOrderDetails.Price2 = Price2;
                                objOrderDetails.FinalOrderQty = QtyToExec;
                                objOrderDetails.BlockedSqOffQty = objOrderDetails.BlockedSqOffQty + QtyToExec;
                                objOrderDetails.OrderStatus = (int)OrderDetails.SCRIP_ORDER_STATUS.SQ_QTY_BLOCKED;
                                objOrderDetails.Remarks = "Square Off Qty Blocked";
                                lock (dicOrderidVsStgyId)
                                {
                                    dicOrderidVsStgyId.Add(objOrderDetails.OrderId, objOrderDetails.StgyId);
                                }
                                if (dicStgyVsOrderDetails.ContainsKey(stgyID))
                                    dicStgyVsOrderDetails[stgyID].dicOrderMaster.Add(objOrderDetails.OrderId, objOrderDetails);
                                else
                                {
                                    OrderMaster objOrderMaster = new OrderMaster();
                                    objOrderMaster.dicOrderMaster.Add(objOrderDetails.OrderId, objOrderDetails);
                                    dicStgyVsOrderDetails.Add(stgyID, objOrderMaster);
                                }
                                lock (dicStrategyMaster[stgyID])
                                {
                                    dicStrategyMaster[stgyID].BlockedSqOffQty = dicStrategyMaster[stgyID].BlockedSqOffQty + QtyToExec;
                                }
                                CreateSqOffTransaction(objOrderDetails);
                                flag = true;
                            }
                        }
                    }


                }
                else
                {
                    if (objStgyDetails.ExistingQty > 0 && Qty3 > 0 && Qty2 > 0)
                    {

                        objStgyDetails.CurrDiff = Price2 - Price3;
                    }
                    else
                        objStgyDetails.CurrDiff = 0;
                }

                // The entry sells scrip 1 at its bid and buys scrip 2 at its ask, so tdiff =
                // Price4 - Price1, and it must not exceed NewOrderDiff. For example, an ask of 305
                // and a bid of 300 give 5, which passes for NewOrderDiff 5.
                if (objStgyDetails.isNewOrderAllowed && !flag)
                {
                    double tdiff = 0;
                    if (Qty1 > 0 && Qty4 > 0)
                        tdiff = Price4 - Price1;

                    // A zero tdiff from an empty book passes for any non-negative NewOrderDiff, so
                    // the inner quantity check is required.
                    if (tdiff <= objStgyDetails.NewOrderDiff)
                    {
                        if (Qty1 > 0 && Qty4 > 0)
                        {
                            // The size is the smaller of the scrip 1 bid and scrip 2 ask
                            // quantities, then limited by the room left under MaxQty.
                            int QtyToExec = Math.Min(Qty1, Qty4);
                            QtyToExec = Math.Min(QtyToExec, objStgyDetails.MaxQty - (objStgyDetails.ExistingQty + objStgyDetails.BlockedQty));
                            if (QtyToExec > 0)
                            {
                                OrderDetails objOrderDetails = objStgyDetails.Clone();
                                objOrderDetails.OrderId = GetOrderID();
                                // Price1 carries the scrip 1 bid and Price2 the scrip 2 ask, the
                                // prices CreateNewTransaction sells and buys at for BUY_BUY.
                                objOrderDetails.Price1 = Price1;
                                objOrderDetails.Price2 = Price4;
                                objOrderDetails.FinalOrderQty = QtyToExec;
                                objOrderDetails.BlockedQty = objOrderDetails.BlockedQty + QtyToExec;
                                objOrderDetails.OrderStatus = (int)OrderDetails.SCRIP_ORDER_STATUS.QTY_BLOCKED;
                                objOrderDetails.Remarks = "Qty Blocked";
                                lock (dicOrderidVsStgyId)
                                {
                                    dicOrderidVsStgyId.Add(objOrderDetails.OrderId, objOrderDetails.StgyId);
                                }
                                if (dicStgyVsOrderDetails.ContainsKey(stgyID))
                                    dicStgyVsOrderDetails[stgyID].dicOrderMaster.Add(objOrderDetails.OrderId, objOrderDetails);
                                else
                                {
                                    OrderMaster objOrderMaster = new OrderMaster();
                                    objOrderMaster.dicOrderMaster.Add(objOrderDetails.OrderId, objOrderDetails);
                                    dicStgyVsOrderDetails.Add(stgyID, objOrderMaster);
                                }
                                lock (dicStrategyMaster[stgyID])
                                {
                                    dicStrategyMaster[stgyID].BlockedQty = dicStrategyMaster[stgyID].BlockedQty + QtyToExec;
                                }
                                CreateNewTransaction(objOrderDetails);

                            }
                        }

                    }
                }

                // Here the spread gains as it rises: 10 held at 4 with CurrDiff 7 gives M2M 30.
                // With a position held, this test fails exactly when CurrDiff was set to 0, so a
                // skipped tick leaves M2M unchanged.
                if (objStgyDetails.ExistingQty > 0 && Qty3 > 0 && Qty2 > 0)
                    objStgyDetails.M2M = objStgyDetails.ExistingQty * (objStgyDetails.CurrDiff - objStgyDetails.AvgExistingDiff);
                RaiseonStgyUpdate(objStgyDetails);
                CStrategyLogger.Reference.Qlogger.Enqueue(objStgyDetails.ToString());

            }
            catch (Exception ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);

            }
        }


        /// <summary>
        /// Sell both scrips on entry and buy both on square off
        /// </summary>
        /// <param name="stgyID"></param>
        private void SellSell(long stgyID)
        {

            // Evaluates one SELL_SELL strategy, which sells both legs on entry and buys both back
            // on exit. Both spreads are sums: the bid sum on entry must be high enough, and the
            // ask sum on exit must be low enough.
            try
            {
                CStrategyDetails objStgyDetails = dicStrategyMaster[stgyID];
                Int32 scrip1ID = objStgyDetails.Token1;
                Int32 scrip2ID = objStgyDetails.Token2;


                // Both depth snapshots are required; without either one nothing is priced or
                // raised.
                if (!dicTokenVsDepth.ContainsKey(scrip1ID))
                {
                    return;
                }
                if (!dicTokenVsDepth.ContainsKey(scrip2ID))
                {
                    return;
                }
                Depth objDepth1 = dicTokenVsDepth[scrip1ID];
                Depth objDepth2 = dicTokenVsDepth[scrip2ID];
                // Price1/Price2 are the bids and Price3/Price4 the asks of scrip 1 and scrip 2,
                // loaded from the configured depth levels.
                double Price1 = 0, Price3 = 0, Price2 = 0, Price4 = 0;
                int Qty1 = 0, Qty3 = 0, Qty2 = 0, Qty4 = 0;
                switch (objStgyDetails.Scrip1Depth)
                {
                    case 1:
                        Price1 = objDepth1.GetBuyPrice();
                        Qty1 = Convert.ToInt32(objDepth1.GetBidQty());
                        Price3 = objDepth1.GetSellPrice();
                        Qty3 = Convert.ToInt32(objDepth1.GetAskQty());
                        break;
                    case 2:
                        Price1 = objDepth1.GetBuyPrice1();
                        Qty1 = Convert.ToInt32(objDepth1.GetBidQty1());
                        Price3 = objDepth1.GetSellPrice1();
                        Qty3 = Convert.ToInt32(objDepth1.GetAskQty1());
                        break;
                    case 3:
                        Price1 = objDepth1.GetBuyPrice2();
                        Qty1 = Convert.ToInt32(objDepth1.GetBidQty2());
                        Price3 = objDepth1.GetSellPrice2();
                        Qty3 = Convert.ToInt32(objDepth1.GetAskQty2());
                        break;
                    case 4:
                        Price1 = objDepth1.GetBuyPrice3();
                        Qty1 = Convert.ToInt32(objDepth1.GetBidQty3());
                        Price3 = objDepth1.GetSellPrice3();
                        Qty3 = Convert.ToInt32(objDepth1.GetAskQty3());
                        break;
                    case 5:
                        Price1 = objDepth1.GetBuyPrice4();
                        Qty1 = Convert.ToInt32(objDepth1.GetBidQty4());
                        Price3 = objDepth1.GetSellPrice4();
                        Qty3 = Convert.ToInt32(objDepth1.GetAskQty4());
                        break;

                }
                switch (objStgyDetails.Scrip2Depth)
                {
                    case 1:
                        Price2 = objDepth2.GetBuyPrice();
                        Qty2 = Convert.ToInt32(objDepth2.GetBidQty());
                        Price4 = objDepth2.GetSellPrice();
                        Qty4 = Convert.ToInt32(objDepth2.GetAskQty());
                        break;
                    case 2:
                        Price2 = objDepth2.GetBuyPrice1();
                        Qty2 = Convert.ToInt32(objDepth2.GetBidQty1());
                        Price4 = objDepth2.GetSellPrice1();
                        Qty4 = Convert.ToInt32(objDepth2.GetAskQty1());
                        break;
                    case 3:
                        Price2 = objDepth2.GetBuyPrice2();
                        Qty2 = Convert.ToInt32(objDepth2.GetBidQty2());
                        Price4 = objDepth2.GetSellPrice2();
                        Qty4 = Convert.ToInt32(objDepth2.GetAskQty2());
                        break;
                    case 4:
                        Price2 = objDepth2.GetBuyPrice3();
                        Qty2 = Convert.ToInt32(objDepth2.GetBidQty3());
                        Price4 = objDepth2.GetSellPrice3();
                        Qty4 = Convert.ToInt32(objDepth2.GetAskQty3());
                        break;
                    case 5:
                        Price2 = objDepth2.GetBuyPrice4();
                        Qty2 = Convert.ToInt32(objDepth2.GetBidQty4());
                        Price4 = objDepth2.GetSellPrice4();
                        Qty4 = Convert.ToInt32(objDepth2.GetAskQty4());
                        break;
                }

                bool flag = false;

                // The exit buys both legs at their asks, so CurrDiff = Price3 + Price4. For
                // example, asks 100 and 101 give 201, and with SqOffDiff 202 the buy-back fires.
                if (objStgyDetails.isSqOffAllowed)
                {

                    if (Qty3 > 0 && Qty4 > 0)
                        objStgyDetails.CurrDiff = Price3 + Price4;
                    else
                        objStgyDetails.CurrDiff = 0; //Skip This Tick 

                    // An empty ask side makes CurrDiff 0, which satisfies <= SqOffDiff for any
                    // non-negative setting, so the inner quantity check is what prevents an order.
                    if (objStgyDetails.CurrDiff <= objStgyDetails.SqOffDiff)
                    {
                        if (Qty3 > 0 && Qty4 > 0)
                        {

                            // The exit size is the smaller ask quantity, capped by held quantity
                            // not yet reserved for pending exits.
                            int QtyToExec = Math.Min(Qty3, Qty4);
                            QtyToExec = Math.Min(QtyToExec, objStgyDetails.ExistingQty - objStgyDetails.BlockedSqOffQty);
                            if (QtyToExec > 0)
                            {
                                OrderDetails objOrderDetails = objStgyDetails.Clone();
                                objOrderDetails.OrderId = GetOrderID();
                                objOrderDetails.Price1 = Price3;
                                objOrderDetails.Price2 = Price4;
                                objOrderDetails.FinalOrderQty = QtyToExec;
                                objOrderDetails.BlockedSqOffQty = objOrderDetails.BlockedSqOffQty + QtyToExec;
                                objOrderDetails.OrderStatus = (int)OrderDetails.SCRIP_ORDER_STATUS.SQ_QTY_BLOCKED;
                                objOrderDetails.Remarks = "Square Off Qty Blocked";
                                lock (dicOrderidVsStgyId)
                                {
                                    dicOrderidVsStgyId.Add(objOrderDetails.OrderId, objOrderDetails.StgyId);
                                }
                                if (dicStgyVsOrderDetails.ContainsKey(stgyID))
                                    dicStgyVsOrderDetails[stgyID].dicOrderMaster.Add(objOrderDetails.OrderId, objOrderDetails);
                                else
                                {
                                    OrderMaster objOrderMaster = new OrderMaster();
                                    objOrderMaster.dicOrderMaster.Add(objOrderDetails.OrderId, objOrderDetails);
                                    dicStgyVsOrderDetails.Add(stgyID, objOrderMaster);
                                }
                                lock (dicStrategyMaster[stgyID])
                                {
                                    dicStrategyMaster[stgyID].BlockedSqOffQty = dicStrategyMaster[stgyID].BlockedSqOffQty + QtyToExec;
                                }
                                CreateSqOffTransaction(objOrderDetails);
                                flag = true;
                            }
                        }
                    }


                }
                else
                {
                    if (objStgyDetails.ExistingQty > 0 && Qty3 > 0 && Qty4 > 0)
                    {

                        objStgyDetails.CurrDiff = Price3 + Price4;
                    }
                    else
                        objStgyDetails.CurrDiff = 0;
                }

                // The entry sells both legs at their bids, so tdiff is the bid sum, and it must be
                // at least NewOrderDiff. For example, bids 104 and 103 give 207, which passes for
                // NewOrderDiff 205.
                if (objStgyDetails.isNewOrderAllowed && !flag)
                {
                    double tdiff = 0;
                    if (Qty1 > 0 && Qty2 > 0)
                        tdiff = Price1 + Price2;

                    // A tdiff of 0 from an empty book passes only for a NewOrderDiff of 0 or
                    // below, and the inner check covers that case.
                    if (tdiff >= objStgyDetails.NewOrderDiff)
                    {
                        if (Qty1 > 0 && Qty2 > 0)
                        {
                            // The entry size is the smaller bid quantity, limited by MaxQty minus
                            // held and already blocked quantity.
                            int QtyToExec = Math.Min(Qty1, Qty2);
                            QtyToExec = Math.Min(QtyToExec, objStgyDetails.MaxQty - (objStgyDetails.ExistingQty + objStgyDetails.BlockedQty));
                            if (QtyToExec > 0)
                            {
                                OrderDetails objOrderDetails = objStgyDetails.Clone();
                                objOrderDetails.OrderId = GetOrderID();
                                objOrderDetails.Price1 = Price1;
                                objOrderDetails.Price2 = Price2;
                                objOrderDetails.FinalOrderQty = QtyToExec;
                                objOrderDetails.BlockedQty = objOrderDetails.BlockedQty + QtyToExec;
                                objOrderDetails.OrderStatus = (int)OrderDetails.SCRIP_ORDER_STATUS.QTY_BLOCKED;
                                objOrderDetails.Remarks = "Qty Blocked";
                                lock (dicOrderidVsStgyId)
                                {
                                    dicOrderidVsStgyId.Add(objOrderDetails.OrderId, objOrderDetails.StgyId);
                                }
                                if (dicStgyVsOrderDetails.ContainsKey(stgyID))
                                    dicStgyVsOrderDetails[stgyID].dicOrderMaster.Add(objOrderDetails.OrderId, objOrderDetails);
                                else
                                {
                                    OrderMaster objOrderMaster = new OrderMaster();
                                    objOrderMaster.dicOrderMaster.Add(objOrderDetails.OrderId, objOrderDetails);
                                    dicStgyVsOrderDetails.Add(stgyID, objOrderMaster);
                                }
                                lock (dicStrategyMaster[stgyID])
                                {
                                    dicStrategyMaster[stgyID].BlockedQty = dicStrategyMaster[stgyID].BlockedQty + QtyToExec;
                                }
                                CreateNewTransaction(objOrderDetails);

                            }
                        }

                    }
                }

                // The position gains as the ask sum falls: 10 held at 207 with CurrDiff 201 gives
                // M2M 60. A CurrDiff of 0 marks a skipped tick and leaves M2M unchanged.
                if (objStgyDetails.ExistingQty > 0 && objStgyDetails.CurrDiff != 0)
                    objStgyDetails.M2M = objStgyDetails.ExistingQty * (objStgyDetails.AvgExistingDiff - objStgyDetails.CurrDiff);
                RaiseonStgyUpdate(objStgyDetails);
                CStrategyLogger.Reference.Qlogger.Enqueue(objStgyDetails.ToString());
            }
            catch (Exception ex)
            {
                // Logs any failure, including a vanished strategy id, and loses only this
                // strategy's evaluation for the tick.
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);

            }
        }


        /// <summary>
        /// Logic to place square off order
        /// </summary>
        /// <param name="objOrder"></param>
        private void CreateSqOffTransaction(OrderDetails objOrder)
        {
            // Turns a square-off OrderDetails into a two-leg Order and queues it on
            // QTransactionRequest. Each leg takes the opposite side of its entry in
            // CreateNewTransaction. Its limit price is moved by that leg's tolerance in the
            // direction that makes a fill easier: a sell is lowered and a buy is raised. For
            // example, a sell at a bid of 100 with OrderTolScrip1 0.5 is sent at 99.5.
            try
            {
                Order objOrder1 = new Order();
                // Every case sets the same fields; only the side of each leg and the sign applied
                // to its tolerance differ.
                switch (objOrder.OrderType)
                {
                    case Constants.BUY_SELL:
                        {
                            // 2102 is the code stamped on a freshly built request; UpdateOrders
                            // replaces it with 1111 before the adapter thread sees the order.
                            objOrder1.Transcode = 2102;
                            // ReqId carries the internal order id, the key TransactionResp and
                            // RejectionRes use to find the strategy and the order record.
                            objOrder1.ReqId = objOrder.OrderId;
                            //we are creating order id from here to make handling more easy.
                            objOrder1.SheruOrderId = 0;
                            // SheruOrderId and ExchOrderId start at 0 and are filled in later on
                            // the worker threads: UpdateOrders copies ReqId into SheruOrderId, and
                            // TransactionResp assigns ExchOrderId.
                            objOrder1.ExchOrderId = 0;
                            objOrder1.Token1 = objOrder.Token1;
                            objOrder1.ScripName1 = objOrder.ScripName1;
                            objOrder1.BuySell1 = (int)Enumerator.BuyOrSell.SELL;
                            objOrder1.OrderPrice1 = objOrder.Price1 - objOrder.OrderTolScrip1;
                            // Both legs use the same FinalOrderQty, which TradeConfirmation relies
                            // on when it waits for equal executed quantities on the two legs.
                            objOrder1.Qty1 = objOrder.FinalOrderQty;

                            objOrder1.Token2 = objOrder.Token2;
                            objOrder1.ScripName2 = objOrder.ScripName2;
                            objOrder1.BuySell2 = (int)Enumerator.BuyOrSell.SELL;
                            objOrder1.OrderPrice2 = objOrder.Price2 - objOrder.OrderTolScrip2;
                            objOrder1.Qty2 = objOrder.FinalOrderQty;
                            break;
                        }
                    case Constants.SELL_BUY:
                        {
                            objOrder1.Transcode = 2102;
                            objOrder1.ReqId = objOrder.OrderId;
                            //we are creating order id from here to make handling more easy.
                            objOrder1.SheruOrderId = 0;
                            objOrder1.ExchOrderId = 0;
                            objOrder1.Token1 = objOrder.Token1;
                            objOrder1.ScripName1 = objOrder.ScripName1;
                            objOrder1.BuySell1 = (int)Enumerator.BuyOrSell.SELL;
                            objOrder1.OrderPrice1 = objOrder.Price1 - objOrder.OrderTolScrip1;
                            objOrder1.Qty1 = objOrder.FinalOrderQty;

                            objOrder1.Token2 = objOrder.Token2;
                            objOrder1.ScripName2 = objOrder.ScripName2;
                            objOrder1.BuySell2 = (int)Enumerator.BuyOrSell.BUY;
                            objOrder1.OrderPrice2 = objOrder.Price2 + objOrder.OrderTolScrip2;
                            objOrder1.Qty2 = objOrder.FinalOrderQty;
                            break;
                        }
                    case Constants.BUY_BUY:
                        {
                            objOrder1.Transcode = 2102;
                            objOrder1.ReqId = objOrder.OrderId;
                            //we are creating order id from here to make handling more easy.
                            objOrder1.SheruOrderId = 0;
                            objOrder1.ExchOrderId = 0;
                            objOrder1.Token1 = objOrder.Token1;
                            objOrder1.ScripName1 = objOrder.ScripName1;
                            // For BUY_BUY the exit buys scrip 1 back at its ask plus tolerance and
                            // sells scrip 2 at its bid minus tolerance, reversing the entry.
                            objOrder1.BuySell1 = (int)Enumerator.BuyOrSell.BUY;
                            objOrder1.OrderPrice1 = objOrder.Price1 + objOrder.OrderTolScrip1;
                            objOrder1.Qty1 = objOrder.FinalOrderQty;

                            objOrder1.Token2 = objOrder.Token2;
                            objOrder1.ScripName2 = objOrder.ScripName2;
                            objOrder1.BuySell2 = (int)Enumerator.BuyOrSell.SELL;
                            objOrder1.OrderPrice2 = objOrder.Price2 - objOrder.OrderTolScrip2;
                            objOrder1.Qty2 = objOrder.FinalOrderQty;
                            break;
                        }
                    case Constants.SELL_SELL:
                        {
                            objOrder1.Transcode = 2102;
                            objOrder1.ReqId = objOrder.OrderId;
                            //we are creating order id from here to make handling more easy.
                            objOrder1.SheruOrderId = 0;
                            objOrder1.ExchOrderId = 0;
                            objOrder1.Token1 = objOrder.Token1;
                            objOrder1.ScripName1 = objOrder.ScripName1;
                            objOrder1.BuySell1 = (int)Enumerator.BuyOrSell.BUY;
                            objOrder1.OrderPrice1 = objOrder.Price1 + objOrder.OrderTolScrip1;
                            objOrder1.Qty1 = objOrder.FinalOrderQty;

                            objOrder1.Token2 = objOrder.Token2;
                            objOrder1.ScripName2 = objOrder.ScripName2;
                            objOrder1.BuySell2 = (int)Enumerator.BuyOrSell.BUY;
                            objOrder1.OrderPrice2 = objOrder.Price2 + objOrder.OrderTolScrip2;
                            objOrder1.Qty2 = objOrder.FinalOrderQty;
                            break;
                        }

                }
                // The order is queued only while sendrecieveorder is true; otherwise it is built
                // and then not queued.
                if (sendrecieveorder)
                {
                    QTransactionRequest.Enqueue(objOrder1);
                }
            }
            catch (Exception ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);

            }
        }


        /// <summary>
        /// Logic to manually place sq off order
        /// </summary>
        /// <param name="objOrder"></param>
        public void SendManualSqOff(OrderDetails objOrder)
        {
            // Builds and queues a square-off Order from a caller-supplied OrderDetails. It uses
            // the same leg sides as CreateSqOffTransaction but sends Price1 and Price2 as given,
            // with no tolerance added or subtracted. It blocks no quantity and registers nothing,
            // so the response handlers act on it only if its OrderId is already mapped in
            // dicOrderidVsStgyId.
            try
            {
                Order objOrder1 = new Order();
                switch (objOrder.OrderType)
                {
                    case Constants.BUY_SELL:
                        {
                            objOrder1.Transcode = 2102;
                            objOrder1.ReqId = objOrder.OrderId;
                            objOrder1.SheruOrderId = 0;
                            objOrder1.ExchOrderId = 0;
                            objOrder1.Token1 = objOrder.Token1;
                            objOrder1.ScripName1 = objOrder.ScripName1;
                            // A BUY_SELL exit sells both legs at the supplied prices.
                            objOrder1.BuySell1 = (int)Enumerator.BuyOrSell.SELL;
                            objOrder1.OrderPrice1 = objOrder.Price1;
                            objOrder1.Qty1 = objOrder.FinalOrderQty;

                            objOrder1.Token2 = objOrder.Token2;
                            objOrder1.ScripName2 = objOrder.ScripName2;
                            objOrder1.BuySell2 = (int)Enumerator.BuyOrSell.SELL;
                            objOrder1.OrderPrice2 = objOrder.Price2;
                            objOrder1.Qty2 = objOrder.FinalOrderQty;
                            break;
                        }
                    case Constants.SELL_BUY:
                        {
                            objOrder1.Transcode = 2102;
                            objOrder1.ReqId = objOrder.OrderId;
                            //we are creating order id from here to make handling more easy.
                            objOrder1.SheruOrderId = 0;
                            objOrder1.ExchOrderId = 0;
                            objOrder1.Token1 = objOrder.Token1;
                            objOrder1.ScripName1 = objOrder.ScripName1;
                            objOrder1.BuySell1 = (int)Enumerator.BuyOrSell.SELL;
                            objOrder1.OrderPrice1 = objOrder.Price1;
                            objOrder1.Qty1 = objOrder.FinalOrderQty;

                            objOrder1.Token2 = objOrder.Token2;
                            objOrder1.ScripName2 = objOrder.ScripName2;
                            objOrder1.BuySell2 = (int)Enumerator.BuyOrSell.BUY;
                            objOrder1.OrderPrice2 = objOrder.Price2;
                            objOrder1.Qty2 = objOrder.FinalOrderQty;
                            break;
                        }
                    case Constants.BUY_BUY:
                        {
                            objOrder1.Transcode = 2102;
                            objOrder1.ReqId = objOrder.OrderId;
                            //we are creating order id from here to make handling more easy.
                            objOrder1.SheruOrderId = 0;
                            objOrder1.ExchOrderId = 0;
                            objOrder1.Token1 = objOrder.Token1;
                            objOrder1.ScripName1 = objOrder.ScripName1;
                            objOrder1.BuySell1 = (int)Enumerator.BuyOrSell.BUY;
                            objOrder1.OrderPrice1 = objOrder.Price1;
                            objOrder1.Qty1 = objOrder.FinalOrderQty;

                            objOrder1.Token2 = objOrder.Token2;
                            objOrder1.ScripName2 = objOrder.ScripName2;
                            objOrder1.BuySell2 = (int)Enumerator.BuyOrSell.SELL;
                            objOrder1.OrderPrice2 = objOrder.Price2;
                            objOrder1.Qty2 = objOrder.FinalOrderQty;
                            break;
                        }
                    case Constants.SELL_SELL:
                        {
                            objOrder1.Transcode = 2102;
                            objOrder1.ReqId = objOrder.OrderId;
                            //we are creating order id from here to make handling more easy.
                            objOrder1.SheruOrderId = 0;
                            objOrder1.ExchOrderId = 0;
                            objOrder1.Token1 = objOrder.Token1;
                            objOrder1.ScripName1 = objOrder.ScripName1;
                            objOrder1.BuySell1 = (int)Enumerator.BuyOrSell.BUY;
                            objOrder1.OrderPrice1 = objOrder.Price1;
                            objOrder1.Qty1 = objOrder.FinalOrderQty;

                            objOrder1.Token2 = objOrder.Token2;
                            objOrder1.ScripName2 = objOrder.ScripName2;
                            objOrder1.BuySell2 = (int)Enumerator.BuyOrSell.BUY;
                            objOrder1.OrderPrice2 = objOrder.Price2;
                            objOrder1.Qty2 = objOrder.FinalOrderQty;
                            break;
                        }

                }
                // As on the automatic paths, the order is queued only while sendrecieveorder is
                // true.
                if (sendrecieveorder)
                {
                    QTransactionRequest.Enqueue(objOrder1);
                }
            }
            catch (Exception ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);

            }


        }


        /// <summary>
        /// Logic to place new entry order
        /// </summary>
        /// <param name="objOrder"></param>
        private void CreateNewTransaction(OrderDetails objOrder)
        {
            // Turns an entry OrderDetails into a two-leg Order and queues it on
            // QTransactionRequest. The sides follow OrderType: BUY_SELL buys both legs, SELL_BUY
            // buys scrip 1 and sells scrip 2, BUY_BUY sells scrip 1 and buys scrip 2, and
            // SELL_SELL sells both. Each buy limit is raised and each sell limit lowered by that
            // leg's tolerance; for example, a buy at an ask of 150 with OrderTolScrip2 0.25 goes
            // out at 150.25.
            try
            {
                Order objOrder1 = new Order();
                switch (objOrder.OrderType)
                {
                    case Constants.BUY_SELL:
                        {
                            objOrder1.Transcode = 2102;
                            objOrder1.ReqId = objOrder.OrderId;
                            //we are creating order id from here to make handling more easy.
                            objOrder1.SheruOrderId = 0;
                            objOrder1.ExchOrderId = 0;
                            objOrder1.Token1 = objOrder.Token1;
                            objOrder1.ScripName1 = objOrder.ScripName1;
                            objOrder1.BuySell1 = (int)Enumerator.BuyOrSell.BUY;
                            // The tolerance is added to the quote the tick routine stored in
                            // Price1, so the buy limit sits above the ask it was priced on.
                            objOrder1.OrderPrice1 = objOrder.Price1 + objOrder.OrderTolScrip1;
                            objOrder1.Qty1 = objOrder.FinalOrderQty;

                            objOrder1.Token2 = objOrder.Token2;
                            objOrder1.ScripName2 = objOrder.ScripName2;
                            objOrder1.BuySell2 = (int)Enumerator.BuyOrSell.BUY;
                            objOrder1.OrderPrice2 = objOrder.Price2 + objOrder.OrderTolScrip2;
                            objOrder1.Qty2 = objOrder.FinalOrderQty;
                            break;
                        }
                    case Constants.SELL_BUY:
                        {
                            objOrder1.Transcode = 2102;
                            objOrder1.ReqId = objOrder.OrderId;
                            //we are creating order id from here to make handling more easy.
                            objOrder1.SheruOrderId = 0;
                            objOrder1.ExchOrderId = 0;
                            objOrder1.Token1 = objOrder.Token1;
                            objOrder1.ScripName1 = objOrder.ScripName1;
                            objOrder1.BuySell1 = (int)Enumerator.BuyOrSell.BUY;
                            objOrder1.OrderPrice1 = objOrder.Price1 + objOrder.OrderTolScrip1;
                            objOrder1.Qty1 = objOrder.FinalOrderQty;

                            objOrder1.Token2 = objOrder.Token2;
                            objOrder1.ScripName2 = objOrder.ScripName2;
                            objOrder1.BuySell2 = (int)Enumerator.BuyOrSell.SELL;
                            objOrder1.OrderPrice2 = objOrder.Price2 - objOrder.OrderTolScrip2;
                            objOrder1.Qty2 = objOrder.FinalOrderQty;
                            break;
                        }
                    case Constants.BUY_BUY:
                        {
                            objOrder1.Transcode = 2102;
                            objOrder1.ReqId = objOrder.OrderId;
                            //we are creating order id from here to make handling more easy.
                            objOrder1.SheruOrderId = 0;
                            objOrder1.ExchOrderId = 0;
                            objOrder1.Token1 = objOrder.Token1;
                            objOrder1.ScripName1 = objOrder.ScripName1;
                            objOrder1.BuySell1 = (int)Enumerator.BuyOrSell.SELL;
                            objOrder1.OrderPrice1 = objOrder.Price1 - objOrder.OrderTolScrip1;
                            objOrder1.Qty1 = objOrder.FinalOrderQty;

                            objOrder1.Token2 = objOrder.Token2;
                            objOrder1.ScripName2 = objOrder.ScripName2;
                            objOrder1.BuySell2 = (int)Enumerator.BuyOrSell.BUY;
                            objOrder1.OrderPrice2 = objOrder.Price2 + objOrder.OrderTolScrip2;
                            objOrder1.Qty2 = objOrder.FinalOrderQty;
                            break;
                        }
                    case Constants.SELL_SELL:
                        {
                            objOrder1.Transcode = 2102;
                            objOrder1.ReqId = objOrder.OrderId;
                            //we are creating order id from here to make handling more easy.
                            objOrder1.SheruOrderId = 0;
                            objOrder1.ExchOrderId = 0;
                            objOrder1.Token1 = objOrder.Token1;
                            objOrder1.ScripName1 = objOrder.ScripName1;
                            objOrder1.BuySell1 = (int)Enumerator.BuyOrSell.SELL;
                            objOrder1.OrderPrice1 = objOrder.Price1 - objOrder.OrderTolScrip1;
                            objOrder1.Qty1 = objOrder.FinalOrderQty;

                            objOrder1.Token2 = objOrder.Token2;
                            objOrder1.ScripName2 = objOrder.ScripName2;
                            objOrder1.BuySell2 = (int)Enumerator.BuyOrSell.SELL;
                            objOrder1.OrderPrice2 = objOrder.Price2 - objOrder.OrderTolScrip2;
                            objOrder1.Qty2 = objOrder.FinalOrderQty;
                            break;
                        }

                }
                // The same sendrecieveorder gate controls all three order builders.
                if (sendrecieveorder)
                {
                    QTransactionRequest.Enqueue(objOrder1);
                }
            }
            catch (Exception ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);

            }
        }



        /// <summary>
        /// Thread to place orders an different thread.
        /// no processing is defined here as transaction is created and
        /// sent to adapter instantly.
        /// </summary>
        private void UpdateOrders()
        {
            // Runs forever on UpdateOrdersThread, moving each request from QTransactionRequest to
            // QOutboundAdapter. This is the step that gives an order its SheruOrderId, and it sets
            // that id equal to ReqId.
            while (true)
            {
                try
                {
                    Order objOrder = QTransactionRequest.Dequeue();
                    // Code 1111 routes the order to TransactionResp on the adapter thread.
                    objOrder.Transcode = 1111;
                    objOrder.SheruOrderId = objOrder.ReqId;
                    QOutboundAdapter.Enqueue(objOrder);
                }
                catch (Exception ex)
                {
                    // A failure on one item is logged and the loop continues; that item is not put
                    // back on either queue.
                    CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);
                }
            }
        }


        /// <summary>
        /// Thread to process the messages queued for the adapter by transaction code.
        /// </summary>
        private void ProcessOutboundAdapter()
        {
            // Runs forever on CreateTransactionThread, dispatching each Order taken from
            // QOutboundAdapter by its Transcode. Handlers can put the same Order back under a new
            // code, so one request passes through 1111, 2125 and 2222 here in turn. An order whose
            // code has no case is dropped.
            while (true)
            {
                try
                {
                    Order objOrder1 = QOutboundAdapter.Dequeue();
                    switch (objOrder1.Transcode)
                    {
                        case 1111:
                            {
                                TransactionResp(objOrder1);
                                break;
                            }
                        case 1112:
                            {
                                RejectionRes(objOrder1);
                                break;
                            }
                        // Code 2075 splits the two-leg order into one OrderCancel1L per leg and
                        // passes each to the OrderCancel1L overload of CancelRejection, leg 1
                        // first.
                        case 2075:
                            {
                                OrderCancel1L objCancel1 = new OrderCancel1L();
                                objCancel1.Transcode = objOrder1.Transcode;
                                objCancel1.SheruOrderId = objOrder1.SheruOrderId;
                                objCancel1.ExchOrderId = objOrder1.ExchOrderId;
                                objCancel1.Token = objOrder1.Token1;
                                objCancel1.ScripName = objOrder1.ScripName1;
                                objCancel1.BuySell = objOrder1.BuySell1;
                                objCancel1.FillPrice = objOrder1.OrderPrice1;
                                // Each leg reports half its quantity, by integer division, as
                                // filled and as remaining: a Qty1 of 25 gives 12 for FillQty,
                                // VolFilledTody and TotVolRem. CancelRejection reads only
                                // TotVolRem, adding it to that leg's cancelled quantity.
                                objCancel1.FillQty = objOrder1.Qty1 / 2;
                                objCancel1.VolFilledTody = objOrder1.Qty1 / 2;
                                objCancel1.TotVolRem = objOrder1.Qty1 / 2;

                                OrderCancel1L objCancel2 = new OrderCancel1L();
                                objCancel2.Transcode = objOrder1.Transcode;
                                objCancel2.SheruOrderId = objOrder1.SheruOrderId;
                                objCancel2.ExchOrderId = objOrder1.ExchOrderId;
                                objCancel2.Token = objOrder1.Token2;
                                objCancel2.ScripName = objOrder1.ScripName2;
                                objCancel2.BuySell = objOrder1.BuySell2;
                                objCancel2.FillPrice = objOrder1.OrderPrice2;
                                objCancel2.FillQty = objOrder1.Qty2 / 2;
                                objCancel2.VolFilledTody = objOrder1.Qty2 / 2;
                                objCancel2.TotVolRem = objOrder1.Qty2 / 2;

                                CancelRejection(objCancel1);
                                CancelRejection(objCancel2);
                                break;
                            }
                        case 2125:
                            {
                                ExchangeOrderResp(objOrder1);
                                break;
                            }
                        // Code 2131 goes to the Order overload of CancelRejection, which releases
                        // the whole FinalOrderQty from the blocked counter.
                        case 2131:
                            {
                                CancelRejection(objOrder1);
                                break;
                            }
                        // Code 2155 goes to EOS, which looks the order up by SheruOrderId rather
                        // than by exchange id.
                        case 2155:
                            {
                                EOS(objOrder1);
                                break;
                            }
                        // Code 2222 becomes one Trade per leg, each filling the leg's full
                        // quantity at its order price. TradeConfirmation changes the position only
                        // once both legs are counted, so for an order with no earlier fills or
                        // cancels the strategy is updated on the second call.
                        case 2222:
                            {
                                Trade objTrade1 = new Trade();
                                objTrade1.Transcode = objOrder1.Transcode;
                                objTrade1.SheruOrderId = objOrder1.SheruOrderId;
                                objTrade1.ExchOrderId = objOrder1.ExchOrderId;
                                objTrade1.Token = objOrder1.Token1;
                                objTrade1.ScripName = objOrder1.ScripName1;
                                objTrade1.BuySell = objOrder1.BuySell1;
                                objTrade1.FillPrice = objOrder1.OrderPrice1;
                                objTrade1.FillQty = objOrder1.Qty1;
                                objTrade1.VolFilledTody = 0;
                                objTrade1.TotVolRem = 0;

                                Trade objTrade2 = new Trade();
                                objTrade2.Transcode = objOrder1.Transcode;
                                objTrade2.SheruOrderId = objOrder1.SheruOrderId;
                                objTrade2.ExchOrderId = objOrder1.ExchOrderId;
                                objTrade2.Token = objOrder1.Token2;
                                objTrade2.ScripName = objOrder1.ScripName2;
                                objTrade2.BuySell = objOrder1.BuySell2;
                                objTrade2.FillPrice = objOrder1.OrderPrice2;
                                objTrade2.FillQty = objOrder1.Qty2;
                                objTrade2.VolFilledTody = 0;
                                objTrade2.TotVolRem = 0;

                                TradeConfirmation(objTrade1);
                                TradeConfirmation(objTrade2);
                                break;
                            }
                    }
                }
                catch (Exception ex)
                {
                    CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);
                }
            }
        }


        /// <summary>
        /// Allotment of order id to stgy for tracking of orders and sending data to user.
        /// </summary>
        /// <param name="objorder"></param>
        private void TransactionResp(Order objorder)
        {
            // Handles code 1111. It finds the strategy through ReqId, stores the SheruOrderId on
            // the order record and maps SheruOrderId to ReqId. When sending is on, it re-queues
            // the same Order as 2125 with the next TradeOrderid as its exchange id. An unknown
            // ReqId is ignored and raises no event.
            try
            {
                // below condition to check existence of the order received
                long stgyid;
                if (TryGetStgyId(objorder.ReqId, out stgyid))
                {
                    //below conditon to check existence of order stgy id and if strategy with strategyid is activve

                    if (dicStgyVsOrderDetails.ContainsKey(stgyid) && dicStrategyMaster.ContainsKey(stgyid))
                    {
                        // The record is looked up by ReqId in the strategy's OrderMaster. An id
                        // missing there throws KeyNotFoundException and the catch logs it, so no
                        // mapping or follow-up is made.
                        OrderDetails objOrdDet = dicStgyVsOrderDetails[stgyid].dicOrderMaster[objorder.ReqId];
                        objOrdDet.SheruOrderId = objorder.SheruOrderId;
                        // Remarks grow by prefixing with no separator, so the newest status comes
                        // first: "Qty Blocked" becomes "Order CreatedQty Blocked".
                        objOrdDet.Remarks = "Order Created" + objOrdDet.Remarks;

                        // Add throws on a SheruOrderId that is already present, which stops this
                        // handler before the 2125 step.
                        dicSheruOrderidVsOrderId.Add(objorder.SheruOrderId, objorder.ReqId);
                        if (sendrecieveorder)
                        {
                            objorder.Transcode = 2125;
                            // TradeOrderid changes only here, on the adapter thread, so a plain
                            // increment gives each order a distinct exchange id.
                            objorder.ExchOrderId = TradeOrderid++;
                            QOutboundAdapter.Enqueue(objorder);
                        }
                        // The event is raised only when both the order record and the strategy
                        // were found.
                        RaiseonStgyUpdate(dicStrategyMaster[stgyid]);
                        CStrategyLogger.Reference.Qlogger.Enqueue(dicStrategyMaster[stgyid].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);
            }
        }

        /// <summary>
        /// rejection of order is processed.
        /// </summary>
        /// <param name="objorder"></param>
        private void RejectionRes(Order objorder)
        {
            // Handles code 1112. It finds the strategy by ReqId and returns the order's
            // FinalOrderQty to whichever blocked counter the order's status names, on both the
            // order record and the strategy.
            try
            {
                // below condition to check existence of the order received
                long stgyid;
                if (TryGetStgyId(objorder.ReqId, out stgyid))
                {
                    //below conditon to check existence of order stgy id and if strategy with strategyid is activve

                    if (dicStgyVsOrderDetails.ContainsKey(stgyid) && dicStrategyMaster.ContainsKey(stgyid))
                    {
                        OrderDetails objOrdDet = dicStgyVsOrderDetails[stgyid].dicOrderMaster[objorder.ReqId];
                        objOrdDet.SheruOrderId = objorder.SheruOrderId;
                        objOrdDet.Remarks = "Order Rejected" + objOrdDet.Remarks;
                        // A reject reduces the order record's and the strategy's counters
                        // according to the status it was blocked with. Entry and square-off blocks
                        // are released separately.
                        if (objOrdDet.OrderStatus == (int)OrderDetails.SCRIP_ORDER_STATUS.QTY_BLOCKED)
                        {
                            lock (dicStrategyMaster[stgyid])
                            {
                                // Example: an entry for 25 with the strategy's BlockedQty at 40
                                // leaves 15 blocked, so the next tick's room under MaxQty grows by
                                // 25.
                                objOrdDet.BlockedQty = objOrdDet.BlockedQty - objOrdDet.FinalOrderQty;
                                dicStrategyMaster[stgyid].BlockedQty = dicStrategyMaster[stgyid].BlockedQty - objOrdDet.FinalOrderQty;
                            }
                        }
                        else if (objOrdDet.OrderStatus == (int)OrderDetails.SCRIP_ORDER_STATUS.SQ_QTY_BLOCKED)
                        {
                            //unblock the square off qty
                            lock (dicStrategyMaster[stgyid])
                            {
                                // A rejected exit frees its quantity for the next square-off test:
                                // BlockedSqOffQty 25 less 10 leaves 15 reserved.
                                objOrdDet.BlockedSqOffQty = objOrdDet.BlockedSqOffQty - objOrdDet.FinalOrderQty;
                                dicStrategyMaster[stgyid].BlockedSqOffQty = dicStrategyMaster[stgyid].BlockedSqOffQty - objOrdDet.FinalOrderQty;
                            }
                        }


                    }
                    // The event and log line follow whenever the ReqId is known. If the strategy
                    // has since been removed, the dicStrategyMaster lookups throw and the catch
                    // logs it.
                    RaiseonStgyUpdate(dicStrategyMaster[stgyid]);
                    CStrategyLogger.Reference.Qlogger.Enqueue(dicStrategyMaster[stgyid].ToString());
                }
            }
            catch (Exception ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);
            }
        }


        /// <summary>
        /// Will update sheruorders on exchorder receipt 
        /// and make dictionary with exchorder Vs sheru order
        /// </summary>
        /// <param name="objorder"></param>
        private void ExchangeOrderResp(Order objorder)
        {
            // Handles code 2125. It resolves SheruOrderId to ReqId and the strategy, stores the
            // exchange id on the order record and maps that id back to SheruOrderId for later fill
            // and cancel messages. When sending is on, it re-queues the order as 2222. It then
            // logs the strategy, rewrites its row in StgySettings.xml and raises the update event.
            try
            {
                // below condition to check existence of the order received
                if (dicSheruOrderidVsOrderId.ContainsKey(objorder.SheruOrderId))
                {

                    int reqid = dicSheruOrderidVsOrderId[objorder.SheruOrderId];

                    // GetStgyId uses the indexer, so an id never registered by the tick thread
                    // throws and is logged.
                    long stgyid = GetStgyId(reqid);

                    //below conditon to check existence of order stgy id and if strategy with strategyid is activve

                    if (dicStgyVsOrderDetails.ContainsKey(stgyid) && dicStrategyMaster.ContainsKey(stgyid))
                    {
                        OrderDetails objOrdDet = dicStgyVsOrderDetails[stgyid].dicOrderMaster[reqid];
                        objOrdDet.ExchOrderId = objorder.ExchOrderId;
                        objOrdDet.Remarks = "Order is Placed on Exchange" + objOrdDet.Remarks;

                        // CancelRejection and TradeConfirmation use this map to get from an
                        // exchange id back to the order. Add throws on a repeated exchange id,
                        // which skips the 2222 step.
                        dicExchIdVsSheruOrderId.Add(objorder.ExchOrderId, objorder.SheruOrderId);

                        if (sendrecieveorder)
                        {
                            objorder.Transcode = 2222;
                            QOutboundAdapter.Enqueue(objorder);
                        }
                    }
                    CStrategyLogger.Reference.Qlogger.Enqueue(dicStrategyMaster[stgyid].ToString());
                    // UpdateXMLRecord loads and rewrites the whole XML file on this thread for
                    // each response it is called for.
                    UpdateXMLRecord(dicStrategyMaster[stgyid]);
                    RaiseonStgyUpdate(dicStrategyMaster[stgyid]);
                }
            }
            catch (Exception ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);
            }
        }


        /// <summary>
        /// Will unblock the qty if order is rejected
        /// </summary>
        /// <param name="objorder"></param>
        private void CancelRejection(Order objorder)
        {
            // Handles code 2131. It follows ExchOrderId to SheruOrderId, then ReqId and the
            // strategy, and releases the full FinalOrderQty from the blocked counter named by the
            // order's status. Executed quantities already recorded are left as they are.
            try
            {
                // below condition to check existence of the order received
                if (dicExchIdVsSheruOrderId.ContainsKey(objorder.ExchOrderId))
                {

                    // Two map hops, from exchange id to SheruOrderId and from SheruOrderId to
                    // ReqId; both entries exist once ExchangeOrderResp has run for this order.
                    int orderid = dicExchIdVsSheruOrderId[objorder.ExchOrderId];

                    int reqid = dicSheruOrderidVsOrderId[orderid];

                    long stgyid = GetStgyId(reqid);

                    //below conditon to check existence of order stgy id and if strategy with strategyid is activve

                    if (dicStgyVsOrderDetails.ContainsKey(stgyid) && dicStrategyMaster.ContainsKey(stgyid))
                    {
                        OrderDetails objOrdDet = dicStgyVsOrderDetails[stgyid].dicOrderMaster[reqid];
                        objOrdDet.Remarks = "Order is Rejected" + objOrdDet.Remarks;
                        if (objOrdDet.OrderStatus == (int)OrderDetails.SCRIP_ORDER_STATUS.QTY_BLOCKED)
                        {
                            lock (dicStrategyMaster[stgyid])
                            {
                                // Example: an entry for 20 releases 20 from BlockedQty on both the
                                // record and the strategy, widening the next tick's MaxQty room by
                                // 20.
                                objOrdDet.BlockedQty = objOrdDet.BlockedQty - objOrdDet.FinalOrderQty;
                                dicStrategyMaster[stgyid].BlockedQty = dicStrategyMaster[stgyid].BlockedQty - objOrdDet.FinalOrderQty;
                            }
                        }
                        else if (objOrdDet.OrderStatus == (int)OrderDetails.SCRIP_ORDER_STATUS.SQ_QTY_BLOCKED)
                        {
                            //unblock the qty for square off
                            lock (dicStrategyMaster[stgyid])
                            {
                                // Example: a square-off for 10 releases 10 from BlockedSqOffQty,
                                // making that held quantity available to the next exit test again.
                                objOrdDet.BlockedSqOffQty = objOrdDet.BlockedSqOffQty - objOrdDet.FinalOrderQty;
                                dicStrategyMaster[stgyid].BlockedSqOffQty = dicStrategyMaster[stgyid].BlockedSqOffQty - objOrdDet.FinalOrderQty;
                            }
                        }
                    }
                    CStrategyLogger.Reference.Qlogger.Enqueue(dicStrategyMaster[stgyid].ToString());
                    UpdateXMLRecord(dicStrategyMaster[stgyid]);
                    RaiseonStgyUpdate(dicStrategyMaster[stgyid]);
                }


            }

            catch (Exception ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);
            }
        }


        /// <summary>
        /// Will unblock the qty if order is cancelled from exchange
        /// </summary>
        /// <param name="objorder"></param>
        private void EOS(Order objorder)
        {
            // Handles code 2155. It resolves the order by SheruOrderId, records the exchange id
            // the message carries and releases FinalOrderQty from the blocked counter named by its
            // status. It then logs, saves the XML row and raises the update event.
            try
            {
                // below condition to check existence of the order received
                if (dicSheruOrderidVsOrderId.ContainsKey(objorder.SheruOrderId))
                {

                    // Unlike the cancel paths, this needs only one hop, from SheruOrderId to the
                    // internal order id.
                    int orderid = dicSheruOrderidVsOrderId[objorder.SheruOrderId];

                    long stgyid = GetStgyId(orderid);

                    //below conditon to check existence of order stgy id and if strategy with strategyid is activve

                    if (dicStgyVsOrderDetails.ContainsKey(stgyid) && dicStrategyMaster.ContainsKey(stgyid))
                    {
                        OrderDetails objOrdDet = dicStgyVsOrderDetails[stgyid].dicOrderMaster[orderid];
                        objOrdDet.ExchOrderId = objorder.ExchOrderId;
                        objOrdDet.Remarks = "Order is Cancelled from Exchange" + objOrdDet.Remarks;
                        if (objOrdDet.OrderStatus == (int)OrderDetails.SCRIP_ORDER_STATUS.QTY_BLOCKED)
                        {
                            lock (dicStrategyMaster[stgyid])
                            {
                                objOrdDet.BlockedQty = objOrdDet.BlockedQty - objOrdDet.FinalOrderQty;
                                dicStrategyMaster[stgyid].BlockedQty = dicStrategyMaster[stgyid].BlockedQty - objOrdDet.FinalOrderQty;
                            }
                        }
                        else if (objOrdDet.OrderStatus == (int)OrderDetails.SCRIP_ORDER_STATUS.SQ_QTY_BLOCKED)
                        {
                            lock (dicStrategyMaster[stgyid])
                            {
                                objOrdDet.BlockedSqOffQty = objOrdDet.BlockedSqOffQty - objOrdDet.FinalOrderQty;
                                dicStrategyMaster[stgyid].BlockedSqOffQty = dicStrategyMaster[stgyid].BlockedSqOffQty - objOrdDet.FinalOrderQty;
                            }
                        }
                    }
                    CStrategyLogger.Reference.Qlogger.Enqueue(dicStrategyMaster[stgyid].ToString());
                    UpdateXMLRecord(dicStrategyMaster[stgyid]);
                    RaiseonStgyUpdate(dicStrategyMaster[stgyid]);
                }


            }

            catch (Exception ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);
            }
        }

        /// <summary>
        /// Will update the avg price and trigger the PL for stgy
        /// </summary>
        /// <param name="objorder"></param>
        private void TradeConfirmation(Trade objorder)
        {
            // Applies one leg's fill. The fill is averaged into that leg's executed price and
            // quantity. Once both legs show the same executed quantity, equal to FinalOrderQty
            // minus CancelledQty, the strategy position changes: status 1 adds to it at a new
            // average spread, and status 2 reduces it and books PL. Until then only the record
            // changes and no event is raised.
            try
            {
                // below condition to check existence of the order received
                if (dicExchIdVsSheruOrderId.ContainsKey(objorder.ExchOrderId))
                {

                    int orderid = dicExchIdVsSheruOrderId[objorder.ExchOrderId];

                    int reqid = dicSheruOrderidVsOrderId[orderid];

                    long stgyid = GetStgyId(reqid);

                    //below conditon to check existence of order stgy id and if strategy with strategyid is activve

                    if (dicStgyVsOrderDetails.ContainsKey(stgyid) && dicStrategyMaster.ContainsKey(stgyid))
                    {
                        // The record is found through the exchange id, SheruOrderId and ReqId
                        // chain, the same path CancelRejection uses.
                        OrderDetails objOrdDet = dicStgyVsOrderDetails[stgyid].dicOrderMaster[reqid];
                        objOrdDet.Remarks = "Order is Filled on Exchange" + objOrdDet.Remarks;
                        // The leg is chosen by token. A fill whose token matches neither leg
                        // changes no price or quantity but still reaches the completion check
                        // below.
                        if (objorder.Token == objOrdDet.Token1)
                        {
                            // Volume-weighted average: 10 executed at 100 plus a fill of 20 at 103
                            // gives (1000 + 2060) / 30 = 102.
                            objOrdDet.ExecutedPrice1 = (objOrdDet.ExecutedPrice1 * objOrdDet.ExecutedQty1 + objorder.FillPrice * objorder.FillQty)
                            / (objorder.FillQty + objOrdDet.ExecutedQty1);
                            objOrdDet.ExecutedQty1 = objOrdDet.ExecutedQty1 + objorder.FillQty;
                        }
                        else if (objorder.Token == objOrdDet.Token2)
                        {
                            objOrdDet.ExecutedPrice2 = (objOrdDet.ExecutedPrice2 * objOrdDet.ExecutedQty2 + objorder.FillPrice * objorder.FillQty)
                            / (objorder.FillQty + objOrdDet.ExecutedQty2);
                            objOrdDet.ExecutedQty2 = objOrdDet.ExecutedQty2 + objorder.FillQty;
                        }

                        // to check if both scrip have been traded and strategy of the same has to be executed on total final order qty is alone.
                        if (objOrdDet.ExecutedQty1 == objOrdDet.ExecutedQty2 && objOrdDet.ExecutedQty1 == (objOrdDet.FinalOrderQty - objOrdDet.CancelledQty))
                        {
                            // strategy to updated here entered / sqoff .average price / blocked qty , existing qty according to strategy and market price and dependent upon 
                            // strategy chosen .
                            if (objOrdDet.OrderStatus == 1)
                            {
                                // Status 1 adds the filled quantity to the position. The spread
                                // per type matches what the tick routines compare: a sum for
                                // BUY_SELL and SELL_SELL, and scrip 2 minus scrip 1 for SELL_BUY
                                // and BUY_BUY.
                                if (objOrdDet.OrderType == Constants.BUY_SELL)
                                {
                                    CStrategyDetails objstgydet = dicStrategyMaster[stgyid];
                                    // sumofamt uses executed prices, so the average reflects the
                                    // actual fills rather than the quotes the order was priced on.
                                    double sumofamt = objOrdDet.ExecutedPrice1 + objOrdDet.ExecutedPrice2;
                                    lock (dicStrategyMaster[stgyid])
                                    {
                                        // Quantity-weighted average spread: 10 held at 300 plus 5
                                        // filled at 306 gives (3000 + 1530) / 15 = 302.
                                        objstgydet.AvgExistingDiff = (objstgydet.ExistingQty * objstgydet.AvgExistingDiff + sumofamt * (objOrdDet.ExecutedQty1))
                                            / (objOrdDet.ExecutedQty1 + objstgydet.ExistingQty);
                                        // The filled quantity moves from BlockedQty to
                                        // ExistingQty, so the fill itself leaves the next tick's
                                        // MaxQty room unchanged.
                                        objstgydet.BlockedQty = objstgydet.BlockedQty - objOrdDet.ExecutedQty1;
                                        objstgydet.ExistingQty = objstgydet.ExistingQty + objOrdDet.ExecutedQty1;
                                        // M2M combines the last tick's CurrDiff with the new
                                        // average, so it stays a snapshot until the next tick
                                        // recomputes it.
                                        objstgydet.M2M = (objstgydet.CurrDiff - objstgydet.AvgExistingDiff) * objstgydet.ExistingQty;
                                    }
                                    // The record lowers its own BlockedQty by the same amount and
                                    // keeps the strategy's new position and average for display.
                                    objOrdDet.BlockedQty = objOrdDet.BlockedQty - objOrdDet.ExecutedQty1;
                                    objOrdDet.ExistingQty = objstgydet.ExistingQty;
                                    objOrdDet.AvgDiff = objstgydet.AvgExistingDiff;
                                }
                                else if (objOrdDet.OrderType == Constants.SELL_BUY)
                                {
                                    CStrategyDetails objstgydet = dicStrategyMaster[stgyid];
                                    // For SELL_BUY the spread is scrip 2 minus scrip 1, the same
                                    // sign as the Price4 - Price1 and Price2 - Price3 values the
                                    // tick routine uses.
                                    double sumofamt = objOrdDet.ExecutedPrice2 - objOrdDet.ExecutedPrice1;
                                    lock (dicStrategyMaster[stgyid])
                                    {
                                        objstgydet.AvgExistingDiff = (objstgydet.ExistingQty * objstgydet.AvgExistingDiff + sumofamt * (objOrdDet.ExecutedQty1))
                                            / (objOrdDet.ExecutedQty1 + objstgydet.ExistingQty);
                                        objstgydet.BlockedQty = objstgydet.BlockedQty - objOrdDet.ExecutedQty1;
                                        objstgydet.ExistingQty = objstgydet.ExistingQty + objOrdDet.ExecutedQty1;
                                        // For this pair M2M is (average - current) × quantity: an
                                        // average of 8, CurrDiff 6 and 10 held give 20.
                                        objstgydet.M2M = (objstgydet.AvgExistingDiff - objstgydet.CurrDiff) * objstgydet.ExistingQty;
                                    }
                                    objOrdDet.BlockedQty = objOrdDet.BlockedQty - objOrdDet.ExecutedQty1;
                                    objOrdDet.ExistingQty = objstgydet.ExistingQty;
                                    objOrdDet.AvgDiff = objstgydet.AvgExistingDiff;
                                }
                                else if (objOrdDet.OrderType == Constants.BUY_BUY)
                                {
                                    CStrategyDetails objstgydet = dicStrategyMaster[stgyid];
                                    // BUY_BUY also uses scrip 2 minus scrip 1, but its M2M below
                                    // is current minus average, because the position gains as the
                                    // spread rises.
                                    double sumofamt = objOrdDet.ExecutedPrice2 - objOrdDet.ExecutedPrice1;
                                    lock (dicStrategyMaster[stgyid])
                                    {
                                        objstgydet.AvgExistingDiff = (objstgydet.ExistingQty * objstgydet.AvgExistingDiff + sumofamt * (objOrdDet.ExecutedQty1))
                                            / (objOrdDet.ExecutedQty1 + objstgydet.ExistingQty);
                                        objstgydet.BlockedQty = objstgydet.BlockedQty - objOrdDet.ExecutedQty1;
                                        objstgydet.ExistingQty = objstgydet.ExistingQty + objOrdDet.ExecutedQty1;
                                        objstgydet.M2M = (objstgydet.CurrDiff - objstgydet.AvgExistingDiff) * objstgydet.ExistingQty;
                                    }
                                    objOrdDet.BlockedQty = objOrdDet.BlockedQty - objOrdDet.ExecutedQty1;
                                    objOrdDet.ExistingQty = objstgydet.ExistingQty;
                                    objOrdDet.AvgDiff = objstgydet.AvgExistingDiff;
                                }
                                else if (objOrdDet.OrderType == Constants.SELL_SELL)
                                {
                                    CStrategyDetails objstgydet = dicStrategyMaster[stgyid];
                                    // SELL_SELL averages the sum of the two sale prices, and its
                                    // M2M is average minus current, because the position gains as
                                    // the sum falls.
                                    double sumofamt = objOrdDet.ExecutedPrice2 + objOrdDet.ExecutedPrice1;

                                    lock (dicStrategyMaster[stgyid])
                                    {
                                        objstgydet.AvgExistingDiff = (objstgydet.ExistingQty * objstgydet.AvgExistingDiff + sumofamt * (objOrdDet.ExecutedQty1))
                                            / (objOrdDet.ExecutedQty1 + objstgydet.ExistingQty);
                                        objstgydet.BlockedQty = objstgydet.BlockedQty - objOrdDet.ExecutedQty1;
                                        objstgydet.ExistingQty = objstgydet.ExistingQty + objOrdDet.ExecutedQty1;
                                        objstgydet.M2M = (objstgydet.AvgExistingDiff - objstgydet.CurrDiff) * objstgydet.ExistingQty;
                                    }
                                    objOrdDet.BlockedQty = objOrdDet.BlockedQty - objOrdDet.ExecutedQty1;
                                    objOrdDet.ExistingQty = objstgydet.ExistingQty;
                                    objOrdDet.AvgDiff = objstgydet.AvgExistingDiff;
                                }
                            }
                            else if (objOrdDet.OrderStatus == 2)
                            {
                                // Status 2 reduces the position. The profit per unit compares the
                                // exit spread with the average entry spread in the strategy's
                                // direction: BUY_SELL and BUY_BUY gain when the exit is above the
                                // average, SELL_BUY and SELL_SELL when it is below.
                                if (objOrdDet.OrderType == Constants.BUY_SELL)
                                {
                                    CStrategyDetails objstgydet = dicStrategyMaster[stgyid];
                                    double sumofamt = objOrdDet.ExecutedPrice1 + objOrdDet.ExecutedPrice2;
                                    // Example: an average of 302 and both legs sold for a total of
                                    // 310 give a profit of 8 per unit, so 5 units add 40 to PL.
                                    double profit = sumofamt - objstgydet.AvgExistingDiff;
                                    lock (dicStrategyMaster[stgyid])
                                    {
                                        objstgydet.PL = objstgydet.PL + (profit * objOrdDet.ExecutedQty1);
                                        objstgydet.BlockedSqOffQty = objstgydet.BlockedSqOffQty - objOrdDet.ExecutedQty1;
                                        // ExistingQty drops by the exit quantity and TotSqOffQty
                                        // keeps a running total of everything exited; for example,
                                        // 15 held less 5 leaves 10.
                                        objstgydet.ExistingQty = objstgydet.ExistingQty - objOrdDet.ExecutedQty1;
                                        objstgydet.TotSqOffQty = objstgydet.TotSqOffQty + objOrdDet.ExecutedQty1;
                                        // The average resets to 0 only when the position is flat,
                                        // so a later entry starts a fresh average instead of
                                        // blending with a closed one. A partial exit keeps the old
                                        // average.
                                        if (objstgydet.ExistingQty == 0)
                                            objstgydet.AvgExistingDiff = 0;
                                        objstgydet.M2M = objstgydet.ExistingQty * (objstgydet.CurrDiff - objstgydet.AvgExistingDiff);
                                    }
                                    objOrdDet.BlockedSqOffQty = objOrdDet.BlockedSqOffQty - objOrdDet.ExecutedQty1;
                                    objOrdDet.ExistingQty = objstgydet.ExistingQty;
                                    objOrdDet.AvgDiff = objstgydet.AvgExistingDiff;
                                    // The record's PL is this exit's result alone, while the
                                    // strategy's PL accumulates across all exits.
                                    objOrdDet.PL = profit * objOrdDet.ExecutedQty1;

                                }
                                else if (objOrdDet.OrderType == Constants.SELL_BUY)
                                {
                                    CStrategyDetails objstgydet = dicStrategyMaster[stgyid];
                                    double sumofamt = objOrdDet.ExecutedPrice2 - objOrdDet.ExecutedPrice1;
                                    // SELL_BUY gains when the spread narrows: an average of 8, an
                                    // exit spread of 5 and 10 units give 30.
                                    double profit = objstgydet.AvgExistingDiff - sumofamt;
                                    lock (dicStrategyMaster[stgyid])
                                    {
                                        objstgydet.PL = objstgydet.PL + (profit * objOrdDet.ExecutedQty1);
                                        objstgydet.BlockedSqOffQty = objstgydet.BlockedSqOffQty - objOrdDet.ExecutedQty1;
                                        objstgydet.ExistingQty = objstgydet.ExistingQty - objOrdDet.ExecutedQty1;
                                        objstgydet.TotSqOffQty = objstgydet.TotSqOffQty + objOrdDet.ExecutedQty1;
                                        if (objstgydet.ExistingQty == 0)
                                            objstgydet.AvgExistingDiff = 0;
                                        objstgydet.M2M = objstgydet.ExistingQty * (objstgydet.AvgExistingDiff - objstgydet.CurrDiff);
                                    }
                                    objOrdDet.BlockedSqOffQty = objOrdDet.BlockedSqOffQty - objOrdDet.ExecutedQty1;
                                    objOrdDet.ExistingQty = objstgydet.ExistingQty;
                                    objOrdDet.AvgDiff = objstgydet.AvgExistingDiff;
                                    objOrdDet.PL = profit * objOrdDet.ExecutedQty1;
                                }
                                else if (objOrdDet.OrderType == Constants.BUY_BUY)
                                {
                                    CStrategyDetails objstgydet = dicStrategyMaster[stgyid];
                                    double sumofamt = objOrdDet.ExecutedPrice2 - objOrdDet.ExecutedPrice1;
                                    // BUY_BUY gains when the spread widens: an average of 4, an
                                    // exit spread of 7 and 10 units give 30.
                                    double profit = sumofamt - objstgydet.AvgExistingDiff;
                                    lock (dicStrategyMaster[stgyid])
                                    {
                                        objstgydet.PL = objstgydet.PL + (profit * objOrdDet.ExecutedQty1);
                                        objstgydet.BlockedSqOffQty = objstgydet.BlockedSqOffQty - objOrdDet.ExecutedQty1;
                                        objstgydet.ExistingQty = objstgydet.ExistingQty - objOrdDet.ExecutedQty1;
                                        objstgydet.TotSqOffQty = objstgydet.TotSqOffQty + objOrdDet.ExecutedQty1;
                                        if (objstgydet.ExistingQty == 0)
                                            objstgydet.AvgExistingDiff = 0;
                                        objstgydet.M2M = objstgydet.ExistingQty * (objstgydet.CurrDiff - objstgydet.AvgExistingDiff);
                                    }
                                    objOrdDet.BlockedSqOffQty = objOrdDet.BlockedSqOffQty - objOrdDet.ExecutedQty1;
                                    objOrdDet.ExistingQty = objstgydet.ExistingQty;
                                    objOrdDet.AvgDiff = objstgydet.AvgExistingDiff;
                                    objOrdDet.PL = profit * objOrdDet.ExecutedQty1;
                                }
                                else if (objOrdDet.OrderType == Constants.SELL_SELL)
                                {
                                    CStrategyDetails objstgydet = dicStrategyMaster[stgyid];
                                    double sumofamt = objOrdDet.ExecutedPrice2 + objOrdDet.ExecutedPrice1;
                                    // SELL_SELL gains when the sum falls: an average of 207, a
                                    // buy-back sum of 201 and 10 units give 60.
                                    double profit = objstgydet.AvgExistingDiff - sumofamt;
                                    lock (dicStrategyMaster[stgyid])
                                    {
                                        objstgydet.PL = objstgydet.PL + (profit * objOrdDet.ExecutedQty1);
                                        objstgydet.BlockedSqOffQty = objstgydet.BlockedSqOffQty - objOrdDet.ExecutedQty1;
                                        objstgydet.ExistingQty = objstgydet.ExistingQty - objOrdDet.ExecutedQty1;
                                        objstgydet.TotSqOffQty = objstgydet.TotSqOffQty + objOrdDet.ExecutedQty1;
                                        if (objstgydet.ExistingQty == 0)
                                            objstgydet.AvgExistingDiff = 0;
                                        objstgydet.M2M = objstgydet.ExistingQty * (objstgydet.AvgExistingDiff - objstgydet.CurrDiff);
                                    }
                                    objOrdDet.BlockedSqOffQty = objOrdDet.BlockedSqOffQty - objOrdDet.ExecutedQty1;
                                    objOrdDet.ExistingQty = objstgydet.ExistingQty;
                                    objOrdDet.AvgDiff = objstgydet.AvgExistingDiff;
                                    objOrdDet.PL = profit * objOrdDet.ExecutedQty1;
                                }
                            }
                            // The log line, XML save and event happen only after a completed fill.
                            // A status other than 1 or 2 still reaches this point, with no change
                            // to the position.
                            CStrategyLogger.Reference.Qlogger.Enqueue(dicStrategyMaster[stgyid].ToString());
                            UpdateXMLRecord(dicStrategyMaster[stgyid]);
                            RaiseonStgyUpdate(dicStrategyMaster[stgyid]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);
            }
        }

        /// <summary>
        /// Will update the cancelled qty if order is cancelled
        /// </summary>
        /// <param name="objorder"></param>
        private void CancelRejection(OrderCancel1L objorder)
        {
            // Handles one leg of a code 2075 cancel. It adds the leg's remaining volume to that
            // leg's cancelled quantity. Once both legs report the same amount, it lowers the
            // order's target to FinalOrderQty minus CancelledQty and releases that much from the
            // blocked counter. If the executed legs already meet the lowered target, it commits
            // the position as TradeConfirmation does. It raises no event and writes no log line or
            // XML.
            try
            {
                // below condition to check existence of the order received
                if (dicExchIdVsSheruOrderId.ContainsKey(objorder.ExchOrderId))
                {

                    int orderid = dicExchIdVsSheruOrderId[objorder.ExchOrderId];

                    // Same lookup chain as the fill path: exchange id to SheruOrderId, then to
                    // ReqId and the strategy.
                    int reqid = dicSheruOrderidVsOrderId[orderid];

                    long stgyid = GetStgyId(reqid);

                    //below conditon to check existence of order stgy id and if strategy with strategyid is activve

                    if (dicStgyVsOrderDetails.ContainsKey(stgyid) && dicStrategyMaster.ContainsKey(stgyid))
                    {
                        OrderDetails objOrdDet = dicStgyVsOrderDetails[stgyid].dicOrderMaster[reqid];
                        objOrdDet.Remarks = "Order is Cancelled on Exchange" + objOrdDet.Remarks;
                        // The leg is matched by token, and TotVolRem accumulates, so repeated
                        // cancels for one leg add up.
                        if (objorder.Token == objOrdDet.Token1)
                        {
                            objOrdDet.CancelledQty1 = objOrdDet.CancelledQty1 + objorder.TotVolRem;
                        }
                        else if (objorder.Token == objOrdDet.Token2)
                        {
                            objOrdDet.CancelledQty2 = objOrdDet.CancelledQty2 + objorder.TotVolRem;

                        }
                        // After only leg 1 has reported, the counts differ and nothing more
                        // happens; the second leg's message makes them equal. Example: a
                        // FinalOrderQty of 25 with 12 cancelled per leg sets CancelledQty to 12
                        // and leaves a target of 13.
                        if (objOrdDet.CancelledQty1 == objOrdDet.CancelledQty2)
                        {
                            objOrdDet.CancelledQty = objOrdDet.CancelledQty1;
                            // Status 1 releases the cancelled part of an entry from BlockedQty;
                            // status 2 below does the same for BlockedSqOffQty.
                            if (objOrdDet.OrderStatus == 1)
                            {
                                objOrdDet.BlockedQty = objOrdDet.BlockedQty - objOrdDet.CancelledQty;
                                lock (dicStrategyMaster[stgyid])
                                {
                                    dicStrategyMaster[stgyid].BlockedQty = dicStrategyMaster[stgyid].BlockedQty - objOrdDet.CancelledQty;
                                }
                                // If both legs had already filled 13 of 25 before the cancel, this
                                // completes the order, and the 13 are added to the position as in
                                // TradeConfirmation's status 1 path.
                                if (objOrdDet.ExecutedQty1 == objOrdDet.ExecutedQty2 && objOrdDet.ExecutedQty1 == (objOrdDet.FinalOrderQty - objOrdDet.CancelledQty))
                                {

                                    // strategy to updated here entered / sqoff .average price / blocked qty , existing qty according to strategy and market price and dependent upon 
                                    // strategy chosen .
                                    if (objOrdDet.OrderType == Constants.BUY_SELL)
                                    {
                                        CStrategyDetails objstgydet = dicStrategyMaster[stgyid];
                                        double sumofamt = objOrdDet.ExecutedPrice1 + objOrdDet.ExecutedPrice2;
                                        lock (dicStrategyMaster[stgyid])
                                        {
                                            objstgydet.AvgExistingDiff = (objstgydet.ExistingQty * objstgydet.AvgExistingDiff + sumofamt * (objOrdDet.ExecutedQty1))
                                                / (objOrdDet.ExecutedQty1 + objstgydet.ExistingQty);
                                            objstgydet.BlockedQty = objstgydet.BlockedQty - objOrdDet.ExecutedQty1;
                                            objstgydet.ExistingQty = objstgydet.ExistingQty + objOrdDet.ExecutedQty1;
                                            objstgydet.M2M = (objstgydet.CurrDiff - objstgydet.AvgExistingDiff) * objstgydet.ExistingQty;
                                        }
                                        objOrdDet.BlockedQty = objOrdDet.BlockedQty - objOrdDet.ExecutedQty1;
                                        objOrdDet.ExistingQty = objstgydet.ExistingQty;
                                        objOrdDet.AvgDiff = objstgydet.AvgExistingDiff;
                                    }
                                    else if (objOrdDet.OrderType == Constants.SELL_BUY)
                                    {
                                        CStrategyDetails objstgydet = dicStrategyMaster[stgyid];
                                        double sumofamt = objOrdDet.ExecutedPrice2 - objOrdDet.ExecutedPrice1;
                                        lock (dicStrategyMaster[stgyid])
                                        {
                                            objstgydet.AvgExistingDiff = (objstgydet.ExistingQty * objstgydet.AvgExistingDiff + sumofamt * (objOrdDet.ExecutedQty1))
                                                / (objOrdDet.ExecutedQty1 + objstgydet.ExistingQty);
                                            objstgydet.BlockedQty = objstgydet.BlockedQty - objOrdDet.ExecutedQty1;
                                            objstgydet.ExistingQty = objstgydet.ExistingQty + objOrdDet.ExecutedQty1;
                                            objstgydet.M2M = (objstgydet.AvgExistingDiff - objstgydet.CurrDiff) * objstgydet.ExistingQty;
                                        }
                                        objOrdDet.BlockedQty = objOrdDet.BlockedQty - objOrdDet.ExecutedQty1;
                                        objOrdDet.ExistingQty = objstgydet.ExistingQty;
                                        objOrdDet.AvgDiff = objstgydet.AvgExistingDiff;
                                    }
                                    else if (objOrdDet.OrderType == Constants.BUY_BUY)
                                    {
                                        CStrategyDetails objstgydet = dicStrategyMaster[stgyid];
                                        double sumofamt = objOrdDet.ExecutedPrice2 - objOrdDet.ExecutedPrice1;
                                        lock (dicStrategyMaster[stgyid])
                                        {
                                            objstgydet.AvgExistingDiff = (objstgydet.ExistingQty * objstgydet.AvgExistingDiff + sumofamt * (objOrdDet.ExecutedQty1))
                                                / (objOrdDet.ExecutedQty1 + objstgydet.ExistingQty);
                                            objstgydet.BlockedQty = objstgydet.BlockedQty - objOrdDet.ExecutedQty1;
                                            objstgydet.ExistingQty = objstgydet.ExistingQty + objOrdDet.ExecutedQty1;
                                            objstgydet.M2M = (objstgydet.CurrDiff - objstgydet.AvgExistingDiff) * objstgydet.ExistingQty;
                                        }
                                        objOrdDet.BlockedQty = objOrdDet.BlockedQty - objOrdDet.ExecutedQty1;
                                        objOrdDet.ExistingQty = objstgydet.ExistingQty;
                                        objOrdDet.AvgDiff = objstgydet.AvgExistingDiff;
                                    }
                                    else if (objOrdDet.OrderType == Constants.SELL_SELL)
                                    {
                                        CStrategyDetails objstgydet = dicStrategyMaster[stgyid];
                                        double sumofamt = objOrdDet.ExecutedPrice2 + objOrdDet.ExecutedPrice1;

                                        lock (dicStrategyMaster[stgyid])
                                        {
                                            objstgydet.AvgExistingDiff = (objstgydet.ExistingQty * objstgydet.AvgExistingDiff + sumofamt * (objOrdDet.ExecutedQty1))
                                                / (objOrdDet.ExecutedQty1 + objstgydet.ExistingQty);
                                            objstgydet.BlockedQty = objstgydet.BlockedQty - objOrdDet.ExecutedQty1;
                                            objstgydet.ExistingQty = objstgydet.ExistingQty + objOrdDet.ExecutedQty1;
                                            objstgydet.M2M = (objstgydet.AvgExistingDiff - objstgydet.CurrDiff) * objstgydet.ExistingQty;
                                        }
                                        objOrdDet.BlockedQty = objOrdDet.BlockedQty - objOrdDet.ExecutedQty1;
                                        objOrdDet.ExistingQty = objstgydet.ExistingQty;
                                        objOrdDet.AvgDiff = objstgydet.AvgExistingDiff;
                                    }
                                }

                            }
                            else if (objOrdDet.OrderStatus == 2)
                            {
                                // Cancelled exit quantity comes off BlockedSqOffQty, so that part
                                // of the held position becomes available to a later exit.
                                objOrdDet.BlockedSqOffQty = objOrdDet.BlockedSqOffQty - objOrdDet.CancelledQty;
                                lock (dicStrategyMaster[stgyid])
                                {
                                    dicStrategyMaster[stgyid].BlockedSqOffQty = dicStrategyMaster[stgyid].BlockedSqOffQty - objOrdDet.CancelledQty;
                                }
                                // If the executed legs meet the reduced target, the partial exit
                                // is booked with PL in the same way as TradeConfirmation's status
                                // 2 path.
                                if (objOrdDet.ExecutedQty1 == objOrdDet.ExecutedQty2 && objOrdDet.ExecutedQty1 == (objOrdDet.FinalOrderQty - objOrdDet.CancelledQty))
                                {

                                    if (objOrdDet.OrderType == Constants.BUY_SELL)
                                    {
                                        CStrategyDetails objstgydet = dicStrategyMaster[stgyid];
                                        double sumofamt = objOrdDet.ExecutedPrice1 + objOrdDet.ExecutedPrice2;
                                        double profit = sumofamt - objstgydet.AvgExistingDiff;
                                        lock (dicStrategyMaster[stgyid])
                                        {
                                            objstgydet.PL = objstgydet.PL + (profit * objOrdDet.ExecutedQty1);
                                            objstgydet.BlockedSqOffQty = objstgydet.BlockedSqOffQty - objOrdDet.ExecutedQty1;
                                            objstgydet.ExistingQty = objstgydet.ExistingQty - objOrdDet.ExecutedQty1;
                                            objstgydet.TotSqOffQty = objstgydet.TotSqOffQty + objOrdDet.ExecutedQty1;
                                            if (objstgydet.ExistingQty == 0)
                                                objstgydet.AvgExistingDiff = 0;
                                            objstgydet.M2M = objstgydet.ExistingQty * (objstgydet.CurrDiff - objstgydet.AvgExistingDiff);
                                        }
                                        objOrdDet.BlockedSqOffQty = objOrdDet.BlockedSqOffQty - objOrdDet.ExecutedQty1;
                                        objOrdDet.ExistingQty = objstgydet.ExistingQty;
                                        objOrdDet.AvgDiff = objstgydet.AvgExistingDiff;
                                        objOrdDet.PL = profit * objOrdDet.ExecutedQty1;
                                    }
                                    else if (objOrdDet.OrderType == Constants.SELL_BUY)
                                    {
                                        CStrategyDetails objstgydet = dicStrategyMaster[stgyid];
                                        double sumofamt = objOrdDet.ExecutedPrice2 - objOrdDet.ExecutedPrice1;
                                        double profit = objstgydet.AvgExistingDiff - sumofamt;
                                        lock (dicStrategyMaster[stgyid])
                                        {
                                            objstgydet.PL = objstgydet.PL + (profit * objOrdDet.ExecutedQty1);
                                            objstgydet.BlockedSqOffQty = objstgydet.BlockedSqOffQty - objOrdDet.ExecutedQty1;
                                            objstgydet.ExistingQty = objstgydet.ExistingQty - objOrdDet.ExecutedQty1;
                                            objstgydet.TotSqOffQty = objstgydet.TotSqOffQty + objOrdDet.ExecutedQty1;
                                            if (objstgydet.ExistingQty == 0)
                                                objstgydet.AvgExistingDiff = 0;
                                            objstgydet.M2M = objstgydet.ExistingQty * (objstgydet.AvgExistingDiff - objstgydet.CurrDiff);
                                        }
                                        objOrdDet.BlockedSqOffQty = objOrdDet.BlockedSqOffQty - objOrdDet.ExecutedQty1;
                                        objOrdDet.ExistingQty = objstgydet.ExistingQty;
                                        objOrdDet.AvgDiff = objstgydet.AvgExistingDiff;
                                        objOrdDet.PL = profit * objOrdDet.ExecutedQty1;
                                    }
                                    else if (objOrdDet.OrderType == Constants.BUY_BUY)
                                    {
                                        CStrategyDetails objstgydet = dicStrategyMaster[stgyid];
                                        double sumofamt = objOrdDet.ExecutedPrice2 - objOrdDet.ExecutedPrice1;
                                        double profit = sumofamt - objstgydet.AvgExistingDiff;
                                        lock (dicStrategyMaster[stgyid])
                                        {
                                            objstgydet.PL = objstgydet.PL + (profit * objOrdDet.ExecutedQty1);
                                            objstgydet.BlockedSqOffQty = objstgydet.BlockedSqOffQty - objOrdDet.ExecutedQty1;
                                            objstgydet.ExistingQty = objstgydet.ExistingQty - objOrdDet.ExecutedQty1;
                                            objstgydet.TotSqOffQty = objstgydet.TotSqOffQty + objOrdDet.ExecutedQty1;
                                            if (objstgydet.ExistingQty == 0)
                                                objstgydet.AvgExistingDiff = 0;
                                            objstgydet.M2M = objstgydet.ExistingQty * (objstgydet.CurrDiff - objstgydet.AvgExistingDiff);
                                        }
                                        objOrdDet.BlockedSqOffQty = objOrdDet.BlockedSqOffQty - objOrdDet.ExecutedQty1;
                                        objOrdDet.ExistingQty = objstgydet.ExistingQty;
                                        objOrdDet.AvgDiff = objstgydet.AvgExistingDiff;
                                        objOrdDet.PL = profit * objOrdDet.ExecutedQty1;
                                    }
                                    else if (objOrdDet.OrderType == Constants.SELL_SELL)
                                    {
                                        CStrategyDetails objstgydet = dicStrategyMaster[stgyid];
                                        double sumofamt = objOrdDet.ExecutedPrice2 + objOrdDet.ExecutedPrice1;
                                        double profit = objstgydet.AvgExistingDiff - sumofamt;
                                        lock (dicStrategyMaster[stgyid])
                                        {
                                            objstgydet.PL = objstgydet.PL + (profit * objOrdDet.ExecutedQty1);
                                            objstgydet.BlockedSqOffQty = objstgydet.BlockedSqOffQty - objOrdDet.ExecutedQty1;
                                            objstgydet.ExistingQty = objstgydet.ExistingQty - objOrdDet.ExecutedQty1;
                                            objstgydet.TotSqOffQty = objstgydet.TotSqOffQty + objOrdDet.ExecutedQty1;
                                            if (objstgydet.ExistingQty == 0)
                                                objstgydet.AvgExistingDiff = 0;
                                            objstgydet.M2M = objstgydet.ExistingQty * (objstgydet.AvgExistingDiff - objstgydet.CurrDiff);
                                        }
                                        objOrdDet.BlockedSqOffQty = objOrdDet.BlockedSqOffQty - objOrdDet.ExecutedQty1;
                                        objOrdDet.ExistingQty = objstgydet.ExistingQty;
                                        objOrdDet.AvgDiff = objstgydet.AvgExistingDiff;
                                        objOrdDet.PL = profit * objOrdDet.ExecutedQty1;
                                    }
                                }

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any lookup failure in the chain above is logged and the cancel for this leg is
                // lost.
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);
            }
        }


        #region "Serialize"
        /// <summary>
        /// Will serialize the strategy for the use in the feature
        /// </summary>
        public void Serialize()
        {
            // Writes three dictionaries to binary files in the application base directory. Each
            // file name is a fixed prefix followed by Constants.MyClientVersionID and
            // Constants.FileExtn. A FileNotFoundException or SerializationException on one file is
            // logged, and the next file is still written.
            string FilePath = AppDomain.CurrentDomain.BaseDirectory + "Stgy_" + Constants.MyClientVersionID + Constants.FileExtn;
            FileStream FS = null;
            BinaryFormatter BF = new BinaryFormatter();
            try
            {
                // FileMode.Create truncates an existing file. An empty dictionary writes nothing
                // and leaves a zero-length file, which DeSerailize later fails to read, logs, and
                // keeps its in-memory dictionary.
                FS = File.Open(FilePath, FileMode.Create);
                // The lock is on the dictionary object itself, so it excludes only code that locks
                // the same object while the dictionary is serialized.
                lock (dicTokenVsStgys)
                {
                    if (dicTokenVsStgys.Count > 0)
                        BF.Serialize(FS, dicTokenVsStgys);
                }
            }
            catch (FileNotFoundException ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);
            }
            catch (System.Runtime.Serialization.SerializationException ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);

            }
            finally
            {
                // The finally block closes the stream whether or not serialization succeeded, so
                // the file is not left open.
                if (FS != null)
                    FS.Close();
            }
            // The strategy master follows the same pattern, with a fresh BinaryFormatter for each
            // file.
            FilePath = AppDomain.CurrentDomain.BaseDirectory + "DicStrategyMaster_" + Constants.MyClientVersionID + Constants.FileExtn;
            FS = null;
            BF = null;
            BF = new BinaryFormatter();
            try
            {
                FS = File.Open(FilePath, FileMode.Create);
                lock (dicStrategyMaster)
                {
                    if (dicStrategyMaster.Count > 0)
                        BF.Serialize(FS, dicStrategyMaster);
                }
            }
            catch (FileNotFoundException ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);
            }
            catch (System.Runtime.Serialization.SerializationException ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);

            }
            finally
            {
                if (FS != null)
                    FS.Close();
            }
            // Order details are saved last, under a lock on their own dictionary.
            FilePath = AppDomain.CurrentDomain.BaseDirectory + "dicStgyVsOrderDetails_" + Constants.MyClientVersionID + Constants.FileExtn;
            FS = null;
            BF = null;
            BF = new BinaryFormatter();
            try
            {
                FS = File.Open(FilePath, FileMode.Create);
                lock (dicStgyVsOrderDetails)
                {
                    if (dicStgyVsOrderDetails.Count > 0)
                        BF.Serialize(FS, dicStgyVsOrderDetails);
                }
            }
            catch (FileNotFoundException ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);
            }
            catch (System.Runtime.Serialization.SerializationException ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);

            }
            finally
            {
                if (FS != null)
                    FS.Close();
            }
        }

        /// <summary>
        /// Will deserialize strategies from saved file so that processing can be 
        /// never ending and all stgies can be sent to fast strategy
        /// </summary>
        public void DeSerailize()
        {
            // Restores the dictionaries from the binary files in a fixed order: token map,
            // strategy master, order details, then depth snapshots. Each load replaces the whole
            // field with the deserialized object. A missing file returns from the method, so every
            // later file is skipped too, while a file that fails to deserialize is logged and the
            // next one is still tried.
            string FilePath = AppDomain.CurrentDomain.BaseDirectory + "Stgy_" + Constants.MyClientVersionID + Constants.FileExtn;
            FileStream FS = null;
            try
            {
                BinaryFormatter BF = new BinaryFormatter();
                // File.Exists is checked first, so a run with no saved data returns without
                // logging an exception.
                if (!File.Exists(FilePath)) return;
                FS = File.Open(FilePath, FileMode.Open);
                // The cast needs the file to hold exactly Dictionary<Int32, ArrayList>; any other
                // type throws InvalidCastException, which the general handler logs.
                dicTokenVsStgys = (System.Collections.Generic.Dictionary<Int32, ArrayList>)BF.Deserialize(FS);
            }
            catch (System.Runtime.Serialization.SerializationException ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);
            }
            catch (ArgumentNullException ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);
            }
            catch (Exception ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);
            }
            finally
            {
                if (FS != null)
                    FS.Close();
            }
            FilePath = AppDomain.CurrentDomain.BaseDirectory + "DicStrategyMaster_" + Constants.MyClientVersionID + Constants.FileExtn;
            FS = null;
            try
            {
                BinaryFormatter BF = new BinaryFormatter();
                if (!File.Exists(FilePath)) return;
                FS = File.Open(FilePath, FileMode.Open);
                dicStrategyMaster = (System.Collections.Generic.Dictionary<long, CStrategyDetails>)BF.Deserialize(FS);
                // Every restored strategy is set inactive, so none trades until it is switched on
                // again, because ProcessTick skips inactive strategies.
                foreach (long stgyID in dicStrategyMaster.Keys)
                    dicStrategyMaster[stgyID].isActive = false;
            }
            catch (System.Runtime.Serialization.SerializationException ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);
            }
            catch (ArgumentNullException ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);
            }
            catch (Exception ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);
            }
            finally
            {
                if (FS != null)
                    FS.Close();
            }
            FilePath = AppDomain.CurrentDomain.BaseDirectory + "dicStgyVsOrderDetails_" + Constants.MyClientVersionID + Constants.FileExtn;
            FS = null;
            try
            {
                BinaryFormatter BF = new BinaryFormatter();
                if (!File.Exists(FilePath)) return;
                FS = File.Open(FilePath, FileMode.Open);
                // Restores order records keyed by strategy. The id maps used by the response
                // handlers are not part of these files.
                dicStgyVsOrderDetails = (System.Collections.Generic.Dictionary<long, OrderMaster>)BF.Deserialize(FS);
            }
            catch (System.Runtime.Serialization.SerializationException ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);
            }
            catch (ArgumentNullException ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);
            }
            catch (Exception ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);
            }
            finally
            {
                if (FS != null)
                    FS.Close();
            }
            // The depth file is read last. Once restored, the strategy routines no longer return
            // early for the tokens it holds.
            FilePath = AppDomain.CurrentDomain.BaseDirectory + "dicTokenVsDepth_" + Constants.MyClientVersionID + Constants.FileExtn;
            FS = null;

            try
            {

                BinaryFormatter BF = new BinaryFormatter();
                if (!File.Exists(FilePath)) return;
                FS = File.Open(FilePath, FileMode.Open);
                dicTokenVsDepth = (System.Collections.Generic.Dictionary<Int32, Depth>)BF.Deserialize(FS);
            }
            catch (System.Runtime.Serialization.SerializationException ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);
            }
            catch (ArgumentNullException ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);
            }
            catch (Exception ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);
            }
            finally
            {
                if (FS != null)
                    FS.Close();
            }


        }


        #endregion


        #region "Subscribe"
        /// <summary>
        /// Used to subscribe Market Depth
        /// </summary>
        /// <param name="scripCode"></param>
        /// <param name="subscribe"></param>
        public void Subscribe(string scripCode, bool subscribe)
        {
            // Builds a market depth subscribe or unsubscribe request and passes it to
            // OnMarketDepthReq handlers; nothing is sent from here. The text has the form
            // #session#code#adaptor#adaptor|scrip#, so session S, code C, adaptor A and scripCode
            // 500 give "#S#C#A#A|500#".
            string SubUnsubCode = "";
            System.Text.StringBuilder strReq = new System.Text.StringBuilder();

            try
            {

                // StringBuilder.Append returns the same builder, so strReq and Message below are
                // one object holding the whole request.
                strReq = strReq.Append("#").Append(Constants.SessionID).Append("#");
                // The subscribe flag only decides which request code
                // Constants.streamingSubscribeMarketDepth is asked for.
                if (subscribe)
                    SubUnsubCode = Constants.streamingSubscribeMarketDepth(Constants.RequestTranCode.SubscribeMarketDepthReq);
                else
                    SubUnsubCode = Constants.streamingSubscribeMarketDepth(Constants.RequestTranCode.UnSubscribeMarketDepthReq);
                // Building the whole request message to send on XStream
                StringBuilder Message = strReq.Append(SubUnsubCode).Append("#").
                    Append(UserSignInCommand.adaptorId).Append("#").Append(UserSignInCommand.adaptorId).Append("|").
                    Append(scripCode).Append("#");
                // With no handler attached, the request is discarded silently.
                if (OnMarketDepthReq != null)
                    OnMarketDepthReq(Constants.FeedRequest.MARKET_DEPTH_SUBSCRIBE_UNSUBSCRIBE, Message.ToString());


            }
            catch (Exception ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);
            }
        }
        #endregion




        /// <summary>
        /// Rebuilds StgySettings.xml from dicStrategyMaster, overwriting any existing file. A root
        /// StrategyDetails element holds one StrategyDetails child per strategy, with one element
        /// per setting and counter, doubles written with two decimals, and a LastUpdateOn
        /// timestamp.
        /// </summary>
        public void CreateStgyXMl()
        {
            try
            {
                // The LINQ query is enumerated while the XDocument is built, so another thread
                // changing the dictionary during the call can make enumeration throw; that is
                // logged and no file is written.
                var xml = new XDocument(
                    new XElement("StrategyDetails", from fafs in dicStrategyMaster.Values
                                                    select new XElement("StrategyDetails",
                                                    new XElement("Stgy_ID", fafs.StgyId),
                                                    new XElement("Token1", fafs.Token1),
                                                    new XElement("Token2", fafs.Token2),
                                                    new XElement("ScripName1", fafs.ScripName1),
                                                    new XElement("ScripName2", fafs.ScripName2),
                                                    new XElement("StgyName", fafs.StgyName),
                                                    new XElement("OrderType", fafs.OrderType),
                                                    new XElement("Scrip1Depth", fafs.Scrip1Depth),
                                                    new XElement("Scrip2Depth", fafs.Scrip2Depth),
                                                    new XElement("isNewOrderAllowed", fafs.isNewOrderAllowed),
                                                    new XElement("isSqOffAllowed", fafs.isSqOffAllowed),
                                                    new XElement("OrderFlag", fafs.OrderFlag),
                                                    new XElement("NewOrderDiff", fafs.NewOrderDiff.ToString("F2")),
                                                    new XElement("SqOffDiff", fafs.SqOffDiff.ToString("F2")),
                                                    new XElement("MaxQty", fafs.MaxQty),
                                                    new XElement("ExistingQty", fafs.ExistingQty),
                                                    new XElement("BlockedQty", fafs.BlockedQty),
                                                    new XElement("BlockedSqOffQty", fafs.BlockedSqOffQty),
                                                    new XElement("AvgExistingDiff", fafs.AvgExistingDiff.ToString("F2")),
                                                    new XElement("CurrDiff", fafs.CurrDiff.ToString("F2")),
                                                    new XElement("TotSqOffQty", fafs.TotSqOffQty),
                                                    new XElement("PL", fafs.PL.ToString("F2")),
                                                    new XElement("OrderTolScrip1", fafs.OrderTolScrip1),
                                                    new XElement("OrderTolScrip2", fafs.OrderTolScrip2),
                                                    new XElement("isActive", fafs.isActive),
                                                    new XElement("LotSize", fafs.LotSize),
                                                    new XElement("M2M", fafs.M2M.ToString("F2")),
                                                    new XElement("LastUpdateOn", DateTime.Now)
                                                    )));
                // Saving uses the same AppDomain BaseDirectory path as every load.
                xml.Save(AppDomain.CurrentDomain.BaseDirectory + "StgySettings.xml");
            }
            catch (Exception ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);

            }

        }
        /// <summary>
        /// Appends one strategy's row to the existing StgySettings.xml and saves the whole
        /// document. The file must already exist with its root, or Load throws and nothing is
        /// written. A second row with the same Stgy_ID makes UpdateXMLRecord and DeleteXMLRecord
        /// fail for that id, since both use Single.
        /// </summary>
        public void AddStgyXml(CStrategyDetails stgydet)
        {

            try
            {

                var xml = XDocument.Load(AppDomain.CurrentDomain.BaseDirectory + "StgySettings.xml");
                // xml.Element selects the document's root StrategyDetails element, and the new row
                // is added as its child, matching the layout CreateStgyXMl writes.
                XElement strategyxml = xml.Element("StrategyDetails");
                strategyxml.Add(new XElement("StrategyDetails",
                                       new XElement("Stgy_ID", stgydet.StgyId),
                                       new XElement("Token1", stgydet.Token1),
                                       new XElement("Token2", stgydet.Token2),
                                       new XElement("ScripName1", stgydet.ScripName1),
                                       new XElement("ScripName2", stgydet.ScripName2),
                                       new XElement("StgyName", stgydet.StgyName),
                                       new XElement("OrderType", stgydet.OrderType),
                                       new XElement("Scrip1Depth", stgydet.Scrip1Depth),
                                       new XElement("Scrip2Depth", stgydet.Scrip2Depth),
                                       new XElement("isNewOrderAllowed", stgydet.isNewOrderAllowed),
                                       new XElement("isSqOffAllowed", stgydet.isSqOffAllowed),
                                       new XElement("OrderFlag", stgydet.OrderFlag),
                                       new XElement("NewOrderDiff", stgydet.NewOrderDiff.ToString("F2")),
                                       new XElement("SqOffDiff", stgydet.SqOffDiff.ToString("F2")),
                                       new XElement("MaxQty", stgydet.MaxQty),
                                       new XElement("ExistingQty", stgydet.ExistingQty),
                                       new XElement("BlockedQty", stgydet.BlockedQty),
                                       new XElement("BlockedSqOffQty", stgydet.BlockedSqOffQty),
                                       new XElement("AvgExistingDiff", stgydet.AvgExistingDiff.ToString("F2")),
                                       new XElement("CurrDiff", stgydet.CurrDiff.ToString("F2")),
                                       new XElement("TotSqOffQty", stgydet.TotSqOffQty),
                                       new XElement("PL", stgydet.PL.ToString("F2")),
                                       new XElement("OrderTolScrip1", stgydet.OrderTolScrip1),
                                       new XElement("OrderTolScrip2", stgydet.OrderTolScrip2),
                                       new XElement("isActive", stgydet.isActive),
                                       new XElement("LotSize", stgydet.LotSize),
                                       new XElement("M2M", stgydet.M2M.ToString("F2")),
                                       new XElement("LastUpdateOn", DateTime.Now)
                                       ));
                xml.Save(AppDomain.CurrentDomain.BaseDirectory + "StgySettings.xml");
            }
            catch (Exception ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);

            }
        }
        /// <summary>
        /// Rewrites every field of the strategy's row in StgySettings.xml and saves the file.
        /// Single needs exactly one row whose Stgy_ID text equals StgyId.ToString(); zero or
        /// several matches throw, the catch logs it, and the file stays unchanged.
        /// </summary>
        public void UpdateXMLRecord(CStrategyDetails stgydet)

        {
            try
            {

                var xml = XDocument.Load(AppDomain.CurrentDomain.BaseDirectory + "StgySettings.xml");
                // Root.Descendants does not include the root itself, so only row elements are
                // matched even though the root has the same name.
                var row = (from row1 in xml.Root.Descendants("StrategyDetails")
                           where row1.Element("Stgy_ID").Value == stgydet.StgyId.ToString()
                           select row1).Single();
                row.Element("Stgy_ID").Value = stgydet.StgyId.ToString();
                row.Element("Token1").Value = stgydet.Token1.ToString();
                row.Element("Token2").Value = stgydet.Token2.ToString();
                row.Element("ScripName1").Value = stgydet.ScripName1;
                row.Element("ScripName2").Value = stgydet.ScripName2;
                row.Element("StgyName").Value = stgydet.StgyName;
                row.Element("OrderType").Value = stgydet.OrderType;
                row.Element("Scrip1Depth").Value = stgydet.Scrip1Depth.ToString();
                row.Element("Scrip2Depth").Value = stgydet.Scrip2Depth.ToString();
                row.Element("isNewOrderAllowed").Value = stgydet.isNewOrderAllowed.ToString();
                row.Element("isSqOffAllowed").Value = stgydet.isSqOffAllowed.ToString();
                row.Element("OrderFlag").Value = stgydet.OrderFlag.ToString();
                row.Element("NewOrderDiff").Value = stgydet.NewOrderDiff.ToString("F2");
                row.Element("SqOffDiff").Value = stgydet.SqOffDiff.ToString("F2");
                row.Element("MaxQty").Value = stgydet.MaxQty.ToString();
                row.Element("ExistingQty").Value = stgydet.ExistingQty.ToString();
                row.Element("BlockedQty").Value = stgydet.BlockedQty.ToString();
                row.Element("BlockedSqOffQty").Value = stgydet.BlockedSqOffQty.ToString();
                row.Element("AvgExistingDiff").Value = stgydet.AvgExistingDiff.ToString("F2");
                row.Element("CurrDiff").Value = stgydet.CurrDiff.ToString("F2");
                row.Element("TotSqOffQty").Value = stgydet.TotSqOffQty.ToString();
                row.Element("PL").Value = stgydet.PL.ToString("F2");
                // Tolerances are written here with two decimals, and LoadFromXML parses them with
                // double.Parse either way.
                row.Element("OrderTolScrip1").Value = stgydet.OrderTolScrip1.ToString("F2");
                row.Element("OrderTolScrip2").Value = stgydet.OrderTolScrip2.ToString("F2");
                row.Element("isActive").Value = stgydet.isActive.ToString();
                row.Element("LotSize").Value = stgydet.LotSize.ToString();
                row.Element("M2M").Value = stgydet.M2M.ToString("F2");
                // LastUpdateOn is written with DateTime.Now.ToString(), in the current culture's
                // format.
                row.Element("LastUpdateOn").Value = DateTime.Now.ToString();
                xml.Save(AppDomain.CurrentDomain.BaseDirectory + "StgySettings.xml");
            }
            catch (Exception ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);

            }
        }

        /// <summary>
        /// Removes the single row whose Stgy_ID matches and saves the file. A missing or duplicated
        /// id throws in Single and is logged, and the file is left as it was.
        /// </summary>
        public void DeleteXMLRecord(long stgy_id)
        {
            try
            {

                var xml = XDocument.Load(AppDomain.CurrentDomain.BaseDirectory + "StgySettings.xml");
                var row = (from row1 in xml.Root.Descendants("StrategyDetails")
                           where row1.Element("Stgy_ID").Value == stgy_id.ToString()
                           select row1).Single();
                // Remove detaches the row from the loaded document; nothing changes on disk until
                // the Save that follows.
                row.Remove();
                xml.Save(AppDomain.CurrentDomain.BaseDirectory + "StgySettings.xml");

            }
            catch (Exception ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);

            }
        }
        /// <summary>
        /// Reads StgySettings.xml into dicStrategyMaster, replacing strategies with the same id and
        /// adding new ones; strategies absent from the file stay in the dictionary. Each loaded
        /// strategy starts inactive with M2M 0, while counters such as ExistingQty, BlockedQty and
        /// PL come back from the file.
        /// </summary>
        public void LoadFromXML()
        {
            try
            {

                XDocument xml = XDocument.Load(AppDomain.CurrentDomain.BaseDirectory + "StgySettings.xml");
                // The query is lazy: each row is parsed inside the foreach, so a bad value throws
                // partway through, after earlier strategies have already been stored.
                var stgys = from strgy in xml.Root.Descendants("StrategyDetails")
                            select new CStrategyDetails
                            {
                                // Numbers are read with Convert and double.Parse using the current
                                // culture, so the file must use the same number format it was
                                // written with.
                                StgyId = Convert.ToInt64(strgy.Element("Stgy_ID").Value),
                                Token1 = Convert.ToInt32(strgy.Element("Token1").Value),
                                Token2 = Convert.ToInt32(strgy.Element("Token2").Value),
                                ScripName1 = strgy.Element("ScripName1").Value,
                                ScripName2 = strgy.Element("ScripName2").Value,
                                StgyName = strgy.Element("StgyName").Value,
                                OrderType = strgy.Element("OrderType").Value,
                                Scrip1Depth = Convert.ToInt32(strgy.Element("Scrip1Depth").Value),
                                Scrip2Depth = Convert.ToInt32(strgy.Element("Scrip2Depth").Value),
                                isNewOrderAllowed = bool.Parse(strgy.Element("isNewOrderAllowed").Value),
                                isSqOffAllowed = bool.Parse(strgy.Element("isSqOffAllowed").Value),
                                OrderFlag = Convert.ToInt32(strgy.Element("OrderFlag").Value),
                                NewOrderDiff = double.Parse(strgy.Element("NewOrderDiff").Value),
                                SqOffDiff = double.Parse(strgy.Element("SqOffDiff").Value),
                                MaxQty = Convert.ToInt32(strgy.Element("MaxQty").Value),
                                ExistingQty = Convert.ToInt32(strgy.Element("ExistingQty").Value),
                                BlockedQty = Convert.ToInt32(strgy.Element("BlockedQty").Value),
                                BlockedSqOffQty = Convert.ToInt32(strgy.Element("BlockedSqOffQty").Value),
                                AvgExistingDiff = double.Parse(strgy.Element("AvgExistingDiff").Value),
                                CurrDiff = double.Parse(strgy.Element("CurrDiff").Value),
                                TotSqOffQty = Convert.ToInt32(strgy.Element("TotSqOffQty").Value),
                                PL = double.Parse(strgy.Element("PL").Value),
                                OrderTolScrip1 = double.Parse(strgy.Element("OrderTolScrip1").Value),
                                OrderTolScrip2 = double.Parse(strgy.Element("OrderTolScrip2").Value),
                                isActive = false,
                                LotSize = Convert.ToInt32(strgy.Element("LotSize").Value),
                                M2M = 0
                            };

                // ContainsKey decides between replacing and adding, since Add would throw for an
                // id that already exists.
                foreach (CStrategyDetails x in stgys)
                {
                    if (dicStrategyMaster.ContainsKey(x.StgyId))
                        dicStrategyMaster[x.StgyId] = x;
                    else
                        dicStrategyMaster.Add(x.StgyId, x);
                }

            }
            catch (Exception ex)
            {
                CELogging.LogException(MethodInfo.GetCurrentMethod(), MethodBase.GetCurrentMethod().GetParameters(), ex);
            }
        }

        /// <summary>
        /// Runs once per instance. The first call made while NFScripmaster has entries removes
        /// every strategy whose Token1 or Token2, as a string, is not a key in it, deleting both
        /// its XML row and its dictionary entry, and then sets checkscrip. Calls made while the
        /// scrip master is empty do nothing and leave the check pending.
        /// </summary>
        public void checkForExpiryStgy()
        {
            // Ids are collected first and removed afterwards, because removing from
            // dicStrategyMaster while enumerating its Values would throw.
            List<long> lstExpiredStgyIds = new List<long>();
            if (this.checkscrip == false)
            {
                if (Pelralix.TradeTiger.Global.MarketData.NFScripmaster.Count > 0)
                {
                    foreach (CStrategyDetails objstgydet in dicStrategyMaster.Values)
                    {
                        // A strategy is dropped if either leg is missing; both tokens must be
                        // present for it to stay.
                        if (!Pelralix.TradeTiger.Global.MarketData.NFScripmaster.ContainsKey(objstgydet.Token1.ToString()) ||
                                !Pelralix.TradeTiger.Global.MarketData.NFScripmaster.ContainsKey(objstgydet.Token2.ToString()))
                        {
                            lstExpiredStgyIds.Add(objstgydet.StgyId);
                        }
                    }
                    if (lstExpiredStgyIds.Count > 0)
                    {
                        foreach (long stgyId in lstExpiredStgyIds)
                        {
                            // The XML row is deleted before the dictionary entry. A failure inside
                            // DeleteXMLRecord is logged there, and the entry is still removed.
                            this.DeleteXMLRecord(stgyId);
                            lock (dicStrategyMaster)
                            {
                                dicStrategyMaster.Remove(stgyId);
                            }
                        }
                    }
                    // checkscrip is set even when nothing was removed, and only this method sets
                    // it, so the scan runs at most once per instance.
                    this.checkscrip = true;

                }
            }
        }
    }
}
