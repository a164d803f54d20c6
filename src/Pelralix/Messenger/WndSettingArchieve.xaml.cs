/*
 * Edits how long each chat service keeps its archives, and removes archive files that are older
 * than that. On load, the shared ArchiveSetting object from GetRef() fills four service checkboxes
 * and their day combo boxes. On OK, each checked service whose combo is not at index 0 has its old
 * files deleted under ArchivePath; the control states are then written back to ArchiveSetting and
 * saved to a file in ArchivePath. Checkbox handlers act only when their own checkbox has focus, so
 * values set in code do not cascade into other controls. Each handler catches its exceptions and
 * passes them as text to OnRaiseError instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pelralix.Chat;

namespace Pelralix.Messenger
{
    /// <summary>
    /// Interaction logic for WndSettingArchieve.xaml
    /// </summary>
    public partial class WndSettingArchieve : Window
    {
        public delegate void OnRaiseErrorHandler(string message);
        /// <summary>
        /// Receives the failing method's name, the exception message and the stack trace; with no
        /// subscriber, errors are silently dropped.
        /// </summary>
        public event OnRaiseErrorHandler OnRaiseError;

        /// <summary>
        /// Holds the Tag of the checkbox currently being processed in btnOK_Click, which pairs it
        /// with the combo box that has the same Tag.
        /// </summary>
        private string service = string.Empty;
        /// <summary>
        /// Reused as a scratch list: it is refilled for each user directory during the purge.
        /// </summary>
        private List<CArchiveFile> fileNames = new List<CArchiveFile>();
        /// <summary>
        /// Must be set before OK is clicked, since both the purge and the saved settings file are
        /// located under it.
        /// </summary>
        public string ArchivePath { get; set; }

        public WndSettingArchieve()
        {
            InitializeComponent();
        }

        void RaiseError(string message)
        {
            if (OnRaiseError != null) OnRaiseError(message);
        }

        private void chkAll_Checked(object sender, RoutedEventArgs e)
        {
            // The focus check lets only a user click fan out. When Window_Loaded sets chkAll in
            // code, the box is not focused, so the loaded per-service states are kept.
            if (!chkAll.IsFocused) return;
            EnableCheckBox(true);
        }

        private void chkAll_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!chkAll.IsFocused) return;
            EnableCheckBox(false);
        }

        /// <summary>
        /// Setting the four service checkboxes here does not run their own handlers, because they
        /// lack focus, so each combo box is enabled or disabled explicitly.
        /// </summary>
        private void EnableCheckBox(bool isCheck)
        {
            try
            {
                chkSski.IsChecked = isCheck;
                chkYahoo.IsChecked = isCheck;
                chkMSN.IsChecked = isCheck;
                chkGtalk.IsChecked = isCheck;
                cmbGtalk.IsEnabled = isCheck;
                cmbYahoo.IsEnabled = isCheck;
                cmbSski.IsEnabled = isCheck;
                cmbMSN.IsEnabled = isCheck;
            }
            catch (Exception ex)
            {
                RaiseError("EnableCheckBox" + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                chkGtalk.IsChecked = ArchiveSetting.GetRef().IsGTalk;
                chkMSN.IsChecked = ArchiveSetting.GetRef().IsMSN;
                chkSski.IsChecked = ArchiveSetting.GetRef().IsPelralix;
                chkYahoo.IsChecked = ArchiveSetting.GetRef().IsYahoo;

                int index;
                // IsChecked.Value requires each checkbox to hold true or false, not null.
                if (chkGtalk.IsChecked.Value)
                {
                    // This 0 is overwritten in every branch below; a stored value that is neither
                    // null, "Never" nor a number makes Convert.ToInt32 throw, and the catch skips
                    // all remaining loading.
                    index = 0;
                    // A null day setting maps to index 1, so SelectedIndex becomes 0 ("Never").
                    if (ArchiveSetting.GetRef().JabDays == null) index = 1;
                    else if (ArchiveSetting.GetRef().JabDays == "Never")
                    {
                        index = 1;
                        chkGtalk.IsChecked = false;
                    }
                    else index = Convert.ToInt32(ArchiveSetting.GetRef().JabDays);

                    // A stored day count n selects item n-1; for example, JabDays "3" gives
                    // SelectedIndex 2, which btnOK_Click turns back into 3 days.
                    cmbGtalk.SelectedIndex = index - 1;
                }
                else cmbGtalk.SelectedIndex = 0;
                // Index 0 disables the combo whether it came from an unchecked box, a null or
                // "Never" value, or a stored "1", which also maps to index 0.
                if (cmbGtalk.SelectedIndex == 0) cmbGtalk.IsEnabled = false;

                if (chkMSN.IsChecked.Value)
                {
                    index = 0;
                    if (ArchiveSetting.GetRef().MsnDays == null) index = 1;
                    else if (ArchiveSetting.GetRef().MsnDays == "Never")
                    {
                        index = 1;
                        chkMSN.IsChecked = false;
                    }
                    else index = Convert.ToInt32(ArchiveSetting.GetRef().MsnDays);

                    cmbMSN.SelectedIndex = index - 1;
                }
                else cmbMSN.SelectedIndex = 0;
                if (cmbMSN.SelectedIndex == 0) cmbMSN.IsEnabled = false;

                if (chkSski.IsChecked.Value)
                {
                    index = 0;
                    if (ArchiveSetting.GetRef().SSKIDays == null) index = 1;
                    else if (ArchiveSetting.GetRef().SSKIDays == "Never")
                    {
                        index = 1;
                        chkSski.IsChecked = false;
                    }
                    else index = Convert.ToInt32(ArchiveSetting.GetRef().SSKIDays);

                    cmbSski.SelectedIndex = index - 1;
                }
                else cmbSski.SelectedIndex = 0;
                if (cmbSski.SelectedIndex == 0) cmbSski.IsEnabled = false;

                if (chkYahoo.IsChecked.Value)
                {
                    index = 0;
                    if (ArchiveSetting.GetRef().YahDays == null) index = 1;
                    else if (ArchiveSetting.GetRef().YahDays == "Never")
                    {
                        index = 1;
                        chkYahoo.IsChecked = false;
                    }
                    else index = Convert.ToInt32(ArchiveSetting.GetRef().YahDays);

                    cmbYahoo.SelectedIndex = index - 1;
                }
                else cmbYahoo.SelectedIndex = 0;
                if (cmbYahoo.SelectedIndex == 0) cmbYahoo.IsEnabled = false;

                chkMsgArchi.IsChecked = ArchiveSetting.GetRef().IsRecordMsg;
                // Set last and without focus, so chkAll_Checked returns early and does not
                // override the four service boxes.
                chkAll.IsChecked = ArchiveSetting.GetRef().IsSelectAllIM;
            }
            catch(Exception ex)
            {
                RaiseError("Window_Loaded: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Pairs every checked, tagged checkbox in grdMain with each combo box whose Tag
                // matches case-insensitively; combos at index 0 are skipped, so those services are
                // not purged.
                foreach (UIElement element in grdMain.Children)
                {
                    CheckBox chkElement = element as CheckBox;
                    if (chkElement != null)
                    {
                        if (chkElement.IsChecked == true)
                        {
                            if (chkElement.Tag == null) continue;
                            service = chkElement.Tag.ToString();
                            foreach (UIElement comboElement in grdMain.Children)
                            {
                                ComboBox cmbElement = comboElement as ComboBox;
                                if (cmbElement != null)
                                {
                                    if (cmbElement.SelectedIndex == 0) continue;
                                    if (cmbElement.Tag == null) continue;
                                    if (cmbElement.Tag.ToString().ToLower() != service.ToLower()) continue;

                                    // The archive is laid out as ArchivePath, then a folder per
                                    // service Tag, then a folder per user containing the files.
                                    var servicePath = Path.Combine(ArchivePath, service);
                                    if (Directory.Exists(servicePath))
                                    {
                                        foreach (var userDirectory in Directory.GetDirectories(servicePath))
                                        {
                                            // fileNames is cleared for each user directory, so only
                                            // that directory's files are matched on this pass.
                                            fileNames.Clear();
                                            foreach (var fileName in Directory.GetFiles(userDirectory)) fileNames.Add(new CArchiveFile() { FileName = fileName, FileWriteDate = File.GetLastWriteTime(fileName) });

                                            // Example: SelectedIndex 2 gives 3 days; run on the
                                            // 10th, the cutoff is the 7th at 23:59:59, so files
                                            // last written on or before the 7th are deleted.
                                            var day = cmbElement.SelectedIndex + 1;
                                            var retval = DateTime.Now.AddDays(-day);
                                            retval = new DateTime(retval.Year, retval.Month, retval.Day, 23, 59, 59);

                                            // The query is deferred, but it runs over the
                                            // in-memory list, so re-running it through Count() and
                                            // ElementAt below is not affected by the files being
                                            // deleted.
                                            var CArchiveFiles = fileNames.Where(x => x.FileWriteDate <= retval).OrderByDescending(x => x.FileWriteDate);
                                            if (CArchiveFiles.Count() == 0)
                                            {
                                                // With nothing old enough to delete, the user
                                                // directory is still removed if it is already empty.
                                                if (Directory.GetFiles(userDirectory).Length == 0) Directory.Delete(userDirectory);
                                            }
                                            else
                                            {
                                                for (int i = 0; i < CArchiveFiles.Count(); i++)
                                                {
                                                    // Each file has its own try, so one file that cannot
                                                    // be deleted is reported with the "[F]" marker and
                                                    // the loop goes on to the rest.
                                                    try
                                                    {
                                                        var fileName = Path.Combine(userDirectory, CArchiveFiles.ElementAt(i).FileName);
                                                        if (File.Exists(fileName)) File.Delete(fileName);
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        RaiseError("btnOK_Click: [F] " + ex.Message + "-->" + ex.StackTrace);
                                                    }
                                                }
                                                // The user directory is removed only if every file
                                                // in it was deleted.
                                                if (Directory.GetFiles(userDirectory).Length == 0) Directory.Delete(userDirectory);
                                            }
                                        }
                                        if (Directory.Exists(servicePath))
                                        {
                                            // The delete is recursive, so any files lying directly
                                            // in the service folder are removed once no user
                                            // folders remain.
                                            if (Directory.GetDirectories(servicePath).Length == 0) Directory.Delete(servicePath, true);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Settings are written only after the purge finishes; an exception there skips
                // saving and leaves the window open.
                ArchiveSetting.GetRef().IsRecordMsg = chkMsgArchi.IsChecked.Value;
                ArchiveSetting.GetRef().IsGTalk = chkGtalk.IsChecked.Value;
                ArchiveSetting.GetRef().IsMSN = chkMSN.IsChecked.Value;
                ArchiveSetting.GetRef().IsPelralix = chkSski.IsChecked.Value;
                ArchiveSetting.GetRef().IsYahoo = chkYahoo.IsChecked.Value;

                // Keeps the text after the last colon and the following space. For example, an
                // item reading "...: 3" stores "3", which Window_Loaded parses back to index 2,
                // and an item ending ": Never" stores "Never".
                ArchiveSetting.GetRef().JabDays = cmbGtalk.Items[cmbGtalk.SelectedIndex].ToString().Substring(cmbGtalk.Items[cmbGtalk.SelectedIndex].ToString().LastIndexOf(':') + 2);
                ArchiveSetting.GetRef().MsnDays = cmbMSN.Items[cmbMSN.SelectedIndex].ToString().Substring(cmbMSN.Items[cmbMSN.SelectedIndex].ToString().LastIndexOf(':') + 2);
                ArchiveSetting.GetRef().SSKIDays = cmbSski.Items[cmbSski.SelectedIndex].ToString().Substring(cmbSski.Items[cmbSski.SelectedIndex].ToString().LastIndexOf(':') + 2);
                ArchiveSetting.GetRef().YahDays = cmbYahoo.Items[cmbYahoo.SelectedIndex].ToString().Substring(cmbYahoo.Items[cmbYahoo.SelectedIndex].ToString().LastIndexOf(':') + 2);
                ArchiveSetting.GetRef().IsSelectAllIM = chkAll.IsChecked.Value;

                // The window closes only after a successful save; a failed save is reported and
                // the window stays open.
                ArchiveSetting.SaveConfiguration(Path.Combine(ArchivePath, "RecordArchiveSetting.dat"));
                this.Close();
            }
            catch (Exception ex)
            {
                RaiseError("btnOK_Click: " + ex.Message + "-->" + ex.StackTrace);
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closes without writing anything, so ArchiveSetting keeps the values it had before
            // the window opened.
            this.Close();
        }

        /// <summary>
        /// Each service handler toggles its own combo box and then resyncs chkAll. The chkAll
        /// change does not re-enter EnableCheckBox, because focus stays on the clicked service box.
        /// </summary>
        private void chkSski_Checked(object sender, RoutedEventArgs e)
        {
            if (!chkSski.IsFocused) return;
            cmbSski.IsEnabled = true;
            SelectAll();
        }

        private void chkSski_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!chkSski.IsFocused) return;
            cmbSski.IsEnabled = false;
            SelectAll();
        }

        private void chkYahoo_Checked(object sender, RoutedEventArgs e)
        {
            if (!chkYahoo.IsFocused) return;
            cmbYahoo.IsEnabled = true;
            SelectAll();
        }

        private void chkYahoo_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!chkYahoo.IsFocused) return;
            cmbYahoo.IsEnabled = false;
            SelectAll();
        }

        private void chkMSN_Checked(object sender, RoutedEventArgs e)
        {
            if (!chkMSN.IsFocused) return;
            cmbMSN.IsEnabled = true;
            SelectAll();
        }

        private void chkMSN_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!chkMSN.IsFocused) return;
            cmbMSN.IsEnabled = false;
            SelectAll();
        }

        private void chkGtalk_Checked(object sender, RoutedEventArgs e)
        {
            if (!chkGtalk.IsFocused) return;
            cmbGtalk.IsEnabled = true;
            SelectAll();
        }

        private void chkGtalk_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!chkGtalk.IsFocused) return;
            cmbGtalk.IsEnabled = false;
            SelectAll();
        }

        /// <summary>
        /// chkAll ends up checked only when all four service boxes are checked; unchecking any one
        /// of them clears it.
        /// </summary>
        private void SelectAll()
        {
            if (chkGtalk.IsChecked.Value && chkMSN.IsChecked.Value && chkSski.IsChecked.Value && chkYahoo.IsChecked.Value)
                chkAll.IsChecked = true;
            else
                chkAll.IsChecked = false;
        }
    }
}
