using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.TS.Equity;
using System.ComponentModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.ReportServices
{
    public partial class EMFDetailResponse
    {
        public void EMFDeatilsResponse(List<EMFDetail> EMF)
        {
            try
            {
                ReportsUtil.ClearBindingCollection(LstEMFDetail);
                foreach (EMFDetail item in EMF)
                {
                    // Rows with a lot size of zero or less are left out of the list.
                    if (item.dblFMLotSize > 0)
                        ReportsUtil.CreateBindingCollection(LstEMFDetail, item);
                    // The status is set after the item is added; the list holds the same object,
                    // so the UI still sees the change.
                    item.Tradeable = OnlineData.IsSelectableInstrument(item.ScripCode) ? item.Tradeable : UserInfo.NCStatus == Constants.TradeStatus.Online ? item.Tradeable : ConstantStrings.TradeTigerConstantStrings.FN_OFFLN;
                };
            }
            catch (IndexOutOfRangeException ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, ex.ToString() + ConstantStrings.TradeTigerConstantStrings.EMF_REQUEST);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, ex.ToString() + ConstantStrings.TradeTigerConstantStrings.EMF_REQUEST);
            }
            EventNotifier.DataNotifierNotify(ReportsName.EMFRpt, null);
        }

        /// <summary>
        /// Copies previous close and trade count from a tick onto every listed holding with the
        /// same token; a null tick is ignored.
        /// </summary>
        public void UpdateEMFPrevClose(Tick tick)
        {
            try
            {
                if (tick == null) return;
                foreach (EMFDetail item in RequestUtilityNew.ObjRequestUtilityNew.emfDetail.LstEMFDetail)
                {
                    if (item.ScripCode == tick.Token)
                    {                       
                        // Works through the string form, so a fractional previous close fails to
                        // parse, which is caught and logged.
                        item.PrevClose = Convert.ToInt32(tick.PrevDayClose.ToString());
                        item.Trades = tick.TotalTrades;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, ConstantStrings.TradeTigerConstantStrings.UPDATE_EMF_PREV_CLOSE_ERROR, ex.Message + ConstantStrings.TradeTigerConstantStrings.STACK + ex.StackTrace);

            }
        }
    }
}
