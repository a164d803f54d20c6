/*
 * Handles the market watch grid's mouse, wheel, menu and key input, and maps grid field names to
 * the column numbers that sort feed requests use. A left click on a button in the column matching
 * hp.FieldName pops a ticker. A Shift-extended move of the focused row grows or shrinks
 * CheckedList and toggles each Tick's IsSelected, using lastRowIndex as an anchor that persists
 * between calls. The wheel moves the focused row instead of scrolling. Delete is handled directly,
 * and other keys go through the user's key-to-action map or on to OnKeyPressedOnMarketWatch.
 * Exceptions in the column mapping and in the mouse, focus and menu handlers are published through
 * GeneralEvents rather than rethrown.
 */
namespace Pelralix.TradeTiger.MarketWatch
{
    #region namespaces
    using System.Windows.Controls;
    using System;
    using System.Linq;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Input;

    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Tools;
    using DevExpress.Xpf.Grid;
    #endregion

    /// <summary>
    /// This class provides the facility to see the live feeds and actions for the same.
    /// </summary>
    public partial class MarketWatchControl : UserControl, INotifyPropertyChanged
    {
        #region Format Scrip Details
        /// <summary>
        /// To get the column number used in the sort feed request.
        /// </summary>
        /// <param name="fieldName">Variable name which has properties of ids of property name collection.</param>
        /// <returns>Returns the mapped value of the particular property name as per the id value.</returns>
        public string GetMWColumnNumberForSortFeedRequest(string fieldName)
        {
            // Stays empty when fieldName matches no case, including null, or when an exception is
            // published, so callers must treat an empty string as "no column number".
            string columnNumber = string.Empty;
            try
            {
                // Each case turns a MarketWatchColumn member into its numeric value as text. For
                // an int-backed enum, GetHashCode returns the underlying integer, so a member with
                // value 5 gives "5". Cases mix Constants and ControlConstants keys, so both sets
                // of field names are accepted. Several different keys map to the same member, so
                // the mapping cannot be reversed.
                switch (fieldName)
                {
                    case Constants.Exch:
                        columnNumber = MarketWatchColumn.Exchange.GetHashCode().ToString();
                        break;
                    case Constants.Ltp:
                        columnNumber = MarketWatchColumn.LTP.GetHashCode().ToString();
                        break;
                    case Constants.High:
                        columnNumber = MarketWatchColumn.High.GetHashCode().ToString();
                        break;
                    case Constants.Low:
                        columnNumber = MarketWatchColumn.AskQty.GetHashCode().ToString();
                        break;
                    case Constants.ChangePer:
                        columnNumber = MarketWatchColumn.PercentageChange.GetHashCode().ToString();
                        break;
                    case Constants.Change:
                        columnNumber = MarketWatchColumn.ValueChange.GetHashCode().ToString();
                        break;
                    case Constants.Bid:
                        columnNumber = MarketWatchColumn.Bid.GetHashCode().ToString();
                        break;
                    case Constants.Ask:
                        columnNumber = MarketWatchColumn.AskQty.GetHashCode().ToString();
                        break;
                    case Constants.BidQty:
                        columnNumber = MarketWatchColumn.BidQty.GetHashCode().ToString();
                        break;
                    case Constants.AskQty:
                        columnNumber = MarketWatchColumn.AskQty.GetHashCode().ToString();
                        break;
                    case Constants.LTQ:
                        columnNumber = MarketWatchColumn.LastTradedQty.GetHashCode().ToString();
                        break;
                    case Constants.Volume:
                        columnNumber = MarketWatchColumn.Volume.GetHashCode().ToString();
                        break;
                    case Constants.Avg:
                        columnNumber = MarketWatchColumn.ValueDivideByVolume.GetHashCode().ToString();
                        break;
                    case Constants.Underlying:
                        columnNumber = MarketWatchColumn.UnderlyingValue.GetHashCode().ToString();
                        break;
                    case Constants.LTT:
                        columnNumber = MarketWatchColumn.LastTradedTime.GetHashCode().ToString();
                        break;
                    case Constants.OpenInterest:
                        columnNumber = MarketWatchColumn.OpenInterest.GetHashCode().ToString();
                        break;
                    case ControlConstants.OIChange:
                        columnNumber = MarketWatchColumn.OIChange.GetHashCode().ToString();
                        break;
                    case Constants.BestBidPrice:
                        columnNumber = MarketWatchColumn.BestBidPrice.GetHashCode().ToString();
                        break;
                    case ControlConstants.BestAskPrice:
                        columnNumber = MarketWatchColumn.BestAskPrice.GetHashCode().ToString();
                        break;
                    case Constants.BestBidQty:
                        columnNumber = MarketWatchColumn.BestBidQty.GetHashCode().ToString();
                        break;
                    case Constants.BestAskQty:
                        columnNumber = MarketWatchColumn.AverageTradedPrice.GetHashCode().ToString();
                        break;
                    case Constants.ATP:
                        columnNumber = MarketWatchColumn.close.GetHashCode().ToString();
                        break;
                    case Constants.PreviousClose:
                        columnNumber = MarketWatchColumn.AverageTradedPrice.GetHashCode().ToString();
                        break;
                    case Constants.Indicator:
                        columnNumber = MarketWatchColumn.Indicator.GetHashCode().ToString();
                        break;
                    case Constants.LTD:
                        columnNumber = MarketWatchColumn.LastTradeDate.GetHashCode().ToString();
                        break;
                    case ControlConstants.LTPercentage:
                        columnNumber = MarketWatchColumn.LTPercentage.GetHashCode().ToString();
                        break;
                    case Constants.Y30:
                        columnNumber = MarketWatchColumn.Yrly_Open_30_Percentage.GetHashCode().ToString();
                        break;
                    case Constants.Y90:
                        columnNumber = MarketWatchColumn.Yrly_Open_90_Percentage.GetHashCode().ToString();
                        break;
                    case Constants.Y180:
                        columnNumber = MarketWatchColumn.AskQty.GetHashCode().ToString();
                        break;
                    case Constants.Y360:
                        columnNumber = MarketWatchColumn.Yrly_Open_360_Percentage.GetHashCode().ToString();
                        break;
                    case ControlConstants.Y30Count:
                        columnNumber = MarketWatchColumn.Yrly_Open_30_Count.GetHashCode().ToString();
                        break;
                    case ControlConstants.Y90Count:
                        columnNumber = MarketWatchColumn.Yrly_Open_90_Count.GetHashCode().ToString();
                        break;
                    case ControlConstants.Y180Count:
                        columnNumber = MarketWatchColumn.Yrly_Open_180_Count.GetHashCode().ToString();
                        break;
                    case ControlConstants.Y360Count:
                        columnNumber = MarketWatchColumn.Yrly_Open_360_Count.GetHashCode().ToString();
                        break;
                    case Constants.C30:
                        columnNumber = MarketWatchColumn.Yrly_Close_30_Percentage.GetHashCode().ToString();
                        break;
                    case Constants.C90:
                        columnNumber = MarketWatchColumn.AskQty.GetHashCode().ToString();
                        break;
                    case Constants.C180:
                        columnNumber = MarketWatchColumn.Yrly_Close_180_Percentage.GetHashCode().ToString();
                        break;
                    case Constants.C360:
                        columnNumber = MarketWatchColumn.Yrly_Close_360_Percentage.GetHashCode().ToString();
                        break;
                    case ControlConstants.C30Count:
                        columnNumber = MarketWatchColumn.Yrly_Close_30_Count.GetHashCode().ToString();
                        break;
                    case ControlConstants.C90Count:
                        columnNumber = MarketWatchColumn.Yrly_Close_90_Count.GetHashCode().ToString();
                        break;
                    case ControlConstants.C180Count:
                        columnNumber = MarketWatchColumn.AskQty.GetHashCode().ToString();
                        break;
                    case ControlConstants.C360Count:
                        columnNumber = MarketWatchColumn.AskQty.GetHashCode().ToString();
                        break;
                    case Constants.DY30:
                        columnNumber = MarketWatchColumn.AskQty.GetHashCode().ToString();
                        break;
                    case Constants.DY90:
                        columnNumber = MarketWatchColumn.AskQty.GetHashCode().ToString();
                        break;
                    case Constants.DY180:
                        columnNumber = MarketWatchColumn.AskQty.GetHashCode().ToString();
                        break;
                    case Constants.DY360:
                        columnNumber = MarketWatchColumn.AskQty.GetHashCode().ToString();
                        break;
                    case Constants.DC30:
                        columnNumber = MarketWatchColumn.Yrly_Close_Close_30_Percentage.GetHashCode().ToString();
                        break;
                    case Constants.DC90:
                        columnNumber = MarketWatchColumn.Yrly_Close_Close_90_Percentage.GetHashCode().ToString();
                        break;
                    case Constants.DC180:
                        columnNumber = MarketWatchColumn.Yrly_Close_Close_180_Percentage.GetHashCode().ToString();
                        break;
                    case Constants.DC360:
                        columnNumber = MarketWatchColumn.Yrly_Close_Close_360_Percentage.GetHashCode().ToString();
                        break;
                    case ControlConstants.Y30Y90:
                        columnNumber = MarketWatchColumn.Yrly_Open_Open_30_90_Percentage.GetHashCode().ToString();
                        break;
                    case ControlConstants.Y30Y180:
                        columnNumber = MarketWatchColumn.Yrly_Open_Open_30_180_Percentage.GetHashCode().ToString();
                        break;
                    case ControlConstants.Y30Y360:
                        columnNumber = MarketWatchColumn.Yrly_Open_Open_30_360_Percentage.GetHashCode().ToString();
                        break;
                    case ControlConstants.Y90Y180:
                        columnNumber = MarketWatchColumn.Yrly_Open_Open_90_180_Percentage.GetHashCode().ToString();
                        break;
                    case ControlConstants.Y90Y360:
                        columnNumber = MarketWatchColumn.Yrly_Open_Open_90_360_Percentage.GetHashCode().ToString();
                        break;
                }
            }
            catch (Exception ex)
            {
                // The exception is reported, not rethrown, and the method still returns whatever
                // columnNumber held at that point.
                GeneralEvents.Reference.Publish(this, ex);
            }

            return columnNumber;
        }

