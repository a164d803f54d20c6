namespace Pelralix.TradeTiger.AdminReport
{
    /// <summary>
    /// The view setup AdminReportRep's constructor calls and no piece declares, written from the caller.
    /// </summary>
    public partial class AdminReportRep
    {
        /// <summary>
        /// The constructor's view setup, once the lists, dictionaries and tables exist: the report
        /// type, filter and client lists, the trade modification dialog and the progress bar's
        /// start state (the setup steps the pieces hold and nothing else calls).
        /// </summary>
        private void InitializeReportView()
        {
            LoadComboItems();
            CreateTradeModification();
            InitialLoadingBarProperties();
        }
    }
}
