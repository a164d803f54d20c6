/*
 * Turns preview key presses from the search results list and from the search text box into three
 * kinds of effect: selection moves across modules, step changes to a selected result's
 * NewsFeedStatus or ScripDisplayType, and actions run through DoActionOnModule or ExecuteCommand.
 * The ListView path starts from GetSelectedModule and its SelectedSearchItem. The TextBox path
 * gives the auto-suggestion popup the arrows, Enter, Tab and Escape while IsPopupOpen is true, and
 * otherwise handles Alt and Ctrl shortcuts plus the same arrow logic. A move sets IsSelected on
 * the target result and clears the old module's SelectedSearchItem, while GetNextModule and
 * GetPreviousModule supply the neighbours by ModuleIndex. Where e.Handled stays false the key
 * still reaches the ListView or TextBox, so the control's own behaviour and this handler can both
 * act on one press, and any exception is logged and dropped without rethrowing.
 */
using Pelralix.TradeTiger.Tools;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.SmartSearch
{     
    public partial class SmartSearchViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Acts as a PreviewKeyDown handler shared by two controls. The branch is chosen by the
        /// runtime type of sender, and a sender that is neither a ListView nor a TextBox is
        /// ignored. Modifier tests use Keyboard.Modifiers with exact equality, so a combination
        /// such as Ctrl+Shift with an arrow matches none of the ListView cases.
        /// </summary>
        public void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Wraps the whole dispatch so a failure anywhere, in a model setter or a command, goes
            // to the catch below. Changes made before the failure, such as an already cleared
            // SelectedSearchItem, are not undone.
            try
            {
                // With a ListView sender, nothing happens unless a module is selected and has a
                // selected result. The early return leaves the key unhandled, so the ListView
                // processes it as usual.
                if (sender is ListView)
                {
                    IModule selectedModule = GetSelectedModule();
                    if (selectedModule == null || selectedModule.SelectedSearchItem == null)
                        return;
                    ISearchResult selectedItem = selectedModule.SelectedSearchItem;
                    // IndexOf gives -1 when the selected result is not in the module's list. That
                    // value never matches the Up boundary test for row 0, and it matches the Down
                    // boundary test only for an empty list, where Count - 1 is also -1.
                    var selectedIndex = selectedModule.SearchResultList.IndexOf(selectedItem);

                    switch (Keyboard.Modifiers)
                    {
                        case ModifierKeys.Control:
                            if (e.SystemKey != Key.System)
                            {
                                switch (e.Key)
                                {
                                    case Key.Down:
                                        // Ctrl+Down on these five module kinds, the same five
                                        // whose Enter uses GetNewsFeedActionType, puts the item
                                        // into news-feed mode by moving a negative NewsFeedStatus
                                        // to position 0. If the status is already 0 or above, the
                                        // key is left unhandled and the ListView takes it.
                                        if (GetSelectedModule().Module == SS_Modules.SCRIP || GetSelectedModule().Module == SS_Modules.CURRSCRIP || GetSelectedModule().Module == SS_Modules.DPSR || GetSelectedModule().Module == SS_Modules.NETPOSITION || GetSelectedModule().Module == SS_Modules.ORDERBOOK)
                                        {
                                            if (selectedItem != null)
                                            {
                                                if (selectedItem.NewsFeedStatus < 0)
                                                {
                                                    selectedItem.NewsFeedStatus = 0;
                                                    e.Handled = true;
                                                }
                                            }
                                        }
                                        break;
                                    case Key.Up:
                                        // Ctrl+Up leaves news-feed mode by setting -1, the value
                                        // the Right and Enter branches test with > -1. When the
                                        // item is already at -1 the press is passed on.
                                        if (GetSelectedModule().Module == SS_Modules.SCRIP || GetSelectedModule().Module == SS_Modules.CURRSCRIP || GetSelectedModule().Module == SS_Modules.DPSR || GetSelectedModule().Module == SS_Modules.NETPOSITION || GetSelectedModule().Module == SS_Modules.ORDERBOOK)
                                        {
                                            if (selectedItem != null)
                                            {
                                                if (selectedItem.NewsFeedStatus > -1)
                                                {
                                                    selectedItem.NewsFeedStatus = -1;
                                                    e.Handled = true;
                                                }
                                            }
                                        }
                                        break;
                                }
                            }
                            break;
                        case ModifierKeys.Shift:
                            // When Alt is part of the press, WPF reports Key.System and puts the
                            // real key in SystemKey, so this ternary picks whichever one holds the
                            // key before comparing it with Tab.
                            if ((e.Key == Key.System ? e.SystemKey : e.Key) == Key.Tab)
                            {
                                if (selectedModule != null)
                                {
                                    // Shift+Tab moves to the first result of the previous module.
                                    // When there is no previous module nothing changes, but the
                                    // press is still marked handled below, so focus does not tab
                                    // away from the list.
                                    IModule previousSelectedModule = GetPreviousModule(selectedModule.ModuleIndex);
                                    if (previousSelectedModule != null)
                                    {
                                        // The old module's selection is cleared before the new one
                                        // is set, so an empty target list leaves no result
                                        // selected in either module. Reassigning the local
                                        // selectedModule only affects the checks that follow
                                        // within this call.
                                        selectedModule.SelectedSearchItem = null;
                                        selectedModule = previousSelectedModule;
                                        if (selectedModule.SearchResultList.Count > 0)
                                        {
                                            selectedModule.SearchResultList[0].IsSelected = true;
                                        }
                                    }
                                }
                                e.Handled = true;
                            }
                            break;
                        case ModifierKeys.None:
                            switch (e.Key)
                            {
                                case Key.Down:
                                    // Plain Down acts only on the last result, handing the
                                    // selection to the first result of the next module. On any
                                    // other row it stays unhandled so the ListView moves down
                                    // itself. Example: with 3 results and the selection at index
                                    // 2, row 0 of the next module becomes selected.
                                    if (selectedIndex == selectedModule.SearchResultList.Count - 1)
                                    {
                                        IModule nextselectedModule = GetNextModule(selectedModule.ModuleIndex);
                                        if (nextselectedModule != null)
                                        {
                                            // Here the target is selected before the old module's
                                            // item is cleared, the reverse of the order used for
                                            // Tab.
                                            nextselectedModule.SearchResultList[0].IsSelected = true;
                                            selectedModule.SelectedSearchItem = null;
                                        }
                                        // Handled whether or not a next module exists, so at the
                                        // last module the selection simply stays on the last row.
                                        e.Handled = true;
                                    }
                                    break;
                                case Key.Up:
                                    // Plain Up acts only on the first result and selects the last
                                    // result of the previous module. When no previous module
                                    // exists and this module has ModuleIndex 0, it clears the
                                    // selection and calls MoveCursorToEnd instead. Other rows are
                                    // left for the ListView.
                                    if (selectedIndex == 0)
                                    {
                                        IModule previousSelectedModule = GetPreviousModule(selectedModule.ModuleIndex);
                                        if (previousSelectedModule != null)
                                        {
                                            // Count - 1 picks the previous module's last row, so
                                            // moving up from row 0 of one module lands on the
                                            // bottom row of the module above, mirroring Down.
                                            previousSelectedModule.SearchResultList[previousSelectedModule.SearchResultList.Count - 1].IsSelected = true;
                                            selectedModule.SelectedSearchItem = null;
                                        }
                                        else if (selectedModule.ModuleIndex == 0)
                                        {
                                            selectedModule.SelectedSearchItem = null;
                                            MoveCursorToEnd(this);
                                        }
                                        e.Handled = true;
                                    }
                                    break;
                                case Key.Right:
                                    // In this ListView path the Right and Left branches never set
                                    // e.Handled, so after a step below the ListView still receives
                                    // the arrow key. REPORTS and NEWORDER results have no steps
                                    // and are skipped.
                                    if (selectedItem != null)
                                    {
                                        switch (GetSelectedModule().Module)
                                        {
                                            case SS_Modules.REPORTS:
                                            case SS_Modules.NEWORDER:
                                                break;
                                            case SS_Modules.SCRIP:
                                                // For SCRIP, an item in news-feed mode (status 0 or
                                                // more) moves one position right and stops at 4. The
                                                // break then returns before the display-type logic,
                                                // so only items at -1 change their display type.
                                                if (selectedItem.NewsFeedStatus > -1)
                                                {
                                                    if (selectedItem.NewsFeedStatus < 4)
                                                    {
                                                        selectedItem.NewsFeedStatus++;
                                                    }
                                                    break;
                                                }
                                                SS_ScripModel scripModel = selectedItem as SS_ScripModel;
                                                // Display-type stepping needs an SS_ScripModel and
                                                // stops at 6. Values of 6 or higher are left as they
                                                // are, so Right from 5 gives 6 and a further Right
                                                // does nothing.
                                                if (scripModel == null || scripModel.ScripDisplayType >= 6)
                                                    break;
                                                // Type 4 has an extra stop. If an option chain view
                                                // is open and its first sub-header shows ALL, Right
                                                // switches that header to ATM and keeps the type at
                                                // 4. Example: 4 with ALL, then Right gives 4 with
                                                // ATM, and the next Right gives 5.
                                                if (scripModel.ScripDisplayType == 4)
                                                {
                                                    if (GetSelectedModule().Module == SS_Modules.SCRIP)
                                                    {
                                                        // FirstOrDefault returns null when no
                                                        // OptionChainViewModel is open, and the header is
                                                        // then absent.
                                                        OptionSubHeader optionColumn = this.OpenViewModels.OfType<OptionChainViewModel>().FirstOrDefault()?.ObservableOptionSubHeader[0] as OptionSubHeader;
                                                        if (optionColumn != null)
                                                        {
                                                            if (optionColumn.OptionColumnSelection == SS_ColumnType.ALL)
                                                            {
                                                                optionColumn.OptionColumnSelection = SS_ColumnType.ATM;
                                                                // This break leaves the whole module switch and
                                                                // skips the increment below, which is what keeps the
                                                                // type at 4 for this press.
                                                                break;
                                                            }
                                                        }
                                                    }
                                                    // Reached at type 4 when no option chain is open,
                                                    // when the first sub-header is not an
                                                    // OptionSubHeader, or when it shows something other
                                                    // than ALL.
                                                    scripModel.ScripDisplayType = scripModel.ScripDisplayType + 1;
                                                }
                                                else
                                                {
                                                    scripModel.ScripDisplayType = scripModel.ScripDisplayType + 1;
                                                }

                                                break;
                                            case SS_Modules.CURRSCRIP:
                                                // CURRSCRIP follows the SCRIP news-feed steps with
                                                // the same cap of 4. Its display type runs only up
                                                // to 3 and has no option-chain stop.
                                                if (selectedItem.NewsFeedStatus > -1)
                                                {
                                                    if (selectedItem.NewsFeedStatus < 4)
                                                    {
                                                        selectedItem.NewsFeedStatus++;
                                                    }
                                                    break;
                                                }
                                                SS_ScripModel currscripModel = selectedItem as SS_ScripModel;
                                                if (currscripModel == null || currscripModel.ScripDisplayType >= 3)
                                                    break;
                                                currscripModel.ScripDisplayType = currscripModel.ScripDisplayType + 1;
                                                break;
                                            case SS_Modules.DPSR:
                                                // DPSR items only step their news-feed position,
                                                // capped at 3, so positions run 0 to 3. With status
                                                // -1, Right does nothing.
                                                if (selectedItem.NewsFeedStatus > -1)
                                                {
                                                    if (selectedItem.NewsFeedStatus < 3)
                                                    {
                                                        selectedItem.NewsFeedStatus++;
                                                    }
                                                    break;
                                                }
                                                break;
                                            case SS_Modules.NETPOSITION:
                                                // NETPOSITION steps its news-feed position up to 4
                                                // and leaves items at -1 unchanged.
                                                if (selectedItem.NewsFeedStatus > -1)
                                                {
                                                    if (selectedItem.NewsFeedStatus < 4)
                                                    {
                                                        selectedItem.NewsFeedStatus++;
                                                    }
                                                    break;
                                                }
                                                break;
                                            case SS_Modules.ORDERBOOK:
                                                // ORDERBOOK here caps the news-feed position at 5,
                                                // so positions run 0 through 5, and status -1 is
                                                // left alone.
                                                if (selectedItem.NewsFeedStatus > -1)
                                                {
                                                    if (selectedItem.NewsFeedStatus < 5)
                                                    {
                                                        selectedItem.NewsFeedStatus++;
                                                    }
                                                    break;
                                                }
                                                break;
                                        }
                                    }
                                    break;
                                case Key.Left:
                                    // Left mirrors Right. News-feed positions count down but stop
                                    // at 0, so Left never leaves news-feed mode; only Ctrl+Up does
                                    // that.
                                    if (selectedItem != null)
                                    {
                                        switch (GetSelectedModule().Module)
                                        {
                                            case SS_Modules.REPORTS:
                                            case SS_Modules.NEWORDER:
                                                break;
                                            case SS_Modules.SCRIP:
                                                if (selectedItem.NewsFeedStatus > -1)
                                                {
                                                    if (selectedItem.NewsFeedStatus > 0)
                                                    {
                                                        selectedItem.NewsFeedStatus--;
                                                    }
                                                    break;
                                                }
                                                SS_ScripModel scripModel = selectedItem as SS_ScripModel;
                                                // The display type stops at 1. Values of 1 or lower
                                                // are unchanged, so the lowest type Left can reach
                                                // is 1.
                                                if (scripModel == null || scripModel.ScripDisplayType <= 1)
                                                    break;
                                                // At type 4 with an open option chain showing ATM,
                                                // Left first restores ALL and keeps type 4, and the
                                                // next Left goes to 3. Example: 4 with ATM, then 4
                                                // with ALL, then 3.
                                                if (scripModel.ScripDisplayType == 4)
                                                {
                                                    if (GetSelectedModule().Module == SS_Modules.SCRIP)
                                                    {
                                                        OptionSubHeader optionColumn = this.OpenViewModels.OfType<OptionChainViewModel>().FirstOrDefault()?.ObservableOptionSubHeader[0] as OptionSubHeader;
                                                        if (optionColumn != null)
                                                        {
                                                            if (optionColumn.OptionColumnSelection == SS_ColumnType.ATM)
                                                            {
                                                                optionColumn.OptionColumnSelection = SS_ColumnType.ALL;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                    scripModel.ScripDisplayType = scripModel.ScripDisplayType - 1;
                                                }
                                                else
                                                {
                                                    scripModel.ScripDisplayType = scripModel.ScripDisplayType - 1;
                                                }
                                                break;
                                            case SS_Modules.CURRSCRIP:
                                                if (selectedItem.NewsFeedStatus > -1)
                                                {
                                                    if (selectedItem.NewsFeedStatus > 0)
                                                    {
                                                        selectedItem.NewsFeedStatus--;
                                                    }
                                                    break;
                                                }
                                                SS_ScripModel currscripModel = selectedItem as SS_ScripModel;
                                                // The CURRSCRIP display type steps down to a floor
                                                // of 1, like SCRIP but without the option-chain
                                                // stop.
                                                if (currscripModel == null || currscripModel.ScripDisplayType <= 1)
                                                    break;
                                                currscripModel.ScripDisplayType = currscripModel.ScripDisplayType - 1;
                                                break;
                                            case SS_Modules.DPSR:
                                            case SS_Modules.NETPOSITION:
                                            case SS_Modules.ORDERBOOK:
                                                // These three modules have no display type, and only
                                                // positions above 0 step down. Since -1 is not above
                                                // 0, items outside news-feed mode are unchanged.
                                                if (selectedItem.NewsFeedStatus > 0)
                                                {
                                                    selectedItem.NewsFeedStatus--;
                                                }
                                                break;
                                        }
                                    }
                                    break;
                                case Key.Return:
                                    // Enter works on the module re-read from GetSelectedModule.
                                    // For the five news-feed modules, the action comes from
                                    // GetNewsFeedActionType using the module and the current
                                    // position, or is AddToMarketwatch when the item is at -1.
                                    switch (GetSelectedModule().Module)
                                    {
                                        case SS_Modules.SCRIP:
                                        case SS_Modules.CURRSCRIP:
                                        case SS_Modules.DPSR:
                                        case SS_Modules.NETPOSITION:
                                        case SS_Modules.ORDERBOOK:
                                            // Example: a NETPOSITION item at position 2 runs
                                            // GetNewsFeedActionType(NETPOSITION, 2), while the
                                            // same item at -1 runs DoActionOnModule with
                                            // AddToMarketwatch.
                                            DoActionOnModule(selectedModule, selectedItem != null && selectedItem.NewsFeedStatus > -1 ? GetNewsFeedActionType(GetSelectedModule().Module, selectedItem.NewsFeedStatus) : SS_ActionType.AddToMarketwatch);
                                            e.Handled = true;
                                            break;
                                        case SS_Modules.TOOLS:
                                            // For TOOLS, the command's module comes from
                                            // GetToolsModule when the result is an SS_ToolsModel,
                                            // and otherwise is the selected module itself.
                                            // SelectModule is called and isCommand is set before
                                            // the command is built.
                                            SS_ToolsModel toolsModel = selectedItem as SS_ToolsModel;
                                            SelectModule(selectedModule.Module);
                                            SearchInput.isCommand = true;
                                            SS_Modules module = toolsModel == null ? selectedModule.Module : GetToolsModule(toolsModel);
                                            // Command.FirstOrDefault takes the first parsed
                                            // command, or the default value when there is none.
                                            // ExecuteCommand is called with no arguments only
                                            // after OnEnterCmd is assigned, and neither this
                                            // branch nor the default one sets e.Handled.
                                            SearchInput.OnEnterCmd = new ActionCommand() { Module = module, Command = SearchInput.Command.FirstOrDefault(), Params = SearchInput.Params };
                                            ExecuteCommand();
                                            break;
                                        default:
                                            SearchInput.isCommand = true;
                                            // Other modules build the same command but also pass
                                            // the selected result as SelectedSearchItem, and they
                                            // skip SelectModule.
                                            SearchInput.OnEnterCmd = new ActionCommand() { Module = selectedModule.Module, Command = SearchInput.Command.FirstOrDefault(), Params = SearchInput.Params, SelectedSearchItem = selectedModule.SelectedSearchItem };
                                            ExecuteCommand();
                                            break;
                                    }
                                    break;
                                case Key.F1:
                                    // F1 and F2 run Buy and Sell on the selected module and are
                                    // always handled in this path.
                                    DoActionOnModule(selectedModule, SS_ActionType.Buy);
                                    e.Handled = true;
                                    break;
                                case Key.F2:
                                    DoActionOnModule(selectedModule, SS_ActionType.Sell);
                                    e.Handled = true;
                                    break;
                                case Key.Tab:
                                    if (selectedModule != null)
                                    {
                                        // Tab moves to the first result of the next module. It is
                                        // handled even on the last module, so WPF focus navigation
                                        // does not take Tab out of the list.
                                        IModule nextselectedModule = GetNextModule(selectedModule.ModuleIndex);
                                        if (nextselectedModule != null)
                                        {
                                            selectedModule.SelectedSearchItem = null;
                                            selectedModule = nextselectedModule;
                                            if (selectedModule.SearchResultList.Count > 0)
                                            {
                                                selectedModule.SearchResultList[0].IsSelected = true;
                                            }
                                        }
                                    }
                                    e.Handled = true;
                                    break;
                            }
                            break;
                    }
                }
                else if (sender is TextBox)
                {
                    // While the auto-suggestion popup is open, only Down, Up, Return, Tab and
                    // Escape are acted on. Every other key, including the Alt and Ctrl shortcuts,
                    // passes to the TextBox untouched.
                    if(this.IsPopupOpen)
                    {
                        // ActiveDatum gives the row currently active in the popup for this text
                        // box, and a negative value is treated as no active row.
                        int selectedPopUpRowIndex = this.AutoSuggestionViewModel.ActiveDatum(this.ActiveTextbox);
                        string val = string.Empty;
                        switch (e.Key)
                        {
                            case Key.Down:
                                {
                                    // Down moves one row while a row below exists. The value
                                    // handed to SetSymbol is the text of the row being left, or of
                                    // row 0 when none was active, not of the row now selected.
                                    // Example: active row 2 of 5 sends row 2's text and selects
                                    // row 3, while active -1 sends row 0's text and selects row 0.
                                    if (selectedPopUpRowIndex < this.AutoSuggestionViewModel.MatchCount - 1)
                                    {
                                        if (selectedPopUpRowIndex < 0)
                                            val = this.AutoSuggestionViewModel.MatchAt(0).StringValue.Trim();
                                        else
                                            val = this.AutoSuggestionViewModel.MatchAt(selectedPopUpRowIndex).StringValue.Trim();
                                        this.AutoSuggestionViewModel.MatchAt(selectedPopUpRowIndex + 1).IsSelected = true;
                                        SetSymbol(this, val);
                                        e.Handled = true;
                                        break;
                                    }
                                }
                                // At the last row the press falls through here unhandled, so the
                                // TextBox receives it.
                                break;
                            case Key.Up:
                                {
                                    // Up reads the active row again and moves only when it is
                                    // above row 0, again sending the text of the row being left.
                                    // At row 0, or with no active row, the key stays unhandled.
                                    selectedPopUpRowIndex = this.AutoSuggestionViewModel.ActiveDatum(this.ActiveTextbox);
                                    if (selectedPopUpRowIndex > 0)
                                    {
                                        val = this.AutoSuggestionViewModel.MatchAt(selectedPopUpRowIndex).StringValue.Trim();
                                        this.AutoSuggestionViewModel.MatchAt(selectedPopUpRowIndex - 1).IsSelected = true;
                                        SetSymbol(this, val);
                                        e.Handled = true;
                                        break;
                                    }                                   
                                }
                                break;
                            case Key.Return:
                                {
                                    // Return and Tab both call SelectItemOnEnter(false), but only
                                    // Tab marks the press handled. Enter still reaches the
                                    // TextBox, and Tab does not move focus.
                                    if (!this.IsPopupOpen)
                                        break;
                                    SelectItemOnEnter(false);
                                }
                                break;
                            case Key.Tab:
                                {
                                    if (!this.IsPopupOpen)
                                        break;
                                    SelectItemOnEnter(false);                                 
                                    e.Handled = true;
                                }
                                break;
                            case Key.Escape:
                                {
                                    // Escape keeps the current SymbolAssist in popUpClosedText
                                    // before overwriting it with yu, and this order matters
                                    // because the next line replaces it. First is then rebuilt
                                    // from the new SymbolAssist with
                                    // CommonFunctions.StringRemoveDuplication.
                                    popUpClosedText = this.SymbolAssist;
                                    this.SymbolAssist = yu;
                                    this.First = CommonFunctions.StringRemoveDuplication(this.SymbolAssist);
                                    SelectItemOnEnter(false);
                                    MoveCursorToEnd(this);
                                    e.Handled = true;
                                    break;
                                }
                        }
                    }
                    else
                    {
                        // With the popup closed, selectedModule and selectedItem may both be null.
                        // The Alt and F-key actions below still call DoActionOnModule with
                        // whatever module is selected, including none.
                        IModule selectedModule = null;
                        selectedModule = GetSelectedModule();
                        ISearchResult selectedItem = null;
                        // selectedIndex starts at -1 and is filled only in the Up and Down
                        // branches, from IndexOf on the current list.
                        int selectedIndex = -1;
                        if (selectedModule != null)
                        {
                            selectedItem = selectedModule.SelectedSearchItem;
                        }

                        // Keyboard.Modifiers must match exactly, so a press such as
                        // Ctrl+Shift+Down reaches none of these cases, and only the Ctrl+Alt check
                        // after the switch can still act.
                        switch (Keyboard.Modifiers)
                        {
                            case ModifierKeys.Alt:
                                // Alt presses arrive as Key.System with the letter in SystemKey,
                                // hence the normalising ternary. Each Alt letter maps to one
                                // action type and also sets IsAlertOn to false.
                                switch (e.Key == Key.System ? e.SystemKey : e.Key)
                                {
                                    case Key.W:
                                        DoActionOnModule(selectedModule, SS_ActionType.AddToMarketwatch);
                                        IsAlertOn = false;
                                        e.Handled = true;
                                        break;
                                    case Key.B:
                                        DoActionOnModule(selectedModule, SS_ActionType.Buy);
                                        IsAlertOn = false;
                                        e.Handled = true;
                                        break;
                                    case Key.L:
                                        DoActionOnModule(selectedModule, SS_ActionType.SetAlert);
                                        IsAlertOn = false;
                                        e.Handled = true;
                                        break;
                                    case Key.H:
                                        DoActionOnModule(selectedModule, SS_ActionType.Chart);
                                        IsAlertOn = false;
                                        e.Handled = true;
                                        break;
                                    case Key.S:
                                        // Alt+S means square off on NETPOSITION and sell on every
                                        // other module, or when no module is selected.
                                        if (selectedModule != null && selectedModule.Module == SS_Modules.NETPOSITION)
                                            DoActionOnModule(selectedModule, SS_ActionType.SquareOff);
                                        else 
                                            DoActionOnModule(selectedModule, SS_ActionType.Sell);
                                        IsAlertOn = false;
                                        e.Handled = true;
                                        break;
                                    case Key.A:
                                        DoActionOnModule(selectedModule, SS_ActionType.AddToPosition);
                                        IsAlertOn = false;
                                        e.Handled = true;
                                        break;
                                    case Key.C:
                                        DoActionOnModule(selectedModule, SS_ActionType.Cancel);
                                        IsAlertOn = false;
                                        e.Handled = true;
                                        break;
                                    case Key.M:
                                        DoActionOnModule(selectedModule, SS_ActionType.Modify);
                                        IsAlertOn = false;
                                        e.Handled = true;
                                        break;
                                }
                                break;
                            case ModifierKeys.Control:
                                if (e.SystemKey != Key.System)
                                {
                                    switch (e.Key)
                                    {
                                        // Ctrl+Down enters news-feed mode at position 0 and is
                                        // handled only when it changes the status. Unlike the
                                        // ListView path, there is no check on the module kind
                                        // here.
                                        case Key.Down:
                                            if (selectedItem != null)
                                            {
                                                if (selectedItem.NewsFeedStatus < 0)
                                                {
                                                    selectedItem.NewsFeedStatus = 0;
                                                    e.Handled = true;
                                                }
                                            }
                                            break;
                                        // Ctrl+Up returns the item to -1 and is handled in every
                                        // case, even with no selected result, so the TextBox never
                                        // receives Ctrl+Up.
                                        case Key.Up:
                                            if (selectedItem != null)
                                            {
                                                if (selectedItem.NewsFeedStatus > -1)
                                                {
                                                    selectedItem.NewsFeedStatus = -1;
                                                }
                                            }
                                            e.Handled = true;
                                            break;
                                        // Ctrl+G runs the Chart action, as Alt+H does, but leaves
                                        // the press unhandled. Ctrl+Space below is swallowed with
                                        // no action.
                                        case Key.G:
                                            DoActionOnModule(selectedModule, SS_ActionType.Chart);
                                            break;
                                        case Key.Space:
                                            e.Handled = true;
                                            break;
                                    }
                                }
                                break;

                            case ModifierKeys.Shift:
                                if ((e.Key == Key.System ? e.SystemKey : e.Key) == Key.Tab)
                                {
                                    if (selectedModule != null)
                                    {
                                        // Shift+Tab from the text box goes to the first result of
                                        // the previous module. With no previous module it clears
                                        // the current selection instead, whereas the ListView path
                                        // leaves it in place.
                                        IModule previousSelectedModule = GetPreviousModule(selectedModule.ModuleIndex);
                                        if (previousSelectedModule != null)
                                        {
                                            selectedModule.SelectedSearchItem = null;
                                            selectedModule = previousSelectedModule;
                                            if (selectedModule.SearchResultList.Count > 0)
                                            {
                                                selectedModule.SearchResultList[0].IsSelected = true;
                                            }
                                        }
                                        else
                                        {
                                            selectedModule.SelectedSearchItem = null;
                                        }
                                    }
                                    e.Handled = true;
                                }
                                break;

                            case ModifierKeys.None:
                                switch (e.Key)
                                {
                                    case Key.Down:
                                        // Down with no module selected starts at the first result
                                        // of GetFirstModule. This path, and the return when no
                                        // module exists, leave the press unhandled.
                                        if (selectedModule == null)
                                        {
                                            selectedModule = GetFirstModule();
                                            if (selectedModule == null)
                                                return;
                                            if (selectedModule.SearchResultList.Count > 0)
                                            {
                                                selectedModule.SearchResultList[0].IsSelected = true;
                                            }
                                        }
                                        else
                                        {
                                            // Within a module, Down moves one row and stays
                                            // unhandled, and a result not found in the list gives
                                            // -1, which moves to row 0. Example: with 4 results,
                                            // index 1 goes to row 2 and index -1 goes to row 0. An
                                            // empty list, where Count - 1 is -1, goes straight to
                                            // the next module.
                                            selectedIndex = selectedModule.SearchResultList.IndexOf(selectedItem);
                                            if (selectedIndex != selectedModule.SearchResultList.Count - 1)
                                            {
                                                selectedIndex++;
                                                selectedModule.SelectedSearchItem = null;
                                                selectedModule.SearchResultList[selectedIndex].IsSelected = true;
                                            }
                                            else
                                            {
                                                // At the last row, Down crosses to the first result
                                                // of the next module and returns unhandled when
                                                // there is none. For a SCRIP or CURRSCRIP module,
                                                // ApplyNewsSelectedIndex is called on it before its
                                                // SelectedSearchItem is cleared.
                                                IModule nextselectedModule = GetNextModule(selectedModule.ModuleIndex);
                                                if (nextselectedModule == null)
                                                    return;
                                                if (GetSelectedModule().Module == SS_Modules.SCRIP || GetSelectedModule().Module == SS_Modules.CURRSCRIP)
                                                {
                                                    ApplyNewsSelectedIndex(selectedModule);
                                                }
                                                selectedModule.SelectedSearchItem = null;
                                                selectedModule = nextselectedModule;
                                                selectedModule.SearchResultList[0].IsSelected = true;
                                                e.Handled = true;
                                            }
                                        }
                                        break;

                                    case Key.Up:
                                        if (selectedModule != null)
                                        {
                                            // Up moves to the row above without marking the press
                                            // handled. At row 0 it crosses to the last result of
                                            // the previous module, again calling
                                            // ApplyNewsSelectedIndex first for SCRIP and
                                            // CURRSCRIP, and returns unhandled when no previous
                                            // module exists. With no module selected, Up does
                                            // nothing.
                                            selectedIndex = selectedModule.SearchResultList.IndexOf(selectedItem);
                                            if (selectedIndex != 0)
                                            {
                                                selectedModule.SelectedSearchItem = null;
                                                selectedModule.SearchResultList[selectedIndex - 1].IsSelected = true;
                                            }
                                            else
                                            {
                                                IModule previousSelectedModule = GetPreviousModule(selectedModule.ModuleIndex);
                                                if (previousSelectedModule == null)
                                                    return;
                                                if (GetSelectedModule().Module == SS_Modules.SCRIP || GetSelectedModule().Module == SS_Modules.CURRSCRIP)
                                                {
                                                    ApplyNewsSelectedIndex(selectedModule);
                                                }
                                                selectedModule.SelectedSearchItem = null;
                                                selectedModule = previousSelectedModule;
                                                selectedModule.SearchResultList[selectedModule.SearchResultList.Count - 1].IsSelected = true;
                                                e.Handled = true;
                                            }
                                        }
                                        break;

                                    case Key.Right:
                                        // In the text box, every module case except REPORTS and
                                        // NEWORDER sets e.Handled, so the arrow keys used for
                                        // these steps do not move the caret. The step rules match
                                        // the ListView path, plus the ATM rule noted below for
                                        // SCRIP.
                                        if (selectedItem != null)
                                        {
                                            switch (GetSelectedModule().Module)
                                            {
                                                case SS_Modules.REPORTS:
                                                case SS_Modules.NEWORDER:
                                                    break;
                                                case SS_Modules.SCRIP:
                                                    if (selectedItem.NewsFeedStatus > -1)
                                                    {
                                                        if (selectedItem.NewsFeedStatus < 4)
                                                        {
                                                            selectedItem.NewsFeedStatus++;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        SS_ScripModel scripModel = selectedItem as SS_ScripModel;
                                                        if (scripModel != null)
                                                        {
                                                            if (scripModel.ScripDisplayType < 6)
                                                            {
                                                                if (scripModel.ScripDisplayType == 4)
                                                                {
                                                                    if (GetSelectedModule().Module == SS_Modules.SCRIP)
                                                                    {
                                                                        OptionSubHeader optionColumn = this.OpenViewModels.OfType<OptionChainViewModel>().FirstOrDefault()?.ObservableOptionSubHeader[0] as OptionSubHeader;
                                                                        // At type 4, an open chain showing ALL is switched
                                                                        // to ATM and the type stays. Otherwise, including
                                                                        // when no chain is open, the type advances to 5.
                                                                        if (optionColumn != null && optionColumn.OptionColumnSelection == SS_ColumnType.ALL)
                                                                        {
                                                                            optionColumn.OptionColumnSelection = SS_ColumnType.ATM;
                                                                        }
                                                                        else
                                                                        {
                                                                            scripModel.ScripDisplayType = scripModel.ScripDisplayType + 1;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        scripModel.ScripDisplayType = scripModel.ScripDisplayType + 1;
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // Outside type 4, this also reads the first open
                                                                    // option chain's header, when one is open. When
                                                                    // ATM is set, Right from type 1 jumps
                                                                    // straight to 4.
                                                                    OptionSubHeader optionColumn = this.OpenViewModels.OfType<OptionChainViewModel>().FirstOrDefault()?.ObservableOptionSubHeader[0] as OptionSubHeader;
                                                                    // With ATM set and type 2 the step is plain, from 2
                                                                    // to 3. With ALL or no open chain, type 1 goes to 2.
                                                                    if (optionColumn != null && optionColumn.OptionColumnSelection == SS_ColumnType.ATM && scripModel.ScripDisplayType == 1)
                                                                    {
                                                                        scripModel.ScripDisplayType = 4;
                                                                    }
                                                                    else
                                                                    {
                                                                        scripModel.ScripDisplayType = scripModel.ScripDisplayType + 1;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                    e.Handled = true;
                                                    break;

                                                case SS_Modules.CURRSCRIP:
                                                    if (selectedItem.NewsFeedStatus > -1)
                                                    {
                                                        if (selectedItem.NewsFeedStatus < 4)
                                                        {
                                                            selectedItem.NewsFeedStatus++;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        SS_ScripModel scripModel = selectedItem as SS_ScripModel;
                                                        if (scripModel != null)
                                                        {
                                                            // The CURRSCRIP display type rises to at most 3, and
                                                            // the press is handled even when it is already at
                                                            // the cap.
                                                            if (scripModel.ScripDisplayType < 3)
                                                            {
                                                                scripModel.ScripDisplayType = scripModel.ScripDisplayType + 1;
                                                            }
                                                        }
                                                    }
                                                    e.Handled = true;
                                                    break;
                                                case SS_Modules.DPSR:
                                                    // In this path the DPSR news position caps at 3, and
                                                    // NETPOSITION and ORDERBOOK cap at 4. Items at -1
                                                    // are unchanged, but the press is still handled.
                                                    if (selectedItem.NewsFeedStatus > -1)
                                                    {
                                                        if (selectedItem.NewsFeedStatus < 3)
                                                        {
                                                            selectedItem.NewsFeedStatus++;
                                                        }
                                                    }
                                                    e.Handled = true;
                                                    break;
                                                case SS_Modules.NETPOSITION:
                                                    if (selectedItem.NewsFeedStatus > -1)
                                                    {
                                                        if (selectedItem.NewsFeedStatus < 4)
                                                        {
                                                            selectedItem.NewsFeedStatus++;
                                                        }
                                                    }
                                                    e.Handled = true;
                                                    break;
                                                case SS_Modules.ORDERBOOK:
                                                    if (selectedItem.NewsFeedStatus > -1)
                                                    {
                                                        if (selectedItem.NewsFeedStatus < 4)
                                                        {
                                                            selectedItem.NewsFeedStatus++;
                                                        }
                                                    }
                                                    e.Handled = true;
                                                    break;
                                            }
                                        }
                                        break;

                                    case Key.Left:
                                        if (selectedItem != null)
                                        {
                                            switch (GetSelectedModule().Module)
                                            {
                                                case SS_Modules.REPORTS:
                                                case SS_Modules.NEWORDER:
                                                    break;
                                                case SS_Modules.SCRIP:
                                                    if (selectedItem.NewsFeedStatus > -1)
                                                    {
                                                        if (selectedItem.NewsFeedStatus > 0)
                                                        {
                                                            selectedItem.NewsFeedStatus--;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        SS_ScripModel scripModel = selectedItem as SS_ScripModel;
                                                        if (scripModel != null)
                                                        {
                                                            // Left stops at display type 1. At type 4, an open
                                                            // chain showing ATM is set back to ALL instead of
                                                            // lowering the type.
                                                            if (scripModel.ScripDisplayType > 1)
                                                            {
                                                                if (scripModel.ScripDisplayType == 4)
                                                                {
                                                                    if (GetSelectedModule().Module == SS_Modules.SCRIP)
                                                                    {
                                                                        OptionSubHeader optionColumn = this.OpenViewModels.OfType<OptionChainViewModel>().FirstOrDefault()?.ObservableOptionSubHeader[0] as OptionSubHeader;
                                                                        if (optionColumn != null && optionColumn.OptionColumnSelection == SS_ColumnType.ATM)
                                                                        {
                                                                            optionColumn.OptionColumnSelection = SS_ColumnType.ALL;
                                                                        }
                                                                        else
                                                                        {
                                                                            scripModel.ScripDisplayType = scripModel.ScripDisplayType - 1;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        scripModel.ScripDisplayType = scripModel.ScripDisplayType - 1;
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    scripModel.ScripDisplayType = scripModel.ScripDisplayType - 1;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    e.Handled = true;
                                                    break;
                                                case SS_Modules.CURRSCRIP:
                                                    if (selectedItem.NewsFeedStatus > -1)
                                                    {
                                                        if (selectedItem.NewsFeedStatus > 0)
                                                        {
                                                            selectedItem.NewsFeedStatus--;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        SS_ScripModel scripModel = selectedItem as SS_ScripModel;
                                                        if (scripModel != null)
                                                        {
                                                            if (scripModel.ScripDisplayType > 1)
                                                            {
                                                                scripModel.ScripDisplayType = scripModel.ScripDisplayType - 1;
                                                            }
                                                        }
                                                    }
                                                    e.Handled = true;
                                                    break;
                                                case SS_Modules.DPSR:
                                                case SS_Modules.NETPOSITION:
                                                case SS_Modules.ORDERBOOK:
                                                    // For DPSR, NETPOSITION and ORDERBOOK, only
                                                    // positions above 0 step down, and the press is
                                                    // handled either way.
                                                    if (selectedItem.NewsFeedStatus > 0)
                                                    {
                                                        selectedItem.NewsFeedStatus--;
                                                    }
                                                    e.Handled = true;
                                                    break;
                                            }
                                        }
                                        break;

                                    case Key.F1:
                                        // F1 and F2 run Buy and Sell, clear IsAlertOn as the Alt
                                        // shortcuts do, and are handled.
                                        DoActionOnModule(selectedModule, SS_ActionType.Buy);
                                        IsAlertOn = false;
                                        e.Handled = true;
                                        break;

                                    case Key.F2:
                                        DoActionOnModule(selectedModule, SS_ActionType.Sell);
                                        IsAlertOn = false;
                                        e.Handled = true;
                                        break;

                                    case Key.Tab:
                                        // Tab with no module selected starts at the first result
                                        // of the first module. When GetFirstModule finds nothing,
                                        // the return leaves Tab unhandled so focus moves on as
                                        // usual. Otherwise Tab goes to the next module, or stays
                                        // put on the last one, and is handled.
                                        if (selectedModule == null)
                                        {
                                            selectedModule = GetFirstModule();
                                            if (selectedModule == null)
                                                return;
                                            if (selectedModule.SearchResultList.Count > 0)
                                            {
                                                selectedModule.SearchResultList[0].IsSelected = true;
                                            }

                                        }
                                        else
                                        {
                                            IModule nextselectedModule = GetNextModule(selectedModule.ModuleIndex);
                                            if (nextselectedModule != null)
                                            {
                                                selectedModule.SelectedSearchItem = null;
                                                selectedModule = nextselectedModule;
                                                if (selectedModule.SearchResultList.Count > 0)
                                                {
                                                    selectedModule.SearchResultList[0].IsSelected = true;
                                                }
                                            }
                                        }
                                        e.Handled = true;
                                        break;

                                    case Key.Return:
                                        if (this.IsPopupOpen)
                                        {
                                            SelectItemOnEnter(false);
                                        }

                                        // Enter re-reads the selected module. The typed text is
                                        // run as a command only when no module is selected and
                                        // SearchInput exists; otherwise ActiveTextbox is set to
                                        // null.
                                        IModule selectedModule1 = GetSelectedModule();
                                        if (this.SearchInput != null && selectedModule1 == null)
                                        {                                            
                                            if (this.SearchInput.RawText != null)
                                            {                                                
                                                // SearchCommand(false) runs first only when RawText
                                                // still equals SymbolAssist, so different or null
                                                // text skips it.
                                                if (this.SearchInput.RawText.Equals(this.SymbolAssist))
                                                {
                                                    this.SearchCommand(false);
                                                }
                                            }
                                                
                                            if (this.SearchInput.Modules.Count() > 0)
                                                SelectModule(this.SearchInput.Modules.First().ModuleName);
                                            this.SearchInput.isCommand = true;
                                            // The command's module is the first entry of
                                            // SearchInput.Modules, or the enum value 0 when the
                                            // list is empty. SelectModule is called only in the
                                            // non-empty case.
                                            SS_Modules module = (SS_Modules)(this.SearchInput.Modules.Count() > 0 ? (int)this.SearchInput.Modules.First().ModuleName : 0);
                                            this.SearchInput.OnEnterCmd = new ActionCommand() { Module = module, Command = this.SearchInput.Command.FirstOrDefault(), Params = this.SearchInput.Params };
                                            // SelectSearchTextAndFocus runs before ExecuteCommand,
                                            // and the press is handled in both the command branch
                                            // and the ActiveTextbox branch.
                                            SelectSearchTextAndFocus();
                                            ExecuteCommand();
                                            e.Handled = true;
                                        }
                                        else
                                        {
                                            ActiveTextbox = null;
                                            e.Handled = true;
                                        }
                                        break;
                                }
                                break;
                        }

                        // Runs after the modifier switch for every key in this path. It reads
                        // e.KeyboardDevice.Modifiers and needs exactly Control and Alt, a
                        // combination no case of the switch above matches. It then runs SetAlert
                        // on P without marking the press handled.
                        if (e.SystemKey == Key.System || e.SystemKey == Key.None)
                        {
                            if (e.KeyboardDevice.Modifiers == (ModifierKeys.Control | ModifierKeys.Alt))
                            {
                                if (e.Key == Key.P)
                                {
                                    DoActionOnModule(selectedModule, SS_ActionType.SetAlert);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The format string and one argument come from StringTable, and the exception
                // message and stack trace fill the rest. The entry is logged as LogType.Exception
                // and not rethrown, so the caller sees a normal return.
                SSUtility.Log(string.Format(global::TradeTiger.StringTable.Get(23915), ex.Message, global::TradeTiger.StringTable.Get(652), ex.StackTrace), LogType.Exception);
            }
        }
    }
}
