using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using System.Xml;
using System.Xml.Serialization;

namespace Pelralix.TradeTiger.SmartSearch
{
    // The commands SmartSearchViewModel's constructor wires (the search action and the minimize of the popup):
    // OnSearchAction, IsSmartModuleAction, OnSmartModuleAction, OnMinimize, SuggestionWindow_Closed and
    // OnLocationChangedCommand.
    public partial class SmartSearchViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Runs a selected result. The parameter is parsed as an SS_ActionType and stays None when
        /// parsing fails; direct actions like Buy or Chart go straight to OnSmartModuleAction, and
        /// any other action goes by the selected module.
        /// </summary>
        public void OnSearchAction(object parameter)
        {
            try
            {
                SS_ActionType action = SS_ActionType.None;
                if (parameter != null)
                {
                    bool isParsed = Enum.TryParse(parameter.ToString(), out action);
                }

                IModule data = GetCommandData();

                if (IsSmartModuleAction(action))
                {
                    OnSmartModuleAction(data, action);
                }
                else if (data != null)
                {
                    if (data.ModuleName != SS_Modules.NONE)
                    {
                        switch (data.ModuleName)
                        {
                            case SS_Modules.SCRIP:
                            case SS_Modules.CURRSCRIP:
                            case SS_Modules.DPSR:
                            case SS_Modules.NETPOSITION:
                            case SS_Modules.ORDERBOOK:
                                {
                                    // Without an explicit action, the default window action for
                                    // the module is chosen from the selected item's text.
                                    action = action == SS_ActionType.None ? SmartSearchUtility.GetDetaultWindowAction(this, data.ModuleName, data.SelectedItem.ToString()) : action;
                                    OnSmartModuleAction(data, action);
                                    return;
                                }
                            case SS_Modules.TOOLS:
                                {
                                    if (data == null)
                                    {
                                        return;
                                    }
                                    var item = data.SelectedItem as SS_ToolsModel;
                                    if (item == null)
                                    {
                                        return;
                                    }
                                    AddRecentSearch(SmartSearchUtility.GetModule(item));
                                    ClearStaticData();

                                    // The item is turned into an ActionCommand that CommitAction
                                    // runs. Tools recents are stored under the tool's own module,
                                    // not under TOOLS.
                                    SearchInput.isCommand = true;
                                    SearchInput.OnEnterCmd = new ActionCommand
                                    {
                                        Module = SmartSearchUtility.GetModule(item),
                                        Command = SearchInput.Command.FirstOrDefault(),
                                        Params = SearchInput.Params,
                                        SelectedSearchItem = item
                                    };
                                    CommitAction();

                                    return;
                                }
                            case SS_Modules.RECENT:
                                {
                                    var recent = data.SelectedItem as RecentSearchModel;
                                    if (recent == null)
                                    {
                                        return;
                                    }
                                    ClearStaticData();
                                    // Picking a recent entry only puts its text back into the box
                                    // with the caret at the end; nothing runs until the user acts
                                    // again.
                                    SearchText = recent.IndexText;
                                    CurrentIndex = SearchText.Length;
                                    return;
                                }
                        }

                        if (data != null)
                        {
                            AddRecentSearch(data.ModuleName);
                            ClearStaticData();

                            SearchInput.isCommand = true;
                            SearchInput.OnEnterCmd = new ActionCommand
                            {
                                Module = data.ModuleName,
                                Command = SearchInput.Command.FirstOrDefault(),
                                Params = SearchInput.Params,
                                SelectedSearchItem = data.SelectedItem
                            };
                            CommitAction();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log("OnSearchAction" + ex.Message + " : " + ex.StackTrace, LogType.Exception);
            }
        }

        private bool IsSmartModuleAction(SS_ActionType actionType)
        {
            try
            {
                switch (actionType)
                {
                    case SS_ActionType.AddToMarketwatch:
                    case SS_ActionType.Buy:
                    case SS_ActionType.SetAlert:
                    case SS_ActionType.Chart:
                    case SS_ActionType.Sell:
                        {
                            return true;
                        }
                    default:
                        {
                            return false;
                        }
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log("IsSmartModuleAction" + ex.Message + " : " + ex.StackTrace, LogType.Exception);
                return false;
            }
        }

        /// <summary>
        /// Opens the suggestion window as a modal dialog 35 pixels below the top of the owner
        /// window. SuggestionShown is cleared first so that the Closed handler can set it again and
        /// give focus back.
        /// </summary>
        private void OnMinimize(object parameter)
        {
            try
            {
                Window window = parameter as Window;
                if (window == null)
                {
                    return;
                }

                if (SuggestionShown)
                {
                    SuggestionShown = false;
                }

                SuggestionWindow searchWindow = new SuggestionWindow(SearchInput != null ? SearchInput.RawText : string.Empty);
                searchWindow.Closed += SuggestionWindow_Closed;
                searchWindow.FlowDirection = window.FlowDirection;
                searchWindow.Owner = window;
                searchWindow.Top = window.Top + 35;
                searchWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                SSUtility.Log("OnMinimize" + ex.Message + " : " + ex.StackTrace, LogType.Exception);
            }
        }

        /// <summary>
        /// Restores focus only once per close, when the flag shows the popup was hidden.
        /// </summary>
        private void SuggestionWindow_Closed(object sender, EventArgs e)
        {
            try
            {
                if (!SuggestionShown)
                {
                    SuggestionShown = true;
                    OnGotFocus();
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log("SuggestionWindow_Closed" + ex.Message + " : " + ex.StackTrace, LogType.Exception);
            }
        }

        /// <summary>
        /// Carries out a direct action on the selected result. Each popup or callback fires only
        /// when the lookup returns a result and the handler is set; the search state is cleared
        /// just before that handler runs.
        /// </summary>
        private void OnSmartModuleAction(IModule data, SS_ActionType actionType)
        {
            try
            {
                MarketWatchItem item = null;
                OrderInvoke oi = new OrderInvoke();
                IOrder order = null;

                switch (actionType)
                {
                    case SS_ActionType.AddToMarketwatch:
                        List<MarketWatchItem> marketwatchItemList = new List<MarketWatchItem>();
                        item = SearchItem(data);
                        if (item != null)
                        {
                            marketwatchItemList.Add(item);
                            if (marketwatchItemList.Count() > 0 && SSUtility.OnAddToMarketWatch != null)
                            {
                                ClearStaticData();
                                SSUtility.OnAddToMarketWatch(marketwatchItemList);
                            }
                        }
                        break;
                    case SS_ActionType.Buy:
                    case SS_ActionType.Sell:
                        item = SearchItem(data);

                        if (item != null)
                        {
                            order = SearchOrder(actionType, item);

                            // Buy and Sell from search open the order form as if invoked from the
                            // market watch.
                            oi = OrderInvoke.MarketWatch;
                            if (order != null && SSUtility.OnPopupOrder != null)
                            {
                                ClearStaticData();
                                SSUtility.OnPopupOrder(order, oi);
                            }
                        }
                        break;

                    case SS_ActionType.SquareOff:
                    case SS_ActionType.AddToPosition:
                        order = SearchOrder(actionType, data.SelectedItem);

                        // Square-off opens the order as a net position order; Add to position
                        // opens it with its own invoke kind.
                        oi = actionType == SS_ActionType.SquareOff ? OrderInvoke.NetPosition : OrderInvoke.AddToPosition;
                        if (order != null && SSUtility.OnPopupOrder != null)
                        {
                            ClearStaticData();
                            SSUtility.OnPopupOrder(order, oi);
                        }
                        break;

                    case SS_ActionType.SellFromDPSR:
                        order = SearchOrder(data.SelectedItem);

                        oi = OrderInvoke.DPSR;
                        if (order != null && SSUtility.OnPopupOrder != null)
                        {
                            ClearStaticData();
                            SSUtility.OnPopupOrder(order, oi);
                        }
                        break;

                    case SS_ActionType.SetAlert:
                        if (SSUtility.OnSetAlert != null)
                        {
                            item = SearchItem(data);
                            if (item != null)
                            {
                                ClearStaticData();
                                SSUtility.OnSetAlert(item);
                            }
                        }
                        break;
                    case SS_ActionType.Chart:
                        if (SSUtility.OnOpenChart != null)
                        {
                            item = SearchItem(data);
                            if (item != null)
                            {
                                ClearStaticData();
                                SSUtility.OnOpenChart(item);
                            }
                        }
                        break;
                    case SS_ActionType.Cancel:
                    case SS_ActionType.Modify:
                        // Cancel and Modify reuse the market watch invoke kind.
                        order = SearchOrder(actionType, data.SelectedItem);
                        if (order != null && SSUtility.OnPopupOrder != null)
                        {
                            ClearStaticData();
                            SSUtility.OnPopupOrder(order, OrderInvoke.MarketWatch);
                        }
                        break;
                    case SS_ActionType.OpenPopup:
                        // The flag keeps a second open request from stacking another popup.
                        if (!SuggestionShown)
                        {
                            SuggestionShown = true;
                            IsPopupOpen = true;
                            ShowSuggestion();
                        }
                        break;
                    case SS_ActionType.ClosePopup:
                        IsPopupOpen = false;
                        break;
                    case SS_ActionType.MinimizeSearch:
                        OnMinimize(UIComponent);
                        break;
                    case SS_ActionType.ClearSearchText:
                        SearchText = string.Empty;
                        break;
                }
            }
            catch (Exception ex)
            {
                SSUtility.Log("OnSmartModuleAction" + ex.Message + " : " + ex.StackTrace, LogType.Exception);
            }
        }

        // Here we make sure the binding update immediately.
        public void OnLocationChangedCommand(object parameter)
        {
            var popup = parameter as Popup;
            if (popup == null)
            {
                return; // exit the method if popup is not set
            }
            double offset = popup.VerticalOffset;
            // Moving the offset by one and back forces the popup to reposition, so it follows its
            // owner window when that window moves.
            popup.VerticalOffset = offset + 1;
            popup.VerticalOffset = offset;
        }
    }
}
