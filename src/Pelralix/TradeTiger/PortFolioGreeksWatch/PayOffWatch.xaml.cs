/*
 * Shows a payoff table built from a CPayoff and exports it to CSV. The constructor builds a
 * five-column DataTable, binds it to the grid and sets numeric masks. OnShowPayoff clears and
 * refills that table through FillPayOff, one row per distinct strike found in both the put and
 * call value tables, then rebinds the grid to a view sorted by strike. The export button asks for
 * a file name, checks through IsFileLocked that the file can be opened for writing, and writes the
 * table on a background thread, with write errors logged and shown through ReportExportError.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.PortFolioGreeksWatch
{
    /// <summary>
    /// Interaction logic for PayOffWatch.xaml
    /// </summary>
    public partial class PayOffWatch : Window
    {
        #region Private Declarations

        /// <summary>
        /// Holds the rows that OnShowPayoff rebuilds and the export writes; after a payoff with
        /// rows the grid shows it through a sorted view, not directly.
        /// </summary>
        public DataTable dt;
        /// <summary>
        /// Delegate run by the export thread, replaced on each export.
        /// </summary>
        ThreadStart thrstrt;

        #endregion

        #region Constructor

        public PayOffWatch(string title)
        {
            InitializeComponent();

            // StrikePrice is typed double so the view sorts it numerically; the cost columns are
            // typed string, so their values are kept as text.
            dt = new DataTable();
            DataColumn StrikePrice = new DataColumn("StrikePrice", typeof(double));
            DataColumn BuyCost = new DataColumn("BuyCost", typeof(string));
            DataColumn SellCost = new DataColumn("SellCost", typeof(string));
            DataColumn AvgBuyCost = new DataColumn("AvgBuyCost", typeof(string));
            DataColumn AvgSellCost = new DataColumn("AvgSellCost", typeof(string));
            dt.Columns.AddRange(new DataColumn[] { StrikePrice, BuyCost, SellCost, AvgBuyCost, AvgSellCost });

            gridPayOff.DataSource = dt;

            // Each column's numeric mask allows five integer digits and two decimals, and the mask
            // is also used as the display format.
            colStrikePrice.EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings { Mask = "#####.##", MaskType = DevExpress.Xpf.Editors.MaskType.Numeric, MaskUseAsDisplayFormat = true };
            colBuyCost.EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings { Mask = "#####.##", MaskType = DevExpress.Xpf.Editors.MaskType.Numeric, MaskUseAsDisplayFormat = true };
            colSellCost.EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings { Mask = "#####.##", MaskType = DevExpress.Xpf.Editors.MaskType.Numeric, MaskUseAsDisplayFormat = true };
            colAvgBuyCost.EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings { Mask = "#####.##", MaskType = DevExpress.Xpf.Editors.MaskType.Numeric, MaskUseAsDisplayFormat = true };
            colAvgSellCost.EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings { Mask = "#####.##", MaskType = DevExpress.Xpf.Editors.MaskType.Numeric, MaskUseAsDisplayFormat = true };

            this.Title = title;
        }

        #endregion

        #region Public Methods

        public void OnShowPayoff(CPayoff cpay)
        {
            DataView dv = null;
            try
            {
                dt.Rows.Clear();
                HashSet<int> filledStrikes = new HashSet<int>();
                // Puts are visited before calls and the set skips strikes already seen, so with
                // puts {100, 200} and calls {200, 300} the strikes 100, 200 and 300 are each tried
                // once.
                foreach (int strVal in cpay.PutStrikeList)
                {
                    if (filledStrikes.Add(strVal))
                        FillPayOff(cpay, strVal);
                }
                foreach (int strVal in cpay.CallStrikeList)
                {
                    if (filledStrikes.Add(strVal))
                        FillPayOff(cpay, strVal);
                }
                // Unbinding first drops the old view; when no strike yields a row the grid is left
                // with no source rather than an empty table.
                gridPayOff.DataSource = null;
                if (dt.Rows.Count > 0)
                {
                    dv = new DataView(dt);
                    // Sorting works on the double column, so 9500 comes before 10000 as numbers.
                    dv.Sort = "StrikePrice";
                    gridPayOff.DataSource = dv;
                }
            }
            catch (Exception ex)
            {
                // If a row fails midway, the rows already added stay in dt and the grid keeps its
                // previous source, because the loops run before the unbinding.
                GlobalLogger.LogException(MethodInfo.GetCurrentMethod().DeclaringType, MethodInfo.GetCurrentMethod().Name, ex);
            }
            finally
            {
                dv = null;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Adds a row only when the strike is a key in both HTPutValues and HTCallValues; a strike
        /// missing from either is skipped without a row or a message.
        /// </summary>
        private void FillPayOff(CPayoff cpay, int iStrikePrice)
        {
            if (cpay.HTPutValues.ContainsKey(iStrikePrice))
            {
                if (cpay.HTCallValues.ContainsKey(iStrikePrice))
                {
                    DataRow dr = dt.NewRow();
                    // Strikes are kept as integers scaled by 100, so 1050025 becomes 10500.25. The
                    // column is typed double, so the value is stored as a number.
                    dr["StrikePrice"] = (Convert.ToDouble((object)iStrikePrice, CultureInfo.InvariantCulture) / 100d);
                    // The put value becomes the buy cost and the call value the sell cost, both
                    // divided by 100 like the strike.
                    dr["BuyCost"] = (cpay.HTPutValues[iStrikePrice] / 100d);
                    dr["SellCost"] = (cpay.HTCallValues[iStrikePrice] / 100d);

                    // The quantity is summed over every row of dtPayoffqty, not per strike, so all
                    // rows divide by the same total; with no rows the sum is DBNull,
                    // Convert.ToInt64 throws, and OnShowPayoff logs it.
                    long Qty = Convert.ToInt64(cpay.dtPayoffqty.Compute("Sum(Qty)", ""));

                    // Example: a put value of 5000 gives a buy cost of 50, and with a total Qty of
                    // 50 an average of 1.
                    dr["AvgBuyCost"] = (cpay.HTPutValues[iStrikePrice] / 100d) / Qty;
                    dr["AvgSellCost"] = (cpay.HTCallValues[iStrikePrice] / 100d) / Qty;
                    dt.Rows.Add(dr);
                }
            }
        }

        /// <summary>
        /// Returns true only when opening an existing file for writing throws an IOException; a
        /// file that does not exist counts as unlocked, and other exceptions reach the caller's
        /// catch.
        /// </summary>
        protected virtual bool IsFileLocked(FileInfo file)
        {
            FileStream stream = null;

            try
            {
                if (File.Exists(file.FullName))
                {
                    using (StreamWriter sw = new StreamWriter(file.FullName, false))
                    { }
                }
            }
            catch (IOException)
            {
                //the file is unavailable because it is:
                //still being written to
                //or being processed by another thread
                return true;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            //file is not locked
            return false;
        }

        /// <summary>
        /// Runs on the export thread, so after logging it hands the message box to the window's
        /// dispatcher with BeginInvoke.
        /// </summary>
        private void ReportExportError(Exception ex)
        {
            GlobalLogger.LogException(MethodInfo.GetCurrentMethod().DeclaringType, MethodInfo.GetCurrentMethod().Name, ex);
            Dispatcher.BeginInvoke(new Action(() => Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Export could not be completed. " + ex.Message, "Export")));
        }

        /// <summary>
        /// Uppercases only the first character, so "strikePrice" becomes "StrikePrice"; null or
        /// empty input gives an empty string.
        /// </summary>
        private static string CorrectCase(string str)
        {
            if (string.IsNullOrEmpty(str))
                return string.Empty;
            char res = char.ToUpper(str[0]);
            return res + str.Substring(1);
        }

        private void btnExportData_Click(object sender, RoutedEventArgs e)
        {
            string title = this.Title;
            try
            {
                // The folder is created first so the dialog's initial directory exists.
                DirectoryInfo folder = new DirectoryInfo(Pelralix.TradeTiger.Tools.FoldersPath.Reference.ApplicationDataPath);
                if (!folder.Exists)
                {
                    folder.Create();
                }
                System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
                dialog.DefaultExt = "*.csv";
                dialog.InitialDirectory = Pelralix.TradeTiger.Tools.FoldersPath.Reference.ApplicationDataPath;
                dialog.FileName =  title + ".csv";
                dialog.Filter = "CSV File (*.csv)|*.csv";
                // Cancelling the dialog ends the handler without writing anything.
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    FileInfo fileExist = new FileInfo(dialog.FileName);
                    if (IsFileLocked(fileExist))
                    {
                        Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Please close excel file where you have saved. and try again.");
                    }
                    else
                    {
                     // The lambda captures the dialog and reads dt when the thread runs, not when
                     // the delegate is built.
                     thrstrt = new ThreadStart(() =>
                    {
                        using (StreamWriter writetext = new StreamWriter(dialog.FileName, false))
                        {
                            try
                            {
                                int headerCount = dt.Columns.Count;
                                for (int i = 0; i < headerCount; i++)
                                {
                                    // Captions default to the column names unless set elsewhere.
                                    string actualNm = dt.Columns[i].Caption;
                                    if (actualNm.Equals("S.N."))
                                        actualNm = "SN";
                                    writetext.Write(CorrectCase(actualNm));
                                    if (i < headerCount - 1)
                                        writetext.Write(",");
                                }
                                writetext.Write(writetext.NewLine);
                                // Rows go out in dt's insertion order, puts' strikes first, not in
                                // the grid's sorted order.
                                foreach (DataRow row in dt.Rows)
                                {

                                    for (int i = 0; i < headerCount; i++)
                                    {
                                        // A DBNull cell is written as nothing between commas, so
                                        // each line keeps as many fields as the header.
                                        if (!Convert.IsDBNull(row[i]))
                                            writetext.Write((row[i]).ToString());
                                        if (i < headerCount - 1)
                                            writetext.Write(",");
                                    }
                                    writetext.Write(writetext.NewLine);
                                }
                                writetext.Close();
                            }
                            catch (IOException ex) { ReportExportError(ex); }
                            catch (Exception ex) { ReportExportError(ex); }
                        }
                    });
            Thread td = new Thread(thrstrt);
            // The thread culture decides how the double strike values are formatted by ToString,
            // such as the decimal separator.
            td.CurrentCulture = Pelralix.TradeTiger.Global.Constants.AppCulterInfo;
            // A background thread does not keep the process alive once the application exits.
            td.IsBackground = true;
            td.Start();
                        Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Export has been completed. The file has been saved as \r\n" + dialog.FileName, "Export");
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs failures in the folder, dialog or lock check; failures while writing are
                // handled inside the thread.
                GlobalLogger.LogException(MethodInfo.GetCurrentMethod().DeclaringType, MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        #endregion
    }
}
