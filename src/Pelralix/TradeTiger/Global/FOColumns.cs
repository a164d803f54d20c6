
/*
 * Copies selected cells of an order row, passed as an object array, into named string fields. The
 * price, status, trigger price, SL-executed and track-status values are upper-cased.
 */
namespace Pelralix.TradeTiger.Global
{
    public struct FOColumns
    {
        public string orderId;
        public string upperPrice;
        public string lowerPrice;
        public string buySellType;
        public string orderPrice;
        public string orderStatus;
        public string orderTriggerPrice;
        public string parentOrderId;
        public string childSLPrice;
        public string isSLExecuted;
        public string trackStatus;

        /// <summary>
        /// The positions are fixed and not in order (trackStatus comes from 51, isSLExecuted from
        /// 57), so obj needs at least 58 elements or the indexing throws. Positions not listed here
        /// are ignored.
        /// </summary>
        public FOColumns(object[] obj)
        {
            orderId = obj[1].GetStringValue();
            buySellType = obj[5].GetStringValue();
            orderPrice = obj[7].GetStringValue().ToUpper();
            orderStatus = obj[10].GetStringValue().ToUpper();
            orderTriggerPrice = obj[22].GetStringValue().ToUpper();
            parentOrderId = obj[44].GetStringValue();
            upperPrice = obj[47].GetStringValue();
            lowerPrice = obj[48].GetStringValue();
            childSLPrice = obj[49].GetStringValue();
            isSLExecuted = obj[57].GetStringValue().ToUpper();
            trackStatus= obj[51].GetStringValue().ToUpper();
        }

    }
}