        #endregion

        #region Events
        /// <summary>
        /// On left mouse button up. Opens the ticker when clicked on the scrip column.
        /// </summary>
        /// <param name="sender">Sender object for the source of the event.</param>
        /// <param name="e">Mouse Button event args.</param>
        private void gridControl_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // All four conditions must hold before hit testing happens: a left button, at least
            // one visible row, and a click that originated on a Button.
            try
            {
                if (e.ChangedButton == MouseButton.Left)
                {
                    if (gridControl.VisibleRowCount > 0)
                    {
                        if (e.OriginalSource is System.Windows.Controls.Button)
                        {
                            // Hit testing uses the element that received the click, so the grid
                            // cell containing that Button decides the row and column. The result
                            // is kept in lastHitInfo for later use.
                            lastHitInfo = grdView.CalcHitInfo(e.OriginalSource as DependencyObject);

                            if (lastHitInfo.InRow)
                            {
                                // Only a button in the column whose FieldName equals hp.FieldName
                                // pops the ticker. Buttons in other columns fall through without
                                // doing anything.
                                if (lastHitInfo.Column.FieldName == hp.FieldName)
                                {
                                    ChangeMWStyleAndPopTicker(lastHitInfo.Column);
                                }
                            }
                            // Set for every Button click that reaches this point, whether or not
                            // the hit was inside a row or in the matching column.
                            J = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Publish(this, ex);
            }
        }

        /// <summary>
        /// On focused row chaged. Interna for selected item changed.
        /// </summary>
        /// <param name="sender">Sender object for the source of the event.</param>
        /// <param name="e">Focused row change event args.</param>
        private void grdView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            try
            {
                // Range selection happens only while Shift is held, alone or with Control. Any
                // other modifier state clears the anchor in the else branch.
                if (Keyboard.Modifiers == ModifierKeys.Shift || Keyboard.Modifiers == (ModifierKeys.Shift | ModifierKeys.Control))
                {
                    // The old row is located by its index in marketWatchItems, and that index is
                    // converted to a grid row handle, so sorting or filtering in the grid does not
                    // shift the range.
                    int tempRowHandle = gridControl.GetRowHandleByListIndex(marketWatchItems.IndexOf(e.OldRow as Tick));

                    // The first Shift move fixes the anchor at the row focus left. Later moves
                    // keep that anchor until Shift is released and lastRowIndex returns to -1.
                    if (lastRowIndex == -1)
                        lastRowIndex = tempRowHandle;

                    // The range covers the old and the new focused row inclusively, ordered low to
                    // high whichever direction focus moved.
                    int initIndex = tempRowHandle;
                    int endLimit = gridControl.View.FocusedRowHandle;

                    if (tempRowHandle > gridControl.View.FocusedRowHandle)
                    {
                        endLimit = tempRowHandle;
                        initIndex = gridControl.View.FocusedRowHandle;
                    }

                    // Example: anchor 3, focus moves from 3 to 4. The move is downward and the
                    // anchor is not at or after 4. Neither row is below the anchor, so rows 3 and
                    // 4 are both added to CheckedList.
                    for (var i = initIndex; i <= endLimit; i++)
                    {
                        var tempTick = gridControl.GetRow(i) as Tick;
                        if (tempTick!=null)
                        {
                            // A row is removed when the move runs back toward or past the anchor.
                            // Moving up (old above new), that happens when the anchor is at or
                            // above the new focus, or when the row lies beyond the anchor. Moving
                            // down is the mirror case. If old and new are equal, neither branch
                            // holds and the row is added.
                            if ((tempRowHandle > gridControl.View.FocusedRowHandle && (lastRowIndex <= gridControl.View.FocusedRowHandle || i > lastRowIndex)) || (tempRowHandle < gridControl.View.FocusedRowHandle && (lastRowIndex >= gridControl.View.FocusedRowHandle || i < lastRowIndex)))
                            {
                                // If the tick is not in CheckedList, FirstOrDefault yields null
                                // and the Remove call changes nothing.
                                CheckedList.Remove(CheckedList.Where(tick => tick == tempTick).FirstOrDefault());
                            }
                            else
                            {
                                // The Any check keeps CheckedList free of duplicates when a row is
                                // covered by more than one move.
                                if (!CheckedList.Any(tick => tick == tempTick))
                                    CheckedList.Add(tempTick);
                            }

                            gridControl.SelectItem(i);
                            // The flag is toggled rather than set, so a row passed over twice
                            // flips back to its previous state.
                            tempTick.IsSelected = !tempTick.IsSelected;
                        }
                    }
                }
                else
                    lastRowIndex = -1;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Publish(this, ex);
            }

            // This block sits outside the try, so exceptions here reach the caller and are not
            // published.
            if (gp != null)
            {
                // An empty grid passes false and an empty string. Otherwise nothing is passed
                // unless the new row is non-null.
                if (gridControl.VisibleRowCount == 0)
                {
                    gp(false, string.Empty);
                }
                else
                    if (e.NewRow != null)
                        if ((e.NewRow as Tick).LastTradedPrice == KeyPadDialUpItems.Kelse
                            || (e.NewRow as Tick).LastTradedPrice == KeyPadDialUpItems.Kno_trades
                            || (e.NewRow as Tick).LastTradedPrice == KeyPadDialUpItems.Kupdated
                            || (e.NewRow as Tick).LastTradedPrice == KeyPadDialUpItems.Knot_updated)
                        {
                            gp(true, (e.NewRow as Tick).LastTradedPrice);
                        }
                else
                    gp(true, (e.NewRow as Tick).LastTradedPrice);

            }
        }


        /// <summary>
        /// Internal to grid control preview mouse wheel.
        /// </summary>
        /// <param name="sender">Sender object for the source of the event.</param>
        /// <param name="e">Mouse wheel event args.</param>
        private void gridControl_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            try
            {
                // Scales the wheel delta from the standard 120 units per notch to rows. One notch
                // with Delta 120 and WheelScrollLines 3 gives 3 rows. Integer division truncates,
                // so a Delta of 30 with 3 lines gives 0 and the focus does not move.
                var delta = e.Delta * SystemParameters.WheelScrollLines / 120;
                if (e.Delta > 0)
                {
                    // Scrolling up moves the focus up by delta, clamped at row 0. For example,
                    // focus 1 moved up 3 would reach -2, so it is set to 0.
                    if (grdView.FocusedRowHandle - delta > 0)
                        grdView.FocusedRowHandle -= delta;
                    else
                        grdView.FocusedRowHandle = 0;
                }
                else
                {
                    // Negative wheel deltas mean scrolling down, so the row count is made positive
                    // before moving the focus down.
                    delta = delta * -1;
                    // The lower clamp uses marketWatchItems.Count - 1 as the last handle. Focus 8
                    // moved down 3 in a 10-item list becomes 9.
                    if ((grdView.FocusedRowHandle + delta) < (marketWatchItems.Count - 1))
                        grdView.FocusedRowHandle += delta;
                    else
                        grdView.FocusedRowHandle = (marketWatchItems.Count - 1);
                }

                // Any text in txtMessage is cleared after a wheel move.
                if (txtMessage.Text.Length > 0)
                    txtMessage.Text = string.Empty;

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Publish(this, ex);
            }
        }

