using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.SmartSearch
{
    /// <summary>
    /// The members SmartSearchViewModel's constructor and its search action (OnSearchAction) call: the search thread, the commands
    /// of the result list, the selected result's watch item and order, the recent searches and the suggestion popup.
    /// </summary>
    public partial class SmartSearchViewModel
    {
        private readonly ObservableCollection<RecentSearchModel> _recentSearches = new ObservableCollection<RecentSearchModel>();

        /// <summary>The searches whose result the user acted on, newest first (the window's recent search list).</summary>
        public ObservableCollection<RecentSearchModel> RecentSearches { get { return _recentSearches; } }

        /// <summary>Whether the suggestion window or popup is up (OnSmartModuleAction opens it once at a time).</summary>
        private bool SuggestionShown { get; set; }

        /// <summary>The window of the search (OnMinimize opens the suggestion window over it).</summary>
        private Window UIComponent { get { return SmartSearchWindow.Instance; } }

        /// <summary>
        /// The search thread the constructor starts: every _searchDelay milliseconds it looks at the typed text and, when
        /// it changed, runs it through the result regions on the window's thread; an empty text clears them.
        /// </summary>
        private void OnSearchChanged()
        {
            while (true)
            {
                try
                {
                    Thread.Sleep(_searchDelay);
                    string text;
                    lock (_syncLock)
                    {
                        text = SearchText ?? string.Empty;
                        if (text == _lastSearchText)
                        {
                            continue;
                        }
                        _lastSearchText = text;
                    }
                    if (Application.Current != null)
                    {
                        Application.Current.Dispatcher.Invoke(new Action(() => Search(text)));
                    }
                    else
                    {
                        Search(text);
                    }
                }
                catch (Exception ex)
                {
                    SSUtility.Log("OnSearchChanged" + ex.Message + " : " + ex.StackTrace, LogType.Exception);
                }
            }
        }

        /// <summary>Runs the text through every region (or clears them for an empty text) and opens the result popup.</summary>
        private void Search(string text)
        {
            bool isBlank = SSUtility.IsBlank(text);
            SearchInput = isBlank ? null : new SmartSearchInput
            {
                RawText = text,
                Command = new List<SS_Command>(),
                Scrips = new List<ScripDetail>(),
                Modules = new List<SearchModule>(),
                Params = new Dictionary<SS_Params, object>(),
                UnrecognizedWords = new List<string>()
            };
            foreach (SmartSearchRegion region in SearchResult)
            {
                if (isBlank)
                {
                    region.ClearCommand();
                }
                else
                {
                    region.SearchCommand(SearchInput);
                }
            }
            IsPopupOpen = !isBlank;
            OnPropertyChanged("SearchResult");
        }

        /// <summary>A click on a result (AddSuggetionCommand, or a selection in a result list): its module acts on it.</summary>
        private void OnClick(object parameter)
        {
            IModule module = parameter as IModule;
            if (module != null && module.SelectedItem != null)
            {
                OnSearchAction(null);
            }
        }

        /// <summary>The "more" of a module (GetMoreDataCommand): the module lists every match of the last search.</summary>
        private void GetData(object parameter)
        {
            IModule module = parameter as IModule;
            if (module != null && SearchInput != null)
            {
                module.UpdateResult(SearchInput, true);
            }
        }

        /// <summary>
        /// A key in the result list (CellIndexChangedCommand): Enter acts on the selected result, Escape closes the popup.
        /// </summary>
        private void HandleKeyNavigation(object parameter)
        {
            KeyEventArgs e = parameter as KeyEventArgs;
            if (e == null)
            {
                return;
            }
            if (e.Key == Key.Enter)
            {
                OnSearchAction(null);
            }
            else if (e.Key == Key.Escape)
            {
                IsPopupOpen = false;
            }
        }

        /// <summary>The keyboard of the search box: Enter acts on the selected result (SearchActionCommand).</summary>
        private void OnKeyboardInput()
        {
            IsEnterActionEnable = true;
        }

        /// <summary>The mouse of the result lists: a selection acts as a click on the result (SelectionChangedCommand).</summary>
        private void OnMouseInput()
        {
            SelectionChangedCommand = new GalaSoft.MvvmLight.Command.RelayCommand<object>(OnClick);
        }

        /// <summary>The module whose result the user selected, null when none is.</summary>
        private IModule GetCommandData()
        {
            return SearchResult.SelectMany(region => region.Modules).FirstOrDefault(module => module.SelectedItem != null);
        }

        /// <summary>Keeps the search the user acted on (its text and module) at the top of the recent searches.</summary>
        private void AddRecentSearch(SS_Modules module)
        {
            if (SearchInput != null)
            {
                _recentSearches.Insert(0, new RecentSearchModel { IndexText = SearchInput.RawText, Module = module });
            }
        }

        /// <summary>Clears the typed text and every region's results before an action is handed on.</summary>
        private void ClearStaticData()
        {
            SearchText = string.Empty;
            foreach (SmartSearchRegion region in SearchResult)
            {
                region.ClearCommand();
            }
            IsPopupOpen = false;
        }

        /// <summary>Hands the input's command (OnEnterCmd) to the program, which opens the module with it.</summary>
        private void CommitAction()
        {
            if (SearchInput != null && SearchInput.isCommand && SSUtility.OnSmartSearchAction != null)
            {
                SSUtility.OnSmartSearchAction(this, SearchInput.OnEnterCmd);
            }
        }

        /// <summary>The market watch item of the module's selected scrip (a scrip search row), null for other rows.</summary>
        private MarketWatchItem SearchItem(IModule data)
        {
            SS_ScripModel scrip = data == null ? null : data.SelectedItem as SS_ScripModel;
            if (scrip == null)
            {
                return null;
            }
            object master = MarketData.FetchScrip("NC", scrip.NCScripCode) ?? MarketData.FetchScrip("BC", scrip.BCScripcode);
            if (master == null)
            {
                return null;
            }
            // The watch takes a scrip by its exchange and token, the scrip's code.
            MarketWatchItem item = new MarketWatchItem((ScripMaster)master);
            item.Token = item.ScripCode;
            return item;
        }

        /// <summary>The order of a Buy or Sell on a scrip: its exchange, scrip and side, the rest left to the order window.</summary>
        private IOrder SearchOrder(SS_ActionType actionType, MarketWatchItem item)
        {
            IOrder order = OrderFactory.GetOrderObject(AlertToTrade.AppManager.GetExchange(item.Exchange), AdvOrderType.Normal, null);
            if (order != null)
            {
                order.SetScripName(item.ScripName);
                order.BuySell = actionType == SS_ActionType.Sell ? BuySellType.Sell : BuySellType.Buy;
            }
            return order;
        }

        /// <summary>
        /// The order of an action on a position or order row: a square-off takes the side that closes the position, an
        /// add-to-position the side that grows it, a cancel or modify the order's own scrip and quantity.
        /// </summary>
        private IOrder SearchOrder(SS_ActionType actionType, ISearchResult row)
        {
            SS_NetPositionModel position = row as SS_NetPositionModel;
            SS_OrderBookModel pending = row as SS_OrderBookModel;
            IOrder order = null;
            if (position != null)
            {
                bool isLong = position.Quantity > 0;
                order = SearchOrder(actionType == SS_ActionType.SquareOff == isLong ? SS_ActionType.Sell : SS_ActionType.Buy,
                    new MarketWatchItem { Exchange = position.Exchange, ScripCode = position.ScripCode, ScripName = position.ScripName });
                if (order != null)
                {
                    order.Quantity = Math.Abs(position.Quantity);
                }
            }
            else if (pending != null)
            {
                order = SearchOrder(SS_ActionType.Buy, new MarketWatchItem { Exchange = pending.Exchange, ScripCode = pending.ScripCode, ScripName = pending.ScripName });
                if (order != null)
                {
                    order.Quantity = pending.Quantity;
                }
            }
            return order;
        }

        /// <summary>The sell order of a holding the research report (DPSR) row names, on NSE.</summary>
        private IOrder SearchOrder(ISearchResult row)
        {
            SS_DpsrModel report = row as SS_DpsrModel;
            object master = report == null ? null : MarketData.FetchScrip("NC", report.NseCode.ToString());
            return master == null ? null : SearchOrder(SS_ActionType.Sell, new MarketWatchItem((ScripMaster)master));
        }

        /// <summary>Opens the suggestion popup of the search box.</summary>
        private void ShowSuggestion()
        {
            IsIntellisensePopupOpen = true;
        }

        /// <summary>Gives the focus back to the search box (after the suggestion window closes).</summary>
        private void OnGotFocus()
        {
            IsFocused = false;
            IsFocused = true;
        }

        /// <summary>
        /// Normalises a keyword of the keyword file (LoadFromExcel): the case marker &lt;&lt;NL&gt;&gt;, whose only use is
        /// to keep a keyword's case, is taken out of the text.
        /// </summary>
        private void FormatCommandDetails(ref CommandDetails details)
        {
            details.Command = details.Command.Replace("<<NL>>", string.Empty);
        }
    }

    /// <summary>A search the user acted on: its text and module (OnSearchAction reads it).</summary>
    public class RecentSearchModel : ISearchResult
    {
        public string IndexText { get; set; }
        public SS_Modules Module { get; set; }

        public override string ToString()
        {
            return IndexText;
        }
    }
}
