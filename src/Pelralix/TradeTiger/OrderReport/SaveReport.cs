/*
 * A save command that hands the OnSaveReport callback to ThreadManager when executed. Execute does
 * nothing when no callback is attached.
 */
#region NameSpaces
using System;
using System.Data;
using System.Windows;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.CustomMessageBox;
#endregion

namespace Pelralix.TradeTiger.OrderReport
{
    public class SaveReport : IExecute
    {
        public Action OnSaveReport;

        #region Interface Implementations
        /// <summary>
        /// Get the ReportOptions SaveReport
        /// </summary>
        public ReportOptions rptCommand
        {
            get { return ReportOptions.SaveReport; }
        }

        DataRow dr = null;
        public DataRow Data
        {
            set { dr = value; }
            get { return dr; }
        }

        /// <summary>
        /// Executes the Command
        /// </summary>
        public void Execute()
        {
            // The callback goes through ThreadManager.CreateThreadStartTaskAction instead of being
            // invoked on the calling thread.
            if (OnSaveReport!=null)
            {
                Tools.ThreadManager.CreateThreadStartTaskAction(OnSaveReport);
            }                
        }
        #endregion
    }
}
