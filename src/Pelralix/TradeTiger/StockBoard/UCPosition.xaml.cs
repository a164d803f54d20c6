/*
 * Shows the position book held in the shared StockViewCoreData.Reference and lets the user refresh
 * it or export it to an .xls file. A refresh click disables the button and starts a 3-second timer
 * whose tick turns the button back on, then calls fetchAndLoadData with forceRefresh set.
 * fetchAndLoadData reloads positions from the amend order book only when it is forced or when the
 * selected scrip differs from ScripCode, and it stores the id that comes back. Both button
 * handlers stop with a warning while the terminal is locked, and every handler logs exceptions
 * instead of rethrowing them.
 */
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq;

namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>
    /// Interaction logic for UCPosition.xaml
    /// </summary>
    public partial class UCPosition : UserControl
    {
        /// <summary>
        /// A Windows Forms timer raises Tick on the thread that created it, so timer_Tick can
        /// change btnRefresh without dispatching.
        /// </summary>
        private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        public UCPosition()
        {
            InitializeComponent();

            DataContext = StockViewCoreData.Reference;
            txtScripNameHeader.DataContext = StockViewCoreData.Reference;
            // The 3000 ms interval is the cooldown before Refresh can be clicked again.
            timer.Interval = 3000;
            timer.Tick += timer_Tick;
        }

        /// <summary>
        /// Holds the last positive id returned by FillPositionFromTotalAmendOrderBook, which lets
        /// an unforced fetch skip a reload when the selection has not changed.
        /// </summary>
        public int ScripCode;

        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The timer is started and the button disabled before the lock check, so the
                // 3-second cooldown also applies when the locked warning returns early.
                timer.Start();
                btnRefresh.IsEnabled = false;
                if (StockViewCoreData.Reference.IsLog)
                {
                    GeneralEvents.Reference.WriteLogEntry(this, "Refresh Button");
                }

                if (Constants.IsTerminalLocked)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(MessageInfo.TerminalLocked, Constants.Error, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    return;
                }
                fetchAndLoadData(true);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteExpErrEntry(this, ex.ToString());
            }
        }

        internal void fetchAndLoadData(bool forceRefresh = false)
        {
            try
            {
                // Example: with ScripCode 500, selected scrip 500 and forceRefresh false, nothing
                // is reloaded. If the selected scrip is 532, or the call comes from Refresh, the
                // book is refilled.
                if (ScripCode != StockViewCoreData.Reference.SelectedScripCode || forceRefresh)
                {
                    var id = StockViewCoreData.Reference.FillPositionFromTotalAmendOrderBook();
                    // An id of zero or less leaves ScripCode unchanged, so a later unforced call
                    // with a different selection tries the reload again.
                    if (id > 0)
                    {
                        ScripCode = id;
                    }
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteExpErrEntry(this, ex.ToString());
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // Stopping here makes the timer fire once per click, so the button stays disabled for
            // one interval.
            btnRefresh.IsEnabled = true;
            timer.Stop();
        }

        private void grdCustview_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            try
            {
                if (e.MenuType == GridMenuType.Column)
                {
                    for (int i = 0; i < e.Customizations.Count; i++)
                    {
                        // Only items in the column header menu are filtered. Any item whose
                        // caption matches one of these six names is hidden, and all other items
                        // stay as they are.
                        if (e.Customizations[i].Caption == "CustReqStatus" || e.Customizations[i].Caption == "CustBseCode" || e.Customizations[i].Caption == "CustMarketFeedFlow" || e.Customizations[i].Caption == "CustSalutation" || e.Customizations[i].Caption == "CustGroup" || e.Customizations[i].Caption == "CustCode")
                        {
                            e.Customizations[i].Visible = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteExpErrEntry(this, ex.ToString());
            }
        }

        private void btnExportToExcel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //Sending alert message if Terminal is Lock
                if (Constants.IsTerminalLocked)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(MessageInfo.TerminalLocked, Constants.Error, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    return;
                }

                //Sending alert message if No Data found in grid
                if (StockViewCoreData.Reference.PositionBook.Count == 0)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(Message.NoDataFoundInGrid, Constants.Error, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    return;
                }

                //Folder name get created, if doesn't exists...
                DirectoryInfo searchFolder = new DirectoryInfo(FoldersPath.Reference.ExportToExcelFolderPath);
                if (!searchFolder.Exists)
                {
                    searchFolder.Create();
                }

                Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
                string exportContent = "Positions";
                // The name is built as "Positions-", the client code, "-" and the exchange time
                // formatted with dashes, so each client's exports are kept apart by date.
                saveFileDialog.FileName = string.Concat(new string[]
                {
                        exportContent,
                        "-",
                        UserInfo.ClientCode,
                        "-",
                        Constants.ExchangeTime.FormatDateWithDash()
                });
                saveFileDialog.DefaultExt = ".xls";
                saveFileDialog.InitialDirectory = FoldersPath.Reference.ExportToExcelFolderPath;
                saveFileDialog.Filter = "Pdf documents(.xls)|*.xls";
                System.Nullable<bool> dialogResult = saveFileDialog.ShowDialog();
                // ShowDialog returns a nullable bool. Comparing it with true treats both false and
                // null as a cancel, and nothing is written.
                if (dialogResult == true)
                {
                    // The whole dialog is handed over, so the export reads the chosen file path
                    // from it.
                    StockViewCoreData.Reference.ExportToExcel(saveFileDialog);

                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(Message.ExcelExportMessage, Constants.Error, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteExpErrEntry(this, ex.ToString());
            }
        }

        private void grdCustHolding_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
        }
    }
}
