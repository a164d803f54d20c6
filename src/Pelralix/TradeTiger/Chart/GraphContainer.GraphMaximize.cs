/*
 * Supports a chart container with graph-window housekeeping, price rounding and teardown.
 * InvokeSetFocus keeps a global focus-order list of graph tool-window names, and GraphMaximize
 * chooses a float sizing behavior from how many sibling windows are maximized. Several methods
 * reach the owning GraphBaseContainer three Parent levels up, marshalled onto the UI thread, to
 * get its chart book, chart book window and timer. GetRoundOffValue snaps prices to a tick grid
 * whose step comes from GetDivisor, or from price.Tick for integrated index and cash symbols;
 * UpdateMarketPrice keeps price.Tick current from live ticks. Most methods catch all exceptions,
 * report them through GeneralEvents.Reference and return an empty or zero-like value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Media.Imaging;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Tools;
using System.Windows.Interop;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        #region Functions

        #region Private
        /// <summary>
        /// Chooses between two icon files by the current symbol's client id, loads the file as a
        /// WPF BitmapFrame, and converts it to a GDI bitmap for the WinForms menu item. A client id
        /// that is not numeric makes Convert.ToDecimal throw, and that exception is reported and
        /// the item keeps its old image.
        /// </summary>
        public void SetCorpActionImage(ToolStripMenuItem mnuItem)
        {
            try
            {
                System.Windows.Controls.Image iconImage = new System.Windows.Controls.Image();
                string uri = string.Empty;

                if ((Convert.ToDecimal(Global.Global.GetCurrentSymbol(this).getClientId)) == 1)
                {
                    uri = Global.Global.getImagePath("corporate-action-icon.png");
                }
                else
                    uri = Global.Global.getImagePath("corporate_action.png");

                // RelativeOrAbsolute accepts whatever form getImagePath returns, either a full
                // path or a relative one.
                Uri uriPath = new Uri(uri, UriKind.RelativeOrAbsolute);

                BitmapFrame myBitmapFrame = BitmapFrame.Create(uriPath);
                iconImage.Source = myBitmapFrame;
                // The WPF image source cannot be set directly on a ToolStripMenuItem, so it goes
                // through BitmapFromSource and is then converted to 32bpp ARGB.
                mnuItem.Image = Global.Global.convertInBitapTo32BppArgb(Global.Global.BitmapFromSource(iconImage.Source), true);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ReportException(this, "Chart >> GraphContainer.cs >> SetCorpActionImage()" + ex.Message + "\r\n" + ex.StackTrace);
            }
        }

        #endregion

        #region Public

        /// <summary>
        /// Moves the given graph name to the end of the shared focus-order list, so the last entry
        /// is the most recently focused graph. It also records that name as the recently opened
        /// graph. Nothing happens if the global list has not been created.
        /// </summary>
        private static void InvokeSetFocus(string TwGraphName)
        {
            try
            {
                if (Global.Global.ToolWindowfocusOrder != null)
                {
                    List<string> focusstack = Global.Global.ToolWindowfocusOrder;
                    bool islock = false;
                    try
                    {
                        // The ref overload sets islock only once the lock is really taken, so the
                        // finally block releases only a lock that this thread holds.
                        Monitor.Enter(focusstack, ref islock);
                        // Removing before adding keeps one entry per name. For example,
                        // ["A","B","C"] with "A" becomes ["B","C","A"].
                        if (focusstack.Contains(TwGraphName))
                        {
                            focusstack.Remove(TwGraphName);
                        }

                        focusstack.Add(TwGraphName);
                        // This is set inside the lock, so the recorded name always matches the
                        // last entry added here.
                        Constants.RecentlyOpenedGraph = TwGraphName;
                    }
                    finally
                    {
                        if (islock)
                            Monitor.Exit(focusstack);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ReportException(null, "Chart=>GraphContainer.cs=>InvokeSetFocus()\r\n" + ex.Message);

            }
        }

        /// <summary>
        /// Public entry point for focus tracking, which forwards to InvokeSetFocus. That method
        /// already reports its own exceptions, so this catch only sees failures outside it.
        /// </summary>
        public static void TwGraph_SetFocus(string TwGraphName)
        {
            try
            {
                InvokeSetFocus(TwGraphName);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ReportException(null, "Chart=>GraphContainer.cs=>TwGraph_SetFocus()\r\n" + ex.Message);
            }
        }

        /// <summary>
        /// Returns the chartbook initial reference. If the graph is maximized, the chartbook instance inside graphcontainer can not be used.
        /// This function can be used to retrieve the reference.
        /// </summary>
        /// <returns></returns>
        public ChartBook GetChartBookBeforeGraphMaximize()
        {
            // The result is typed as object so the lambda below can assign it from the UI thread.
            object containerObj = null;
            ChartBook chartbook = null;
            try
            {
                // The Parent chain is read through Invoke when called off the UI thread, because
                // WinForms controls are accessed on their owning thread. If any of the three
                // parents is null, the NullReferenceException is caught and reported, and null is
                // returned.
                if (InvokeRequired)
                    this.Invoke(new MethodInvoker(() =>
                    {
                        containerObj = this.Parent.Parent.Parent as GraphBaseContainer;
                    }));
                else
                    containerObj = this.Parent.Parent.Parent as GraphBaseContainer;

                // Returns null when the third ancestor is not a GraphBaseContainer or when it has
                // no ChartBookControl.
                if (containerObj != null && (containerObj as GraphBaseContainer).ChartBookControl != null)
                    chartbook = (containerObj as GraphBaseContainer).ChartBookControl;
            }
            catch (Exception excep)
            {
                GeneralEvents.Reference.ReportException(null, "Chart=>GraphContainer.cs=>GetChartBookBeforeGraphMaximize()\r\n" + excep.Message);
            }
            return chartbook;
        }

        /// <summary>
        /// Returns the Graphwindow.chartbook initial reference. If the graph is maximized, the Graphwindow.chartbook instance can not be used.
        /// This function can be used to retrieve the reference.
        /// </summary>
        /// <returns></returns>
        public ChartBookWindow GetChartBookWindowBeforeGraphMaximize()
        {
            // Uses the same three-level Parent lookup and thread marshalling as
            // GetChartBookBeforeGraphMaximize, but returns the container's cbw instead of its
            // ChartBookControl.
            object containerObj = null;
            ChartBookWindow chartbook = null;
            try
            {
                if (InvokeRequired)
                    this.Invoke(new MethodInvoker(() =>
                    {
                        containerObj = this.Parent.Parent.Parent as GraphBaseContainer;
                    }));
                else
                    containerObj = this.Parent.Parent.Parent as GraphBaseContainer;

                // Null results from a missing container and from an unset cbw cannot be told
                // apart.
                if (containerObj != null && (containerObj as GraphBaseContainer).cbw != null)
                    chartbook = (containerObj as GraphBaseContainer).cbw;
            }
            catch (Exception excep)
            {
                GeneralEvents.Reference.ReportException(null, "Chart=>GraphContainer.cs=>GetChartBookBeforeGraphMaximize()\r\n" + excep.Message);
            }
            return chartbook;
        }

        /// <summary>
        /// Sets how a graph tool window sizes when floated or maximized. The setting goes on the
        /// parent container when it counts as maximized as a group, and on the single tool window
        /// otherwise. A null window is ignored.
        /// </summary>
        public static void GraphMaximize(ToolWindow ToolWindow_Graph)
        {
            try
            {
                if (ToolWindow_Graph == null)
                    return;

                // Starts as true, so a lone window, a window without a ToolWindowContainer parent,
                // or siblings whose IsMaximized is null all count as maximized.
                bool formermaximize = true;
                try
                {
                    ToolWindowContainer parentToolWindowContainer = ToolWindow_Graph.Parent as ToolWindowContainer;
                    if (parentToolWindowContainer != null)
                    {
                        if (parentToolWindowContainer.ToolWindows != null)
                        {
                            // Only groups of two or more windows are scanned. A single window
                            // never clears the flag.
                            if (parentToolWindowContainer.ToolWindows.Count > 1)
                            {
                                for (int i = 0; i < parentToolWindowContainer.ToolWindows.Count; i++)
                                {
                                    ToolWindow tmpToolWindow = parentToolWindowContainer.ToolWindows[i] as ToolWindow;
                                    // A sibling clears the flag only when IsMaximized has a value
                                    // and that value is false. For example, states {true, null,
                                    // false} give false, while {true, null} stay true.
                                    if (tmpToolWindow != null && tmpToolWindow.IsMaximized.HasValue && tmpToolWindow.IsMaximized != true)
                                    {
                                        formermaximize = false;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception excep)
                {
                    // Any failure while inspecting the siblings falls back to setting the behavior
                    // on the individual window.
                    formermaximize = false;
                }

                if (formermaximize)
                {
                    // if first graph maximized then use specific grid setting
                    ToolWindowContainer parentToolWindowContainer = ToolWindow_Graph.Parent as ToolWindowContainer;
                    if (parentToolWindowContainer != null)
                    {
                        // Floating windows size their content only, while docked ones also size
                        // the form. The same choice is made in both branches; only the target
                        // object differs.
                        if (ToolWindow_Graph.IsFloating)
                            parentToolWindowContainer.FloatSizingBehavior = FloatSizingBehavior.ContentSizingOnly;
                        else
                            parentToolWindowContainer.FloatSizingBehavior = FloatSizingBehavior.ContentSizingAndFormSizing;
                    }
                }
                else
                {
                    if (ToolWindow_Graph.IsFloating)
                        ToolWindow_Graph.FloatSizingBehavior = FloatSizingBehavior.ContentSizingOnly;
                    else
                        ToolWindow_Graph.FloatSizingBehavior = FloatSizingBehavior.ContentSizingAndFormSizing;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ReportException(null, "Chart=>GraphContainer.cs=>GraphMaximond()\r\n" + ex.Message);
            }
        }

        /// <summary>
        /// Unregisters the data events and disposes the menu items and timers of the graph.
        /// </summary>
        public void Dispose()
        {
            // Unsubscribing with a new delegate instance works because delegates compare equal by
            // target and method. The handlers are removed first so that no data callback reaches
            // this control while its items are being disposed.
            try
            {
                // Keep this code above others because deregister datastore oncomplete event.
                ChartBuffer.OnDataFill -= new ChartBuffer.OnDataFillHandler(ChartBuffer_OnDataFill);
                ChartBuffer.OnDataAdd -= new ChartBuffer.OnDataAddHandler(ChartBuffer_OnDataAdd);
                ChartBuffer.OnDataUpdate -= new ChartBuffer.OnDataUpdateHandler(ChartBuffer_OnDataUpdate);
                ChartBuffer.OnDataProgress -= new ChartBuffer.OnDataProgressHandler(ChartBuffer_OnDataProgress);
                DataStore.OnDataComplete -= new DataStore.OnDataCompleteHandler(DataStore_OnDataComplete);

                // Each item is checked for null, so Dispose can run on a control whose menus were
                // only partly created. Because everything sits in one try block, an exception from
                // any Dispose call skips every later step, including stopping the timer, and is
                // only reported.
                if (cl != null)
                {
                    cl.Dispose();
                }
                if (cmProperties != null)
                {
                    cmProperties.Dispose();
                }
                if (cmShowLiveStudies != null)
                {
                    cmShowLiveStudies.Dispose();
                }
                if (cmDeleteStudies != null)
                {
                    cmDeleteStudies.Dispose();
                }
                if (cmCopy != null)
                {
                    cmCopy.Dispose();
                }
                if (cmCopyImage != null)
                {
                    cmCopyImage.Dispose();
                }
                if (cmSaveScreenShot != null)
                {
                    cmSaveScreenShot.Dispose();
                }
                if (cmExportToCSV != null)
                {
                    cmExportToCSV.Dispose();
                }
                if (cmExportToISightDataFeed != null)
                {
                    cmExportToISightDataFeed.Dispose();
                }
                if (cmPrint != null)
                {
                    cmPrint.Dispose();
                }
                if (cmIndicator != null)
                {
                    cmIndicator.Dispose();
                }
                if (cmPattern != null)
                {
                    cmPattern.Dispose();
                }
                if (cmPivot != null)
                {
                    cmPivot.Dispose();
                }
                if (cmMovingAverage != null)
                {
                    cmMovingAverage.Dispose();
                }
                if (cmGartly != null)
                {
                    cmGartly.Dispose();
                }
                if (cmThreeDrive != null)
                {
                    cmThreeDrive.Dispose();
                }
                if (cmTwoDrive != null)
                {
                    cmTwoDrive.Dispose();
                }
                if (cmPointABC != null)
                {
                    cmPointABC.Dispose();
                }
                if (cmABCD != null)
                {
                    cmABCD.Dispose();
                }
                if (cmAbstract != null)
                {
                    cmAbstract.Dispose();
                }
                if (cmCoordiantes != null)
                {
                    cmCoordiantes.Dispose();
                }
                if (cmLine != null)
                {
                    cmLine.Dispose();
                }
                if (cmHorizontalLine != null)
                {
                    cmHorizontalLine.Dispose();
                }
                if (cmParallelLine != null)
                {
                    cmParallelLine.Dispose();
                }
                if (cmTrendChannel != null)
                {
                    cmTrendChannel.Dispose();
                }
                if (cmAndrewPitchFork != null)
                {
                    cmAndrewPitchFork.Dispose();
                }
                if (cmVerticalLine != null)
                {
                    cmVerticalLine.Dispose();
                }
                if (cmFibonacciArcs != null)
                {
                    cmFibonacciArcs.Dispose();
                }
                if (cmFibonacciRetracements != null)
                {
                    cmFibonacciRetracements.Dispose();
                }
                if (cmFibonacciFans != null)
                {
                    cmFibonacciFans.Dispose();
                }
                if (cmFibonacciCircles != null)
                {
                    cmFibonacciCircles.Dispose();
                }
                if (cmRetracementAndFAExtensions != null)
                {
                    cmRetracementAndFAExtensions.Dispose();
                }
                if (cm52wkHighLowNumBars != null)
                {
                    cm52wkHighLowNumBars.Dispose();
                }
                if (cm52wkHighLowOff != null)
                {
                    cm52wkHighLowOff.Dispose();
                }
                if (cm52wkHighLowShowLast != null)
                {
                    cm52wkHighLowShowLast.Dispose();
                }
                if (cm52wkHighLowTwoLines != null)
                {
                    cm52wkHighLowTwoLines.Dispose();
                }
                if (cmboxShowChangeNum != null)
                {
                    cmboxShowChangeNum.Dispose();
                }
                if (cmImplied != null)
                {
                    cmImplied.Dispose();
                }
                if (cmDeleteAllLines != null)
                {
                    cmDeleteAllLines.Dispose();
                }
                if (cmDeleteAllPatterns != null)
                {
                    cmDeleteAllPatterns.Dispose();
                }
                if (cmDeleteAllIndicators != null)
                {
                    cmDeleteAllIndicators.Dispose();
                }
                if (cmDeleteAllPivotStudies != null)
                {
                    cmDeleteAllPivotStudies.Dispose();
                }
                if (ciF1KeySolutions != null)
                {
                    ciF1KeySolutions.Dispose();
                }
                if (ciOnlineSupport != null)
                {
                    ciOnlineSupport.Dispose();
                }
                if (ciAbout != null)
                {
                    ciAbout.Dispose();
                }
                if (cmDay != null)
                {
                    cmDay.Dispose();
                }
                if (cm1Day != null)
                {
                    cm1Day.Dispose();
                }
                if (cm2Days != null)
                {
                    cm2Days.Dispose();
                }
                if (cm3Days != null)
                {
                    cm3Days.Dispose();
                }
                if (cm5Days != null)
                {
                    cm5Days.Dispose();
                }
                if (cm6Days != null)
                {
                    cm6Days.Dispose();
                }
                if (cm7Days != null)
                {
                    cm7Days.Dispose();
                }
                if (cm1Week != null)
                {
                    cm1Week.Dispose();
                }
                if (cm2Week != null)
                {
                    cm2Week.Dispose();
                }
                if (cm3Week != null)
                {
                    cm3Week.Dispose();
                }
                if (cm4Week != null)
                {
                    cm4Week.Dispose();
                }
                if (cm1Month != null)
                {
                    cm1Month.Dispose();
                }
                if (cm2Months != null)
                {
                    cm2Months.Dispose();
                }
                if (cm3Months != null)
                {
                    cm3Months.Dispose();
                }
                if (cm6Months != null)
                {
                    cm6Months.Dispose();
                }
                if (cm1Year != null)
                {
                    cm1Year.Dispose();
                }
                if (cm2Years != null)
                {
                    cm2Years.Dispose();
                }
                if (cmCustomDateRange != null)
                {
                    cmCustomDateRange.Dispose();
                }
                if (cmCrosshairCursor != null)
                {
                    cmCrosshairCursor.Dispose();
                }
                if (cmLineHereCursor != null)
                {
                    cmLineHereCursor.Dispose();
                }
                if (cmHorizontalLineHereCursor != null)
                {
                    cmHorizontalLineHereCursor.Dispose();
                }
                if (cmCrosshairComplete != null)
                {
                    cmCrosshairComplete.Dispose();
                }
                if (cmCrosshairPrice != null)
                {
                    cmCrosshairPrice.Dispose();
                }
                if (cmCrosshairSnapTo != null)
                {
                    cmCrosshairSnapTo.Dispose();
                }
                if (cmCrosshairTime != null)
                {
                    cmCrosshairTime.Dispose();
                }
                if (cmCrosshairOff != null)
                {
                    cmCrosshairOff.Dispose();
                }
                if (cmGraphSmall != null)
                {
                    cmGraphSmall.Dispose();
                }
                if (cmGraphMedium != null)
                {
                    cmGraphMedium.Dispose();
                }
                if (cmGraphLarge != null)
                {
                    cmGraphLarge.Dispose();
                }
                if (cmGraphSizeCustom != null)
                {
                    cmGraphSizeCustom.Dispose();
                }
                if (cm1Minute != null)
                {
                    cm1Minute.Dispose();
                }
                if (cm2Minutes != null)
                {
                    cm2Minutes.Dispose();
                }
                if (cm3Minutes != null)
                {
                    cm3Minutes.Dispose();
                }
                if (cm4Minutes != null)
                {
                    cm4Minutes.Dispose();
                }
                if (cm5Minutes != null)
                {
                    cm5Minutes.Dispose();
                }
                if (cm6Minutes != null)
                {
                    cm6Minutes.Dispose();
                }
                if (cm10Minutes != null)
                {
                    cm10Minutes.Dispose();
                }

                // The timer is stopped before it is disposed, so no further Tick event is raised
                // on a control that is being torn down.
                OIDataTimer.Stop();
                OIDataTimer.Dispose();
            }
            catch (Exception excep)
            {
                GeneralEvents.Reference.ReportException(null, "Chart=>GraphContainer.cs=>Dispose()\r\n" + excep.Message + "\r\n" + excep.StackTrace);
            }
        }

        /// <summary>
        /// return other studies like pivot though the global data structure is graphindiacator type 
        /// </summary>
        /// <returns></returns>
        public List<string> GetStudyNamesInMyAnalysis()
        {
            // Walks every GraphDesigner in graphInstContainer and collects the titles of those
            // whose StudyType HelpingClass.IsOtherStudy accepts. Titles come back in dictionary
            // enumeration order, and duplicate titles are kept.
            List<string> retVal = new List<string>();
            try
            {

                Dictionary<string, GraphDesigner>.ValueCollection valueCol = graphInstContainer.Values;
                foreach (GraphDesigner gdr in valueCol)
                {
                    if (HelpingClass.IsOtherStudy(gdr.StudyType))
                    {
                        retVal.Add(gdr.Title);
                    }
                }
            }
            catch (Exception excep)
            {
                // On failure, the list is returned with whatever titles were collected before the
                // exception, so callers may get a partial list rather than an empty one.
                GeneralEvents.Reference.ReportException(this, "Chart=>GraphContainer.cs=>GetStudyNamesInMyAnalysis()\r\n" + excep.Message);
            }
            return retVal;
        }

        /// <summary>
        /// Shows or hides chart menu entries according to the symbol's broker and the global
        /// started and live flags. isEnable only receives the chained values and is not read
        /// afterwards. Unlike most methods here, this one has no try block, so its exceptions go to
        /// the caller.
        /// </summary>
        public void SetGraphMenuVisiblity()
        {
            bool isEnable;
            // For the three ProStars brokers, specifications, market depth, graph type and live
            // candle are always hidden, whatever the global flags are.
            if (Global.Global.GetCurrentSymbol(this).getTechalBroker == ((int)Global.Constants.AdvancedBroker.ProStarsIndex).ToString() || currentSymbol.getTechalBroker == ((int)Global.Constants.AdvancedBroker.ProStarsCDX).ToString() || Global.Global.GetCurrentSymbol(this).getTechalBroker == ((int)Global.Constants.AdvancedBroker.ProStarsMCX).ToString())
            {
                cmSpecifications.Visible = cmMarketDepth.Visible = isEnable = false;
                cmGraphType.Visible = cmLiveCandle.Visible = isEnable = false;

                // CDX and MCX also hide the multiple-time-frame study entry and its separator.
                // ProStarsIndex leaves those two entries in whatever state they already had.
                if (currentSymbol.getTechalBroker == ((int)Global.Constants.AdvancedBroker.ProStarsCDX).ToString() || Global.Global.GetCurrentSymbol(this).getTechalBroker == ((int)Global.Constants.AdvancedBroker.ProStarsMCX).ToString())
                {
                    cmStudyMultipleTimeFrame.Visible = tSSeparatorStudyMultipleTimeFrame.Visible = isEnable = false;
                }
            }
            else
            {
                // For other brokers, specifications and market depth follow Global.isStarted.
                // Multiple time frame, its separator, graph type and live candle follow
                // Global.IsLiveMode.
                cmSpecifications.Visible = cmMarketDepth.Visible = isEnable = Global.Global.isStarted;
                cmStudyMultipleTimeFrame.Visible = tSSeparatorStudyMultipleTimeFrame.Visible = isEnable = cmGraphType.Visible = cmLiveCandle.Visible = Global.Global.IsLiveMode;
            }
        }

        /// <summary>
        /// To fetch the character before the special symbol (Ex. IFSCHG$M5 As we need to pass M5)
        /// </summary>
        /// <param name="ETSTool">Graph ToolWindow</param>
        /// <returns>retVal which is the string before $ symbol (Ex: M5)</returns> 
        public static string IgniteKeySpilt(Target1New ETSTool)
        {
            try
            {
                // An empty key is rejected even when Interval is set, so Interval is only used for
                // tools that also have a key.
                if (Global.Utility.IsNullOrEmpty(ETSTool.Key))
                {
                    GeneralEvents.Reference.Information(null, "Chart=>GraphContainer.cs=>IgniteKeySpilt()=>ETSTool.Key is null or empty");
                    return string.Empty;
                }

                // A non-empty Interval takes priority, and the key is parsed only when Interval is
                // empty.
                if (Global.Utility.IsNullOrEmpty(ETSTool.Interval))
                {
                    // Split takes the second part only. "IFSCHG$M5" gives "M5", "A$B$C" gives "B",
                    // and "A$" gives an empty string.
                    if (ETSTool.Key.Contains("$"))
                        return ETSTool.Key.Split('$')[1];
                    else
                    {
                        GeneralEvents.Reference.Information(null, "Chart=>GraphContainer.cs=>IgniteKeySpilt()=>ETSTool.Key not containing $ symbol  ->" + ETSTool.Key);
                        return string.Empty;
                    }
                }
                else
                {
                    return ETSTool.Interval;
                }
            }
            catch (Exception excep)
            {
                GeneralEvents.Reference.ReportException(null, "Chart=>GraphContainer.cs=>IgniteKeySpilt()=>ETSTool.Key " + ETSTool.Key + " //" + "\r\n" + excep.Message);
                // Null on an exception is distinct from the empty string returned for a missing
                // key or a missing '$'. If ETSTool itself is null, building this message throws
                // again inside the catch, and that exception reaches the caller.
                return null;
            }
        }

        /// <summary>
        /// To fetch the character before the special symbol (Ex. IFSCHG$M5 As we need to pass M5)
        /// </summary>
        /// <param name="interval">interval</param>
        /// <returns>retVal which is the string before $ symbol (Ex: M5)</returns> 
        public static string IgniteKeySpilt(string interval)
        {
            // Works like the tool-based overload but parses the given string directly, with no
            // fallback to an Interval value.
            try
            {
                if (Global.Utility.IsNullOrEmpty(interval))
                {
                    GeneralEvents.Reference.Information(null, "Chart=>GraphContainer.cs=>IgniteKeySpilt()=>ETSTool.Key is null or empty");
                    return string.Empty;
                }

                // For example, "IFSCHG$M5" returns "M5". Text after a second '$' is dropped.
                if (interval.Contains("$"))
                    return interval.Split('$')[1];
                else
                {
                    GeneralEvents.Reference.Information(null, "Chart=>GraphContainer.cs=>IgniteKeySpilt()=>ETSTool.Key not containing $ symbol  ->" + interval);
                    return string.Empty;
                }
            }
            catch (Exception excep)
            {
                GeneralEvents.Reference.ReportException(null, "Chart=>GraphContainer.cs=>IgniteKeySpilt()=>ETSTool.Key " + interval + " //" + "\r\n" + excep.Message);
                return null;
            }
        }

        /// <summary>
        /// Tears down the chart resources of this graph and of its owning GraphBaseContainer.
        /// Double buffering and aTimer are released first, then the container's chart book and
        /// chart book window if they have not already been disposed.
        /// </summary>
        public void DisposeChartResources()
        {
            try
            {
                this.SetDoubleBuffered(false);

                aTimer.Dispose();

                object containerObj = null;
                // Finds the container through the same three-level Parent lookup as the getters
                // above, marshalled onto the UI thread.
                if (InvokeRequired)
                    this.Invoke(new MethodInvoker(() => { containerObj = this.Parent.Parent.Parent as GraphBaseContainer; }));
                else
                    containerObj = this.Parent.Parent.Parent as GraphBaseContainer;

                if (containerObj != null)
                {
                    GraphBaseContainer graphbaseContainer = containerObj as GraphBaseContainer;
                    if (graphbaseContainer.ChartBookControl != null)
                    {
                        // The IsDisposed check lets this run more than once without disposing the
                        // chart book twice.
                        if (!graphbaseContainer.ChartBookControl.IsDisposed)
                        {
                            // The graph is deleted while the chart book control is still live, and
                            // only afterwards are its timer and the control disposed.
                            Global.Global.DeleteGraph(graphbaseContainer, false);
                            graphbaseContainer.CBTimer.Dispose();
                            WinFormsUtils.Dispose(graphbaseContainer.ChartBookControl);
                        }
                    }
                    // The window is checked separately, so it is released even when
                    // ChartBookControl is null or already disposed.
                    if (graphbaseContainer.cbw != null)
                    {
                        if (!graphbaseContainer.cbw.IsDisposed)
                            WinFormsUtils.Dispose(graphbaseContainer.cbw);
                    }
                }
            }
            catch (Exception excep)
            {
                GeneralEvents.Reference.ReportException(null, excep.Message + "\r\n" + excep.StackTrace);
            }
        }

        /// <summary>
        /// Works for both round off and external NSE UI rounding
        /// </summary>
        /// <param name="dividend">price value input for round off</param>
        /// <param name="Entry">price upto which round off is defined</param>
        /// <returns></returns>
        public float GetRoundOffValue(float dividend, float Entry = 0f)
        {
            int divisior;
            int quotient = 0;

            try
            {
                // GetDivisor gives the tick step in hundredths of a unit, or ten-thousandths for
                // currency. A step of 5 means 0.05 for a normal price and 0.0005 for a currency
                // price.
                divisior = GetDivisor();
                // For integrated index and cash symbols, the step comes from price.Tick after
                // UpdatePriceTick refreshes it, as long as the tick is positive. For example, Tick
                // 0.05 gives 0.05 * 100 = 5.
                if (Global.Global.GetCurrentSymbol(this).getTechalBroker == ((int)Global.Constants.AdvancedBroker.IntegratedIndex).ToString()
                    || Global.Global.GetCurrentSymbol(this).getTechalBroker == ((int)Global.Constants.AdvancedBroker.IntegratedCash).ToString())
                {
                    UpdatePriceTick();
                    if (price != null)
                    {
                        if (price.Tick > 0)
                            divisior = (int)(price.Tick * 100);
                    }
                }

                decimal dTemp;
                // Currency prices are snapped using four decimals, and all other prices using two.
                if (iscurrency)
                {
                    //round off to fourth decimal
                    decimal base4 = Math.Round(Convert.ToDecimal(dividend), 4);
                    decimal remain4 = base4;

                    //convert to paise
                    dTemp = remain4 - Convert.ToDecimal((int)remain4);
                    dTemp = dTemp * 10000;

                    //check to round off to either top or bottom
                    remain4 = dTemp % Convert.ToDecimal(divisior);
                    quotient = (int)dTemp / divisior;
                    // The threshold uses integer division, so for divisor 25 it is 12. Example:
                    // 82.12347 rounds to 82.1235, whose fraction is 1235 units; 1235 % 25 = 10,
                    // which is below 12, so the result is 49 * 25 = 1225, giving 82.1225.
                    if (remain4 >= Convert.ToDecimal(divisior / 2))
                    {
                        dTemp = Convert.ToDecimal((quotient + 1) * divisior);
                    }
                    else
                    {
                        dTemp = Convert.ToDecimal(quotient * divisior);
                    }

                    //convert back to current state
                    float fTemp = (float)Convert.ToDouble(Convert.ToDecimal((int)base4) + (dTemp / 10000));
                    // When the snapped value lands exactly on Entry, it is pushed one step away
                    // from Entry, in the direction of the original price. This keeps a rounded
                    // price from equalling the reference price.
                    if (fTemp == Entry)
                    {
                        if ((dividend - Entry) < 0)
                            fTemp -= (divisior / 10000f);
                        else
                            fTemp += (divisior / 10000f);
                    }
                    return fTemp;
                }
                else
                {
                    //round off to second decimal
                    decimal base2 = Math.Round(Convert.ToDecimal(dividend), 2);
                    decimal remain2 = base2;

                    //convert to paise
                    dTemp = remain2 - Convert.ToDecimal((int)remain2);
                    dTemp = dTemp * 100;

                    //check to round off to either top or bottom
                    remain2 = dTemp % Convert.ToDecimal(divisior);
                    quotient = (int)dTemp / divisior;
                    // With divisor 5, a remainder of 2, 3 or 4 rounds up. With divisor 1, the
                    // threshold is 0, so the remainder is always 0 and the value is kept.
                    if (remain2 >= Convert.ToDecimal(divisior / 2))
                    {
                        dTemp = Convert.ToDecimal((quotient + 1) * divisior);
                    }
                    else
                    {
                        dTemp = Convert.ToDecimal(quotient * divisior);
                    }

                    //convert back to current state
                    float fTemp = (float)Convert.ToDouble(Convert.ToDecimal((int)base2) + (dTemp / 100));
                    if (fTemp == Entry)
                    {
                        if ((dividend - Entry) < 0)
                            fTemp -= (divisior / 100f);
                        else
                            fTemp += (divisior / 100f);
                    }
                    return fTemp;
                }
            }
            catch (ArgumentOutOfRangeException exc)
            {
                GeneralEvents.Reference.ReportException(null, "Chart=>GraphContainer.cs>>GetRoundOffValue()" + "\r\n" + exc.Message);
                // Each failure returns 0, which a caller cannot tell apart from a real price of
                // zero.
                return 0f;
            }
            catch (OverflowException exc)
            {
                GeneralEvents.Reference.ReportException(null, "Chart=>GraphContainer.cs>>GetRoundOffValue()" + "\r\n" + exc.Message);
                return 0f;
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.ReportException(null, "Chart=>GraphContainer.cs>>GetRoundOffValue()" + "\r\n" + exc.Message);
                return 0f;
            }
        }

        /// <summary>
        /// Decides the divisor based on the type of the curretn scrip selected.
        /// </summary>
        /// <returns></returns>
        private int GetDivisor()
        {
            // Looks up the current symbol's master record and returns its tick step in hundredths.
            // The default is 5 whenever the record is missing or of an unexpected type, and
            // whenever an exception is thrown.
            try
            {
                object item = Global.Global.selectedSystemSymbolMaster(Global.Global.GetCurrentSymbol(this).getTechalBroker, Global.Global.GetCurrentSymbol(this).getSymbolName);
                if (item == null)
                {

                    return 5;
                }

                string techalBroker = Global.Global.GetCurrentSymbol(this).getTechalBroker;
                if ((techalBroker == ((int)Global.Constants.AdvancedBroker.ProStarsMCX).ToString())
                    || (techalBroker == ((int)Global.Constants.AdvancedBroker.IntegratedMCX).ToString()))
                {
                    CommScripMaster instrument = item as CommScripMaster;
                    if (instrument == null)
                    {

                        return 5;
                    }

                    // A missing or "undefined" series is replaced with "OPTIDX" on the record
                    // object itself, so the default stays on that record for later lookups.
                    if (instrument.Series == null || instrument.Series == "undefined")
                    {
                        instrument.Series = "OPTIDX";
                    }

                    return Global.Global.intEBTick(instrument.Series);
                }
                else if ((techalBroker == ((int)Global.Constants.AdvancedBroker.ProStarsCDX).ToString())
                    || (techalBroker == ((int)Global.Constants.AdvancedBroker.IntegratedCDX).ToString()))
                {
                    // Because the test uses ||, the series tick is used whenever either the
                    // current segment or the selected segment is not cash. The fixed step of 5 is
                    // returned only when both are cash.
                    if ((Global.Global.CurrentSegment() != Constants.TradeStatus.tsCash)
                        || (Global.Global.SelectedSegment() != Constants.TradeStatus.tsCash))
                    {
                        CurrencyScripMaster instrument = item as CurrencyScripMaster;
                        if (instrument == null)
                        {

                            return 5;
                        }

                        if (instrument.Series == null || instrument.Series == "undefined")
                        {
                            instrument.Series = "OPTIDX";
                        }

                        return Global.Global.intEBTick(instrument.Series);
                    }
                    else
                    {

                        return 5;
                    }
                }
                else if (techalBroker == ((int)Global.Constants.AdvancedBroker.IntegratedIndex).ToString())
                {
                    CashScripMaster cs = item as CashScripMaster;
                    if (cs == null)
                    {

                        return 5;
                    }
                    // A zero tick is replaced with 0.05 on the record itself and returns 5. For
                    // example, a tick of 0.10 returns 10.
                    if (cs.tick == 0)
                    {
                        cs.tick = 5;
                    }

                    return (int)(cs.tick * 100M);
                }
                else if (techalBroker == ((int)Global.Constants.AdvancedBroker.IntegratedCash).ToString())
                {
                    CashScripMaster cs = item as CashScripMaster;
                    if (cs == null)
                    {

                        return 1;
                    }
                    // Cash symbols default to a tick of 0.01, which returns 1, where the index
                    // branch uses 0.05.
                    if (cs.tick == 0)
                    {
                        cs.tick = 1;
                    }

                    return (int)(cs.tick * 100M);
                }
                else
                {
                    return 5;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ReportException(null, "Chart=>GraphContainer.cs>>GetDivisor()" + "\r\n" + ex.Message);
                return 5;
            }
        }

        /// <summary>
        /// Updates the market price with the latest tick price.
        /// </summary>
        /// <param name="tick">tick</param>
        public void UpdateMarketPrice(Tick tick)
        {
            try
            {
                // The tick, its LTP and price must all be present. Otherwise only the missing
                // price or tick is logged, and a null LTP is not logged.
                if ((tick != null) && (tick.LTP != null) && (price != null))
                {
                    // Because && binds tighter than ||, the token match applies only to integrated
                    // cash symbols. Integrated index symbols accept any tick.
                    if ((Global.Global.GetCurrentSymbol(this).getTechalBroker == ((int)Global.Constants.AdvancedBroker.IntegratedIndex).ToString())
                        || (Global.Global.GetCurrentSymbol(this).getTechalBroker == ((int)Global.Constants.AdvancedBroker.IntegratedCash).ToString()
                            && Global.Global.GetCurrentSymbol(this).getSymbolName == (tick.getActToken)))
                    {
                        try
                        {
                            // LTP is read as hundredths. For example, an LTP of 250 gives 2.50.
                            decimal nTemp = Convert.ToDecimal(tick.LTP) / 100;

                            // A zero price resets Tick to the master record's tick, or to 1 when
                            // the record is not a CashScripMaster.
                            if (nTemp == 0)
                            {
                                CashScripMaster cs = Global.Global.selectedSystemSymbolMaster(currentSymbol.getTechalBroker.ToString(), currentSymbol.getSymbolName) as CashScripMaster;
                                if (cs != null)
                                {
                                    this.price.Tick = cs.tick;
                                }
                                else
                                {
                                    this.price.Tick = 1;
                                }

                            }
                            else if (nTemp > this.price.Tick)
                            {
                                this.price.Tick = nTemp;
                            }
                        }
                        catch (Exception excep)
                        {
                            GeneralEvents.Reference.ReportException("Chart=>GraphContainer.cs=>UpdateMarketPrice()", excep.Message + "\r\nError in updating market price for a tick.\r\n" + excep.StackTrace);
                        }
                    }
                }
                else
                {
                    if (price == null)
                    {
                        GeneralEvents.Reference.Information(this, "Inst is null at Chart=>GraphContainer.cs=>UpdateMarketPrice()");
                    }
                    if (tick == null)
                    {
                        GeneralEvents.Reference.Information(this, "tick is null at Chart=>GraphContainer.cs=>UpdateMarketPrice()");
                    }
                }
            }
            catch (Exception excep)
            {
                GeneralEvents.Reference.ReportException("Chart=>GraphContainer.cs=>UpdateMarketPrice()", excep.Message + "\r\nError in updating market price for a tick.\r\n" + excep.StackTrace);
            }
        }


        #endregion

        #endregion
    }
}
