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
        private DataTable TargetOrderTable_NSEEQP = new DataTable("ftx");
        public void UpdateBulkOrderStatus(string[] inData)
        {
            try
            {
                // inData[12] holds the acknowledgement code. Codes not listed below leave
                // OrderStatus empty, so the row filter then looks for an empty match id.
                var exchangeAckCode = (Constants.ExchangeAckCode)int.Parse(inData[12]);
                string OrderStatus = string.Empty;
                string id = exchangeAckCode.ToString();
                string remarks = string.Empty;
                switch (exchangeAckCode)
                {
                    case Constants.ExchangeAckCode.ExchangePendingAck:
                    case Constants.ExchangeAckCode.ExchangePendingModification:
                    case Constants.ExchangeAckCode.ExchangePendingCancellation:
                    case Constants.ExchangeAckCode.OrderiCEROrderEntryConfAwaited:
                    case Constants.ExchangeAckCode.iCERExchangeOrderCancelConfAwaited:
                    case Constants.ExchangeAckCode.ExchangeOrderCancelConfAwaited:
                    case Constants.ExchangeAckCode.ExchangeOrderModifyConfAwaited:
                    case Constants.ExchangeAckCode.iCERExchangeOrderModifyConfAwaited:
                    case Constants.ExchangeAckCode.ExchangeOrderEntryConfAwaited:
                    case Constants.ExchangeAckCode.ExchangeTriggerPending:
                        // Pending-type acks take their remarks from field 32; final acks take them
                        // from field 15. Field 13 holds the id used to find the row in both cases.
                        OrderStatus = inData[13];
                        remarks = inData[32];
                        break;
                    case Constants.ExchangeAckCode.Open:
                    case Constants.ExchangeAckCode.iCEROrderEntryConfirmed:
                    case Constants.ExchangeAckCode.iCERExchangeOrderCancelConfirmed:
                    case Constants.ExchangeAckCode.ExchangeOrderCancelled:
                    case Constants.ExchangeAckCode.ExchangeRejected:
                        OrderStatus = inData[13];
                        remarks = inData[15];
                        break;
                }

                // All three exchange-pending codes show simply as Pending. Cancelled and rejected
                // codes show the rejected prefix plus the remarks, or the code name when there are
                // no remarks.
                if (id == "ExchangePendingAck" || id == "ExchangePendingModification" || id == "ExchangePendingCancellation")
                {
                    id = "Pending";
                }
                else if (id == "ExchangeOrderCancelled" || id == "ExchangeRejected")
                {
                    id = string.Concat(UIConstants.RejectedStatusPrefix, remarks == "" ? exchangeAckCode.ToString() : remarks);
                }

                // Only the first row with a matching id is updated. It is unticked and set to
                // Cover so the same row is not sent again.
                if (OrderStatus != null)
                {
                    DataRow[] drCommBulkRows = TargetOrderTable_NSEEQP.Select(string.Concat(UIConstants.MatchIdFilter, OrderStatus, UIConstants.FilterSuffix));
                    if (drCommBulkRows.Length != 0)
                    {
                        drCommBulkRows[0][UIConstants.Selected] = UIStaticDefaultValue.Unchecked;
                        drCommBulkRows[0][UIConstants.BuySell] = UIStaticDefaultValue.Cover;
                        drCommBulkRows[0][GlobalConstants.FID_HEAD_Status] = id;
                        TargetOrderTable_NSEEQP.AcceptChanges();

                        // The grid refresh is sent to the UI thread because status updates can
                        // come from other threads.
                        Dispatcher.Invoke(new Action(delegate
                        {
                            gcBulkOrder.RefreshData();
                        }));
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, Convert.ToString(ex));
            }
        }
    }
}
