using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.TS.Equity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.BulkOrder
{
    public partial class BulkOrderComposer : UserControl
    {
        /// <summary>
        /// Responses are matched to pushed items by position, so ordersReponse[i] must line up with
        /// item i of the list stored for this request. Unknown request IDs are ignored.
        /// </summary>
        public void DispalyCashBulkOrder(List<OrderResponse> ordersReponse, string requestID)
        {
            try
            {
                if (!pushedOrdersComm.ContainsKey(requestID)) return;
                List<BulkorderItemComm> tBulkOrderItemComm = pushedOrdersComm[requestID];
                string[] tArrResponse = new string[ordersReponse.Count];
                for (int i = 0; i < ordersReponse.Count; i++)
                {
                    string owner = string.Empty;
                    // Tag, SKOrderID and ExchangeOrderID are read as "key=value" text, and the
                    // part after the first '=' is used. A value without '=' throws and stops the
                    // rest of the batch.
                    if (!string.IsNullOrEmpty(ordersReponse[i].Tag))
                    {
                        owner = ordersReponse[i].Tag.Split('=')[1];
                    }
                    // Responses without an owner update the grid with the order IDs. Responses
                    // with an owner only mark their row Open-Pending.
                    if (string.IsNullOrEmpty(owner))
                    {
                        UpdateGridData(ordersReponse[i].SKOrderID.Split('=')[1],
                            ordersReponse[i].ExchangeOrderID.Split('=')[1],
                            tBulkOrderItemComm[i].ExchangeOrderID,
                            tBulkOrderItemComm[i].RowIndex);
                    }
                    else
                    {
                        DataRow[] drCommBulkRows = TargetOrderTable_NSEEQP.Select(string.Concat(UIConstants.RowKeyFilter, tBulkOrderItemComm[i].RowIndex, UIConstants.FilterSuffix));
                        if (drCommBulkRows.Length != 0) drCommBulkRows[0][GlobalConstants.FID_HEAD_Status] = "Open-Pending";
                    }
                    tArrResponse[i] = ordersReponse[i].SKOrderID.Split('=')[1];
                    if (au != null)
                    {
                        au(string.Concat(GlobalConstants.OrderConfirmationPrefix, tBulkOrderItemComm[i].ScripSymbol,
                            GlobalConstants.OrderConfirmationSeparator, tBulkOrderItemComm[i].OrderQty), CommonUtility.Language);
                    }
                }

                // The SK order IDs are saved joined with '|', in response order, under the request
                // ID.
                if (ordersReponse.Count > 0)
                {
                    var bulkOrder = new UATBulkOrder_Data
                    {
                        ReqID = requestID,
                        SKOrderID = string.Join("|", tArrResponse)
                    };
                    UATLogger.LogBulkOrderUserAction(bulkOrder);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, "DispalyCashBulkOrder" + Convert.ToString(ex));
            }
        }
    }
}
