/*
 * Lets the user pick which columns of a market watch grid are shown. PopulateColumns binds a list
 * to the grid's column collection and preselects the visible columns, the select-all box and the
 * row handlers keep each other in step, and OK writes the selection back as each column's Visible
 * flag. The select-all box reference is captured from its Initialized event, and the
 * _isEventFromSelectAll flag is raised around bulk select and unselect calls. Both buttons end by
 * raising the same MarketWatchSettingsRequest, and every handler with a try block logs exceptions
 * through OnLogReceived rather than rethrowing them.
 */
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.MFMarketWatch
{
    public partial class MFHideUnHideControl : UserControl
    {
        /// <summary>
        /// Set by chkSelectAll_Initialized; until then it is null, and any handler that touches it
        /// logs a NullReferenceException instead of syncing the box.
        /// </summary>
        private CheckBox chkSelectAllScrips;
        /// <summary>
        /// True only while a handler is calling SelectAll or UnselectAll; chkScrip_Checked and
        /// chkScrip_Unchecked return at once while it is set, so the bulk change does not make them
        /// rewrite the select-all box.
        /// </summary>
        private bool _isEventFromSelectAll;

        public MFHideUnHideControl()
        {
            InitializeComponent();
            // Merges the current theme dictionary into the control's own resources at
            // construction.
            ApplyTheme(ThemeManager.resourceDictionary);
        }

        private void chkSelectAll_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                CheckBox sourceChkBox = (CheckBox)sender;
                _isEventFromSelectAll = true;
                if (sourceChkBox.IsChecked == true)
                {
                    lvMFMarketwatchColumns.SelectAll();
                }
                else
                {
                    lvMFMarketwatchColumns.UnselectAll();
                }
                _isEventFromSelectAll = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogReceived(this, ex.Message);
            }
        }

        public void PopulateColumns(MFMarketWatchControl mfControl)
        {
            try
            {
                // Cleared first so the list is rebuilt even when the same column collection is
                // assigned again.
                lvMFMarketwatchColumns.ItemsSource = null;
                lvMFMarketwatchColumns.ItemsSource = mfControl.gridControl1.Columns;
                // Pairs Columns[i] with Items[i], which holds only while the list shows the
                // columns in their original order; each visible column becomes a selected row, so
                // columns 0 and 2 visible out of 4 gives two selected rows.
                for (int i = 0; i < mfControl.gridControl1.Columns.Count; i++)
                {
                    if (mfControl.gridControl1.Columns[i].Visible)
                    {
                        lvMFMarketwatchColumns.SelectedItems.Add(lvMFMarketwatchColumns.Items[i]);
                    }
                }
                // Syncs the select-all box with the new selection; the handler ignores its
                // arguments, so passing null is fine.
                lvMFMarketwatchColumns_SelectionChanged(null, null);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogReceived(this, ex.Message);
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                GeneralEvents.Reference.MarketWatchSettingsRequest(this, "Cancel", false);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogReceived(this, ex.Message);
            }
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Every row's selection decides its column's Visible flag, so with 3 of 5 rows
                // selected those 3 columns show and the other 2 are hidden.
                foreach (GridColumn gc in (IEnumerable)lvMFMarketwatchColumns.Items)
                {
                    if (lvMFMarketwatchColumns.SelectedItems.Contains(gc))
                    {
                        gc.Visible = true;
                    }
                    else
                    {
                        gc.Visible = false;
                    }
                }

                // Raises the same request as the Cancel button once the visibility changes are
                // applied.
                GeneralEvents.Reference.MarketWatchSettingsRequest(this, "Cancel", false);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogReceived(this, ex.Message);
            }
        }

        public void ApplyTheme(ResourceDictionary themeData)
        {
            // Clearing before adding keeps only one theme dictionary merged, so reapplying a theme
            // replaces the old one instead of stacking on it.
            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(themeData);
        }

        private void lvMFMarketwatchColumns_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // With nothing selected the box keeps its current state; otherwise it is ticked
                // only when every row is selected, so 10 of 10 ticks it and 7 of 10 unticks it.
                if (lvMFMarketwatchColumns.SelectedItems.Count != 0)
                {
                    if (lvMFMarketwatchColumns.SelectedItems.Count == lvMFMarketwatchColumns.Items.Count)
                    {
                        chkSelectAllScrips.IsChecked = true;
                    }
                    else
                    {
                        chkSelectAllScrips.IsChecked = false;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogReceived(this, ex.Message);
            }
        }

        private void chkSelectAll_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                CheckBox sourceChkBox = (CheckBox)sender;
                _isEventFromSelectAll = true;
                // Applies the box's state at load time to the whole list, so a box that is
                // unticked when it loads clears any selection already made.
                if (sourceChkBox.IsChecked == true)
                {
                    lvMFMarketwatchColumns.SelectAll();
                }
                else
                {
                    lvMFMarketwatchColumns.UnselectAll();
                }
                _isEventFromSelectAll = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogReceived(this, ex.Message);
            }
        }

        private void chkSelectAll_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                CheckBox sourceChkBox = (CheckBox)sender;
                // Unticked from code while some rows stay ticked: the box is only being synced, so
                // the rows are left as they are.
                if (lvMFMarketwatchColumns.SelectedItems.Count != lvMFMarketwatchColumns.Items.Count)
                {
                    return;
                }
                _isEventFromSelectAll = true;
                // Checks IsChecked rather than assuming false, so the selection logic matches the
                // Checked handler.
                if (sourceChkBox.IsChecked == true)
                {
                    lvMFMarketwatchColumns.SelectAll();
                }
                else
                {
                    lvMFMarketwatchColumns.UnselectAll();
                }
                _isEventFromSelectAll = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogReceived(this, ex.Message);
            }
        }

        private void chkScrip_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (_isEventFromSelectAll)
                {
                    return;
                }
                // Only flips the box when it disagrees with the selection. Ticking it fires
                // chkSelectAll_Checked, whose SelectAll changes nothing because every row is
                // already selected; unticking it fires chkSelectAll_Unchecked, which returns early
                // because the counts differ.
                if (lvMFMarketwatchColumns.SelectedItems.Count == lvMFMarketwatchColumns.Items.Count && chkSelectAllScrips.IsChecked == false)
                {
                    chkSelectAllScrips.IsChecked = true;
                }
                else if (lvMFMarketwatchColumns.SelectedItems.Count != lvMFMarketwatchColumns.Items.Count && chkSelectAllScrips.IsChecked == true)
                {
                    chkSelectAllScrips.IsChecked = false;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogReceived(this, ex.Message);
            }
        }

        private void chkScrip_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (_isEventFromSelectAll)
                {
                    return;
                }
                // Same rule as chkScrip_Checked, so checking or unchecking a row both just resync
                // the select-all box.
                if (lvMFMarketwatchColumns.SelectedItems.Count == lvMFMarketwatchColumns.Items.Count && chkSelectAllScrips.IsChecked == false)
                {
                    chkSelectAllScrips.IsChecked = true;
                }
                else if (lvMFMarketwatchColumns.SelectedItems.Count != lvMFMarketwatchColumns.Items.Count && chkSelectAllScrips.IsChecked == true)
                {
                    chkSelectAllScrips.IsChecked = false;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogReceived(this, ex.Message);
            }
        }

        private void chkSelectAll_Click(object sender, RoutedEventArgs e) { }

        private void chkSelectAll_Initialized(object sender, EventArgs e)
        {
            // The only place the select-all box reference is stored; the selection and row
            // handlers read it from here.
            chkSelectAllScrips = (CheckBox)sender;
        }

        private void chkScrip_Loaded(object sender, RoutedEventArgs e) { }
    }
}
