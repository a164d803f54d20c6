#region NameSpaces
using System.Windows;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
#endregion


namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Synchronize report command
    /// </summary>
    public class Synchronize : IExecute
    {
        #region Interface Implementations
        /// <summary>
        /// Get the ReportOptions Synchronize
        /// </summary>
        public ReportOptions rptCommand
        {
            // Fixed option id used to dispatch this command; Execute does nothing here.
            get { return ReportOptions.Synchronize; }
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
