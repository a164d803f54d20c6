namespace Pelralix.TradeTiger
{
    using DevExpress.Xpf.Grid;
    using Microsoft.Win32;
    using Microsoft.Windows.Controls.Ribbon;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using NSpring.Logging;
    using Pelralix.TradeTiger.Chart;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.ExchangeIndices;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Ignite.Model;
    using Pelralix.TradeTiger.IgniteScanner;
    using Pelralix.TradeTiger.MarketDepth;
    using Pelralix.TradeTiger.MarketWatch;
    using Pelralix.TradeTiger.Order;
    using Pelralix.TradeTiger.OrderServices;
    using Pelralix.TradeTiger.Tools;
    using Pelralix.TradeTiger.Ticker;
    using Pelralix.TradeTiger.TS.Equity;
    using Pelralix.TradeTiger.UserSettings;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Net.NetworkInformation;
    using System.Threading;
    using System.Timers;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms;
    using System.Windows.Input;
    using System.Windows.Threading;
    using Button = System.Windows.Controls.Button;
    using CheckBox = System.Windows.Controls.CheckBox;
    using ComboBox = System.Windows.Controls.ComboBox;
    using ContextMenu = System.Windows.Controls.ContextMenu;
    using Image = System.Windows.Controls.Image;
    using Label = System.Windows.Controls.Label;
    using RichTextBox = System.Windows.Controls.RichTextBox;
    using Timer = System.Timers.Timer;
    using ToolTip = System.Windows.Controls.ToolTip;
    using UserControl = System.Windows.Controls.UserControl;
    using WindowChrome = System.Windows.Shell.WindowChrome;
    using Orientation = System.Windows.Controls.Orientation;
    using Paragraph = System.Windows.Documents.Paragraph;
    using ComboBoxItem = System.Windows.Controls.ComboBoxItem;
    using ListBoxItem = System.Windows.Controls.ListBoxItem;
    using RadioButton = System.Windows.Controls.RadioButton;
    using RibbonTab = Microsoft.Windows.Controls.Ribbon.RibbonTab;
    using SelectionMode = System.Windows.Controls.SelectionMode;
    using TabControl = System.Windows.Controls.TabControl;
    using TextBox = System.Windows.Controls.TextBox;
    using VerticalAlignment = System.Windows.VerticalAlignment;
    using System.Xml.Serialization;
    using RibbonApplicationMenu = Microsoft.Windows.Controls.Ribbon.RibbonApplicationMenu;

    public partial class MainWindow : Window
    {
        /// <summary>
        /// Copies one drawing tool to a linked chart by calling GraphWindow_OnToolClicked with the
        /// "LinkedGraph" source and the chart's type format. drawingTool must be the concrete type
        /// that matches toolType, or the cast throws InvalidCastException. Cursor, TTClear and Undo
        /// pass no drawing object, and tool types not listed here do nothing.
        /// </summary>
        private void SendKeyToOtherGraph(Constants.ToolType toolType, string toolName, object drawingTool, GraphContainer mchart)
        {
            string MTFormat = Utility.GetTypeFormat(mchart);
            switch (toolType)
            {
                case Constants.ToolType.Cursor:
                    { GraphWindow_OnToolClicked(Constants.ToolType.Cursor, "LinkedGraph", null, null, MTFormat, null, mchart); }
                    break;
                case Constants.ToolType.VerticalLine:
                    var verticalLine = (VerticalLineNew)drawingTool;
                    GraphWindow_OnToolClicked(Constants.ToolType.VerticalLine, "LinkedGraph", verticalLine, null, MTFormat, null, mchart);
                    break;

                case Constants.ToolType.HorizontalLine:
                    var horizontalLine = (HorizontalLineNew)drawingTool;
                    GraphWindow_OnToolClicked(Constants.ToolType.HorizontalLine, "LinkedGraph", horizontalLine, null, MTFormat, null, mchart);
                    break;

                case Constants.ToolType.Trendline:
                // Trendline and Triangle share one cast and forward toolType itself, so each keeps
                // its own type.
                case Constants.ToolType.Triangle:

                    var trendline = (TTTrendLineNew)drawingTool;
                    GraphWindow_OnToolClicked(toolType, "LinkedGraph", trendline, null, MTFormat, null, mchart);
                    break;

                case Constants.ToolType.RetracementLine:
                    var retracementtline = (ReTracementLineNew)drawingTool;
                    GraphWindow_OnToolClicked(Constants.ToolType.RetracementLine, "LinkedGraph", retracementtline, null, MTFormat, null, mchart);
                    break;

                case Constants.ToolType.FibFan:
                    var fibonacciFan = (FibonacciFan)drawingTool;
                    GraphWindow_OnToolClicked(Constants.ToolType.FibFan, "LinkedGraph", fibonacciFan, null, MTFormat, null, mchart);
                    break;

                case Constants.ToolType.FibArc:
                    var fibonacciArc = (FibonacciArc)drawingTool;
                    GraphWindow_OnToolClicked(Constants.ToolType.FibArc, "LinkedGraph", fibonacciArc, null, MTFormat, null, mchart);
                    break;

                case Constants.ToolType.FibRetracement:
                    var fibonacciExtensionLine = (FibonacciExtensionLineNew)drawingTool;
                    GraphWindow_OnToolClicked(Constants.ToolType.FibRetracement, "LinkedGraph", fibonacciExtensionLine, null, MTFormat, null, mchart);
                    break;

                case Constants.ToolType.Symbols:
                    var symbol = (SymbolNew)drawingTool;
                    GraphWindow_OnToolClicked(Constants.ToolType.Symbols, "LinkedGraph", symbol, null, MTFormat, null, mchart);
                    break;

                case Constants.ToolType.Letters:
                    var letter = (LetterNew)drawingTool;
                    // The letter's font and text are written to the shared GlobalChartSettings
                    // before the tool is applied, and they remain set for later letter tools.
                    GlobalChartSettings.TextFont = letter.FontStyleUsed;
                    GlobalChartSettings.StrSymbol = letter.TextValue;
                    GraphWindow_OnToolClicked(Constants.ToolType.Letters, "LinkedGraph", letter, null, MTFormat, null, mchart);
                    break;

                case Constants.ToolType.RedZone:
                    var rectangle = (ZoneRectangleNew)drawingTool;
                    GraphWindow_OnToolClicked(Constants.ToolType.RedZone, "LinkedGraph", rectangle, null, MTFormat, null, mchart);
                    break;

                case Constants.ToolType.GreenZone:
                    var rectangleGreen = (ZoneRectangleNew)drawingTool;
                    GraphWindow_OnToolClicked(Constants.ToolType.GreenZone, "LinkedGraph", rectangleGreen, null, MTFormat, null, mchart);
                    break;

                case Constants.ToolType.Target1:
                    var target1 = (Target1New)drawingTool;
                    GraphWindow_OnToolClicked(Constants.ToolType.Target1, "LinkedGraph", target1, null, MTFormat, null, mchart);
                    break;

                // ExtendLine and Arrow are cast to Target1New, the same type as Target1.
                case Constants.ToolType.ExtendLine:
                    var extendLine = (Target1New)drawingTool;
                    GraphWindow_OnToolClicked(Constants.ToolType.ExtendLine, "LinkedGraph", extendLine, null, MTFormat, null, mchart);
                    break;

                case Constants.ToolType.Arrow:
                    var arrow = (Target1New)drawingTool;
                    GraphWindow_OnToolClicked(Constants.ToolType.Arrow, "LinkedGraph", arrow, null, MTFormat, null, mchart);
                    break;

                case Constants.ToolType.PitchFork:
                    var pitchFork = (PitchFork)drawingTool;
                    GraphWindow_OnToolClicked(Constants.ToolType.PitchFork, "LinkedGraph", pitchFork, null, MTFormat, null, mchart);
                    break;

                case Constants.ToolType.Measure:
                    {
                        var measureObj = (MeasureTool)drawingTool;
                        GraphWindow_OnToolClicked(Constants.ToolType.Measure, "LinkedGraph", measureObj, null, MTFormat, null, mchart);
                        break;
                    }

                case Constants.ToolType.TTClear:
                    GraphWindow_OnToolClicked(Constants.ToolType.TTClear, "LinkedGraph", null, null, MTFormat, null, mchart);
                    // After the clear is applied, FreeHandHelper.FreeHand is also run on the
                    // chart.
                    FreeHandHelper.FreeHand(mchart);
                    break;

                case Constants.ToolType.Undo:
                    GraphWindow_OnToolClicked(Constants.ToolType.Undo, "LinkedGraph", null, null, MTFormat, null, mchart);
                    break;
                case Constants.ToolType.FreeHand:
                    var freeHand = (FreeHandNew)drawingTool;
                    GraphWindow_OnToolClicked(Constants.ToolType.FreeHand, "LinkedGraph", freeHand, null, MTFormat, null, mchart);
                    break;

                case Constants.ToolType.FibTime:
                    var fibTime = (FibonacciTime)drawingTool;
                    GraphWindow_OnToolClicked(Constants.ToolType.FibTime, "LinkedGraph", fibTime, null, MTFormat, null, mchart);
                    break;

                case Constants.ToolType.Box:
                    var rect = (RectangleBox)drawingTool;
                    GraphWindow_OnToolClicked(Constants.ToolType.Box, "LinkedGraph", rect, null, MTFormat, null, mchart);
                    break;
                default:
                    break;

            }

            // Keyboard focus is cleared after any tool, including unlisted ones.
            Keyboard.Focus(null);

        }

        public void AddStudy_OnOpenAddScrip()
        {
            ApplicationCommands.AddScripCommand.Execute(AddScripWindowConstants.Indices, null);
        }

        public void GraphWindow_OnOpenAddScrip()
        {
            ApplicationCommands.AddScripCommand.Execute(AddScripWindowConstants.Equity, null);

        }

        /// <summary>
        /// Adds the dragged scrip to the market watch tab. The linked charts are moved to it only
        /// when graph linking by exchange is enabled.
        /// </summary>
        public void GraphWindow_OnSingleScripDragged(string exchName, string scripCode)
        {
            try
            {
                MarketwatchHelper.AddItem(Common.MarketWatchTab, exchName, scripCode, false, false, false, false, null,null);
                if (Constants.isEnabledGraphLinkByExchange)
                {
                    LinkedGraphCollectionBasedonExch.Instance.SetSymboleAccordingtoExch(LinkedGraphCollectionBasedonExch.Instance.GetGenericKey(exchName, scripCode, false));
                }

            }
            catch (Exception e)
            {
                Logger.Logger.LogError(e);
            }
        }

        /// <summary>
        /// Focus Event Trigger when we click on on ccc graph window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GraphWindow_GotFocus(object sender, EventArgs e)
        {
            try
            {

                // Nothing is done while the network is down or the user stays logged off.
                if ((Constants.IsNetworkAvailable) && (!LoginHelper.GetLoginHelperInstance().IsStayLoggedOff))
                {
                    Common.OnGotFocusBase(sender as GraphContainer);


                    try
                    {
                        if (WindowHelper.CurrentActiveView != null)
                        {
                            var p = WindowHelper.CurrentActiveView.GraphData;
                        }



                    }
                    catch (Exception ex)
                    {
                        Logger.Logger.LogError("HareeshKumar-Error on MainWindow GotFocus 1 method\t EoferrMsg :" + ex.StackTrace);
                    }

                    aei.Visibility = Visibility.Visible;
                    ribbonMain.SelectedItem = aei;

                    TTMessageBroadcaster();
                    // This reads CurrentActiveView without a null check, so a null view lands in
                    // the outer catch after the message broadcast.
                    var o = WindowHelper.CurrentActiveView.IsForcastingTradeView;
                }

            }
            catch (Exception ex)
            {
                Logger.Logger.LogError("Error on MainWindow GotFocus method\t EoferrMsg :" + ex);
            }

        }

        /// <summary>
        /// entryline & stopline & targetline not 0, then according to TT it is ltp
        /// </summary>
        /// <param name="entryLine"></param>
        /// <param name="stopLine"></param>
        /// <param name="targetLine"></param>
        /// <param name="isBuy"></param>
        /// <param name="exch"></param>
        /// <param name="scripCode"></param>
        /// <returns></returns>
        public OrderData CreateOrderData(float entryLine, float stopLine, float targetLine, bool isBuy, string exch, string scripCode, string bid, string offer)
        {
            OrderData objorderdata = new OrderData();
            try
            {
                objorderdata.ExchangeName = Common.GetNetExch(exch);
                objorderdata.ScripCode = scripCode;
                // Order data uses the exchange name from GetNetExch, while the tick lookup uses
                // GetWSExch; the two forms of the exchange are kept apart.
                Tick pTick = ShrlMarketWatch.Instance.GetScripDetails(Common.MarketWatchTab, Common.GetWSExch(exch), scripCode, Constants.RequestTranCode.Ticker);
                var tempOrderPrice = Common.GetLastTradedPrice(pTick);
                objorderdata.LTP = GlobalMethods.CommaFormat(ref tempOrderPrice);
                // A zero last traded price is shown as an empty field rather than "0.00", so an
                // order price copied from it is empty as well.
                if (objorderdata.LTP == "0.00")
                    objorderdata.LTP = string.Empty;

                // A zero stop line or target line means the line is absent, and the field is set
                // to the literal "0.00" rather than an empty string.
                if (stopLine != 0)
                    objorderdata.StopLoss = GlobalMethods.CommaFormat(ref stopLine);
                else
                    objorderdata.StopLoss = "0.00";
                if (targetLine != 0)
                    objorderdata.TargetOne = GlobalMethods.CommaFormat(ref targetLine);
                else
                    objorderdata.TargetOne = "0.00";

                // A zero entry line means no entry was drawn, so the order price takes the
                // formatted last traded price, which may already be empty.
                if (entryLine != 0)
                {
                    objorderdata.OrderPrice = GlobalMethods.CommaFormat(ref entryLine);
                }
                else
                {
                    objorderdata.OrderPrice = objorderdata.LTP;
                }
                // If the entry line lies below the stop line on a buy, or above it on a sell, the
                // chart lines are discarded and the ticket falls back to the last traded price
                // with stop-loss and target reset to "0.00". For example, a buy with entry 100 and
                // stop 105 gives no stop and no target. A zero entry line counts too, so a buy
                // with no entry line but a stop of 95 also drops both lines.
                if (entryLine < stopLine && isBuy == true)
                {
                    objorderdata.StopLoss = "0.00";
                    objorderdata.TargetOne = "0.00";
                    objorderdata.OrderPrice = objorderdata.LTP;
                }
                else if (entryLine > stopLine && isBuy == false)
                {
                    objorderdata.StopLoss = "0.00";
                    objorderdata.TargetOne = "0.00";
                    objorderdata.OrderPrice = objorderdata.LTP;
                }

                // The best sell offer is written into BidPrice and the best buy offer into
                // OfferPrice; the bid and offer parameters are never read, so the ticket always
                // takes these values from the market watch tick.
                var tempBestSellOfferPrice = Common.GetPrimaryBSODetails(pTick);
                objorderdata.BidPrice = GlobalMethods.CommaFormat(ref tempBestSellOfferPrice);


                var tempBestBuyOfferPrice = Common.GetPrimaryBBODetails(pTick);
                objorderdata.OfferPrice = GlobalMethods.CommaFormat(ref tempBestBuyOfferPrice);



                if (isBuy)
                    objorderdata.BuySellType = "Buy";
                else
                    objorderdata.BuySellType = "Sell";
                return objorderdata;
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError("Error on CreateOrderData window load method\t Msg: " + ex.ToString());
                // On failure the partly filled OrderData is still returned, never null, so callers
                // get whatever fields were set before the exception.
                return objorderdata;
            }
        }

        internal void SD()
        {
            try
            {
              
                // The update runs once for each shortcut whose key is "TILES", and it does nothing
                // when there are none.
                var shortcuts = ApplicationDetails.Instance.ShortCutsColleciton.Where(c => c.ShortCutKey == "TILES").ToList();
                if (shortcuts.Count() > 0)
                {
                    shortcuts.ForEach(c => MarketwatchHelper.UpdateItemViewMode(true, MyKey));
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(ex);

            }


        }
    }
}

namespace Pelralix.TradeTiger
{
    using Microsoft.Windows.Controls;
    using Microsoft.Windows.Controls.Ribbon;
    using Pelralix.TradeTiger.Chart;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Ignite;
    using Pelralix.TradeTiger.IgniteScanner;
    using Pelralix.TradeTiger.StockBoard;
    using Pelralix.TradeTiger.Tools;
    using Pelralix.TradeTiger.TraderLibrary;
    using Pelralix.TradeTiger.UserSettings;
    using FeedStructures;
    using System;
    using System.Collections.Concurrent;
    using System.Data;
    using System.Drawing;
    using System.Net.NetworkInformation;
    using System.ServiceModel;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    using System.Windows.Threading;
    using static System.Windows.Forms.AxHost;
    using DevExpress.Xpf.Core.Native;
    using Timer = System.Timers.Timer;
    using Point = System.Windows.Point;
    using Application = System.Windows.Application;
    using Constants = Pelralix.TradeTiger.Global.Constants;

    public partial class MainWindow : Window
    {
		/// <summary>
		/// Attaches the chart context menu items to their handlers. Every line uses +=, so calling
		/// this more than once would attach duplicates and each click would run its handler again.
		/// The items are wired in order, so an exception stops the wiring at that point. Items that
		/// come after the failing one stay unwired, and only a log entry shows it.
		/// </summary>
		private void InitHandlerForChartContextMenu()
		{
			try
			{
				contextMenu.mnuWPFChartChangeScrip.Click += mnuWPFChartChangeScrip_Click;
				contextMenu.mnuWPFChartSymbol.Click += mnuWPFChartSymbol_Click;
				contextMenu.mnuWPFChartText.Click += mnuWPFChartText_Click;
				contextMenu.mnuWPFChartPeriod0.Click += mnuWPFChartPeriod0_Click;
				contextMenu.mnuWPFChartPeriod1.Click += mnuWPFChartPeriod1_Click;
				contextMenu.mnuWPFChartPeriod3.Click += mnuWPFChartPeriod3_Click;
				contextMenu.mnuWPFChartPeriod5.Click += mnuWPFChartPeriod5_Click;
				contextMenu.mnuWPFChartPeriod10.Click += mnuWPFChartPeriod10_Click;
				contextMenu.mnuWPFChartPeriod15M.Click += mnuWPFChartPeriod15M_Click;
				contextMenu.mnuWPFChartPeriod30.Click += mnuWPFChartPeriod30_Click;
				contextMenu.mnuWPFChartPeriod60.Click += mnuWPFChartPeriod60_Click;
				contextMenu.mnuWPFChartPeriod5Day.Click += mnuWPFChartPeriod5Day_Click;
                contextMenu.mnuWPFChartPeriodCustom.Click += mnuWPFChartPeriodCustom_Click;
				contextMenu.mnuWPFChartPeriodIntraday.Click += mnuWPFChartPeriodIntraday_Click;
				contextMenu.mnuWPFChartPeriodDaily.Click += mnuWPFChartPeriodDaily_Click;
				contextMenu.mnuWPFChartPeriodWeekly.Click += mnuWPFChartPeriodWeekly_Click;
				contextMenu.mnuWPFChartPeriodMonthly.Click += mnuWPFChartPeriodMonthly_Click;
				contextMenu.mnuWPFChartPeriodQuarterly.Click += mnuWPFChartPeriodQuarterly_Click;
				contextMenu.mnuWPFChartPeriodHalfYearly.Click += mnuWPFChartPeriodHalfYearly_Click;
				contextMenu.mnuWPFChartPeriodYearly.Click += mnuWPFChartPeriodYearly_Click;
				contextMenu.mnuWPFChartLine.Click += mnuWPFChartLine_Click;
				contextMenu.mnuWPFChartBar.Click += mnuWPFChartBar_Click;
				contextMenu.mnuWPFChartCandleStick.Click += mnuWPFChartCandleStick_Click;
				contextMenu.mnuWPFChartPolyLine.Click += mnuWPFChartPolyLine_Click;
				contextMenu.mnuWPFChartSaveFile.Click += mnuWPFChartSaveFile_Click;
                contextMenu.mnuWPFChartSaveImage.Click += mnuWPFChartSaveImage_Click;
				contextMenu.mnuWPFChartSave.Click += mnuWPFChartSave_Click;
				contextMenu.mnuWPFChartLoad.Click += mnuWPFChartLoad_Click;
				contextMenu.mnuWPFChartLogScale.Click += mnuWPFChartLogScale_Click;
                contextMenu.mnuWPFChartAdjustCorpAction.Click += mnuWPFChartAdjustCorpAction_Click;
                contextMenu.mnuFormatCandleStickPattern.Click += mnuFormatCandleStickPattern_Click;
				contextMenu.mnuWPFChartRSI.Click += mnuWPFChartRSI_Click;
				contextMenu.mnuWPFChartSTOC.Click += mnuWPFChartSTOC_Click;
				contextMenu.mnuWPFChartROC.Click += mnuWPFChartROC_Click;
				contextMenu.mnuWPFChartMovingAvg.Click += mnuWPFChartMovingAvg_Click;
				contextMenu.mnuWPFChartBolBand.Click += mnuWPFChartBolBand_Click;
				contextMenu.mnuWPFChartMACD.Click += mnuWPFChartMACD_Click;
				contextMenu.mnuWPFChartMACDHistogram.Click += mnuWPFChartMACDHistogram_Click;
				contextMenu.mnuWPFChartKST.Click += mnuWPFChartKST_Click;
				contextMenu.mnuWPFChartADX.Click += mnuWPFChartADX_Click;
				contextMenu.mnuWPFChartCCI.Click += mnuWPFChartCCI_Click;
				contextMenu.mnuWPFChartMovingAvgDouble.Click += mnuWPFChartMovingAvgDouble_Click;
				contextMenu.mnuWPFChartATR.Click += mnuWPFChartATR_Click;
				contextMenu.mnuWPFChartFullScreen.Click += mnuWPFChartFullScreen_Click;
				contextMenu.mnuWPFChartDataWindow.Click += mnuWPFChartDataWindow_Click;
				contextMenu.mnuWPFChartDataListing.Click += mnuWPFChartDataListing_Click;
				contextMenu.mnuWPFChartVolumePlus.Click += mnuWPFChartVolumePlus_Click;
				contextMenu.mnuWPFChartScripSummary.Click += mnuWPFChartScripSummary_Click;
				contextMenu.mnuWPFChartFormatTool.Click += mnuWPFChartFormatTool_Click;
				contextMenu.mnuWPFChartTrendLine.Click += mnuWPFChartTrendLine_Click;
				contextMenu.mnuWPFChartFreeLine.Click += mnuWPFChartFreeLine_Click;
				contextMenu.mnuWPFChartRetracementLine.Click += mnuWPFChartRetracementLine_Click;
				contextMenu.mnuWPFChartFibonacciExtension.Click += mnuWPFChartFibonacciExtension_Click;
				contextMenu.mnuWPFChartVerticalLine.Click += mnuWPFChartVerticalLine_Click;
				contextMenu.mnuWPFChartHorizontalLine.Click += mnuWPFChartHorizontalLine_Click;
				contextMenu.mnuWPFChartRemoveAllTools.Click += mnuWPFChartRemoveAllTools_Click;
				contextMenu.mnuWPFChartZoomIn.Click += mnuWPFChartZoomIn_Click;
				contextMenu.mnuWPFChartZoomOut.Click += mnuWPFChartZoomOut_Click;
				contextMenu.mnuWPFChartZoomBox.Click += mnuWPFChartZoomBox_Click;
				contextMenu.mnuWPFChartZoomReset.Click += mnuWPFChartZoomReset_Click;
				contextMenu.mnuWPFChartTemplateSave.Click += mnuWPFChartTemplateSave_Click;
				contextMenu.mnuWPFChartTemplateLoad.Click += mnuWPFChartTemplateLoad_Click;

				// These study toggles share one handler, which tells them apart by the clicked
				// item's DataContext.
				contextMenu.mnuWPFChartOpenInterest.Click += mnuWPFChartAdvanceGraphOptions_Click;
				contextMenu.mnuWPFChartPutCallRatio.Click += mnuWPFChartAdvanceGraphOptions_Click;
				contextMenu.mnuWPFChartVolatility.Click += mnuWPFChartAdvanceGraphOptions_Click;
				contextMenu.mnuWPFChartWeighted.Click += mnuWPFChartAdvanceGraphOptions_Click;
                contextMenu.mnuWPFChartDeliveryPercent.Click += mnuWPFChartAdvanceGraphOptions_Click;

                contextMenu.mnuWPFChartRefreshChart.Click += mnuWPFChartRefreshChart_Click;
                contextMenu.mnuWPFChartFormatChart.Click += mnuWPFChartFormatChart_Click;
                contextMenu.mnuWPFChartFormatIndicator.Click += mnuWPFChartFormatIndicator_Click;

                // Every bullish and bearish pattern item shares one handler, so the pattern has to
                // be identified from the sender, not from the event.
                contextMenu.mnuWPFChartBullishEngulf.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBullishPiercingLine.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBullishThreeInsideUp.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBullishThreeOutSideUp.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBullishHarami.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBullishThreeWhiteSoldiers.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBullishAbandonedBaby.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBullishGapUp.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBullishDragonFlyDoji.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBullishGraveStoneDoji.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBullishMorningDojiStar.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBullishMorningStar.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBullishHammer.Click += mnuWPFChartCandleStickPattern_Click;

                contextMenu.mnuWPFChartBearishEngulf.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBearishDarkCloudCover.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBearishThreeInsideDown.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBearishThreeOutSideDown.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBearishHarami.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBearishThreeBlackCrows.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBearishAbandonedBaby.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBearishGapDown.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBearishDragonFlyDoji.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBearishGraveStoneDoji.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBearishEveningDojiStar.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBearishEveningStar.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBearishHangingMan.Click += mnuWPFChartCandleStickPattern_Click;
			}
			catch (Exception ex)
			{
				Logger.Logger.Instance.LogException(ex);
			}
		}

        /// <summary>
        /// Turns the chart ribbon buttons on or off together. The same flag goes to every button,
        /// so no partial state is set here. If one call throws, the buttons after it keep their old
        /// state.
        /// </summary>
        private void EnableChartMenuItems(bool enable)
		{
			try
			{
				GlobalMethods.SetIsEnabled(afq, enable);
				GlobalMethods.SetIsEnabled(afi, enable);
				GlobalMethods.SetIsEnabled(afj, enable);
				GlobalMethods.SetIsEnabled(aek, enable);
				GlobalMethods.SetIsEnabled(ael, enable);
				GlobalMethods.SetIsEnabled(aem, enable);
				GlobalMethods.SetIsEnabled(aen, enable);
				GlobalMethods.SetIsEnabled(afg, enable);
				GlobalMethods.SetIsEnabled(afh, enable);
				GlobalMethods.SetIsEnabled(afl, enable);
				GlobalMethods.SetIsEnabled(afm, enable);
				GlobalMethods.SetIsEnabled(afn, enable);
				GlobalMethods.SetIsEnabled(afp, enable);
				GlobalMethods.SetIsEnabled(afs, enable);
				GlobalMethods.SetIsEnabled(aft, enable);
				GlobalMethods.SetIsEnabled(aga, enable);
				GlobalMethods.SetIsEnabled(afr, enable);
				GlobalMethods.SetIsEnabled(afv, enable);
				GlobalMethods.SetIsEnabled(afw, enable);
				GlobalMethods.SetIsEnabled(afx, enable);
				GlobalMethods.SetIsEnabled(afy, enable);
				GlobalMethods.SetIsEnabled(afz, enable);
				GlobalMethods.SetIsEnabled(afk, enable);
			}
			catch (Exception ex)
			{
				Logger.Logger.Instance.LogException(ex);
			}
		}

        /// <summary>
        /// Marks the current chart type, data setting and period in the chart context menu. Each
        /// argument is a MenuItem or null. Which ones are non-null picks the branch: all three,
        /// data and period only, or chart type and data only. Any other mix clears all three marks.
        /// The fields lg, lh and li hold the items marked last time, so each previous mark can be
        /// undone before a new one is set.
        /// </summary>
        public void WPFChartContextMenuHighLights(object senderChartType, object senderDataType, object senderInterval)
        {
            MenuItem menuItemChartType = null;
            MenuItem menuItemData = null;
            MenuItem menuItemTimePeriod = null;

            try
            {
                // Runs before the branch logic on every call, so each branch starts from the
                // default selection state.
                RestoreToDefaultSelectionMenuItem();

                // All three given. Each group follows the same order: restore the old item's
                // header from its DataContext, append the mark to the new item, then remember the
                // new item. If the old item is restored after the new one is marked, reselecting
                // the same item would lose its mark.
                if (senderChartType != null && senderDataType != null && senderInterval != null)
                {
                    menuItemChartType = senderChartType as MenuItem;
                    // lg is null before the first selection, so the restore is skipped then.
                    if (lg != null)
                    {
                        lg.Header = lg.DataContext;
                    }
                    if (menuItemChartType != null)
                    {
                        // The header is rebuilt from DataContext rather than appended to the
                        // current Header. Selecting the same item twice therefore never adds the
                        // mark twice. A null DataContext leaves only the mark.
                        menuItemChartType.Header = menuItemChartType.DataContext?.ToString() + SelectedMenuItemMark;
                    }
                    // Stored even when the cast failed, so lg can become null here. The next call
                    // then has nothing to restore.
                    lg = menuItemChartType;

                    menuItemData = senderDataType as MenuItem;
                    if (lh != null)
                    {
                        lh.Header = lh.DataContext;
                    }
                    if (menuItemData != null)
                    {
                        menuItemData.Header = menuItemData.DataContext?.ToString() + SelectedMenuItemMark;
                    }
                    lh = menuItemData;

                    menuItemTimePeriod = senderInterval as MenuItem;
                    if (menuItemTimePeriod != null)
                    {
                        // The period item's DataContext also becomes the ribbon button label.
                        // Unlike the header lines, this has no null-conditional, so a null
                        // DataContext throws here. The exception is logged and the rest of the
                        // update is skipped.
                        aen.Label = menuItemTimePeriod.DataContext.ToString();

                        if (li != null)
                        {
                            li.Header = li.DataContext;
                        }
                        menuItemTimePeriod.Header = menuItemTimePeriod.DataContext?.ToString() + SelectedMenuItemMark;
                        // li is replaced only when the cast succeeded. A non-MenuItem period
                        // argument keeps the previous period marked.
                        li = menuItemTimePeriod;
                    }
                }
                else if (senderDataType != null && senderInterval != null)
                {
                    menuItemData = senderDataType as MenuItem;
                    if (lh != null)
                    {
                        lh.Header = lh.DataContext;
                    }
                    if (menuItemData != null)
                    {
                        menuItemData.Header = menuItemData.DataContext?.ToString() + SelectedMenuItemMark;
                    }
                    lh = menuItemData;

                    menuItemTimePeriod = senderInterval as MenuItem;
                    if (menuItemTimePeriod != null)
                    {
                        aen.Label = menuItemTimePeriod.DataContext.ToString();

                        if (li != null)
                        {
                            li.Header = li.DataContext;
                        }
                        menuItemTimePeriod.Header = menuItemTimePeriod.DataContext?.ToString() + SelectedMenuItemMark;
                        li = menuItemTimePeriod;
                    }

                    // Clears the chart type mark only after the other two groups are done, so an
                    // exception above leaves it in place.
                    if (lg != null)
                    {
                        lg.Header = lg.DataContext;
                    }
                }
                else if (senderChartType != null && senderDataType != null)
                {
                    menuItemChartType = senderChartType as MenuItem;
                    if (lg != null)
                    {
                        lg.Header = lg.DataContext;
                    }
                    if (menuItemChartType != null)
                    {
                        menuItemChartType.Header = menuItemChartType.DataContext?.ToString() + SelectedMenuItemMark;
                    }
                    lg = menuItemChartType;

                    menuItemData = senderDataType as MenuItem;
                    if (menuItemData != null)
                    {
                        // Same rule as the period label: a null DataContext throws before the data
                        // header is touched.
                        aen.Label = menuItemData.DataContext.ToString();

                        if (lh != null)
                        {
                            lh.Header = lh.DataContext;
                        }
                        menuItemData.Header = menuItemData.DataContext?.ToString() + SelectedMenuItemMark;
                        lh = menuItemData;
                    }

                    if (li != null)
                    {
                        li.Header = li.DataContext;
                    }
                }
                else
                {
                    if (lg != null)
                    {
                        lg.Header = lg.DataContext;
                    }
                    if (li != null)
                    {
                        li.Header = li.DataContext;
                    }
                    if (lh != null)
                    {
                        lh.Header = lh.DataContext;
                    }
                }
                
            }
            catch (Exception ex)
            {
                // This method logs the text through LogMessage, while the other handlers in this
                // file use LogException.
                Logger.Logger.Instance.LogMessage(ex.ToString());
            }
		}

        /// <summary>
        /// Toggles a study item's checked state, then sets its header from the new state. The
        /// header must be computed after the toggle, because it reads IsChecked again. A sender
        /// that is not a MenuItem is ignored.
        /// </summary>
        public void mnuWPFChartAdvanceGraphOptions_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MenuItem e1 = sender as MenuItem;
                if (e1 == null)
                {
                    return;
                }

                GlobalMethods.SetIsChecked(e1, !GlobalMethods.GetIsChecked(e1));
                // When the item is checked, the header text swaps the Show resource string for the
                // Hide one. When it is unchecked, Hide is swapped back to Show.
                GlobalMethods.SetHeader(e1, GlobalMethods.GetIsChecked(e1) ? GlobalMethods.GetLclString(GlobalMethods.ToString(e1), ResourceManager.GetString("58263" /* Hide  */), ResourceManager.GetString("58264" /* Show  */)) : GlobalMethods.GetLclString(GlobalMethods.ToString(e1), ResourceManager.GetString("58264" /* Show  */), ResourceManager.GetString("58263" /* Hide  */)));
                // Enum.Parse throws if the DataContext text is not a StudyType name. The exception
                // lands in the catch after the check state and header have already changed.
                Constants.StudyType studyType = (Constants.StudyType)Enum.Parse(typeof(Constants.StudyType), GlobalMethods.ToString(e1.DataContext));
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }
    }
}

