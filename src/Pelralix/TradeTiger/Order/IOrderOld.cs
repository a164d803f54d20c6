/*
 * Builds request strings from order details: one normal order, one advance order, or an advance
 * list.
 */
namespace Pelralix.TradeTiger.Order
{
   public interface IOrderOld
    {
       string PopulateNormalOrder(Global.OrderInfo orderInfo);

       string PopulateAdvanceOrder(Global.OrderInfo orderInfo);

       string PopulateAdvanceBulklstOrder(System.Collections.Generic.List<Global.OrderInfo> lstOrderInfo);
    }
}
