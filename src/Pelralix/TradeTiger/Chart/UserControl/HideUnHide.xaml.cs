/*
 * Shows a dialog over a chart container's drawn tools, with one visibility checkbox and one
 * removal checkbox per tool. InitializeHideUnHide keeps the holder's tools whose ClientCode
 * contains the chart's client code and whose time span overlaps the loaded bars, then builds the
 * paired checkboxes, each tagged with the tool's TradeCode. The click handlers keep the two "all"
 * boxes in step with the per-tool boxes. On OK, checked visibility boxes add tools to the
 * container's lstTools and unchecked ones queue their TradeCode for removal from it. Checked
 * removal boxes delete tools from the tool holder, sometimes after a prompt, before the chart is
 * refreshed and the window closes. InitializeHideUnHide must run before OK, because btnOk_Click
 * reads the container and the filtered list that it stores.
 */
using DevExpress.Xpf.Grid;
using System;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.CustomMessageBox;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;
using System.Windows.Input;
using Pelralix.TradeTiger.Data;
using System.Text;

namespace Pelralix.TradeTiger.Chart.UserControl
{
    /// <summary>
    /// Interaction logic for HideUnHide.xaml
    /// </summary>
    public partial class HideUnHide : Window
    {
        #region Variables
        /// <summary>
        /// Tools listed in the dialog, as filtered by InitializeHideUnHide; btnOk_Click walks this
        /// same list, so it must stay unchanged between building the rows and pressing OK.
        /// </summary>
        List<ITool> oTempToolList = new List<ITool>();
        /// <summary>
        /// Container given to InitializeHideUnHide; every handler that reads or changes tools goes
        /// through it, so it is null until that method has run.
        /// </summary>
        GraphContainer oHideUnHide;
        #endregion

        #region Constructor
        public HideUnHide()
        {
            InitializeComponent();
        }
        #endregion

