/*
 * Provides a window for adding and removing core type names of the type held by its
 * XltOptCoreDataManagementVM DataContext. Add and Remove only send requests through
 * XltOptBusinessObjects and do not edit the list themselves. The list is rebuilt when the static
 * OnAddRemoveCoreTypes event fires: the handler queues RefreshCoreTypes on the dispatcher of
 * Utility.WPFParent, which clears ListData and reloads the names. The window subscribes to that
 * event in its constructor and unsubscribes when closed, because the static event would otherwise
 * keep a reference to the window.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.CustomMessageBox;


namespace Pelralix.TradeTiger.XltOption
{
    /// <summary>
    /// Interaction logic for XltOptCoreDataManagementWindow.xaml
    /// </summary>
    public partial class XltOptCoreDataManagementWindow : Window
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public XltOptCoreDataManagementWindow()
        {

            InitializeComponent();
            // Static event subscription; Window_Closed removes it, so each opened window must be
            // closed to be released.
            XltOptBusinessObjects.OnAddRemoveCoreTypes += OnCallCoreTypeChange;
        }


        /// <summary>
        /// Refresh the controls
        /// </summary>
        /// <param name="obj"></param>
        private void OnCallCoreTypeChange(ObservableCollection<XltOptionsCore> obj)
        {
            // The event's collection argument is ignored; RefreshCoreTypes reloads from
            // XltOptBusinessObjects instead. BeginInvoke queues the refresh on the dispatcher and
            // returns without waiting for it.
            DispatcherOperation operation = Utility.WPFParent.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(RefreshCoreTypes));
        }

        /// <summary>
        /// Reload the core types list
        /// </summary>
        private void RefreshCoreTypes()
        {
            // Does nothing if the DataContext is not the expected view model.
            XltOptCoreDataManagementVM obj = DataContext as XltOptCoreDataManagementVM;
            if (null != obj)
            {
                // The list is cleared and refilled, so it shows only names returned for obj.Type
                // with the true flag, not any earlier entries.
                obj.ListData.Clear();
                foreach (XltOptionsCore core in XltOptBusinessObjects.Reference.GetXltOptCoreData(obj.Type, true))
                {
                    obj.ListData.Add(core.Name);
                }
            }
        }

        /// <summary>
        /// Add core type
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string strvalue = Convert.ToString(txtCoreType.Text);
                // Only an exactly empty string is rejected; whitespace-only text passes this
                // check.
                if (strvalue == "")
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult mr = CustomMessageBox.CustomMessageBox.Show("!! Please enter core type to be added !!", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    return;
                }
                Object xltoptcoreType = DataContext;
                XltOptCoreDataManagementVM obj = xltoptcoreType as XltOptCoreDataManagementVM;
                if (null != obj)
                {
                    // Duplicate check is an exact, case-sensitive match against the names
                    // currently listed; the list itself changes only when the refresh event
                    // arrives.
                    if (obj.ListData.Contains(strvalue) == false)
                    { XltOptBusinessObjects.Reference.SendXltOptCoreDataMgtRequest(obj.Type, strvalue, true, XltOptionAction.Add); }
                    else
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult mr = CustomMessageBox.CustomMessageBox.Show("!! Core Type is already present or associated to another Call !!", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception _oEx)
            {
                GeneralEvents.Reference.OnExceptionLog("btnAddBranch_Click", _oEx);
            }
        }

        /// <summary>
        /// Remove core type
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRemove_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (lstCoreTypes.SelectedItem == null)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult mr = CustomMessageBox.CustomMessageBox.Show("!! Please select Call Type to be removed !!", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    return;
                }
                else
                {
                    // The selected list item is a name string, which is sent as the core type to
                    // delete after the user confirms.
                    string strCoreType = Convert.ToString(lstCoreTypes.SelectedItem);
                    if (CustomMessageBox.CustomMessageBox.Show(TextMessages.CoreTypeRemoveConfirm + strCoreType + "?", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OKCancel, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information) == CustomMessageBox.CustomMessageBox.MessageBoxResult.OK)
                    {
                        XltOptCoreDataManagementVM obj = DataContext as XltOptCoreDataManagementVM;
                        if (null != obj)
                        {
                            // As with Add, the list is not changed here; removal shows up only
                            // after OnAddRemoveCoreTypes triggers a refresh.
                            XltOptBusinessObjects.Reference.SendXltOptCoreDataMgtRequest(obj.Type, strCoreType, false, XltOptionAction.Delete);
                        }
                    }
                }
            }
            catch (Exception _oEx)
            {
                GeneralEvents.Reference.OnExceptionLog("btnRemoveBasket_Click", _oEx);
            }
        }

        /// <summary>
        /// Called when Ok button is clicked. It sets the DialogResult to true.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // WPF closes a window shown with ShowDialog when DialogResult is set, and the caller
            // receives true.
            this.DialogResult = true;
        }

        /// <summary>
        /// Called when this window is closed. To prevent memory leak, unsubscribe its subscribers.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Closed(object sender, EventArgs e)
        {
            // Must match the subscription made in the constructor, or the static event keeps this
            // window alive and keeps refreshing it.
            XltOptBusinessObjects.OnAddRemoveCoreTypes -= OnCallCoreTypeChange;
        }
    }
}
