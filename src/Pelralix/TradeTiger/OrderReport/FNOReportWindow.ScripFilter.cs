/*
 * Keeps an F&O report window's scrip filter in step with its grids, maps keyboard shortcuts to
 * report actions, shows load progress and turns grid rows into market-watch items. UpdateScripList
 * picks the view model that matches ReportType. It then either applies a given scrip name or
 * restores one from the grid's current filter text through GetScripNameInConditionsOfSearch, from
 * a pending MarketWatchItem, or from the first scrip in the view model's list. GCFNOOrderGS serves
 * the NFOrderReport and GCFNOGS serves the other report types, so most methods choose a grid by
 * ReportType first. Key handling and layout resets route through ClickReport6005 and
 * ResetGridColumns, and UpdateReports feeds SetProgBar.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for FNOReportWindow.xaml
    /// </summary>
    public partial class FNOReportWindow
    {
        #region FNOEvents
        #region Events Deciding Selection
        /// <summary>
        /// Applies a scrip to the active report's search box, or restores a default when scripName
        /// is null, empty or whitespace. Exceptions are passed to GeneralEvents and never reach the
        /// caller.
        /// </summary>
        public void UpdateScripList(ReportsName reportType, string scripName = null)
        {
            try
            {
                // A call meant for another report type is ignored, so one broadcast can reach
                // every open report window and only the matching one reacts.
                if (reportType != ReportType)
                {
                    return;
                }
                switch (ReportType)
                {
                    case ReportsName.NFOrderReport:
                        {
                            // If xHostObject is not the view model this report type expects, the
                            // method returns and nothing is changed.
                            NFOrderVM vm = xHostObject as NFOrderVM;
                            if (vm == null)
                                return;
                            if (string.IsNullOrWhiteSpace(scripName))
                            {
                                // The filter is reset before choosing a new scrip. A scrip named
                                // in an existing ScripName condition of the grid filter wins over
                                // falling back to the first entry of SortScripMasterList.
                                vm.ResetFilter();
                                // For example, if the clause naming ScripName quotes "X" and "Y",
                                // result is "X,Y" and becomes SearchContains. With no such clause,
                                // result is empty and the first sorted scrip is used, if there is
                                // one.
                                string result = GetScripNameInConditionsOfSearch(GCFNOOrderGS, "ScripName");
                                if (!string.IsNullOrWhiteSpace(result))
                                    vm.SearchContains = result;
                                else if (vm.SortScripMasterList.Any())
                                    vm.SetScripFromCollection(vm.SortScripMasterList.First() as SortScrip);
                            }
                            else
                                vm.SearchContains = scripName;
                        } break;
                    case ReportsName.TurnOverReport:
                        {
                            TurnOverVM vm = xHostObject as TurnOverVM;
                            if (vm == null)
                                return;
                            if (string.IsNullOrWhiteSpace(scripName))
                            {
                                vm.ResetFilter();
                                // The turnover report uses a pending market-watch selection
                                // instead of the grid filter. MarketWatchItem is cleared after
                                // use, so the next call without a scrip falls back to the first
                                // sorted scrip instead of applying the same item again.
                                if (MarketWatchItem != null && !string.IsNullOrWhiteSpace(MarketWatchItem.ScripName))
                                {
                                    SelectScrip(MarketWatchItem, Constants.MarketWatchAction.Newclicked);
                                    MarketWatchItem = null;
                                }
                                else if (vm.SortScripMasterList.Any())
                                    vm.SetScripFromCollection(vm.SortScripMasterList.First() as SortScrip);
                            }
                            else
                                vm.SearchContains = scripName;
                        } break;
                    case ReportsName.UlMargin:
                        {
                            UlMarginVM vm = xHostObject as UlMarginVM;
                            if (vm == null)
                                return;
                            if (string.IsNullOrWhiteSpace(scripName))
                            {
                                vm.ResetFilter();
                                // The underlying-margin report reads its condition from GCFNOGS
                                // and matches the column name "Scrip_Name" rather than
                                // "ScripName".
                                string result = GetScripNameInConditionsOfSearch(GCFNOGS, "Scrip_Name");
                                if (!string.IsNullOrWhiteSpace(result))
                                    vm.SearchContains = result;
                                else if (vm.SortScripMasterList.Any())
                                    vm.SetScripFromCollection(vm.SortScripMasterList.First() as SortScrip);
                            }
                            else
                                vm.SearchContains = scripName;
                        } break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.RaiseExceptionOccuredEvent("FNOReportWindow.secs.UpdateScripList :", ex.Message + System.Environment.NewLine + "StackTrace : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// To get the scrips in the conditions of Serach edit
        /// </summary>
        private string GetScripNameInConditionsOfSearch(GridControl grid, string fieldname)
        {
            // Stays empty when the grid has no filter, when the filter text never mentions
            // fieldname, or when an exception occurs. In each of these cases UpdateScripList falls
            // back to the first sorted scrip.
            string scripname = string.Empty;
            try
            {
                if (grid.FilterCriteria != null)
                {
                    // This is a cheap test on the whole filter text before the split. Only the
                    // first AND-separated clause that contains fieldname is used later.
                    if (grid.FilterCriteria.ToString().Contains(fieldname))
                    {
                        List<string> filters = new List<string>();
                        // The split uses " AND " with the surrounding spaces, so a scrip name that
                        // merely contains the letters AND is not cut apart.
                        foreach (var j in grid.FilterCriteria.ToString().Split(new[] { " AND " }, StringSplitOptions.None))
                        {
                            filters.Add(j);
                        }
                        var data = filters.Where(p => p.Contains(fieldname)).FirstOrDefault();
                        if (data != null)
                        {
                            // Every double-quoted literal in the chosen clause is collected, not
                            // just the first, so a clause listing several scrips yields all of
                            // them.
                            foreach (Match item in Regex.Matches(data, "\"([^\"]*)\"").Cast<Match>().Select(m => m))
                            {
                                if (item.Success)
                                {
                                    // Groups[1] is the text between the quotes. Each value is
                                    // followed by a comma, for example "X," and then "X,Y,".
                                    scripname = scripname + item.Groups[1] + ",";
                                }
                            }
                            // Removes the trailing comma, turning "X,Y," into "X,Y". If no quoted
                            // literal was found, scripname stays empty.
                            scripname = scripname.Trim(new char[] { ',' });
                        }
                    }
                }
                return scripname;
            }
            catch (Exception ex)
            {
                GeneralEvents.RaiseExceptionOccuredEvent("FNOReportWindow.secs.GetScripNameInConditionsOfSearch :", ex.Message + System.Environment.NewLine + "StackTrace : " + ex.StackTrace);
                return scripname;
            }
        }
        #endregion

        #region Commonevents
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Escape closes the tab no matter which modifiers are held, and nothing else runs
                // for that keystroke.
                if (e.Key == Key.Escape)
                {
                    GeneralEvents.OCloseTabsRaiseEvent(this, Visibility, false);
                    return;
                }
                // Keyboard.Modifiers must match exactly. Alt together with Shift or Control does
                // not reach the Alt branch.
                switch (Keyboard.Modifiers)
                {
                    case ModifierKeys.Alt:
                        // Alt shortcuts work only while Constants.IsNewOrderControl is true.
                        // Otherwise Alt keystrokes pass through untouched.
                        if (Constants.IsNewOrderControl)
                        {
                            // While Alt is held, WPF reports the key as Key.System and puts the
                            // real letter in SystemKey, so the letter has to be read from
                            // SystemKey.
                            switch (e.SystemKey)
                            {
                                case Key.M:
                                    if (ReportType == ReportsName.NFOrderReport)
                                        ClickReport6005(ReportOptions.FNO_ButtonModify);
                                    break;

                                case Key.S:
                                    if (ReportType == ReportsName.SwapOrderReport)
                                        ClickReport6005(ReportOptions.SwapOrderReport);
                                    else if (ReportType == ReportsName.TurnOverReport)
                                    {
                                        // Alt+S on the turnover report depends on the selection.
                                        // With zero or one selected rows in GCFNOGS it sends
                                        // ButtonDay, and with two or more it sends TurnOver.
                                        if (GCFNOGS.SelectedItems.Count < 2)
                                            ClickReport6005(ReportOptions.ButtonDay);
                                        else
                                            ClickReport6005(ReportOptions.TurnOver);
                                    }
                                    break;
                                case Key.C:
                                    if (ReportType == ReportsName.NFOrderReport)
                                        ClickReport6005(ReportOptions.FNO_ButtonCancel);
                                    break;
                                case Key.V:
                                    // Alt+V and Alt+W act for every report type. The other letters
                                    // act only when ReportType matches.
                                    ClickReport6005(ReportOptions.ICO_DefaultReport);
                                    break;
                                case Key.D:
                                    if (ReportType == ReportsName.NFOrderReport)
                                        ClickReport6005(ReportOptions.FNO_ButtonDelete);
                                    break;
                                case Key.T:
                                    if (ReportType == ReportsName.NFOrderReport)
                                        ClickReport6005(ReportOptions.FNO_ButtonTrade);
                                    break;
                                case Key.N:
                                    if (ReportType == ReportsName.NFOrderReport)
                                        ClickReport6005(ReportOptions.NewRtd);
                                    break;
                                case Key.W:
                                    ClickReport6005(ReportOptions.ICO_ExitPrint);
                                    break;
                                case Key.A: if (ReportType == ReportsName.TurnOverReport)ClickReport6005(ReportOptions.TOA); break;
                                case Key.Q: if (ReportType == ReportsName.TurnOverReport) ClickReport6005(ReportOptions.TOQ); break;
                                case Key.E:
                                    if (ReportType == ReportsName.LimitStatement)
                                        ClickReport6005(ReportOptions.ICO_ShowDetails);
                                    break;
                                case Key.R:
                                    // Alt+R is shared by the turnover and swap order reports. Both
                                    // send the same option.
                                    if (ReportType == ReportsName.TurnOverReport || ReportType == ReportsName.SwapOrderReport)
                                        ClickReport6005(ReportOptions.R);
                                    break;
                            }
                        }
                        break;
                    case ModifierKeys.Control:
                        if (e.SystemKey == Key.System || e.Key == Key.C)
                            break;
                        break;
                    // With no modifier, plus and minus keys from both the numeric keypad and the
                    // main keyboard are marked handled, so the grid and its editors never receive
                    // them. Tab passes through.
                    case ModifierKeys.None:
                        switch (e.Key)
                        {
                            case Key.Tab:
                            case Key.Escape:
                                break;
                            case Key.Add:
                            case Key.OemPlus:
                                e.Handled = true;
                                break;
                            case Key.Subtract:
                            case Key.OemMinus:
                                e.Handled = true;
                                break;
                        }
                        break;
                    case (ModifierKeys.Alt | ModifierKeys.Control): break;
                    case ModifierKeys.Shift: break;
                    default: break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.RaiseExceptionOccuredEvent("FNOReportWindow.secs.UserControl_PreviewKeyDown :", ex.Message + System.Environment.NewLine + "StackTrace : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Only the NFOrderReport, TurnOverReport and UlMargin reports show progress. For other
        /// report types the call has no effect.
        /// </summary>
        public void UpdateReports(int currRecords, int totalRecords)
        {
            try
            {
                switch (ReportType)
                {
                    case ReportsName.NFOrderReport:
                        // The arguments are swapped to SetProgBar's order: total first, then
                        // current.
                        SetProgBar(totalRecords, currRecords);
                        break;
                    case ReportsName.TurnOverReport:
                    case ReportsName.UlMargin:
                        SetProgBar(totalRecords, currRecords);
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.RaiseExceptionOccuredEvent("FNOReportWindow.secs.UpdateReports :", ex.Message + System.Environment.NewLine + "StackTrace : " + ex.StackTrace);
            }
        }
        private void SetProgBar(int totalrec, int currentrec)
        {
            try
            {
                // A zero or negative total leaves lc unchanged, which also avoids dividing by
                // zero.
                if (totalrec > 0)
                {
                    // Integer percentage, truncated. For example, 37 of 150 gives 3700 / 150 = 24.
                    lc.Value = (currentrec * 100) / totalrec;
                    // lc is visible only while the value is strictly between 0 and 100, so it is
                    // hidden before loading starts and once loading completes.
                    if (lc.Value == 0 || lc.Value == 100)
                        lc.Visibility = Visibility.Collapsed;
                    else
                        lc.Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.RaiseExceptionOccuredEvent("FNOReportWindow.secs.SetProgBar :", ex.Message + System.Environment.NewLine + "StackTrace : " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Restores the saved grid settings for the current report onto the grid that report uses.
        /// </summary>
        private void RestorePageSettings()
        {
            GridControl grid;
            if (ReportType == ReportsName.NFOrderReport)
                grid = GCFNOOrderGS;
            else
                grid = GCFNOGS;
            GridViewExtension.RestoreModelSettings(grid, ReportType);
        }
        /// <summary>
        /// Returns an empty list, never null, for other report types, for a grid with no visible
        /// rows, or after an exception.
        /// </summary>
        private List<MarketWatchItem> GetGridRecords(ReportsName reportType)
        {
            List<MarketWatchItem> marketWatchItems = new List<MarketWatchItem>();
            try
            {
                switch (reportType)
                {
                    case ReportsName.NFOrderReport:
                        if (GCFNOOrderGS.VisibleRowCount > 0)
                          marketWatchItems.AddRange(CreatingMarketWatchItems(GCFNOOrderGS));
                        break;
                    case ReportsName.TurnOverReport:
                    case ReportsName.UlMargin:
                        if (GCFNOGS.VisibleRowCount > 0)
                            marketWatchItems.AddRange(CreatingMarketWatchItems(GCFNOGS));
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.RaiseExceptionOccuredEvent("FNOReportWindow.secs.GetGridRecords :", ex.Message + System.Environment.NewLine + "StackTrace : " + ex.StackTrace);
            }
            return marketWatchItems;
        }
        /// <summary>
        /// Builds one MarketWatchItem per visible row, in the order the grid currently displays
        /// them after filtering and sorting.
        /// </summary>
        private List<MarketWatchItem> CreatingMarketWatchItems(GridControl grid)
        {
            List<MarketWatchItem> gridRecords = new List<MarketWatchItem>();
            MarketWatchItem mItem = null;
            ScripMaster scrip = null;
            try
            {
                for (int i = 0; i < grid.VisibleRowCount; i++)
                {
                    // The inner try means a bad row is reported and skipped while the remaining
                    // rows are still read. For example, a null Exchange cell makes ToString throw
                    // for that row only.
                    try
                    {
                        mItem = new MarketWatchItem();
                        mItem.ExchangeCode = grid.GetCellValue(i, "Exchange").ToString();
                        mItem.Exchange = Constants.GetExchange(mItem.ExchangeCode);
                        // The turnover grid keeps the scrip code in the ExScripCode column. The
                        // other grids use ScripCode.
                        if (ReportType == ReportsName.TurnOverReport)
                        {
                            mItem.ScripCode = grid.GetCellValue(i, "ExScripCode").ToString();
                        }
                        else
                        {
                            mItem.ScripCode = grid.GetCellValue(i, "ScripCode").ToString();
                        }
                        // InstType is filled only when the exchange and code resolve to a
                        // ScripMaster. Otherwise it keeps its default value.
                        scrip = GeneralEvents.GetScripFromSet(mItem.Exchange, mItem.ScripCode) as ScripMaster;
                        if (scrip != null)
                            mItem.InstType = scrip.InstrumentType;
                        gridRecords.Add(mItem);
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.RaiseExceptionOccuredEvent("FNOReportWindow.secs.CreatingMarketWatchItems (for) :",
                            ex.Message + System.Environment.NewLine + "StackTrace : " + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.RaiseExceptionOccuredEvent("FNOReportWindow.secs.CreatingMarketWatchItems :",
                    ex.Message + System.Environment.NewLine + "StackTrace : " + ex.StackTrace);
            }
            return gridRecords;
        }
        /// <summary>
        /// On an exception this returns null rather than an empty list, so callers must check for
        /// null.
        /// </summary>
        private List<DataRow> GetSelectedDataRows(GridControl grid)
        {
            List<DataRow> selectedRows = new List<DataRow>();
            DataRow row;
            try
            {
                row = null;
                foreach (int rowHandle in grid.GetSelectedRowHandles())
                {
                    // Selected handles come from grid, but each row is fetched through GCFNOGS.
                    // The DataRowView cast throws for a row of any other type, which leads to the
                    // null result.
                    row = ((DataRowView)GCFNOGS.GetRow(rowHandle)).Row;
                    if (row != null)
                        selectedRows.Add(row);
                }
                return selectedRows;
            }
            catch (Exception ex)
            {
                GeneralEvents.RaiseExceptionOccuredEvent("FNOReportWindow.secs.GetSelectedDataRows :", ex.Message + System.Environment.NewLine + "StackTrace : " + ex.StackTrace);
                return null;
            }
        }
        #endregion

        #region EventsView
        /// <summary>
        /// Unlike the parameterless overload, the caller chooses the grid here, and a null grid is
        /// ignored.
        /// </summary>
        private void RestorePageSettings(GridControl grid)
        {
            if (grid != null)
                GridViewExtension.RestoreModelSettings(grid, ReportType);
        }
        /// <summary>
        /// Forwards to it only when it is set. Otherwise the action is silently dropped.
        /// </summary>
        private void ClickReport6005(ReportOptions type, string value)
        {
            if (it != null)
                it(type, value);
        }
        /// <summary>
        /// Same as the two-argument form, but also carries the from value and forwards to iu when
        /// iu is set.
        /// </summary>
        private void ClickReport6005(ReportOptions type, string value, Constants.RptLmtStatememtFrom from)
        {
            if (iu != null)
                iu(type, value, from);
        }
        /// <summary>
        /// Clears IsLayoutModified before the reset, so the layout counts as unmodified even if a
        /// later step throws.
        /// </summary>
        private void ResetToDefaultLayout()
        {
            try
            {
                IsLayoutModified = false;
                if (ReportType == ReportsName.NFOrderReport)
                {
                    // Resets the columns twice: once with false and once with the default
                    // argument.
                    ResetGridColumns(GCFNOOrderGS, false);
                    ResetGridColumns(GCFNOOrderGS);
                }
                else
                {
                    ResetGridColumns(GCFNOGS, false);
                    ResetGridColumns(GCFNOGS);
                }
                // Display formats and headers are applied after the column reset so the reset
                // columns receive them, and the view is refreshed last to show the result.
                SetDisplayFormats();
                SetColumnHeaders();
                RefreshGridView();
            }
            catch (Exception ex)
            {
                GeneralEvents.RaiseExceptionOccuredEvent("FNOReportWindow.secs.ResetToDefaultLayout :", ex.Message + System.Environment.NewLine + "StackTrace : " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Resets only the current report's columns with false. Unlike ResetToDefaultLayout, it
        /// does not reapply formats or headers, refresh the view, or touch IsLayoutModified.
        /// </summary>
        private void ResetCurrentGridColumns()
        {
            GridControl grid;
            if (ReportType == ReportsName.NFOrderReport)
                grid = GCFNOOrderGS;
            else
                grid = GCFNOGS;
            ResetGridColumns(grid, false);
        }
        #endregion


        #endregion

    }
}
