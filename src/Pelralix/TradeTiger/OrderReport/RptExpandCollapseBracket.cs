/*
 * Turns a report command into an expand or collapse flag and passes both to the
 * OnExpandCollapseBracket action. The caller sets rptCommand, and for a single-row toggle also
 * CurrentRow, before calling Execute. ExpandAll forces true, CollapseAll forces false, and
 * ExpandCollapse reads the row's Expand cell. Any exception, including one from a null CurrentRow,
 * is logged instead of being thrown.
 */
using System;
using System.Data;
using System.Windows;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderReport
{
    public class RptExpandCollapseBracket : IExecute
    {
        #region Action
        /// <summary>
        /// Receives the command and the computed flag. Execute invokes it after the switch for
        /// every command, including commands the switch does not list, which arrive with false.
        /// </summary>
        public Action<ReportOptions, bool> OnExpandCollapseBracket;
        #endregion

        #region Private Variable
        private ReportOptions _rptCommand;
        private DataRow _CurrentRow;
        #endregion

        #region Public Variable
        public ReportOptions rptCommand
        {
            get { return _rptCommand; }
            set { _rptCommand = value; }
        }

        public DataRow CurrentRow
        {
            get { return _CurrentRow; }
            set { _CurrentRow = value; }
        }
        #endregion

        #region Execute
        public void Execute()
        {
            try
            {
                // Stays false for an empty Expand cell and for any command not matched below.
                bool IsExpand = false;
                switch (rptCommand)
                {
                    case ReportOptions.ExpandCollapse:
                        // A DBNull cell's ToString is empty, so such a row keeps false instead of
                        // having an empty value passed to ToBool.
                        if (!string.IsNullOrEmpty(CurrentRow[OrderColumn.Expand].ToString()))
                        {
                            IsExpand = CurrentRow[OrderColumn.Expand].ToBool();
                        }
                        break;
                    case ReportOptions.ExpandAll:
                        IsExpand = true;
                        break;
                    case ReportOptions.CollapseAll:
                        IsExpand = false;
                        break;
                }

                OnExpandCollapseBracket.FireAction(rptCommand, IsExpand);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.DLoggerError("RptExpandCollapseBracket => Execute", ex.Message + " , StackTrace : " + ex.StackTrace);
            }
        }
        #endregion
    }
}
