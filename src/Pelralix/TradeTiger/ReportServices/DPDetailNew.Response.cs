using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.TS.Equity;
using System.ComponentModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.ReportServices
{
    public partial class DPDetailNew
    {
        public void DPDeatilsResponse(List<DPDetail> DP)
        {
            try
            {
                ReportsUtil.ClearBindingCollection(LstDPDetail);
                ReportsUtil.UpdateBindingCollection(DP, delegate(DPDetail item)
                {
                    // Items whose token is not selectable show FN_OFFLN when trading status is not
                    // Online; selectable ones always keep the server status.
                    item.Tradeable = OnlineData.IsSelectableInstrument(item.ScripCode) ? item.Tradeable : UserInfo.NCStatus == Constants.TradeStatus.Online ? item.Tradeable : ConstantStrings.TradeTigerConstantStrings.FN_OFFLN;
                    ReportsUtil.CreateBindingCollection(LstDPDetail, item);
                });
            }
            catch (IndexOutOfRangeException ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, ex.ToString() + ConstantStrings.TradeTigerConstantStrings.DEPOSITORY_REQUEST);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this , ex.ToString() + ConstantStrings.TradeTigerConstantStrings.DEPOSITORY_REQUEST);
            }
            // Raised even after an exception, so the screen may show a partly rebuilt list.
            EventNotifier.DataNotifierNotify(ReportsName.DPRpt, null);
        }
    }
}
