/*
 * Turns Ignite hit-list and call requests from the UI into trade requests: each handler builds or
 * receives a query string and passes it to SendTradeRequest with a transaction code, except the
 * chart handler, which hands its message to OpenIgniteChart. Only the two alert handlers catch and
 * log failures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Input;
using System.Windows.Threading;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Ignite.View;
using Pelralix.TradeTiger.Ignite.ViewModel;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.TradeHunter;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {






        /// <summary>
        /// Passes the tuple and access mode through unchanged.
        /// </summary>
        private void OnIgniteHitsShowChart(Tuple<int, IgniteCall, IgniteHitList> repMessage, Constants.eAccessModule mode)
        {
            this.OpenIgniteChart(repMessage, mode);
        }



        public void IgniteBusinessObjects_OnProcessCallLogRequest(IgniteCallPerformanceVM callData)
        {
            // Joins login id and call id with '#', so login "u1" and call 42 give "u1#42".
            string sQuery = Global.UserInfo.LoginId + "#" + callData.IgniteCallID.ToString();

            SendTradeRequest(Constants.TradeRequestTranCode.HitsReport, sQuery);
        }






        /// <summary>
        /// Caller chooses both the transaction code and the query, and nothing is checked here.
        /// </summary>
        private void OnIgniteHitListGenerateRequest(Constants.TradeRequestTranCode transCode, string sQuery)
        {
            SendTradeRequest(transCode, sQuery);
        }









        private void OnIgniteHitsSaveAlert(CIgniteHLAlert saveAlert)
        {
            try
            {
                // The alert's ToString output is the request payload.
                this.SendTradeRequest(
                    Constants.TradeRequestTranCode.IgniteHLSaveAlert, saveAlert.ToString());
            }
            catch (Exception ex)
            {
                // Send failures are logged under code 56405 and not rethrown, so the caller sees
                // no error.
                Global.GeneralEvents.Reference.WriteLog(Global.utils.GetExceptionInformation(56405, ex));
            }
        }

        private void OnIgniteCallSaveAlert(CIgniteCallAlert saveAlert)
        {
            try
            {
                this.SendTradeRequest(
                    Constants.TradeRequestTranCode.SaveIgniteAdminAlert, saveAlert.ToString());
            }
            catch (Exception ex)
            {
                // Same pattern as the hit-list alert, logged under code 56470.
                Global.GeneralEvents.Reference.WriteLog(Global.utils.GetExceptionInformation(56470, ex));
            }
        }

    }
}
