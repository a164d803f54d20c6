using System;
using System.IO;
using System.Reflection;
using System.Windows;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.Subcription;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.WpfChart
{
    public partial class TickListing
    {
        /// <summary>
        /// Saves the listed rows to a file the user picks, as DataListing exports the chart's data:
        /// the same save-to-file subscription check runs first and stays in force (without the
        /// Charts_SaveToExcel module the subscription pop-up opens and nothing is written); the rows are
        /// the grid's, written through its view.
        /// </summary>
        public void btnExportData_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (SubscriptionManager.Reference.IsModuleEnabled(ModuleID.Chart))
                {
                    string saveToExcelModuleState = ModuleManager.Reference.GetParam(ModuleID.Chart, ModuleManager.Chart.SaveDatatoFile);
                    if (saveToExcelModuleState == null)
                        saveToExcelModuleState = Constants.QuesMark;
                    if (saveToExcelModuleState == Constants.Empty)
                    {
                        if (!SubscriptionManager.Reference.IsModuleEnabled(ModuleID.Charts_SaveToExcel))
                        {
                            new SubscriptionPopUp(SubscriptionMessage.saveDatatoFile, SubscriptionMessage.saveDatatoFile, (int)ModuleID.Charts_SaveToExcel, false).ShowDialog();
                            return;
                        }
                    }
                }

                DirectoryInfo dirInfo = new DirectoryInfo(FoldersPath.Reference.DataListingFolderPath);
                if (!dirInfo.Exists)
                {
                    dirInfo.Create();
                }
                System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
                dialog.Filter = FoldersPath.FileTypeExcel;
                dialog.InitialDirectory = FoldersPath.Reference.DataListingFolderPath;
                dialog.Title = Constants.ChartDataString;
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    ((TableView)gridData.View).ExportToXls(dialog.FileName);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnDebugExceptionLog(MethodBase.GetCurrentMethod().DeclaringType.FullName, ex);
            }
        }
    }
}
