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
        /// Builds a chart book with one page per company that has news or events of the given type,
        /// then shows the first page.
        /// </summary>
        private void LoadNewsChartBook(ToolStripMenuItem a, Constants.NewsTypes e)
        {
            try
            {
                anz = (GraphContainer)this.GetGraphContainer();
                // The list is cleared before anything else, so a failure while building leaves an
                // empty book rather than the previous one.
                anz.lstChartPage.Clear();

                this.aoj.Text = a.Text;
                IEnumerable<ChartNewsAndEvents> enumerable = from d in NewsAndEventsHolder.LstChartNewsAndEvents
                                                             where d.NewsType == e
                                                             select d;
                // Events are grouped by scrip and company name, so each company gets one page
                // however many events it has.
                var chartnewseventsgroup = enumerable.GroupBy(cev => new { x = cev.ScripCode, y = cev.CompanyName });
                foreach (var item in chartnewseventsgroup)
                {
                    string scrip = string.Empty;
                    string companyname = string.Empty;
                    string interval = string.Empty;
                    // The first event in the group with a non-empty scrip supplies the page
                    // fields; if none has one, the page is added with empty scrip, company and
                    // interval.
                    foreach (ChartNewsAndEvents cve in item)
                    {
                        if (!string.IsNullOrEmpty(cve.ScripCode))
                        {
                            scrip = cve.ScripCode;
                            companyname = cve.CompanyName;
                            interval = cve.Interval;
                            break;
                        }
                    }
                    var key = new GraphKey();
                    key.CompanyName = companyname;
                    key.ScripCode = scrip;
                    // Every page inherits the current chart's duration, frequency, time frame,
                    // data type and date range, so only the scrip changes between pages.
                    key.Duration = this.anz.GraphKey.Duration;
                    key.Frequency = this.anz.GraphKey.Frequency;
                    key.TimeFrame = this.anz.GraphKey.TimeFrame;
                    key.DataType = this.anz.GraphKey.DataType;
                    key.StartDate = this.anz.GraphKey.StartDate;
                    key.EndDate = this.anz.GraphKey.EndDate;

                    this.anz.lstChartPage.Add(new ChartPage(key, interval, false, 0));
                }
                // With no events of this type, the menu check, page and layout are left untouched;
                // only the title text and the cleared list have changed.
                if (this.anz.lstChartPage.Count > 0)
                {
                    a.Checked = true;
                    this.SetCurrentPage(0);
                    this.ShowChartPage(true, null, false);

                    // Clears the check marks on the other chart book sources so only this news
                    // type appears selected.
                    foreach (ToolStripMenuItem toolStripMenuItem in this.tspredefinedMarketWatchToolStripMenuItemSub.DropDownItems)
                    {
                        toolStripMenuItem.Checked = false;
                    }
                    if (this.tsLastViewd10ScripsSub.Checked)
                    {
                        this.tsLastViewd10ScripsSub.Checked = false;
                    }
                    tsNewsType.Checked = true;
                    this.SetSingleChartLayout();
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog(this, ("Error while loading all ChartNewsAndEvents.") + (exception.ToString()));
            }
        }

        private void NewsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var tsmi = (ToolStripMenuItem)sender;
                this.aoj.Text = tsmi.Text;
                // The page list is read after loading, so the chart-pages event sees the new book
                // even when it is empty.
                this.LoadNewsChartBook(tsmi, Constants.NewsTypes.NEWS);
                this.OnChartBookChanged(this.aoj.Text);
                this.OnChartPagesChanged(this.anz.lstChartPage);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog(this, ("Error while loading whole News::") + (exception.ToString()));
            }
        }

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

        public void tsBack_Click(object sender, EventArgs e)
        {
            try
            {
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

        private void LinkedOrdersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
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

        public void stockInvestorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // When there are no recommendations the mode is left unchanged and only a message
                // is shown.
                if (StockIdeaProcessor.StockIdeaAllCalls.Count() == 0)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show("No Stock Recommendation is found.");
                }
                else
                {
                    this.UncheckModeMenuItems();
                    GraphContainer cont = (GraphContainer)this.GetGraphContainer();
                    stockInvestorToolStripMenuItem.Checked = true;
                    if (cont != null)
                    {
                        bool pageExists = false;
                        // Returning when already in StockInvestor mode leaves the existing page
                        // list and current page as they are, instead of rebuilding it on every
                        // click.
                        if (cont.ChartMode == WinFormChartConstant.Mode.StockInvestor)
                            return;
                        this.aoj.Text = sender.ToString();
                        cont.IsStockInvestorMode = true;
                        this.SetCurrentMode(WinFormChartConstant.Mode.StockInvestor);
                        tsCurrentMode.Text = stockInvestorToolStripMenuItem.Text;
                        cont.CurrentModeText = stockInvestorToolStripMenuItem.Text;

                        cont.lstStockInvestorChartPage.Clear();
                        // The default view is shared per collection, so these sort descriptions
                        // also reorder the list wherever else it is bound; clearing first keeps
                        // repeated calls from stacking duplicate sorts.
                        var view = (CollectionView)CollectionViewSource.GetDefaultView(StockIdeaProcessor.StockIdeaAllCalls);
                        view.SortDescriptions.Clear();
                        // Pages come out ordered by scrip name descending, then call date
                        // ascending within a scrip; the page index chosen below depends on this
                        // order.
                        view.SortDescriptions.Add(new SortDescription("ScripName", ListSortDirection.Descending));
                        view.SortDescriptions.Add(new SortDescription("CallDate", ListSortDirection.Ascending));
                        foreach (ResearchStockIdea recSI in view)
                        {
                            GraphKey key = new GraphKey();
                            // Trim throws if CompanyName is null, and the outer catch then only
                            // logs, so the book is left partly built.
                            key.CompanyName = recSI.CompanyName.Trim();
                            key.ScripCode = recSI.Scrip;
                            // Stock recommendation pages always use daily data with zero frequency
                            // and zero from/to dates, whatever the current key holds; only
                            // TimeFrame is carried over.
                            key.Duration = "9998";
                            key.Frequency = 0;
                            key.TimeFrame = cont.GraphKey.TimeFrame;
                            key.DataType = Constants.GraphDataType.Daily;
                            key.StartDate = 0;
                            key.EndDate = 0;

                            cont.lstStockInvestorChartPage.Add(new ChartPage(key, recSI.CallDate, false, 0));
                        }

                        int index = 0;
                        // A page matches only when both ScripCode and TradeSymbol equal the current
                        // key's; the first match in sorted order wins, so a scrip with several
                        // calls lands on its earliest call date.
                        foreach (ChartPage u in cont.lstStockInvestorChartPage)
                        {
                            if (u.PageKey.ScripCode == cont.GraphKey.ScripCode)
                            {
                                if (u.PageKey.TradeSymbol == cont.GraphKey.TradeSymbol)
                                {
                                    this.SetCurrentPage(index);
                                    pageExists = true;
                                    break;
                                }
                            }
                            index++;
                        }

                        // With no match the book opens at its first page rather than keeping a
                        // stale index from an earlier list.
                        if (!pageExists)
                            this.SetCurrentPage(0);

                        this.UpdatePageNavigation();
                    }
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.WriteLog(this, ("Error while loading all Results::" + exception.ToString()));
            }

        }

        /// <summary>
        /// Replaces the chart book with one page per market watch tick, each keeping the current
        /// chart settings, and tries to stay on the scrip currently shown.
        /// </summary>
        public void SetChartBookForContextMenuOfMW(List<Tick> lst, string ChartBookName)
        {
            try
            {
                GraphContainer cont = (GraphContainer)this.GetGraphContainer();
                this.aoj.Text = ChartBookName;
                cont.lstChartPage.Clear();

                foreach (Tick ti in lst)
                {
                    string scrip = ti.ScripCode;
                    string companyname = ti.CompanyName;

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

                // If no page matches, the loop ends with index equal to Count, one past the last
                // page, and that value goes to SetCurrentPage unchanged.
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
        /// Same as the market watch version but fed from scanner items; pages take each item's
        /// TradeSymbol.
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

                // Same search as for market watch: index ends at Count when nothing matches.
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
        /// Switches to StockInvestor mode using the stock recommendation page list already built,
        /// without rebuilding it or checking that it holds any pages.
        /// </summary>
        public void SetStockInvestorMode()
        {
            try
            {
                this.UncheckModeMenuItems();
                GraphContainer cont = (GraphContainer)this.GetGraphContainer();
                stockInvestorToolStripMenuItem.Checked = true;
                if (cont != null)
                {
                    cont.IsStockInvestorMode = true;
                    this.SetCurrentMode(WinFormChartConstant.Mode.StockInvestor);
                    tsCurrentMode.Text = stockInvestorToolStripMenuItem.Text;
                    cont.CurrentModeText = stockInvestorToolStripMenuItem.Text;
                    int index = 0;
                    // Only reselects the matching page in the existing stock recommendation list;
                    // nothing is rebuilt, and with no match the current page is left as it was.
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
        /// Exactly one chart type shows its selected icon, across the toolbar buttons, their
        /// submenu items and the graph container's own menu; chart types with no case leave every
        /// icon unchanged.
        /// </summary>
        public void SyncChartTypeIcon()
        {
            try
            {
                // Any chart type added needs a case here and an icon in each of the three menus,
                // or the selection shows on some menus and not others.
                GraphContainer agr = (GraphContainer)this.GetGraphContainer();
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

                        agr.mnuGraph_Line.Image = GlobalConstants.LineSelectedImage;
                        agr.mnuGraph_Bar.Image = GlobalConstants.BarImage;
                        agr.mnuGraph_CandleStick.Image = GlobalConstants.CandleImage;
                        agr.mnuGraph_Renko.Image = GlobalConstants.RenkoImage;
                        agr.mnuGraph_HeikinAshi.Image = GlobalConstants.HeikinAshiImage;
                        agr.mnuGraph_EnhancedCandleStick.Image = GlobalConstants.EnhancedCandleImage;
                        break;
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
                GeneralEvents.Reference.WriteLog(this, ("Error while SyncChartTypeIcon. " + exception.ToString()));
            }
        }
    }
}
