/*
 * Hosts a DevExpress grid of ZoneDataItem rows for the level watch view, with a LevelWatchVM that
 * all handlers share and that also serves as DataContext. Switching tabs maps the normalized tab
 * header to a queue view interval through TradeHunterTools and reloads the grid. An intraday
 * selection builds a segment key from the tab position and, when present, the first auto
 * square-off entry. Popup, chart, double-click and order actions read the grid's visible or
 * focused rows and pass them to the view model, and a menu exports the grid to Excel. Handler
 * exceptions are logged through GeneralEvents and not rethrown.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using DevExpress.XtraPrinting;
using MessageBox = System.Windows.MessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using DevExpress.Xpf.Printing;

namespace Pelralix.TradeTiger.TradeHunter
{
    /// <summary>
    /// Interaction logic for LevelWatch.xaml
    /// </summary>
    public partial class LevelWatch : UserControl
    {
        /// <summary>
        /// Created once in the constructor and kept for the control's lifetime; tab, menu, grid and
        /// order handlers all read or update its SelectedTab, CurrentZone and square-off list.
        /// </summary>
        private LevelWatchVM m_levelWatchVMInstance;

        public LevelWatch()
        {
            InitializeComponent();
            m_levelWatchVMInstance = new LevelWatchVM();
            // The view model is created on the line above, before this handler is attached,
            // because the handler dereferences it.
            tabSelector.tabControl.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(tbcSelector_SelectionChanged);
            DataContext = m_levelWatchVMInstance;
            // This global flag is set when the control is built; nothing in this file clears it.
            Pelralix.TradeTiger.Global.Constants.IsTradeHunterLevelWatchOpen = true;
        }
        private void tbcSelector_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                var tabControl = sender as TabControl;
                // The tab being left is saved as PreviousTab before SelectedTab is overwritten, so
                // both the old and new tab are available afterwards.
                m_levelWatchVMInstance.PreviousTab = m_levelWatchVMInstance.SelectedTab;
                if (tabControl != null)
                {
                    // The header is upper-cased and trimmed before the lookup, so a header such as
                    // " Zone " becomes "ZONE".
                    m_levelWatchVMInstance.SelectedTab = ((TabItem)tabControl.SelectedItem).Header.ToString().ToUpper().Trim();
                }
                // The interval from the tab lookup is cast to int and then passed as its string
                // form, which is the segment key for the queue view.
                var viewInterval = (int)TradeHunterTools.Instance.GetQueueViewFromZoneTab(m_levelWatchVMInstance.SelectedTab);
                // The grid's source is cleared before the reload, so old rows are gone even if the
                // lookup below throws.
                grdLevelWatch.ItemsSource = null;
                if (m_levelWatchVMInstance != null)
                {
                    grdLevelWatch.ItemsSource = TradeHunterTools.GetTradeHunterQueueViewBySegment(viewInterval.ToString());
                }
            }
            
            catch (Exception ex) { GeneralEvents.Reference.OnSendErrorLog("cmbIntraday_SelectionChanged", ex); }
        }

        private void btnImageAlert_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        private void mnuAlert_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// The popup receives the rows in the grid's current visible order together with the
        /// focused row's ZoneId; if no ZoneDataItem row has focus, nothing happens.
        /// </summary>
        private void mnuPopUp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ObservableCollection<ZoneDataItem> obsZone = new ObservableCollection<ZoneDataItem>();
                obsZone = GetCurrentViewInstrumentList();
                var selectedItem = grdLevelWatch.GetFocusedRow() as ZoneDataItem;
                if (selectedItem != null)
                    m_levelWatchVMInstance.InitializePopup(obsZone, selectedItem.ZoneId);
            }
            catch (Exception ex)
            { GeneralEvents.Reference.OnSendErrorLog(System.Reflection.MethodInfo.GetCurrentMethod().Name, ex); }
        }

        /// <summary>
        /// Walks visible indices 0 to VisibleRowCount - 1 and converts each to a row handle, so the
        /// list follows the grid's current sort and filter. A row that does not cast to
        /// ZoneDataItem is added as null. On an exception the error is logged and null is returned.
        /// </summary>
        private ObservableCollection<ZoneDataItem> GetCurrentViewInstrumentList()
        {
            try
            {
                ObservableCollection<ZoneDataItem> obsInstrument = new ObservableCollection<ZoneDataItem>();
                for (int i = 0; i < grdLevelWatch.VisibleRowCount; i++)
                {
                    ZoneDataItem obj = grdLevelWatch.GetRow(grdLevelWatch.GetRowHandleByVisibleIndex(i)) as ZoneDataItem;
                    obsInstrument.Add(obj);
                }
                return obsInstrument;
            }
            catch (Exception ex)
            { GeneralEvents.Reference.OnSendErrorLog(System.Reflection.MethodInfo.GetCurrentMethod().Name, ex); return null; }
        }

        private void mnuSaveRpt_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (grdLevelWatch != null)
                {
                    TableView view = (TableView)grdLevelWatch.View;

                    string FolderName = StringConstants.TradeHunterLevelWatchReport;
                    // The report subfolder is created under the application's report folder so
                    // that the save dialog's InitialDirectory points at a folder that exists.
                    DirectoryInfo folderInfo = new DirectoryInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Global.Constants.ReportFolderName, FolderName));
                    if (!folderInfo.Exists)
                    {
                        folderInfo.Create();
                    }
                    System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                    saveFileDialog.Filter = Global.Constants.ExcelFilter;
                    saveFileDialog.InitialDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Global.Constants.ReportFolderName, FolderName);
                    // FileName reuses the report folder name; DefaultExt matches the Excel export.
                    saveFileDialog.DefaultExt = "xls";
                    saveFileDialog.FileName = FolderName;


                    if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // The link wraps the grid's table view so the printing system can export
                        // it.
                        PrintableControlLink link = new PrintableControlLink((TableView)grdLevelWatch.View);
                        if (saveFileDialog.FileName.Length > 0)
                        {
                            link.ExportToXls(saveFileDialog.FileName);
                        }
                        else
                        {
                            using (MemoryStream stream = new MemoryStream())
                            {
                                // The layout is saved to memory and the stream is rewound to
                                // position 0, so that RestoreLayoutFromStream below reads it from
                                // the start after the column-header setting is changed for the
                                // export.
                                grdLevelWatch.SaveLayoutToStream(stream);
                                stream.Seek(0, SeekOrigin.Begin);

                                view.ShowColumnHeaders = false;
                                view.ExportToXls(saveFileDialog.FileName, new XlsExportOptions() { ShowColumnHeaders = true });
                                var confirmationFiltering = MessageBox.Show(Global.Constants.ExportToExcelSuccessfull, Global.Constants.ApplicationTitle, MessageBoxButton.OK, MessageBoxImage.Information);
                                view.ShowColumnHeaders = true;
                                grdLevelWatch.RestoreLayoutFromStream(stream);
                            }
                            link.ExportToXlsx(saveFileDialog.FileName);
                        } 
                    }
                }
            }
            catch (Exception ex) { GeneralEvents.Reference.OnSendErrorLog(System.Reflection.MethodInfo.GetCurrentMethod().Name, ex); }
        }

        private void mnuViewChart_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // If no zone is current, the resulting exception is caught and logged and no chart
                // opens.
                m_levelWatchVMInstance.OnInitiateChart(m_levelWatchVMInstance.CurrentZone.ZoneId);
            }
            catch (Exception ex) { GeneralEvents.Reference.OnSendErrorLog("MnuViewChart_Click", ex); }
        }

        private void grdLevelWatch_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only a non-negative row handle, which is a data row, opens the chart. Headers, group
            // rows and empty space give negative handles and are ignored.
            if (tblLevelWatch.CalcHitInfo(e.OriginalSource as DependencyObject).RowHandle >= 0)
                m_levelWatchVMInstance.OnInitiateChart(m_levelWatchVMInstance.CurrentZone.ZoneId);
        }

        private void grdLevelWatch_Loaded(object sender, RoutedEventArgs e)
        {
        }
        private void cmbIntraday_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The key uses the 1-based tab position, so the third tab gives 3. When square-off
                // details exist, the key becomes "3/" followed by the first entry, trimmed.
                var viewInterval = tabSelector.tabControl.SelectedIndex + 1;
                grdLevelWatch.ItemsSource = null;
                if (m_levelWatchVMInstance.lstAutoSquareOffDetails.Count > 0)
                    grdLevelWatch.ItemsSource = TradeHunterTools.GetTradeHunterQueueViewBySegment(viewInterval + "/" + m_levelWatchVMInstance.lstAutoSquareOffDetails.First().Trim());
                else
                    grdLevelWatch.ItemsSource = TradeHunterTools.GetTradeHunterQueueViewBySegment(viewInterval.ToString());

                // Marking the event handled keeps this routed SelectionChanged from bubbling to
                // the tab control's handler, which would otherwise reload the grid again.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnSendErrorLog(this, ex.ToString());
            }
        }

        public void OpenOrderWindow(BuySellType buySellType, bool isShortcut = false, Global.Constants.IgOrderType orderType = Global.Constants.IgOrderType.None, bool isSam = false)
        {
            try
            {
                // An order is raised only when a zone is selected. IsNewOrderControl decides
                // whether the second argument passed to OnInitiateOrder is false or true.
                if (m_levelWatchVMInstance.CurrentZone != null)
                {
                    if (Global.Constants.IsNewOrderControl) m_levelWatchVMInstance.OnInitiateOrder(buySellType, false, orderType, isSam);
                    else m_levelWatchVMInstance.OnInitiateOrder(buySellType, true, orderType, isSam);
                }
            }
            catch (Exception ex) { GeneralEvents.Reference.OnSendErrorLog("OpenOrderWindow", ex); }
        }
    }
}
