/*
 * Handlers for a settings panel, which keep its checkboxes, pickers and report list in step with
 * the shared liveSettings object. A master pop-up checkbox pushes its state onto a fixed set of
 * checkboxes and onto the CheckBox children of four grids. Two handlers recompute the master from
 * its members; the order-book checkbox only counts when UserInfo.UserType is CASH. Up and down
 * buttons reorder liveSettings.dynamicItems while keeping each item's VisibleIndex equal to its
 * position. Parent report checkboxes cascade to their sub-checkboxes, and the sub-checkbox
 * handlers set IsVisible on the matching dynamic item, looked up by RptName against a
 * Constants.DynamicHeaderText name.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.CustomMessageBox;

namespace Pelralix.TradeTiger.UserSettings
{
    /// <summary>
    /// Interaction logic for UserSettingsControl.xaml
    /// </summary>
    public partial class UserSettingsControl : UserControl
    {
        /// <summary>
        /// Copies the master checkbox's state onto every listed checkbox and onto each CheckBox
        /// child of the grids, then relabels the master. A null IsChecked makes the bool cast
        /// throw, and the catch below reports it. Setting IsChecked in code does not raise Click,
        /// so the per-checkbox Click handlers do not run during this cascade.
        /// </summary>
        private void chkDisableAllPopup_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                chkMW.IsChecked = (bool)chkDisableAllPopup.IsChecked;
                chkRptMarketMen.IsChecked = (bool)chkDisableAllPopup.IsChecked;
                chkRptScrip.IsChecked = (bool)chkDisableAllPopup.IsChecked;
                chkRptMarketWatch.IsChecked = (bool)chkDisableAllPopup.IsChecked;
                chkNews.IsChecked = (bool)chkDisableAllPopup.IsChecked;
                // chkOrdBook joins the group only for CASH users, which matches the membership
                // tested in chkMWScrip_Click and chkRptScrip_Click.
                if (UserInfo.UserType == Constants.UserType.CASH)
                {
                    chkOrdBook.IsChecked = (bool)chkDisableAllPopup.IsChecked;
                }

                // The query keeps only CheckBox children, so the as-cast in the loop body never
                // yields null, even if a grid holds other elements.
                foreach (var item in from object item in ugMWItems.Children where item is CheckBox select item)
                {
                   (item as CheckBox).IsChecked = (bool)chkDisableAllPopup.IsChecked;
                }
                foreach (var item in from object item in ugRPTitems.Children where item is CheckBox select item)
                {
                    (item as CheckBox).IsChecked = (bool)chkDisableAllPopup.IsChecked;
                }

                foreach (var item in from object item in ugRPTitems.Children where item is CheckBox select item)
                {
                    (item as CheckBox).IsChecked = (bool)chkDisableAllPopup.IsChecked;
                }

                foreach (var item in from object item in ugMIItems.Children where item is CheckBox select item)
                {
                    (item as CheckBox).IsChecked = (bool)chkDisableAllPopup.IsChecked;
                }

                foreach (var item in from object item in ugMussItems.Children where item is CheckBox select item)
                {
                    (item as CheckBox).IsChecked = (bool)chkDisableAllPopup.IsChecked;
                }

                // The label names what the next click will do: when the master is checked
                // (everything disabled), it offers "Enable all pop ups".
                if (chkDisableAllPopup.IsChecked == true)
                {
                    chkDisableAllPopup.Content = "Enable all pop ups";
                }
                else
                {
                    chkDisableAllPopup.Content = "Disable all pop ups";
                }
            }
            catch (Exception ex)
            {
                // Errors go to the shared exception event with the message and source joined into
                // one string; the checkboxes already updated keep their new state.
                GeneralEvents.Reference.OnExceptionHandle(this, "Symbol : " + ex.Message + "Source : " + ex.Source);
            }
        }

        /// <summary>
        /// Recomputes the master from its members: it is checked only when every member is checked,
        /// otherwise unchecked. For example, with a non-CASH user and only chkNews unchecked, the
        /// master becomes false and reads "Disable all pop ups". Grid children are not examined
        /// here, and because IsChecked is set in code, the master's own Click cascade does not run.
        /// </summary>
        private void chkMWScrip_Click(object sender, RoutedEventArgs e)
        {
            // CASH users have chkOrdBook as an extra member, so the two branches differ only by
            // that checkbox.
            if (UserInfo.UserType == Constants.UserType.CASH)
            {
                if ((bool)chkMW.IsChecked && (bool)chkRptMarketMen.IsChecked && (bool)chkRptScrip.IsChecked && (bool)chkRptMarketWatch.IsChecked
                    && (bool)chkOrdBook.IsChecked && (bool)chkNews.IsChecked)
                {
                    chkDisableAllPopup.IsChecked = true;
                    chkDisableAllPopup.Content = "Enable all pop ups";
                }
                else
                {
                    chkDisableAllPopup.IsChecked = false;
                    chkDisableAllPopup.Content = "Disable all pop ups";
                }
            }
            else
            {
                if ((bool)chkMW.IsChecked && (bool)chkRptMarketMen.IsChecked && (bool)chkRptScrip.IsChecked && (bool)chkRptMarketWatch.IsChecked
                    && (bool)chkNews.IsChecked)
                {
                    chkDisableAllPopup.IsChecked = true;
                    chkDisableAllPopup.Content = "Enable all pop ups";
                }
                else
                {
                    chkDisableAllPopup.IsChecked = false;
                    chkDisableAllPopup.Content = "Disable all pop ups";
                }
            }
        }

        /// <summary>
        /// Same master recomputation as chkMWScrip_Click; the two must be changed together if the
        /// member set changes.
        /// </summary>
        private void chkRptScrip_Click(object sender, RoutedEventArgs e)
        {
            if (UserInfo.UserType == Constants.UserType.CASH)
            {
                if ((bool)chkMW.IsChecked && (bool)chkRptMarketMen.IsChecked && (bool)chkRptScrip.IsChecked && (bool)chkRptMarketWatch.IsChecked
                    && (bool)chkOrdBook.IsChecked && (bool)chkNews.IsChecked)
                {
                    chkDisableAllPopup.IsChecked = true;
                    chkDisableAllPopup.Content = "Enable all pop ups";
                }
                else
                {
                    chkDisableAllPopup.IsChecked = false;
                    chkDisableAllPopup.Content = "Disable all pop ups";
                }
            }
            else
            {
                if ((bool)chkMW.IsChecked && (bool)chkRptMarketMen.IsChecked && (bool)chkRptScrip.IsChecked && (bool)chkRptMarketWatch.IsChecked
                    && (bool)chkNews.IsChecked)
                {
                    chkDisableAllPopup.IsChecked = true;
                    chkDisableAllPopup.Content = "Enable all pop ups";
                }
                else
                {
                    chkDisableAllPopup.IsChecked = false;
                    chkDisableAllPopup.Content = "Disable all pop ups";
                }
            }
        }

        /// <summary>
        /// Opens a Windows Forms font dialog seeded with the current dynamic text font. Only an OK
        /// result writes the chosen font back to liveSettings, so cancelling leaves it unchanged.
        /// </summary>
        private void btnFontSize_Click(object sender, RoutedEventArgs e)
        {
            try
            {
              
                System.Windows.Forms.FontDialog fd = new System.Windows.Forms.FontDialog();
                fd.ShowColor = false;
                // MaxSize caps the point size the dialog will accept at 25.
                fd.MaxSize = 25;
                fd.Font = liveSettings.DynamicTextFont;
                if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                        liveSettings.DynamicTextFont = fd.Font;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionHandle(this, ex.ToString());
            }
        }

        /// <summary>
        /// The sender is the clicked Border. Its background is replaced by the brush built from
        /// Show's result on the current background. The border's name then decides which live
        /// colour receives GetSelectedPaletteColor of that new brush.
        /// </summary>
        private void btnUpCol_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                System.Windows.Controls.Border btnCol = (System.Windows.Controls.Border)sender;
                btnCol.Background = ConvertToBrush(Show(btnCol.Background));
                switch (btnCol.Name.ToString())
                {
                    case "brdUp":
                        // The chained assignment stores the same colour in both liveSettings and
                        // this control's DynamicUpColor.
                        liveSettings.DynamicUpColor = DynamicUpColor = GetSelectedPaletteColor(btnCol.Background);
                        break;
                    case "brdDwn":
                        liveSettings.DynamicDownColor = DynamicDownColor = GetSelectedPaletteColor(btnCol.Background);
                        break;
                }


            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnExceptionHandle(this, ex.ToString()); 
            }
        }

       
         /// <summary>
         /// A SelectedIndex of -1 means no row is selected, so nothing moves. Down passes -1, which
         /// DynamicUp_Down turns into index + 1.
         /// </summary>
         void btnDynDown_Click(object sender, RoutedEventArgs e)
        {
            if (lvSettingsItems.SelectedIndex > -1)
            {
                DynamicUp_Down(lvSettingsItems.SelectedIndex, -1);
            }
        }

        /// <summary>
        /// Up passes +1, which DynamicUp_Down turns into index - 1.
        /// </summary>
        void btnDynUp_Click(object sender, RoutedEventArgs e)
        {
            if (lvSettingsItems.SelectedIndex > -1) 
            {
                DynamicUp_Down(lvSettingsItems.SelectedIndex, +1); 
            }
        }

        /// <summary>
        /// Moves the item at index one place, to index - upDown. For example, Up on row 2 gives
        /// target 1: the item at 1 gets VisibleIndex 2, and the moved item gets VisibleIndex 1 and
        /// is reinserted at 1. A target below 0 (top row moving up) or equal to the list's item
        /// count (bottom row moving down) returns without change. The bound uses
        /// lvSettingsItems.Items.Count, so the list is expected to show exactly the entries of
        /// dynamicItems.
        /// </summary>
        private void DynamicUp_Down(int index, int upDown)
        {
            int targetIndex = index - upDown;

            if (targetIndex < 0 || targetIndex == this.lvSettingsItems.Items.Count)
                return;
            // The neighbour's VisibleIndex is set from the old indexes before RemoveAt shifts the
            // positions.
            liveSettings.dynamicItems[targetIndex].VisibleIndex = index;
            DynamicReport reportItem = liveSettings.dynamicItems[index];
            reportItem.VisibleIndex = targetIndex;
            liveSettings.dynamicItems.RemoveAt(index);
            liveSettings.dynamicItems.Insert(targetIndex, reportItem);
            
            // The selection follows the moved item, so repeated clicks keep moving the same row.
            lvSettingsItems.SelectedIndex = targetIndex;
        }

        /// <summary>
        /// Runs when a report-row checkbox changes. Tag names the report, and TabIndex is used as
        /// the row index to select. For the four listed reports: checking the parent while none of
        /// its sub-checkboxes is checked turns all of them on, and unchecking the parent turns all
        /// of them off. Checking it while some subs are already on leaves them as they are. Any
        /// other tag only changes the selection.
        /// </summary>
        private void chkDynmic_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox chk = sender as CheckBox;
            if (chk == null || chk.Tag == null)
            {
                return;
            }
            lvSettingsItems.SelectedIndex = chk.TabIndex;
          switch (chk.Tag.ToString())
            {
              
                // nameof yields the bare member name, so a Tag matches only if its text equals the
                // member name exactly.
                case nameof(Constants.DynamicHeaderText.C_Limits):
                   if (Convert.ToBoolean(chk.IsChecked.ToString()) && !Convert.ToBoolean(chkLvLmtCash1.IsChecked.ToString())
                       && !Convert.ToBoolean(chkLvLmtCash2.IsChecked.ToString()) && !Convert.ToBoolean(chkLvLmtCash3.IsChecked.ToString()))
                   {
                        chkLvLmtCash1.IsChecked = true;
                        chkLvLmtCash2.IsChecked = true;
                        chkLvLmtCash3.IsChecked = true;
                   }
                   else if (!Convert.ToBoolean(chk.IsChecked.ToString()))
                   {
                        chkLvLmtCash1.IsChecked = false;
                        chkLvLmtCash2.IsChecked = false;
                        chkLvLmtCash3.IsChecked = false;
                   }
                  break;
                // This report has two sub-checkboxes rather than three; otherwise the rule is the
                // same as for C_Limits.
                case nameof(Constants.DynamicHeaderText.Bpl_Fno):
                    if (Convert.ToBoolean(chk.IsChecked.ToString()) && !Convert.ToBoolean(chkLvBplFno1.IsChecked.ToString())
                        && !Convert.ToBoolean(chkLvBplFno2.IsChecked.ToString()))
                    {
                        chkLvBplFno1.IsChecked = true;
                        chkLvBplFno2.IsChecked = true;
                    }
                    else if (!Convert.ToBoolean(chk.IsChecked.ToString()))
                    {
                        chkLvBplFno1.IsChecked = false;
                        chkLvBplFno2.IsChecked = false;
                    }
                    break;
                case nameof(Constants.DynamicHeaderText.Com_Limits):
                    if (Convert.ToBoolean(chk.IsChecked.ToString()) && !Convert.ToBoolean(chkLvLmtComm1.IsChecked.ToString())
                        && !Convert.ToBoolean(chkLvLmtComm2.IsChecked.ToString()) && !Convert.ToBoolean(chkLvLmtComm3.IsChecked.ToString()))
                    {
                        chkLvLmtComm1.IsChecked = true;
                        chkLvLmtComm2.IsChecked = true;
                        chkLvLmtComm3.IsChecked = true;
                    }
                    else if (!Convert.ToBoolean(chk.IsChecked.ToString()))
                    {
                        chkLvLmtComm1.IsChecked = false;
                        chkLvLmtComm2.IsChecked = false;
                        chkLvLmtComm3.IsChecked = false;
                    }
                    break;
                case nameof(Constants.DynamicHeaderText.Curr_Limits):
                    if (Convert.ToBoolean(chk.IsChecked.ToString()) && !Convert.ToBoolean(chkLvUseLmtCurr1.IsChecked.ToString())
                        && !Convert.ToBoolean(chkLvUseLmtCurr2.IsChecked.ToString()) && !Convert.ToBoolean(chkLvUseLmtCurr3.IsChecked.ToString()))
                    {
                        chkLvUseLmtCurr1.IsChecked = true;
                        chkLvUseLmtCurr2.IsChecked = true;
                        chkLvUseLmtCurr3.IsChecked = true;
                    }
                    else if (!Convert.ToBoolean(chk.IsChecked.ToString()))
                    {
                        chkLvUseLmtCurr1.IsChecked = false;
                        chkLvUseLmtCurr2.IsChecked = false;
                        chkLvUseLmtCurr3.IsChecked = false;
                    }
                    break;
            }

        }

        /// <summary>
        /// Shows the C_Limits dynamic item when at least one of its three sub-checkboxes is
        /// checked, and hides it when none is. The else-if is the exact complement of the first
        /// test, so one branch always runs. Only the first item whose RptName matches is changed,
        /// and nothing happens if none matches.
        /// </summary>
        private void chkLmtCash_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!Convert.ToBoolean(chkLvLmtCash1.IsChecked.ToString()) && !Convert.ToBoolean(chkLvLmtCash2.IsChecked.ToString()) && !Convert.ToBoolean(chkLvLmtCash3.IsChecked.ToString()))
            {
                foreach (var item in liveSettings.dynamicItems)
                {
                    // Enum.GetName returns the same member name that chkDynmic_Checked compares
                    // against, so both sides identify the report by the same text.
                    if (item.RptName == Enum.GetName(typeof(Constants.DynamicHeaderText), Constants.DynamicHeaderText.C_Limits))
                    {
                        item.IsVisible = false;
                        return;
                    }
                }
            }
            else if (Convert.ToBoolean(chkLvLmtCash1.IsChecked.ToString()) || Convert.ToBoolean(chkLvLmtCash2.IsChecked.ToString()) || Convert.ToBoolean(chkLvLmtCash3.IsChecked.ToString()))
            {
                foreach (var item in liveSettings.dynamicItems)
                {
                    if (item.RptName == Enum.GetName(typeof(Constants.DynamicHeaderText), Constants.DynamicHeaderText.C_Limits))
                    {
                        item.IsVisible = true;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Same visibility rule as chkLmtCash_Unchecked, applied to the Bpl_Fno item over its two
        /// sub-checkboxes.
        /// </summary>
        private void chkBplFno_Click(object sender, RoutedEventArgs e)
        {
            if (!Convert.ToBoolean(chkLvBplFno1.IsChecked.ToString()) && !Convert.ToBoolean(chkLvBplFno2.IsChecked.ToString()))
            {
                foreach (var item in liveSettings.dynamicItems)
                {
                    if (item.RptName == Enum.GetName(typeof(Constants.DynamicHeaderText), Constants.DynamicHeaderText.Bpl_Fno))
                    {
                        item.IsVisible = false;
                        return;
                    }
                }
            }
            else if (Convert.ToBoolean(chkLvBplFno1.IsChecked.ToString()) || Convert.ToBoolean(chkLvBplFno2.IsChecked.ToString()))
            {
                foreach (var item in liveSettings.dynamicItems)
                {
                    if (item.RptName == Enum.GetName(typeof(Constants.DynamicHeaderText), Constants.DynamicHeaderText.Bpl_Fno))
                    {
                        item.IsVisible = true;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Same visibility rule, applied to the Com_Limits item over its three sub-checkboxes.
        /// </summary>
        private void chkLmtComm_Click(object sender, RoutedEventArgs e)
        {
            if (!Convert.ToBoolean(chkLvLmtComm1.IsChecked.ToString()) && !Convert.ToBoolean(chkLvLmtComm2.IsChecked.ToString()) && !Convert.ToBoolean(chkLvLmtComm3.IsChecked.ToString()))
            {
                foreach (var item in liveSettings.dynamicItems)
                {
                    if (item.RptName == Enum.GetName(typeof(Constants.DynamicHeaderText), Constants.DynamicHeaderText.Com_Limits))
                    {
                        item.IsVisible = false;
                        return;
                    }
                }
            }
            else if (Convert.ToBoolean(chkLvLmtComm1.IsChecked.ToString()) || Convert.ToBoolean(chkLvLmtComm2.IsChecked.ToString()) || Convert.ToBoolean(chkLvLmtComm3.IsChecked.ToString()))
            {
                foreach (var item in liveSettings.dynamicItems)
                {
                    if (item.RptName == Enum.GetName(typeof(Constants.DynamicHeaderText), Constants.DynamicHeaderText.Com_Limits))
                    {
                        item.IsVisible = true;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Same visibility rule, applied to the Curr_Limits item over its three sub-checkboxes.
        /// </summary>
        private void chkLmtCurr_Click(object sender, RoutedEventArgs e)
        {
            if (!Convert.ToBoolean(chkLvUseLmtCurr1.IsChecked.ToString()) && !Convert.ToBoolean(chkLvUseLmtCurr2.IsChecked.ToString()) && !Convert.ToBoolean(chkLvUseLmtCurr3.IsChecked.ToString()))
            {
                foreach (var item in liveSettings.dynamicItems)
                {
                    if (item.RptName == Enum.GetName(typeof(Constants.DynamicHeaderText), Constants.DynamicHeaderText.Curr_Limits))
                    {
                        item.IsVisible = false;
                        return;
                    }
                }
            }
            else if (Convert.ToBoolean(chkLvUseLmtCurr1.IsChecked.ToString()) || Convert.ToBoolean(chkLvUseLmtCurr2.IsChecked.ToString()) || Convert.ToBoolean(chkLvUseLmtCurr3.IsChecked.ToString()))
            {
                foreach (var item in liveSettings.dynamicItems)
                {
                    if (item.RptName == Enum.GetName(typeof(Constants.DynamicHeaderText), Constants.DynamicHeaderText.Curr_Limits))
                    {
                        item.IsVisible = true;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Lets the user pick a layout file from the user-defined layout folder, creating that
        /// folder first so the dialog can open in it. Choosing a file puts its path in the text box
        /// and stops there. On cancel, a checked ChkDefLay whose path points to an existing file
        /// stays as it is. A checked ChkDefLay with a non-empty path to a missing file shows a
        /// Yes/No box, then clears the path and unchecks. Every other cancel just unchecks it.
        /// </summary>
        private void BtnDefLay_Click(object sender, RoutedEventArgs e)
        {
            if (!Directory.Exists(FoldersPath.Reference.LayoutUserDefinedFolderPath))
            { Directory.CreateDirectory(FoldersPath.Reference.LayoutUserDefinedFolderPath); }
            System.Windows.Forms.OpenFileDialog folderDialog = new System.Windows.Forms.OpenFileDialog();
            folderDialog.InitialDirectory = FoldersPath.Reference.LayoutUserDefinedFolderPath;
            folderDialog.Filter = Constants.STR_OLSBIN_FILTERS;
            if (folderDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                txtLayFileSelect.Text = folderDialog.FileName;
                return;
            }
            if (ChkDefLay.IsChecked == true && (int)(txtLayFileSelect.Text.Length) > 0)
            {
                // GetFullPath resolves a relative entry against the process's current directory
                // before the existence test.
                if (File.Exists(Path.GetFullPath(txtLayFileSelect.Text)))
                {
                    return;
                }
                CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(Utils.FILE_BACKUP, Utils.STR_TITLE_BACKUP, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                txtLayFileSelect.Clear();
                ChkDefLay.IsChecked = false;
                return;
            }
            // A cancel with no path, or with the option unchecked, leaves ChkDefLay unchecked, so
            // the option is never left on without a file.
            ChkDefLay.IsChecked = false;
        }

        private void HpUpdate_Click(object sender, RoutedEventArgs e)
        {
            // Hands the update-profile link to Process.Start, which opens it through the shell.
            System.Diagnostics.Process.Start(WebLinks.linkUpdateProfile);
        }

        /// <summary>
        /// Checking the default-layout option with an empty path opens the file chooser at once.
        /// Cancelling that chooser unchecks the option again through BtnDefLay_Click's final step.
        /// The null event arguments are not read there.
        /// </summary>
        private void ChkDefLay_Checked(object sender, RoutedEventArgs e)
        {
            if (ChkDefLay.IsChecked == true)
            {
                if (string.IsNullOrEmpty(txtLayFileSelect.Text))
                {
                    BtnDefLay_Click(this, null);
                }
            }

        }

        private void chkEnableResearch_Click(object sender, RoutedEventArgs e)
        {
            // Copies the checkbox straight into liveSettings; a null IsChecked makes the cast
            // throw, since no catch surrounds it.
            liveSettings.EnableResearch =(bool) chkEnableResearch.IsChecked;
        }

        /// <summary>
        /// Invokes the research-unsubscribe callback when one is assigned, and does nothing when it
        /// is null.
        /// </summary>
        public void ResearchUnsubscription()
        {
            if (_onResearchUnsubscribe != null)
            {
                _onResearchUnsubscribe();
            }
        }

        private void chkFocusonReport_click(object sender, RoutedEventArgs e)
        {
           
        }

        private void chkFocusonMarketWatch_click(object sender, RoutedEventArgs e)
        {
            
        }

        private void chkFocusUcMarketWatch_click(object sender, RoutedEventArgs e)
        {
            
        }

        private void chkEnableNws_Click(object sender, RoutedEventArgs e)
        {
           
        }

        private void chkIgCallMain_Click(object sender, RoutedEventArgs e)
        {
        }

        private void chkIntraCallWatch_Click(object sender, RoutedEventArgs e)
        {
        }

        private void chkHitList_Click(object sender, RoutedEventArgs e)
        {
        }

        private void chkIgDisableAllPopup_Click(object sender, RoutedEventArgs e)
        {
        }

        private void chkIgIntra1_Click(object sender, RoutedEventArgs e)
        {
        }

        private void chkSwingCallWatch_Click(object sender, RoutedEventArgs e)
        {
        }

        private void chkIgSwing1_Click(object sender, RoutedEventArgs e)
        {
        }

        private void chkSwnCallWatch_Click(object sender, RoutedEventArgs e)
        {
        }

        private void chkIgSwn1_Click(object sender, RoutedEventArgs e)
        {
        }

        private void chkIntraCallWatch1_Click(object sender, RoutedEventArgs e)
        {
        }

        private void chkIgItr1_Click(object sender, RoutedEventArgs e)
        {
        }

        private void chkPosCallWatch_Click(object sender, RoutedEventArgs e)
        {
        }

        private void chkPositionalCallWatch_Click(object sender, RoutedEventArgs e)
        {
        }

        private void chkIgPos1_Click(object sender, RoutedEventArgs e)
        {
        }

        private void chkIgPositional1_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
