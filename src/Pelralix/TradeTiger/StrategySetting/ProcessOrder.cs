/*
 * Holds shared order-handling state for the trading layer: a static time-based trade id seed, a
 * static instance reference, events for exceptions, info, order messages and one- and two-leg
 * order responses, and lookup dictionaries keyed by order ids. Incoming response objects are
 * placed on an internal queue by OrderResp rather than being handled on the caller's thread. Order
 * ids come from an atomic counter, and StopThreads aborts and clears the worker thread field.
 */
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
        public static long TradeOrderid;
        public static ProcessOrder objProcessOrder;

        public ProcessOrder()
        {
            
        }
        
        static ProcessOrder()
        {
            // "yyy" prints the year with at least three digits, so a four-digit year gives a
            // 14-digit number of year, month, day, hour, minute and second, which fits easily in a
            // long.
            TradeOrderid = Convert.ToInt64(DateTime.Now.ToString("yyyMMddHHmmss"));
            // Reference returns this field, so it yields null until the field is assigned.
            objProcessOrder = null;
            
        }
        public static ProcessOrder Reference
        {
            get
            {
                return objProcessOrder;
            }
        }

        #region Events/Dlegates
        public event OnExceptionHandler OnException;
        public event OnInfoHandler Oninfo;
        public event OnOrderHandler OnOrder;
       
        /// <summary>
        /// Each raise method checks for subscribers first, so with no handler attached the call
        /// does nothing instead of throwing.
        /// </summary>
        public void RaiseOrderHandler(string Msg)
        {
            if (OnOrder != null)
                OnOrder(Msg);
        }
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

        Dictionary<int, Order1Leg> dicOrders1LegsChanged = new Dictionary<int, Order1Leg>();
        public Dictionary<int, int> dicSheruIDvsUserID = new Dictionary<int, int>();
        public Dictionary<string, int> dicTTSheruIdvsSheruID1Leg=new Dictionary<string,int>();
        public event Order1LegRespHandler Order1LResponse;
        public void Order1LegResp(Order1Leg objOrder, int OrderRespFlag)
        {
            if (Order1LResponse != null)
                Order1LResponse(objOrder, OrderRespFlag);
        }
        public event Order2LegRespHandler Order2LResponse;
        Dictionary<int, Order2Leg> dicOrders2LegsChanged = new Dictionary<int, Order2Leg>();
        Dictionary<int, DFS> dicDFSc1 = new Dictionary<int, DFS>();
        Dictionary<int, EFS> dicEFSc2 = new Dictionary<int, EFS>();
        public Dictionary<string, int> dicTTSheruIDvsSheruID2L = new Dictionary<string, int>();
        public Dictionary<int, OrderTrade> dicTradeDetails = new Dictionary<int, OrderTrade>();
        public Dictionary<int, List<int>> dicTTSheruIdvFillNumbers = new Dictionary<int, List<int>>();
        public Dictionary<string, OrderResp1Leg> dicOrderExchResp1L = new Dictionary<string, OrderResp1Leg>();
        public void Order2LegResp(Order2Leg objOrder, int OrderRespFlag)
        {
            if (Order2LResponse != null)
                Order2LResponse(objOrder, OrderRespFlag);
        }
        #endregion

        #region Variables
        /// <summary>
        /// Receives every object passed to OrderResp.
        /// </summary>
        CQueue<CObject> qObjectsResp = new CQueue<CObject>();
        Thread threadProcessAll = null;

        /// <summary>
        /// Starts at 1 and GetSheruOrderID increments it before returning, so the first id handed
        /// out is 2.
        /// </summary>
        private int sheruOrderid = 1;
       
        #endregion
        #region Threads Start
        
        #endregion
        #region Thread Stop
        private void StopThreads()
        {
            try
            {
                StopThread(ref this.threadProcessAll);

            }
            catch (Exception ex) { Global.ErrorLogger.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex); }
        }
        /// <summary>
        /// Taking the thread by ref lets the finally block null the caller's field itself, so the
        /// field is cleared even when Abort throws and that exception is logged.
        /// </summary>
        private void StopThread(ref Thread objThrd)
        {
            // A thread that was never started or was already stopped is left alone.
            if (objThrd == null) { return; }
            try
            {
                try
                {
                    objThrd.Abort();
                }
                catch (Exception ex) { Global.ErrorLogger.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex); }
            }
            finally
            {
                objThrd = null;
            }

        }
        #endregion
        #region GetOrderId
        public int GetSheruOrderID()
        {
            // Interlocked.Increment gives concurrent callers distinct values without a lock; past
            // int.MaxValue it wraps to int.MinValue.
            return Interlocked.Increment(ref sheruOrderid);
        }
        #endregion
        #region SendOrders
        #endregion

        #region Responses
        public void OrderResp(CObject obj)
        {
            try
            {
                // Failures while enqueuing are logged and not rethrown, so the caller never sees
                // them.
                qObjectsResp.Enqueue(obj);
            }
            catch (Exception ex) { Global.ErrorLogger.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex); }
        }

        #endregion
    }
}
