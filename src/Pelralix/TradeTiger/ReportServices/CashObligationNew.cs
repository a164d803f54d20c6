/*
 * Holds cash obligation report rows in a BindingList for bound views.
 */
using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.Global;
using System.ComponentModel;

namespace Pelralix.TradeTiger.ReportServices
{
    public class CashObligationNew
    {
        public BindingList<ObligationReport> lstObligation = new BindingList<ObligationReport>();

        public CashObligationNew()
        {
        }
        /// <summary>
        /// Clears the list and hands the incoming items to UpdateBindingCollection with a callback
        /// that calls CreateBindingCollection on lstObligation.
        /// </summary>
        public void ObligatiReportResponse(List<ObligationReport> ObligReport)
        {
            try
            {
                ReportsUtil.ClearBindingCollection(lstObligation);
                ReportsUtil.UpdateBindingCollection(ObligReport, delegate(ObligationReport item)
                    {
                        ReportsUtil.CreateBindingCollection(lstObligation, item);
                    });
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, ex.ToString() + ConstantStrings.TradeTigerConstantStrings.OBLIGATiON_REPORT_RESPONSE);
            }
            // Runs after the try block, so listeners are notified even when the refresh failed and
            // was only logged.
            EventNotifier.DataNotifierNotify(ReportsName.ObligatiRpt, null);

        }
    }
}
