using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using DevExpress.Xpf.Grid;
using System.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using System.Reflection;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.TradeTigerLayer;

namespace Pelralix.TradeTiger.StrategySetting
{
    public partial class ProcessOrder
    {
        /// <summary>
        /// Stops any running consumer first so that at most one ProcessAll thread drains the queue
        /// at a time.
        /// </summary>
        public void StartThreads()
        {
            try
            {
                StopThreads();
                StartThread(ref this.threadProcessAll, "threadProcessAll");
            }
            catch (Exception ex) { Global.ErrorLogger.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex); }
        }

        /// <summary>
        /// Only "threadProcessAll" creates a thread. Any other name leaves objThrd unchanged, so an
        /// existing thread passed in would be renamed and started again.
        /// </summary>
        private void StartThread(ref Thread objThrd, string msg)
        {
            try
            {
                switch (msg)
                {
                    case "threadProcessAll":
                        objThrd = new Thread(this.ProcessAll);
                        break;
                    default:
                        break;
                }
                if (objThrd != null)
                {
                    objThrd.Name = msg;
                    // Background, so this endless loop does not keep the process alive on
                    // shutdown.
                    objThrd.IsBackground = true;
                    objThrd.Start();
                }
            }
            catch (Exception ex)
            {
                Global.ErrorLogger.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// The order is registered in both dictionaries before it is sent, so a response can be
        /// matched back to it. If OriginalOrderId or the new SheruID is already a key, Add throws
        /// and nothing is sent.
        /// </summary>
        public void SendNewOrder(Order1Leg objOrder)
        {
            try
            {
                // Both branches do the same bookkeeping and differ only in the send call.
                // GetRecalType is evaluated again for Rescount.
                if (IsSquareOffOrder(objOrder) && (GetRecalType(objOrder) > 0))
                {
                    SetSheruID(objOrder, GetSheruOrderID());
                    objOrder.Rescount = GetRecalType(objOrder);
                    dicOrders1LegsChanged.Add(objOrder.SheruId, objOrder);
                    dicSheruIDvsUserID.Add(objOrder.OriginalOrderId, objOrder.SheruId);

                    SendSquareoffOrder(objOrder);
                }
                else
                {
                    SetSheruID(objOrder, GetSheruOrderID());
                    objOrder.Rescount = GetRecalType(objOrder);
                    dicOrders1LegsChanged.Add(objOrder.SheruId, objOrder);
                    dicSheruIDvsUserID.Add(objOrder.OriginalOrderId, objOrder.SheruId);

                    SendNormalOrder(objOrder);
                }
            }
            catch (Exception ex) { Global.ErrorLogger.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex); }

        }

        private void SendSquareoffOrder(Order1Leg objOrder)
        {
            try
            {

            }
            catch (Exception ex) { Global.ErrorLogger.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex); }
        }

