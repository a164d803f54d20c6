using System.Collections.Generic;
using System.Data;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.AdminReport
{
    /// <summary>
    /// Fields of AdminReportRep that its members read under their obfuscated names; each has the
    /// type its uses give.
    /// </summary>
    public partial class AdminReportRep
    {
        // The report's tables: aa the report itself (rows, columns, Select, AcceptChanges; made in the
        // constructor), the others the detail tables the report's members clear, select from and fill.
        DataTable aa;
        DataTable ab;
        DataTable ac;
        DataTable ad;
        DataTable ae;
        DataTable af;
        DataTable ag = new DataTable();
        // The data set of the report's tables (made in the constructor), which ClearReportTables empties.
        DataSet z;
        DataTable ah = new DataTable();
        // The scrips the report's menu adds to a market watch.
        List<MarketWatchItem> ai = new List<MarketWatchItem>();
        // The rows RefreshPendingOrder moves into the pending parent, counter and child rows.
        DataTable resultTable;
        // Trader ID to trader description (ao), and the report options list (ap).
        Dictionary<string, string> ao = new Dictionary<string, string>();
        Dictionary<string, string> ap = new Dictionary<string, string>();
        // The values LookupValue reads by key.
        Dictionary<string, string> an = new Dictionary<string, string>();
        // Strike price and segment to scrip code of the option rows already added.
        Dictionary<string, string> bs = new Dictionary<string, string>();
        // The sorted scrip lists of the filters.
        List<string> bj = new List<string>();
        List<string> bk = new List<string>();
        List<string> bl = new List<string>();
        List<string> bm = new List<string>();
        List<string> bn = new List<string>();
        List<string> bo = new List<string>();
        List<string> bp = new List<string>();
        List<string> bq = new List<string>();
        List<string> br = new List<string>();
        // The focused row's client code (bf) and the copies the new rows take (az, ba).
        string az;
        string ba;
        string bf;
        string au;
        bool bh;
        bool bu;
        int bg;
        // The export file dialog and the file it chose.
        System.Windows.Forms.SaveFileDialog hv = new System.Windows.Forms.SaveFileDialog();
        string hw;
    }
}