namespace Pelralix.TradeTiger
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Order;
    using Pelralix.TradeTiger.AddScrip;
    using Pelralix.TradeTiger.BulkOrder;
    using Pelralix.TradeTiger.Ticker;
    using Pelralix.TradeTiger.Chart;
    using Pelralix.TradeTiger.Tools;
    using Pelralix.TradeTiger.UserSettings;
    using Pelralix.TradeTiger.StrategySetting;
    using Pelralix.TradeTiger.MarketWatch;
    using Pelralix.TradeTiger.ExchangeIndices;
    using Pelralix.TradeTiger.TraderLibrary;
    using Pelralix.TradeTiger.PriceAlert;
    using Pelralix.TradeTiger.OptionCalculator;
    using Pelralix.TradeTiger.OrderServices;
    using Pelralix.TradeTiger.StockBoard;
    using System.Deployment.Application;
    using Microsoft.Win32;
    using System.Windows.Forms.Integration;
    using System.ServiceModel;
    using System.Windows.Input.StylusPlugIns;
    using Microsoft.Windows.Controls.Ribbon;

    public partial class MainWindow : Window
    {
        /// <summary>
        /// Marks the chosen chart-type menu item by appending a suffix to its header. The previous
        /// item's header is rebuilt from its Tag, so exactly one item carries the suffix.
        /// </summary>
        public void WPFChartMenuHighLightType(object sender)
        {
            try
            {
                MenuItem _curHighlightMenu = sender as MenuItem;
                // When lh is null, the candlestick item is highlighted first.
                if (lh == null)
                    HighlightChartTypeMenu(WinFormChartConstant.CHART_TYPE_CANDLESTICK);

                if (lg != null)
                {
                    // Restoring from Tag assumes the Tag holds the plain header text.
                    lg.Header = lg.Tag;
                }
                if (_curHighlightMenu != null)
                {
                    // A null Tag leaves only the suffix as the header. Non-MenuItem senders change
                    // nothing, and lg keeps the previous item.
                    _curHighlightMenu.Header = _curHighlightMenu.Tag?.ToString() + Constants.HIGHLIGHTED_MENU_SUFFIX;
                    lg = _curHighlightMenu;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ex);
            }
        }
    }
}
