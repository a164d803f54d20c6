/*
 * A WPF user control for editing a scanner condition. The constructor builds the visual tree,
 * loads data, binds the string list and a name-sorted view of listBind, and prepares a background
 * worker. It then routes the display text of both index combo boxes through one handler, fills the
 * date-period combo and registers with Orders.Instance. The date-period choices narrow to Ever
 * when the left operation is a PeBand study. The combo handler shows "All Index Selected" once
 * every index is checked. Each step logs any exception rather than throwing it.
 */
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Global;
using System;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Windows.Documents;
using System.Windows.Data;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.IgniteScanner;
using Microsoft.Win32;
using System.IO.Compression;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Speech.Synthesis;
using System.Windows.Controls.Primitives;
using Pelralix.TradeTiger.Indicators;

namespace Pelralix.TradeTiger.IgniteScanner
{
    /// <summary>
    /// Interaction logic for ScannerConditionDetWnd.xaml
    /// </summary>
    public partial class ScannerConditionDetWnd : UserControl
    {

        /// <summary>
        /// Registered with a change callback, so DropDownChangedEvent runs whenever
        /// IsDropdownOpened changes value; the bool defaults to false.
        /// </summary>
        public static readonly DependencyProperty IsDropdownOpenedProperty = DependencyProperty.Register(
            nameof(IsDropdownOpened), typeof(bool), typeof(ScannerConditionDetWnd), new PropertyMetadata(DropDownChangedEvent));


        /// <summary>
        /// The order matters: InitializeComponent must run first because every later step uses
        /// named controls. If any step throws, the rest are skipped and the exception is only
        /// logged, so the control can be left partly set up.
        /// </summary>
        public ScannerConditionDetWnd()
        {
            try
            {
                InitializeComponent();
                this.LoadDataFromDatabase(false);

                lstBoxStrings.ItemsSource = strings;
                // The sort on ScripName is applied to the default view of listBind, so lvScrips
                // lists scrips by name in ascending order.
                ds = CollectionViewSource.GetDefaultView(listBind);
                ds.SortDescriptions.Add(new SortDescription("ScripName", ListSortDirection.Ascending));

                lvScrips.ItemsSource = ds;

                // The worker reports progress and accepts cancellation; its work and progress run
                // in worker_DoWork and backgroundWorker1_ProgressChanged.
                backgroundWorker1 = new BackgroundWorker();
                backgroundWorker1.WorkerReportsProgress = true;
                backgroundWorker1.WorkerSupportsCancellation = true;
                backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(worker_DoWork);
                backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(backgroundWorker1_ProgressChanged);
                // Both index combo boxes share one display-text handler, so they show the same
                // "All Index Selected" summary.
                chkCmbIndices.CustomDisplayText += new CustomDisplayTextEventHandler(chkCmbIndices_CustomDisplayText);
                chkCmbIndicesFilter.CustomDisplayText += new CustomDisplayTextEventHandler(chkCmbIndices_CustomDisplayText);

                SelectedIndices = new List<object>();
                // This runs after InitializeComponent because DatePeriod reads cmbBarFromDateAxis.
                this.DatePeriod();
                this.Orders.Instance.Register(this);
            }
            catch (Exception exc)
            {
                Pelralix.TradeTiger.Logger.Logger.GetInstance.LogAppException4(GeneralEvents.Reference, this, "Exception: " + exc.Message + " StackTrace:" + exc.StackTrace);
            }
        }


        public bool IsDropdownOpened
        { get { return (bool)GetValue(IsDropdownOpenedProperty); } set { SetValue(IsDropdownOpenedProperty, value); } }
        /// <summary>
        /// Builds the time-frame choices for cmbBarFromDateAxis. If the combo does not exist yet,
        /// the method does nothing.
        /// </summary>
        private void DatePeriod()
        {
            try
            {
                if (cmbBarFromDateAxis != null)
                {
                    cmbBarFromDateAxis.ItemsSource = null;
                    #region AddDateTimeAxisItem

                    List<string> lst = new List<string>();
                    // A PeBand study gets only Ever; any other case gets every
                    // IgniteScannerTimeFrame value, in the enum's order.
                    if (leftOperations != null && leftOperations.studyType == StudyType.PeBand)
                    {
                        lst.Add(Constants.IgniteScannerTimeFrame.Ever.ToString());
                    }
                    else
                    {
                        foreach (Constants.IgniteScannerTimeFrame item in Enum.GetValues(typeof(Constants.IgniteScannerTimeFrame)))
                        {
                            lst.Add(item.ToString());
                        }
                    }

                    // The list is attached, and the first entry selected, only when nothing is
                    // selected.
                    if (cmbBarFromDateAxis.SelectedItem == null)
                    {
                        cmbBarFromDateAxis.ItemsSource = lst;
                        cmbBarFromDateAxis.SelectedIndex = 0;
                    }
                    #endregion
                }
            }
            catch (Exception exc)
            {
                Pelralix.TradeTiger.Logger.Logger.GetInstance.LogAppException4(GeneralEvents.Reference, this,
                                                                    "Exception: " + exc.Message + " StackTrace:" + exc.StackTrace);
            }
        }
        /// <summary>
        /// Returns early, leaving the editor's own text, unless the sender is a ComboBoxEdit whose
        /// ItemsSource is an ObservableCollection&lt;IndexCode&gt;.
        /// </summary>
        void chkCmbIndices_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            try
            {
                ComboBoxEdit checkedComboBox = sender as ComboBoxEdit;
                if (checkedComboBox == null || checkedComboBox.ItemsSource == null)
                {
                    return;
                }
                ObservableCollection<IndexCode> lstOfSelectedIndices = checkedComboBox.ItemsSource as ObservableCollection<IndexCode>;
                if (lstOfSelectedIndices == null)
                {
                    return;
                }
                // This is the number of available indices, not the number selected.
                int iSelItemsCount = lstOfSelectedIndices.Count;

                if (((IndexCode)e.Value) != null)
                {
                    // This runs only when the number of selected indices is at least the number of
                    // available indices, meaning every index is checked. The display text is
                    // set to All Index Selected, and so is the combo text unless this value is
                    // the last selected item.
                    if (checkedComboBox.SelectedItems.Count >= iSelItemsCount)
                    {
                        // Example: with 5 indices all checked, SelectedItems[4] is the last one
                        // chosen. Only when the value differs from it is the combo Text also
                        // overwritten.
                        if (((IndexCode)checkedComboBox.SelectedItems[iSelItemsCount - 1]).IndexName != ((IndexCode)e.Value).IndexName)
                        {
                            e.DisplayText = "All Index Selected";
                            checkedComboBox.Text = "All Index Selected";
                        }
                        else
                        {
                            e.DisplayText = "All Index Selected";
                        }
                        // The event is marked handled so the editor keeps this display text
                        // instead of building its own list of names.
                        e.Handled = true;
                        return;
                    }
                }
            }
            catch (Exception exc)
            {
                // The full exception text, stack included, is logged and the editor keeps its
                // default display.
                Pelralix.TradeTiger.Logger.Logger.GetInstance.LogAppException4(GeneralEvents.Reference, this, exc.ToString());
            }
        }
    }
}
