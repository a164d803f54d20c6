using System;
using System.Windows;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.AdminReport
{
    /// <summary>
    /// Members of AdminReportRep that its other members call.
    /// </summary>
    public partial class AdminReportRep
    {
        /// <summary>
        /// The last step of a load that UpdatePregressBar reported: the bar is hidden again, on its
        /// own thread as UpdatePregressBar sets it.
        /// </summary>
        private void FinalStep()
        {
            fl.Dispatcher.Invoke(new Action(() => fl.Visibility = Visibility.Hidden));
        }

        /// <summary>
        /// Writes a failure of one of the report's steps to the program's log.
        /// </summary>
        private void LogError(string message)
        {
            GeneralEvents.Reference.LogError(this, message);
        }

        /// <summary>
        /// The obfuscated members' name for the same log step: a failure with the method name and
        /// stack trace, written to the program's log.
        /// </summary>
        private void L(string message)
        {
            LogError(message);
        }
    }
}
