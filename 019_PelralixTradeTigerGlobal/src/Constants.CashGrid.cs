namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Members the cash report window's grid handlers (036 CashReportWindow.RelCash.13, .18) read on Constants that no
    /// piece declares, written from their uses.
    /// </summary>
    public partial class Constants
    {
        /// <summary>
        /// The log captions of the cash report window's customer-list handlers (036 CashReportWindow.RelCash.13),
        /// read through their descriptions: no file gives a text, so each is known by its own name.
        /// </summary>
        public enum eMessages
        {
            CMBCUSTOMERLIST_SELECTIONCHANGED,
            ERROR_DETAIL,
            UPDATEDPID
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
