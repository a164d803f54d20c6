using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.IgniteScanner
{
    // The window's scan run (mnuScanRep_Click) and its condition grid's row delete (btnDelete_Click); the run raises
    // OnScanRunRequest with the scan's id, name and trade type (the handler's form, which
    // TradeTigerClient.ScannerCondition_OnScanRunRequest sends), and the scan list it reads (gb) is declared below.
    public partial class ScannerConditionDetWnd : UserControl
    {
        /// <summary>
        /// Reruns the selected scan in the background. Unlike editing, it returns on an empty list;
        /// a null selection throws and is logged by the catch.
        /// </summary>
        private void mnuScanRep_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                #region System Default Scan check
                if (gb.Items.Count == 0)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult msgResult = CustomMessageBox.CustomMessageBox.Show(StringResources.NoCondIsExists, System.Windows.Application.Current.MainWindow, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                                                    CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return;
                }
                #endregion

                string[] selectedItem = gb.SelectedItem.ToString().Split(new string[] { StringResources.TitleSeperator }, StringSplitOptions.RemoveEmptyEntries);
                var strSelectedItem = selectedItem[1].ToString().Substring(0, selectedItem[1].ToString().IndexOf("("));
                foreach (var item in igMain.AllConditions)
                {
                    ConditionCollection Colln1 = item.ConditionList.Where(p => p.Name == strSelectedItem).FirstOrDefault();
                    if (Colln1 != null)
                    {
                        // Runs for every group holding the name, not just the first; the
                        // BackgroundWorker check keeps the run from starting twice.
                        fk.IsSelected = true;

                        if (OnScanRunRequest != null)
                            OnScanRunRequest(Colln1.ScanId, Colln1.Name, Colln1.TradeType);

                        Pelralix.TradeTiger.Global.UAT.UATScanner_Data UATScannerData = new Pelralix.TradeTiger.Global.UAT.UATScanner_Data();
                        UATScannerData.ScanID = Colln1.ScanId;
                        // ScanIDs starting with "tt" are reported as predefined; Substring(0, 2)
                        // throws on IDs shorter than two characters.
                        UATScannerData.Predefined = (Colln1.ScanId.Substring(0, 2) == "tt") ? "Predefined" : "New";
                        UATScannerData.Status = "Accessed";
                        UATScannerData.IsIgniteUser = (UserInfo.IsBasicModuleIncluded || UserInfo.DicModule.ContainsKey(eAccessModule.IgniteScanner)) ? true : false;

                        if (!backgroundWorker1.IsBusy)
                        {
                            // A busy worker means a run is already in progress; the click then
                            // only refreshes the selection and the callback, and the progress bar
                            // stays as it was.
                            backgroundWorker1.RunWorkerAsync();//call backthread
                            //progress bar
                            ge.Visibility = Visibility.Visible;
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.LogError(this, "In module( mnuScanRep_Click) exception " + Ex.Message + StringResources.ErrorStatus + Ex.StackTrace + ")");
            }
        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            bool result = false;
            try
            {
                // Only an ObservableCollection<Condition> source can be edited here. Any other
                // source leaves the grid untouched.
                ObservableCollection<Condition> itemSource = fi.ItemsSource as System.Collections.ObjectModel.ObservableCollection<Condition>;
                if (itemSource == null)
                {
                    return;
                }

                // Removing a null or absent current item returns false and changes nothing.
                result = itemSource.Remove(fi.CurrentItem as Condition);
                // Editing is disabled once the last condition is gone, since there is nothing left
                // to act on.
                if (itemSource.Count <= 0)
                {
                    ez.IsEnabled = false;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogGenerator(this, "Error in btn Delete click" + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// The saved scans that the run picks from (gb, which mnuScanRep_Click reads), listed again each time the list
        /// opens: one entry a scan of the scan sets (igMain), its set's name and its own name joined by
        /// StringResources.TitleSeperator, then its id in brackets, as the run splits the entry to find the scan by name.
        /// </summary>
        private void gb_DropDownOpened(object sender, EventArgs e)
        {
            gb.ItemsSource = igMain == null ? null : igMain.AllConditions.SelectMany(set => set.ConditionList.Select(scan => set.Name + StringResources.TitleSeperator + scan.Name + "(" + scan.ScanId + ")")).ToList();
        }
    }
}
