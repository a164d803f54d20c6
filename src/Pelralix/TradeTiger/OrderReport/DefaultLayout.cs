using System;
using Pelralix.TradeTiger.Global;
namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Class is responsible to call Default Layout based on ReportOption value sent from client
    /// </summary>
    public class DefaultLayout : IExecute
    {

        /// <summary>
        /// Optional callback that restores the default layout. If it is not set, Execute does
        /// nothing.
        /// </summary>
        public Action OnDefaultLayout;

        #region Properties

        /// <summary>
        /// Property to return Report Option
        /// </summary>
        public ReportOptions rptCommand
        {
            get
            {
                return ReportOptions.DefaultLayout;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Implementaion of the Execute() which defines the responsibility of the class
        /// </summary>
        public void Execute()
        {
            if (OnDefaultLayout != null)
            {
                OnDefaultLayout();
            }
        }

        #endregion
    }
}
