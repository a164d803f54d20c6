/*
 * Handles part of a chart container's interaction and refresh logic: forwarding link keys to
 * attached handlers, turning a dragged magnifying or measure tool into the current selection,
 * rebuilding draw parameters after data changes, classifying graph types as studies, and
 * cancelling tooltips the pointer has left. SetDrawParams is the main path. It stops the timer,
 * loads data for intraday, historic or EOD charts and reloads tools. It then recomputes the value
 * range and refreshes whichever volume, volatility, put-call-ratio, market-depth, all-details and
 * CPR studies are present in graphInstContainer. Selection state is shared through static
 * SelectTool, TTContext and TagGraphAreaRectangle members, which the selection methods fill before
 * the drag counter is reset. UI work is marshalled with BeginInvoke or Invoke when a call arrives
 * off the UI thread.
 */
using ActiproSoftware.Windows.Controls;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.Chart
{
  public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
  {
    #region Events

    /// <summary>
    /// Forwards a scrip link request to the axn handler only when the key is a different object
    /// from this chart's own GraphKey. Both sides are cast to object, so this is a reference
    /// comparison, and an equal but separate key instance is still forwarded.
    /// </summary>
    private void OnGraphLinkByScrip(Pelralix.TradeTiger.Global.GraphKey pGraphLinkKey)
    {
      if ((object) this.GraphKey != (object) pGraphLinkKey && this.axn != null)
        this.axn(pGraphLinkKey);
    }
    /// <summary>
    /// Forwards an exchange link request to the axo handler with no self-check, unlike the scrip
    /// variant; nothing happens when no handler is attached.
    /// </summary>
    private void OnGraphLinkByExchange(Pelralix.TradeTiger.Global.GraphKey pGraphLinkKey)
    {
      if (this.axo == null)
        return;
      this.axo(pGraphLinkKey);
    }
    #endregion

    #region MouseEvents
    /// <summary>
    /// Promotes the selected magnifying tool to the chart's current selection once its background
    /// has been dragged; GraphData runs at the end whether or not a tool was selected or dragged.
    /// </summary>
    private void SelectMagnifyingTool(MouseEventArgs e)
    {
      if (SelectTool.SelectedMagnifyingTool != null)
      {
        // A BackgroundDragged value above zero marks a drag since the last reset;
        // ResetBackgroundDrag at the end clears it so one drag is processed once.
        if (SelectTool.SelectedMagnifyingTool.BackgroundDragged > 0)
        {
          // Value per pixel is derived from the tool's value range and handed to
          // ToolList.MagnifyingTool, which builds the zone rectangle from it.
          float valuePerPixel = Pelralix.TradeTiger.Global.Constants.GraphValuePerPixel(SelectTool.SelectedMagnifyingTool.ValueRange);
          ZoneRectangleNew zonercob = ToolList.MagnifyingTool(SelectTool.SelectedMagnifyingTool, valuePerPixel);

          // In TradeHunterCalls mode only zones accepted by IsTradeHunterTool can be selected.
          // Other zones return early, which also skips the GraphData call and leaves the drag
          // counter unreset.
          if (WinFormChartConstant.GraphTag(this) == WinFormChartConstant.Mode.TradeHunterCalls)
          {
            if (!Constants.IsTradeHunterTool(zonercob)) return;
          }

          Rectangle selRec = SetGraphSelectRectangle(zonercob);
          // This X position is used only for right-area tools; it is computed from the zone's
          // start X and its LeftMost value.
          int intX = (int) this.ChartRightAreaWidth(zonercob.RectStartPoint.X, zonercob.LeftMost);

          // Selection state is set to selected-but-not-released before the Select report is sent
          // for the top container and chart period.
          SelectTool.SelectToolSelection = eSelectToolSelection.SelectedNotReleased;
          WinFormChart.Report(IndicatorsList.GraphTopContainer(this), IndicatorType.Select, UiUtils.ChartPeriod(this));
          TTContext.GraphToolBG = zonercob.GraphTag;
          TTContext.GraphToolTag = zonercob.GraphToolTag;

          SelectedTool = zonercob;
          SelectTool.SelectedPt.X = e.X;
          SelectTool.SelectedPt.Y = e.Y;
          TTContext.GraphStudyName = IndicatorsList.GraphStudy(this, TagStudy.CommonStudyInstance).ToString();

          // Right-area tools keep the select rectangle's Y, width and height but take their X from
          // the right-area position computed above.
          if (!Constants.IsRightAreaTool(zonercob))
          {
            TagGraphAreaRectangle.SelectToolRectangle = selRec;
          }
          else
          {
            TagGraphAreaRectangle.SelectToolRectangle = new Rectangle(intX, selRec.Y, selRec.Width, selRec.Height);
          }

          SelectTool.SelectedMagnifyingTool.ResetBackgroundDrag();
        }
      }
      this.GraphData();
    }

    /// <summary>
    /// Same promotion as SelectMagnifyingTool for a dragged measure tool, but with no mode filter,
    /// no right-area placement of the rectangle and no GraphData call afterwards.
    /// </summary>
    private void SelectMeasureTool(MouseEventArgs e)
    {
      if (SelectTool.SelectedMeasureTool != null)
      {
        if (SelectTool.SelectedMeasureTool.BackgroundDragged > 0)
        {
          float valuePerPixel = Pelralix.TradeTiger.Global.Constants.GraphValuePerPixel(SelectTool.SelectedMeasureTool.ValueRange);
          MeasureTool measuretool = ToolList.MeasureTool(SelectTool.SelectedMeasureTool, valuePerPixel);

          Rectangle selRec = SetGraphSelectRectangle(measuretool);
          float gETRightAreaCoordinates = this.ChartRightAreaWidth(measuretool.MeasureStartPoint.X, measuretool.Top);

          SelectTool.SelectToolSelection = eSelectToolSelection.SelectedNotReleased;
          WinFormChart.Report(IndicatorsList.GraphTopContainer(this), IndicatorType.Select, UiUtils.ChartPeriod(this));
          TTContext.GraphToolBG = measuretool.GraphTag;
          TTContext.GraphToolTag = measuretool.GraphToolTag;

          SelectedTool = measuretool;
          SelectTool.SelectedPt.X = e.X;
          SelectTool.SelectedPt.Y = e.Y;
          TTContext.GraphStudyName = IndicatorsList.GraphStudy(this, TagStudy.CommonStudyInstance).ToString();
          TagGraphAreaRectangle.SelectToolRectangle = selRec;
          SelectTool.SelectedMeasureTool.ResetBackgroundDrag();
        }
      }
    }

    /// <summary>
    /// Rebuilds the chart's drawing parameters and restarts dependent studies; ismissingTick is
    /// passed through to the overload that takes a value range. Any exception is logged and
    /// swallowed, so the steps after the failing one are skipped without notice to the caller.
    /// </summary>
    public void SetDrawParams(bool ismissingTick = false)
    {
      try
      {
        bool fetchData = false;
        // The refresh flag, previous mouse point for the current period and normalized status are
        // set, and the timer is stopped before any data work; it is restarted further down only
        // under narrow conditions.
        this.IsGraphRefresh(true);
        this.PreviousMouseMovePoint(UiUtils.ChartPeriod(this.GraphContainerInstance));
        this.NormalizeGraphStatusOn();
        this.TimerStop();
        // Only intraday, historic and EOD charts continue; any other data type leaves fetchData
        // false and returns with the timer already stopped.
        switch (this.GraphContainerInstance.DataType)
        {
          case Constants.GraphDataType.INTRADAY:
            fetchData = true;
            if (this.GraphBase() != null)
            {
              // An empty virtual table triggers an initial load here; GraphDataList runs again
              // unconditionally after the tools are loaded.
              if (this.GraphBase().VirtualDataTable.Rows.Count == 0)
              {
                this.GraphDataList(string.Empty);
              }
            }
            // For intraday charts whose period contains the one-day constant and that already have
            // rows, the bbn and bbo menu items are unchecked and their click handlers run. Off the
            // UI thread the same work is queued through UncheckVolatilityAndPutCallRatio.
            if (UiUtils.ChartPeriod(this.GraphContainerInstance).Contains(Constants.Con_1day))
            {
              if (this.GraphBase() != null)
              {
                if (this.GraphBase().VirtualDataTable.Rows.Count > 0)
                {
                  if (this.InvokeRequired)
                  {
                    IAsyncResult tt = this.BeginInvoke(new MethodInvoker(UncheckVolatilityAndPutCallRatio));
                  }
                  else
                  {
                    if (this.bbn.Checked)
                    {
                      this.bbn.Checked = false;
                      this.VolatilityMenuItem_Click(null, null);
                    }
                    if (this.bbo.Checked)
                    {
                      this.bbo.Checked = false;
                      this.PutCallRatioMenuItem_Click(null, null);
                    }
                  }
                }
              }
            }
            break;
          case Constants.GraphDataType.HISTORIC:
          case Constants.GraphDataType.EOD:
            fetchData = true;
            if (this.GraphBase() != null)
            {
              if (this.GraphBase().VirtualDataTable.Rows.Count == 0)
              {
                this.GraphDataList(string.Empty);
              }
            }
            break;
        }
        if (!fetchData)
        {
          return;
        }

        // Tools are reloaded from the tool holder; when the holder is null the case is only logged
        // and processing continues.
        if (oToolHolder != null)
        {
          oToolHolder.LoadTools(this);
        }
        else
        {
          List<Pelralix.TradeTiger.Global.GraphDataItem> graphDataItems = GraphContainer.GetGraphDataItems();
          WinFormChart.Write2DebugLog(Pelralix.TradeTiger.Global.GeneralEvents.Reference, "oToolHolder_InnerCalls", "Tool Holder Null for GraphKey.Description");
        }

        // The letobj prefetching tool is added at most once: the Count check skips the add when a
        // tool named ChartPrefetching is already listed.
        if (this.lstTools.Count(b => b.ToolName.Equals(Constants.ChartPrefetching)) == 0 && this.letobj != null)
        {
          this.lstTools.Add(this.letobj);
        }

        this.GraphDataList(string.Empty);
        this.UpdateGraphLayout();

        float valueRange;
        string indName = IndicatorsList.GraphStudy(this, TagStudy.CommonStudyInstance).ToString();

        // RSI and stochastic studies are matched by a case-sensitive substring of the study name
        // before their parameters are reset.
        if (indName.Contains("rsi") || indName.Contains("stochastic"))
        {
          bool set = this.SetRSI_MACD_Params(false, (List<Pelralix.TradeTiger.Global.GraphDataItem>) null, false, false, false);
        }

        // The default range is computed after ChartBaseData is replaced and before LocalData(-1f)
        // runs, then passed with ismissingTick to the range-taking overload.
        this.ChartBaseData = Utilities.LocalData(this);
        valueRange = this.DefaultValueRange();
        this.LocalData(-1f);
        this.SetDrawParams(valueRange, ismissingTick, false);

        if (this.graphInstContainer.ContainsKey(Constants.StudyVolume))
        {
          Pelralix.TradeTiger.Indicators.IStudy _istudy = this.graphInstContainer[Constants.StudyVolume].StudyInstance as Pelralix.TradeTiger.Indicators.IStudy;
          #region Store Instance
          string indstore = null;
          // Chooses the volume store name by data type. EOD uses the EOD store, and historic uses
          // the intraday or historic store depending on IsIntradayHistoric. Every other type uses
          // the generic VolumeStore name.
          switch (this.GraphContainerInstance.DataType)
          {
            case Constants.GraphDataType.EOD:
              indstore = StudyName.VolumeEODStore;
              break;
            case Constants.GraphDataType.HISTORIC:
              indstore = !TradeHunterConfig.Current.IsIntradayHistoric ? StudyName.VolumeHistoricStore : StudyName.VolumeIntradayStore;
              break;
            default:
              indstore = Constants.StudyType.VolumeStore.ToString();
              break;
          }

          // When the current study's class name equals the chosen store name, ChangeStudyType
          // produces a replacement and the container entry is pointed at it.
          if (ExtensionMethods.EqualsTo(indstore, _istudy.GetType().Name))
          {
            _istudy = IndicatorsList.ChangeStudyType(indstore, Constants.StudyType.VolumeStore.ToString());
            this.graphInstContainer[Constants.StudyVolume].StudyInstance = _istudy;
          }

          if (_istudy != null)
          {
            // Bar_DataLoaded runs on a thread-pool thread, so it can finish after SetDrawParams
            // returns; the lambda captures _istudy after any replacement above.
            bool tn = ThreadPool.QueueUserWorkItem(new WaitCallback(state => _istudy.Bar_DataLoaded(this)));
          }
          #endregion
        }

        if (this.graphInstContainer.ContainsKey(Constants.StudyVolatility))
        {
          // Volatility and put-call-ratio follow one pattern. Each notifies the property change,
          // then on the UI thread unchecks its menu item and calls its click handler. From another
          // thread it queues the Volatility or PutCallRatio method instead.
          this.NotifyPropertyChanged(Constants.StudyVolatility);
          if (this.InvokeRequired)
          {
            IAsyncResult tt = this.BeginInvoke(new MethodInvoker(Volatility));
          }
          else
          {
            this.mnuGraph_Volatility.Checked = false;
            mnuGraph_Volatility_Click(null, null);
          }
        }
        if (this.graphInstContainer.ContainsKey(Constants.StudyPutCallRatio))
        {
          this.NotifyPropertyChanged(Constants.StudyPutCallRatio);
          if (this.InvokeRequired)
          {
            IAsyncResult oaa = this.BeginInvoke(new MethodInvoker(PutCallRatio));
          }
          else
          {
            this.mnuGraph_PutCallRatio.Checked = false;
            this.mnuGraph_PutCallRatio_Click(null, null);
          }
        }
        // Market depth and all-details are set independently, but the refresh flag, panel and data
        // redraw run once when either is present.
        if (this.graphInstContainer.ContainsKey(Constants.StudyMarketDepth) || this.graphInstContainer.ContainsKey(Constants.StudyAllDetails))
        {
          if (this.graphInstContainer.ContainsKey(Constants.StudyMarketDepth))
          {
            SetMarketDepth();
          }

          if (this.graphInstContainer.ContainsKey(Constants.StudyAllDetails))
          {
            SetAllDetails();
          }

          this.IsGraphRefresh(true);
          this.GraphPanel();
          this.GraphData();
        }

        this.IsGrpahReady();

        // Needs both an active graph and a timer. Off the UI thread TimerStart is invoked
        // synchronously. On the UI thread the timer is not restarted here. When the third ancestor
        // is a GraphBaseContainer under the TradeHunter configuration, with the timer stopped,
        // MyAnalysis mode and no container loading, only ZoomToolTip is set.
        if (this.ActiveGraph != null && this.aTimer != null)
        {
          if (this.InvokeRequired)
          {
            object oap = this.Invoke(new MethodInvoker(TimerStart));
          }
          else if (this.Parent.Parent.Parent is GraphBaseContainer)
          {
            if (TTExtensions.EqualsIgnoreCase(TradeHunterConfig.Current.ConfigurationName, StudyName.TradeHunterConfigName))
            {
              if (!this.aTimer.Enabled)
              {
                if (WinFormChartConstant.GraphTag(this) == WinFormChartConstant.Mode.MyAnalysis && !IsLoadChartContainer)
                {
                  this.ZoomToolTip = true;
                }
              }
            }
          }
          else
          {
            WinFormChart.Write2DebugLog(Pelralix.TradeTiger.Global.GeneralEvents.Reference, "SetDrawParams_SelectedGraph", "Container is not a GraphBaseContainer");
          }
        }

        // The third ancestor is read through Invoke when called off the UI thread; CPR sentiment
        // is initialized only when that ancestor is a GraphBaseContainer.
        GraphBaseContainer graphBaseContainerinst = null;
        if (graphInstContainer.ContainsKey(Constants.StudyCPRSenti))
        {
          if (this.InvokeRequired)
          {
            object obg = this.Invoke(
              (MethodInvoker)delegate { graphBaseContainerinst = this.Parent.Parent.Parent as GraphBaseContainer; });
          }
          else
          {
            graphBaseContainerinst = this.Parent.Parent.Parent as GraphBaseContainer;
          }

          if (graphBaseContainerinst != null)
          {
            ResearchHelper.InitializeCPRSennti(graphBaseContainerinst);
          }
        }
      }
      catch (Exception error)
      {
        WinFormChart.Write2ChartLog(Pelralix.TradeTiger.Global.GeneralEvents.Reference, this, "SetDrawParams : Callers -  " + error.Message);
      }
    }

    /// <summary>
    /// Check whether tool type is IStudy or Not
    /// </summary>
    /// <param name="graphType"></param>
    /// <returns></returns>
    public static bool IsIStudy(WinFormChartConstant.GraphType graphType)
    {
      try
      {
        // Returns true only for the case labels listed below and false for every other value,
        // including enum members added later.
        switch (graphType)
        {
          //IStudy
          case WinFormChartConstant.GraphType.Average:
          case WinFormChartConstant.GraphType.Bollingar:
          case WinFormChartConstant.GraphType.CompareChart:
          case WinFormChartConstant.GraphType.KST:
          case WinFormChartConstant.GraphType.MACD:
          case WinFormChartConstant.GraphType.MACDHistogram:
          case WinFormChartConstant.GraphType.ROC:
          case WinFormChartConstant.GraphType.RSI:
          case WinFormChartConstant.GraphType.Stochastic:
          case WinFormChartConstant.GraphType.ADX:
          case WinFormChartConstant.GraphType.DoubleAverage:
          case WinFormChartConstant.GraphType.ParabolicSar:
          case WinFormChartConstant.GraphType.CCI:
          case WinFormChartConstant.GraphType.ATR:
          case WinFormChartConstant.GraphType.PR:
          case WinFormChartConstant.GraphType.AveragePR:
          case WinFormChartConstant.GraphType.SuperTrend:
          case WinFormChartConstant.GraphType.KeltnerChannel:
          case WinFormChartConstant.GraphType.BBMACD:
          case WinFormChartConstant.GraphType.XLTIVAnalysis:
          case WinFormChartConstant.GraphType.IV:
          case WinFormChartConstant.GraphType.ThreeLevelZZSemafor:
          case WinFormChartConstant.GraphType.GannHilo:
          case WinFormChartConstant.GraphType.CMO:
          case WinFormChartConstant.GraphType.AGO:
          case WinFormChartConstant.GraphType.HLMarker:
          case WinFormChartConstant.GraphType.ADV:
          case WinFormChartConstant.GraphType.OBV:
          case WinFormChartConstant.GraphType.EOM:
          case WinFormChartConstant.GraphType.MFI:
          case WinFormChartConstant.GraphType.PVT:
          case WinFormChartConstant.GraphType.HeikinAshi:
          case WinFormChartConstant.GraphType.Note:
          case WinFormChartConstant.GraphType.PivotStudy:
          case WinFormChartConstant.GraphType.RenkoChart:
          case WinFormChartConstant.GraphType.Ichimoku:
          case WinFormChartConstant.GraphType.PEBand:
          case WinFormChartConstant.GraphType.Trix:
          case WinFormChartConstant.GraphType.MovingAverageHighLow:
          case WinFormChartConstant.GraphType.ElderRayBull:
          case WinFormChartConstant.GraphType.ElderRayBear:
          case WinFormChartConstant.GraphType.Vortex:
          case WinFormChartConstant.GraphType.WilliamR:
          case WinFormChartConstant.GraphType.UltimateOscillator:
          case WinFormChartConstant.GraphType.StochRSI:
          case WinFormChartConstant.GraphType.DonchianChannel:
          case WinFormChartConstant.GraphType.VWAP:
          case WinFormChartConstant.GraphType.VWAPTraditional:
          case WinFormChartConstant.GraphType.RohitMomentum:
          case WinFormChartConstant.GraphType.RohitLongMomentum:
          case WinFormChartConstant.GraphType.RohitShortMomentum:
          case WinFormChartConstant.GraphType.TrendingOI:
            return true;
          default:
            return false;
        }
      }
      catch (Exception e)
      {
        WinFormChart.Write2ChartLog(Pelralix.TradeTiger.Global.GeneralEvents.Reference, (object) null, "Check whether tool type is IStudy or Not : Callers -  " + e.Message );
        return false;
      }
    }

    #endregion

    #region ToolTip

    /// <summary>
    /// Tooltip popup event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void toolTip_FirstMouse_Popup(object sender, PopupEventArgs e)
    {
      try
      {
        // The tooltip's Tag must hold a Rectangle; any other Tag makes the cast throw, and the
        // exception is logged under the MouseMove label.
        ToolTip toolTip1 = (ToolTip) sender;
        Rectangle r = (Rectangle) toolTip1.Tag;
        // When the mouse point is outside the tag rectangle and text is set, the text is cleared,
        // the popup cancelled and the timer stopped; inside the rectangle the popup shows
        // normally.
        if (!r.Contains(MouseMovePoint))
        {
          if (toolTip1.GetToolTip(this).Length > 0)
          {
            toolTip1.SetToolTip(this, "");
            e.Cancel = true;
            this.TimerStop();
          }
        }
      }
      catch (Exception error)
      {
        WinFormChart.Write2ChartLog(Pelralix.TradeTiger.Global.GeneralEvents.Reference, this, "GraphContainer_MouseMove : Callers -  " + error.Message);
      }
    }

    #endregion
  }
}
