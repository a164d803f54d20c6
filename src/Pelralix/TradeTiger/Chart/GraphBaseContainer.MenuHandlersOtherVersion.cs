using A;
using Pelralix.TradeTiger.Chart.UserControl;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Research;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Forms;
using static Pelralix.TradeTiger.Chart.WinFormChartConstant;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Another version's twins of tool strip handlers. Nothing calls or wires them, and this file is not compiled.
    /// </summary>
    public partial class GraphBaseContainer
    {
        /// <summary>
        /// Copy Objects.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param> 
        public void tsCopyTo_Click(object sender, EventArgs e)
        {
            try
            {
                // Calls, XLTCalls and XLTOption charts skip the copy. They still get the alert
                // registration and refresh below.
                if (anz.ChartMode == Mode.Calls || anz.ChartMode == Mode.XLTCalls || anz.ChartMode == Mode.XLTOption) { }
                else
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = new CustomMessageBox.CustomMessageBox.MessageBoxResult();
                    // zoneRects holds the trade-alert and position-size zones from the tool list.
                    // tools holds only tools with no OrderID, and is used just to decide whether
                    // to ask about copying.
                    List<ITool> zoneRects = ((GraphObjects.ObjectsToList(anz.lstTools.ToList().OfType<ZoneRectangleNew>()))); Int32 tradeAlertCount = 0;
                    List<ITool> tools = anz.oToolHolder.Where(p => p.OrderID == null).ToList();
                    foreach (ITool tool in tools)
                    {
                        if (tool.ToolType == Constants.ToolType.PositionSize || tool.ToolType == Constants.ToolType.TradeAlert)
                        {
                            tradeAlertCount = tradeAlertCount + 1;
                        }
                    }

                    // The prompt appears only when at least one unordered tool is a trade alert or
                    // position size. Otherwise every zone is pasted with no question asked. Cancel
                    // copies nothing but still registers alerts and refreshes.
                    if (tradeAlertCount > 0)
                    {
                        result = CustomMessageBox.CustomMessageBox.Show("Do you want to copy Trade alert?", "Trade Alert", CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNoCancel, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Exclamation, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        if (result == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                        {
                            DefaultCursor(null, null);
                            // This loop only checks the first zone with a positive InstrumentID.
                            // An existing position size moves on to the next zone, and anything
                            // else ends the loop. It changes no state either way.
                            foreach (ZoneRectangleNew z in tools.OfType<ZoneRectangleNew>())
                            {
                                ITradeAlertNew t = null;
                                if (z != null)
                                    t = z;
                                if (t != null)
                                {
                                    if (t.SecurityInfo != null)
                                    {
                                        if (t.SecurityInfo.InstrumentID > 0)
                                        { if (DataBaseHelper.IsExistPositionSize(anz, t)) { continue; } else break; }
                                    }
                                }
                            }

                            // The Yes path pastes every zone, including ones identical to zones
                            // already on the chart. Unlike the other two paths, it does not call
                            // BindChartContainer.
                            foreach (ITool t in zoneRects)
                            {
                                // Each pasted copy starts with its alert list cleared and a new
                                // unique name from the chart's counter, so it does not share
                                // alerts or identity with the source tool.
                                ITool SelectedTool = tsPasteTo_Click(t);
                                GraphUtils.ClearAlertList(((ZoneRectangleNew)SelectedTool).Alerts);
                                SelectedTool.ToolUniqueName = Convert.ToString(anz._Toolunique_Counter++);
                                // The literal "XT_InstrumentID" parameter is replaced with this
                                // chart's global data, so the copy follows the current security.
                                if (SelectedTool.ToolParameter == "XT_InstrumentID")
                                    SelectedTool.ToolParameter = GlobalDataUtils.UpdateGlobalData(anz.MasterScrip.XT_InstrumentID).Clone();
                                // With no trade settings on the copy, it gets a clone of the
                                // global trade-alert or position-sizing settings plus its own
                                // alert key. If there are no global XLT settings, it falls back to
                                // a clone of its instrument list. Existing settings only gain this
                                // chart's instrument.
                                if (SelectedTool.XLTTradeSettingData == null)
                                {
                                    if (DataBaseHelper.GlobalXLTTradeSettingData != null)
                                    {
                                        if (SelectedTool.ToolType == Constants.ToolType.TradeAlert)
                                            SelectedTool.XLTTradeSettingData = DataBaseHelper.GlobalXLTTradeSettingData.Clone();
                                        else
                                            SelectedTool.XLTTradeSettingData = DataBaseHelper.GlobalPositionSizingTradeSettingData.Clone();

                                        if (!SelectedTool.XLTTradeSettingData.Contains(SelectedTool.AlertUniqueKey))
                                            SelectedTool.XLTTradeSettingData.Add(SelectedTool.AlertUniqueKey);
                                    }
                                    else
                                    {
                                        if (SelectedTool.XLTTradeSettingData == null)
                                            SelectedTool.XLTTradeSettingData = new XLTTradeSettingData();
                                        SelectedTool.XLTTradeSettingData = SelectedTool.InstrumentList.Clone();
                                    }
                                }
                                else if (SelectedTool.XLTTradeSettingData != null)
                                {
                                    if (!SelectedTool.XLTTradeSettingData.Contains(anz.MasterScrip.XT_InstrumentID))
                                        SelectedTool.XLTTradeSettingData.Add(anz.MasterScrip.XT_InstrumentID.ToString());
                                }
                                // The current instrument ID is added to the instrument list at
                                // most once, so repeated copies onto the same chart do not grow
                                // it.
                                if (!SelectedTool.InstrumentList.Contains(anz.MasterScrip.XT_InstrumentID.ToString()))
                                    SelectedTool.InstrumentList.Add(anz.MasterScrip.XT_InstrumentID.ToString());
                                // The tool goes into lstTools before AddToolInfo, so the later
                                // alert pass over lstTools includes it.
                                anz.lstTools.Add(SelectedTool);
                                anz.AddToolInfo(SelectedTool, false);
                            }
                        }
                        else if (result == CustomMessageBox.CustomMessageBox.MessageBoxResult.No)
                        {
                            DefaultCursor(null, null);
                            // This takes a snapshot of the chart's tools so that zones pasted in
                            // this loop are not compared against themselves.
                            List<ITool> zoneRects_1 = GraphObjects.ObjectsToList(anz.lstTools);
                            foreach (ZoneRectangleNew z in zoneRects.OfType<ZoneRectangleNew>())
                            {
                                // A zone is pasted only when no existing zone has the same T,
                                // direction, alert price and stoploss price. Colors also have to
                                // match when neither zone's alert color is black.
                                int count = 0;
                                if (z.ToolType == Constants.ToolType.PositionSize || z.ToolType == Constants.ToolType.TradeAlert)
                                {
                                    foreach (ZoneRectangleNew t in zoneRects_1.OfType<ZoneRectangleNew>())
                                    {
                                        if (!z.AlertColor.IsBlack() && !t.AlertColor.IsBlack())
                                        {
                                            if (z.T == t.T && z.FlowDirection == t.FlowDirection &&
                                                             z.AlertColor == t.AlertColor && (z.StoplossColor == t.StoplossColor) &&
                                                             (z.AlertPrice == t.AlertPrice) && (z.AlertStoplossPrice == t.AlertStoplossPrice))
                                            {
                                                count = count + 1;
                                            }
                                        }
                                        else if (z.T == t.T && z.FlowDirection == t.FlowDirection && z.AlertPrice == t.AlertPrice && z.AlertStoplossPrice == t.AlertStoplossPrice)
                                            count = count + 1;
                                    }
                                    if (count == 0)
                                    {
                                        ITool SelectedTool = tsPasteTo_Click(z);
                                        GraphUtils.ClearAlertList(((ZoneRectangleNew)SelectedTool).Alerts);
                                        SelectedTool.ToolUniqueName = Convert.ToString(anz._Toolunique_Counter++);
                                        SelectedTool.BindChartContainer(anz.MasterScrip.XT_InstrumentID);
                                        if (SelectedTool.ToolParameter == "XT_InstrumentID")
                                            SelectedTool.ToolParameter = GlobalDataUtils.UpdateGlobalData(anz.MasterScrip.XT_InstrumentID).Clone();
                                        if (SelectedTool.XLTTradeSettingData == null)
                                        {
                                            if (DataBaseHelper.GlobalXLTTradeSettingData != null)
                                            {
                                                if (SelectedTool.ToolType == Constants.ToolType.TradeAlert)
                                                    SelectedTool.XLTTradeSettingData = DataBaseHelper.GlobalXLTTradeSettingData.Clone();
                                                else
                                                    SelectedTool.XLTTradeSettingData = DataBaseHelper.GlobalPositionSizingTradeSettingData.Clone();

                                                if (!SelectedTool.XLTTradeSettingData.Contains(SelectedTool.AlertUniqueKey))
                                                    SelectedTool.XLTTradeSettingData.Add(SelectedTool.AlertUniqueKey);
                                            }
                                            else
                                            {
                                                if (SelectedTool.XLTTradeSettingData == null)
                                                    SelectedTool.XLTTradeSettingData = new XLTTradeSettingData();
                                                SelectedTool.XLTTradeSettingData = SelectedTool.InstrumentList.Clone();
                                            }
                                        }
                                        else if (SelectedTool.XLTTradeSettingData != null)
                                        {
                                            if (!SelectedTool.XLTTradeSettingData.Contains(anz.MasterScrip.XT_InstrumentID))
                                                SelectedTool.XLTTradeSettingData.Add(anz.MasterScrip.XT_InstrumentID.ToString());
                                        }
                                        if (!SelectedTool.InstrumentList.Contains(anz.MasterScrip.XT_InstrumentID.ToString()))
                                            SelectedTool.InstrumentList.Add(anz.MasterScrip.XT_InstrumentID.ToString());
                                        anz.lstTools.Add(SelectedTool);
                                        anz.AddToolInfo(SelectedTool, false);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        DefaultCursor(null, null);
                        foreach (ITool tool in zoneRects)
                        {
                            ITool SelectedTool = tsPasteTo_Click(tool);
                            GraphUtils.ClearAlertList(((ZoneRectangleNew)SelectedTool).Alerts);

                            SelectedTool.ToolUniqueName = Convert.ToString(anz._Toolunique_Counter++);
                            SelectedTool.BindChartContainer(anz.MasterScrip.XT_InstrumentID);
                            if (SelectedTool.ToolParameter == "XT_InstrumentID")
                                SelectedTool.ToolParameter = GlobalDataUtils.UpdateGlobalData(anz.MasterScrip.XT_InstrumentID).Clone();
                            if (SelectedTool.XLTTradeSettingData == null)
                            {
                                if (DataBaseHelper.GlobalXLTTradeSettingData != null)
                                {
                                    if (SelectedTool.ToolType == Constants.ToolType.TradeAlert)
                                        SelectedTool.XLTTradeSettingData = DataBaseHelper.GlobalXLTTradeSettingData.Clone();
                                    else
                                        SelectedTool.XLTTradeSettingData = DataBaseHelper.GlobalPositionSizingTradeSettingData.Clone();

                                    if (!SelectedTool.XLTTradeSettingData.Contains(SelectedTool.AlertUniqueKey))
                                        SelectedTool.XLTTradeSettingData.Add(SelectedTool.AlertUniqueKey);
                                }
                                else
                                {
                                    if (SelectedTool.XLTTradeSettingData == null)
                                        SelectedTool.XLTTradeSettingData = new XLTTradeSettingData();
                                    SelectedTool.XLTTradeSettingData = SelectedTool.InstrumentList.Clone();
                                }
                            }
                            else if (SelectedTool.XLTTradeSettingData != null)
                            {
                                if (!SelectedTool.XLTTradeSettingData.Contains(anz.MasterScrip.XT_InstrumentID))
                                    SelectedTool.XLTTradeSettingData.Add(anz.MasterScrip.XT_InstrumentID.ToString());
                            }
                            if (!SelectedTool.InstrumentList.Contains(anz.MasterScrip.XT_InstrumentID.ToString()))
                                SelectedTool.InstrumentList.Add(anz.MasterScrip.XT_InstrumentID.ToString());
                            anz.lstTools.Add(SelectedTool);

                            anz.AddToolInfo(SelectedTool, false);
                        }

                    }
                }
                // Every tool on the chart, not only the new copies, is checked against the active
                // alerts. Each tool gets its own fresh list, so duplicate checks are per tool.
                foreach (ITool item in anz.lstTools)
                {
                    List<AlertList> alertList = new List<AlertList>();
                    SaveInGlobalList(item, alertList);
                }
                // This refresh runs on every path, including Cancel and the skipped chart modes,
                // so the chart redraws after alert registration.
                if (anz != null)
                    GraphUtils.RefreshContainer(anz, anz, false);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogReceived(this, Convert.ToString("GraphBaseContainer.tsCopyTo_Click():" + ex.ToString()));
            }
        }

        /// <summary>
        /// Change the Worksapce.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        /// 
        public void btnChartBookName_Click(object sender, EventArgs e)
        {
            try
            {              
                // The window is set back to its default size before the workspace form opens.
                ChartUtils.SetDefaultWindowSize(this);
                SaveAndLoadWorkspaceForm(false, null, true);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogReceived(this, Convert.ToString("GraphBaseContainer.btnChartBookName_Click():" + ex.ToString()));
            }
        }

        /// <summary>
        /// Display last Viewed 10 scrips.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param> 
        public void tsLastViewd10Scrips_Click(object sender, EventArgs e)
        {
            try
            {
                // The recent-securities list is not available for the en_CA culture.
                if (DataBaseHelper.CultureName == BharatConstants.en_CA)
                {
                    return;
                }

                // Without a window handle, BeginInvoke would throw, so the call returns early.
                if (!this.IsHandleCreated)
                {
                    return;
                }

                // This is skipped while the chart container is still loading.
                if (anz.IsLoadChartContainer == true)
                {
                    return;
                }

                // From a background thread, the list and workspace update is marshalled to the UI
                // thread and runs later. The menu coloring and settings save below then run right
                // away on the calling thread, before that update.
                if (this.InvokeRequired)
                {
                    IAsyncResult result1 = this.BeginInvoke((MethodInvoker)delegate
                    {
                        ManageListWatchFormLogic(sender);
                        SaveAndLoadWorkspaceForm(true, null, false);
                    });
                }
                else
                {
                    ManageListWatchFormLogic(sender);
                    SaveAndLoadWorkspaceForm(true, null, false);
                }
                // The menu items are recolored after the list is updated, which on the direct path
                // reflects the new selection.
                SetMenuItemsColor(aoj.DropDownItems);

                // The chart page settings are saved after the change so the selection persists.
                SaveChartSettingInfo(anz.lstChartPage);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogReceived(this, Convert.ToString("GraphBaseContainer_tsLastViewd10Scrips_Click():" + ex.ToString()));
            }
        }

        public void tsChartBookList_DropDownOpened(object sender, EventArgs e)
        {
            try
            {
                this.F();
                this.tsChartBookListMain.ToolTipText = string.Empty;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.InvokeMethodFailed(this, "TS_tsChartBookListMain_DOpened "                           + ex);
            }
        }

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

    public void tsHideUnHide_Click_1(object sender, EventArgs e)
    {
      try
      {
        anz = (GraphContainer) ESG.A(this);
        if (SOI.A(IZK.A(anz)) > 0)
        {
          HideUnHide hideUnHide = HZK.A();
          GZK.A(hideUnHide, anz);
          bool? nullable = KBJ.A(hideUnHide);
        }
        else
        {
          CustomMessageBox.CustomMessageBox.MessageBoxResult mbr = KVG.A(JJG.A(67095));
        }
      }
      catch (Exception ex)
      {
        SLG.A(GeneralEvents.Reference, (object) this, JKG.A(JJG.A(67160), SOG.A(ex)));
      }
    }
    }
}
