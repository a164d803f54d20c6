/*
 * Declares the delegate types AdminReportRep uses for its callbacks, two private enums and two
 * nested helpers. MHB writes report rows to a pipe-separated text file. ExportToTextFile gets a
 * FileName from hx.hv and creates the file to check that it opens. It then selects rows from hx.aa
 * by ChannelCode and report name and turns each row into one line through BuildLine.
 * GridRowTabFocus moves keyboard focus into the selected tab of the DXTabControl bound to a given
 * grid row; Grid and RowArgs must be set before FocusSelectedTab is called.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.TS.Equity;
using System.Windows.Forms;
using Pelralix.TradeTiger.ReportServices;

namespace Pelralix.TradeTiger.AdminReport
{
    public partial class AdminReportRep
    {
        public delegate void OnTransferHandler(string e);
        public delegate void OnCancelAllOrderHandler(List<OrderInfo> e, Constants.OrderType orderType);
        public delegate void OnModifyOrderHandler(OrderInfo e, bool fWindow);
        public delegate void OnSqaureOffAllOrderHandler(List<OrderInfo> e);
        public delegate void OnBuySellHandler(object sender, OrderInfo e);
        public delegate void OnLoadScripForAdminReportHandler(object sender, string e);
        public delegate void OnOrderDetailRequestHandler(Constants.TradeRequestTranCode sender, string e);
        public delegate void OnTickReqForOrderHandler(object sender, string exchange, string scripCode);
        public delegate void OnLoggerHandler(object sender, string s);
        public delegate void OnRequestHandle(object sender, string qry);
        public delegate void OnProcessAllOrderHandler(List<IOrder> lstOrder, OrderType orderType, OrderInvoke orderInvoke);
        public delegate void OnInvokeGraphHandler(object sender, string exchangeName, string scripCode);
        public delegate void OnGraphRequestMarketPriceHanlder(List<MarketWatchItem> e);
        public delegate void OnAddToMarketWatchHandler(string reportName, List<MarketWatchItem> lst);
        /// <summary>
        /// Because the default sits on the delegate parameter, OrderInvoke.None is passed whenever
        /// a caller of this delegate type leaves out the second argument.
        /// </summary>
        public delegate void OnPopUpOrderHandler(IOrder order, OrderInvoke orderInvoke = OrderInvoke.None);
        public delegate void OnPopUpAdminOrdHandler(IOrder order, OrderInvoke isSquareOff);
        public delegate void OnOpenEODHandler(string customerID);
        public delegate void OnShtRepReqHandler(object sender, string rep, string exch);

        private enum ReportLevel
        {
            Level0 = 0,
            Level1 = 1,
            Level2 = 2,
            Level3 = 3,
            Level4 = 4,
            Level5 = 5,
        }

        private enum ReportColumn
        {
            Column1 = 1,
            Column5 = 5,
            Column7 = 7,
            Column10 = 10,
            Column22 = 22,
            Column44 = 44,
            Column47 = 47,
            Column48 = 48,
            Column49 = 49,
            Column51 = 51,
            Column57 = 57,
        }

        private sealed partial class MHB
        {
            /// <summary>
            /// Every member MHB reads or writes, such as hv, hw, bx and aa, is reached through this
            /// AdminReportRep, so it must be set before ExportToTextFile runs.
            /// </summary>
            internal AdminReportRep hx;
            /// <summary>
            /// Only these three names, compared with hx.bx.Text, produce output. The first picks
            /// the channel filter and ChannelReportColumns, and the other two share the second
            /// filter and ReportColumns.
            /// </summary>
            private const string ChannelOrderReport = "Report1";
            private const string OrderReportA = "Report2";
            private const string OrderReportB = "Report3";
            private const string ExportHeader = "Admin Report Export";
            private const string FieldSeparator = "|";
            private const string DateFormat = "dd/MM/yyyy HH:mm:ss";

            /// <summary>
            /// Names of the only columns BuildLine parses as dates and rewrites in DateFormat;
            /// every other column is written as its plain text.
            /// </summary>
            private static readonly string[] DateColumns = { "Column10", "Column11" };

            /// <summary>
            /// Fourteen columns, written in this order, for rows whose ChannelCode equals
            /// Constants.IgniteChannelCode.
            /// </summary>
            private static readonly string[] ChannelReportColumns =
            {
                "Column01", "Column02", "Column03", "Column04", "Column05", "Column06", "Column07",
                "Column08", "Column09", "Column10", "Column11", "Column12", "Column13", "Column14"
            };

            /// <summary>
            /// Twenty-four columns in written order for the other two reports: Column05 and
            /// Column14 of the channel list are left out, Column15 to Column26 are added, and the
            /// shared columns are reordered.
            /// </summary>
            private static readonly string[] ReportColumns =
            {
                "Column15", "Column03", "Column04", "Column06", "Column07", "Column09", "Column13",
                "Column10", "Column11", "Column16", "Column12", "Column01", "Column02", "Column08",
                "Column17", "Column18", "Column19", "Column20", "Column21", "Column22", "Column23",
                "Column24", "Column25", "Column26"
            };

            // +++++++ This method is used to export grid data into text file. +++++++
            internal void ExportToTextFile()
            {
                // Nothing is exported unless ShowDialog returns OK. The FileName is stored in
                // hx.hw before any file work, so hw holds it even if the export later fails.
                if (hx.hv.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return;
                hx.hw = hx.hv.FileName;

                try
                {
                    // Creating and at once closing the file empties any existing content and
                    // checks that it can be opened. An IOException, as when another program holds
                    // the file, ends the export with a warning; any other error shows its message
                    // and also ends it.
                    File.Create(hx.hv.FileName).Close();
                }
                catch (IOException)
                {
                    CustomMessageBox.CustomMessageBox.Show("The file is in use by another program. Please close it and try again.", "Export",
                        CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                        CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning,
                        CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    return;
                }
                catch (Exception ex)
                {
                    System.Windows.MessageBox.Show(ex.Message);
                    return;
                }

                try
                {
                    using (StreamWriter writer = new StreamWriter(hx.hv.FileName))
                    {
                        string reportName = hx.bx.Text;
                        // For any other report name nothing is written, not even the header, and
                        // the file is left empty.
                        if (reportName == ChannelOrderReport || reportName == OrderReportA || reportName == OrderReportB)
                        {
                            writer.WriteLine(ExportHeader);
                            if (reportName == ChannelOrderReport)
                            {
                                foreach (DataRow row in hx.aa.Select("ChannelCode = '" + Constants.IgniteChannelCode + "'"))
                                    writer.WriteLine(BuildLine(row, ChannelReportColumns));
                            }
                            else
                            {
                                // These rows must lack the channel code and also match the current
                                // report name, so rows of Report2 never appear in a Report3
                                // export.
                                foreach (DataRow row in hx.aa.Select("ChannelCode <> '" + Constants.IgniteChannelCode + "' AND ReportName = '" + hx.bx.Text + "'"))
                                    writer.WriteLine(BuildLine(row, ReportColumns));
                            }
                        }
                        writer.Close();
                    }

                    // The prompt comes after the writer is disposed, so the file is complete
                    // before its path is passed to Process.Start.
                    if (System.Windows.Forms.MessageBox.Show("Data exported successfully. Do you want to open the file?", System.Windows.Forms.Application.ProductName, System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        Process.Start(hx.hv.FileName);
                    }
                }
                catch (Exception ex)
                {
                    // Failures while writing or opening are logged and shown to the user, as the
                    // file may be left partly written.
                    GeneralEvents.Reference.RaiseLoggerEvent(hx, "Exception occurred in AdminReportRep.ExportToTextFile:" + ex + " " + ex.Message);
                    System.Windows.MessageBox.Show(ex.Message);
                }
            }

            /// <summary>
            /// Builds one line by reading each named column of the row in array order and joining
            /// the texts with FieldSeparator. For example, three columns holding A, an empty value
            /// and C give A||C. A column name the row does not have throws and ends the export.
            /// </summary>
            private static string BuildLine(DataRow row, string[] columns)
            {
                string[] fields = new string[columns.Length];
                for (int i = 0; i < columns.Length; i++)
                {
                    string text = System.Convert.ToString(row[columns[i]]);
                    // Only Column10 and Column11 are reformatted. An empty value, such as DBNull,
                    // is written as empty text; any other value that is not a date throws here and
                    // stops the whole export.
                    if (text.Length > 0 && Array.IndexOf(DateColumns, columns[i]) >= 0)
                        text = System.Convert.ToDateTime(text).ToString(DateFormat);
                    fields[i] = text;
                }
                return string.Join(FieldSeparator, fields);
            }
        }

        /// <summary>
        /// Holds the grid to search and the row event whose Row identifies the wanted tab control;
        /// IsRowTabControl reads RowArgs.Row on every check.
        /// </summary>
        private sealed class GridRowTabFocus
        {
            public GridControl Grid;
            public RowEventArgs RowArgs;

            internal void FocusSelectedTab()
            {
                // IsRowTabControl is the search predicate, so only a DXTabControl whose
                // DataContext is the event's row can be returned; if none is found, nothing is
                // focused.
                DXTabControl tabControl = LayoutHelper.FindElement(Grid, IsRowTabControl) as DXTabControl;
                if (tabControl == null)
                    return;
                // Only content that is a UIElement can take focus; any other content of the
                // selected tab is left alone.
                UIElement content = tabControl.SelectedContainer.Content as UIElement;
                if (content != null)
                    content.Focus();
            }

            internal bool IsRowTabControl(FrameworkElement element)
            {
                // Both sides are typed as object, so this is a reference comparison: the tab
                // control must hold the very same row object.
                if (element is DXTabControl)
                    return element.DataContext == RowArgs.Row;
                return false;
            }
        }
    }
}
