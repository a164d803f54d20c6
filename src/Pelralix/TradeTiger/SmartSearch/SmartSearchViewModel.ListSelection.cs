using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Expression.Interactivity.Core;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Exception = System.Exception;
using Pelralix.TradeTiger.CustomMessageBox;
using GalaSoft.MvvmLight.Command;

namespace Pelralix.TradeTiger.SmartSearch
{
    // SmartSearchViewModel's members of another version of the search regions and modules: nothing calls, names, binds
    // or wires them.
    public partial class SmartSearchViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets a value indicating whether this instance is checked state.
        /// </summary>
        /// <value>
        /// true if this instance is checked state; otherwise, false.
        /// </value>
        public bool IsCheckedState
        {
            get { return this._isCheckedState; }
            set
            {
                this._isCheckedState = value;
                this.OnPropertyChanged("IsCheckedState");

                // Each assignment triggers a MinimizeSearch, even when the value is unchanged,
                // because there is no equality guard here unlike the other setters.
                this.Search(null, SS_ActionType.MinimizeSearch);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is search not found.
        /// </summary>
        /// <value>
        /// true if this instance is search not found; otherwise, false.
        /// </value>
        public bool IsSearchNotFound
        {
            get
            {
                // errorRegionList is computed but takes no part in the result. The query still
                // enumerates SearchResult, so a null SearchResult throws here.
                var errorRegionList = (from ls in this.SearchResult
                                       where ls.ErrorMessgae != null
                                       select ls).FirstOrDefault();

                // Not-found is reported only for text of three or more characters, outside
                // minimized/checked mode, and when no region reports IsRegionChanged. Text of 2
                // characters or fewer never shows not-found.
                if (this.SearchText == null || this.IsCheckedState == true
                    || this.SearchText.Length <= 2 || this.SearchResult.Any(m => m.IsRegionChanged == true))
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Called when [selection changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="SelectionChangedEventArgs"/> instance containing the event data.</param>
        public void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                ListView listView = sender as ListView;
                if (listView != null)
                {
                    var mData = listView.Tag as IModule;
                    if (mData == null)
                        return;

                    // A pending index above zero is consumed once and reset to 0, so it applies
                    // only to the next selection change.
                    int selectedIndex = 0;
                    if (_pendingSelectedIndex > 0)
                    {
                        selectedIndex = _pendingSelectedIndex;
                        _pendingSelectedIndex = 0;
                    }
                    // For derivative results, BasePrice on the scrip models carries a selected row
                    // index rather than a price. The incoming item's stored value is read and then
                    // zeroed.
                    if (mData.SModules == SS_Modules.Derivative || mData.SModules == SS_Modules.Both)
                    {
                        if (e.AddedItems.Count > 0)
                        {
                            // The cast assumes every added item is an SS_ScripModel. Any other
                            // item type throws InvalidCastException, which the catch below logs
                            // and discards.
                            selectedIndex = ((SS_ScripModel)e.AddedItems[0]).BasePrice;
                            ((SS_ScripModel)e.AddedItems[0]).BasePrice = 0;
                        }
                        if (mData.SelectedObject != null)
                        {
                            var selectedObj = mData.SelectedObject as SS_ScripModel;
                            if (selectedObj != null)
                            {
                                // The selected object always gets a value of at least 1, so zero
                                // can mean "nothing pending" for the items just added.
                                if (selectedIndex > 0)
                                {
                                    selectedObj.BasePrice = selectedIndex;
                                }
                                else
                                {
                                    selectedObj.BasePrice = 1;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Non-derivative modules act on selection at once, as if the suggestion
                        // were clicked.
                        if (mData.SelectedObject != null)
                            this.OnClick(mData);
                    }
                }
            }
            catch (Exception excp)
            {
                // Exceptions are logged and swallowed, so a failure in the selection handler never
                // reaches the UI.
                SSUtility.Log("Issue in OnSelectionChange" + excp.Message + "\n" + excp.StackTrace, LogType.Exception);
            }
        }
    }
}
