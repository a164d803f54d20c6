using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.AdminReport
{
    /// <summary>
    /// The view setup AdminReportRep's constructor calls.
    /// </summary>
    public partial class AdminReportRep
    {
        /// <summary>
        /// The constructor's view setup, once the lists, dictionaries and tables exist: the report
        /// type, filter and client lists, the trade modification dialog and the progress bar's
        /// start state (setup steps of the report that nothing else calls).
        /// </summary>
        private void InitializeReportView()
        {
            LoadComboItems();
            CreateTradeModification();
            InitialLoadingBarProperties();
        }

        /// <summary>
        /// Sorts the report grid dy by the column standing at the given position (ascending); the
        /// combined scrip list's rebuild in LoadScrip sorts by the first one.
        /// </summary>
        private void SortGridPositionColumn(int position)
        {
            GridColumn column = dy.Columns.FirstOrDefault(c => c.VisibleIndex == position);
            if (column != null)
            {
                dy.SortBy(column, ColumnSortOrder.Ascending);
            }
        }

        /// <summary>
        /// Shows the scrip list LoadScrip keeps for the exchange in the scrip picker ce, when that
        /// exchange is the one chosen in bx (the lists under the same exchange texts as LoadScrip's).
        /// </summary>
        private void RefreshScripList(string exchange)
        {
            if (exchange != Convert.ToString(bx.SelectedItem))
            {
                return;
            }
            List<string> scrips = null;
            if (exchange == ResourceManager.GetString("B1222"))
            {
                scrips = bj;
            }
            else if (exchange == ResourceManager.GetString("B1237"))
            {
                scrips = bk;
            }
            else if (exchange == ResourceManager.GetString("B1251"))
            {
                scrips = bm;
            }
            else if (exchange == ResourceManager.GetString("B1262"))
            {
                scrips = bn;
            }
            else if (exchange == ResourceManager.GetString("B1244"))
            {
                scrips = bl;
            }
            else if (exchange == ResourceManager.GetString("B4174"))
            {
                scrips = bo;
            }
            else if (exchange == ResourceManager.GetString("B4185"))
            {
                scrips = bp;
            }
            else if (exchange == ResourceManager.GetString("B4200"))
            {
                scrips = bq;
            }
            else if (exchange == ResourceManager.GetString("B4215"))
            {
                scrips = br;
            }
            ce.ItemsSource = scrips;
        }

        /// <summary>
        /// Puts the report grid back to no columns and no sorting, once ClearAllReports has emptied
        /// the tables and detached its source.
        /// </summary>
        private void ResetReportView()
        {
            dy.ClearSorting();
            dy.Columns.Clear();
        }

        /// <summary>
        /// Shows the report the arguments name: selects it in the report type list bv (when listed)
        /// and refills the exchange list bx with the arguments' exchange selected.
        /// </summary>
        private void ShowReport(object sender, AdminEventArgs e)
        {
            if (bv.Items.Contains(e.Report))
            {
                bv.SelectedItem = e.Report;
            }
            FillExchangeCombo(e.Exchange);
        }

        /// <summary>
        /// Writes the table to the file fileInfo names, as the voice logger writes its file: a line of
        /// the column names, then a line a row, fields separated by commas (line holds the row being
        /// written).
        /// </summary>
        private void WriteVLogFile(DataTable dt, string sExchange, FileInfo fileInfo, string line)
        {
            try
            {
                using (StreamWriter writer = new StreamWriter(fileInfo.PathFile))
                {
                    writer.WriteLine(string.Join(",", dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
                    foreach (DataRow dataRow in dt.Rows)
                    {
                        line = string.Join(",", dataRow.ItemArray.Select(v => Convert.ToString(v)));
                        writer.WriteLine(line);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.OnExceptionWriteToLog(GeneralEvents.Reference, this, ex.Message + ex.StackTrace);
            }
        }
    }
}
