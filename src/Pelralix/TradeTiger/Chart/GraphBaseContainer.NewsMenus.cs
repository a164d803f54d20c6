/*
 * Handles menu actions on the chart control: loading a chart book for one news type, filling the
 * chart book from market watch or scanner selections, switching to stock investor mode, and
 * refreshing the chart-type icons. Each news handler casts the clicked menu item and copies its
 * text into aoj. It then loads the book for one Constants.NewsTypes value and raises the
 * book-changed and pages-changed notifications, in that order. The chart book fillers rebuild the
 * owning GraphContainer's lstChartPage from the caller's list, find the page for the container's
 * current scrip, and then show a page. Every method catches any exception and writes it to the
 * GeneralEvents log instead of rethrowing, so a failure keeps whatever state was set before it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Research;
using System.Windows.Data;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphBaseContainer : System.Windows.Forms.UserControl, IDisposable
    {

        /// <summary>
        /// Loads the chart book for the NEWS type. The sender must be a ToolStripMenuItem; any
        /// other sender makes the cast throw, which is caught and logged before anything has
        /// changed.
        /// </summary>
        private void NewsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var tsmi = (ToolStripMenuItem)sender;
                // The clicked item's caption becomes aoj's text, and OnChartBookChanged below
                // reads aoj's text back as the book name, so this assignment must come before that
                // call.
                this.aoj.Text = tsmi.Text;
                this.LoadNewsChartBook(tsmi, Constants.NewsTypes.NEWS);
                // The notifications run only after LoadNewsChartBook returns, so listeners get the
                // book name and anz.lstChartPage as they stand after loading; if loading throws,
                // neither notification is raised.
                this.OnChartBookChanged(this.aoj.Text);
                // Reads the existing anz field as it is; unlike the linked-orders handler, this
                // handler does not first reassign anz from GetGraphContainer.
                this.OnChartPagesChanged(this.anz.lstChartPage);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog(this, ("Error while loading whole News::") + (exception.ToString()));
            }
        }

        /// <summary>
        /// Same sequence as the news handler, with BLOCKDEALS as the news type; only the type
        /// passed and the log text differ.
        /// </summary>
        private void BlockDealsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var tsmi = (ToolStripMenuItem)sender;
                this.aoj.Text = tsmi.Text;
                this.LoadNewsChartBook(tsmi, Constants.NewsTypes.BLOCKDEALS);
                this.OnChartBookChanged(this.aoj.Text);
                this.OnChartPagesChanged(this.anz.lstChartPage);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog(this, ("Error while loading whole Block Deal::") + (exception.ToString()));
            }
        }

        /// <summary>
        /// Same sequence as the news handler, with BONUS as the news type.
        /// </summary>
        private void BonusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var tsmi = (ToolStripMenuItem)sender;
                this.aoj.Text = tsmi.Text;
                this.LoadNewsChartBook(tsmi, Constants.NewsTypes.BONUS);
                this.OnChartBookChanged(this.aoj.Text);
                this.OnChartPagesChanged(this.anz.lstChartPage);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog(this, ("Error while loading all Bonus::") + (exception.ToString()));
            }
        }

        /// <summary>
        /// Same sequence as the news handler, with DIVIDEND as the news type.
        /// </summary>
        private void DividendToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var tsmi = (ToolStripMenuItem)sender;
                this.aoj.Text = tsmi.Text;
                this.LoadNewsChartBook(tsmi, Constants.NewsTypes.DIVIDEND);
                this.OnChartBookChanged(this.aoj.Text);
                this.OnChartPagesChanged(this.anz.lstChartPage);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog(this, ("Error while loading all Dividend::") + (exception.ToString()));
            }
        }

        /// <summary>
        /// Same sequence as the news handler, with RESULT as the news type.
        /// </summary>
        private void ResultsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var tsmi = (ToolStripMenuItem)sender;
                this.aoj.Text = tsmi.Text;
                this.LoadNewsChartBook(tsmi, Constants.NewsTypes.RESULT);
                this.OnChartBookChanged(this.aoj.Text);
                this.OnChartPagesChanged(this.anz.lstChartPage);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog(this, ("Error while loading all Results::" + exception.ToString()));
            }
        }

        /// <summary>
        /// Asks the user to confirm deleting the preview of the selected news or event, naming its
        /// Interval and NewsDate in the prompt text.
        /// </summary>
        public void tsBack_Click(object sender, EventArgs e)
        {
            try
            {
                // If this value is null, reading Interval on the next line throws and the
                // exception is logged, so no prompt appears.
                ChartNewsAndEvents chartNewsAndEvents = this.GetSelectedNewsAndEvent();
                CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show("Would you like to Delete preview of " + chartNewsAndEvents.Interval + " on " + chartNewsAndEvents.NewsDate);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog(this, ("Error while delete proview." + exception.ToString()));
            }
        }

        public void EnableDisableBackButton(bool IsFromNews)
        {
        }

        /// <summary>
        /// Opens the linked orders dialog on the owning graph container, passing this control as
        /// the first argument and null as the second.
        /// </summary>
        private void LinkedOrdersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Reassigns the shared anz field, which the news handlers above read later. A null
                // container skips the dialog without error, while a container of another type
                // makes the cast throw, and that is logged.
                anz = (GraphContainer)this.GetGraphContainer();
                if (anz != null)
                {
                    anz.ShowLinkedOrdersDialog(this, null);
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog(this, ("Error while loading all Results::" + exception.ToString()));
            }
        }

        /// <summary>
        /// Replaces the container's chart pages with one page per market watch tick and names the
        /// book ChartBookName. An empty list leaves lstChartPage empty, and the search below then
        /// yields index 0.
        /// </summary>
        public void SetChartBookForContextMenuOfMW(List<Tick> lst, string ChartBookName)
        {
            try
            {
                GraphContainer cont = (GraphContainer)this.GetGraphContainer();
                this.aoj.Text = ChartBookName;
                // Clearing first means the book holds only the ticks passed in, with no pages
                // carried over from an earlier book.
                cont.lstChartPage.Clear();

                foreach (Tick ti in lst)
                {
                    string scrip = ti.ScripCode;
                    string companyname = ti.CompanyName;

                    // Each new key takes company and scrip from the tick. It copies duration,
                    // frequency, time frame, data type and date range from the container's current
                    // key, so every page gets the chart settings already in use.
                    var key = new GraphKey();
                    key.CompanyName = companyname;
                    key.ScripCode = scrip;
                    key.Duration = cont.GraphKey.Duration;
                    key.Frequency = cont.GraphKey.Frequency;
                    key.TimeFrame = cont.GraphKey.TimeFrame;
                    key.DataType = cont.GraphKey.DataType;
                    key.StartDate = cont.GraphKey.StartDate;
                    key.EndDate = cont.GraphKey.EndDate;

                    // The trade symbol comes from the tick and is handed to the ChartPage
                    // constructor; it is not set on the key here.
                    cont.lstChartPage.Add(new ChartPage(key, ti.TradeSymbol, false, 0));
                }

                // Finds the position of the first page whose scrip code and trade symbol both
                // equal the container's current key. For example, with ticks A, B, C and the chart
                // showing B, the loop breaks at index 1. With no match the loop runs to the end
                // and index equals the page count, 3 in that example.
                int index = 0;
                foreach (ChartPage u in cont.lstChartPage)
                {
                    if (u.PageKey.ScripCode == cont.GraphKey.ScripCode && u.PageKey.TradeSymbol == cont.GraphKey.TradeSymbol)
                        break;
                    index++;
                }

                this.SetCurrentPage(index);
                this.ShowChartPage(true, null, false);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog(this, "Error while putting market watch items in Chartbook." + exception.ToString());
            }
        }

        /// <summary>
        /// Works the same way as SetChartBookForContextMenuOfMW but builds the pages from scanner
        /// MarketWatchItem entries; in this signature the book name comes before the list.
        /// </summary>
        public void SetChartBookForContextMenuOfScanner(string ChartBookName, List<MarketWatchItem> lstm)
        {
            try
            {
                GraphContainer cont = (GraphContainer)this.GetGraphContainer();
                this.aoj.Text = ChartBookName;
                cont.lstChartPage.Clear();

                foreach (MarketWatchItem ti in lstm)
                {
                    string scrip = ti.ScripCode;
                    string companyname = ti.CompanyName;

                    // The key fields are filled exactly as in the market watch version, so both
                    // entry points produce pages with the same chart settings.
                    var key = new GraphKey();
                    key.CompanyName = companyname;
                    key.ScripCode = scrip;
                    key.Duration = cont.GraphKey.Duration;
                    key.Frequency = cont.GraphKey.Frequency;
                    key.TimeFrame = cont.GraphKey.TimeFrame;
                    key.DataType = cont.GraphKey.DataType;
                    key.StartDate = cont.GraphKey.StartDate;
                    key.EndDate = cont.GraphKey.EndDate;

                    cont.lstChartPage.Add(new ChartPage(key, ti.TradeSymbol, false, 0));
                }

                // Same search as the market watch version. Because lstChartPage was just rebuilt
                // from exactly the items in lstm, a scrip missing from lstm leaves index equal to
                // lstm.Count.
                int index = 0;
                foreach (ChartPage u in cont.lstChartPage)
                {
                    if (u.PageKey.ScripCode == cont.GraphKey.ScripCode && u.PageKey.TradeSymbol == cont.GraphKey.TradeSymbol)
                        break;
                    index++;
                }

                this.SetCurrentPage(index);
                this.ShowChartPage(true, null, false);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog(this, "Error while putting market watch items in Chartbook." + exception.ToString());
            }
        }

        /// <summary>
        /// Switches the chart to stock investor mode and moves to the current scrip's page in
        /// lstStockInvestorChartPage, a list separate from the chart book's lstChartPage.
        /// </summary>
        public void SetStockInvestorMode()
        {
            try
            {
                // All mode items are unchecked before the stock investor item is checked, so that
                // item is the only one left checked; this happens even when no container is found.
                this.UncheckModeMenuItems();
                GraphContainer cont = (GraphContainer)this.GetGraphContainer();
                stockInvestorToolStripMenuItem.Checked = true;
                // Without a container, the menu check is the only change, and the mode, labels and
                // page stay as they were.
                if (cont != null)
                {
                    cont.IsStockInvestorMode = true;
                    this.SetCurrentMode(WinFormChartConstant.Mode.StockInvestor);
                    tsCurrentMode.Text = stockInvestorToolStripMenuItem.Text;
                    // The same caption is written to the tsCurrentMode label and to the
                    // container's CurrentModeText.
                    cont.CurrentModeText = stockInvestorToolStripMenuItem.Text;
                    // Unlike the chart book fillers, this method calls SetCurrentPage only on a
                    // match. If the current scrip and trade symbol are not in the stock investor
                    // list, the current page stays as it was. A match at the third entry gives
                    // index 2.
                    int index = 0;
                    foreach (ChartPage u in cont.lstStockInvestorChartPage)
                    {
                        if (u.PageKey.ScripCode == cont.GraphKey.ScripCode)
                        {
                            if (u.PageKey.TradeSymbol == cont.GraphKey.TradeSymbol)
                            {
                                this.SetCurrentPage(index);
                                break;
                            }
                        }
                        index++;
                    }

                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog(this, ("Error while loading all Results::" + exception.ToString()));
            }
        }

        /// <summary>
        /// Marks the icon of the container's current chart type as selected and resets the other
        /// five to their plain images. It does this in three places: the main toolbar buttons,
        /// their submenu items, and the container's mnuGraph context menu items.
        /// </summary>
        public void SyncChartTypeIcon()
        {
            try
            {
                GraphContainer agr = (GraphContainer)this.GetGraphContainer();
                // Each case assigns all eighteen images, so a switch from any listed type to any
                // other leaves exactly one selected image in each place. A ChartType value with no
                // case here leaves every icon unchanged. A null container throws here, and that is
                // logged.
                switch (agr.ChartType)
                {
                    case WinFormChartConstant.ChartType.Line:
                        tsLineMain.Image = GlobalConstants.LineSelectedImage;
                        lineToolStripMenuItemSub.Image = GlobalConstants.LineSelectedImage;
                        tsBarMain.Image = GlobalConstants.BarImage;
                        barToolStripMenuItemSub.Image = GlobalConstants.BarImage;
                        tsCandleStickMain.Image = GlobalConstants.CandleImage;
                        candleStickToolStripMenuItemSub.Image = GlobalConstants.CandleImage;
                        tsRenkoMain.Image = GlobalConstants.RenkoImage;
                        renkoToolStripMenuItemSub.Image = GlobalConstants.RenkoImage;

                        tsHeikinAshiMain.Image = GlobalConstants.HeikinAshiImage;
                        heikinAshiToolStripMenuItemSub.Image = GlobalConstants.HeikinAshiImage;

                        tsEnhancedCandleStickMain.Image = GlobalConstants.EnhancedCandleImage;
                        enhancedCandleStickChartToolStripMenuItemSub.Image = GlobalConstants.EnhancedCandleImage;

                        // The container's context menu items get the same images as the toolbar,
                        // so both show the same selection.
                        agr.mnuGraph_Line.Image = GlobalConstants.LineSelectedImage;
                        agr.mnuGraph_Bar.Image = GlobalConstants.BarImage;
                        agr.mnuGraph_CandleStick.Image = GlobalConstants.CandleImage;
                        agr.mnuGraph_Renko.Image = GlobalConstants.RenkoImage;
                        agr.mnuGraph_HeikinAshi.Image = GlobalConstants.HeikinAshiImage;
                        agr.mnuGraph_EnhancedCandleStick.Image = GlobalConstants.EnhancedCandleImage;
                        break;
                    // Bar case: in each of the three places, only the bar images take the selected
                    // variant.
                    case WinFormChartConstant.ChartType.Bar:
                        tsLineMain.Image = GlobalConstants.LineImage;
                        lineToolStripMenuItemSub.Image = GlobalConstants.LineImage;
                        tsBarMain.Image = GlobalConstants.BarSelectedImage;
                        barToolStripMenuItemSub.Image = GlobalConstants.BarSelectedImage;
                        tsCandleStickMain.Image = GlobalConstants.CandleImage;
                        candleStickToolStripMenuItemSub.Image = GlobalConstants.CandleImage;
                        tsRenkoMain.Image = GlobalConstants.RenkoImage;
                        renkoToolStripMenuItemSub.Image = GlobalConstants.RenkoImage;

                        tsHeikinAshiMain.Image = GlobalConstants.HeikinAshiImage;
                        heikinAshiToolStripMenuItemSub.Image = GlobalConstants.HeikinAshiImage;

                        tsEnhancedCandleStickMain.Image = GlobalConstants.EnhancedCandleImage;
                        enhancedCandleStickChartToolStripMenuItemSub.Image = GlobalConstants.EnhancedCandleImage;

                        agr.mnuGraph_Line.Image = GlobalConstants.LineImage;
                        agr.mnuGraph_Bar.Image = GlobalConstants.BarSelectedImage;
                        agr.mnuGraph_CandleStick.Image = GlobalConstants.CandleImage;
                        agr.mnuGraph_Renko.Image = GlobalConstants.RenkoImage;
                        agr.mnuGraph_HeikinAshi.Image = GlobalConstants.HeikinAshiImage;
                        agr.mnuGraph_EnhancedCandleStick.Image = GlobalConstants.EnhancedCandleImage;
                        break;
                    case WinFormChartConstant.ChartType.Candle:
                        tsLineMain.Image = GlobalConstants.LineImage;
                        lineToolStripMenuItemSub.Image = GlobalConstants.LineImage;
                        tsBarMain.Image = GlobalConstants.BarImage;
                        barToolStripMenuItemSub.Image = GlobalConstants.BarImage;
                        tsCandleStickMain.Image = GlobalConstants.CandleSelectedImage;
                        candleStickToolStripMenuItemSub.Image = GlobalConstants.CandleSelectedImage;
                        tsRenkoMain.Image = GlobalConstants.RenkoImage;
                        renkoToolStripMenuItemSub.Image = GlobalConstants.RenkoImage;

                        tsHeikinAshiMain.Image = GlobalConstants.HeikinAshiImage;
                        heikinAshiToolStripMenuItemSub.Image = GlobalConstants.HeikinAshiImage;

                        tsEnhancedCandleStickMain.Image = GlobalConstants.EnhancedCandleImage;
                        enhancedCandleStickChartToolStripMenuItemSub.Image = GlobalConstants.EnhancedCandleImage;

                        agr.mnuGraph_Line.Image = GlobalConstants.LineImage;
                        agr.mnuGraph_Bar.Image = GlobalConstants.BarImage;
                        agr.mnuGraph_CandleStick.Image = GlobalConstants.CandleSelectedImage;
                        agr.mnuGraph_Renko.Image = GlobalConstants.RenkoImage;
                        agr.mnuGraph_HeikinAshi.Image = GlobalConstants.HeikinAshiImage;
                        agr.mnuGraph_EnhancedCandleStick.Image = GlobalConstants.EnhancedCandleImage;
                        break;
                    // HeikinAshi case: only the Heikin Ashi images take the selected variant.
                    case WinFormChartConstant.ChartType.HeikinAshi:
                        tsLineMain.Image = GlobalConstants.LineImage;
                        lineToolStripMenuItemSub.Image = GlobalConstants.LineImage;
                        tsBarMain.Image = GlobalConstants.BarImage;
                        barToolStripMenuItemSub.Image = GlobalConstants.BarImage;
                        tsCandleStickMain.Image = GlobalConstants.CandleImage;
                        candleStickToolStripMenuItemSub.Image = GlobalConstants.CandleImage;
                        tsRenkoMain.Image = GlobalConstants.RenkoImage;
                        renkoToolStripMenuItemSub.Image = GlobalConstants.RenkoImage;

                        tsHeikinAshiMain.Image = GlobalConstants.HeikinAshiSelectedImage;
                        heikinAshiToolStripMenuItemSub.Image = GlobalConstants.HeikinAshiSelectedImage;

                        tsEnhancedCandleStickMain.Image = GlobalConstants.EnhancedCandleImage;
                        enhancedCandleStickChartToolStripMenuItemSub.Image = GlobalConstants.EnhancedCandleImage;

                        agr.mnuGraph_Line.Image = GlobalConstants.LineImage;
                        agr.mnuGraph_Bar.Image = GlobalConstants.BarImage;
                        agr.mnuGraph_CandleStick.Image = GlobalConstants.CandleImage;
                        agr.mnuGraph_Renko.Image = GlobalConstants.RenkoImage;
                        agr.mnuGraph_HeikinAshi.Image = GlobalConstants.HeikinAshiSelectedImage;
                        agr.mnuGraph_EnhancedCandleStick.Image = GlobalConstants.EnhancedCandleImage;
                        break;
                    // The renko case is keyed on RenkoChart, and its icons are tsRenkoMain,
                    // renkoToolStripMenuItemSub and mnuGraph_Renko.
                    case WinFormChartConstant.ChartType.RenkoChart:
                        tsLineMain.Image = GlobalConstants.LineImage;
                        lineToolStripMenuItemSub.Image = GlobalConstants.LineImage;
                        tsBarMain.Image = GlobalConstants.BarImage;
                        barToolStripMenuItemSub.Image = GlobalConstants.BarImage;
                        tsCandleStickMain.Image = GlobalConstants.CandleImage;
                        candleStickToolStripMenuItemSub.Image = GlobalConstants.CandleImage;
                        tsRenkoMain.Image = GlobalConstants.RenkoSelectedImage;
                        renkoToolStripMenuItemSub.Image = GlobalConstants.RenkoSelectedImage;

                        tsHeikinAshiMain.Image = GlobalConstants.HeikinAshiImage;
                        heikinAshiToolStripMenuItemSub.Image = GlobalConstants.HeikinAshiImage;

                        tsEnhancedCandleStickMain.Image = GlobalConstants.EnhancedCandleImage;
                        enhancedCandleStickChartToolStripMenuItemSub.Image = GlobalConstants.EnhancedCandleImage;

                        agr.mnuGraph_Line.Image = GlobalConstants.LineImage;
                        agr.mnuGraph_Bar.Image = GlobalConstants.BarImage;
                        agr.mnuGraph_CandleStick.Image = GlobalConstants.CandleImage;
                        agr.mnuGraph_Renko.Image = GlobalConstants.RenkoSelectedImage;
                        agr.mnuGraph_HeikinAshi.Image = GlobalConstants.HeikinAshiImage;
                        agr.mnuGraph_EnhancedCandleStick.Image = GlobalConstants.EnhancedCandleImage;
                        break;
                    // Enhanced candlestick has its own selected image, separate from the plain
                    // candlestick one, so selecting it leaves the candlestick icons unselected.
                    case WinFormChartConstant.ChartType.EnhancedCandleStick:
                        tsLineMain.Image = GlobalConstants.LineImage;
                        lineToolStripMenuItemSub.Image = GlobalConstants.LineImage;
                        tsBarMain.Image = GlobalConstants.BarImage;
                        barToolStripMenuItemSub.Image = GlobalConstants.BarImage;
                        tsCandleStickMain.Image = GlobalConstants.CandleImage;
                        candleStickToolStripMenuItemSub.Image = GlobalConstants.CandleImage;
                        tsRenkoMain.Image = GlobalConstants.RenkoImage;
                        renkoToolStripMenuItemSub.Image = GlobalConstants.RenkoImage;

                        tsHeikinAshiMain.Image = GlobalConstants.HeikinAshiImage;
                        heikinAshiToolStripMenuItemSub.Image = GlobalConstants.HeikinAshiImage;

                        tsEnhancedCandleStickMain.Image = GlobalConstants.EnhancedCandleSelectedImage;
                        enhancedCandleStickChartToolStripMenuItemSub.Image = GlobalConstants.EnhancedCandleSelectedImage;

                        agr.mnuGraph_Line.Image = GlobalConstants.LineImage;
                        agr.mnuGraph_Bar.Image = GlobalConstants.BarImage;
                        agr.mnuGraph_CandleStick.Image = GlobalConstants.CandleImage;
                        agr.mnuGraph_Renko.Image = GlobalConstants.RenkoImage;
                        agr.mnuGraph_HeikinAshi.Image = GlobalConstants.HeikinAshiImage;
                        agr.mnuGraph_EnhancedCandleStick.Image = GlobalConstants.EnhancedCandleSelectedImage;
                        break;
                }
            }
            catch (Exception exception)
            {
                // The assignments run one by one, so an exception partway through a case leaves
                // the icons set before it and keeps the old images on the rest.
                GeneralEvents.Reference.WriteLog(this, ("Error while SyncChartTypeIcon. " + exception.ToString()));
            }
        }
    }
}