        #region Public Method
        /// <summary>
        /// Filters the container's tools and fills both stack panels. Any exception is logged, and
        /// the panels keep whatever rows were added before it.
        /// </summary>
        public void InitializeHideUnHide(GraphContainer oGraphContainer)
        {
            try
            {
                oHideUnHide = oGraphContainer;
                // Keeps only tools whose ClientCode contains the chart's client code as a
                // substring; tools with a null ClientCode are skipped instead of throwing.
                oTempToolList = oGraphContainer.oToolHolder.Where(p => p.ClientCode != null && p.ClientCode.Contains(oGraphContainer.Graphdetails.ClientCode.ToString())).ToList();

                // Iterates over a ToList copy because tools are removed from oTempToolList inside
                // the loop; enumerating the list itself while removing from it would throw
                // InvalidOperationException.
                foreach (ITool oTool in oTempToolList.ToList())
                {
                    // Each branch drops a tool whose span lies wholly outside the bars: it is
                    // removed if the first bar is later than the tool's right edge or the last bar
                    // is earlier than its left edge. X values are OLE Automation dates read with
                    // DateTime.FromOADate. Example: with bars from day 10 to day 40, a line from
                    // day 2 to day 5 ends before the first bar and is removed, while a line from
                    // day 5 to day 12 is kept. When lstPriceData is empty the guard is false and
                    // every tool is kept.
                    if (oTool.ToolType == Constants.ToolType.TrendLine || oTool.ToolType == Constants.ToolType.TrendLineFut)
                    {
                        TTTrendLineNew oTrendLine = (TTTrendLineNew)oTool;
                        if (oGraphContainer.lstPriceData.Count > 0 && (oGraphContainer.lstPriceDataFut[0].Date > DateTime.FromOADate(oTrendLine.XMaxValue) || oGraphContainer.lstPriceDataFut[oGraphContainer.lstPriceDataFut.Count - 1].Date < DateTime.FromOADate(oTrendLine.XMinValue)))
                        {
                            bool bNot = oTempToolList.Remove(oTool);
                        }
                    }
                    else if (oTool.ToolType == Constants.ToolType.Symbol)
                    {
                        SymbolNew oSymbol = (SymbolNew)oTool;
                        // A symbol has a single X position, so only the test against the first bar
                        // applies; a symbol placed after the last bar is kept.
                        if (oGraphContainer.lstPriceData.Count > 0 && oGraphContainer.lstPriceDataFut[0].Date > DateTime.FromOADate(oSymbol.XValue))
                        {
                            bool bNot = oTempToolList.Remove(oTool);
                        }
                    }
                    else if (oTool.ToolType == Constants.ToolType.Retracement)
                    {
                        ReTracementLineNew oRetracement = (ReTracementLineNew)oTool;
                        // A retracement uses MinXValue as its left edge and MaxXValue as its right
                        // edge.
                        if (oGraphContainer.lstPriceData.Count > 0 && (oGraphContainer.lstPriceDataFut[0].Date > DateTime.FromOADate(oRetracement.MaxXValue) || oGraphContainer.lstPriceDataFut[oGraphContainer.lstPriceDataFut.Count - 1].Date < DateTime.FromOADate(oRetracement.MinXValue)))
                        {
                            bool bNot = oTempToolList.Remove(oTool);
                        }
                    }
                    else if (oTool.ToolType == Constants.ToolType.Fans)
                    {
                        FibonacciFan oFan = (FibonacciFan)oTool;
                        // A fan uses StartXValue as its left edge and EndXValue as its right edge.
                        if (oGraphContainer.lstPriceData.Count > 0 && (oGraphContainer.lstPriceDataFut[0].Date > DateTime.FromOADate(oFan.EndXValue) || oGraphContainer.lstPriceDataFut[oGraphContainer.lstPriceDataFut.Count - 1].Date < DateTime.FromOADate(oFan.StartXValue)))
                        {
                            bool bNot = oTempToolList.Remove(oTool);
                        }
                    }
                    else if (oTool.ToolType == Constants.ToolType.Arcs)
                    {
                        FibonacciArc oArc = (FibonacciArc)oTool;
                        // An arc uses StartXValue as its left edge and EndXValue as its right
                        // edge, like the fan branch.
                        if (oGraphContainer.lstPriceData.Count > 0 && (oGraphContainer.lstPriceDataFut[0].Date > DateTime.FromOADate(oArc.EndXValue) || oGraphContainer.lstPriceDataFut[oGraphContainer.lstPriceDataFut.Count - 1].Date < DateTime.FromOADate(oArc.StartXValue)))
                        {
                            bool bNot = oTempToolList.Remove(oTool);
                        }
                    }
                    else if (oTool.ToolType == Constants.ToolType.Measure)
                    {
                        MeasureTool oMeasure = (MeasureTool)oTool;
                        // A measure tool uses LeftX and RightX as its edges.
                        if (oGraphContainer.lstPriceData.Count > 0 && (oGraphContainer.lstPriceDataFut[0].Date > DateTime.FromOADate(oMeasure.RightX) || oGraphContainer.lstPriceDataFut[oGraphContainer.lstPriceDataFut.Count - 1].Date < DateTime.FromOADate(oMeasure.LeftX)))
                        {
                            bool bNot = oTempToolList.Remove(oTool);
                        }
                    }
                    else if (oTool.ToolType == Constants.ToolType.FibonacciExtension)
                    {
                        FibonacciExtensionLineNew oExtension = (FibonacciExtensionLineNew)oTool;
                        // An extension uses X1Value as its left edge and X3Value as its right
                        // edge.
                        if (oGraphContainer.lstPriceData.Count > 0 && (oGraphContainer.lstPriceDataFut[0].Date > DateTime.FromOADate(oExtension.X3Value) || oGraphContainer.lstPriceDataFut[oGraphContainer.lstPriceDataFut.Count - 1].Date < DateTime.FromOADate(oExtension.X1Value)))
                        {
                            bool bNot = oTempToolList.Remove(oTool);
                        }
                    }
                    else if (oTool.ToolType == Constants.ToolType.Letter)
                    {
                        LetterNew oLetter = (LetterNew)oTool;
                        // A letter, like a symbol, has one X position and is dropped only when it
                        // lies before the first bar.
                        if (oGraphContainer.lstPriceData.Count > 0 && oGraphContainer.lstPriceDataFut[0].Date > DateTime.FromOADate(oLetter.LXValue))
                        {
                            bool bNot = oTempToolList.Remove(oTool);
                        }
                    }
                    else if (oTool.ToolType == Constants.ToolType.ZoneRectangle || oTool.ToolType == Constants.ToolType.ZoneRectangleFut)
                    {
                        ZoneRectangleNew oZone = (ZoneRectangleNew)oTool;
                        // Zone rectangles are compared with lstPriceData, while the other branches
                        // compare with lstPriceDataFut.
                        if (oGraphContainer.lstPriceData.Count > 0 && (oGraphContainer.lstPriceData[0].Date > DateTime.FromOADate(oZone.RightX) || oGraphContainer.lstPriceData[oGraphContainer.lstPriceData.Count - 1].Date < DateTime.FromOADate(oZone.LeftX)))
                        {
                            bool bNot = oTempToolList.Remove(oTool);
                        }
                    }
                }

                // Builds the paired rows: the visibility box added to stackPanelWithChkBoxs and
                // the removal box added to stackPanelForRemoveChkBoxs both carry the tool's
                // TradeCode as Tag, and btnOk_Click uses that Tag to map boxes back to tools.
                foreach (ITool oTool in oTempToolList)
                {
                    System.Windows.Controls.CheckBox hideUnHideChkItem = new System.Windows.Controls.CheckBox();
                    System.Windows.Controls.CheckBox removeChkItem = new System.Windows.Controls.CheckBox();
                    // The first matching branch sets the label. These drawing types get "index)
                    // type" whatever their Interval. For other tools a non-null Interval decides
                    // the label, so only tools with a null Interval reach the zone and alert
                    // branches.
                    if (oTool.ToolType == Constants.ToolType.FibonacciExtension || oTool.ToolType == Constants.ToolType.TrendLineFut
                        || oTool.ToolType == Constants.ToolType.TextFut || oTool.ToolType == Constants.ToolType.Retracement
                        || oTool.ToolType == Constants.ToolType.TrendLine || oTool.ToolType == Constants.ToolType.Text
                        || oTool.ToolType == Constants.ToolType.Letter || oTool.ToolType == Constants.ToolType.Symbol)
                        hideUnHideChkItem.Content = oTool.ToolIndex + ") " + oTool.ToolType.ToString();
                    else if (oTool.Interval != null)
                    {
                        // Enum.IsDefined matches Interval against DailyIntervals member names.
                        // Example: a StopLoss with index 4 and an Interval that is not such a name
                        // is labelled "4) EOD (<interval>) StopLoss".
                        if (oTool.ToolType == Constants.ToolType.TradeAlertLevel)
                            hideUnHideChkItem.Content = oTool.ToolIndex + ") Alert (Positional)";
                        else if (Enum.IsDefined(typeof(Constants.DailyIntervals), oTool.Interval))
                            hideUnHideChkItem.Content = oTool.ToolIndex + ") " + oTool.Interval + ") " + oTool.ToolType.ToString();
                        else
                            hideUnHideChkItem.Content = oTool.ToolIndex + ") EOD (" + oTool.Interval + ") " + oTool.ToolType.ToString();
                    }
                    else if (oTool.ToolType == Constants.ToolType.ZoneRectangle || oTool.ToolType == Constants.ToolType.ZoneRectangleFut)
                    {
                        // The label for a zone comes from GeneralMethods.GetAlertType rather than
                        // from the tool type.
                        string strAlertType = GeneralMethods.GetAlertType((ZoneRectangleNew)oTool);
                        hideUnHideChkItem.Content = oTool.ToolIndex + ") " + strAlertType;
                    }
                    else if (oTool.ToolType == Constants.ToolType.Alert || oTool.ToolType == Constants.ToolType.StopLoss || oTool.ToolType == Constants.ToolType.ProfitStop)
                    {
                        // These types must be Target1New instances; otherwise the as-cast yields
                        // null and reading Alert throws, which ends row building through the catch
                        // block.
                        string strAlert = (oTool as Target1New).Alert;
                        hideUnHideChkItem.Content = oTool.ToolIndex + ") " + strAlert + ") " + oTool.ToolType.ToString();
                    }
                    else
                        hideUnHideChkItem.Content = oTool.ToolIndex + ") " + oTool.ToolType.ToString();

                    removeChkItem.Content = "Remove";
                    removeChkItem.Margin = new Thickness(5, 5, 5, 5);
                    hideUnHideChkItem.Margin = new Thickness(5, 5, 5, 5);
                    hideUnHideChkItem.Click += new RoutedEventHandler(chk_Click);
                    // The visibility box starts checked exactly when the tool is in the
                    // container's lstTools, the list that btnOk_Click adds to and removes from.
                    if (oGraphContainer.lstTools.Contains(oTool))
                    {
                        hideUnHideChkItem.IsChecked = true;
                    }
                    else
                        hideUnHideChkItem.IsChecked = false;
                    // btnOk_Click fills in missing TradeCode values on the holder's tools only
                    // after these tags are set, so a box built for a tool without a TradeCode
                    // keeps a null Tag.
                    hideUnHideChkItem.Tag = oTool.TradeCode;

                    removeChkItem.Tag = oTool.TradeCode;
                    removeChkItem.Click += new RoutedEventHandler(removeChk_Click);
                    int i = stackPanelWithChkBoxs.Children.Add(hideUnHideChkItem);
                    int j = stackPanelForRemoveChkBoxs.Children.Add(removeChkItem);

                    // Each new box takes keyboard focus in turn, so the last tool's box ends up
                    // focused until the Loaded handler moves focus to chkHideUnHideAll when that
                    // event fires.
                    Keyboard.Focus(hideUnHideChkItem);
                }

                // The all box starts checked only if no per-tool box is unchecked, and the text
                // test skips a box labelled "Hide/Unhide All". With zero tools, Counter stays 0
                // and the all box starts checked.
                int Counter = 0;
                foreach (System.Windows.Controls.CheckBox chkItem in stackPanelWithChkBoxs.Children)
                {
                    if (chkItem.Content.ToString() != "Hide/Unhide All")
                    {
                        if (chkItem.IsChecked == false)
                            Counter++;
                    }
                }

                if (Counter == 0)
                {
                    chkHideUnHideAll.IsChecked = true;
                }
                else
                    chkHideUnHideAll.IsChecked = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, ex.Message + " : " + ex.StackTrace);
            }
        }
        #endregion

