#region NameSpaces
using System.Windows;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using System.Windows.Controls;
using System.Windows.Markup;
using Pelralix.TradeTiger.CustomMessageBox;
#endregion

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Filter report command
    /// </summary>
    public class Filter : IExecute
    {
        #region Interface Implementations
        /// <summary>
        /// Get the ReportOptions Filter
        /// </summary>
        public ReportOptions rptCommand
        {
            // Fixed option id used to dispatch this command; Execute does nothing here, so
            // filtering is handled elsewhere.
            get { return ReportOptions.Filter; }
        }

        /// <summary>
        /// Executes the Command
        /// </summary>
        public void Execute()
        {
        }
        #endregion
    }
}
