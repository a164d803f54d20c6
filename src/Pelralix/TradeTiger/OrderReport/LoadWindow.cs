using System;
using Pelralix.TradeTiger.Global;
namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Class is responsible to call LoadWindow based on ReportOption value sent from client
    /// </summary>
    public partial class LoadWindow : IExecute
    {

        /// <summary>
        /// Fired with the command and customer ID when the new FO report flag is off, or when the
        /// statement is requested from FO.
        /// </summary>
        public Action<ReportOptions, string> OnLoadLimitWindow;
        /// <summary>
        /// Fired only when the new FO report flag is on and the statement comes from somewhere
        /// other than FO; it also receives that source.
        /// </summary>
        public Action<ReportOptions, string, Constants.RptLmtStatememtFrom> OnLoadCurrLimitWindow;
        #region Properties

        private ReportOptions _rptCommand;
        /// <summary>
        /// Gets or sets the Report Option
        /// </summary>
        public ReportOptions rptCommand
        {
            get
            {
                return _rptCommand;
            }
            set
            {
                _rptCommand = value;
            }

        }

        private string _rptCustId;
        /// <summary>
        /// Gets or sets the Customer ID
        /// </summary>
        public string rptCustId
        {
            get
            {
                return _rptCustId;
            }
            set
            {
                _rptCustId = value;
            }
        }

        private Constants.RptLmtStatememtFrom _reportFrom;
        /// <summary>
        /// Gets or sets the report on Limit Statement
        /// </summary>
        public Constants.RptLmtStatememtFrom reportFrom
        {
            get
            {
                return _reportFrom;
            }
            set
            {
                _reportFrom = value;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Implementaion of the Execute() which defines the responsibility of the class
        /// </summary>
        public void Execute()
        {
            // The flag picks the handler. With it off, every source goes to OnLoadLimitWindow and
            // reportFrom is ignored.
            if (Constants.IsNewFOReport)
            {
                if (reportFrom == Constants.RptLmtStatememtFrom.FO)
                {
                   
                    // Each handler is optional. If the chosen one is not set, nothing happens, and
                    // the call never falls back to the other one.
                    if (OnLoadLimitWindow != null)
                        OnLoadLimitWindow(rptCommand, rptCustId);
                }
                else
                {
                    if (OnLoadCurrLimitWindow != null)
                        OnLoadCurrLimitWindow(rptCommand, rptCustId, reportFrom);
                }
            }
            else
            {
                if (OnLoadLimitWindow != null)
                    OnLoadLimitWindow(rptCommand, rptCustId);
            }
            
        }

        #endregion
    }
}
