/*
 * Handles user input on an option chain sheet that shows calls and puts in two DevExpress grids,
 * grdOptionChain and grdOptionChainPuts. A left click on a bid or offer cell opens an order window
 * for that leg, a click on another call or put cell shows its last traded price, a double click
 * caches the leg's scrip, and Enter on a call-bid or put-bid cell does both of the latter. The
 * mouse-up handler stores the hit column's field name in fa, the focused row in fb and the hit
 * info in fc, and the double-click handler tests fa as last set there. Each row action first
 * passes CheckAccessRights for the module it uses, and every handler reports exceptions through
 * RaiseExceptionDetails instead of rethrowing. The remaining handlers filter typing in the scrip
 * combo box, run SelectScrip on Enter, pick context menus and switch between total rows and footer
 * summaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.IO;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using System.Globalization;
using DevExpress.Xpf.Grid;
using System.ComponentModel;
using System.Windows.Threading;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.MarketWatch;
using System.Threading;


namespace Pelralix.TradeTiger.OptionChain
{
    /// <summary>
    /// Interaction logic for OptionSheet.xaml
    /// </summary>
    public partial class OptionSheet : UserControl, INotifyPropertyChanged
    {
        #region XAML Event

        #region grdOptionChain_MouseUp -- PlaceOrder on MouseUp

        /// <summary>
        /// Picks the action from the clicked column's field name in a fixed order: a name
        /// containing the bid marker opens a Sell order, one containing the offer marker opens a
        /// Buy order, and only when both fail does a call or put marker show the last traded price.
        /// A field name holding both a bid marker and a call marker therefore places an order and
        /// never shows the price. Only left-button releases act.
        /// </summary>
        private void grdOptionChain_MouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (e.ChangedButton == MouseButton.Left)
                {
                    GridControl grdChain = sender as GridControl;

                    if (grdChain == null)
                        return;

                    TableView grdView = grdChain.View as TableView;

                    if (grdView == null)
                        return;

                    // CalcHitInfo maps the clicked visual element to a grid position; a hit
                    // outside a row cell ends the handler here.
                    fc = grdView.CalcHitInfo(e.OriginalSource as DependencyObject);

                    if (fc != null && !fc.InRowCell)
                        return;

                    bool isCtrlDown = false;

                    // The row is taken from grid focus, not from the hit info.
                    fb = grdChain.GetFocusedRow() as DerivativeOptionChain;

                    GridColumn gridColumn = fc.Column as GridColumn;
                    if(gridColumn==null)
                    return;

                    if (fc != null)
                    {
                        if (fc.Column != null)
                        {
                            fa = gridColumn.FieldName;
                        }
                    }

                    // Ctrl counts only when it is the sole modifier held, because ModifierKeys is
                    // compared for equality; Ctrl+Shift leaves isCtrlDown false. In this handler
                    // it reaches RaiseShowLTP only, not the order window.
                    if (System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Control)
                        isCtrlDown = true;

                    //Bid
                    if (fb != null && fa.ToUpper().Contains(Constants.BID_FIELDNAME))
                    {
                        // Placing an order from the chain needs the OrderThroughOC right; without
                        // it the click does nothing.
                        if (!CheckAccessRights(fb, Pelralix.TradeTiger.Global.TTModules.OrderThroughOC))
                            return;

                        // A new PriceDetails is built for each click, and a bid click takes the
                        // product type from the leg's SellTradeType to match the Sell order it
                        // opens.
                        ez = new PriceDetails();
                        Utils.SetExchange(ez, fb.Exchange);

                        //Call
                        if (fa.ToUpper().Contains(Constants.CALL_OPTIONTYPE))
                        {
                            // The scrip code is the exchange code prefix joined to the leg's
                            // numeric scrip code, so a prefix "X" and code 123 give "X123".
                            ez.ScripCode = Utils.GetExchangeCode(fb.Exchange) + fb.Calls.ScripCode.ToString();
                            ez.PType = Utils.GetProductTypeFromProductCode(fb.Calls.SellTradeType);
                        }
                        else if (fa.ToUpper().Contains(Constants.PUT_OPTIONTYPE))//Put
                        {
                            ez.ScripCode = Utils.GetExchangeCode(fb.Exchange) + fb.Puts.ScripCode.ToString();
                            ez.PType = Utils.GetProductTypeFromProductCode(fb.Puts.SellTradeType);
                        }
                        RaiseShowOrderWindow(ez, BuySellType.Sell, Constants.IgOrderType.Sell, false);

                    }//Offer
                    else if (fb != null && fa.ToUpper().Contains(Constants.OFFER_FIELDNAME))
                    {
                        // Mirrors the bid path, but opens a Buy order and takes the product type
                        // from the leg's BuyTradeType.
                        if (!CheckAccessRights(fb, Pelralix.TradeTiger.Global.TTModules.OrderThroughOC))
                            return;

                        ez = new PriceDetails();
                        Utils.SetExchange(ez, fb.Exchange);

                        //Call
                        if (fa.ToUpper().Contains(Constants.CALL_OPTIONTYPE))
                        {
                            ez.ScripCode = Utils.GetExchangeCode(fb.Exchange) + fb.Calls.ScripCode.ToString();
                            ez.PType = Utils.GetProductTypeFromProductCode(fb.Calls.BuyTradeType);
                        }
                        else if (fa.ToUpper().Contains(Constants.PUT_OPTIONTYPE))//Put
                        {
                            ez.ScripCode = Utils.GetExchangeCode(fb.Exchange) + fb.Puts.ScripCode.ToString();
                            ez.PType = Utils.GetProductTypeFromProductCode(fb.Puts.BuyTradeType);
                        }
                        RaiseShowOrderWindow(ez, BuySellType.Buy, Constants.IgOrderType.Buy, false);
                    }//when clicked on columns other than Bid and Offer columns
                    else if (fb != null && fa.ToUpper().Contains(Constants.CALL_OPTIONTYPE))
                    {
                        // A call cell that is neither bid nor offer shows the call leg's last
                        // traded price, gated by the LTP right instead of the order right.
                        if (!CheckAccessRights(fb, Pelralix.TradeTiger.Global.TTModules.LTP))
                            return;

                        Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaiseShowLTP(Utils.GetExchangeCode(fb.Exchange),
                                                     fb.Calls.ScripCode.ToString(), isCtrlDown,
                                                     Pelralix.TradeTiger.Global.Constants.TTModules.OptionChain, true);
                    }
                    else if (fb != null && fa.ToUpper().Contains(Constants.PUT_OPTIONTYPE))
                    {
                        if (!CheckAccessRights(fb, Pelralix.TradeTiger.Global.TTModules.LTP))
                            return;

                        Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaiseShowLTP(Utils.GetExchangeCode(fb.Exchange),
                                                     fb.Puts.ScripCode.ToString(), isCtrlDown,
                                                     Pelralix.TradeTiger.Global.Constants.TTModules.OptionChain, true);
                    }
                }
            }
            catch(Exception ex)
            {
                // The method name passed here identifies where the exception came from.
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaiseExceptionDetails("OptionSheet::grdOptionChain_MouseUp", ex);
            }
        }

        #endregion grdOptionChain_MouseUp -- PlaceOrder on MouseUp

        #region grdOptionChain_MouseDoubleClick -- Place Order on MouseDoubleClick

        /// <summary>
        /// A double click on a non-price cell caches the scrip of the leg that belongs to the grid
        /// that was clicked, gated by the MarketWatch right. Bid and offer cells are skipped
        /// because mouse-up acts on them; the test reads fa as set by grdOptionChain_MouseUp, since
        /// this handler does not set fa before it.
        /// </summary>
        private void grdOptionChain_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (e.ChangedButton == MouseButton.Left)
                {
                    if (fa.ToUpper().Contains(Constants.BID_FIELDNAME) || fa.ToUpper().Contains(Constants.OFFER_FIELDNAME))
                        return;

                    bool isCtrlDown = false;

                    GridControl grdChain = sender as GridControl;
                    if (grdChain == null)
                        return;

                    // This hard cast, unlike the as-cast in mouse-up, throws when the view is not
                    // a TableView, and the catch then reports it.
                    TableView grdView = (TableView)grdChain.View;
                    if (grdView == null)
                        return;

                    fc = grdView.CalcHitInfo(e.OriginalSource as DependencyObject);
                    // Unlike mouse-up, a null hit info also ends the handler here.
                    if (fc == null || !fc.InRowCell)
                        return;

                    if (System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Control)
                        isCtrlDown = true;

                    // Which grid was hit decides the leg: the call grid (grdOptionChain) caches the call scrip and
                    // the put grid (grdOptionChainPuts) caches the put scrip. Grid names are compared without regard to
                    // case.
                    if (string.Compare(grdChain.Name, grdOptionChain.Name, true) == 0)
                    {
                        // fb is refreshed from the matching grid's focus, so the leg that gets
                        // cached depends on the grid, not on the clicked column.
                        fb = grdOptionChain.GetFocusedRow() as DerivativeOptionChain;

                        if (fb != null)
                        {
                            if (!CheckAccessRights(fb, Pelralix.TradeTiger.Global.TTModules.MarketWatch))
                                return;

                            string scrip = Utils.GetExchangeCode(fb.Exchange);

                            // The cache key is the exchange code plus the scrip code, and the
                            // exchange code is also passed on its own as the last argument.
                            Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaiseCacheScrip(scrip + fb.Calls.ScripCode.ToString(),
                                                                 fb.Calls.ScripCode, isCtrlDown, scrip);
                        }
                    }
                    else if (string.Compare(grdChain.Name, grdOptionChainPuts.Name, true) == 0)
                    {
                        fb = grdOptionChainPuts.GetFocusedRow() as DerivativeOptionChain;

                        if (fb != null)
                        {
                            if (!CheckAccessRights(fb, Pelralix.TradeTiger.Global.TTModules.MarketWatch))
                                return;

                            string scrip = Utils.GetExchangeCode(fb.Exchange);

                            Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaiseCacheScrip(scrip + fb.Puts.ScripCode.ToString(), fb.Puts.ScripCode, isCtrlDown, scrip);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaiseExceptionDetails("OptionSheet::grdOptionChain_MouseDoubleClick", ex);
            }
        }

        #endregion grdOptionChain_MouseDoubleClick -- Place Order on MouseDoubleClick

        #region grdViewOptionChain_ShowGridMenu -- To show the right click menu

        /// <summary>
        /// Chooses the context menu for the click target. Row cells of the column whose field name
        /// is exactly "C" get no menu, other row cells get ey.cmAgrregate, and any other menu type,
        /// such as a column header, gets cmOptionSheetColumn. The grid is found as the visual
        /// parent of the view, so the menu is set on whichever grid owns the view that raised the
        /// event.
        /// </summary>
        private void grdViewOptionChain_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            try
            {
                TableView grdView = sender as TableView;

                if (grdView == null)
                    return;
                GridControl grdOptionSheet = Utils.FindVisualParent<GridControl>(grdView);

                if (grdOptionSheet == null)
                    return;

                if (e.MenuType == GridMenuType.RowCell)
                {
                    if (grdOptionSheet.CurrentColumn == null)
                        return;

                    // Equals is ordinal and case-sensitive, so a field named "c" would still get
                    // ey.cmAgrregate.
                    if (grdOptionSheet.CurrentColumn.FieldName.Equals("C"))
                    {
                        grdOptionSheet.ContextMenu = null;
                    }
                    else
                    {
                        grdOptionSheet.ContextMenu = ey.cmAgrregate;
                    }
                }
                else
                {
                    grdOptionSheet.ContextMenu = cmOptionSheetColumn;
                    // Only this branch marks the event handled; the row-cell branch lets it
                    // continue.
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                // The control itself is passed as the source here, not a method name.
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaiseExceptionDetails(this, ex.ToString());
            }
        }

        #endregion grdViewOptionChain_ShowGridMenu -- To show the right click menu

        #region MenuClicks -- For Different Events

        /// <summary>
        /// Opens the column chooser of the grid the context menu was opened on, traced through
        /// MenuItem.Parent and ContextMenu.PlacementTarget.
        /// </summary>
        private void mnuColumnChooser_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Falls back to the put view (grdViewOptionChainPuts) when the menu cannot be traced back to the grid it was opened
                // on.
                TableView grid = grdViewOptionChainPuts;
                MenuItem menuItem = sender as MenuItem;
                if (menuItem != null)
                {
                    ContextMenu con = menuItem.Parent as ContextMenu;
                    if (con != null)
                    {
                        GridControl grdOptionSheet = con.PlacementTarget as GridControl;
                        if (grdOptionSheet != null)
                        {
                            grid = grdOptionSheet.View as TableView;
                        }
                    }
                }

                // grid becomes null when the placement target's view is not a TableView, and the
                // put view's chooser is used then as well.
                if (grid == null)
                    grdViewOptionChainPuts.ShowColumnChooser();
                else
                    grid.ShowColumnChooser();
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaiseExceptionDetails(this, ex.ToString());
            }
        }

        /// <summary>
        /// Enter on a call-bid or put-bid cell shows that leg's last traded price and caches its
        /// scrip, both with Ctrl treated as not held. The LTP right is checked once before the
        /// column is tested, so a row without it ignores Enter on every column. The cache key here
        /// is the leg's ScripKey, not the exchange code plus scrip code built by the double-click
        /// handler.
        /// </summary>
        private void grdOptionChain_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Return)
                {
                    GridControl grdChain = sender as GridControl;
                    // Without a current column there is no field name to test, so the key is
                    // ignored.
                    if (grdChain == null || grdChain.CurrentColumn == null)
                        return;

                    string colName = grdChain.CurrentColumn.FieldName;

                    DerivativeOptionChain derOptionChain = grdChain.GetFocusedRow() as DerivativeOptionChain;

                    if (derOptionChain == null)
                        return;

                    if (!CheckAccessRights(derOptionChain, Pelralix.TradeTiger.Global.TTModules.LTP))
                        return;

                    //check if cur col is CallBid
                    if (colName.ToUpper().Contains(Constants.CALLBID_FIELDNAME))
                    {
                        Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaiseShowLTP(Utils.GetExchangeCode(derOptionChain.Exchange),
                                                     derOptionChain.Calls.ScripCode.ToString(), false,
                                                     Pelralix.TradeTiger.Global.Constants.TTModules.OptionChain, true);

                        Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaiseCacheScrip(derOptionChain.Calls.ScripKey,
                                                     derOptionChain.Calls.ScripCode, false,
                                                     Utils.GetExchangeCode(derOptionChain.Exchange));

                    }//check if cur col is PutBid
                    else if (colName.ToUpper().Contains(Constants.PUTBID_FIELDNAME))
                    {
                        Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaiseShowLTP(Utils.GetExchangeCode(derOptionChain.Exchange),
                                                     derOptionChain.Puts.ScripCode.ToString(), false,
                                                     Pelralix.TradeTiger.Global.Constants.TTModules.OptionChain, true);

                        Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaiseCacheScrip(derOptionChain.Puts.ScripKey,
                                                     derOptionChain.Puts.ScripCode, false,
                                                     Utils.GetExchangeCode(derOptionChain.Exchange));
                    }
                }
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaiseExceptionDetails(this, ex.ToString());
            }
        }
        #endregion MenuClicks -- For Different Events

        #region PreviewEvents -- PreviewEvents for UpDown arrows and KeyEvents

        /// <summary>
        /// Lets a keystroke through only when the resulting text stays a prefix of some item in the
        /// combo box. An empty item list lets every key through, and Return runs SelectScrip
        /// instead of typing.
        /// </summary>
        private void cmbScripName_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // The direct cast throws for a sender that is not an XComboBox; the catch below
                // reports it.
                XComboBox combox = (XComboBox)sender;
                if (combox == null || combox.Items.Count == 0)
                    return;

                // These keys pass without the prefix test, so deleting, tabbing away and escaping
                // always work.
                if (e.Key == Key.Back || e.Key == Key.Delete || e.Key == Key.Tab || e.Key == Key.Escape)
                    return;

                if (e.Key == Key.Return)
                {
                    SelectScrip(null, null);
                    return;
                }

                if (combox.Text.Length >= 0)
                {
                    // Two ranges of ten consecutive Key values become the digits 0 to 9 by
                    // subtracting the start of their range, so 36 gives "2" and 80 gives "6"; any
                    // other key keeps its enum name, e.g. "A".
                    int key = (int)e.Key;  //convert the key to its digit when it is a number key
                    string testKey = e.Key.ToString();
                    if (key >= 34 && key <= 43)
                    {
                        int number = key - 34;
                        testKey = number.ToString(CultureInfo.CurrentCulture);
                    }
                    else if (key >= 74 && key <= 83)
                    {
                        int number = key - 74;
                        testKey = number.ToString(CultureInfo.CurrentCulture);
                    }

                    // Text after the caret is dropped and the new character is appended: with text
                    // "ABX", the caret at 2 and key C, the candidate is "ABC", and an item "abcd"
                    // accepts it because the match ignores case.
                    string typedText = combox.Text.Substring(0, combox.SelectionStart) + testKey;

                    foreach (string item in combox.Items)
                    {
                        if (item.StartsWith(typedText, StringComparison.OrdinalIgnoreCase))
                            return;
                    }
                }
                // No item starts with the candidate, so marking the event handled keeps the
                // character out of the combo box.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaiseExceptionDetails(this, "RallaRio.PreviewKeyDown:Exception:" + ex.Message + ":" + ex.StackTrace);
            }
        }


        #region KeyDown of all controls

        /// <summary>
        /// Enter here runs the same SelectScrip as Enter in the scrip combo box, with both
        /// arguments null; e.Handled is left unset, so the key still reaches the control.
        /// </summary>
        private void cmb_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Return)
                {
                    SelectScrip(null, null);
                }
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaiseExceptionDetails(this, "RallaRio" + ":" + ex.Message + ":" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Same Enter handling as cmb_PreviewKeyDown, for the spin editor.
        /// </summary>
        private void SpinEdit_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Return)
                {
                    SelectScrip(null, null);
                }
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaiseExceptionDetails(this, "RallaRio" + ":" + ex.Message + ":" + ex.StackTrace);
            }
        }

        #endregion KeyDown of all controls

        #endregion PreviewEvents -- PreviewEvents for UpDown arrows and KeyEvents

        /// <summary>
        /// When the scrip combo box loses focus, any text that differs from gh is overwritten with
        /// gh.
        /// </summary>
        private void cmbScripName_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cmbScripName.Text.Equals(gh))
                    return;

                cmbScripName.Text = gh;
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaiseExceptionDetails(this, "RallaRio" + ":" + ex.Message + ":" + ex.StackTrace);
            }
        }

        private void cmbScripName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Sets gm and calls ToggleTotalRowVisibility first, then, inside a
        /// BeginDataUpdate/EndDataUpdate pair for each grid, shows the total rows and hides the
        /// footer summaries so each grid applies its changes in one refresh instead of once per
        /// change. SetTotalRowVisibility is called only inside the call grid's update.
        /// </summary>
        private void ToggleSwitch_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                gm = true;
                ToggleTotalRowVisibility(true);

                grdOptionChain.BeginDataUpdate();

                SetTotalRowVisibility(true);

                grdViewOptionChainCall.ShowTotalSummary = false;

                grdOptionChain.EndDataUpdate();

                grdOptionChainPuts.BeginDataUpdate();

                grdViewOptionChainPuts.ShowTotalSummary = false;

                grdOptionChainPuts.EndDataUpdate();
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaiseExceptionDetails(this, "RallaRio" + ":" + ex.Message + ":" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Reverses the checked state: gm false, total rows hidden and footer summaries shown again
        /// on both grids, each change kept inside its grid's BeginDataUpdate/EndDataUpdate pair.
        /// </summary>
        private void ToggleSwitch_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                gm = false;

                grdOptionChain.BeginDataUpdate();

                SetTotalRowVisibility(false);

                grdViewOptionChainCall.ShowTotalSummary = true;

                grdOptionChain.EndDataUpdate();

                grdOptionChainPuts.BeginDataUpdate();

                grdViewOptionChainPuts.ShowTotalSummary = true;

                grdOptionChainPuts.EndDataUpdate();
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.RaiseExceptionDetails(this, "RallaRio" + ":" + ex.Message + ":" + ex.StackTrace);
            }
        }

        #endregion XAML Event

        #region Custom - Methods

        #region SaveLayout --To save change in Layout

        #endregion SaveLayout --To save change in Layout

        #region PlaceOrder

        #endregion PlaceOrder

        #region ImpliedVolatility

        #endregion ImpliedVolatility
        #endregion Custom - Methods

    }
}
