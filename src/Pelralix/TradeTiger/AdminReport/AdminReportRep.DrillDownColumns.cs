using System;

namespace Pelralix.TradeTiger.AdminReport
{
    /// <summary>
    /// Members of AdminReportRep that its drill-down (gridControl_MouseUp, cmbCustomer_KeyDown)
    /// reads.
    /// </summary>
    public partial class AdminReportRep
    {
        // The field names of the report grid's columns: gridControl_MouseUp reads the focused row's
        // cells by them (dy.GetCellValue(handle, col_X)) and compares the clicked column's FieldName
        // with them. Each holds the name after its col_ prefix.
        private const string col_ClientCode = "ClientCode";
        private const string col_Client_Code = "Client_Code";
        private const string col_Message = "Message";
        private const string col_Status = "Status";
        private const string col_ORejectReasonDesc = "ORejectReasonDesc";
        private const string col_RejectReasonCode = "RejectReasonCode";
        private const string col_Remark = "Remark";
        private const string col_Symbol = "Symbol";

        /// <summary>
        /// Raised with the drill-down the user asked for (AdminEventArgs.Action, the customer in
        /// Custcode), and with empty arguments when Return is pressed in the customer box.
        /// </summary>
        public event EventHandler<AdminEventArgs> AdminEvent;
    }
}
