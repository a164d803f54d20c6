using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Linq;
using System.IO;
using Pelralix.TradeTiger.Global;
using System.Collections.ObjectModel;
using System.Windows.Documents;

namespace Pelralix.TradeTiger.Tools
{
    /// <summary>
    /// Interaction logic for UCTroubleShoot.xaml
    /// </summary>
    public partial class UCTroubleShoot : UserControl
    {
        #region "Variable Declaration"
        /// <summary>
        /// Crucial Files Root Folders Details Observable Collection
        /// </summary>
        ObservableCollection<FolderDetails> rootFolderDetails = new ObservableCollection<FolderDetails>();

        #endregion

        /// <summary>
        /// UC TroubleShoot User Control.
        /// </summary>
        public UCTroubleShoot()
        {
            // The first root is always the application folder; the second exists only for a
            // logged-in session, so code that reads index 1 must check Count first.
            InitializeComponent();

            // Add Appplication Folder (Program Files)
            rootFolderDetails.Add(new FolderDetails(Constants.AllUsersPath, true, null) { IsExpanded = true });

            if (Constants.SessionID > 0)
            {
                // Add Roam Folder
                rootFolderDetails.Add(new FolderDetails(Constants.ZipFolderPath(), true, null) { IsExpanded = true });
            }

            // Selecting the first child assumes the application folder has at least one entry; an
            // empty folder would throw here.
            trvTroubleShoot.ItemsSource = rootFolderDetails;
            rootFolderDetails[0].ChildrenDetailsL2[0].IsSelected = true;

            trvSegments.Focus();
        }

        #region "Service Call"

        /// <summary>
        /// Occurs when on send core file download request.
        /// </summary>
        public event SendCoreFileDownloadRequestHandler OnSendCoreFileDownloadRequest;

        /// <summary>
        /// On Send Core File Download Request handler.
        /// </summary>
        /// <param name="folderDetails">The folder details.</param>
        public delegate void SendCoreFileDownloadRequestHandler(FolderDetails folderDetails, List<FolderDetails> lstDeletedFiles);

        /// <summary>
        /// Raises the on send core file download request.
        /// </summary>
        /// <param name="folderDetails">The folder details.</param>
        /// <param name="lstDeletedFiles">The LST deleted files.</param>
        public void RaiseOnSendCoreFileDownloadRequest(FolderDetails folderDetails, List<FolderDetails> lstDeletedFiles)
        {
            // Nothing is logged when no handler is attached.
            if (OnSendCoreFileDownloadRequest != null)
            {
                TraceLog("Download Request sent for " + Constants.GetAbsouteFolderPath(folderDetails));
                OnSendCoreFileDownloadRequest(folderDetails, lstDeletedFiles);
            }
        }

        #endregion

        #region "Events"

        /// <summary>
        /// Handles the SelectedItemChanged event of the TrvTroubleShoot control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedPropertyChangedEventArgs&lt;System.Object&gt;"/> instance containing the event data.</param>
        private void trvTroubleShoot_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            FolderDetails folderDetails = e.NewValue as FolderDetails;

            if (folderDetails != null)
            {
                trvSegments.ItemsSource = folderDetails.ChildrenDetailsL2;

                // Assumes the selected folder has at least one child. The first grandchild is
                // selected when there is one, otherwise the first child, so the right tree always
                // opens with a selection.
                if (folderDetails.ChildrenDetailsL2[0].ChildrenDetailsL2.Count > 0)
                {
                    folderDetails.ChildrenDetailsL2[0].IsExpanded = true;
                    folderDetails.ChildrenDetailsL2[0].ChildrenDetailsL2[0].IsSelected = true;
                }
                else
                {
                    folderDetails.ChildrenDetailsL2[0].IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Handles the SelectedItemChanged event of the trvSegments control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedPropertyChangedEventArgs&lt;System.Object&gt;"/> instance containing the event data.</param>
        private void trvSegments_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            FolderDetails folderDetails = e.NewValue as FolderDetails;

            if (folderDetails != null)
            {
                txtbRefresh.Text = Constants.GetAbsouteFolderPath(folderDetails);
            }
        }

        /// <summary>
        /// Click event of Clear Button
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (trvTroubleShoot.SelectedValue is FolderDetails)
                {
                    // The checked items are collected before anything is deleted because the loop
                    // below removes them from their parents' Children, which would break an
                    // enumeration still running over those collections.
                    List<FolderDetails> lstSelectedFiles = GetSelectedFiles(trvTroubleShoot.SelectedValue as FolderDetails);

                    foreach (FolderDetails fd in lstSelectedFiles)
                    {
                        // A folder is deleted with its whole content. A path missing on disk is
                        // skipped, but the item is still removed from the tree and logged as
                        // deleted.
                        if (fd.IsDirectory && Directory.Exists(fd.FolderPath))
                        {
                            Directory.Delete(fd.FolderPath, true);
                        }
                        else
                        {
                            if (System.IO.File.Exists(fd.FolderPath))
                            {
                                System.IO.File.Delete(fd.FolderPath);
                            }
                        }

                        FolderDetails parentFolderDetails = fd.Parent;
                        if (parentFolderDetails != null)
                        {
                            parentFolderDetails.ChildrenDetailsL2.Remove(fd);
                        }

                        TraceLog(Constants.GetAbsouteFolderPath(fd) + " deleted.");
                    }

                    // The download request is sent only for a logged-in session, with the selected
                    // root and every removed item, folders included.
                    if (Constants.SessionID > 0)
                    {
                        RaiseOnSendCoreFileDownloadRequest(trvTroubleShoot.SelectedValue as FolderDetails, lstSelectedFiles);
                    }
                }
            }
            catch (Exception ex)
            {
                // One failure stops the loop: items already deleted stay deleted, the rest stay,
                // and no download request is sent.
                GeneralEvents.Reference.RaiseTraceLog(this, "btnClear_Click() => " + ex.Message + " " + ex.StackTrace);

                TraceLog("Unable to delete requested File(s).");
            }
        }

