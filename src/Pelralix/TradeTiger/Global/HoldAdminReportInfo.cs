/*
 * Carries one holdings admin report: its filter choices, their descriptive texts, the report and
 * child DataTables and a scrip array. It is marked serializable; the string fields start empty
 * rather than null, while the tables and the array start null.
 */
using System;
using System.Data;

namespace Pelralix.TradeTiger.Global
{
    [Serializable]
    public class HoldAdminReportInfo
    {
        public int TxtVal;
        public string CustName = string.Empty;
        public string ScripName = string.Empty;
        public string OrderStatus = string.Empty;
        public string Filter = string.Empty;
        public string Comparison = string.Empty;
        public string CustFilterInfo = string.Empty;
        public string ScripFilterInfo = string.Empty;
        public string OrdStatusFilterInfo = string.Empty;
        public string DPBalValFilterInfo = string.Empty;
        public DataTable dtReport;
        public DataTable dtChildBktReport;
        public DataTable dtReportChildTemp;
        public object[] objScrip;
    }
}
