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

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public void GraphWindow_OnRefreshGraph(GraphKey key)
        {
            try
            {
                List<GraphKey> graphkey = null;
                // The Bar and Tick cases pick the same charts: every open chart except the one
                // that raised the refresh. Any other data type leaves the list null and nothing is
                // sent.
                switch (GlobalMethods.GraphDataType(key))
                {
                    case Constants.GraphDataType.Bar:
                        graphkey = GraphDataService.GraphDataInstance.WinformChartContainerCollection.Values.ToList().Where(g => g.GraphData.IsOpenGraph==true &&  g.GraphData.GraphKey != key).ToList();
                        break;
                    case Constants.GraphDataType.Tick:
                        graphkey = GraphDataService.GraphDataInstance.WinformChartContainerCollection.Values.ToList().Where(g => g.GraphData.IsOpenGraph == true && g.GraphData.GraphKey != key).ToList();
                        break;
                    default:
                        break;
                }

                // An empty list skips the call altogether, so a single open chart does nothing.
                if (graphkey != null)
                {
                    if (graphkey.Count() > 0)
                    {
                        // Each other chart gets SendKeyToOtherGraph through
                        // CommonHelper.WhereParallelForEach, so the order in which the charts are
                        // refreshed is not fixed.
                        CommonHelper.WhereParallelForEach(graphkey, c => SendKeyToOtherGraph(key, c));
                    }
                }
            }
            catch (ArgumentNullException ex)
            {
                Logger.Logger.LogError("Satish-Error in GraphWindow_OnRefreshGraph method\t EoferrMsg :", ex);
            }
            catch (Exception e)
            {
                Logger.Logger.LogError("Satish-Error in GraphWindow_OnRefreshGraph method\t EoferrMsg :", e);
            }


        }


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


        #region Lefth screen Option Drag event 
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

        #endregion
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

        public void DisableRibbonButton()
        {
        }

        public void EnableRibbonButton()
        {
        }

        private void btnAdvancedGOptions_DropDownOpened(object sender, EventArgs e)
        {
            try
            {
                OrderBuilderAutomationHelper.SetMruItemEnabled(KL, false);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(ex);
            }
        }
        /// <summary>
        /// Only empties the study modify, remove and hide/unhide submenus.
        /// </summary>
        public void AddStudyToMenu()
        {
            contextMenu.mnuWPFChartStudyModify.Items.Clear();
            contextMenu.mnuWPFChartStudyRemove.Items.Clear();
            contextMenu.mnuWPFChartStudyHideUnhide.Items.Clear();
        }



        private void mnuWPFChartFormatIndicator_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Indicator formatting is skipped when the active chart is in MF mode.
                if (Common.GetMode(WindowHelper.CurrentActiveView) == WinFormChartConstant.Mode.MF)
                    return;
                GraphInfo.FormatIndicatorIsChecked(WindowHelper.CurrentActiveView, null, null);
            }
            catch (Exception f)
            {
                Logger.Logger.LogError(f);
            }
        }


        #region "Method to Create Orderdata with ltp, stop, target 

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

        #endregion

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
