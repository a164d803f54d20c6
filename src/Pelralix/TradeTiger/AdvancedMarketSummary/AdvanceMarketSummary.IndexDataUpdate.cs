using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    public partial class AdvanceMarketSummary : UserControl
    {
        /// <summary>
        /// Clears the result table and sends a query request for Strdata to the trading server. Any
        /// failure is logged and not rethrown.
        /// </summary>
        private void IndexDataUpdate(string Strdata)
        {
            try
            {
                // A null request does nothing, and the rows already shown are kept.
                if (Strdata == null)
                {
                    return;
                }

                // af is locked so the clear does not run while something else holding the same
                // lock works on the table.
                lock (af)
                {
                    af.Rows.Clear();
                }

                // The selected item's text must be a name of ExpiryDt, or Enum.Parse throws. The
                // request then goes unsent, but the rows are already cleared.
                var index = (int)(ExpiryDt)Enum.Parse(typeof(ExpiryDt), cmbExpiry.SelectedItem.ToString());
                StringBuilder ResquestMsg = new StringBuilder();
                ResquestMsg.Append("PELRALIXTRADETIGER\n" + Constants.SessionID + "\n3034" + "\n");
                int tranCode = Constants.RequestTranCode.QueryRequest.GetHashCode();
                string requestId;
                // The request id is the transaction code followed by Strdata. For example, code 5
                // and "NI" give "5NI". It is stored and registered before sending.
                RequestId = requestId = tranCode.ToString() + Strdata;
                RegisterRequest(requestId);
                // The message is a fixed sequence of newline-separated fields, so their order must
                // not change.
                ResquestMsg.Append(this.ToString() + "\n" + "0" + "\n" + Strdata + "\n");
                ResquestMsg.Append(this.GetSelectedValuesListString() + "\n");
                // Only an "NI" request carries the expiry value. Every other request puts 0 in
                // that field.
                if (Strdata == "NI")
                    ResquestMsg.Append(index + "\n");
                else
                    ResquestMsg.Append("0\n");
                // The three zeros after the tab id and the last one below fill their fields with 0
                // in every request.
                ResquestMsg.Append(ActiveTabId + "\n" + 0 + "\n" + 0 + "\n" + 0);
                ResquestMsg.Append("\n" + "0");
                SendData(ResquestMsg.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireLogWrite(this, ex);
            }
        }
    }
}
