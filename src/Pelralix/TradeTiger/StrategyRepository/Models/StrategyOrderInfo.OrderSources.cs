namespace Pelralix.TradeTiger.StrategyRepository.Models
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.OrderServices;

    // Another version's constructors from an order (nothing calls them); they read OrderInfo.OrderNote/TranType/SKOrderStatus
    // and IOrder.OrderNote/ScripCode/TransactionType/SKOrderStatus.
    public partial class StrategyOrderInfo
    {
        public StrategyOrderInfo(OrderInfo orderInfo, string orderID)
        {
            try
            {
                // OrderNote is expected to be '|'-separated. Element 0 is the strategy call id,
                // and element 3 holds "ProductId@StrategyId". For example, "77|x|y|5@12" gives 77,
                // 5 and 12.
                string[] ordernoteArray = orderInfo.OrderNote.Split('|');
                this.StrategyCallId = long.Parse(ordernoteArray[0]);
                string[] idsNotes = ordernoteArray[3].Split('@');
                this.ProductId = int.Parse(idsNotes[0]);
                this.StrategyId = int.Parse(idsNotes[1]);
                this.CustomerId = int.Parse(orderInfo.CustomerID);
                this.Exchange = orderInfo.ExchangeName;
                this.ScripCode = orderInfo.ScripCode;
                this.ScripName = orderInfo.ScripName;
                // TranType is cast to the OrderType enum and its name is parsed back as a byte.
                // This works only when the value has no named member, so ToString gives digits; a
                // named member makes byte.Parse throw, and the exception is logged.
                this.OrderType = byte.Parse(((OrderType)orderInfo.TranType).ToString());
                this.OrderQty = orderInfo.Quantity;
                this.ExecQty = int.Parse(orderInfo.ExecutedQty);
                this.ExecPrice = Convert.ToDecimal(orderInfo.ExecutedPrice);
                this.SkOrderId = orderID;
                this.OrderStatus = orderInfo.SKOrderStatus;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(null, "Exception in adding orde history :: " + ex.Message + " StackTrace:: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Same note layout as the OrderInfo overload. Here the transaction type is cast straight
        /// to byte.
        /// </summary>
        public StrategyOrderInfo(IOrder orderInfo, string orderID)
        {
            try
            {
                string[] ordernoteArray = orderInfo.OrderNote.Split('|');
                this.StrategyCallId = long.Parse(ordernoteArray[0]);
                string[] idsNotes = ordernoteArray[3].Split("@".ToArray());
                this.ProductId = int.Parse(idsNotes[0]);
                this.StrategyId = int.Parse(idsNotes[1]);
                this.CustomerId = int.Parse(orderInfo.CustomerID);
                this.Exchange = orderInfo.Exchange.ToString();
                this.ScripCode = orderInfo.ScripCode;
                this.ScripName = orderInfo.ScripName;
                this.OrderType = (byte)orderInfo.TransactionType;
                this.OrderQty = orderInfo.Quantity;
                this.ExecQty = int.Parse(orderInfo.ExecutedQty);
                this.ExecPrice = Convert.ToDecimal(orderInfo.ExecutedPrice);
                this.SkOrderId = orderID;
                this.OrderStatus = orderInfo.SKOrderStatus.ToString();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(null, "Exception in adding orde history :: " + ex.Message + " StackTrace:: " + ex.StackTrace);
            }
        }
    }
}
