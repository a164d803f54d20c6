/*
 * Exports a grid to a file and saves or deletes grid layout files on disk. SaveReport asks the
 * user for a target in the export folder and writes PDF when the chosen name ends in .pdf, XLS
 * otherwise. For XLS it clears three named column templates and the total summary, then puts them
 * back afterwards. The layout methods pick a file name prefix from the grid name and report type,
 * create the layout folder if needed and write the layout as XML, and RemoveLayout deletes such a
 * file. Each static method catches every exception and logs it instead of throwing.
 */
using System;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using DevExpress.Xpf.Grid;
using System.Windows.Forms;
using System.IO;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Core;
using Pelralix.TradeTiger.ReportServices;

// <summary>
// RptUtility.cs
// <para>It contains all the methods for saveing gridview extentions and methods</para>
// </summary>

namespace Pelralix.TradeTiger.AdminReport
{
    public class RptUtility
    {
        public RptUtility()
        {
        }

        /// <summary>
        /// The suggested file name is the export path, the report type and the exchange date in
        /// yyyyMMdd form. The filter offers only .xls, but a typed .pdf name is honoured below.
        /// </summary>
        public static void SaveReport(GridControl gc, ReportsName reportType)
        {
            // If the view is not a TableView, tblView is null and the XLS branch clears and
            // restores templates without writing a file.
            TableView tblView = gc.View as TableView;
            try
            {
                // The folder is created first so the dialog's initial directory exists.
                DirectoryInfo dirInfo = new DirectoryInfo(FoldersPath.Reference.ExportPath);
                if (!(dirInfo.Exists))
                {
                    dirInfo.Create();
                }
                System.Windows.Forms.SaveFileDialog exportDialog = new System.Windows.Forms.SaveFileDialog();
                exportDialog.Filter = "Excel|*.xls";
                exportDialog.InitialDirectory = FoldersPath.Reference.ExportPath;
                exportDialog.FileName = FoldersPath.Reference.ExportPath + reportType.ToString() + "-" + Constants.ExchangeTime.ToString("yyyyMMdd");
                exportDialog.DefaultExt = ".xls";

                if (exportDialog.ShowDialog() == DialogResult.OK)
                {
                    PrintableControlLink printableControlLink1 = new PrintableControlLink(tblView);
                    // The extension check ignores case. The PDF path exports the view as shown and
                    // returns without touching templates or the summary.
                    if (string.Equals(Path.GetExtension(exportDialog.FileName), ".pdf", StringComparison.OrdinalIgnoreCase))
                    {
                        printableControlLink1.ExportToPdf(exportDialog.FileName);
                        return;
                    }
                    else
                    {
                        MemoryStream actual = new MemoryStream();
                        // The original templates and summary flag are captured before anything is
                        // cleared, so the finally block can restore them even if the export
                        // throws.
                        System.Windows.DataTemplate rightTemplate = gc.Columns["summaryInnerRight"] != null ? gc.Columns["summaryInnerRight"].CellTemplate : null;
                        System.Windows.DataTemplate leftTemplate = gc.Columns["summaryInnerLeft"] != null ? gc.Columns["summaryInnerLeft"].CellTemplate : null;
                        System.Windows.DataTemplate daysTemplate = gc.Columns["tblDays"] != null ? gc.Columns["tblDays"].CellTemplate : null;
                        bool showTotalSummary = tblView != null && tblView.ShowTotalSummary;
                        try
                        {
                            // These custom cell templates are cleared before the Excel export and
                            // restored after export.
                            if (gc.Columns["summaryInnerRight"] != null) gc.Columns["summaryInnerRight"].CellTemplate = null;

                            if (gc.Columns["summaryInnerLeft"] != null) gc.Columns["summaryInnerLeft"].CellTemplate = null;
                            if (gc.Columns["tblDays"] != null) gc.Columns["tblDays"].CellTemplate = null;
                            long num = actual.Seek(0, SeekOrigin.Begin);
                            if (tblView != null)
                            {
                                // Total summary is turned off on the view before export and is
                                // restored afterwards.
                                tblView.ShowTotalSummary = false;
                                tblView.ExportToXls(exportDialog.FileName, new DevExpress.XtraPrinting.XlsExportOptions()
                                {
                                    AllowMerge = true
                                });
                            }
                        }
                        finally
                        {
                            // Columns are looked up by name again, so a grid lacking any of these
                            // columns is skipped here just as it was when clearing.
                            if (gc.Columns["summaryInnerRight"] != null) gc.Columns["summaryInnerRight"].CellTemplate = rightTemplate;
                            if (gc.Columns["summaryInnerLeft"] != null) gc.Columns["summaryInnerLeft"].CellTemplate = leftTemplate;
                            if (gc.Columns["tblDays"] != null) gc.Columns["tblDays"].CellTemplate = daysTemplate;
                            if (tblView != null) tblView.ShowTotalSummary = showTotalSummary;

                            if (actual != null)
                            {
                                actual.Dispose();
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Failures, including dialog errors, are logged with message and stack trace and
                // are not rethrown, so the caller gets no signal.
                EventLoging.AddEvent(GeneralEvents.Reference, "RptUtility", exc.Message + " : " + exc.StackTrace);
            }
        }

        /// <summary>
        /// The grid name is tested before the report type. For example, a grid named
        /// SummaryReportGrid with exchName NSE and report type X gives LayoutNSEAPI +
        /// "NSE-X-Layout.txt". The exchName value is used only in that first branch.
        /// </summary>
        public static void SaveReportLayout(GridControl gc, ReportsName reportType, string exchName)
        {
            try
            {
                string layoutName = string.Empty;

                if (gc.Name.Contains("SummaryReport"))
                {
                    layoutName = ReportName.LayoutNSEAPI + exchName + "-" + reportType.ToString() + "-Layout.txt";
                }
                else if (reportType == ReportsName.SummaryReport)
                {
                    layoutName = ReportName.LayoutSummaryReport + reportType.ToString() + "-Layout.txt";
                }
                else
                {
                    layoutName = ReportName.LayoutTradeDetailReport + reportType.ToString() + "-Layout.txt";
                }
                // The layout folder is created if missing so SaveLayoutToXml has a directory to
                // write into.
                DirectoryInfo dirInfo = new DirectoryInfo(FoldersPath.Reference.LayoutPath);

                if (!(dirInfo.Exists))
                {
                    dirInfo.Create();
                }

                System.Text.StringBuilder path = new System.Text.StringBuilder();
                // The folder path and file name are joined without adding a separator, so
                // LayoutPath must already end with one.
                path.Append(FoldersPath.Reference.LayoutPath).Append(layoutName);

                gc.SaveLayoutToXml(path.ToString());
            }
            catch (Exception exc)
            {
                EventLoging.AddEvent(GeneralEvents.Reference, "RptUtility", exc.Message + " : " + exc.StackTrace);
            }
        }

        /// <summary>
        /// A variant that chooses between only two prefixes and never includes an exchange name.
        /// Otherwise it builds the path and saves the layout the same way as SaveReportLayout.
        /// </summary>
        public static void SaveReportLayoutDeri(GridControl gc, ReportsName reportType)
        {
            try
            {
                string layoutName = string.Empty;

                if (gc.Name.Contains("SummaryReport"))
                {
                    layoutName = ReportName.LayoutDeri + reportType.ToString() + "-Layout.txt";
                }
                else
                {
                    layoutName = ReportName.LayoutTradeDetailReportDeri + reportType.ToString() + "-Layout.txt";
                }
                DirectoryInfo dirInfo = new DirectoryInfo(FoldersPath.Reference.LayoutPath);

                if (!(dirInfo.Exists))
                {
                    dirInfo.Create();
                }

                System.Text.StringBuilder path = new System.Text.StringBuilder();
                path.Append(FoldersPath.Reference.LayoutPath).Append(layoutName);

                gc.SaveLayoutToXml(path.ToString());
            }
            catch (Exception exc)
            {
                EventLoging.AddEvent(GeneralEvents.Reference, "MinirportsDeri - RptUtility", exc.Message + " : " + exc.StackTrace);
            }
        }

        /// <summary>
        /// A missing file is a no-op. Attributes are reset to Normal first so that a read-only
        /// layout file can still be deleted.
        /// </summary>
        public static void RemoveLayout(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    File.SetAttributes(path, FileAttributes.Normal);
                    File.Delete(path);
                }
            }
            catch (Exception exe)
            {
                EventLoging.AddEvent(GeneralEvents.Reference, "MinirportsDeri - RptUtility", exe.Message + " : " + exe.StackTrace);
            }
        }
    }
}
