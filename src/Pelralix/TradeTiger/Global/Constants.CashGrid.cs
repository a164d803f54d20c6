namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Members the cash report window's grid handlers (CashReportWindow.cmbCustomerList_SelectionChanged, UpdateDpID,
    /// gridOrderReport_MouseRightButtonDown, gridOthers_MouseUp) read on Constants.
    /// </summary>
    public partial class Constants
    {
        /// <summary>
        /// The log captions of the cash report window's customer-list handlers (CashReportWindow.cmbCustomerList_SelectionChanged,
        /// UpdateDpID), read through their descriptions: each is known by its own name. The class is partial, as
        /// the report window's other message lookups (eMessages.GetMessage) belong beside them.
        /// </summary>
        public static partial class eMessages
        {
            /// <summary>The captions, one a handler.</summary>
            public enum Caption
            {
                CMBCUSTOMERLIST_SELECTIONCHANGED,
                ERROR_DETAIL,
                UPDATEDPID
            }

            public const Caption CMBCUSTOMERLIST_SELECTIONCHANGED = Caption.CMBCUSTOMERLIST_SELECTIONCHANGED;
            public const Caption ERROR_DETAIL = Caption.ERROR_DETAIL;
            public const Caption UPDATEDPID = Caption.UPDATEDPID;
        }

        /// <summary>
        /// Whether the ITW report is available to the user: it never is, so it is not available and a
        /// STATUS_D row opens the BO amended report.
        /// </summary>
        public static bool IsITWReportAvailable()
        {
            return false;
        }
    }
}