        #region Private Method
        /// <summary>
        /// Recomputes chkRemoveAll after a single removal box is clicked: it is checked only when
        /// every box in the removal panel, other than one labelled "Remove All", is checked.
        /// Example: three boxes with one unchecked give Counter 1, so Remove All is cleared.
        /// </summary>
        private void removeChk_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int Counter = 0;
                foreach (System.Windows.Controls.CheckBox chkItem in stackPanelForRemoveChkBoxs.Children)
                {
                    if (chkItem.Content.ToString() != "Remove All")
                    {
                        if (chkItem.IsChecked == false)
                            Counter++;
                    }
                }

                if (Counter == 0)
                {
                    chkRemoveAll.IsChecked = true;
                }
                else
                    chkRemoveAll.IsChecked = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Recomputes chkHideUnHideAll the same way for the visibility panel. Only an IsChecked of
        /// false is counted, so a box in the null state counts as checked.
        /// </summary>
        private void chk_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int Counter = 0;
                foreach (System.Windows.Controls.CheckBox chkItem in stackPanelWithChkBoxs.Children)
                {
                    if (chkItem.Content.ToString() != "Hide/Unhide All")
                    {
                        if (chkItem.IsChecked == false)
                        Counter++;
                    }
                }

                if (Counter == 0)
                {
                    chkHideUnHideAll.IsChecked = true;
                }
                else
                    chkHideUnHideAll.IsChecked = false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, ex.ToString());
            }
        }

        /// <summary>
        /// Applies the dialog in four passes: tag tools that have no TradeCode and collect
        /// lstChkTools, sync lstTools with the visibility boxes, process the removal boxes, then
        /// drop the queued TradeCodes from lstTools and close. An exception is logged and leaves
        /// the window open, since Close sits inside the try block.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // TradeCodes of unchecked visibility boxes, held without duplicates; they are
                // removed from lstTools only in the last pass.
                List<string> strlstpelraLixdetails = new List<string>();

                string totalClient = oHideUnHide.PelralixClient;

                List<ITool> lstChkTools = new List<ITool>();

                foreach (var tool in oHideUnHide.oToolHolder)
                {
                    if (tool.TradeCode == null)
                    {
                        // Uses the container's ToolIndex as a post-incremented counter, so a
                        // counter of 7 yields "Tool7" and leaves 8.
                        tool.TradeCode = "Tool" + oHideUnHide.ToolIndex++;
                    }
                    // Collects tools whose Interval equals the container's PelralixClient. These
                    // drive the redraws after the ProfitStop/StopLoss prompt.
                    if (tool.Interval == totalClient)
                    {
                        lstChkTools.Add(tool);
                    }
                }

                // For each dialog tool the inner loop visits every visibility box, so the work
                // grows as tools times boxes. An unchecked box queues its Tag. A checked box adds
                // the current outer tool to lstTools, but only if no lstTools entry already has
                // that box's TradeCode.
                foreach (var tool in oTempToolList)
                {
                    foreach (System.Windows.Controls.CheckBox chk in stackPanelWithChkBoxs.Children)
                    {
                        if (chk.Content.ToString() != "Hide/Unhide All")
                        {
                            if (chk.IsChecked != true)
                            {
                                if (strlstpelraLixdetails.Contains(chk.Tag.ToString()) == false)
                                {
                                    strlstpelraLixdetails.Add(chk.Tag.ToString());
                                }
                            }
                            else
                            {
                                // Counts lstTools entries carrying this box's TradeCode; zero
                                // means no listed tool has that code yet.
                                int counter = 0;
                                foreach (var allTool in oHideUnHide.lstTools)
                                {
                                    if (allTool.TradeCode == chk.Tag.ToString())
                                    {
                                        counter++;
                                    }
                                }

                                if (counter == 0)
                                {
                                    // The Contains guard stops the same tool reference from being
                                    // added twice when several checked boxes lead here during one
                                    // outer iteration.
                                    if (!oHideUnHide.lstTools.Contains(tool))
                                    {
                                        oHideUnHide.lstTools.Add(tool);
                                    }
                                }
                            }
                        }
                    }
                }

                // OfType skips any child of the removal panel that is not a CheckBox, unlike the
                // casting loops elsewhere in this class.
                foreach (var chk in stackPanelForRemoveChkBoxs.Children.OfType<System.Windows.Controls.CheckBox>())
                {
                    // A checked "Remove All" box handles every dialog tool at once and then leaves
                    // the loop with break, so later per-tool boxes are not processed.
                    if (chk.Content.ToString() == "Remove All")
                    {
                        if (chk.IsChecked == true)
                        {
                            // Counts dialog tools that are trade alerts with at least one entry in
                            // ClientList.
                            int counter = 0;
                            foreach (var tool in oTempToolList)
                            {
                                ITradeAlertNew oAlertTool = tool as ITradeAlertNew;
                                if (oAlertTool != null)
                                {
                                    if (oAlertTool.ClientList != null && oAlertTool.ClientList.Count > 0)
                                        counter++;
                                }
                            }

                            // With no such alerts, the tools are removed directly from oToolHolder
                            // and the chart data is rebuilt. Otherwise the whole list goes to
                            // PerstFrame.Tools.DeleteToolInList instead.
                            if (counter == 0)
                            {
                                foreach (var deleteTool in oTempToolList)
                                {
                                    bool bCont = oHideUnHide.oToolHolder.Remove(deleteTool);
                                }
                                PerstFrame.Nillium.RemoveUnusedToolIndex(oHideUnHide);
                                DrawingBL.SetGraphContainerData(oHideUnHide.oToolHolder, oHideUnHide);
                                break;
                            }
                            PerstFrame.Tools.DeleteToolInList(oHideUnHide, oTempToolList);
                            break;
                        }
                    }

                    // Per-tool removal looks up the tool by TradeCode in lstTools, not in
                    // oToolHolder, so oiTool is null for a tool absent from lstTools.
                    if (chk.Tag != null)
                    {
                        ITool oiTool = oHideUnHide.lstTools.FirstOrDefault(p => p.TradeCode == chk.Tag.ToString());

                        if (chk.IsChecked == true)
                        {
                            // oTarget1NewItem is null when oiTool is null or not a Target1New;
                            // CalculateNoOfTargets and Tech.R2y receive that value unchanged.
                            Target1New oTarget1NewItem = oiTool as Target1New;

                            // Taken when the Tag equals "Hide/Unhide All". It counts ProfitStop
                            // and StopLoss tools whose Alert equals the chart's client code,
                            // reading oToolHolder in MyAnalysis and StockInvestor modes and
                            // lstTools otherwise, and then prompts according to which kinds were
                            // found.
                            if (chk.Tag.ToString().Equals("Hide/Unhide All"))
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult strAns = CustomMessageBox.CustomMessageBox.MessageBoxResult.Cancel;

                                int count = 0;

                                int count1 = 0;

                                if (oHideUnHide.ChartMode == WinFormChartConstant.Mode.MyAnalysis || oHideUnHide.ChartMode == WinFormChartConstant.Mode.StockInvestor)
                                {
                                    foreach (var item in oHideUnHide.oToolHolder)
                                    {
                                        // A ProfitStop match is counted and then skipped with
                                        // continue, so it cannot also count as StopLoss. A code
                                        // containing both words that fails the ProfitStop Alert
                                        // test can still count as StopLoss.
                                        if (item.TradeCode.Contains("ProfitStop"))
                                        {
                                            if ((item as Target1New).Alert == oHideUnHide.Graphdetails.ClientCode)
                                            {
                                                count = count + 1;
                                                continue;
                                            }
                                        }
                                        if (item.TradeCode.Contains("StopLoss"))
                                        {
                                            if ((item as Target1New).Alert == oHideUnHide.Graphdetails.ClientCode)
                                                count1 = count1 + 1;
                                        }
                                    }
                                }
                                else
                                {
                                    foreach (var item in oHideUnHide.lstTools)
                                    {
                                        if (item.TradeCode.Contains("ProfitStop"))
                                        {
                                            if ((item as Target1New).Alert == oHideUnHide.Graphdetails.ClientCode)
                                            {
                                                count = count + 1;
                                                continue;
                                            }
                                        }
                                        if (item.TradeCode.Contains("StopLoss"))
                                        {
                                            if ((item as Target1New).Alert == oHideUnHide.Graphdetails.ClientCode)
                                                count1 = count1 + 1;
                                        }
                                    }
                                }

                                // Example: two ProfitStop matches and none for StopLoss (count 2,
                                // count1 0) show the ProfitStopAlert prompt. With neither kind
                                // found, no prompt appears and the answer is taken as Yes.
                                if (count > 0 && count1 == 0)
                                {
                                    strAns = Common.ShowMessageBox("ProfitStopAlert" + Environment.NewLine + "Do you want to continue?", Constants.MessageBoxTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                }
                                else if (count == 0 && count1 > 0)
                                {
                                    strAns = Common.ShowMessageBox("StopLossAlert" + Environment.NewLine + "Do you want to continue?", Constants.MessageBoxTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                }
                                else if (count > 0 && count1 > 0)
                                {
                                    strAns = Common.ShowMessageBox("StopLossProfitStopAlert" + Environment.NewLine + "Do you want to continue?", Constants.MessageBoxTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                }
                                else if (count == 0 && count1 == 0)
                                {
                                    strAns = CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes;
                                }

                                // On Yes, the chart data is rebuilt once for each Target1New in
                                // lstChkTools whose Alert equals PelralixClient. When targets were
                                // counted, this happens only if Tech.R2y returns true. Nothing is
                                // removed from the holder in this branch.
                                if (strAns == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                                {
                                    if (oHideUnHide.CalculateNoOfTargets(oTarget1NewItem) > 0)
                                    {
                                        StringBuilder objStrbldr = new StringBuilder();

                                        Decimal y = 0;

                                        if (Tech.R2y(oHideUnHide, ref y, ref objStrbldr, 0, oTarget1NewItem, 0f))
                                        {
                                            // SetGraphContainerData runs once per matching item
                                            // with the same arguments, so two matches rebuild the
                                            // data twice.
                                            foreach (var targetNewItem in lstChkTools.OfType<Target1New>())
                                            {
                                                if (targetNewItem.Alert == totalClient)
                                                {
                                                    DrawingBL.SetGraphContainerData(oHideUnHide.oToolHolder, oHideUnHide);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        foreach (var targetNewItem in lstChkTools.OfType<Target1New>())
                                        {
                                            if (targetNewItem.Alert == totalClient)
                                            {
                                                DrawingBL.SetGraphContainerData(oHideUnHide.oToolHolder, oHideUnHide);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // For a ProfitStop or StopLoss that has targets, a false result
                                // from Tech.R2y skips this box with continue and keeps the tool.
                                if (oiTool != null && ((oiTool.ToolType == Constants.ToolType.ProfitStop) || (oiTool.ToolType == Constants.ToolType.StopLoss)))
                                {
                                    if (oHideUnHide.CalculateNoOfTargets(oTarget1NewItem) > 0)
                                    {
                                        StringBuilder objStrbldr = new StringBuilder();

                                        Decimal y = 0;

                                        if (!Tech.R2y(oHideUnHide, ref y, ref objStrbldr, 0, oTarget1NewItem, 0f))
                                        {
                                            continue;
                                        }
                                    }
                                }
                                else
                                {
                                    // A trade alert with clients must pass AttachTradeAlert. A
                                    // false result breaks out of the loop, leaving this box and
                                    // every later removal box unprocessed, while the queued hide
                                    // changes still apply afterwards.
                                    ITradeAlertNew oTradeAlertTool = oiTool as ITradeAlertNew;
                                    if (oTradeAlertTool != null && oTradeAlertTool.ClientList != null && oTradeAlertTool.ClientList.Count > 0 && !oHideUnHide.AttachTradeAlert(oTradeAlertTool))
                                    {
                                        break;
                                    }
                                }

                                // Takes the tool from oToolHolder by TradeCode. If none matches,
                                // Remove(null) finds nothing to remove and the data is still
                                // rebuilt.
                                ITool oRemoveTool = oHideUnHide.oToolHolder.FirstOrDefault(p => p.TradeCode == chk.Tag.ToString());
                                oHideUnHide.oToolHolder.Remove(oRemoveTool);
                                DrawingBL.SetGraphContainerData(oHideUnHide.oToolHolder, oHideUnHide);
                            }
                        }
                    }
                }

                // Runs after the removals, so tools whose boxes were unchecked leave lstTools even
                // if this method added them earlier. FirstOrDefault removes only the first match
                // per code, and a code with no match removes nothing.
                foreach (var items in strlstpelraLixdetails)
                {
                    ITool deleteTool = oHideUnHide.lstTools.FirstOrDefault(p => p.TradeCode == items);
                    var jkk = oHideUnHide.lstTools.Remove(deleteTool);
                }

                // The chart side links close, the tool list is sorted and intermediate state is
                // reset in that order before the window closes; these steps run only if nothing
                // above threw.
                Methods.CloseChartSideLinks(oHideUnHide, oHideUnHide, false);
                PerstFrame.Nillium.SortToolList(oHideUnHide);
                Common.ResetIntermediate(oHideUnHide);
                this.Close();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, ex.ToString());
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Copies the all box's state to every box in the visibility panel. Setting IsChecked in
        /// code does not raise Click, so chk_Click does not run again for each box.
        /// </summary>
        private void chkHideUnHideAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                foreach (System.Windows.Controls.CheckBox chk in stackPanelWithChkBoxs.Children)
                {
                    chk.IsChecked = chkHideUnHideAll.IsChecked;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, ex.ToString());
            }
        }

        /// <summary>
        /// Enter applies the dialog as OK does, passing a null sender and null args, which
        /// btnOk_Click never reads. Escape closes without applying and marks the key handled. Enter
        /// is left unhandled, so the key still travels on to the focused control.
        /// </summary>
        private void HideUnHideWindow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Return)
                {
                    btnOk_Click(null, null);
                }
                if (e.Key == Key.Escape)
                {
                    this.Close();
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, ex.ToString());
            }
        }

        /// <summary>
        /// Copies chkRemoveAll's state to every box in the removal panel; as with the visibility
        /// panel, setting IsChecked raises no Click, so removeChk_Click does not rerun.
        /// </summary>
        private void chkRemoveAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                foreach (System.Windows.Controls.CheckBox chk in stackPanelForRemoveChkBoxs.Children)
                {
                    chk.IsChecked = chkRemoveAll.IsChecked;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this, ex.ToString());
            }
        }

        /// <summary>
        /// Moves focus to the visibility "all" box once the window has loaded, taking it from the
        /// last row's box focused during row building.
        /// </summary>
        private void HideUnHideWindow_Loaded(object sender, RoutedEventArgs e)
        {
            Keyboard.Focus(chkHideUnHideAll);
        }
        #endregion
    }
}
