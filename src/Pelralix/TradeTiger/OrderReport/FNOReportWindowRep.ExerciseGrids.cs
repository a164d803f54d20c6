using System.Collections.Generic;
using Pelralix.TradeTiger.TS.Derivatives;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// The grid fillers of the F&amp;O report window's exercise/assignment and position analysis reports, which
    /// UpdateExcerAssign and UpdatePosAnalysis call once the rows are in their lists.
    /// </summary>
    public partial class FNOReportWindowRep
    {
        /// <summary>
        /// Shows the exercise/assignment rows (bz, filled by SetExerciseReport) in the report grid, bound as the
        /// report's "Exercise Report" view binds them. The caller holds the grid's lock.
        /// </summary>
        private void PopulateDataInExientionGrid(List<ExerciseReport> reportData)
        {
            dq.ItemsSource = null;
            dq.ItemsSource = bz;
            dq.RefreshData();
        }

        /// <summary>
        /// Shows the position analysis rows (bx, filled by SetPosAnalysisReport) in the report grid, bound as the
        /// report's "POS Analysis Report" view binds them. The caller holds the grid's lock.
        /// </summary>
        private void PopulateDataInDebitCreditGrid(List<PosAnalysisReport> reportData)
        {
            dq.ItemsSource = null;
            dq.ItemsSource = bx;
            dq.RefreshData();
        }
    }
}
