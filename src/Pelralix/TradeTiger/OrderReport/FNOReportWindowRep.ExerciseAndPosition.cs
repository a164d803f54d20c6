using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Threading;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.TS.Derivatives;
namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Members of the F&amp;O report window that the client's F&amp;O exchange reads.
    /// </summary>
    public partial class FNOReportWindowRep
    {
        public void UpdatePosAnalysis(List<PosAnalysisReport> reportData)
        {
            try
            {
                lock (dq)
                {
                    if (dq.Dispatcher.Thread != Thread.CurrentThread)
                    {
                        dq.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate
                        {
                            // Each entry is added through SetPosAnalysisReport before the
                            // debit/credit grid is filled from the same list.
                            reportData.ForEach(SetPosAnalysisReport);
                            PopulateDataInDebitCreditGrid(reportData);
                        }));
                    }
                    else
                    {
                        reportData.ForEach(SetPosAnalysisReport);
                        PopulateDataInDebitCreditGrid(reportData);
                    }
                }
            }
            catch (IndexOutOfRangeException cex)
            {
                GeneralEvents.Reference.WriteToLog(Constants.UpdatePosAnalysis + cex.Message + cex.StackTrace);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLog(Constants.UpdatePosAnalysis + ex.Message + ex.StackTrace);
            }
        }
        public void UpdateExcerAssign(List<ExerciseReport> reportData)
        {
            try
            {
                lock (dq)
                {
                    if (dq.Dispatcher.Thread != Thread.CurrentThread)
                    {
                        dq.Dispatcher.Invoke(DispatcherPriority.Normal,
                       new ThreadStart(delegate
                       {
                           // Each entry is added through SetExerciseReport, then the whole
                           // list is passed to the extension grid. The same two steps run on
                           // either thread.
                           reportData.ForEach(SetExerciseReport);
                           PopulateDataInExientionGrid(reportData);
                       }));
                    }
                    else
                    {
                        reportData.ForEach(SetExerciseReport);
                        PopulateDataInExientionGrid(reportData);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteToLog(Constants.UpdateExcerAssign + ex.Message + ex.StackTrace);
            }
        }

        private static FNOReportWindowRep objRequestMatserHolder = null;
        public static FNOReportWindowRep OBJRequestMastyerHolder
        {
            get
            {
                return objRequestMatserHolder;
            }
        }
    }
}
