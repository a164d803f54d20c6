using System;
using System.Windows.Media;

namespace Pelralix.TradeTiger.BulkOrder
{
    /// <summary>
    /// What the reader of a bulk order's replies (BulkOrderComposer.DispalyCashBulkOrder) reads.
    /// </summary>
    public partial class BulkOrderComposer
    {
        /// <summary>
        /// A sent row (its place in the order grid, BulkorderItemComm.RowIndex) whose order the server took (its reply carries the server's and the exchange's order ids): the row's
        /// status becomes Open-Pending, as DispalyCashBulkOrder marks the rows of another owner; the order grid has no
        /// column for the ids, so they are not kept.
        /// </summary>
        private void UpdateGridData(string orderId, string exchangeOrderId, string sentExchangeOrderId, string rowIndex)
        {
            int row;
            if (int.TryParse(rowIndex, out row) && row >= 0 && row < TargetOrderTable_NSEEQP.Rows.Count)
            {
                TargetOrderTable_NSEEQP.Rows[row][GlobalConstants.FID_HEAD_Status] = "Open-Pending";
            }
        }

        /// <summary>
        /// The confirmation line of a replied order (DispalyCashBulkOrder): shown on the message board through
        /// OnOrderCoformation, in green (chosen); the language is not read.
        /// </summary>
        private Action<string, string> au
        {
            get
            {
                return (message, language) =>
                {
                    if (OnOrderCoformation != null)
                        OnOrderCoformation(message, Brushes.Green);
                };
            }
        }
    }
}
