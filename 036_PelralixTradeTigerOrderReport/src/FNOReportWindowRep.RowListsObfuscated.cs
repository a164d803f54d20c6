using System.ComponentModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Members of FNOReportWindowRep that its pieces read under their obfuscated names and that no
    /// piece declares; each has the type its uses give (.2 RefreshGrid, SetExerciseReport,
    /// SetPosAnalysisReport; .2.xaml.cs the scrip list; .3 the request handlers).
    /// </summary>
    public partial class FNOReportWindowRep
    {
        // The position analysis rows (.2 SetPosAnalysisReport adds them, .3 clears them on a new request).
        BindingList<Pelralix.TradeTiger.TS.Derivatives.PosAnalysisReport> bx = new BindingList<Pelralix.TradeTiger.TS.Derivatives.PosAnalysisReport>();
        // The exercise rows (.2 SetExerciseReport adds them, .3 clears them on a new request).
        BindingList<Pelralix.TradeTiger.TS.Derivatives.ExerciseReport> bz = new BindingList<Pelralix.TradeTiger.TS.Derivatives.ExerciseReport>();
        // The scrip names of the scrip filter, "All" first (.2.xaml.cs).
        BindingList<string> bv = new BindingList<string>();

        /// <summary>
        /// The window's error log: each piece hands it the failure text it has built.
        /// </summary>
        void E(string message)
        {
            GeneralEvents.Reference.WriteLogFileOnError(this, message);
        }
    }
}
