using System.Collections.Generic;
using System.Data;

namespace Pelralix.TradeTiger.ReportServices
{
    public partial class DPSR
    {
        /// <summary>
        /// The scrips of the DPSR report, once each, in the order of its rows (the ScripCode column): the scrip list
        /// the DPSR view (DPSRVM.UpdateScripCombo, LoadComboLists) offers.
        /// </summary>
        public List<string> GetReportScripsFromFOMasterList()
        {
            List<string> scrips = new List<string>();
            if (dtDPSRReport == null || !dtDPSRReport.Columns.Contains("ScripCode"))
                return scrips;
            foreach (DataRow row in dtDPSRReport.Rows)
            {
                string scrip = System.Convert.ToString(row["ScripCode"]);
                if (!string.IsNullOrEmpty(scrip) && !scrips.Contains(scrip))
                    scrips.Add(scrip);
            }
            return scrips;
        }
    }
}
