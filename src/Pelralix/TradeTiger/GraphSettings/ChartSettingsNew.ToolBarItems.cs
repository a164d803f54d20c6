/*
 * Event handlers behind a settings window that let the user show, hide, reorder and reset the
 * chart toolbar entries held in tbOCToolMenuItems. Each entry carries an IsVisible flag, a
 * VisibleIndex that numbers it among visible entries, and an ActualIndex equal to its list
 * position. The check, uncheck, move and reset handlers change the list, renumber it, and then
 * call SetVisibleItemsCollectionForChartToolBarPreview, which copies the visible entries into
 * TbOcPreview and rebinds tl to it. The checkbox handlers set eb.SelectedIndex to the entry they
 * touched, and the move buttons read that value to decide which entry to move.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Editors;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.GraphSettings
{
    /// <summary>
    /// Interaction logic for ChartSettingsNew.xaml
    /// </summary>
    public partial class ChartSettingsNew : Window
    {
        /// <summary>
        /// Runs when a row's checkbox is checked. It selects that entry, shows the ButtonStatusbar
        /// entry when SRGPPivot or OptionStrategyPopup is checked, renumbers VisibleIndex, sets
        /// dz.IsChecked once nothing is hidden, and refreshes the preview. It never sets
        /// tm.IsVisible itself, so the loops read IsVisible as it stands when the event fires.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox chkbox = (CheckBox)sender;
            // A null sender skips only the entry-specific steps; the renumbering, the all-visible
            // test and the preview refresh below still run.
            if (chkbox != null)
            {
                TradeTiger.Global.ToolMenus tm = chkbox.DataContext as TradeTiger.Global.ToolMenus;
                // A DataContext that is not a ToolMenus also falls through to the shared steps
                // below.
                if (tm != null)
                {
                    // IndexOf gives the entry's list position, so the selection follows the row
                    // that was clicked and the up and down buttons then move this entry. An entry
                    // not in the list gives -1, which the move buttons treat as no selection.
                    eb.SelectedIndex = tbOCToolMenuItems.IndexOf(tm);
                    // MenuKey is compared with the keys that GetEvents returns for the two
                    // constants, and a match on either one makes ButtonStatusbar visible as well.
                    if (tm.MenuKey == ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.SRGPPivot) || tm.MenuKey == ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.OptionStrategyPopup))
                    {
                        // This runs before the renumbering loop, so ButtonStatusbar gets its
                        // VisibleIndex in the same pass.
                        TradeTiger.Global.ToolMenus toolStatus = tbOCToolMenuItems.First(x => x.MenuKey == ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.ButtonStatusbar));
                        if (toolStatus != null)
                            toolStatus.IsVisible = true;
                    }
                }
            }

            // VisibleIndex counts positions among visible items only, and hidden items get -1.
            // For example, visible, hidden, visible gives 0, -1, 1. This pass has to run after any
            // change to visibility or order, or the numbering will not match the list.
            int originalIndex = 0;            
            foreach (TradeTiger.Global.ToolMenus items in tbOCToolMenuItems)
            {
                if (items.IsVisible)
                {
                    items.VisibleIndex = originalIndex;
                    originalIndex++;
                }
                else
                    items.VisibleIndex = -1;
            }            
            // Only when every entry is visible does dz get checked. With 30 of 30 visible it is
            // checked; with 29 of 30 it is left as it was, because this handler never clears it.
            int menuVisibleCount = 0;
            foreach (TradeTiger.Global.ToolMenus items in tbOCToolMenuItems)
            {
                if (items.IsVisible)
                    menuVisibleCount++;
            }
            if (menuVisibleCount == tbOCToolMenuItems.Count)
            {
                dz.IsChecked = true;
            }
            // The preview is rebuilt from the renumbered list, so this call must stay after the
            // loops.
            SetVisibleItemsCollectionForChartToolBarPreview();
        }

        /// <summary>
        /// Runs when a row's checkbox is unchecked. It hides the entry, clears dz because at least
        /// one entry is now hidden, renumbers, and refreshes the preview. Unlike the checked
        /// handler, a null sender or a DataContext that is not a ToolMenus returns at once, and
        /// nothing is renumbered.
        /// </summary>
        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox chkbox = sender as CheckBox;
            if (chkbox == null)
            {
                return;
            }

            TradeTiger.Global.ToolMenus tm = chkbox.DataContext as TradeTiger.Global.ToolMenus;
            if (tm == null)
            {
                return;
            }

            // Selects the unchecked entry, so the move buttons act on it next.
            eb.SelectedIndex = tbOCToolMenuItems.IndexOf(tm);

            tm.VisibleIndex = -1;
            // IsVisible must be false before the loop runs, so this entry is skipped and the
            // visible entries after it move down by one. For example, VisibleIndex 0, 1, 2 with
            // the middle entry unchecked become 0, -1, 1.
            tm.IsVisible = false;
            dz.IsChecked = false;
            int originalIndex = 0;
            foreach (TradeTiger.Global.ToolMenus items in tbOCToolMenuItems)
            {
                if (items.IsVisible)
                {
                    items.VisibleIndex = originalIndex;
                    originalIndex++;
                }
                else
                    items.VisibleIndex = -1;
            }
            SetVisibleItemsCollectionForChartToolBarPreview();
        }

        /// <summary>
        /// val -1 gives newIndex = index + 1, so the selected entry moves one place down the list.
        /// A SelectedIndex of -1 means nothing is selected, and nothing moves.
        /// </summary>
        private void btnDown_Click(object sender, RoutedEventArgs e)
        {
            if (eb.SelectedIndex > -1)
            {
                tbSwapItems(eb.SelectedIndex, -1);
            }
        }

        /// <summary>
        /// val 1 gives newIndex = index - 1, so the selected entry moves one place up the list.
        /// </summary>
        private void btnUP_Click(object sender, RoutedEventArgs e)
        {
            if (eb.SelectedIndex > -1)
            {
                tbSwapItems(eb.SelectedIndex, 1);
            }
        }
        /// <summary>
        /// Swaps the entry at index with its neighbour at index - val. It then keeps the moved
        /// entry selected and renumbers VisibleIndex, because a swap can change the order of
        /// visible items. Any exception is only reported, not rethrown.
        /// </summary>
        public void tbSwapItems(int index, int val)
        {
            try
            {
                // Only a direct neighbour is ever the target: index 5 with val 1 gives 4, and with
                // val -1 it gives 6.
                int newIndex = index - val;

                // A move up from the first entry gives -1, and a move down from the last gives
                // Count. With 40 entries, index 39 and val -1 give 40 and the method returns,
                // while index 0 and val 1 give -1 and it returns. An index already in range can
                // produce no other out-of-range value.
                if ((newIndex < 0) || (newIndex == tbOCToolMenuItems.Count))
                    return; // Index out of range - nothing to do
                // The swap goes through a temporary, because assigning either slot first would
                // lose the entry it held.
                TradeTiger.Global.ToolMenus tmpSignal = tbOCToolMenuItems[index];
                tbOCToolMenuItems[index] = tbOCToolMenuItems[newIndex];
                tbOCToolMenuItems[newIndex] = tmpSignal;
                // Selecting newIndex keeps the moved entry selected, so repeated clicks keep
                // moving the same entry.
                eb.SelectedIndex = newIndex;

                // Scrolling to the new selection keeps the moved entry on screen once it passes
                // the edge of the view.
                eb.ScrollIntoView(eb.SelectedItem);
                // Swapping a visible entry with a hidden neighbour leaves the order of visible
                // entries as it was. Swapping two visible neighbours exchanges their VisibleIndex
                // values by position, so 3 and 4 become 4 and 3.
                int originalIndex = 0;
                foreach (TradeTiger.Global.ToolMenus items in tbOCToolMenuItems)
                {
                    if (items.IsVisible)
                    {
                        items.VisibleIndex = originalIndex;
                        originalIndex++;
                    }
                    else
                        items.VisibleIndex = -1;
                }
                // The preview rebuild also rewrites ActualIndex for the two swapped entries.
                SetVisibleItemsCollectionForChartToolBarPreview();
            }
            catch (Exception ex)
            {
                // The logged text is the method name followed directly by the exception message.
                Global.GeneralEvents.Reference.LogException(this, "tbSwapItems" + ex.Message);
            }
        }
        /// <summary>
        /// Rebuilds the whole list from a fixed default layout. List order is the order of the Add
        /// calls below. Visible entries get consecutive VisibleIndex values from orgIndex, and
        /// hidden ones get -1.
        /// </summary>
        private void btnChartToolBarDefault_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // These control values are set before the list is cleared and stay set even if a
                // later Add throws.
                ea.Value = 25;
                ef.IsChecked = true;
                dz.IsChecked = false;
                // Clearing first means the Add calls below define the whole list, so no order or
                // visibility chosen by the user survives a reset.
                tbOCToolMenuItems.Clear();

                // orgIndex counts the visible entries added so far and becomes the VisibleIndex of
                // the next visible entry; hidden entries get -1.
                int orgIndex = 0;
                //---------------------ToolBar buttons-----------------

                if (Global.UserInfo.DicModule.ContainsKey(Global.Constants.eAccessModule.MiniChart) || ChartManager.getInstance().IsShowTech || Global.UserInfo.DicModule.ContainsKey(Global.Constants.eAccessModule.MarketScan))
                {
                    // Navigation and SharePeo come first, and only when the user has MiniChart or
                    // MarketScan access or IsShowTech is set. Without that access, every later
                    // visible entry's VisibleIndex starts two lower.
                    tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.Navigation), IsVisible = true, VisibleIndex = orgIndex });
                    orgIndex++;

                    tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.SharePeo), IsVisible = true, VisibleIndex = orgIndex });
                    orgIndex++;
                }

                // With access this entry has VisibleIndex 2, and without access it has 0.
                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.DrawingTool), IsVisible = true, VisibleIndex = orgIndex });
                orgIndex++;

                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.QuickMenu), IsVisible = true, VisibleIndex = orgIndex });
                orgIndex++;

                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.Settings), IsVisible = true, VisibleIndex = orgIndex });
                orgIndex++;

                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.ZoomPanel), IsVisible = true, VisibleIndex = orgIndex });
                orgIndex++;

                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.TipText), IsVisible = true, VisibleIndex = orgIndex });
                orgIndex++;

                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.ShowWO), IsVisible = true, VisibleIndex = orgIndex });
                orgIndex++;

                // Every entry in this run starts hidden, so none of them takes orgIndex.
                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.OrderManagement), IsVisible = false, VisibleIndex = -1 });
                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.ChartCPRDayToolBar), IsVisible = false, VisibleIndex = -1 });
                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.ChartCPRWeekToolBar), IsVisible = false, VisibleIndex = -1 });
                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.ChartCPRMonthToolBar), IsVisible = false, VisibleIndex = -1 });
                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.ChartSRFibo), IsVisible = false, VisibleIndex = -1 });
                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.ChartSRPivot), IsVisible = false, VisibleIndex = -1 });
                orgIndex++;

                //----------------------StatusBar & OrderWindow & Final order------------------

                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.ButtonStatusbar), IsVisible = true, VisibleIndex = orgIndex });
                orgIndex++;

                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.LevelTwo), IsVisible = false, VisibleIndex = -1 });
                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.OptionStrategyPopup), IsVisible = false, VisibleIndex = -1 });
                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.OrderFlow), IsVisible = false, VisibleIndex = -1 });
                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.OrderBook), IsVisible = false, VisibleIndex = -1 });
                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.SRGPPivot), IsVisible = false, VisibleIndex = -1 });
                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.ScanPopup), IsVisible = false, VisibleIndex = -1 });
                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.AlertPopup), IsVisible = false, VisibleIndex = -1 });
                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.SymNavigator), IsVisible = false, VisibleIndex = -1 });
                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.ChartRdk), IsVisible = false, VisibleIndex = -1 });
                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.ChartRyg), IsVisible = false, VisibleIndex = -1 });
                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.ChartRdkDay), IsVisible = false, VisibleIndex = -1 });
                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.ChartRdkMonth), IsVisible = false, VisibleIndex = -1 });
                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.ChartRdkWeek), IsVisible = false, VisibleIndex = -1 });
                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.ChartEMCDay), IsVisible = false, VisibleIndex = -1 });
                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.ChartEMCWeek), IsVisible = false, VisibleIndex = -1 });
                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.ChartEMCMonth), IsVisible = false, VisibleIndex = -1 });
                //-----------------------Back Final Indicators ------------
                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.Color), IsVisible = true, VisibleIndex = orgIndex });
                orgIndex++;

                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.Parabolic), IsVisible = false, VisibleIndex = -1 });
                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.Cradle), IsVisible = false, VisibleIndex = -1 });

                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.Ema2), IsVisible = true, VisibleIndex = orgIndex });
                orgIndex++;

                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.Wma2), IsVisible = true, VisibleIndex = orgIndex });
                orgIndex++;

                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.Ma2), IsVisible = true, VisibleIndex = orgIndex });
                orgIndex++;

                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.Mma2), IsVisible = true, VisibleIndex = orgIndex });
                orgIndex++;

                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.CKD), IsVisible = true, VisibleIndex = orgIndex });
                orgIndex++;

                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.Time), IsVisible = true, VisibleIndex = orgIndex });
                orgIndex++;

                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.TradeTrackers), IsVisible = true, VisibleIndex = orgIndex });
                orgIndex++;

                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.Pointer), IsVisible = true, VisibleIndex = orgIndex });
                orgIndex++;

                // These five start hidden, so Snapshot takes the orgIndex value that follows
                // Pointer.
                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.ChannelMouseAction), IsVisible = false, VisibleIndex = -1 });
                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.ChartActionPopup), IsVisible = false, VisibleIndex = -1 });
                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.BuySell), IsVisible = false, VisibleIndex = -1 });
                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.OptionChainPopup), IsVisible = false, VisibleIndex = -1 });
                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.IndicatorPopup), IsVisible = false, VisibleIndex = -1 });

                tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.Snapshot), IsVisible = true, VisibleIndex = orgIndex });
                orgIndex++;

                // This is the same access test as at the top, so PotentialMovesPopup is added last
                // and only in the case where Navigation and SharePeo were added.
                if (Global.UserInfo.DicModule.ContainsKey(Global.Constants.eAccessModule.MiniChart) || ChartManager.getInstance().IsShowTech  || Global.UserInfo.DicModule.ContainsKey(Global.Constants.eAccessModule.MarketScan))
                {
                    tbOCToolMenuItems.Add(new Global.ToolMenus { MenuKey = ChartManager.getInstance().GetEvents(Global.Constants.EventsManagerConstants.PotentialMovesPopup), IsVisible = true, VisibleIndex = orgIndex });
                    orgIndex++;
                }

                // ActualIndex is the entry's position in the full list, hidden entries included. For
                // example, DrawingTool gets ActualIndex 2 with access and ActualIndex 0 without it.
                int index = 0;
                // The preview call below rewrites ActualIndex in the same way, so both passes give
                // each entry its zero-based list position.
                foreach (var items in tbOCToolMenuItems)
                {
                    items.ActualIndex = index;
                    index++;
                }

                // This refreshes the preview once the full default list is in place.
                SetVisibleItemsCollectionForChartToolBarPreview();
            }
            catch (Exception ex)
            {
                // The logged text begins with a space before the method name.
                Global.GeneralEvents.Reference.LogException(this, " btnChartToolBarDefault_Click" + ex.Message);
            }
        }

        /// <summary>
        /// Copies the visible entries into TbOcPreview in list order and rewrites every
        /// ActualIndex to match the current list position. This keeps ActualIndex correct after swaps. On an
        /// empty list the preview becomes empty.
        /// </summary>
        public void SetVisibleItemsCollectionForChartToolBarPreview()
        {
            try
            {
                // Clearing first stops the preview from keeping entries that were hidden or
                // reordered since the last call.
                TbOcPreview.Clear();
                int index = 0;
                foreach (var items in tbOCToolMenuItems)
                {
                    // ActualIndex is set for every entry, visible or hidden, before the visibility
                    // test.
                    items.ActualIndex = index;
                    if (items.IsVisible)
                    {
                        // The preview holds the same entry objects as tbOCToolMenuItems, so a
                        // later change to an entry's properties is seen through both collections.
                        TbOcPreview.Add(items);
                    }
                    index++;
                }
                // Setting ItemsSource to null before assigning TbOcPreview again makes tl take the
                // collection as a new value rather than the same reference it already holds.
                tl.ItemsSource = null;
                tl.ItemsSource = TbOcPreview;
            }
            catch (Exception ex)
            {
                // Only the exception message is logged here, with no method name in front of it.
                Global.GeneralEvents.Reference.LogException(this, ex.Message);
            }

        }
    }
}
