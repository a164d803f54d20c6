using System;
using System.Collections.Generic;
using System.ComponentModel;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.ReportServices
{
    public partial class EMFToDPDetailResponse
    {
        public void EMFDeatilsResponse(List<EMFToDPDetail> EMFToDP)
        {
            try
            {                
                // Only EMF_TO_DP requests with a positive lot size are kept; a null input list
                // throws and is logged, and EMFToDPRpt is still raised.
                foreach (EMFToDPDetail item in EMFToDP)
                {
                    if (item.dblFMLotSize > 0)
                    {
                        if(item.ReqType == ConstantStrings.TradeTigerConstantStrings.EMF_TO_DP)
                        ReportsUtil.CreateBindingCollection(LstEMFToDPDetail, item);
                    }
                };
            }
            catch (IndexOutOfRangeException ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, ex.ToString() + ConstantStrings.TradeTigerConstantStrings.EMF_TO_DP_REQUEST);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, ex.ToString() + ConstantStrings.TradeTigerConstantStrings.EMF_TO_DP_REQUEST);
            }
            EventNotifier.DataNotifierNotify(ReportsName.EMFToDPRpt, null);
        }
    }
}
