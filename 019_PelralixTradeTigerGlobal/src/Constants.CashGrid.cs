namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Members the cash report window's grid handlers (036 CashReportWindow.RelCash.13, .18) read on Constants that no
    /// piece declares, written from their uses.
    /// </summary>
    public partial class Constants
    {
        /// <summary>
        /// The log captions of the cash report window's customer-list handlers (036 CashReportWindow.RelCash.13), read
        /// through their descriptions: no file gives a text, so each is known by its own name. The class is partial, as
        /// the report window's other message lookups (CashReportWindow._CSharp, eMessages.GetMessage) belong beside them.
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
        /// Whether the ITW report is available to the user: no file holds who has it, so it is not available and a
        /// STATUS_D row opens the BO amended report.
        /// </summary>
        public static bool IsITWReportAvailable()
        {
            return false;
        }
    }
}
