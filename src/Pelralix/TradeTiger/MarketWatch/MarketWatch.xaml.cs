/*
 * Handles grid events for a market watch user control whose rows are Tick objects held in
 * marketWatchItems. A per-row lock is kept in two places: the tick's Token in TickListForUpdate
 * and the tick's IsTickUpdateEnabled flag. It can be set for all rows at once through
 * CheckEdit_Checked or for one row through the lock column handlers, and each of these paths sets
 * both places. Clicks on news and event cells turn the row's Tick into a MarketWatchItem and pass
 * it, with a module type chosen by the cell name, to newsNeventsHandler. Other members set news
 * markers on ticks, export the grid to XLS or XLSX, derive a tab brush color from the background
 * setting, and build or test MarketWatchItem values.
 */
using DevExpress.XtraPrinting;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Pelralix.TradeTiger.MarketWatch
{
    /// <summary>
    /// Interaction logic for MarketWatch.xaml
    /// </summary>
    public partial class MarketWatchControl : System.Windows.Controls.UserControl, INotifyPropertyChanged
    {

        /// <summary>
        /// When scrolling stops, the grid hands over to FocusedSubscription with true.
        /// </summary>
        private void view_ScrollStop(object sender, RoutedEventArgs e)
        {
            FocusedSubscription(true);
        }

        #region Methods

        /// <summary>
        /// Applies IsLocked to every row at once. A null IsLocked, an empty grid, or a run already
        /// in progress (isTickLocked set) makes it return without change. The flag is cleared in
        /// finally, so an exception cannot leave later calls blocked.
        /// </summary>
        private void CheckEdit_Checked(object sender, RoutedEventArgs e)
        {
            if (!IsLocked.HasValue)
                return;
            if (gridControl.VisibleRowCount <= 0)
                return;
            if (isTickLocked) return;
            isTickLocked = true;
            try
            {
                // The list is rebuilt from scratch: locking fills it with every tick and unlocking
                // leaves it empty, so 5 rows locked and then unlocked end with 5 and then 0
                // entries.
                TickListForUpdate.Clear();

                if (IsLocked == true)
                {
                    foreach (Tick item in marketWatchItems)
                    {
                        TickListForUpdate.Add(item);
                    }
                }

                // This sets each tick's flag from IsLocked, so a locked tick takes no updates
                // whatever state it held before.
                foreach (Tick item in marketWatchItems)
                {
                    if (item != null)
                        item.IsTickUpdateEnabled = IsLocked != true;
                }

                // RefreshData makes the grid re-read the unbound lock column, so the check boxes
                // show the new list contents.
                gridControl.RefreshData();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorHandlerCallback(null, "Error" + ex.Message + ": " + ex.StackTrace);
            }
            finally
            {
                isTickLocked = false;
            }
        }

        /// <summary>
        /// The lock column is unbound. Its displayed value is membership of the row's Token in
        /// TickListForUpdate, and an edit adds or removes that Token and sets IsTickUpdateEnabled.
        /// </summary>
        private void gridControl_CustomUnboundColumnData(object sender, GridColumnDataEventArgs e)
        {
            try
            {
                // ListSourceRowIndex indexes the underlying collection rather than the visible
                // order, so sorting or filtering the grid does not change which tick is read.
                Tick tick = marketWatchItems[e.ListSourceRowIndex];

                if (e.Column.FieldName == "IsTickUpdateEnabled")
                {
                    if (tick != null)
                    {
                        // The read path applies only to grdColIsLock, while the set path below
                        // runs for any column whose field name is IsTickUpdateEnabled.
                        if (e.Column == grdColIsLock && e.IsGetData)
                        {
                            e.Value = TickListForUpdate.Any(mwData => mwData.Token == tick.Token);
                        }
                        else if (e.IsSetData)
                        {
                            // Checking adds the tick only if no entry with the same Token is
                            // present, which keeps at most one entry per Token; unchecking removes
                            // the first entry with that Token.
                            if (Equals(e.Value, true) && !TickListForUpdate.Any(mwData => mwData.Token == tick.Token))
                                TickListForUpdate.Add(tick);
                            else if (!Equals(e.Value, true))
                                TickListForUpdate.Remove(TickListForUpdate.Where(mwData => mwData.Token == tick.Token).FirstOrDefault());
                            // The update flag is set from the edited value, so a row in the list
                            // takes no updates.
                            tick.IsTickUpdateEnabled = !Equals(e.Value, true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorHandlerCallback(this, ex.ToString());

            }
        }

        /// <summary>
        /// Handles a lock column edit while it is in progress and applies the same list and flag
        /// rules as the unbound set path, so the row's lock state changes as soon as the box is
        /// toggled.
        /// </summary>
        private void grdView_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            try
            {
                if (e.Column == grdColIsLock)
                {
                    Tick tick = e.Row as Tick;
                    if (tick == null)
                        return;
                    if (Equals(e.Value, true))
                    {
                        if (!TickListForUpdate.Any(m => m.Token == tick.Token))
                        {
                            TickListForUpdate.Add(tick);
                        }
                    }
                    else
                    {
                        TickListForUpdate.Remove(TickListForUpdate.Where(tk => tk.Token == tick.Token).FirstOrDefault());
                    }
                    tick.IsTickUpdateEnabled = !Equals(e.Value, true);
                    // PostEditor commits the editor's value to the grid now. If that reaches the
                    // unbound set path, its own Token check keeps the tick from being added a
                    // second time.
                    gridControl.View.PostEditor();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorHandlerCallback(this, ex.ToString());

            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// On key release, a Shift key resets fromRow to -1. The focused row, or SelectedMWItem
        /// when no Tick is focused, is then raised as a market watch mouse-up with synthetic
        /// right-button arguments built on the primary mouse device.
        /// </summary>
        private void gridControl_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.LeftShift || e.Key == Key.RightShift)
                {
                    fromRow = -1;
                }
                MarketWatchItem mwItem = GetMarketWatchItem(gridControl.GetFocusedRow() as Tick);

                this.RaiseMouseUpOnMarketWatch(mwItem.Exchange, mwItem.InstrumentIdentifier, false, false, false, true, new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Right));

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorHandlerCallback(this, ex.ToString());
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the named property when any handler is attached; with none
        /// attached it does nothing.
        /// </summary>
        private void PropertyChange(string p)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(p));
            }
        }

        #endregion

        #region MarketWatch Toggle Tab

        /// <summary>
        /// Derives the tab brush from the background color by adding 40 to each channel, or
        /// subtracting 30 when the channel is above 215, so every result stays within 0 to 255 and
        /// Convert.ToByte cannot overflow. Example: R=100 gives 140, R=215 gives 255 and R=230
        /// gives 200.
        /// </summary>
        private void InitilizeMarketWatchChangeTab()
        {
            byte r = Convert.ToByte(
                 ((MKTSettings.Reference.BackgroundColor).R > 215) ?
                 (MKTSettings.Reference.BackgroundColor).R - 30
                 : (MKTSettings.Reference.BackgroundColor).R + 40);
            byte G = Convert.ToByte(
                ((MKTSettings.Reference.BackgroundColor).G > 215) ?
                (MKTSettings.Reference.BackgroundColor).G - 30
                : (MKTSettings.Reference.BackgroundColor).G + 40);
            byte b = Convert.ToByte(
                ((MKTSettings.Reference.BackgroundColor).B > 215) ?
                (MKTSettings.Reference.BackgroundColor).B - 30
                : (MKTSettings.Reference.BackgroundColor).B + 40);
            MWClipboard.dynamicSolidColorBrush = new SolidColorBrush(Color.FromRgb(r, G, b));
        }

        #endregion
        /// <summary>
        /// Leaving the grid clears isNotifyPopup.
        /// </summary>
        private void grdView_MouseLeave(object sender, MouseEventArgs e)
        {
            if (isNotifyPopup)
            {
                isNotifyPopup = false;
            }
        }

        /// <summary>
        /// Routes a hyperlink editor's navigation request. The editor's DataContext row becomes a
        /// MarketWatchItem, and the name of the editor's parent ContentControl picks the module
        /// type: for example, NewsCell gives MWNews and EventHomeCell gives Events. A non-Tick
        /// context, a parent that is not a ContentControl, an unmatched name or a missing
        /// newsNeventsHandler ends the call with no action.
        /// </summary>
        private void PART_Editor_RequestNavigation(object sender, HyperlinkEditRequestNavigationEventArgs e)
        {
            try
            {
                var editor = sender as HyperlinkEdit;
                if (editor != null)
                {
                    Tick tick = (editor).DataContext as Tick;
                    if (tick == null)
                        return;

                    // Mapping from Tick: ExchangeName goes to Exchange, Token to Symbol and
                    // ScripCode to InstrumentIdentifier. UpdateNewsSymbolInMarketwatch matches on
                    // the same three pairs.
                    MarketWatchItem objMarketWatchItem = new MarketWatchItem();
                    objMarketWatchItem.Exchange = tick.ExchangeName;
                    objMarketWatchItem.InstrumentType = tick.InstrumentType;
                    objMarketWatchItem.Symbol = tick.Token;
                    objMarketWatchItem.InstrumentIdentifier = tick.ScripCode;

                    if (newsNeventsHandler != null)
                    {
                        ContentControl contentControl = editor.Parent as ContentControl;
                        if (contentControl == null)
                            return;
                        switch (contentControl.Name)
                        {
                            case "NewsHomeCell":
                                newsNeventsHandler(Constants.NewsNeventsModuleType.News, objMarketWatchItem);
                                break;
                            case "NewsCell":
                                newsNeventsHandler(Constants.NewsNeventsModuleType.MWNews, objMarketWatchItem);
                                break;
                            case "EventHomeCell":
                                newsNeventsHandler(Constants.NewsNeventsModuleType.Events, objMarketWatchItem);
                                break;
                            case "EventCell":
                                newsNeventsHandler(Constants.NewsNeventsModuleType.MWEvents, objMarketWatchItem);
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorHandlerCallback(this, this, ex);
            }
        }

        #region News & Events Navigation
        /// <summary>
        /// Uses the same dispatch as PART_Editor_RequestNavigation, but reads the cell name from
        /// the clicked element itself rather than from a parent control.
        /// </summary>
        private void hlNews_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                FrameworkContentElement _selItem = sender as FrameworkContentElement;
                if (_selItem != null)
                {
                    var _tick = (Tick)_selItem.DataContext;
                    MarketWatchItem objMarketWatchItem = new MarketWatchItem();
                    objMarketWatchItem.Exchange = _tick.ExchangeName;
                    objMarketWatchItem.InstrumentType = _tick.InstrumentType;
                    objMarketWatchItem.Symbol = _tick.Token;
                    objMarketWatchItem.InstrumentIdentifier = _tick.ScripCode;

                    if (newsNeventsHandler != null)
                    {
                        switch (_selItem.Name)
                        {
                            case "NewsHomeCell":
                                newsNeventsHandler(Constants.NewsNeventsModuleType.News, objMarketWatchItem);
                                break;
                            case "NewsCell":
                                newsNeventsHandler(Constants.NewsNeventsModuleType.MWNews, objMarketWatchItem);
                                break;
                            case "EventHomeCell":
                                newsNeventsHandler(Constants.NewsNeventsModuleType.Events, objMarketWatchItem);
                                break;
                            case "EventCell":
                                newsNeventsHandler(Constants.NewsNeventsModuleType.MWEvents, objMarketWatchItem);
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorHandlerCallback("MarketWatch-hlNews_Click", ex.ToString() + ": " + ex.StackTrace);
            }
        }

        #endregion

        #region News Symbol

        /// <summary>
        /// Sets NewsNotify on the first tick whose Token, ScripCode and ExchangeName equal the
        /// item's Symbol, InstrumentIdentifier and Exchange; with no match, nothing changes.
        /// InstrumentType is not compared, so of two rows that differ only in type, just the first
        /// is updated.
        /// </summary>
        public void UpdateNewsSymbolInMarketwatch(MarketWatchItem mktitem, string newsNotify)
        {
            try
            {
                Tick tick = marketWatchItems.FirstOrDefault(tickData => (
                                                        tickData.Token == mktitem.Symbol &&
                                                        tickData.ScripCode == mktitem.InstrumentIdentifier &&
                                                        tickData.ExchangeName == mktitem.Exchange
                                                        ));
                if (tick != null)
                {
                    tick.NewsNotify = newsNotify;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorHandlerCallback("MarketWatch-NewsSymbol", ex.Message + ": " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Resets NewsNotify to null on every tick. An exception stops the loop and is reported,
        /// leaving the later ticks unchanged.
        /// </summary>
        public void ClearNewsSymbols()
        {
            try
            {
                foreach (Tick tick in marketWatchItems)
                {
                    tick.NewsNotify = null;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ErrorHandlerCallback("MarketWatch-NewsSymbol", ex.Message + ": " + ex.StackTrace);
            }
        }

        #endregion


        #region Data Export to Excel
        /// <summary>
        /// Exports the grid view to exportToExcelfilename, then shows a success message and traces
        /// the file name with the visible row count.
        /// </summary>
        private void DataExportFirstTime()
        {
            XlsExportOptions options;
            // IndexOf finds .xlsx anywhere in the name, so report.xlsx (position 6) goes to XLSX.
            // A name without that text (-1) or one that starts with it (0) goes to XLS.
            if (exportToExcelfilename.IndexOf(".xlsx") > 0)
            {
                grdView.ExportToXlsx(exportToExcelfilename);
            }
            else
            {
                // XLS output uses text export mode and names the sheet after Caption, while the
                // XLSX path uses default options.
                options = new XlsExportOptions(TextExportMode.Text, true);
                options.SheetName = Caption;
                grdView.ExportToXls(exportToExcelfilename, options);
            }
            var alertMessage = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Data exported successfully.", Constants.CaptionAlert, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
            GeneralEvents.Reference.TraceMessagingCallback(this, "Exported Rows => " + exportToExcelfilename + " ExportedCount =>" + gridControl.VisibleRowCount);

        }
        #endregion

        /// <summary>
        /// Converts a row to a new MarketWatchItem with the same mapping as the news handlers; a
        /// null row returns the SelectedMWItem object itself.
        /// </summary>
        private MarketWatchItem GetMarketWatchItem(Tick tick)
        {
            if (tick == null)
            {
                return SelectedMWItem;
            }
            MarketWatchItem marketWatchItem = new MarketWatchItem();
            marketWatchItem.InstrumentType = tick.InstrumentType;
            marketWatchItem.InstrumentIdentifier = tick.ScripCode;
            marketWatchItem.Symbol = tick.Token;
            marketWatchItem.Exchange = tick.ExchangeName;
            return marketWatchItem;
        }

        /// <summary>
        /// Returns true only when lstExistingMWItems has no entry with the same
        /// InstrumentIdentifier, Symbol and InstrumentType, so true means the item is not yet
        /// listed; an empty list returns true.
        /// </summary>
        private bool DoesMarketWatchItemExist(MarketWatchItem marketWatchItem)
        {
            return !lstExistingMWItems.Any(mktItem => mktItem.InstrumentIdentifier == marketWatchItem.InstrumentIdentifier &&
                                        mktItem.Symbol == marketWatchItem.Symbol &&
                                        mktItem.InstrumentType == marketWatchItem.InstrumentType &&
                                        mktItem.Symbol == marketWatchItem.Symbol);
        }

        /// <summary>
        /// Returns true when the pair's key differs from MWName; the list value is never examined.
        /// </summary>
        private bool DoesMWNameExist(KeyValuePair<string, List<string>> keyValuePair)
        {
            KeyValuePair<string, List<string>> mwList = keyValuePair;
            return mwList.Key != MWName;
        }
    }
}
