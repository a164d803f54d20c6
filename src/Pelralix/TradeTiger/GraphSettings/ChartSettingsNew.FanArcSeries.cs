/*
 * Handles input on the chart settings window's drawing-tool pages: showing or hiding all tool menu
 * entries at once, setting line style and thickness for the free-hand, Fibonacci fan and Fibonacci
 * arc tools, and editing the numeric level lists for fan, arc and time series. The list editors
 * share the sqlMode field: choosing a list item sets "Update", while Add, Cancel and a finished OK
 * set "Add", and OK reads it to either replace the selected level or append one. Style and
 * thickness handlers first call ToolsLineStyledChanged or ToolLineThicknessChanged to mark the
 * changed tool, then store the value in shared temp fields.
 */
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using DevExpress.Xpf.Editors;
using System.Drawing.Drawing2D;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Indicators;
using System.Windows.Controls.Primitives;

using System.Drawing;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Interop;
using Pelralix.TradeTiger.Tools;

using Color = System.Windows.Media.Color;
using ContextMenu = System.Windows.Controls.ContextMenu;
using DrawingPoint = System.Drawing.Point;
using ListBoxItem = System.Windows.Controls.ListBoxItem;
using MenuItem = System.Windows.Controls.MenuItem;
using CheckBox = System.Windows.Controls.CheckBox;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
namespace Pelralix.TradeTiger.GraphSettings
{
    /// <summary>
    /// Interaction logic for ChartSettingsNew.xaml
    /// </summary>
    public partial class ChartSettingsNew : System.Windows.Window
    {

        /// <summary>
        /// CheckUncheck tool Menu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkAllToolMenus_Click(object sender, RoutedEventArgs e)
        {
            // Applies the master checkbox to every tool menu entry, then renumbers the entries so
            // that the visible ones get consecutive positions. Any exception goes to the shared
            // exception display rather than out of the click handler.
            try
            {
                // Convert.ToBoolean on a boxed null returns false, so an indeterminate master
                // checkbox hides every entry, exactly as unchecked does.
                foreach (ToolMenus toolLists in lstToolMenus) { toolLists.IsVisible = Convert.ToBoolean(chkAllToolMenus.IsChecked); }
                // VisibleIndex counts only visible entries, in list order, starting at 0. For
                // example, with three entries and the box checked they get 0, 1 and 2; unchecked,
                // all three get -1.
                int curToolMenuOrder = 0;
                foreach (ToolMenus toolLists in lstToolMenus)
                {
                    // The counter advances only on visible entries, so hidden entries never use up
                    // a position, and the visible positions stay gap-free even when visibility is
                    // mixed.
                    if (toolLists.IsVisible == true) { toolLists.VisibleIndex = curToolMenuOrder; curToolMenuOrder++; }
                    else { toolLists.VisibleIndex = -1; }
                }
                // Rebinding has to come after the loop so that the list picks up both the new
                // IsVisible values and the recomputed VisibleIndex values.
                BindToolMenus();
                // After a bulk change no single entry is left selected, and the menu OK and Cancel
                // buttons are disabled until a new per-entry edit enables them.
                dragableListToolMenus.SelectedIndex = -1;
                btnMenuOK.IsEnabled = false;
                btnMenuCancel.IsEnabled = false;
            }
            catch (Exception objException)
            {
                GeneralEvents.Reference.ShowException(this, objException.ToString());
            }
        }

