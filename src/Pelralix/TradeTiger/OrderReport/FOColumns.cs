namespace Pelralix.TradeTiger.OrderReport
{
    using System;
    using Pelralix.TradeTiger.Global;

    /// <summary>
    /// Struct FOColumns
    /// </summary>
    public struct FOColumns
    {
        /// <summary>
        /// The order identifier
        /// </summary>
        public string orderId,upperPrice,lowerPrice,buySellType,orderPrice,orderStatus,orderTriggerPrice,parentOrderId,childSLPrice,isSLExecuted,trackStatus;
        /// <summary>
        /// Initializes a new instance of the <see cref="FOColumns"/> struct.
        /// </summary>
        /// <param name="obj">The object.</param>
        public FOColumns(object[] obj)
        {
            // Column positions are fixed; the array needs at least 58 items, or this throws
            // IndexOutOfRangeException. Any null item throws NullReferenceException.
            orderId = obj[1].ToString();
            buySellType = obj[5].ToString();
            orderPrice = obj[7].ToString().ToUpper();
            orderStatus = obj[10].ToString().ToUpper();
            orderTriggerPrice = obj[22].ToString().ToUpper();
            parentOrderId = obj[44].ToString();
            upperPrice = obj[47].ToString();
            lowerPrice = obj[48].ToString();
            childSLPrice = obj[49].ToString();
            isSLExecuted = obj[57].ToString().ToUpper();
            trackStatus = obj[51].ToString().ToUpper();
        }
    }
}
