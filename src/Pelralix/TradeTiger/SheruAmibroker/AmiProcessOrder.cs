/*
 * Tracks single-leg AmiBroker orders from sending through to the terminal's replies, and reports
 * each change on a tracked leg through the Order1LResponse event. New orders go out at once
 * through OnOrder. Bulk lists go onto scripWiseOrdersQue, and the ProcessScripWiseOrders thread
 * raises them through OnBulkOrder. Inbound confirmation, trade and risk-check messages become
 * CObject items on Q. The ProcessAll thread applies them one at a time under _orderSync to the
 * Order1Leg objects in dic_1LOrders. Replies find their leg through two maps: reply order id to
 * TTSheruID, then TTSheruID to SheruID. Nothing is consumed from either queue until StartThreads
 * has been called.
 */
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.StrategySetting;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.SheruAmibroker
{
    public partial class AmiProcessOrder
    {
        /// <summary>
        /// Handler shapes for the events below. Order1LegRespHandler carries the leg and a status
        /// flag. In this class, 1 is raised for open replies, 2 for trades, 3 when the outstanding
        /// quantity is moved into PendingQty, and 4 when a cancel is settled.
        /// </summary>
        public delegate void OnExceptionHandler(Exception ex, string Message);
        public delegate void OnInfoHandler(string Message);
        public delegate void OnOrderHandler(string s);
        public delegate void Order1LegRespHandler(Order1Leg objOrder, int OrderRespFlag);
        public delegate void OnBulkOrderHandler(BulkOrderRequestCommodity bulkOrder);

        /// <summary>
        /// _Processor runs ProcessAll and _Processor1 runs ProcessScripWiseOrders. Only StartThread
        /// and StopThread assign these fields, and they pass them by ref.
        /// </summary>
        private Thread _Processor;
        private Thread _Processor1;

        /// <summary>
        /// Reference returns this field. Nothing in this class assigns it, so it holds whatever
        /// instance other code stores here.
        /// </summary>
        public static AmiProcessOrder objProcessOrder;
        /// <summary>
        /// Live legs keyed by SheruID. The send methods write them under _orderSync, and the reply
        /// handlers change the same objects in place. Events receive these objects too, not copies.
        /// </summary>
        Dictionary<int, Order1Leg> dic_1LOrders = new Dictionary<int, Order1Leg>();
        /// <summary>
        /// Despite its name, this maps a leg's TTSheruID to its SheruID. TTSheruID is the id placed
        /// in the outgoing ticket's TTOrderID, and SheruID is the key into dic_1LOrders. Every
        /// reply handler takes this hop.
        /// </summary>
        public Dictionary<int, int> dicSheruIDvsUserID = new Dictionary<int, int>();
        /// <summary>
        /// Maps the order id carried by a risk-check reply to the TTSheruID. The id is the part
        /// after '=' for status "B", or the whole value for an empty status. Confirmations look it
        /// up by Ext1 and trades by AlertID, so a reply that arrives before its risk-check entry
        /// does not reach its leg.
        /// </summary>
        public Dictionary<string, int> dicTTSheruIdvsSheruID1Leg = new Dictionary<string, int>();
        /// <summary>
        /// Every TradeID seen so far. TradeResp1L uses it to drop repeated trades.
        /// </summary>
        public Dictionary<int, OrderTrade> dicTradeDetails = new Dictionary<int, OrderTrade>();
        public Dictionary<int, List<int>> dicTTSheruIdvFillNumbers = new Dictionary<int, List<int>>();
        /// <summary>
        /// Holds the first exchange reply for each Ext1~status~scrip key. OpenOrder, FilledOrder
        /// and RejectedOrder fill it, and the last two use it to skip repeats.
        /// </summary>
        public Dictionary<string, OrderResp1Leg> dicOrderExchResp1L = new Dictionary<string, OrderResp1Leg>();
        /// <summary>
        /// Guards the maps and legs. It is held by the send methods while they register a leg and
        /// by ProcessAll while it applies a reply. The prompt callbacks call SendBulkOrder from
        /// another thread, which then takes the lock itself.
        /// </summary>
        private readonly object _orderSync = new object();

        public event OnExceptionHandler OnException;
        public event OnInfoHandler Oninfo;
        public event OnOrderHandler OnOrder;
        public event OnBulkOrderHandler OnBulkOrder;

        /// <summary>
        /// Raises OnOrder with a serialised single-order ticket. With no subscriber, the ticket is
        /// simply dropped.
        /// </summary>
        public void RaiseOrderHandler(string Msg)
        {
            if (OnOrder != null)
                OnOrder(Msg);
        }

        /// <summary>
        /// Called here only by ProcessScripWiseOrders, once for each bulk list taken off the queue.
        /// </summary>
        public void RaiseBulkOrderHandler(BulkOrderRequestCommodity bulkOrder)
        {
            if (OnBulkOrder != null)
                OnBulkOrder(bulkOrder);
        }
        /// <summary>
        /// The inbound parsers report bad messages through this event. Without a subscriber, the
        /// exception is not logged anywhere else.
        /// </summary>
        public void LogException(Exception ex, string Msg)
        {
            if (OnException != null)
                OnException(ex, Msg);
        }
        public void LogInfo(string Msg)
        {
            if (Oninfo != null)
                Oninfo(Msg);
        }

        /// <summary>
        /// Inbound reply queue. OrderResp is the only producer in this class, and ProcessAll is the
        /// only consumer.
        /// </summary>
        CQueue<CObject> Q = new CQueue<CObject>();

        public event Order1LegRespHandler Order1LResponse;
        /// <summary>
        /// Handlers run on the thread that applied the change. For reply handling, that is the
        /// ProcessAll thread with _orderSync held, and for trades the leg's own lock as well. For
        /// prompt answers, it is the prompt's thread.
        /// </summary>
        public void Order1LegResp(Order1Leg objOrder, int OrderRespFlag)
        {
            if (this.Order1LResponse != null)
                this.Order1LResponse(objOrder, OrderRespFlag);
        }

        /// <summary>
        /// Seed for GetSheruOrderID. It is only ever changed through Interlocked.Increment.
        /// </summary>
        int _SheruOrderID = 1000;
        /// <summary>
        /// Lists of mapped OrderInfo built by SendBulkOrder. Each list is serialised as one bulk
        /// request by ProcessScripWiseOrders.
        /// </summary>
        CQueue<List<OrderInfo>> scripWiseOrdersQue = new CQueue<List<OrderInfo>>();

        /// <summary>
        /// Starts no threads. Nothing is consumed from Q or scripWiseOrdersQue until StartThreads
        /// runs.
        /// </summary>
        public AmiProcessOrder()
        {
        }

        public static AmiProcessOrder Reference
        {
            get { return AmiProcessOrder.objProcessOrder; }
        }

        /// <summary>
        /// Stops any running workers first, so a second call does not leave two consumers reading
        /// the same queues.
        /// </summary>
        public void StartThreads()
        {
            try
            {
                StopAllThreads();
                // The thread names double as the selectors in StartThread's switch. Renaming one
                // here without changing the matching case leaves that worker unstarted.
                StartThread(ref _Processor, "ProcessAll");
                StartThread(ref _Processor1, "ProcessScripWiseOrders");
            }
            catch (Exception ex)
            {
                StrategyMasterLogger.Reference().LogError(StrategyMasterLogger.GetExceptionInfo(Constants.AppName), ex);
            }
        }

        private void StopAllThreads()
        {
            try
            {
                StopThread(ref _Processor);
                StopThread(ref _Processor1);
            }
            catch (Exception ex)
            {
                StrategyMasterLogger.Reference().LogError(StrategyMasterLogger.GetExceptionInfo(Constants.AppName), ex);
            }
        }

        /// <summary>
        /// Creates the worker for a known name, marks it as a background thread and starts it. An
        /// unrecognised or null name creates nothing, and th keeps its previous value. Errors are
        /// logged rather than thrown to StartThreads.
        /// </summary>
        private void StartThread(ref Thread th, string threadName)
        {
            try
            {
                if (threadName != null)
                {
                    switch (threadName)
                    {
                        case "ProcessAll":
                            th = new Thread(ProcessAll);
                            break;

                        case "ProcessScripWiseOrders":
                            th = new Thread(ProcessScripWiseOrders);
                            break;
                    }
                }

                if (th != null)
                {
                    th.Name = threadName;
                    // Background threads, so these endless loops do not keep the process alive on
                    // exit.
                    th.IsBackground = true;
                    th.Start();
                }
            }
            catch (Exception ex)
            {
                StrategyMasterLogger.Reference().LogError(StrategyMasterLogger.GetExceptionInfo(Constants.AppName), ex);
            }
        }

        /// <summary>
        /// Takes the field by ref, so the caller's _Processor or _Processor1 is what gets cleared.
        /// A null field returns at once.
        /// </summary>
        private void StopThread(ref Thread th)
        {
            if (th == null)
                return;

            try
            {
                if (th.IsAlive)
                {
                    // The worker loops never end by themselves, so stopping them means aborting
                    // the thread.
                    th.Abort();
                }
            }
            catch (Exception exe)
            {
                StrategyMasterLogger.Reference().LogError(StrategyMasterLogger.GetExceptionInfo(Constants.AppName), exe);
            }
            finally
            {
                // The reference is cleared even if the abort fails, so a later StartThread always
                // creates a new thread.
                th = null;
            }
        }

        public int GetSheruOrderID()
        {
            // Thread-safe increment. Because the counter starts at 1000, the first id handed out
            // is 1001.
            return Interlocked.Increment(ref _SheruOrderID);
        }

        /// <summary>
        /// Starts tracking a new order: outstanding quantity begins as the full units, and both id
        /// maps are filled before sending so that replies arriving later can be traced back to it.
        /// </summary>
        public void SendNewOrder(Order1Leg objOrder)
        {
            try
            {
                lock (_orderSync)
                {
                    // Outstanding quantity starts as the full order. Trades later subtract from
                    // it, and filled or rejected replies move what is left into PendingQty.
                    objOrder.ExistingQty = objOrder.Units;
                    dic_1LOrders[objOrder.SheruID] = objOrder;
                    dicSheruIDvsUserID[objOrder.TTSheruID] = objOrder.SheruID;
                }

                // Runs after the lock is released. The leg is already in both maps by then, so a
                // reply handled by ProcessAll can find it.
                SendOrder(objOrder);
            }
            catch (Exception exe)
            {
                StrategyMasterLogger.Reference().LogError(StrategyMasterLogger.GetExceptionInfo(Constants.AppName), exe);
            }
        }

        /// <summary>
        /// Maps, serialises and raises the ticket on the caller's thread, unlike the bulk path,
        /// which defers sending to its own worker.
        /// </summary>
        private void SendOrder(Order1Leg objOrder)
        {
            try
            {
                OrderInfo newOrder = new OrderInfo();
                newOrder = MapOrderInfo(objOrder);

                // A null or empty ticket means CreateTicketData failed. Nothing is raised, but the
                // leg stays registered in dic_1LOrders.
                string ticketData = CreateTicketData(newOrder);
                if (!string.IsNullOrEmpty(ticketData))
                    RaiseOrderHandler(ticketData);
            }
            catch (Exception exe)
            {
                StrategyMasterLogger.Reference().LogError(StrategyMasterLogger.GetExceptionInfo(Constants.AppName), exe);
            }
        }

        /// <summary>
        /// Builds a single bulk request from a list of legs. New and square-off legs are registered
        /// for tracking, cancels are mapped from the leg's stored terminal ids, and each leg is
        /// logged for user tracking.
        /// </summary>
        public void SendBulkOrder(List<Order1Leg> lstObjOrder)
        {
            try
            {
                List<OrderInfo> tempList = new List<OrderInfo>();

                foreach (Order1Leg item in lstObjOrder)
                {
                    OrderInfo objOrder = new OrderInfo();
                    // An order type other than New, SquareOff or Cancel matches neither branch,
                    // and the default OrderInfo created above is added to the list as it is.
                    if (item.OrderType == AmiBrokerConstants.OrderType.New ||
                        item.OrderType == AmiBrokerConstants.OrderType.SquareOff)
                    {
                        lock (_orderSync)
                        {
                            item.ExistingQty = item.Units;
                            dic_1LOrders[item.SheruID] = item;
                            dicSheruIDvsUserID[item.TTSheruID] = item.SheruID;
                        }
                        // Mapping runs after the lock is released. MapOrderInfo may write the
                        // scrip master name back onto the leg.
                        objOrder = MapOrderInfo(item);
                    }
                    else if (item.OrderType == AmiBrokerConstants.OrderType.Cancel)
                        objOrder = MapCancelOrderInfo(item);

                    tempList.Add(objOrder);

                    // A tracking entry is logged for every leg, cancels included, with the leg's
                    // SheruID as the request id.
                    UATOAlertOrders uatObj = new UATOAlertOrders();
                    uatObj.RequestID = Convert.ToString(item.SheruID);
                    uatObj.ModuleName = TTUserTracking.AmibrokerSheruPlugin;
                    uatObj.ModuleTranscode = (int)TTUserTracking.AmibrokerSheruPlugin;
                    Functions.Reference.LogUserTracking(uatObj);
                }

                // An empty input list queues nothing. A queued list is sent later as one bulk
                // request by the ProcessScripWiseOrders thread.
                if (tempList.Count > 0)
                {
                    scripWiseOrdersQue.Enqueue(tempList);
                }
            }
            catch (Exception exe)
            {
                StrategyMasterLogger.Reference().LogError(StrategyMasterLogger.GetExceptionInfo(Constants.AppName), exe);
            }
        }

        /// <summary>
        /// Maps a delimited confirmation message into a queued order reply. Fields are read by
        /// fixed index, and a bad or short message is logged through OnException.
        /// </summary>
        public void SendSheruAmiBBExchConfirmation(string[] inData, int OrderStatus)
        {
            try
            {
                // Index 13 is read first, so an array with fewer than 14 fields throws here. It is
                // then reported through LogException and nothing is queued.
                this.LogInfo("Message Received from ServiceHandler: " + inData[13]);

                OrderResp1Leg newOrd = new OrderResp1Leg();
                // AlertID and Ext1 both come from the message. Only Ext1 is used later to find the
                // leg.
                newOrd.AlertID = inData[13];

                // Rejected confirmations carry no exchange order number, so that field is not
                // parsed for them.
                if (OrderStatus != (int)AmiBrokerConstants.OrderStatus.Rejected)
                    newOrd.ExchangeOrderId = Convert.ToInt64(inData[14]);

                // ScripCode is not taken from this layout, so it keeps the new object's default.
                // That default then appears in the Ext1~status~scrip de-dup key.
                newOrd.ScripExchangeCode = inData[9];
                newOrd.ExchangeType = inData[16];
                newOrd.ScripName = inData[18];

                // "B" maps to 1. Every other value maps to 2.
                newOrd.BuySellIndicator = inData[19] == "B" ? 1 : 2;

                // Convert.ToInt32 throws on non-numeric text. A bad quantity field drops the whole
                // confirmation through the catch below.
                newOrd.OrderQty = Convert.ToInt32(inData[22]);
                newOrd.DisclosedClientQty = Convert.ToInt32(inData[27]);
                newOrd.PendingQty = Convert.ToInt32(inData[21]);
                // Ext1 is the order id that OpenOrder, FilledOrder and RejectedOrder look up in
                // dicTTSheruIdvsSheruID1Leg. Ext2 is fixed at "0".
                newOrd.Ext1 = inData[32];
                newOrd.Ext2 = "0";

                // The caller's status chooses the handler in OrderResp1L. Only Open, Filled and
                // Rejected lead to any action there.
                newOrd.OrderStatus = OrderStatus;

                CObject obj = new CObject();
                obj.type = Constants.objecttype.Order;
                obj.Order = newOrd;
                // Only queues the reply. The leg is changed later on the ProcessAll thread.
                OrderResp(obj);
            }
            catch (Exception ex)
            {
                LogException(ex, "SendSheruAmiBBExchConfirmation");
            }
        }

        /// <summary>
        /// Maps a cash-layout trade message into a queued trade. The buy/sell flag is stored in
        /// ScripExchangeCode as 1 for "B" and 2 otherwise. The trade reaches a leg only if AlertID
        /// was registered by a risk-check reply.
        /// </summary>
        public void SendSheruAmiBBExchTrade(string[] inData)
        {
            try
            {
                this.LogInfo("Message Received from ServiceHandler: " + inData[13]);

                OrderTrade newOrd = new OrderTrade();
                newOrd.TradedFor = (int)TradingLocationInfo.System.AmiBroker;
                newOrd.AlertID = inData[13];
                newOrd.ExchangeOrderId = Convert.ToInt64(inData[14]);
                newOrd.ScripExchangeCode = inData[19] == "B" ? 1 : 2;
                // Price and quantity are parsed as integers. A price field containing a decimal
                // point fails Convert.ToInt32, and the trade is reported through LogException
                // instead of queued.
                newOrd.TradePrice = Convert.ToInt32(inData[28]);
                newOrd.TradeQty = Convert.ToInt32(inData[27]);
                newOrd.ScripCode = Convert.ToInt32(inData[22]);
                // TradeID is the key TradeResp1L uses to drop a repeated trade, so it must be
                // unique per fill.
                newOrd.TradeID = Convert.ToInt32(inData[21]);
                CObject obj = new CObject();
                obj.type = Constants.objecttype.Trade;
                obj.Trade = newOrd;
                OrderResp(obj);
            }
            catch (Exception ex)
            {
                LogException(ex, "SendSheruAmiBBExchTrade");
            }
        }

        /// <summary>
        /// The F&amp;O layout uses different field positions from the cash layout above. The
        /// buy/sell value is taken as a number, not as "B".
        /// </summary>
        public void SendSheruAmiBBExchConfirmationFO(string[] inData, int OrderStatus)
        {
            try
            {
                // Unlike the cash layout, nothing is logged through LogInfo on arrival.
                OrderResp1Leg newOrd = new OrderResp1Leg();
                newOrd.AlertID = inData[13];

                if (OrderStatus != (int)AmiBrokerConstants.OrderStatus.Rejected)
                    newOrd.ExchangeOrderId = Convert.ToInt64(inData[16]);

                // ScripExchangeCode and ScripName come from other positions than in the cash
                // layout. ScripCode is filled here, so it forms part of the de-dup key.
                newOrd.ScripExchangeCode = inData[30];
                newOrd.ScripName = inData[21];
                newOrd.ScripCode = Convert.ToInt32(inData[19]);
                newOrd.BuySellIndicator = Convert.ToInt32(inData[25]);
                // Ext1 comes from index 15 in this layout. It is the value used to find the leg.
                newOrd.Ext1 = inData[15];
                newOrd.Ext2 = "0";

                newOrd.OrderStatus = OrderStatus;

                CObject obj = new CObject();
                obj.type = Constants.objecttype.Order;
                obj.Order = newOrd;
                OrderResp(obj);
            }
            catch (Exception ex)
            {
                LogException(ex, "SendSheruAmiBBExchConfirmationFO");
            }

        }

        public void SendSheruAmiBBExchTradeFO(string[] inData)
        {
            try
            {
                // Index 34 is read first, so a message with fewer than 35 fields is rejected
                // before any field is mapped.
                string OpenClose = inData[34];

                this.LogInfo("Message Received from ServiceHandler: " + inData[13]);

                OrderTrade newOrd = new OrderTrade();
                newOrd.TradedFor = (int)TradingLocationInfo.System.AmiBroker;

                newOrd.AlertID = inData[13];
                // The exchange order id sits at index 16 here, as in the F&O confirmation, not at
                // index 14 as in the cash layout.
                newOrd.ExchangeOrderId = Convert.ToInt64(inData[16]);

                // Both "B" and "FBB" count as buy, coded 1. Every other value is coded 2.
                if (inData[19] == "B" || inData[19] == "FBB")
                {
                    newOrd.ScripExchangeCode = 1;
                }
                else
                {
                    newOrd.ScripExchangeCode = 2;
                }

                // Price, quantity, scrip code and trade id are at different positions than in the
                // cash trade. All four must parse as integers.
                newOrd.TradePrice = Convert.ToInt32(inData[23]);
                newOrd.TradeQty = Convert.ToInt32(inData[25]);
                newOrd.ScripCode = Convert.ToInt32(inData[24]);
                newOrd.TradeID = Convert.ToInt32(inData[21]);

                CObject obj = new CObject();
                obj.type = Constants.objecttype.Trade;
                obj.Trade = newOrd;
                OrderResp(obj);
            }
            catch (Exception ex)
            {
                LogException(ex, "SendSheruAmiBBExchTradeFO");
            }

        }

        /// <summary>
        /// All replies go through this queue, so ProcessAll handles them one at a time in arrival
        /// order.
        /// </summary>
        public void OrderResp(CObject obj)
        {

            try
            {
                // Enqueue is the only step, so callers never block on reply handling itself.
                Q.Enqueue(obj);
            }
            catch (Exception exe)
            {
                StrategyMasterLogger.Reference().LogError(StrategyMasterLogger.GetExceptionInfo(Constants.AppName), exe);
            }
        }

        /// <summary>
        /// Shows a prompt on the UI dispatcher, or on its own STA thread when no WPF application
        /// exists, so the caller goes on without waiting for the answer.
        /// </summary>
        private static void ShowPrompt(Action prompt)
        {
            if (System.Windows.Application.Current != null)
                System.Windows.Application.Current.Dispatcher.BeginInvoke(prompt);
            else
            {
                // The thread runs the prompt once and then ends. WPF windows need an STA thread,
                // and marking it as background keeps it from holding the process open.
                Thread promptThread = new Thread(() => prompt());
                promptThread.SetApartmentState(ApartmentState.STA);
                promptThread.IsBackground = true;
                promptThread.Start();
            }
        }

        /// <summary>
        /// Single consumer of order, trade and risk-check replies. An exception is logged, and the
        /// loop carries on with the next item.
        /// </summary>
        public void ProcessAll()
        {
            while (true)
            {
                try
                {
                    CObject obj = Q.Dequeue();
                    // The whole dispatch holds _orderSync. Sends wait while a reply is applied,
                    // and every handler and event raised from here runs with the lock held.
                    lock (_orderSync)
                    {
                        switch (obj.type)
                        {
                            case Constants.objecttype.Order:
                                OrderResp1L(obj.Order);
                                // Runs after OrderResp1L, so it sees any mapping changes that
                                // handler made.
                                CheckNotMappedOrderResponse(obj.Order);
                                break;
                            case Constants.objecttype.Trade:
                                TradeResp1L(obj.Trade);
                                break;
                            case Constants.objecttype.RMSConf:
                                OrderRMSResp1L(obj.RMSConf);
                                // Runs after OrderRMSResp1L has registered the reply's order id in
                                // dicTTSheruIdvsSheruID1Leg.
                                CheckNotMappedRMSResponse(obj.RMSConf);
                                break;
                        }
                    }

                }
                catch (Exception exe)
                {
                    StrategyMasterLogger.Reference().LogError(StrategyMasterLogger.GetExceptionInfo(Constants.AppName), exe);
                }
            }
        }

        /// <summary>
        /// Handles risk-check replies. Status "B" and an empty status record the terminal order id
        /// and reason on the leg. Any other status is treated as a rejection: new and square-off
        /// legs are closed out, and cancels prompt the user.
        /// </summary>
        private void OrderRMSResp1L(OrderRMSResp1Leg objOrdRMSResp)
        {
            try
            {
                // Replies whose TTSheruID was never registered by a send in this class are
                // skipped.
                if (dicSheruIDvsUserID.ContainsKey(objOrdRMSResp.TTSheruID))
                {
                    int OrigSheruID = dicSheruIDvsUserID[objOrdRMSResp.TTSheruID];
                    // A leg that has no entry in the strategy map throws KeyNotFoundException
                    // here. The whole reply then goes to the catch, and no tracking entry is
                    // logged.
                    long StgID = ClsStrategyMctThread.Reference().dicUserIDvs1LStgyId[OrigSheruID];
                    this.LogInfo(StgID + "Sheru Id for which response coming: ");

                    // "B" is treated as accepted. The leg stays open with OrderFlag 1, but no
                    // response event is raised.
                    if (objOrdRMSResp.Status == "B")
                    {
                        StgID = ClsStrategyMctThread.Reference().dicUserIDvs1LStgyId[OrigSheruID];
                        this.LogInfo(StgID + "StgID for which response coming is: ");
                        if (dic_1LOrders.ContainsKey(OrigSheruID))
                        {
                            // The part of TTOrderID after '=' is used as the key here. Trade and
                            // confirmation messages later look up the order by that value.
                            if (!dicTTSheruIdvsSheruID1Leg.ContainsKey(objOrdRMSResp.TTOrderID.Split('=')[1]))
                                dicTTSheruIdvsSheruID1Leg.Add(objOrdRMSResp.TTOrderID.Split('=')[1], objOrdRMSResp.TTSheruID);
                            // A reason whose part after '=' is "NA" keeps the earlier Ext2. Any
                            // other reason replaces it. Ext2 is read again when a BSE cancel is
                            // built.
                            dic_1LOrders[OrigSheruID].Ext2 = (objOrdRMSResp.RejectReason.Split('=')[1] == "NA") ? dic_1LOrders[OrigSheruID].Ext2 : objOrdRMSResp.RejectReason;
                            // The full TTOrderID, prefix included, is kept in Ext1.
                            // MapCancelOrderInfo splits it again for BSE cancels.
                            dic_1LOrders[OrigSheruID].Ext1 = objOrdRMSResp.TTOrderID;
                            dic_1LOrders[OrigSheruID].RMSMessage = objOrdRMSResp.RMSMsgFlag;
                            dic_1LOrders[OrigSheruID].OrderFlag = 1;
                        }
                    }
                    else if (string.IsNullOrEmpty(objOrdRMSResp.Status))
                    {
                        StgID = ClsStrategyMctThread.Reference().dicUserIDvs1LStgyId[OrigSheruID];
                        this.LogInfo(StgID + "StgID for which response coming is: ");
                        if (dic_1LOrders.ContainsKey(OrigSheruID))
                        {
                            StgID = ClsStrategyMctThread.Reference().dicUserIDvs1LStgyId[OrigSheruID];
                            this.LogInfo(StgID + "found Sheru id in dic Sheruid vs 1l order object ");
                            // With an empty status, the whole TTOrderID is stored as the key, with
                            // no split on '='.
                            if (!dicTTSheruIdvsSheruID1Leg.ContainsKey(objOrdRMSResp.TTOrderID))
                                dicTTSheruIdvsSheruID1Leg.Add(objOrdRMSResp.TTOrderID, objOrdRMSResp.TTSheruID);
                            // Unlike the "B" branch, Ext2 is always replaced by the reject reason
                            // here, with no "NA" check.
                            dic_1LOrders[OrigSheruID].Ext2 = objOrdRMSResp.RejectReason;
                            dic_1LOrders[OrigSheruID].Ext1 = objOrdRMSResp.TTOrderID;
                            dic_1LOrders[OrigSheruID].RMSMessage = objOrdRMSResp.RMSMsgFlag;
                            dic_1LOrders[OrigSheruID].OrderFlag = 1;
                        }
                    }
                    else
                    {
                        StgID = ClsStrategyMctThread.Reference().dicUserIDvs1LStgyId[OrigSheruID];
                        this.LogInfo(StgID + "Stg Data // id - ");
                        // This branch reads the leg with the indexer, so an unregistered SheruID
                        // throws here instead of being skipped.
                        Order1Leg objStgy1L = dic_1LOrders[OrigSheruID];
                        long objStgyID = ClsStrategyMctThread.Reference().dicUserIDvs1LStgyId[objStgy1L.SheruID];
                        // The strategy order is captured for the cancel prompt's No answer, which
                        // zeroes its quantities.
                        SingleOrder stgOrder = ClsStrategyMctThread.Reference().dic1LegStgys[objStgyID];
                        if (objStgy1L.OrderType == AmiBrokerConstants.OrderType.New || objStgy1L.OrderType == AmiBrokerConstants.OrderType.SquareOff)
                        {
                            // The rejected outstanding quantity becomes PendingQty and ExistingQty
                            // drops to zero. Status 3 follows only when PendingQty equals units
                            // minus filled.
                            objStgy1L.PendingQty = objStgy1L.ExistingQty;
                            objStgy1L.ExistingQty = objStgy1L.ExistingQty - objStgy1L.ExistingQty;
                            objStgy1L.RMSMessage = objOrdRMSResp.RMSMsgFlag;
                            objStgy1L.OrderFlag = 3;
                            if (objStgy1L.Units - objStgy1L.FilledQty == objStgy1L.PendingQty)
                            {
                                StgID = ClsStrategyMctThread.Reference().dicUserIDvs1LStgyId[OrigSheruID];
                                this.LogInfo(StgID + " - Order response sent");
                                this.Order1LegResp(objStgy1L, 3);
                            }
                        }
                        else if (objStgy1L.OrderType == AmiBrokerConstants.OrderType.Cancel)
                        {
                            // If nothing is outstanding, the cancel is reported as status 4
                            // without asking the user.
                            if (objStgy1L.ExistingQty > 0)
                            {
                                StgID = ClsStrategyMctThread.Reference().dicUserIDvs1LStgyId[OrigSheruID];
                                StrategyMasterLogger.Reference().LogInfo(StgID + "Cancel Rejected RMS(Order is still Pending)  -  " + objStgy1L.ExistingQty);
                                // The dialog is marshalled to the UI dispatcher, or shown on its
                                // own STA thread when no WPF application exists.
                                Action prompt = new Action(() =>
                                {
                                    if (CustomMessageBox.CustomMessageBox.Show("Your Cancel order is Rejected by Risk Dept. because Order is still Pending. Do you want to Cancel only Pending Part??",
                                        "Pelralix AmiBroker Alert",
                                        CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo,
                                        CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question,
                                        CustomMessageBox.CustomMessageBox.SetButtonFocus.Second) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                                    {
                                        objStgy1L.CancelQty = objStgy1L.ExistingQty;
                                        List<Order1Leg> newOrderList = new List<Order1Leg>();
                                        newOrderList.Add(objStgy1L);
                                        // SendBulkOrder re-maps the leg as a cancel through
                                        // MapCancelOrderInfo and takes _orderSync on this prompt
                                        // thread.
                                        this.SendBulkOrder(newOrderList);
                                    }
                                    else
                                    {
                                        // Choosing No zeroes the strategy's pending and existing
                                        // quantities before reporting status 4.
                                        stgOrder.PendingQty = 0;
                                        stgOrder.ExistingQty = 0;
                                        objStgy1L.OrderFlag = 4;
                                        this.Order1LegResp(objStgy1L, 4);
                                    }
                                });
                                ShowPrompt(prompt);
                            }
                            else
                            {
                                objStgy1L.OrderFlag = 4;
                                this.Order1LegResp(objStgy1L, 4);
                            }
                        }
                    }
                    // A tracking entry is written for every reply whose TTSheruID is registered,
                    // whatever its status.
                    UATOAlertOrders objUAT = new UATOAlertOrders();
                    objUAT.RequestID = objOrdRMSResp.TTSheruID.ToString();
                    // For tracking, the part after '=' is logged when TTOrderID contains '='.
                    // Otherwise the whole value is logged.
                    objUAT.SheruID = objOrdRMSResp.TTOrderID.Contains('=') ? objOrdRMSResp.TTOrderID.Split('=')[1] : objOrdRMSResp.TTOrderID;
                    objUAT.ModuleName = TTUserTracking.AmibrokerSheruPlugin;
                    objUAT.ModuleTranscode = (int)TTUserTracking.AmibrokerSheruPlugin;
                    Functions.Reference.LogUserTracking(objUAT);
                }
            }
            catch (Exception exe)
            {
                StrategyMasterLogger.Reference().LogError(StrategyMasterLogger.GetExceptionInfo(Constants.AppName), exe);
            }
        }

        /// <summary>
        /// Statuses other than Open, Filled and Rejected are ignored.
        /// </summary>
        private void OrderResp1L(OrderResp1Leg objOrdResp)
        {
            try
            {
                // Status values come straight from the parsers' OrderStatus argument.
                switch (objOrdResp.OrderStatus)
                {
                    case (int)AmiBrokerConstants.OrderStatus.Open:
                        OpenOrder(objOrdResp);
                        break;
                    case (int)AmiBrokerConstants.OrderStatus.Filled:
                        FilledOrder(objOrdResp);
                        break;
                    case (int)AmiBrokerConstants.OrderStatus.Rejected:
                        RejectedOrder(objOrdResp);
                        break;
                }

            }
            catch (Exception exe)
            {
                StrategyMasterLogger.Reference().LogError(StrategyMasterLogger.GetExceptionInfo(Constants.AppName), exe);
            }
        }

        private void TradeResp1L(OrderTrade objTrade)
        {
            try
            {
                // Trades are de-duplicated by TradeID. A repeated trade would otherwise count its
                // quantity twice in FilledQty and ExistingQty.
                if (!dicTradeDetails.ContainsKey(objTrade.TradeID))
                {
                    // The TradeID is recorded before the leg lookups. A trade that matches no leg
                    // is still remembered, and a later copy of it is then treated as a duplicate.
                    dicTradeDetails.Add(objTrade.TradeID, objTrade);
                    if (dicTTSheruIdvsSheruID1Leg.ContainsKey(objTrade.AlertID))
                    {
                        int SheruID = dicTTSheruIdvsSheruID1Leg[objTrade.AlertID];
                        // Two hops: the alert id maps to the id sent to the terminal, and that id
                        // maps to the key used in dic_1LOrders.
                        int orginalSheruID = dicSheruIDvsUserID[SheruID];

                        if (dic_1LOrders.ContainsKey(orginalSheruID))
                        {
                            Order1Leg stg1L = dic_1LOrders[orginalSheruID];
                            // Locks the order object so its fill fields and the raised response
                            // stay consistent with each other.
                            lock (stg1L)
                            {
                                stg1L.ExchangeOrderID = objTrade.ExchangeOrderId;
                                // Running weighted average fill price. For example, 10 filled at
                                // 100 plus a trade of 10 at 110 gives (1000 + 1100) / 20 = 105.
                                // This must run before FilledQty is increased, because it uses the
                                // old quantity.
                                stg1L.FilledPrice = (stg1L.FilledPrice * stg1L.FilledQty + objTrade.TradePrice * objTrade.TradeQty) / (objTrade.TradeQty + stg1L.FilledQty);
                                stg1L.FilledQty += objTrade.TradeQty;
                                // Outstanding quantity shrinks by each fill. Later filled or
                                // rejected replies move whatever remains into PendingQty.
                                stg1L.ExistingQty -= objTrade.TradeQty;
                                stg1L.RMSMessage = "Filled";
                                // NewFilledQty and NewFilledPrc describe only this fill. FilledQty
                                // and FilledPrice are the running totals.
                                stg1L.NewFilledQty = objTrade.TradeQty;
                                stg1L.NewFilledPrc = objTrade.TradePrice;
                                stg1L.OrderFlag = 2;
                                this.Order1LegResp(stg1L, 2);
                            }
                            // Logged after the leg lock is released, but still under _orderSync. A
                            // logging failure is caught inside Log1LTTTrade.
                            Log1LTTTrade(objTrade);
                        }
                    }
                }
                else
                {
                    LogInfo("###Duplicate Trade ID### " + objTrade.AlertID + " - ###Will not be processed###");
                }
            }
            catch (Exception exe)
            {
                StrategyMasterLogger.Reference().LogError(StrategyMasterLogger.GetExceptionInfo(Constants.AppName), exe);
            }
        }

        private void OpenOrder(OrderResp1Leg objOrdResp)
        {
            try
            {
                // The key is Ext1~status~scrip, so each status is recorded once per order and
                // scrip. Open replies are still forwarded even when the key already exists.
                string key = string.Concat(objOrdResp.Ext1, "~", objOrdResp.OrderStatus, "~", objOrdResp.ScripCode);
                // The dictionary is only added to here. A repeated Open reply still updates the
                // leg and raises status 1 again.
                if (!dicOrderExchResp1L.ContainsKey(key))
                    dicOrderExchResp1L.Add(key, objOrdResp);

                // Replies identify the order by Ext1. It is translated back to the id sent to the
                // terminal when a risk-check reply has already registered it.
                if (dicTTSheruIdvsSheruID1Leg.ContainsKey(objOrdResp.Ext1))
                {
                    // When Ext1 is not registered, TTOrderId keeps whatever value the reply
                    // already carried. That value is then tried directly against
                    // dicSheruIDvsUserID.
                    objOrdResp.TTOrderId = dicTTSheruIdvsSheruID1Leg[objOrdResp.Ext1];
                }

                if (dicSheruIDvsUserID.ContainsKey(objOrdResp.TTOrderId))
                {
                    int SheruID = dicSheruIDvsUserID[objOrdResp.TTOrderId];
                    if (dic_1LOrders.ContainsKey(SheruID))
                    {
                        Order1Leg objOrder = dic_1LOrders[SheruID];
                        objOrder.ExchangeOrderID = objOrdResp.ExchangeOrderId;
                        objOrder.RMSMessage = "AmiBroker|Open";
                        // IsCancelAlertReceived is set on every matched Open reply. The exchange
                        // order id stored here is later used as ExchangeRefNumber when a cancel is
                        // built.
                        objOrder.IsCancelAlertReceived = true;
                        objOrder.OrderFlag = 1;
                        this.Order1LegResp(objOrder, 1);
                    }
                }
            }
            catch (Exception exe)
            {
                StrategyMasterLogger.Reference().LogError(StrategyMasterLogger.GetExceptionInfo(Constants.AppName), exe);
            }
        }

        private void RejectedOrder(OrderResp1Leg objOrdResp)
        {
            try
            {
                // A repeated rejection with the same key is ignored entirely, so the cancel prompt
                // is not shown twice for one reply.
                string key = string.Concat(objOrdResp.Ext1, "~", objOrdResp.OrderStatus, "~", objOrdResp.ScripCode);
                // The key is logged before the de-dup check, so repeats still leave a log line.
                LogInfo("RejectedOrder excg resp: " + key);
                if (!dicOrderExchResp1L.ContainsKey(key))
                {
                    dicOrderExchResp1L.Add(key, objOrdResp);
                    if (dicTTSheruIdvsSheruID1Leg.ContainsKey(objOrdResp.Ext1))
                    {
                        objOrdResp.TTOrderId = dicTTSheruIdvsSheruID1Leg[objOrdResp.Ext1];
                    }
                    if (dicSheruIDvsUserID.ContainsKey(objOrdResp.TTOrderId))
                    {
                        int SheruID = dicSheruIDvsUserID[objOrdResp.TTOrderId];
                        if (dic_1LOrders.ContainsKey(SheruID))
                        {
                            Order1Leg objOrder1Leg = dic_1LOrders[SheruID];
                            objOrder1Leg.ExchangeOrderID = objOrdResp.ExchangeOrderId;

                            // A leg with no strategy entry throws here, after ExchangeOrderID has
                            // already been stored, and no response is raised.
                            long StgID = ClsStrategyMctThread.Reference().dicUserIDvs1LStgyId[objOrder1Leg.SheruID];
                            SingleOrder stgOrder = ClsStrategyMctThread.Reference().dic1LegStgys[StgID];

                            StrategyMasterLogger.Reference().LogInfo(StgID + " Response from Algo");
                            // Only cancel legs react to an exchange rejection here. Other order
                            // types just have their exchange order id stored.
                            if (objOrder1Leg.OrderType == AmiBrokerConstants.OrderType.Cancel)
                            {
                                StrategyMasterLogger.Reference().LogInfo(StgID + " - Cancel response from Algo");
                                // With nothing outstanding, the rejected cancel is settled at once
                                // as status 4.
                                if (objOrder1Leg.ExistingQty > 0)
                                {
                                    StrategyMasterLogger.Reference().LogInfo(StgID + "Cancel Rejected RMS(Order is still Pending)  -  " + objOrder1Leg.ExistingQty);
                                    // Caps how many times the user is asked to cancel the pending
                                    // part. Once two attempts have been made, the order is
                                    // reported as status 4 directly.
                                    if (objOrder1Leg.NumberOfCancelTrials < 2)
                                    {
                                        // Uses the WPF application dispatcher when there is one,
                                        // so the message box runs on the UI thread, or its own
                                        // STA thread when no WPF application exists. Either way
                                        // the queue worker continues without waiting for the
                                        // user's answer.
                                        Action prompt = new Action(() =>
                                        {
                                            if (CustomMessageBox.CustomMessageBox.Show("Your Cancel order is Rejected by Risk Dept. because Order is still Pending. Do you want to Cancel only Pending Part??",
                                                "Pelralix AmiBroker Alert",
                                                CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo,
                                                CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question,
                                                CustomMessageBox.CustomMessageBox.SetButtonFocus.Second) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                                            {
                                                // Choosing Yes re-sends the same leg as a cancel
                                                // through the bulk path, sized to what is still
                                                // outstanding.
                                                objOrder1Leg.CancelQty = objOrder1Leg.ExistingQty;
                                                // The count goes up only when the user chooses Yes.
                                                // After two re-sends, a further rejection skips the
                                                // prompt.
                                                objOrder1Leg.NumberOfCancelTrials++;
                                                List<Order1Leg> newOrderList = new List<Order1Leg>();
                                                newOrderList.Add(objOrder1Leg);
                                                this.SendBulkOrder(newOrderList);
                                            }
                                            else
                                            {
                                                objOrder1Leg.OrderFlag = 4;
                                                this.Order1LegResp(objOrder1Leg, 4);
                                            }
                                        });
                                        ShowPrompt(prompt);
                                    }
                                    else
                                    {
                                        objOrder1Leg.OrderFlag = 4;
                                        this.Order1LegResp(objOrder1Leg, 4);
                                    }
                                }
                                else
                                {
                                    objOrder1Leg.OrderFlag = 4;
                                    this.Order1LegResp(objOrder1Leg, 4);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exe)
            {
                StrategyMasterLogger.Reference().LogError(StrategyMasterLogger.GetExceptionInfo(Constants.AppName), exe);
            }
        }

        private void FilledOrder(OrderResp1Leg objOrdResp)
        {
            try
            {
                // Filled replies are de-duplicated the same way as rejections, so the quantity
                // move below happens once per key.
                string key = string.Concat(objOrdResp.Ext1, "~", objOrdResp.OrderStatus, "~", objOrdResp.ScripCode);
                LogInfo("Filled order excg resp key: " + key);
                // A second Filled reply with the same key changes nothing, even if quantities
                // changed in between.
                if (!dicOrderExchResp1L.ContainsKey(key))
                {
                    dicOrderExchResp1L.Add(key, objOrdResp);
                    if (dicTTSheruIdvsSheruID1Leg.ContainsKey(objOrdResp.Ext1))
                    {
                        objOrdResp.TTOrderId = dicTTSheruIdvsSheruID1Leg[objOrdResp.Ext1];
                    }

                    if (dicSheruIDvsUserID.ContainsKey(objOrdResp.TTOrderId))
                    {
                        int SheruID = dicSheruIDvsUserID[objOrdResp.TTOrderId];
                        if (dic_1LOrders.ContainsKey(SheruID))
                        {
                            Order1Leg objOrder = dic_1LOrders[SheruID];
                            // Whatever was still outstanding is moved into PendingQty and
                            // ExistingQty is cleared. Status 3 is raised only when units minus
                            // filled equals that pending amount.
                            objOrder.PendingQty = objOrder.ExistingQty;
                            // The exchange order id is stored even when the status 3 condition
                            // below fails and no event is raised.
                            objOrder.ExchangeOrderID = objOrdResp.ExchangeOrderId;
                            objOrder.ExistingQty = 0;
                            objOrder.RMSMessage = "AmiBroker|Filled";
                            objOrder.OrderFlag = 3;
                            // For example, with Units 100 and FilledQty 40, status 3 is raised
                            // only if PendingQty is 60.
                            if (objOrder.Units - objOrder.FilledQty == objOrder.PendingQty)
                                this.Order1LegResp(objOrder, 3);
                        }
                    }
                }

            }
            catch (Exception exe)
            {
                StrategyMasterLogger.Reference().LogError(StrategyMasterLogger.GetExceptionInfo(Constants.AppName), exe);
            }
        }

        /// <summary>
        /// Builds a terminal order for new and square-off legs. Any exception is logged and the
        /// partly filled object is still returned.
        /// </summary>
        private OrderInfo MapOrderInfo(Order1Leg objOrder)
        {
            OrderInfo newOrder = new OrderInfo();

            try
            {
                // The order date is the connection's date, server time and time zone strings
                // joined with no separator.
                newOrder.OrderDate = Globals.Reference().DictKeys_DateTime(AmiBrokerConstants.amis1ConnectionId) +
                                     Globals.Reference().DictKeys_ServerTime(AmiBrokerConstants.amis1ConnectionId) +
                                     Globals.Reference().DictKeys_TimeZone(AmiBrokerConstants.amis1ConnectionId);
                newOrder.ClientCode = Globals.Reference().DictKeys_ClientCode(AmiBrokerConstants.amis1ConnectionId);
                newOrder.Token = Globals.Reference().DictKeys_HostId(AmiBrokerConstants.amis1ConnectionId);
                newOrder.BranchCode = Globals.Reference().BranchCode;
                newOrder.DealingUserCode = "";
                newOrder.SubProduct = Constants.SubProduct.Equity;
                newOrder.ProductType = "0";
                newOrder.OrderFlag = "0";
                newOrder.ClientType = "0";
                newOrder.ClientStatus = "0";
                newOrder.AccountType = "0";
                newOrder.ProClient = "0";
                newOrder.TradedBy = GlobalConstants.TradingLocation.Single;
                newOrder.TradeType = Constants.OrderTradeType.Algo;
                // ExchangeCode drives the switch below, while the leg's separate Exchange field
                // only supplies ScripGroup and CommodityName text.
                newOrder.Exchange = objOrder.ExchangeCode;

                // Intraday legs switch Margin or MarginPlus to MarginIntraday and Cash to
                // CashIntraday. Non-intraday sell-against-margin legs switch Margin to MarginPlus.
                // Every other trade type passes through unchanged.
                if (objOrder.SellAgainstMargin)
                {
                    if (objOrder.IsIntraday)
                        newOrder.ProcessTradeType = (objOrder.TradeType == Constants.OrderTradeType.Margin || objOrder.TradeType == Constants.OrderTradeType.MarginPlus)
                            ? Constants.OrderTradeType.MarginIntraday
                            : (objOrder.TradeType == Constants.OrderTradeType.Cash ? Constants.OrderTradeType.CashIntraday : objOrder.TradeType);
                    else
                        newOrder.ProcessTradeType = (objOrder.TradeType == Constants.OrderTradeType.Margin) ? Constants.OrderTradeType.MarginPlus : objOrder.TradeType;
                }
                else if (objOrder.IsIntraday)
                    newOrder.ProcessTradeType = (objOrder.TradeType == Constants.OrderTradeType.Margin || objOrder.TradeType == Constants.OrderTradeType.MarginPlus)
                        ? Constants.OrderTradeType.MarginIntraday
                        : (objOrder.TradeType == Constants.OrderTradeType.Cash ? Constants.OrderTradeType.CashIntraday : objOrder.TradeType);
                else
                    newOrder.ProcessTradeType = objOrder.TradeType;

                // A zero price is sent as a market order. Any other price is sent as a limit at
                // that price.
                if (objOrder.Price == 0)
                    newOrder.PriceType = Constants.OrderPriceType.MarketBuySell;
                else
                    newOrder.PriceType = Constants.OrderPriceType.Normal;

                switch (newOrder.Exchange)
                {
                    case GlobalConstants.Exchange.NSEEQ:
                    case GlobalConstants.Exchange.BSEEQ:
                        // Equity legs send the leg's ScripName as it is. Only these two exchanges
                        // set Instrument.
                        newOrder.InstrumentIdentifier = objOrder.ScripName;
                        newOrder.Instrument = GlobalConstants.Instrument.EQUITY;
                        newOrder.ScripGroup = objOrder.Exchange.ToString();
                        break;
                    case GlobalConstants.Exchange.NSEDER:
                        {
                            // Derivative, commodity and currency names come from the scrip master,
                            // and the name is written back onto the leg as well.
                            DerScripMaster objUplFnONse = (DerScripMaster)ScripMasterBL.GetScrip(ScripMasterBL.GetExchange(objOrder.ExchangeCode), objOrder.ScripCode.ToString());
                            objOrder.ScripName = objUplFnONse.ScripName;
                            newOrder.InstrumentIdentifier = objOrder.ScripName;
                            newOrder.ScripGroup = objOrder.Exchange.ToString();
                        }
                        break;
                    case GlobalConstants.Exchange.BSEDER:
                        {
                            DerScripMaster objUplFnOBse = (DerScripMaster)ScripMasterBL.GetScrip(ScripMasterBL.GetExchange(objOrder.ExchangeCode), objOrder.ScripCode.ToString());
                            objOrder.ScripName = objUplFnOBse.ScripName;
                            newOrder.InstrumentIdentifier = objOrder.ScripName;
                            newOrder.ScripGroup = objOrder.Exchange.ToString();
                        }
                        break;
                    case GlobalConstants.Exchange.NSECOM:
                    case GlobalConstants.Exchange.BSECOM:
                        {
                            CommScripMaster objCommScrip = (CommScripMaster)ScripMasterBL.GetScrip(ScripMasterBL.GetExchange(objOrder.ExchangeCode), objOrder.ScripCode.ToString());
                            objOrder.ScripName = objCommScrip.ScripName;
                            newOrder.InstrumentIdentifier = objOrder.ScripName;
                            newOrder.CommodityName = objOrder.Exchange.ToString();
                            newOrder.ScripGroup = objOrder.Exchange.ToString();
                        }
                        break;
                    case GlobalConstants.Exchange.NSECUR:
                        {
                            DerScripMaster objUplCurNse = (DerScripMaster)ScripMasterBL.GetScrip(ScripMasterBL.GetExchange(objOrder.ExchangeCode), objOrder.ScripCode.ToString());
                            objOrder.ScripName = objUplCurNse.ScripName;
                            newOrder.InstrumentIdentifier = objOrder.ScripName;
                            newOrder.ScripGroup = objOrder.Exchange.ToString();
                        }
                        break;
                    case GlobalConstants.Exchange.BSECUR:
                        {
                            DerScripMaster objUplCurBse = (DerScripMaster)ScripMasterBL.GetScrip(ScripMasterBL.GetExchange(objOrder.ExchangeCode), objOrder.ScripCode.ToString());
                            objOrder.ScripName = objUplCurBse.ScripName;
                            newOrder.InstrumentIdentifier = objOrder.ScripName;
                            newOrder.ScripGroup = objOrder.Exchange.ToString();
                        }
                        break;
                }

                // An exchange not listed in the switch leaves InstrumentIdentifier and ScripGroup
                // unset, but the scrip code is still filled.
                newOrder.ScripCode = objOrder.ScripCode.ToString();
                // NSE currency prices are sent scaled by 100 and rounded to 4 places. For example,
                // 74.1234 is sent as 7412.34. A zero price is sent as "0". Other exchanges are
                // rounded to 2 places.
                if (newOrder.Exchange == GlobalConstants.Exchange.NSECUR)
                {
                    newOrder.RateValue = (objOrder.Price != 0) ? Math.Round(objOrder.Price * 100f, 4).ToString() : "0";
                    newOrder.TriggerPrice = (objOrder.TriggerPrice != 0) ? Math.Round(objOrder.TriggerPrice * 100f, 4).ToString() : "0";
                }
                else
                {
                    newOrder.RateValue = Math.Round(objOrder.Price, 2).ToString();
                    newOrder.TriggerPrice = Math.Round(objOrder.TriggerPrice, 2).ToString();
                }

                newOrder.DisclosedQty = 0;
                // New and square-off orders always ask for the full Units, whatever has already
                // been filled.
                newOrder.Qty = objOrder.Units;
                // Placeholders for a fresh order: no order number, back-office number or traded
                // quantity yet, and an RMS reference of "NA".
                if (string.IsNullOrEmpty(newOrder.OrderNumber))
                    newOrder.OrderNumber = "0";
                if (string.IsNullOrEmpty(newOrder.BackOfficeNumber))
                    newOrder.BackOfficeNumber = "0";
                if (string.IsNullOrEmpty(newOrder.TradedQty))
                    newOrder.TradedQty = "0";
                if (string.IsNullOrEmpty(newOrder.RMSRefNumber))
                    newOrder.RMSRefNumber = "NA";
                // Risk-check replies are matched back through dicSheruIDvsUserID, which is keyed
                // by this same TTSheruID. The two must agree.
                newOrder.TTOrderID = objOrder.TTSheruID;
                newOrder.OrderRefType = Constants.OrderRefType.AmiBroker;
            }
            catch (Exception exe)
            {
                StrategyMasterLogger.Reference().LogError(StrategyMasterLogger.GetExceptionInfo(Constants.AppName), exe);
            }

            return newOrder;
        }

        /// <summary>
        /// Builds the cancel for an existing leg. The cancel must refer to the terminal order
        /// number, RMS reference and exchange order id stored on the leg from earlier replies.
        /// </summary>
        private OrderInfo MapCancelOrderInfo(Order1Leg objOrder)
        {
            OrderInfo newOrder = new OrderInfo();

            try
            {
                newOrder.OrderDate = Globals.Reference().DictKeys_DateTime(AmiBrokerConstants.amis1ConnectionId) +
                                     Globals.Reference().DictKeys_ServerTime(AmiBrokerConstants.amis1ConnectionId) +
                                     Globals.Reference().DictKeys_TimeZone(AmiBrokerConstants.amis1ConnectionId);
                newOrder.ClientCode = Globals.Reference().DictKeys_ClientCode(AmiBrokerConstants.amis1ConnectionId);
                newOrder.Token = Globals.Reference().DictKeys_HostId(AmiBrokerConstants.amis1ConnectionId);
                newOrder.BranchCode = Globals.Reference().BranchCode;
                newOrder.DealingUserCode = "";
                newOrder.SubProduct = Constants.SubProduct.Equity;
                newOrder.ProductType = "0";
                newOrder.OrderFlag = "0";
                newOrder.ClientType = "0";
                newOrder.ClientStatus = "0";
                newOrder.AccountType = "0";
                newOrder.ProClient = "0";
                newOrder.TradedBy = GlobalConstants.TradingLocation.Single;
                newOrder.TradeType = Constants.OrderTradeType.Algo;
                // The header fields match MapOrderInfo. The fields from the order number onwards
                // are what make this a cancel.
                newOrder.Exchange = objOrder.ExchangeCode;

                // Unlike new orders, sell-against-margin is not considered here; only the intraday
                // switch is applied.
                if (objOrder.IsIntraday)
                    newOrder.ProcessTradeType = (objOrder.TradeType == Constants.OrderTradeType.Margin || objOrder.TradeType == Constants.OrderTradeType.MarginPlus)
                        ? Constants.OrderTradeType.MarginIntraday
                        : (objOrder.TradeType == Constants.OrderTradeType.Cash ? Constants.OrderTradeType.CashIntraday : objOrder.TradeType);
                else
                    newOrder.ProcessTradeType = objOrder.TradeType;

                // Price type follows the leg's price, as for new orders. A zero-price leg cancels
                // as a market-type order.
                if (objOrder.Price == 0)
                    newOrder.PriceType = Constants.OrderPriceType.MarketBuySell;
                else
                    newOrder.PriceType = Constants.OrderPriceType.Normal;

                switch (newOrder.Exchange)
                {
                    case GlobalConstants.Exchange.NSEEQ:
                    case GlobalConstants.Exchange.BSEEQ:
                        newOrder.InstrumentIdentifier = objOrder.ScripName;
                        newOrder.Instrument = GlobalConstants.Instrument.EQUITY;
                        newOrder.ScripGroup = objOrder.Exchange.ToString();
                        break;
                    case GlobalConstants.Exchange.NSEDER:
                        {
                            DerScripMaster objUplFnONse = (DerScripMaster)ScripMasterBL.GetScrip(ScripMasterBL.GetExchange(objOrder.ExchangeCode), objOrder.ScripCode.ToString());
                            objOrder.ScripName = objUplFnONse.ScripName;
                            newOrder.InstrumentIdentifier = objOrder.ScripName;
                            newOrder.ScripGroup = objOrder.Exchange.ToString();
                        }
                        break;
                    case GlobalConstants.Exchange.BSEDER:
                        {
                            DerScripMaster objUplFnOBse = (DerScripMaster)ScripMasterBL.GetScrip(ScripMasterBL.GetExchange(objOrder.ExchangeCode), objOrder.ScripCode.ToString());
                            objOrder.ScripName = objUplFnOBse.ScripName;
                            newOrder.InstrumentIdentifier = objOrder.ScripName;
                            newOrder.ScripGroup = objOrder.Exchange.ToString();
                        }
                        break;
                    case GlobalConstants.Exchange.NSECOM:
                    case GlobalConstants.Exchange.BSECOM:
                        {
                            CommScripMaster objCommScrip = (CommScripMaster)ScripMasterBL.GetScrip(ScripMasterBL.GetExchange(objOrder.ExchangeCode), objOrder.ScripCode.ToString());
                            objOrder.ScripName = objCommScrip.ScripName;
                            newOrder.InstrumentIdentifier = objOrder.ScripName;
                            newOrder.CommodityName = objOrder.Exchange.ToString();
                            newOrder.ScripGroup = objOrder.Exchange.ToString();
                        }
                        break;
                    case GlobalConstants.Exchange.NSECUR:
                        {
                            DerScripMaster objUplCurNse = (DerScripMaster)ScripMasterBL.GetScrip(ScripMasterBL.GetExchange(objOrder.ExchangeCode), objOrder.ScripCode.ToString());
                            objOrder.ScripName = objUplCurNse.ScripName;
                            newOrder.InstrumentIdentifier = objOrder.ScripName;
                            newOrder.ScripGroup = objOrder.Exchange.ToString();
                        }
                        break;
                    case GlobalConstants.Exchange.BSECUR:
                        {
                            DerScripMaster objUplCurBse = (DerScripMaster)ScripMasterBL.GetScrip(ScripMasterBL.GetExchange(objOrder.ExchangeCode), objOrder.ScripCode.ToString());
                            objOrder.ScripName = objUplCurBse.ScripName;
                            newOrder.InstrumentIdentifier = objOrder.ScripName;
                            newOrder.ScripGroup = objOrder.Exchange.ToString();
                        }
                        break;
                }

                // The scrip name written back onto the leg above is the one later logged and
                // reported for this leg.
                newOrder.ScripCode = objOrder.ScripCode.ToString();
                if (newOrder.Exchange == GlobalConstants.Exchange.NSECUR)
                {
                    newOrder.RateValue = (objOrder.Price != 0) ? Math.Round(objOrder.Price * 100f, 4).ToString() : "0";
                    newOrder.TriggerPrice = (objOrder.TriggerPrice != 0) ? Math.Round(objOrder.TriggerPrice * 100f, 4).ToString() : "0";
                }
                else
                {
                    // Outside NSE currency, the price is sent unrounded and the trigger price as
                    // "0".
                    newOrder.RateValue = objOrder.Price.ToString();
                    newOrder.TriggerPrice = "0";
                }

                newOrder.DisclosedQty = 0;
                // Set to the filled quantity, so the empty-string fallbacks below apply only if
                // this turns out empty.
                newOrder.TradedQty = objOrder.FilledQty.ToString();
                // The quantity is the leg's full Units, not CancelQty.
                newOrder.Qty = objOrder.Units;
                // For BSE, the order number and RMS reference are taken from the part after '=' in
                // Ext1 and Ext2. Other exchanges use the stored values as they are.
                if (ScripMasterBL.GetExchange(objOrder.ExchangeCode) == GlobalConstants.Exchange.BSE)
                {
                    if (string.IsNullOrEmpty(newOrder.OrderNumber))
                        newOrder.OrderNumber = objOrder.Ext1.Split('=')[1];
                    if (string.IsNullOrEmpty(newOrder.BackOfficeNumber))
                        newOrder.BackOfficeNumber = "0";
                    if (string.IsNullOrEmpty(newOrder.TradedQty))
                        newOrder.TradedQty = objOrder.TradedQty.ToString();
                    if (string.IsNullOrEmpty(newOrder.RMSRefNumber))
                        newOrder.RMSRefNumber = objOrder.Ext2.Split('=')[1];
                }
                else
                {
                    if (string.IsNullOrEmpty(newOrder.OrderNumber))
                        newOrder.OrderNumber = objOrder.Ext1;
                    if (string.IsNullOrEmpty(newOrder.BackOfficeNumber))
                        newOrder.BackOfficeNumber = "0";
                    if (string.IsNullOrEmpty(newOrder.TradedQty))
                        newOrder.TradedQty = objOrder.TradedQty.ToString();
                    if (string.IsNullOrEmpty(newOrder.RMSRefNumber))
                        newOrder.RMSRefNumber = objOrder.Ext2;
                }
                newOrder.OrderType = Constants.OrderType.Cancel;
                // Comes from the exchange order id stored by open, rejected, filled or trade
                // replies. It is 0-like if none has arrived.
                newOrder.ExchangeRefNumber = objOrder.ExchangeOrderID.ToString();
                newOrder.TTOrderID = objOrder.TTSheruID;
                newOrder.OrderRefType = Constants.OrderRefType.AmiBroker;

            }
            catch (Exception exe)
            {
                StrategyMasterLogger.Reference().LogError(StrategyMasterLogger.GetExceptionInfo(Constants.AppName), exe);
            }

            return newOrder;
        }

        /// <summary>
        /// Returns null on failure. SendOrder then sends nothing.
        /// </summary>
        private string CreateTicketData(OrderInfo newOrder)
        {
            try
            {
                // The sub-product is read from the order's OrderSource. A failure there, or in
                // serialising, returns null.
                return Functions.Reference.OrderInfo_ToString(Convert.ToInt16(newOrder.OrderSource.SubProduct), newOrder);
            }
            catch (Exception exe)
            {
                StrategyMasterLogger.Reference().LogError(StrategyMasterLogger.GetExceptionInfo(Constants.AppName), exe);
                return null;
            }
        }

        private BulkOrderRequestCommodity CreateBulkTicketData(List<OrderInfo> MMTradeOrders)
        {
            try
            {
                // The sub-product of the first order is used for the whole bulk request. An empty
                // list throws here, and null is returned.
                short subProduct = Convert.ToInt16(MMTradeOrders[0].OrderSource.SubProduct);
                return Functions.Reference.BulkOrderRequest_ToString(subProduct, MMTradeOrders);
            }
            catch (Exception exe)
            {
                StrategyMasterLogger.Reference().LogError(StrategyMasterLogger.GetExceptionInfo(Constants.AppName), exe);
                return null;
            }
        }

        /// <summary>
        /// The strategy id is looked up first, so a leg with no strategy entry throws. The catch
        /// then logs an error instead of the leg's details.
        /// </summary>
        public void Log1LOrder(Order1Leg objOrder)
        {
            try
            {
                StringBuilder SB = new StringBuilder();
                SB.AppendLine(ClsStrategyMctThread.Reference().dicUserIDvs1LStgyId[objOrder.SheruID]
                + " , Sheru Id: " + objOrder.SheruID
                + " , ExchanageCode: " + objOrder.ExchangeCode
                + " , TradeSymbolCode: " + objOrder.TradeSymbolCode
                + " , ScripName: " + objOrder.ScripName
                + " , ScripCode: " + objOrder.ScripCode
                + " , Expiry: " + objOrder.Expiry
                + " , Product: " + objOrder.Product
                + " , UserID: " + objOrder.UserID
                + " , TradeType: " + objOrder.TradeType.ToString()
                + " , Exchange: " + objOrder.Exchange.ToString()
                + " , Units: " + objOrder.Units
                + " , Price: " + objOrder.Price
                + " , CoverAlgo: " + objOrder.CoverAlgo
                + " , TTSheruID: " + objOrder.TTSheruID
                + " , Ext1: " + objOrder.Ext1
                + " , Ext2: " + objOrder.Ext2
                + " , ExchangeOrderID: " + objOrder.ExchangeOrderID
                + " , ExistingQty: " + objOrder.ExistingQty
                + " , FilledQty: " + objOrder.FilledQty
                + " , FilledPrice: " + objOrder.FilledPrice
                + " , PendingQty: " + objOrder.PendingQty
                + " , OrderFlag: " + objOrder.OrderFlag
                + " , OrderType: " + objOrder.OrderType.ToString()
                + " , OptionType: " + objOrder.OptionType
                + " , IsCancelAlertReceived: " + objOrder.IsCancelAlertReceived
                + " , IsRMSRejected: " + objOrder.IsRMSRejected
                + " , IsCancelled: " + objOrder.IsCancelled
                + " , ErrorCode: " + objOrder.ErrorCode
                );
                LogInfo(SB.ToString());
            }
            catch (Exception exe)
            {
                StrategyMasterLogger.Reference().LogError(StrategyMasterLogger.GetExceptionInfo(Constants.AppName), exe);
            }
        }

        public void Log1LTTTrade(OrderTrade objTrade)
        {
            try
            {
                StringBuilder SB = new StringBuilder();
                // Resolves the strategy id through three maps. A missing key throws, and the line
                // is logged as an error instead.
                SB.AppendLine(ClsStrategyMctThread.Reference().dicUserIDvs1LStgyId[dicSheruIDvsUserID[dicTTSheruIdvsSheruID1Leg[objTrade.AlertID]]]
                + " , Sheru Id: " + objTrade.TTOrderId
                + " , AlertID: " + objTrade.AlertID
                + " , ExchangeOrderID: " + objTrade.ExchangeOrderId
                + " , ScripCode: " + objTrade.ScripCode
                + " , ScripExchangeCode: " + objTrade.ScripExchangeCode
                + " , TradeId: " + objTrade.TradeID
                + " , TradePrice: " + objTrade.TradePrice
                + " , TradeQty: " + objTrade.TradeQty
                + " , PendingQty: " + objTrade.PendingQty
                + " , TradedFor: " + objTrade.TradedFor
                );
                LogInfo(SB.ToString());
            }
            catch (Exception exe)
            {
                StrategyMasterLogger.Reference().LogError(StrategyMasterLogger.GetExceptionInfo(Constants.AppName), exe);
            }
        }

        public void LogOrderResp1Leg(OrderResp1Leg objOrdResp)
        {
            try
            {
                StringBuilder SB = new StringBuilder();
                // Uses the same translation as OpenOrder: Ext1 through dicTTSheruIdvsSheruID1Leg
                // when registered, otherwise the reply's own TTOrderId. A failed lookup is logged
                // as an error.
                SB.AppendLine(ClsStrategyMctThread.Reference().dicUserIDvs1LStgyId[dicSheruIDvsUserID[(dicTTSheruIdvsSheruID1Leg.ContainsKey(objOrdResp.Ext1)) ? dicTTSheruIdvsSheruID1Leg[objOrdResp.Ext1] : objOrdResp.TTOrderId]]
                + " , Sheru Id: " + objOrdResp.TTOrderId
                + " , Ext1: " + objOrdResp.Ext1
                + " , ExchangeOrderId: " + objOrdResp.ExchangeOrderId
                + " , RejectReason: " + objOrdResp.RejectReason
                + " , ScripExchangeCode: " + objOrdResp.ScripExchangeCode
                + " , ExchangeType: " + objOrdResp.ExchangeType
                + " , ScripName: " + objOrdResp.ScripName
                + " , ScripCode: " + objOrdResp.ScripCode
                + " , AlertID: " + objOrdResp.AlertID
                + " , BuySellIndicator: " + objOrdResp.BuySellIndicator
                + " , OrderQty: " + objOrdResp.OrderQty
                + " , DisclosedClientQty: " + objOrdResp.DisclosedClientQty
                + " , OrderPrice: " + objOrdResp.OrderPrice
                + " , PendingQty: " + objOrdResp.PendingQty
                + " , Ext2: " + objOrdResp.Ext2
                + " , Status: " + objOrdResp.Status
                + " , RMSMsgFlag: " + objOrdResp.RMSMsgFlag
                + " , OrderStatus: " + objOrdResp.OrderStatus
            );
                LogInfo(SB.ToString());
            }
            catch (Exception exe)
            {
                StrategyMasterLogger.Reference().LogError(StrategyMasterLogger.GetExceptionInfo(Constants.AppName), exe);
            }
        }

        public void LogOrderRMSResp1Leg(OrderRMSResp1Leg objOrder)
        {
            try
            {
                StringBuilder SB = new StringBuilder();
                // A TTSheruID missing from either map throws, and only the error is logged.
                SB.AppendLine(ClsStrategyMctThread.Reference().dicUserIDvs1LStgyId[dicSheruIDvsUserID[objOrder.TTSheruID]]
                + " , Sheru Id: " + objOrder.TTSheruID
                + " , TTOrderID: " + objOrder.TTOrderID
                + " , RejectReason: " + objOrder.RejectReason
                + " , Status: " + objOrder.Status
                + " , RMSMsgFlag: " + objOrder.RMSMsgFlag);

                LogInfo(SB.ToString());
            }
            catch (Exception exe)
            {
                StrategyMasterLogger.Reference().LogError(StrategyMasterLogger.GetExceptionInfo(Constants.AppName), exe);
            }
        }

        /// <summary>
        /// Reports each leg as fully filled at its own price and units. The strategy's blocked
        /// quantity moves to pending, but only when the leg maps to a strategy.
        /// </summary>
        internal void UpdateOnCancellation(List<Order1Leg> objOrders)
        {
            try
            {
                foreach (var item in objOrders)
                {
                    // Legs with no strategy entry skip the strategy quantity move but are still
                    // reported as filled below.
                    if (ClsStrategyMctThread.Reference().dicUserIDvs1LStgyId.ContainsKey(item.SheruID))
                    {
                        // Each of these two lines resolves the strategy through
                        // dicUserIDvs1LStgyId and dic1LegStgys, moving Units from BlockedQty to
                        // PendingQty.
                        ClsStrategyMctThread.Reference().dic1LegStgys[ClsStrategyMctThread.Reference().dicUserIDvs1LStgyId[item.SheruID]].BlockedQty -= item.Units;
                        ClsStrategyMctThread.Reference().dic1LegStgys[ClsStrategyMctThread.Reference().dicUserIDvs1LStgyId[item.SheruID]].PendingQty += item.Units;
                    }
                    // Fill prices here are scaled by 10000 for NSE currency and by 100 elsewhere.
                    // For example, 74.5 becomes 745000 or 7450.
                    if (item.ExchangeCode == GlobalConstants.Exchange.NSECUR)
                        item.FilledPrice = item.Price * 10000f;
                    else
                        item.FilledPrice = item.Price * 100f;
                    // FilledQty grows by the full Units even if part was already filled, and
                    // ExistingQty is left unchanged.
                    item.FilledQty = item.FilledQty + item.Units;
                    item.RMSMessage = "Filled";
                    item.NewFilledQty = item.Units;
                    if (item.ExchangeCode == GlobalConstants.Exchange.NSECUR)
                        item.NewFilledPrc = item.Price * 10000f;
                    else
                        item.NewFilledPrc = item.Price * 100f;
                    item.OrderFlag = 2;
                    // Raised on the caller's thread. This method does not take _orderSync or the
                    // leg lock.
                    Order1LegResp(item, 2);
                }
            }
            catch (Exception exe)
            {
                StrategyMasterLogger.Reference().LogError(StrategyMasterLogger.GetExceptionInfo(Constants.AppName), exe);
            }
        }

        /// <summary>
        /// Single consumer of bulk lists. A list that fails to serialise is dropped without being
        /// raised.
        /// </summary>
        private void ProcessScripWiseOrders()
        {
            while (true)
            {
                try
                {
                    // Each list taken here is serialised and raised whole, in the order
                    // SendBulkOrder queued the lists.
                    List<OrderInfo> scripWiseOrderList = scripWiseOrdersQue.Dequeue();
                    // Uses the first order's sub-product for the whole list. A list that fails
                    // here yields null and is dropped after the error is logged.
                    BulkOrderRequestCommodity bulkOrder = CreateBulkTicketData(scripWiseOrderList);

                    if (bulkOrder != null)
                    {
                        RaiseBulkOrderHandler(bulkOrder);
                    }
                }
                catch (Exception exe)
                {
                    StrategyMasterLogger.Reference().LogError(StrategyMasterLogger.GetExceptionInfo(Constants.AppName), exe);
                }
            }
        }
    }
}
