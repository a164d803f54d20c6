/*
 * Handles mouse, checkbox and keyboard input for a view with a per-exchange list of selectable
 * conditions and a tree of market segments. The condition handlers look up the DOCFSetting whose
 * MkSegment matches the item selected in lbExchange, then toggle or select the ConditionName at
 * the list box's index, so list order must match that ConditionName list. Checkbox clicks go
 * through SelectItemOfCheckBox, which climbs the visual tree to the containing control and selects
 * the row owning the checkbox. Each method catches exceptions and logs them through GeneralEvents
 * instead of rethrowing.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Win32;
using System.Collections;

using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Bars;
using DevExpress.Data;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    /// <summary>
    /// Interaction logic for DOCFView.xaml
    /// </summary>
    public partial class DOCFView : UserControl, INotifyPropertyChanged
    {
        private void lstCondition_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {

                ListBox lb = sender as ListBox;

                if (lb == null)
                {
                    return;
                }

                int index = lb.SelectedIndex;
                // SelectedIndex is -1 when nothing is selected. If lbExchange has no selection or
                // no setting matches, the cast or FirstOrDefault leads to an exception that the
                // catch below logs.
                if (index > -1)
                {
                    ConditionName item = docfSetting.Where(t => t.MkSegment == ((DOCFSetting)lbExchange.SelectedItem).MkSegment).FirstOrDefault().ConditionName[index];
                    item.IsSelected = !item.IsSelected;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLog(this, MessageConstants.LBLISTBOX_MOUSEDOWN_ERROR + ex.ToString());
            }
        }

        /// <summary>
        /// T is the container type to climb to and headerName picks the branch. For example, with
        /// MessageConstants.DOCF and a ListBox as T, the ancestor list box gets SelectedIndex set
        /// to the checkbox item's position in ConditionName.
        /// </summary>
        private void SelectItemOfCheckBox<T>(object sender, T parentControl, string headerName)
        {
            try
            {
                CheckBox chk = sender as CheckBox;
                if (chk == null)
                {
                    return;
                }

                var parent = chk as DependencyObject;
                // The loop stops only at an ancestor of type T, so the checkbox must sit inside
                // such a container.
                while (!(parent is T))
                {
                    parent = VisualTreeHelper.GetParent(parent);
                }


                if (headerName == MessageConstants.DOCF)
                {
                    ConditionName item = chk.Tag as ConditionName;

                    IEnumerable<DOCFSetting> ds = docfSetting.Where(t => t.MkSegment == ((DOCFSetting)lbExchange.SelectedItem).MkSegment);

                    ListBox objTemp = parent as ListBox;
                    if (ds != null && objTemp != null && item != null)
                    {
                        // IndexOf gives -1 when the item is not in the list, which clears the list
                        // box selection.
                        objTemp.SelectedIndex = ds.FirstOrDefault().ConditionName.IndexOf(item);
                    }
                }
                else if (headerName == MessageConstants.DISPLAY_COLUMNS)
                {
                    MarketSegment item = (MarketSegment)chk.Tag;
                    if (item == null)
                    {
                        return;
                    }
                    TreeView parentTV = (TreeView)parent;
                    if (parentTV == null)
                    {
                        return;
                    }

                    // ContainerFromItem on the tree resolves only top-level items, so a child
                    // segment yields null here and is looked for under a parent in the else
                    // branch.
                    TreeViewItem tv = parentTV.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
                    if (tv != null)
                    {
                        tv.IsSelected = true;
                    }
                    else
                    {
                        // The first top-level segment accepted by ChildArrayCheck is taken as the
                        // parent, and only that segment's containers are searched, one level down.
                        MarketSegment parentMS = treeMarketSegment.Items.Where(t => ChildArrayCheck((MarketSegment)t)).FirstOrDefault() as MarketSegment;
                        if (parentMS != null)
                        {
                            TreeViewItem tvParent = parentTV.ItemContainerGenerator.ContainerFromItem(parentMS) as TreeViewItem;
                            if (tvParent != null)
                            {
                                TreeViewItem tvChild = tvParent.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
                                if (tvChild != null)
                                {
                                    tvChild.IsSelected = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLog(this, MessageConstants.UPDATE_CONDTNS_ERROR + ex.ToString());
            }
        }

        private void lstCondition_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {

                if (e.Key == Key.Space)
                {
                    ListBox lb = sender as ListBox;
                    IEnumerable<DOCFSetting> ds = docfSetting.Where(t => t.MkSegment == ((DOCFSetting)lbExchange.SelectedItem).MkSegment);
                    if (ds != null && lb != null)
                    {
                        // A SelectedIndex of -1 makes the indexer throw, which is logged below.
                        // UpdateCondition runs after the toggle, so it sees the new state.
                        ds.FirstOrDefault().ConditionName[lb.SelectedIndex].IsSelected = !ds.FirstOrDefault().ConditionName[lb.SelectedIndex].IsSelected;
                    }
                    UpdateCondition();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLog(this, MessageConstants.LIST_CONDITION_ERROR + ex.ToString());
            }
        }

        private void MKtreeView_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {

                TreeView tView = sender as TreeView;

                if (tView == null)
                {
                    return;
                }

                if (e.Key == Key.Space)
                {
                    // With nothing selected this cast yields null and the IsCheck read throws,
                    // which the catch logs.
                    MarketSegment item = (MarketSegment)tView.SelectedItem;
                    // IsCheck has a null state. Null becomes false, and otherwise the value is
                    // flipped, so true becomes false and false becomes true.
                    if (item.IsCheck == null)
                    {
                        item.IsCheck = false;
                    }
                    else
                    {
                        item.IsCheck = !item.IsCheck;
                    }
                    // The new check state is pushed to sub-segments before NotifyName runs.
                    this.UpdateSubMarketSegment((MarketSegment)item);
                    this.NotifyName();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLog(this, MessageConstants.TREEVIEW_PREVIEW_KEYDOWN_ERROR + ex.ToString());
            }
        }
    }
}
