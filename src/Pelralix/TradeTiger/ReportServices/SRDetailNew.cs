/*
 * Holds SR detail rows in a BindingList and refreshes them from a list. SRDetailResponse clears
 * the list and hands the items to UpdateBindingCollection with a callback that calls
 * CreateBindingCollection, then notifies listeners under ReportsName.SRRpt.
 */
using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.TS.Equity;
using System.ComponentModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.ReportServices
{
    public class SRDetailNew
    {
        public BindingList<SRDetail> lstSRDetail = new BindingList<SRDetail>();

        public SRDetailNew()
        {
        }

        public void SRDetailResponse(List<SRDetail> SRDetail)
        {
            try
            {
                ReportsUtil.ClearBindingCollection(lstSRDetail);
                ReportsUtil.UpdateBindingCollection(SRDetail, delegate(SRDetail item)
                {
                    ReportsUtil.CreateBindingCollection(lstSRDetail, item);
                });
            }
            catch (IndexOutOfRangeException ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, ConstantStrings.TradeTigerConstantStrings.SRDETAIL_RESPONSE, ex.ToString());
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, ConstantStrings.TradeTigerConstantStrings.SRDETAIL_RESPONSE, ex.ToString());
            }
            // Runs after the try block, so listeners are notified even when the refresh failed.
            EventNotifier.DataNotifierNotify(ReportsName.SRRpt, null);
        }
    }
}
