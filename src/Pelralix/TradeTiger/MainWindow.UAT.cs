using System.Collections.Generic;
using System.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The order reports whose tables the network handler (MainWindow.xaml.cs) takes for user activity
    /// tracking when the network is lost: prelist is the program's report holder, GetData keeps a copy of
    /// each table it is given.
    /// </summary>
    internal static class UATOrderReport
    {
        internal static readonly List<DataTable> Tables = new List<DataTable>();

        internal static RequestUtilityNew prelist
        {
            get { return RequestUtilityNew.ObjRequestUtilityNew; }
        }

        internal static void GetData(DataTable dt)
        {
            if (dt != null)
                Tables.Add(dt.Copy());
        }
    }

    public partial class MainWindow
    {
        /// <summary>
        /// Logs the F&amp;O and currency derivative positions (the F&amp;O net position and currency limit
        /// tables UATOrderReport was given) once the network is lost.
        /// </summary>
        void UpdateRMPositionOf_FO_CD()
        {
            DataTable fo = UATOrderReport.prelist.oNFNetPostion.dtNFNetPostionReport;
            DataTable cd = UATOrderReport.prelist.oNCCurrencyLimit.dtNCCurLimitStatement;
            Constants.Logger.LogInfo("RM position FO: " + (fo == null ? 0 : fo.Rows.Count) + ", CD: " + (cd == null ? 0 : cd.Rows.Count));
        }
    }
}
