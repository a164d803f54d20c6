/*
 * Static helpers for the order report grids: they export a grid's table view to a file picked in a
 * save dialog, save grid layouts as XML files whose names come from the report, delete layout
 * files, and keep one customer id per report in a static map. The folder comes from
 * FoldersPath.Reference in every case, and each folder is created first if it is missing. The
 * customer id map is shared by every caller. AddRptCustIds fills it, GetCustIdOfReport reads it
 * and ClearRptCustIds empties it, so a report can be added again only after a clear. Each helper
 * except the three map methods catches its own exceptions and logs them through GeneralEvents.
 */
using DevExpress.XtraPrinting;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.OrderReport
{
    public class OrderRptUtility
    {
        public OrderRptUtility()
        {
        }
        /// <summary>
        /// Holds at most one customer id per report, and because it is static every grid sees the
        /// same entries until ClearRptCustIds runs.
        /// </summary>
        private static Dictionary<ReportsName, string> reportCustIds = new Dictionary<ReportsName, string>();
        
        /// <summary>
        /// Asks the user for a target file and exports the grid's table view there, as PDF when the
        /// chosen name contains ".pdf" and as an Xls spreadsheet otherwise. Any failure is logged,
        /// not thrown.
        /// </summary>
        public static void SaveReport(GridControl gc, ReportsName reportType)
        {
            TableView tvw = gc.View as TableView;
            try
            {
                DirectoryInfo dInfo = new DirectoryInfo(FoldersPath.Reference.ExportPath);
                if (!dInfo.Exists)
                {
                    dInfo.Create();
                }

                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Title = "Save Report";
                dlg.InitialDirectory = FoldersPath.Reference.ExportPath;
                // The suggested name is plain concatenation, so ExportPath must end with a
                // directory separator; for report RqNewOrderBook it is the export path, then
                // "RqNewOrderBook_", then the exchange time as two-digit year, month and day.
                dlg.FileName = FoldersPath.Reference.ExportPath + reportType.ToString() + "_" + Constants.ExchangeTime.ToString("yyMMdd");
                dlg.Filter = "Excel (.Xls)|*.Xls";

                // Cancelling the dialog writes nothing.
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    PrintableControlLink link = new PrintableControlLink(tvw);
                    // The match is case-sensitive and must start after position 0, so a name
                    // ending in ".PDF" goes to the Xls branch.
                    if (dlg.FileName.IndexOf(".pdf") > 0)
                    {
                        link.ExportToPdf(dlg.FileName);
                    }
                    else
                    {
                        MemoryStream printStream = new MemoryStream();
                        // The current setting is captured before it is changed so that the finally
                        // block can restore it even when the export throws; a missing table view
                        // counts as false.
                        bool showTotalSummary = tvw != null && tvw.ShowTotalSummary;
                        try
                        {
                            // Each of the three tagged group-summary items that exists has its
                            // DataContext set to null, and an absent tag is skipped; the
                            // DataContext stays null after the export.
                            if (gc.GroupSummary.FindItemByTag("FilteredTotalQty") != null)
                                gc.GroupSummary.FindItemByTag("FilteredTotalQty").DataContext = null;
                            if (gc.GroupSummary.FindItemByTag("FilteredTotalQtyTrade") != null)
                                gc.GroupSummary.FindItemByTag("FilteredTotalQtyTrade").DataContext = null;
                            if (gc.GroupSummary.FindItemByTag("FilteredTotalQtyNF") != null)
                                gc.GroupSummary.FindItemByTag("FilteredTotalQtyNF").DataContext = null;

                            printStream.Seek(0, SeekOrigin.Begin);
                            // When the grid's view is not a TableView, nothing is written to the
                            // chosen path even though the dialog returned OK.
                            if (tvw != null)
                            {
                                // The total summary row is switched off before export and is
                                // restored afterwards.
                                tvw.ShowTotalSummary = false;
                                tvw.ExportToXls(dlg.FileName, new XlsExportOptions()
                                {
                                    ShowGridLines = true
                                });
                            }
                        }
                        finally
                        {
                            if (tvw != null) tvw.ShowTotalSummary = showTotalSummary;
                            if (printStream != null)
                                printStream.Dispose();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures from folder creation, the dialog or either export all end here and are
                // logged, not rethrown.
                GeneralEvents.Reference.OnLogMessage("SaveLayoutOrderEntry", ex.Message + ":" + ex.StackTrace);
            }
        }

        public static void SaveReportLayout(GridControl gc, ReportsName reportType)
        {
            try
            {
                string strFileName = string.Empty;
                // Casting a Tag that is not a string throws InvalidCastException, which is caught
                // and logged, so no layout is saved.
                if ((string)gc.Tag == "frmReOP")
                {
                    strFileName = "Layout_" + reportType.ToString() + "_Reports.xml";
                }
                else
                {
                    strFileName = "Layout_" + ((ReportsName)reportType == ReportsName.RqTradeHistory ? Enum.GetName(typeof(ReportsName), reportType) : reportType.ToString()) + "_Reports.xml";
                }
                DirectoryInfo dInfo = new DirectoryInfo(FoldersPath.Reference.LayoutPath);
                if (!dInfo.Exists)
                {
                    dInfo.Create();
                }
                // The layout path is joined without a separator, giving for example LayoutPath
                // followed by "Layout_RqTradeHistory_Reports.xml".
                StringBuilder sb = new StringBuilder().Append(FoldersPath.Reference.LayoutPath).Append(strFileName);
                gc.SaveLayoutToXml(sb.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogMessage("SaveLayoutOrderEntry", ex.Message + ":" + ex.StackTrace);
            }
        }

        public static void SaveReportLayoutDeri(GridControl gc, ReportsName reportType)
        {
            try
            {
                string strFileName = string.Empty;
                if ((string)gc.Tag == "frmReOP")
                {
                    // The "Layout_DER_" prefix keeps derivative layouts in files separate from the
                    // "Layout_" files of a report with the same name.
                    strFileName = "Layout_DER_" + reportType.ToString() + "_Reports.xml";
                }
                else
                {
                    strFileName = "Layout_DER_" + reportType.ToString() + "_Reports.xml";
                }
                DirectoryInfo dInfo = new DirectoryInfo(FoldersPath.Reference.LayoutPath);
                if (!dInfo.Exists)
                {
                    dInfo.Create();
                }
                StringBuilder sb = new StringBuilder().Append(FoldersPath.Reference.LayoutPath).Append(strFileName);
                gc.SaveLayoutToXml(sb.ToString());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogMessage("SaveLayoutOrderEntryDeri", ex.Message + ":" + ex.StackTrace);
            }
        }

        public static void RemoveLayout(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    // The attributes are reset first because File.Delete refuses a read-only file;
                    // a path that does not exist is left alone without error.
                    File.SetAttributes(path, FileAttributes.Normal);
                    File.Delete(path);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogMessage("RemoveLayout", ex.Message + ":" + ex.StackTrace);
            }
        }

        public static void AddRptCustIds(ReportsName report, string custId)
        {
            // Dictionary.Add throws ArgumentException for a report that is already present, and
            // this method does not catch it, so the exception reaches the caller.
            reportCustIds.Add(report, custId);
        }
        
        public static  void ClearRptCustIds()
        {
            reportCustIds.Clear();
        }

        public static string GetCustIdOfReport(ReportsName Report)
        {
            string custId = string.Empty;
            // For a report with no entry, TryGetValue sets custId to null, so the caller gets null
            // and not the empty string it started with.
            bool adn = reportCustIds.TryGetValue(Report, out custId);
            return custId;
        }
    } 
}
