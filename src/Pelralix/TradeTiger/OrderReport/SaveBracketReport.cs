/*
 * Exposes a fixed SaveBracketReport command whose Execute only invokes the OnSaveBKTReport action
 * when one is attached, so the saving is done by the subscriber. An exception thrown by the
 * handler is logged, not rethrown.
 */
using System;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.OrderReport
{
    public class SaveBracketReport : IExecute
    {
        #region Action
        public Action OnSaveBKTReport;
        #endregion 

        #region Properties
        public ReportOptions rptCommand
        {
            // Read-only, unlike RptExpandCollapseBracket, where the caller sets the command.
            get { return ReportOptions.SaveBracketReport; }
        }
        #endregion


        #region Execute

        public void Execute()
        {
            try
            {
                if (OnSaveBKTReport != null)
                    OnSaveBKTReport();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.DLoggerError("SaveBracketReport => Execute", ex.Message + " , StackTrace : " + ex.StackTrace);
            }
        }
        #endregion
    }
}