        /// <summary>
        /// An empty or null message string is not sent. No error is raised in that case.
        /// </summary>
        private void SendNormalOrder(Order1Leg objOrder)
        {
            try
            {
                OrderInfo objOrderInfo = new OrderInfo();
                objOrderInfo = GetNormal1lCMessage(objOrder);

                string strMessage = GetString(objOrderInfo);

                if (!strMessage.IsNullOrEmpty())
                {
                    RaiseOrderHandler(strMessage);
                }
            }
            catch (Exception ex) { Global.ErrorLogger.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex); }
        }

        public void SendModifyOrder(Order1Leg objOrder)
        {
            try
            {
                SendModifyOrderNormal(objOrder);
            }
            catch (Exception ex) { Global.ErrorLogger.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex); }

        }

        public void SendModifyOrderIOC(Order1Leg objOrder)
        {
            try
            {
                SendModifyOrderNormalIOC(objOrder);
            }
            catch (Exception ex) { Global.ErrorLogger.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex); }

        }

        private void SendModifyOrderNormal(Order1Leg objOrder)
        {
            try
            {
                OrderInfo objOrderInfo = new OrderInfo();
                objOrderInfo = GetMessageModify(objOrder);

                string strMessage = GetString(objOrderInfo);

                if (!strMessage.IsNullOrEmpty())
                {
                    RaiseOrderHandler(strMessage);
                }
            }
            catch (Exception ex) { Global.ErrorLogger.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex); }
        }

        private void SendModifyOrderNormalIOC(Order1Leg objOrder)
        {
            try
            {
                OrderInfo objOrderInfo = new OrderInfo();
                objOrderInfo = GetMessageModifyIOC(objOrder);

                string strMessage = GetString(objOrderInfo);

                if (!strMessage.IsNullOrEmpty())
                {
                    RaiseOrderHandler(strMessage);
                }
            }
            catch (Exception ex) { Global.ErrorLogger.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex); }
        }

        public void SendCancelOrder(Order1Leg objOrder)
        {
            try
            {
                SendCancelOrderNormal(objOrder);
            }
            catch (Exception ex) { Global.ErrorLogger.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex); }

        }
       
        private void SendCancelOrderNormal(Order1Leg objOrder)
        {
            try
            {
                OrderInfo objOrderInfo = new OrderInfo();
                objOrderInfo = GetMessageCancel(objOrder);

                string strMessage = GetString(objOrderInfo);

                if (!strMessage.IsNullOrEmpty())
                {
                    RaiseOrderHandler(strMessage);
                }
            }
            catch (Exception ex) { Global.ErrorLogger.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex); }
        }

        /// <summary>
        /// Values of Get2lRecalType other than 1 to 4 fall through, and nothing is registered or
        /// sent.
        /// </summary>
        public void SendNew2LOrder(Order2Leg objOrder)
        {
            try
            {
                switch (Get2lRecalType(objOrder))
                {
                    case 1:
                        Send2lNormalOrder(objOrder);
                        break;
                    case 2:
                        Send2lRecalOrder(objOrder);
                        break;
                    case 3:
                        Send2lSquareOrder_Sell(objOrder);
                        break;
                    case 4:
                        Send2lSquareOrder_Buy(objOrder);
                        break;
                }
            }
            catch (Exception ex) { Global.ErrorLogger.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex); }
        }

        private void Send2lNormalOrder(Order2Leg objOrder1)
        {

        }

        private void Send2lRecalOrder(Order2Leg objOrder1)
        {

        }

        /// <summary>
        /// Registration order matters here. The parent order goes in under its own SheruID and the
        /// DFS under its new OrderSheruID, and both happen before the send. A duplicate in any Add
        /// aborts the send.
        /// </summary>
        private void Send2lSquareOrder_Sell(Order2Leg objOrder1)
        {
            try
            {
                DFS objDFS = new DFS(objOrder1);
                objDFS.StrGUID = GetStrGUIDActv(objOrder1);

                objOrder1.ActvVersion = 1;
                objDFS.MessageType = GlobalVariables.BTSLVF2LBTREVERSE1;
                objDFS.OrderSheruID = GetSheruOrderID();
                // Z tags this leg for later handling. The buy path uses 400 and 401 instead.
                objDFS.Z = 211;
                dicOrders2LegsChanged.Add(objOrder1.SheruID, objOrder1);
                dicDFSc1.Add(objDFS.OrderSheruID, objDFS);
                dicSheruIDvsUserID.Add(objDFS.OrderSheruID, objDFS.SheruID);

                EFS objEFS = new EFS();
                objEFS.Tt_SheruID = objOrder1.SheruID;
                objEFS.L2_SGUID1 = GetStrGUIDActv(objOrder1);                 
                objEFS.L2_GUID = GetStrGUIDActv(objOrder1);
                objEFS.L1_RecLevel++;
                // Only one EFS is kept per parent SheruID, so reversing the same parent a second
                // time throws here.
                dicEFSc2.Add(objOrder1.SheruID, objEFS);
                LogInfo("Sending 2L Actv from EF: " + objOrder1.SheruID + "," + objDFS.OrderSheruID);

                OrderInfo objOrderInfo = new OrderInfo();
                objOrderInfo = Get1l2lMessage(objDFS, 1);
                string strMessage = GetString(objOrderInfo);

                // The order is created locally before the message goes out, so a fast exchange
                // response finds it.
                CreateOrderNOW(objDFS);

                if (!strMessage.IsNullOrEmpty())
                {
                    RaiseOrderHandler(strMessage);
                }
            }
            catch (Exception ex) { Global.ErrorLogger.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex); }
        }

        /// <summary>
        /// Each of the two legs gets its own DFS and its own OrderSheruID. Both map back to the
        /// same parent through dicSheruIDvsUserID.
        /// </summary>
        private void Send2lSquareOrder_Buy(Order2Leg objOrder1)
        {
            try
            {
                List<OrderInfo> lstOrderInfo = new List<OrderInfo>();
                DFS objDFS = new DFS(objOrder1);
                objDFS.StrGUID = GetStrGUIDActv(objOrder1);
                objOrder1.ActvVersion = 1;

                objDFS.MessageType = GlobalVariables.BTSLVF2LBTREVERSE;
                objDFS.OrderSheruID = GetSheruOrderID();
                objDFS.Z = 400;
                dicOrders2LegsChanged.Add(objOrder1.SheruID, objOrder1);
                dicDFSc1.Add(objDFS.OrderSheruID, objDFS);
                dicSheruIDvsUserID.Add(objDFS.OrderSheruID, objDFS.SheruID);

                EFS objEFS = new EFS();
                objEFS.Tt_SheruID = objOrder1.SheruID;
                objEFS.L2_SGUID1 = GetStrGUIDActv(objOrder1);
                objEFS.L2_GUID = GetStrGUIDActv(objOrder1);
                // The first leg is counted on L1 and the second on L2. Each level is raised once
                // per call from its starting value.
                objEFS.L1_RecLevel++;

                CreateOrderNOW(objDFS);
                string strMessage;
                lstOrderInfo.Add(Get1l2lMessage(objDFS, 1));

                objEFS.L2_SGUID2 = GetStrGUIDHdgg(objOrder1);
                objEFS.L2_RecLevel++;
                // Added only after L2_SGUID2 is set, so the stored EFS carries both leg GUIDs.
                dicEFSc2.Add(objOrder1.SheruID, objEFS);

                DFS objDFS1 = new DFS(objOrder1);
                objDFS1.StrGUID = GetStrGUIDHdgg(objOrder1);
                objOrder1.HdggVersion = 1;
                objDFS1.OrderSheruID = GetSheruOrderID();
                objDFS1.MessageType = GlobalVariables.BTSLVFMessageType913;
                objDFS1.Z = 401;

                dicDFSc1.Add(objDFS1.OrderSheruID, objDFS1);
                dicSheruIDvsUserID.Add(objDFS1.OrderSheruID, objDFS1.SheruID);

                // The indexer throws when the parent has no strategy entry. That happens after the
                // first leg is created and before the second, so no message is sent.
                LogInfo("Sending recalling 1 CM: " + Helpers.HelperSettings.Reference.dicUserIDvs2LStgyId[objOrder1.SheruID].ToString() + " - " + objOrder1.SheruID + "," + objDFS.OrderSheruID);
                CreateOrderNOW(objDFS1);
                OrderInfo objOrderInfo1 = new OrderInfo();
                objOrderInfo1 = Get1l2lMessage(objDFS1, 2);
                lstOrderInfo.Add(objOrderInfo1);

                strMessage = string.Empty;
                // When both legs share NB6, they go out as one combined two-leg message. Otherwise
                // they go as two separate single messages, first leg first.
                if (lstOrderInfo[0].NB6 == lstOrderInfo[1].NB6)
                {
                    strMessage = GetString2L(lstOrderInfo);
                    if (!strMessage.IsNullOrEmpty())
                        RaiseOrderHandler(strMessage);
                }
                else
                {
                    strMessage = GetString(lstOrderInfo[0]);
                    if (!strMessage.IsNullOrEmpty())
                        RaiseOrderHandler(strMessage);

                    strMessage = GetString(lstOrderInfo[1]);
                    if (!strMessage.IsNullOrEmpty())
                        RaiseOrderHandler(strMessage);
                }
            }
            catch (Exception ex)
            {
                Global.ErrorLogger.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Field positions are fixed for the cash layout: ref 13, order id 14, side 19, price 22,
        /// qty 27, disclosed 21, token 32. An array that is too short or a number that fails to
        /// parse throws, and the response is dropped after logging.
        /// </summary>
        public void SendBBExchConfirmation(string[] inData, int OrderStatus)
        {
            try
            {
                LogInfo("In SendBBExchConfirmation : " + inData[13]);
                OrderResp1Leg LocalInfo = new OrderResp1Leg();
                LocalInfo.ExchRefNo = inData[13];

                // For status 3 the order id field is not read, so ExchID keeps its default.
                if (OrderStatus != 3)
                    LocalInfo.ExchID = Convert.ToInt64(inData[14]);

                LocalInfo.ErrMsg = inData[9];
                LocalInfo.CompletionTime = inData[16];
                LocalInfo.AverageRate = inData[18];
                // Only the exact, case-sensitive text "Buy" maps to 1. Every other value becomes
                // 2.
                LocalInfo.BuySellIndicator = inData[19] == "Buy" ? 1 : 2; 
                LocalInfo.Price = Convert.ToInt32(inData[22]);
                LocalInfo.Qty = Convert.ToInt32(inData[27]);
                LocalInfo.DisclosedQty = Convert.ToInt32(inData[21]);
                LocalInfo.Token = Convert.ToInt32(inData[32]);

                LocalInfo.MKT = "CM";
                LocalInfo.OrderStatus = OrderStatus;


                CObject temp1 = new CObject();
                temp1.type = Constants.objecttype.Order;
                temp1.Order = LocalInfo;

                OrderResp(temp1);


            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(this, ex, "");
            }
        }

        public void SendBBExchTrade(string[] inData)
        {
            try
            {
                LogInfo("In SendBBExchTrade : " + inData[13]);
                OrderTrade temp = new OrderTrade();
                // Trades from this source are always tagged with message type 9.
                temp.TrdMsgType = 9;

                temp.ExchRefNo = inData[13];
                temp.ExchOrderId = Convert.ToInt64(inData[14]);

                temp.BuySell = (inData[19] == "Buy") == true ? 1 : 2;
                temp.FillPrice = Convert.ToInt32(inData[28]);
                temp.FillQty = Convert.ToInt32(inData[27]);
                temp.Price = Convert.ToInt32(inData[22]);
                temp.Qty = Convert.ToInt32(inData[21]);

                CObject temp1 = new CObject();
                temp1.type = Constants.objecttype.Trade;
                temp1.Trade = temp;

                OrderResp(temp1);

            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(this, ex, "");
            }
        }

        /// <summary>
        /// This layout differs from cash: order id 16, side 25 as a number, token 15. MKT is still
        /// set to "CM".
        /// </summary>
        public void SendBBExchConfirmationFO(string[] inData, int OrderStatus)
        {
            try
            {
                OrderResp1Leg LocalInfo = new OrderResp1Leg();
                LocalInfo.ExchRefNo = inData[13];
                if (OrderStatus != 3)
                    LocalInfo.ExchID = Convert.ToInt64(inData[16]);

                LocalInfo.ErrMsg = inData[9];

                LocalInfo.AverageRate = inData[21];

                LocalInfo.TotalQty = Convert.ToInt32(inData[19]);
                // Side must already be numeric here. Text such as "Buy" throws and drops the
                // confirmation.
                LocalInfo.BuySellIndicator = Convert.ToInt32(inData[25]);
                LocalInfo.Token = Convert.ToInt32(inData[15]);

                LocalInfo.MKT = "CM";
                LocalInfo.OrderStatus = OrderStatus;


                CObject temp1 = new CObject();
                temp1.type = Constants.objecttype.Order;
                temp1.Order = LocalInfo;

                OrderResp(temp1);

            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(this, ex, "");
            }
        }

        public void SendBBExchTradeFO(string[] inData)
        {
            try
            {
                LogInfo("In SendBBExchTradeFO : " + inData[13]);
                OrderTrade temp = new OrderTrade();
                temp.TrdMsgType = 9;


                temp.ExchRefNo = inData[13];
                temp.ExchOrderId = Convert.ToInt64(inData[16]);
                temp.FillPrice = Convert.ToInt32(inData[23]);
                temp.FillQty = Convert.ToInt32(inData[25]);
                temp.Price = Convert.ToInt32(inData[24]);
                temp.Qty = Convert.ToInt32(inData[21]);

                // The derivatives trade side accepts either "Buy" or "1" as buy. Anything else is
                // sell.
                if ((inData[19] == "Buy") || (inData[19] == "1"))
                    temp.BuySell = 1;
                else
                    temp.BuySell = 2;

                CObject temp1 = new CObject();
                temp1.type = Constants.objecttype.Trade;
                temp1.Trade = temp;

                OrderResp(temp1);

            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(this, ex, "");
            }
        }

        /// <summary>
        /// The loop never exits on its own. A failure on one item is logged and the loop moves on
        /// to the next, so one bad response does not stop processing.
        /// </summary>
        public void ProcessAll()
        {
            while (true)
            {
                try
                {
                    CObject objResp = qObjectsResp.Dequeue();
                    switch (objResp.type)
                    {
                        case Constants.objecttype.Order:
                            // The order is processed before the update call, and RMS confirmations
                            // follow the same order. Types not listed are dequeued and ignored.
                            ProcessOrderResponse(objResp.Order);
                            UpdateOrderResponse(objResp.Order);
                            break;
                        case Constants.objecttype.SpreadOrder:
                            LogInfo("Processing spread order response");
                            ProcessSpreadOrderResponse(objResp.SpreadOrder);
                            break;
                        case Constants.objecttype.Trade:
                            ProcessTradeResponse(objResp.Trade);
                            break;
                        case Constants.objecttype.RMSConf:
                            ProcessRMSResponse(objResp.RMSConf);
                            UpdateRMSConfirmation(objResp.RMSConf);
                            break;
                    }
                }
                catch (Exception ex) { Global.ErrorLogger.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex); }
            }
        }
    }
}