        /// <summary>
        /// This Method is used to overcome the issue of check change
        /// in case of double space entry
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBox_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                // Only Space is intercepted; every other key keeps its normal behaviour on the
                // checkbox.
                if (e.Key == Key.Space)
                {
                    // The cast throws if this handler is attached to anything other than a
                    // checkbox; the catch below reports that case.
                    CheckBox objSender = (CheckBox)sender;
                    // Negating a nullable bool leaves null as null, so an indeterminate
                    // three-state box stays indeterminate on Space. Setting IsChecked from code
                    // raises Checked or Unchecked but not Click, so Click handlers such as the
                    // snap and show checkboxes on this page do not run for a Space toggle.
                    objSender.IsChecked = !objSender.IsChecked;
                    // Marking the key handled in the preview phase keeps it from reaching the
                    // checkbox's own keyboard handling, so the toggle above is the only change one
                    // press makes.
                    e.Handled = true;
                }
            }
            catch (Exception objException)
            {
                GeneralEvents.Reference.ShowException(this, "CheckBox_PreviewKeyDown" + objException);
            }
        }


        #region -- FreeHand --

        //-- FreeHand : Set line thickness

        /// <summary>
        /// FreeHand : Set line thickness
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void spFreeHandLineThickness_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            // The size flags are set before the parse, so a bad or null value still marks FreeHand
            // as the changed tool while tempThickness keeps its previous value.
            try
            {
                ToolLineThicknessChanged(ToolType.FreeHand);
                // float.Parse uses the current culture and throws on null or non-numeric text; the
                // catch reports the failure.
                tempThickness = float.Parse(e.NewValue.ToString());
            }
            catch (Exception objException)
            {
                GeneralEvents.Reference.ShowException(this, objException.ToString());
            }
        }

        /// <summary>
        /// FreeHand : left extended checked change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkFreeHandLineLeftExt_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// FreeHand : line style checked change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbFreeHandLineStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // v receives the style name that GetDashStyle turns into the style for the preview
            // tool objects. It stays empty for the Solid branch.
            string v = string.Empty;
            try
            {
                // Raises only the FreeHand style flag before the temp fields change, so code
                // reading the flags sees which tool the new style belongs to.
                ToolsLineStyledChanged(ToolType.FreeHand);
                {
                    // Indices 0 to 3 pick the four patterned styles. Index 4, any other index and
                    // -1 (nothing selected) all fall through to Solid.
                    switch (cmbFreeHandLineStyle.SelectedIndex)
                    {
                        case 0:
                            tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                            tempFreeHandLineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                            v = "Dash";
                            break;
                        case 1:
                            tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                            tempFreeHandLineStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                            v = "DashDot";
                            break;
                        case 2:
                            tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                            tempFreeHandLineStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                            v = "DashDotDot";
                            break;
                        case 3:
                            tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                            tempFreeHandLineStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                            v = "Dot";
                            break;
                        case 4:
                        default:
                            tempDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                            tempFreeHandLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                            break;
                    }
                    // The three preview objects are updated only when all of them exist and a
                    // style name was set; otherwise only the temp fields carry the choice.
                    if (fhTool != null)
                    {
                        if (fhToolBackground != null && fhToolForeground != null)
                        {
                            if (v.Length > 0)
                            {
                                fhTool.LineStyle = GetDashStyle(v);
                                fhToolBackground.LineStyle = GetDashStyle(v);
                                fhToolForeground.LineStyle = GetDashStyle(v);
                            }
                        }
                    }
                }
            }
            catch (Exception objException)
            {
                GeneralEvents.Reference.ShowException(this, objException.ToString());
            }
        }

        /// <summary>
        /// Data Window width key down Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtDataWindowWidth_PreviewKeyDown(object sender, KeyEventArgs e)
        {

            // Filters keystrokes for the data window width box before the text box handles them.
            try
            {
                // The numeric keypad decimal key returns early without being marked handled, so it
                // skips the shared key filter and goes on to the text box's default input
                // handling. The main-keyboard period is not matched here and goes through the
                // filter.
                if (e.Key == Key.Decimal)
                {

                    return;
                }
                // Every other key goes to the shared key filter, which receives the box itself and
                // the event.
                _KeyEvent.TBoxPreviewKeyDownHandler1(txtDataWindowWidth, e);
            }
            catch (Exception objException)
            {
                GeneralEvents.Reference.ShowException(this, objException.ToString());
            }
        }

        /// <summary>
        /// FreeHand : right extended checked change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkFreeHandLineRightExt_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// FreeHand : Set foreground opacity
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sldFHForegroundOpacity_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
        }

        /// <summary>
        /// FreeHand : Set background opacity
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sldFHBackgroundOpacity_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {

        }
        #endregion


        #region -- Fan Series --

        /// <summary>
        /// Selection change on Fan series
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvFanSeries_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Update mode is set before the added-items check, so even a change that only removes
            // a selection leaves the editor in Update mode for the next OK.
            sqlMode = "Update";
            string lstItem = string.Empty;
            try
            {
                // An event that only removes items has nothing to load, so the handler stops here
                // and the editor keeps its current text.
                if (((object[])e.AddedItems).Length == 0) { return; }
                // Only the first added item is used; with single selection there is at most one.
                string strItem = Convert.ToString(((object[])e.AddedItems)[0]);
                // For text of the form "label:value" the part after the first colon is kept, e.g.
                // "Level:0.618" gives "0.618". With more colons only the second piece is kept, so
                // "a:b:c" gives "b". Text without a colon, such as a plain number, is used whole.
                if (strItem.Contains(":")) { lstItem = strItem.Split(':')[1]; }
                else { lstItem = strItem; }
                if (lstItem != null)
                {
                    txtFanSeries.Text = lstItem;
                    spinnerEditFanSeries.Text = String.Format("{0:" + "0.00" + "}", lstItem);
                    spinnerEditFanSeries.Visibility = System.Windows.Visibility.Visible;
                    // Focus goes to the text box so that pressing Enter reaches
                    // txtFanSeries_PreviewKeyDown, which runs the OK handler.
                    txtFanSeries.Focus();
                }
            }
            catch (Exception objException)
            {
                // On any failure the editor is cleared and hidden, so no half-loaded value stays
                // ready for OK.
                GeneralEvents.Reference.ShowException(this, objException.ToString());
                txtFanSeries.Text = "";
                spinnerEditFanSeries.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Fan series insert Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddFanSeries_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Add mode makes the next OK append a level instead of overwriting the selected
                // one, even while a list item is still selected.
                seriesMode = "Add";
                sqlMode = "Add";
                // The empty text box means that OK in Add mode does nothing until the user types a
                // value, because the Add branch skips blank text.
                txtFanSeries.Text = "";
                spinnerEditFanSeries.Text = "0.00";
                spinnerEditFanSeries.Visibility = System.Windows.Visibility.Visible;
                txtFanSeries.Focus();
            }
            catch (Exception objException)
            {
                GeneralEvents.Reference.ShowException(this, objException.ToString());
            }
        }

        /// <summary>
        /// Fan series -> Snap to price check change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkFAnSnap2Price_Click(object sender, RoutedEventArgs e)
        {
            // The fan and arc pages write the same tempFibSnapToPrice field, so whichever checkbox
            // was clicked last sets the value.
            tempFibSnapToPrice = Convert.ToBoolean(chkFAnSnap2Price.IsChecked);
        }

        /// <summary>
        /// Fan series -> Show Price check change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkFAnShowPrice_Click(object sender, RoutedEventArgs e)
        {
            // Shared with chkArcShowPrice_Click: both write tempFibShowPrice.
            tempFibShowPrice = Convert.ToBoolean(chkFAnShowPrice.IsChecked);
        }

        /// <summary>
        /// Fan series -> Show Percent check change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkFanShowPercent_Click(object sender, RoutedEventArgs e)
        {
            // Shared with chkArcShowPercent_Click: both write tempFibShowPercent.
            tempFibShowPercent = Convert.ToBoolean(chkFanShowPercent.IsChecked);
        }

        /// <summary>
        /// Fan series Cancel Events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFanSeriesCancel_Click(object sender, RoutedEventArgs e)
        {
            // Abandons the edit without touching tempFibFanSeries. The list keeps its selection,
            // so clicking the same item again raises no SelectionChanged and does not re-enter
            // Update mode; choosing a different item does.
            try
            {
                txtFanSeries.Text = "";
                // Going back to Add mode means that a later OK cannot overwrite the still-selected
                // level.
                sqlMode = "Add";
                spinnerEditFanSeries.Visibility = System.Windows.Visibility.Collapsed;
            }
            catch (Exception objException)
            {
                GeneralEvents.Reference.ShowException(this, objException.ToString());
            }
        }

        /// <summary>
        /// Fan series OK Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFanSeriesOK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // In Update mode the list's current selection decides which level is replaced; in
                // Add mode the index is read but not used.
                int focusIndex = lvFanSeries.SelectedIndex;
                // Update mode comes from lvFanSeries_SelectionChanged. Add mode comes from Add,
                // Cancel or a finished OK.
                if (sqlMode == "Update")
                {
                    // With no selection, Update mode does nothing at all: the text stays, the
                    // spinner stays visible and the mode does not change.
                    if (focusIndex > -1)
                    {
                        // The new value is written only when ListBoxCheck returns false; true
                        // leads to the message below and keeps the list as it was. This branch
                        // parses without a blank check, so empty text throws and the catch reports
                        // it.
                        if (!ListBoxCheck(tempFibFanSeries, float.Parse(txtFanSeries.Text)))
                        {
                            // The new value replaces the selected one, and the Sort on the next
                            // line sets the final order.
                            tempFibFanSeries[focusIndex] = float.Parse(txtFanSeries.Text);
                            tempFibFanSeries.Sort();
                            // A plain list raises no change notifications, so the source is
                            // cleared and then set back to the same list to make the control
                            // re-read it. Assigning the same instance directly would not trigger a
                            // re-read.
                            lvFanSeries.ItemsSource = null;
                            lvFanSeries.Items.Refresh();
                            lvFanSeries.ItemsSource = tempFibFanSeries;
                            // The preview list shows the same list instance and needs the same
                            // null-then-reassign to show the change.
                            lvSeriesPreview.ItemsSource = null;
                            lvSeriesPreview.ItemsSource = tempFibFanSeries;
                        }
                        else
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Same value present in ListBox");
                        }
                        // Whether the value was stored or refused, the editor is cleared and
                        // hidden and the mode goes back to Add.
                        txtFanSeries.Text = "";
                        spinnerEditFanSeries.Text = "";
                        spinnerEditFanSeries.Visibility = System.Windows.Visibility.Collapsed;
                        sqlMode = "Add";
                    }
                }
                else if (sqlMode == "Add")
                {
                    // Blank or whitespace-only text is ignored: nothing changes and the editor
                    // stays open for input.
                    if (txtFanSeries.Text.Trim().Length != 0)
                    {
                        if (!ListBoxCheck(tempFibFanSeries, float.Parse(txtFanSeries.Text)))
                        {
                            tempFibFanSeries.Add(Convert.ToDouble(txtFanSeries.Text));
                            // Sorting after each append keeps the levels in ascending order. For
                            // example, adding 0.5 to [0.382, 0.618] gives [0.382, 0.5, 0.618].
                            tempFibFanSeries.Sort();
                            lvFanSeries.ItemsSource = null;
                            lvFanSeries.Items.Refresh();
                            lvFanSeries.ItemsSource = tempFibFanSeries;
                            lvSeriesPreview.ItemsSource = null;
                            lvSeriesPreview.ItemsSource = tempFibFanSeries;
                        }
                        else
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Same value present in ListBox");
                        }
                        txtFanSeries.Text = "";
                        spinnerEditFanSeries.Text = "";
                        spinnerEditFanSeries.Visibility = System.Windows.Visibility.Collapsed;
                        sqlMode = "Add";
                    }
                }
            }
            catch (Exception objException)
            {
                GeneralEvents.Reference.ShowException(this, objException.ToString());
            }
        }
        /// <summary>
        ///  Fan series Value Enter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtFanSeries_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Filters keys for the fan level box and turns Enter into an OK click.
            try
            {
                bool IsDotEnable = true;
                // Only one decimal point is allowed: once the text holds a period, for example
                // "0.5", the filter is told not to accept another one.
                if (txtFanSeries.Text.Contains("."))
                {
                    IsDotEnable = false;
                }
                // The filter sees every key, Enter included, before the Return check below.
                _KeyEvent.TBoxPreviewKeyDownHandlerForTextBox(txtFanSeries, e, IsDotEnable);
                if (e.Key == Key.Return)
                {
                    // The OK handler ignores its sender and event arguments, so passing null is
                    // enough. It then commits or refuses the value according to sqlMode.
                    btnFanSeriesOK_Click(null, null);
                    // Marking Enter handled keeps it from causing any further default action after
                    // the OK handler has run.
                    e.Handled = true;
                }


            }
            catch (Exception objException)
            {
                GeneralEvents.Reference.ShowException(this, objException.ToString());
            }
        }


        /// <summary>
        /// FanSeries : Line style changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbFanLineStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            string v = string.Empty;
            try
            {
                // Same pattern as the free-hand style handler, applied to the Fibonacci fan's temp
                // field and preview objects.
                ToolsLineStyledChanged(ToolType.FibonacciFan);
                {
                    // Indices 0 to 3 pick the patterned styles; index 4, any other index and -1
                    // all give Solid and leave v empty.
                    switch (cmbFanLineStyle.SelectedIndex)
                    {
                        case 0:
                            tempFibonacciFanLineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                            tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                            v = "Dash";
                            break;
                        case 1:
                            tempFibonacciFanLineStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                            tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                            v = "DashDot";
                            break;
                        case 2:
                            tempFibonacciFanLineStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                            tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                            v = "DashDotDot";
                            break;
                        case 3:
                            tempFibonacciFanLineStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                            tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                            v = "Dot";
                            break;
                        case 4:
                        default:
                            tempDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                            tempFibonacciFanLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                            break;
                    }
                    // The fan preview objects change only when all three exist and v names a
                    // style.
                    if (fanTool != null)
                    {
                        if (fanToolBackground != null && fanToolForeground != null)
                        {
                            if (v.Length > 0)
                            {
                                fanTool.LineStyle = GetDashStyle(v);
                                fanToolBackground.LineStyle = GetDashStyle(v);
                                fanToolForeground.LineStyle = GetDashStyle(v);
                            }
                        }
                    }
                }

            }
            catch (Exception objException)
            {
                GeneralEvents.Reference.ShowException(this, objException.ToString());
            }
        }


        /// <summary>
        /// FanSeries : Set line thickness
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void spinFanThickness_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {

            try
            {
                // The FibonacciFan size flag is raised before the parse, so it stays raised even
                // when the new value fails to parse.
                ToolLineThicknessChanged(ToolType.FibonacciFan);
                tempThickness = (float.Parse(e.NewValue.ToString()));

            }
            catch (Exception objException)
            {
                GeneralEvents.Reference.ShowException(this, objException.ToString());
            }
        }
        #endregion

        /// <summary>
        /// Delete Events for FibotFan
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDelFanSeries_Click(object sender, RoutedEventArgs e)
        {
            // With no selection the button does nothing and shows no message.
            if (lvFanSeries.SelectedItem != null)
            {
                try
                {
                    int focusIndex = lvFanSeries.SelectedIndex;
                    // At least two levels must remain. With three items, deleting one leaves two;
                    // with two, the deletion is refused and the message is shown.
                    if (lvFanSeries.Items.Count > 2)
                    {
                        // The list control and tempFibFanSeries share indices because the control
                        // is bound to that list.
                        tempFibFanSeries.RemoveAt(lvFanSeries.SelectedIndex);
                        // Clearing and reassigning ItemsSource makes both controls re-read the
                        // shortened list. It also clears the selection, so the selection step
                        // below raises SelectionChanged again.
                        lvFanSeries.ItemsSource = null;
                        lvFanSeries.ItemsSource = tempFibFanSeries;
                        lvSeriesPreview.ItemsSource = null;
                        lvSeriesPreview.ItemsSource = tempFibFanSeries;
                        txtFanSeries.Text = "";
                        lvFanSeries.Focus();
                    }
                    else { CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("A tool can't have less than two series"); }
                    // The selection moves to a neighbour of the deleted level. For example, in [a,
                    // b, c, d], deleting index 3 leaves three items and selects index 2, while
                    // deleting index 1 selects index 1, now c. The new selection raises
                    // lvFanSeries_SelectionChanged, which loads that level and sets Update mode.
                    if (focusIndex == lvFanSeries.Items.Count)
                    {
                        lvFanSeries.SelectedIndex = focusIndex - 1;
                    }
                    else { lvFanSeries.SelectedIndex = focusIndex; }
                }
                catch (Exception objException)
                {
                    GeneralEvents.Reference.ShowException(this, objException.ToString());
                }
            }
        }

        #region -- Arc Series --

        /// <summary>
        /// Selection change on Arc series
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvArcSeries_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Mirrors lvFanSeries_SelectionChanged for the arc list: Update mode is set before the
            // added-items check, so a removal-only change still leaves Update mode.
            sqlMode = "Update";
            string lstItem = string.Empty;
            try
            {
                // A change that only removes a selection returns here and leaves the arc editor's
                // text unchanged.
                if (((object[])e.AddedItems).Length == 0) { return; }
                string strItem = Convert.ToString(((object[])e.AddedItems)[0]);
                // "label:value" text keeps only the part after the first colon, e.g. "Arc:1.618"
                // gives "1.618"; text without a colon is used whole.
                if (strItem.Contains(":")) { lstItem = strItem.Split(':')[1]; }
                else { lstItem = strItem; }
                if (lstItem != null)
                {
                    txtArcSeries.Text = lstItem;
                    spinnerEditArcSeries.Text = String.Format("{0:" + "0.00" + "}", lstItem);
                    spinnerEditArcSeries.Visibility = System.Windows.Visibility.Visible;
                    // Focus in the text box lets Enter reach txtArcSeries_PreviewKeyDown and
                    // commit through the arc OK handler.
                    txtArcSeries.Focus();
                }
            }
            catch (Exception objException)
            {
                // A failure clears and hides the arc editor so no partly loaded value is left
                // ready for OK.
                GeneralEvents.Reference.ShowException(this, objException.ToString());
                txtArcSeries.Text = "";
                spinnerEditArcSeries.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Arc series insert Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddArcSeries_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Add mode makes the next arc OK append instead of replacing the selected level.
                seriesMode = "Add";
                sqlMode = "Add";
                txtArcSeries.Text = "";
                spinnerEditArcSeries.Text = "0.00";
                spinnerEditArcSeries.Visibility = System.Windows.Visibility.Visible;
                txtArcSeries.Focus();
            }
            catch (Exception objException)
            {
                GeneralEvents.Reference.ShowException(this, objException.ToString());
            }
        }


        /// <summary>
        ///Arc series -> Snap to price check change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkArcSnap2Price_Click(object sender, RoutedEventArgs e)
        {
            // Writes the same tempFibSnapToPrice field as the fan page's checkbox.
            tempFibSnapToPrice = Convert.ToBoolean(chkArcSnap2Price.IsChecked);
        }

        /// <summary>
        /// Arc series -> Show Price check change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkArcShowPrice_Click(object sender, RoutedEventArgs e)
        {
            // Writes the same tempFibShowPrice field as the fan page's checkbox.
            tempFibShowPrice = Convert.ToBoolean(chkArcShowPrice.IsChecked);
        }

        /// <summary>
        /// Arc series -> Show Percent check change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkArcShowPercent_Click(object sender, RoutedEventArgs e)
        {
            // Writes the same tempFibShowPercent field as the fan page's checkbox.
            tempFibShowPercent = Convert.ToBoolean(chkArcShowPercent.IsChecked);
        }

        /// <summary>
        /// Arc series Cancel Events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnArcSeriesCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Leaves tempFibArcSeries untouched and the list selection in place; only the
                // editor and the mode are reset.
                txtArcSeries.Text = "";
                sqlMode = "Add";
                spinnerEditArcSeries.Visibility = System.Windows.Visibility.Collapsed;
            }
            catch (Exception objException)
            {
                GeneralEvents.Reference.ShowException(this, objException.ToString());
            }
        }

        /// <summary>
        /// Arc series OK Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnArcSeriesOK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The selected arc level is the one replaced in Update mode.
                int focusIndex = lvArcSeries.SelectedIndex;
                if (sqlMode == "Update")
                {
                    // With no selected level, Update mode leaves everything as it is, the open
                    // editor included.
                    if (focusIndex > -1)
                    {
                        // The new value is stored only when ListBoxCheck returns false. Empty text
                        // makes float.Parse throw, and the catch reports it.
                        if (!ListBoxCheck(tempFibArcSeries, float.Parse(txtArcSeries.Text)))
                        {
                            // The selected level is overwritten in place; the Sort on the next
                            // line then moves it to its ascending position. For example, replacing
                            // 0.5 in [0.382, 0.5, 0.618] with 0.7 ends as [0.382, 0.618, 0.7].
                            tempFibArcSeries[focusIndex] = float.Parse(txtArcSeries.Text);
                            tempFibArcSeries.Sort();
                            // Clearing and then reassigning the same list instance makes the arc
                            // list and the preview list re-read the changed contents.
                            lvArcSeries.ItemsSource = null;
                            lvArcSeries.Items.Refresh();
                            lvArcSeries.ItemsSource = tempFibArcSeries;
                            lvSeriesPreview.ItemsSource = null;
                            lvSeriesPreview.ItemsSource = tempFibArcSeries;
                        }
                        else
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Same value present in ListBox");
                        }
                        // Stored or refused, the arc editor closes and Add mode returns.
                        txtArcSeries.Text = "";
                        spinnerEditArcSeries.Text = "";
                        spinnerEditArcSeries.Visibility = System.Windows.Visibility.Collapsed;
                        sqlMode = "Add";
                    }
                }
                else if (sqlMode == "Add")
                {
                    // Blank text in Add mode is ignored and the editor stays open.
                    if (txtArcSeries.Text.Trim().Length != 0)
                    {
                        if (!ListBoxCheck(tempFibArcSeries, float.Parse(txtArcSeries.Text)))
                        {
                            tempFibArcSeries.Add(Convert.ToDouble(txtArcSeries.Text));
                            // Sorting keeps the arc levels ascending after each append.
                            tempFibArcSeries.Sort();
                            lvArcSeries.ItemsSource = null;
                            lvArcSeries.Items.Refresh();
                            lvArcSeries.ItemsSource = tempFibArcSeries;
                            lvSeriesPreview.ItemsSource = null;
                            lvSeriesPreview.ItemsSource = tempFibArcSeries;
                        }
                        else
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Same value present in ListBox");
                        }
                        // The same reset as in Update mode, so every committed or refused entry
                        // leaves the editor closed and in Add mode.
                        txtArcSeries.Text = "";
                        spinnerEditArcSeries.Text = "";
                        spinnerEditArcSeries.Visibility = System.Windows.Visibility.Collapsed;
                        sqlMode = "Add";
                    }
                }
            }
            catch (Exception objException)
            {
                GeneralEvents.Reference.ShowException(this, objException.ToString());
            }
        }



        /// <summary>
        ///  Arc series Value Enter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtArcSeries_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Filters keys for the arc level box and turns Enter into an arc OK click.
            try
            {
                bool IsDotEnable = true;
                // A second decimal point is refused once the text already holds one.
                if (txtArcSeries.Text.Contains("."))
                {
                    IsDotEnable = false;
                }
                _KeyEvent.TBoxPreviewKeyDownHandlerForTextBox(txtArcSeries, e, IsDotEnable);
                if (e.Key == Key.Return)
                {
                    // The OK handler does not use its sender or arguments, so null is passed for
                    // both.
                    btnArcSeriesOK_Click(null, null);
                    // Handling Enter here keeps it from causing any further default action.
                    e.Handled = true;
                }
            }
            catch (Exception objException)
            {
                GeneralEvents.Reference.ShowException(this, objException.ToString());
            }
        }

        #endregion



        /// <summary>
        /// Tools : Lines style changed event
        /// </summary>
        /// <param name="toolType"></param>
        private void ToolsLineStyledChanged(ToolType toolType)
        {
            // Records which tool a line-style change belongs to. Every style flag is cleared
            // first, then at most one is raised, so no earlier tool's flag survives.
            try
            {
                FibonacciArcFlag = false;
                ArrowToolFlag = false;
                EllipseFlag = false;
                RectangleFlag = false;
                TrendLinesFlag = false;
                RayToolFlag = false;
                GannFanFlag = false;
                GannSupportFlag = false;
                GannResistanceFlag = false;
                ParallelChannelFlag = false;
                EnvelopeToolFlag = false;
                FibonacciFanFlag = false;
                TwoPointCircleFlag = false;
                FibonacciTimeFlag = false;
                GannBoxFlag = false;
                DrawLineFlag = false;
                FreeHandFlag = false;
                // ToolType.None, like any value without a case here, leaves every style flag
                // false.
                switch (toolType)
                {
                    case ToolType.GannSupport:
                        GannSupportFlag = true;
                        break;
                    case ToolType.EnvelopeTool:
                        EnvelopeToolFlag = true;
                        break;
                    case ToolType.FibonacciArc:
                        FibonacciArcFlag = true;
                        break;
                    case ToolType.FibonacciFan:
                        FibonacciFanFlag = true;
                        break;
                    case ToolType.GannBox:
                        GannBoxFlag = true;
                        break;
                    case ToolType.ArrowTool:
                        ArrowToolFlag = true;
                        break;
                    case ToolType.FreeHand:
                        FreeHandFlag = true;
                        break;
                    case ToolType.GannFan:
                        GannFanFlag = true;
                        break;
                    case ToolType.Ellipse:
                        EllipseFlag = true;
                        break;
                    case ToolType.FibonacciTime:
                        FibonacciTimeFlag = true;
                        break;
                    case ToolType.DrawLine:
                        DrawLineFlag = true;
                        break;
                    case ToolType.RayTool:
                        RayToolFlag = true;
                        break;
                    case ToolType.TwoPointCircle:
                        TwoPointCircleFlag = true;
                        break;
                    case ToolType.GannResistance:
                        GannResistanceFlag = true;
                        break;
                    case ToolType.ParallelChannel:
                        ParallelChannelFlag = true;
                        break;
                    case ToolType.TrendLines:
                        TrendLinesFlag = true;
                        break;
                    case ToolType.Rectangle:
                        RectangleFlag = true;
                        break;
                    case ToolType.None:
                        break;
                }

            }
            catch (Exception objException)
            {
                GeneralEvents.Reference.ShowException(this, objException.ToString());
            }


        }

        /// <summary>
        /// tools : Line Thickness Changed
        /// </summary>
        /// <param name="toolType"></param>
        private void ToolLineThicknessChanged(ToolType toolType)
        {
            // Records which tool a thickness change belongs to, the same way
            // ToolsLineStyledChanged does for styles: all size flags are cleared first, then at
            // most one is raised.
            try
            {
                FibonacciArcSizeFlag = false;
                ArrowToolSizeFlag = false;
                EllipseSizeFlag = false;
                RectangleSizeFlag = false;
                RayToolSizeFlag = false;
                TrendLinesSizeFlag = false;
                GannFanSizeFlag = false;
                GannSupportSizeFlag = false;
                GannResistanceSizeFlag = false;
                ParallelChannelSizeFlag = false;
                EnvelopeToolSizeFlag = false;
                TwoPointCircleSizeFlag = false;
                FreeHandSizeFlag = false;
                FibonacciTimeSizeFlag = false;
                FibonacciFanSizeFlag = false;
                GannBoxSizeFlag = false;
                DrawLineSizeFlag = false;
                // ToolType values without a case here, None among them, leave every size flag
                // false.
                switch (toolType)
                {
                    case ToolType.FibonacciArc:
                        FibonacciArcSizeFlag = true;
                        break;
                    case ToolType.FibonacciFan:
                        FibonacciFanSizeFlag = true;
                        break;
                    case ToolType.GannBox:
                        GannBoxSizeFlag = true;
                        break;
                    case ToolType.ArrowTool:
                        ArrowToolSizeFlag = true;
                        break;
                    case ToolType.FreeHand:
                        FreeHandSizeFlag = true;
                        break;
                    case ToolType.GannFan:
                        GannFanSizeFlag = true;
                        break;
                    case ToolType.Ellipse:
                        EllipseSizeFlag = true;
                        break;
                    case ToolType.FibonacciTime:
                        FibonacciTimeSizeFlag = true;
                        break;
                    case ToolType.DrawLine:
                        DrawLineSizeFlag = true;
                        break;
                    case ToolType.RayTool:
                        RayToolSizeFlag = true;
                        break;
                    case ToolType.TwoPointCircle:
                        TwoPointCircleSizeFlag = true;
                        break;
                    case ToolType.GannResistance:
                        GannResistanceSizeFlag = true;
                        break;
                    case ToolType.ParallelChannel:
                        ParallelChannelSizeFlag = true;
                        break;
                    case ToolType.TrendLines:
                        TrendLinesSizeFlag = true;
                        break;
                    case ToolType.Rectangle:
                        RectangleSizeFlag = true;
                        break;
                    case ToolType.None:
                        break;
                }

            }
            catch (Exception objException)
            {
                GeneralEvents.Reference.ShowException(this, objException.ToString());
            }
        }






        /// <summary>
        /// Arc : line style changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbArcLineStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            // Sets the Fibonacci arc style in the temp fields only; this handler updates no
            // preview tool objects.
            string v = string.Empty;
            try
            {
                // Raises only the FibonacciArc style flag so that readers of the flags know the
                // new style belongs to the arc tool.
                ToolsLineStyledChanged(ToolType.FibonacciArc);
                {
                    // Indices 0 to 3 pick the patterned styles, while index 4, -1 and any other
                    // index give Solid.
                    switch (cmbArcLineStyle.SelectedIndex)
                    {
                        case 0:
                            tempFibonacciArcLineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                            tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                            break;
                        case 1:
                            tempFibonacciArcLineStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                            tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                            break;
                        case 2:
                            tempFibonacciArcLineStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                            tempDashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                            break;
                        case 3:
                            tempFibonacciArcLineStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                            tempDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                            break;
                        case 4:
                        default:
                            tempDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                            tempFibonacciArcLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                            break;
                    }
                }

            }
            catch (Exception objException)
            {
                GeneralEvents.Reference.ShowException(this, objException.ToString());
            }
        }

        /// <summary>
        /// Arc : Set line thickness
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void spinArcThickness_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            try
            {
                // The FibonacciArc size flag is raised before the parse, so it stays raised when
                // the value fails to parse.
                ToolLineThicknessChanged(ToolType.FibonacciArc);
                // The parse uses the current culture; null or non-numeric values throw and the
                // catch reports them.
                tempThickness = (float.Parse(e.NewValue.ToString()));

            }
            catch (Exception objException)
            {
                GeneralEvents.Reference.ShowException(this, objException.ToString());
            }
        }



        /// <summary>
        /// Delete Event for ArcSeries
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDelArcSeries_Click(object sender, RoutedEventArgs e)
        {
            // With no arc level selected the button does nothing.
            if (lvArcSeries.SelectedItem != null)
            {
                try
                {
                    int focusIndex = lvArcSeries.SelectedIndex;
                    // At least two arc levels must remain; a deletion that would leave fewer is
                    // refused with a message.
                    if (lvArcSeries.Items.Count > 2)
                    {
                        tempFibArcSeries.RemoveAt(lvArcSeries.SelectedIndex);
                        // Rebinding both controls makes them show the shortened list, and the
                        // cleared selection lets the selection step below raise SelectionChanged.
                        lvArcSeries.ItemsSource = null;
                        lvArcSeries.ItemsSource = tempFibArcSeries;
                        lvSeriesPreview.ItemsSource = null;
                        lvSeriesPreview.ItemsSource = tempFibArcSeries;
                        txtArcSeries.Text = "";
                        lvArcSeries.Focus();
                    }
                    else { CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("A tool can't have less than two series"); }
                    // The same neighbour selection as for the fan list: deleting the last item
                    // selects the new last item, and any other deletion selects the item that
                    // moved into the freed index. That selection runs lvArcSeries_SelectionChanged
                    // and enters Update mode.
                    if (focusIndex == lvArcSeries.Items.Count)
                    {
                        lvArcSeries.SelectedIndex = focusIndex - 1;
                    }
                    else { lvArcSeries.SelectedIndex = focusIndex; }
                }
                catch (Exception objException)
                {
                    GeneralEvents.Reference.ShowException(this, objException.ToString());
                }
            }
        }
        #region -- Time Series --
        /// <summary>
        /// Selection change on Time series
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvTimeSeries_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Mirrors the fan and arc selection handlers for the time list: Update mode is set
            // even when the change only removes a selection.
            sqlMode = "Update";
            string lstItem = string.Empty;
            try
            {
                // A change that only removes items returns here, leaving the time editor as it
                // was.
                if (((object[])e.AddedItems).Length == 0) { return; }
                string strItem = Convert.ToString(((object[])e.AddedItems)[0]);
                // "label:value" text keeps only the piece after the first colon; text without a
                // colon is used whole.
                if (strItem.Contains(":")) { lstItem = strItem.Split(':')[1]; }
                else { lstItem = strItem; }
                if (lstItem != null)
                {
                    txtTimeSeries.Text = lstItem;
                    spinnerEditTimeSeries.Text = String.Format("{0:" + "0.00" + "}", lstItem);
                    spinnerEditTimeSeries.Visibility = System.Windows.Visibility.Visible;
                    // The time level box receives focus, ready for editing the loaded value.
                    txtTimeSeries.Focus();
                }
            }
            catch (Exception objException)
            {
                // A failure clears and hides the time editor.
                GeneralEvents.Reference.ShowException(this, objException.ToString());
                txtTimeSeries.Text = "";
                spinnerEditTimeSeries.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
        #endregion
    }
}