        /// <summary>
        /// Gets the selected files.
        /// </summary>
        /// <param name="selectedFolderDetails">The selected folder details.</param>
        /// <returns></returns>
        private List<FolderDetails> GetSelectedFiles(FolderDetails selectedFolderDetails)
        {
            List<FolderDetails> lstSelectedFiles = new List<FolderDetails>();

            GetSelectedFoldersAndFiles(selectedFolderDetails, lstSelectedFiles);

            return lstSelectedFiles;
        }

        /// <summary>
        /// Gets the selected folders and files.
        /// </summary>
        /// <param name="folderDetails">The folder details.</param>
        /// <param name="lstSelectedFiles">The LST selected files.</param>
        private void GetSelectedFoldersAndFiles(FolderDetails folderDetails, List<FolderDetails> lstSelectedFiles)
        {
            try
            {
                foreach (FolderDetails fd in folderDetails.ChildrenDetailsL2)
                {
                    // A checked folder is added without descending, since its recursive delete
                    // covers its content. Unchecked and partly checked (null) items are searched
                    // for checked descendants.
                    if (fd.IsChecked.HasValue)
                    {
                        if (fd.IsChecked.Value)
                        {
                            lstSelectedFiles.Add(fd);

                            if (fd.IsDirectory)
                            {
                                continue;
                            }
                        }
                    }

                    GetSelectedFoldersAndFiles(fd, lstSelectedFiles);
                }
            }
            catch (Exception ex)
            {
                // On an error the items collected so far are still returned and deleted.
                GeneralEvents.Reference.RaiseTraceLog(this, "GetSelectedFoldersAndFiles() => " + ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Handles the Click event of the btnClose control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Closes only when this control is the direct content of a Window.
            Window win = Parent as Window;

            if (win != null)
            {
                Constants.CloseWindow(win);
            }
        }

        /// <summary>
        /// Traces the log.
        /// </summary>
        /// <param name="strMessage">The STR message.</param>
        private void TraceLog(string strMessage)
        {
            try
            {
                // The caret is moved to the end so each entry is appended after the previous ones.
                rtxtbLog.CaretPosition = rtxtbLog.CaretPosition.DocumentEnd;

                TextPointer tpStart = rtxtbLog.CaretPosition;

                DateTime now = DateTime.Now;
                // The time uses local time in the current culture's format, and each entry ends
                // with a line break.
                tpStart.InsertTextInRun(now.ToString() + "] : " + strMessage + Environment.NewLine);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseTraceLog(this, "TraceLog() => " + ex.Message + " " + ex.StackTrace);
            }
        }

        #endregion

        private void txtSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (sender == null)
            {
                return;
            }

            // The old selection is cleared so the first visible match can take it.
            if (trvTroubleShoot.SelectedValue != null)
            {
                FolderDetails folderDetails = trvTroubleShoot.SelectedValue as FolderDetails;
                if (folderDetails != null) folderDetails.IsSelected = false;
            }

            var textbox = sender as TextBox;
            if (textbox != null)
            {
                // The text is stored lowercased in a static shared by every FolderDetails, so it
                // applies to both roots.
                FolderDetails.SearchText = textbox.Text.ToLower();
            }

            // Refresh makes the tree read each item's Visibility again for the new text.
            trvTroubleShoot.Items.Refresh();

            // The first visible child of the application folder is preferred; the second root is
            // tried only when it exists.
            FolderDetails firstOrDefault = rootFolderDetails[0].ChildrenDetailsL2.FirstOrDefault(fd => fd.IsVisible == Visibility.Visible);
            if (firstOrDefault == null)
            {
                if (rootFolderDetails.Count > 1)
                {
                    firstOrDefault = rootFolderDetails[1].ChildrenDetailsL2.FirstOrDefault(fd => fd.IsVisible == Visibility.Visible);
                }
            }

            if (firstOrDefault != null)
            {
                firstOrDefault.IsSelected = true;
            }
        }
    }
}