        /// <summary>
        /// Internal to grid control show grid menu.
        /// </summary>
        /// <param name="sender">Sender object for the source of the event.</param>
        /// <param name="e">Grid Menu event args.</param>
        private void grdView_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            try
            {
                var gridMenuType = e.MenuType;
                // Only the column header menu is changed. Row and other menus are left as the grid
                // builds them.
                if (gridMenuType != GridMenuType.Column)
                {
                    return;
                }

                // Matching items are hidden by setting Visible to false rather than being removed,
                // so indices stay valid while the loop walks the list.
                for (int i = 0; i < e.Items.Count; i++)
                {
                    // Items are matched by their Name strings, so these five entries stay hidden
                    // from the column menu and the others remain.
                    if (e.Items[i].Name == "ChooseColumns" || e.Items[i].Name == "GroupByThisColumnCommand"
                        || e.Items[i].Name == "SortAscending" || e.Items[i].Name == "SortDescending" || e.Items[i].Name == "ResetAllColumns")
                    {
                        e.Items[i].Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Publish(this, ex);
            }
        }

        /// <summary>
        /// Internal event for control preview key down.
        /// </summary>
        /// <param name="sender">Sender object for the source of the event.</param>
        /// <param name="e">Key Event args.</param>
        private void MarketWatchControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Delete is handled before the user's key map is consulted, so it always deletes rows
            // and cannot be rebound.
            if (e.Key == Key.Delete)
            {
                DeleteRowFromGrid();
                // After deletion, gp gets false when no rows remain and true otherwise, with an
                // empty string in both cases.
                if (gp != null)
                {
                    if (gridControl.VisibleRowCount == 0)
                    {
                        gp(false, string.Empty);
                    }
                    else
                        gp(true, string.Empty);
                }

                // IsModified is set on every Delete press, whatever DeleteRowFromGrid removed.
                IsModified = true;
                // The sender is re-read as a MarketWatchControl. When it is not one, or DiffMWName
                // is null, the extra step is skipped.
                var marwatch = sender as MarketWatchControl;
                if (marwatch != null && marwatch.DiffMWName != null)
                {
                    // Only a watch with this exact DiffMWName, compared case-sensitively, gets
                    // IsAllScripsDelelted(false).
                    if (marwatch.DiffMWName.Equals("BJGanga"))
                    {
                        marwatch.IsAllScripsDelelted(false);
                    }
                }
                // Returning here keeps Delete from also being looked up as a mapped action.
                return;
            }

            var keyValue = Constants.ActionName.DummyDefaultAction;
            // The action comes from the user's settings for this modifier and key combination in
            // the MarketWatch module. The default assigned above is always overwritten.
            keyValue = UserSettings.Reference.FetchActionName(e.KeyboardDevice.Modifiers, e.Key, Constants.TTModules.MarketWatch);

            switch (keyValue)
            {
                case Constants.ActionName.Buy:
                    // Buy needs at least one visible row before its menu handler runs. Sell calls
                    // its handler without this check.
                    if (gridControl.VisibleRowCount == 0)
                    {
                        return;
                    }

                    // Menu click handlers are reused for keys, with this control as the sender and
                    // null event args.
                    mnuItemBuy_Click(this, null);
                    break;
                case Constants.ActionName.Sell:
                    mnuItemSell_Click(this, null);
                    break;
                case Constants.ActionName.PlaceOrder:
                    DeleteRowFromGrid();
                    break;
                case Constants.ActionName.Buy1:
                    {
                        // A negative focused row handle means no data row is focused, so there is
                        // no tick to act on.
                        if (grdView.FocusedRowHandle < 0)
                            return;

                        var tickdata = GetSelectedTickDetails();
                        // A synthetic left-button event is built so the same mouse-up path that
                        // grid clicks use can be reused. The four boolean flags are what
                        // distinguish the mapped actions.
                        RaiseMouseUpOnMarketWatch(tickdata.ExchangeName, tickdata.ScripCode, false, false, false, true, new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left));
                    }
                    break;
                case Constants.ActionName.QtyMarketOrder:
                    {
                        if (grdView.FocusedRowHandle < 0)
                            return;

                        var tickdata = GetSelectedTickDetails();
                        // Same route as Buy1, but the third flag is true and the fourth is false.
                        RaiseMouseUpOnMarketWatch(tickdata.ExchangeName, tickdata.ScripCode, false, false, true, false, new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left));
                    }
                    break;
                case Constants.ActionName.BuySell1:
                    {
                        if (grdView.FocusedRowHandle < 0)
                        {
                            return;
                        }

                        var tickdata = GetSelectedTickDetails();
                        // BuySell1 raises two events in order: first with the same flags as Buy1,
                        // then with the third flag also set.
                        RaiseMouseUpOnMarketWatch(tickdata.ExchangeName, tickdata.ScripCode, false, false, false, true, new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left));
                        RaiseMouseUpOnMarketWatch(tickdata.ExchangeName, tickdata.ScripCode, false, false, true, true, new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left));
                    }
                    break;
                default:
                    // Keys the watch does not act on itself go to the window that hosts it.
                    if (OnKeyPressedOnMarketWatch != null)
                        OnKeyPressedOnMarketWatch(e, GetSelectedTickDetails());
                    break;
            }
        }
        #endregion

        #region Method
        /// <summary>
        /// To fetch data related Order Ticket and transaction types that needs to be opened.
        /// </summary>
        /// <param name="sender">Object which raised the event.</param>
        /// <param name="omitEventProgagation">To stop event propagation.</param>
        /// <param name="actionTasks">Actions to be performed.</param>
        private void OnSetFNScripFromTBT(MarketWatchControl sender, List<MarketWatchItem> omitEventProgagation, string actionTasks)
        {
            // The call is skipped when gl is null. Otherwise the three arguments are passed
            // through, with two false flags added.
            if (gl != null)
            {
                gl(sender, omitEventProgagation, actionTasks, false, false);
            }
        }

        /// <summary>
        /// To provide an action item for Market Watch based on the Exchange Name and Scrip Code.
        /// </summary>
        /// <param name="exchName">Exchange name.</param>
        /// <param name="scripCode">Scrip code.</param>
        public void RaiseOnSingleScripAdded(string exchName, string scripCode)
        {
            // The call is skipped when gh is null. Otherwise it receives this control together
            // with the exchange name and scrip code unchanged.
            if (gh != null)
            {
                gh(this, exchName, scripCode);
            }
        }
        #endregion
    }
}
