/*
 * Holds share obligation report rows in a BindingList for bound views.
 */
using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.Global;
using System.ComponentModel;

namespace Pelralix.TradeTiger.ReportServices
{
    public class ShareObligationNew
    {
        public BindingList<ShareObligationReport> lstShareObligation = new BindingList<ShareObligationReport>();

        public ShareObligationNew()
        {
        }
        /// <summary>
        /// Clears the list and hands the incoming items to UpdateBindingCollection with a callback
        /// that calls CreateBindingCollection on lstShareObligation.
        /// </summary>
        public void ObligatiReportSharResponse(List<ShareObligationReport> ObligReport)
        {
            try
            {
                ReportsUtil.ClearBindingCollection(lstShareObligation);
                ReportsUtil.UpdateBindingCollection(ObligReport, delegate(ShareObligationReport item)
                {
                    ReportsUtil.CreateBindingCollection(lstShareObligation, item);
                });
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, ex.ToString() + ConstantStrings.TradeTigerConstantStrings.OBLIGATiON_REPORT_RESPONSE);
            }
            // Runs after the try block, so listeners are notified even when the refresh failed and
            // was only logged.
            EventNotifier.DataNotifierNotify(ReportsName.ShareObligatiRpt, null);
        }
    }
}
