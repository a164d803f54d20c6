/*
 * Shows a chart book's pages in a searchable list and switches the owning chart to the page the
 * user picks. Each handler reads the GraphContainer from DataContext and reaches the
 * GraphBaseContainer three Parent levels up; if either is missing, the handler does nothing.
 * Typing filters the list, and double-click or Enter share ChangeScreenForPage before
 * ResetChartBook runs. Loading and closing both call CloseChartBookPopup on the chart when the
 * base container has no ChartBookControl.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;


namespace Pelralix.TradeTiger.Chart
{
    public partial class ChartBookWindow : Window
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ChartBookWindow()
        {
            InitializeComponent();
            // Gives the list keyboard focus at once, so arrow keys and Enter reach it without a
            // click.
            System.Windows.Input.Keyboard.Focus(listScripNames);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            GraphContainer gc = (GraphContainer)this.DataContext;
            if (gc != null)
            {
                // The base container is three Parent levels above the chart; the cast gives null
                // when that ancestor is some other type.
                GraphBaseContainer gbc = gc.Parent.Parent.Parent as GraphBaseContainer;

                int cnt = 0;
                int leftGbc = 0;

                if (gbc != null)
                {
                    // Only the returned page list is used here; the two out values are set by the
                    // call but not read.
                    List<ChartPage> list = gbc.WindowLocationChartBook(gc, out cnt, out leftGbc);

                    this.listScripNames.ItemsSource = list;
                    // The list shows each page's ScripName and still holds the ChartPage objects,
                    // so the handlers can cast SelectedItem back to ChartPage.
                    this.listScripNames.DisplayMemberPath = "ScripName";
                    // The first page of the chart's own list is selected, which shows only if that
                    // same object is in the list just bound.
                    this.listScripNames.SelectedItem = gc.lstChartPage[0];

                    if (gbc.ChartBookControl == null)
                    {
                        gc.CloseChartBookPopup();
                    }

                    this.Title = ConstantStrings.ChartBookTitle + gc.TabToolTip + "]          [] " + gbc.ChartBookName;
                }

                // Positions the window against its parent chart, and runs even when no base
                // container was found.
                this.SetChartBookParentLocation(gc);
            }
        }

        /// <summary>
        /// Filter the name when key word (in sequence of characters) presses
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox1_TextChanged(object sender, TextChangedEventArgs e)
        {
            List<ChartPage> result = null;

            // Whitespace-only text counts as empty and brings back the full page list.
            if (this.textBox1.Text.Trim().Length > 0)
            {
                result = ScripForChartBook();

                if (result.Count > 0)
                {
                    // Clearing ItemsSource before binding the new list makes the list box rebuild
                    // its items each time.
                    this.listScripNames.ItemsSource = null;
                    this.listScripNames.ItemsSource = result;
                    this.listScripNames.SelectedItem = result[0];
                }
                else
                {
                    // With no matches the list is left empty and nothing is selected.
                    this.listScripNames.ItemsSource = null;
                }
            }
            else
            {
                this.listScripNames.ItemsSource = ((GraphContainer)this.DataContext).lstChartPage;
                this.listScripNames.SelectedItem = ((GraphContainer)this.DataContext).lstChartPage[0];
            }

            // A single remaining item is selected so Enter acts on it at once.
            if (this.listScripNames.Items.Count == 1)
            {
                this.listScripNames.SelectedIndex = 0;
            }
        }

        public List<ChartPage> ScripForChartBook()
        {
            // Matching uses the untrimmed text and string.Contains, which is case-sensitive: "INF"
            // matches "INFY" but not "infy". Matches are sorted by ScripName.
            return ((GraphContainer)this.DataContext).lstChartPage.Where(a => a.ScripName.Contains(this.textBox1.Text)).OrderBy(a => a.ScripName).ToList();
        }

        private void listScripNames_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            GraphContainer gc = this.DataContext as GraphContainer;
            if (gc == null)
            {
                return;
            }

            GraphBaseContainer gbc = gc.Parent.Parent.Parent as GraphBaseContainer;

            if (gbc == null)
            {
                return;
            }

            ListBox listbox = sender as ListBox;
            if (listbox == null)
            {
                return;
            }

            ChartPage ScriptDesc = listbox.SelectedItem as ChartPage;

            if (ScriptDesc == null)
            {
                return;
            }

            // Points the chart at the page and switches screens before the chart book is reset
            // with the double-click reason.
            ChangeScreenForPage(gc, gbc, ScriptDesc);

            gbc.ResetChartBook(true, ConstantStrings.Scripdoublecliked, false);

        }

        /// <summary>
        /// Points the chart at the chosen page and changes the screen by the chart's mode, as double-click and Enter do.
        /// </summary>
        private void ChangeScreenForPage(GraphContainer gc, GraphBaseContainer gbc, ChartPage ScriptDesc)
        {
            // The chart's key takes the chosen page's token and name before the page list is read
            // again.
            gc.GraphKey.Token = ScriptDesc.PageKey.Token;
            gc.GraphKey.ScripName = ScriptDesc.PageKey.ScripName;

            int cnt = 0;
            int leftGbc = 0;

            List<ChartPage> tempList = gbc.WindowLocationChartBook(gc, out cnt, out leftGbc);

            int indexForScreenName = 0;

            foreach (ChartPage cp in tempList)
            {
                // Pages are matched by the text form of their keys, not by reference.
                if (cp.PageKey.ToString().Equals(ScriptDesc.PageKey.ToString()))
                {
                    break;
                }

                indexForScreenName++;
            }


            // If no page matched, the index ends equal to Count and no screen change happens. With
            // three pages and a match on the second, the index is 1.
            if (indexForScreenName < tempList.Count())
            {
                // The chart mode picks the screen-change method; a mode in none of these three
                // groups changes no screen.
                if (gc.ChartMode == WinFormChartConstant.Mode.IgniteLevels
                        || gc.ChartMode == WinFormChartConstant.Mode.IgniteCalls
                        || gc.ChartMode == WinFormChartConstant.Mode.XLTCalls)
                {
                    gbc.ChangeScreenForScriptCode(indexForScreenName);
                }
                else if (gc.ChartMode == WinFormChartConstant.Mode.XLTOption)
                {
                    gbc.ChangeOptionScreenForScriptCode(indexForScreenName);
                }
                else if (gc.ChartMode == WinFormChartConstant.Mode.StockInvestor || gc.ChartMode == WinFormChartConstant.Mode.MyAnalysis)
                {
                    gbc.ChangeFundScreenForScriptCode(indexForScreenName);
                }


            }
        }

        /// <summary>
        /// PreviewKeyDown fires before the list box handles the key, so Escape and Enter work
        /// wherever focus is in the window.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {

            try
            {
                if (e.Key == System.Windows.Input.Key.Escape)
                {
                    Close();
                }
                else if (e.Key == System.Windows.Input.Key.Return)
                {
                    GraphContainer gc = this.DataContext as GraphContainer;
                    if (gc == null)
                    {
                        return;
                    }

                    GraphBaseContainer gbc = gc.Parent.Parent.Parent as GraphBaseContainer;

                    if (gbc == null)
                    {
                        return;
                    }

                    // Enter acts on the list's current selection, where double-click uses the
                    // sender's selection.
                    ChartPage ScriptDesc = this.listScripNames.SelectedItem as ChartPage;

                    if (ScriptDesc == null)
                    {
                        return;
                    }

                    ChangeScreenForPage(gc, gbc, ScriptDesc);
                    gbc.ResetChartBook(true, ConstantStrings.KeyPressAction, false);
                }

            }
            catch (Exception ex)
            {
                // Errors are sent to the support display with the full exception text and are not
                // rethrown.
                GeneralEvents.Reference.OnDisplayToSupport(this,
                  ConstantStrings.Window_PreviewKeyDown_Error + ex.ToString());
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            try
            {
                GraphContainer gc = this.DataContext as GraphContainer;
                if (gc == null)
                {
                    return;
                }

                GraphBaseContainer gbc = gc.Parent.Parent.Parent as GraphBaseContainer;

                if (gbc != null)
                {
                    // As on load, the chart closes its chart book popup when the base container
                    // has no ChartBookControl.
                    if (gbc.ChartBookControl == null)
                    {
                        gc.CloseChartBookPopup();
                    }
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnDisplayToSupport(this, ConstantStrings.Window_Closed_Error + ex.ToString());
            }
        }
    }
}
