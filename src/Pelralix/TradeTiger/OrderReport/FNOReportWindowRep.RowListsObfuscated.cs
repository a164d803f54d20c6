using System.ComponentModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Members of FNOReportWindowRep that RefreshGrid, SetExerciseReport, SetPosAnalysisReport, the scrip
    /// list's Display and the request handlers read under their obfuscated names.
    /// </summary>
    public partial class FNOReportWindowRep
    {
        // The position analysis rows (SetPosAnalysisReport adds them, mnugetlatest_ItemClick clears them on a new request).
        BindingList<Pelralix.TradeTiger.TS.Derivatives.PosAnalysisReport> bx = new BindingList<Pelralix.TradeTiger.TS.Derivatives.PosAnalysisReport>();
        // The exercise rows (SetExerciseReport adds them, mnugetlatest_ItemClick clears them on a new request).
        BindingList<Pelralix.TradeTiger.TS.Derivatives.ExerciseReport> bz = new BindingList<Pelralix.TradeTiger.TS.Derivatives.ExerciseReport>();
        // The scrip names of the scrip filter, "All" first (Display, UpdateScripList).
        BindingList<string> bv = new BindingList<string>();

        /// <summary>
        /// The window's error log: each caller hands it the failure text it has built.
        /// </summary>
        void E(string message)
        {
            GeneralEvents.Reference.WriteLogFileOnError(this, message);
        }
    }
}
