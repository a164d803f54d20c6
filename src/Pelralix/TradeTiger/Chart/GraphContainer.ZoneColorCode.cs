/*
 * Holds GraphContainer helpers for zones, chart mode, panning, menus and recent charts. The zone
 * helpers compare a zone's interval with the chart's interval, check whether the XLT zone marker
 * entry is visible, and build a zone's colour string from its direction flags and InSync value.
 * SetStockIvestorMode and the menu click handler reach the hosting GraphBaseContainer through
 * Parent.Parent.Parent and update its toolbar and menus. MoveChart pans the visible bar window by
 * changing graphData.Offset and EndRecord while the mouse drags. Most methods catch and log every
 * exception and return their default, but MoveChart has no handler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Color= System.Drawing.Color;
using Point= System.Drawing.Point;
using Constants = Pelralix.TradeTiger.Global.Constants;
using Resources = Pelralix.TradeTiger.Global.Constants.Messages;
using GraphKey = Pelralix.TradeTiger.Global.GraphKey;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        /// <summary>
        /// Is to identify whether the zone was drawn on a higher interval than the chart's interval
        /// </summary>
        /// <returns>true if the zone interval is higher, else false</returns>
        public bool IsZoneOfHigherInterval(string zoneDrawnInterval)
        {
            // Stays false unless a rule below matches, and is also the result when any step
            // throws.
            bool isHigherInterval = false;

            try
            {
                string chartInterval = GraphKey.Interval;

                // Starts from the end-of-day interval list, so any interval already in it counts
                // as higher whatever the chart interval is.
                List<string> higherIntervals = Constants.EODIntervalList();

                string[] dailyIntervals = Enum.GetNames(typeof(DailyIntervals));

                // Daily chart case: only intervals that come later in DailyIntervals' declared
                // order are added. For example, if the enum were declared D, W, M and the chart
                // showed W, only M would be added.
                if (dailyIntervals.ToList().Contains(chartInterval))
                {
                    // IndexOf finds the chart interval's position and the loop starts one past it,
                    // so the chart's own interval is never added.
                    for (int index = dailyIntervals.ToList().IndexOf(chartInterval) + 1; index < dailyIntervals.Length; index++)
                    {
                        higherIntervals.Add(dailyIntervals[index]);
                    }

                    // The list also gets the strings "0" through "1000", so on a daily chart any
                    // zone interval written as a whole number in that range is reported as higher.
                    for(int minutes = 0; minutes <= 1000; minutes++)
                    {
                        higherIntervals.Add(minutes.ToString());
                    }

                    // A plain string match, so case and spelling must match the list entries
                    // exactly.
                    if (higherIntervals.Contains(zoneDrawnInterval))
                    {
                        isHigherInterval = true;
                    }
                }
                else
                {
                    // Intraday chart case: any daily-type zone interval is higher than an intraday
                    // one, so no minutes comparison is made.
                    if (dailyIntervals.ToList().Contains(zoneDrawnInterval))//if interval contains w,m,....
                    {
                        isHigherInterval = true;
                    }
                    else
                    {
                        // Both intraday intervals are turned into minutes and compared. Equal
                        // values give false, so a zone drawn on the chart's own interval is not
                        // higher.
                        if (Constants.GetIntervalInMinutes(zoneDrawnInterval) > Constants.GetIntervalInMinutes(chartInterval))
                        {
                            isHigherInterval = true;
                        }
                    }
                }
            }
            catch (Exception _exp)
            {
                ApplicationLogger.LogError(GeneralEvents.Reference, this, _exp.Message + " - " + _exp.StackTrace);
            }

            return isHigherInterval;
        }

        /// <summary>
        /// Is to identify whether the XLTrader ZoneMarker added to chart or not
        /// </summary>
        /// <returns>true is XLT ZoneMarker is added to chart, else false</returns>
        public bool IsXLTZoneMarkerAddedToChart()
        {
            bool _xltZoneMarkerAdded = false;

            try
            {
                // Search in graphInstContainer and find zone marker's name

                string _key = graphInstContainer.Keys.FirstOrDefault(key => key.Contains("XLT_ZoneMarker_"));

                // Only the first key containing the marker prefix is checked; a null key means no
                // such entry exists.
                if (_key != null)
                {
                    // An entry that exists but is hidden still counts as not added.
                    if (graphInstContainer[_key].IsVisible)
                    {
                        _xltZoneMarkerAdded = true;
                    }
                }
            }
            catch (Exception _exp)
            {
                ApplicationLogger.LogError(GeneralEvents.Reference, this, _exp.Message + " - " + _exp.StackTrace);
            }

            return _xltZoneMarkerAdded;
        }

        public void SetZoneColorCode(ZoneRectangleNew zone)
        {
            try
            {
                // Cleared first so that a zone with none of the four flags set ends with an empty
                // colour and never keeps an older value.
                zone.zoneColour = string.Empty;

                // Order of checks are important, we need only one condition to be true

                if (zone.Long)
                {
                    #region

                    // InSync is turned into an integer only to choose between the in-sync and
                    // out-of-sync code. The stored string still starts with InSync's own text
                    // followed by the code.
                    if (Convert.ToInt32(zone.InSync) > 0)
                    {
                        zone.zoneColour = zone.InSync + Constants.GraphColorCode.LongInSyncWithRSIRSV;
                    }
                    else
                    {
                        zone.zoneColour = zone.InSync + Constants.GraphColorCode.LongOutOfSyncWithRSIRSV;
                    }

                    #endregion
                }

                // The four checks are independent ifs and none returns early. If more than one
                // flag is set, the last matching block wins; for example, Long and
                // RSVNeutralInSync both true leave the RSV neutral code.
                if (zone.Short)
                {
                    #region

                    if (Convert.ToInt32(zone.InSync) > 0)
                    {
                        zone.zoneColour = zone.InSync + Constants.GraphColorCode.ShortInSyncWithRSIRSV;
                    }
                    else
                    {
                        zone.zoneColour = zone.InSync + Constants.GraphColorCode.ShortOutOfSyncWithRSIRSV;
                    }

                    #endregion
                }

                if (zone.RSINeutralInSync)
                {
                    #region

                    if (Convert.ToInt32(zone.InSync) > 0)
                    {
                        zone.zoneColour = zone.InSync + Constants.GraphColorCode.RSINeutralInSyncWithRSIRSV;
                    }
                    else
                    {
                        zone.zoneColour = zone.InSync + Constants.GraphColorCode.RSINeutralOutOfSyncWithRSIRSV;
                    }

                    #endregion
                }

                if (zone.RSVNeutralInSync)
                {
                    #region

                    if (Convert.ToInt32(zone.InSync) > 0)
                    {
                        zone.zoneColour = zone.InSync + Constants.GraphColorCode.RSVNeutralInSyncWithRSIRSV;
                    }
                    else
                    {
                        zone.zoneColour = zone.InSync + Constants.GraphColorCode.RSVNeutralOutOfSyncWithRSIRSV;
                    }

                    #endregion
                }
            }
            catch (Exception _exp)
            {
                // If InSync can't be converted, the exception lands here and zoneColour keeps
                // whatever was set before the failing check, which is empty when the first
                // matching flag fails.
                ApplicationLogger.LogError(GeneralEvents.Reference, this, _exp.Message + " - " + _exp.StackTrace);
            }
        }

        /// <summary>
        /// Set the Stock investor mode
        /// </summary>
        public void SetStockIvestorMode(string invokfrom)
        {
            try
            {
                // Nothing happens for any other value of invokfrom.
                if (invokfrom == Resources.DIRECT)
                {
                    this.ChartMode = WinFormChartConstant.Mode.StockInvestor;
                    // If Parent or Parent.Parent is null this line throws, the exception is
                    // logged, and the GraphKey settings below are skipped. A parent chain that
                    // ends in another type only skips the toolbar updates.
                    GraphBaseContainer _graphBaseContainer = this.Parent.Parent.Parent as GraphBaseContainer;

                    if (_graphBaseContainer != null)
                    {
                        // The toolbar items belong to the UI thread. Invoke runs the same five
                        // updates there synchronously, so they finish before the GraphKey is
                        // changed below.
                        if (this.InvokeRequired)
                        {
                            this.Invoke(new MethodInvoker(() =>
                            {
                                _graphBaseContainer.tsCurrentMode.Text = Resources.DIRECT;
                                _graphBaseContainer.SetSettingContainer(this.ChartMode);
                                _graphBaseContainer.SetAppearenceButton();
                                _graphBaseContainer.stockInvestorToolStripMenuItem.Checked = true;
                                _graphBaseContainer.tsUpdate.Checked = false;
                            }));
                        }
                        else
                        {
                            _graphBaseContainer.tsCurrentMode.Text = Resources.DIRECT;
                            _graphBaseContainer.SetSettingContainer(this.ChartMode);
                            _graphBaseContainer.SetAppearenceButton();
                            _graphBaseContainer.stockInvestorToolStripMenuItem.Checked = true;
                            _graphBaseContainer.tsUpdate.Checked = false;
                        } 
                    }

                    // Sets the data key for historical data, with that fixed time zone and a bar
                    // size of 0.
                    this.GraphKey.DataType = GraphDataType.Historical;
                    this.GraphKey.DataTimeZone = "Asia/Calcutta";
                    this.GraphKey.BarSize = 0;

                    this.StockInvestorModeOn = true;
                    this.DisableIndicators = false;
                }
            }
            catch (Exception _exp)
            {
                ApplicationLogger.LogError(GeneralEvents.Reference, this, _exp.Message + " - " + _exp.StackTrace);
            }
        }

        #region private method

        //shift the visible bars by the number of bars the mouse has moved
        public void MoveChart(Point curMouseMovePoint)
        {
            // Nothing moves until the pointer has travelled at least atl pixels horizontally from
            // auz, in either direction.
            if (curMouseMovePoint.X - auz.X >= atl || curMouseMovePoint.X - auz.X <= -atl)
            {
                // The Offset terms cancel, so _ii is the truncated auz.X / atl minus the truncated
                // curMouseMovePoint.X / atl. For example, atl 10, auz.X 55 and curMouseMovePoint.X
                // 78 give 5 - 7 = -2, and a drag to 35 gives 5 - 3 = 2.
                int _ii = (int)(auz.X / atl) + graphData.Offset - ((int)(curMouseMovePoint.X / atl) + graphData.Offset);

                // This bar list is the one indexed below, including its dummy bars.
                var _template = this.GetGraphData(true);

                if (curMouseMovePoint.X - auz.X > 0) //next
                {
                    // If applying _ii would make Offset negative, the view is pinned to Offset 0.
                    // EndRecord is pulled back by the old Offset instead of by _ii.
                    if ((graphData.Offset - _ii) < 0)
                    {
                        if ((_template.Count - 1) > graphData.EndRecord)
                        {
                            // Last() needs at least one non-dummy bar. With none it throws, and
                            // this method has no handler, so the exception reaches the caller.
                            if (_template[graphData.EndRecord].IsDummy)
                            {
                                graphData.EndRecord = _template.IndexOf(_template.Where(x => !x.IsDummy).Last());
                            }
                            else
                            {
                                graphData.EndRecord = graphData.EndRecord - graphData.Offset;
                            }                            
                        }
                        else
                        {
                            graphData.EndRecord = graphData.EndRecord - graphData.Offset;
                        }

                        graphData.Offset = 0;
                    }
                    else
                    {
                        // Otherwise Offset and EndRecord are both moved by the same _ii, so the
                        // width of the visible window stays the same.
                        graphData.Offset = graphData.Offset - _ii;
                        graphData.EndRecord = graphData.EndRecord - _ii;
                    }

                    // The anchor is reset only when a whole bar step was applied, so smaller
                    // movements add up until they cross the next boundary.
                    if (_ii != 0)
                    {
                        auz = curMouseMovePoint;
                    }
                }
                else if (_ii != 0)//previous
                {
                    // The move is refused if it would leave fewer than MinNoofTickWhileZoom bars
                    // after the new Offset. The count comes from GetGraphData(false), not from the
                    // template.
                    if (this.GetGraphData(false).Count - 1 - (graphData.Offset + _ii) < graphData.MinNoofTickWhileZoom)
                    {
                        return;
                    }

                    // If Offset + _ii + 1 is past the template's end, the whole branch is skipped
                    // and neither the window nor auz changes.
                    if ((graphData.Offset + _ii + 1) < _template.Count)
                    {
                        // Landing on a dummy bar stops the move; the anchor is not reset either.
                        if (_template[(graphData.Offset + _ii + 1)].IsDummy)
                        {
                            return;
                        }
                        else
                        {
                           // If the new end index would run past the template, _ii dummy bars are
                           // added first. This runs before EndRecord is advanced, so the index
                           // stays inside the bar list.
                           if (graphData.EndRecord + _ii > (_template.Count - 1))
                           {
                               this.AddDummyBar().AddDummyBars(_ii);
                           }

                            graphData.Offset = graphData.Offset + _ii;
                            graphData.EndRecord = graphData.EndRecord + _ii;

                            auz = curMouseMovePoint;

                            // Runs after each accepted backward move, once Offset and EndRecord
                            // have been advanced.
                            var __download = DetectEndDateData();
                        } 
                    }                  
                }
            }
        }

        #endregion

        #region Context Menu Event Handle Methods


        #endregion

        #region eventHandle

        private void CoputerToolsResult_Click(object a, EventArgs e)
        {
            try
            {
                GraphBaseContainer graphBaseContainer = this.Parent.Parent.Parent as GraphBaseContainer;

                if (graphBaseContainer != null)
                {
                    // The context menu items follow the main toolbar's pointer text. Crosshair is
                    // checked only when that text matches CROSSHAIR; otherwise tracker ball is
                    // checked.
                    if (graphBaseContainer.tsMousePointerMain.Text == Constants.Resources.CROSSHAIR)    // Check Default Zone Mode is On
                    {
                        // The checked item's Tag is cleared and the unchecked one gets a label
                        // text, so at any time exactly one of the two items carries a Tag.
                        this.crossHairToolStripMenuItem.Tag = null;
                        this.crossHairToolStripMenuItem.Checked = true;
                        this.crossHairToolStripMenuItem.CheckState = CheckState.Checked;

                        this.trackerBallToolStripMenuItem.Checked = false;
                        this.trackerBallToolStripMenuItem.Tag = Resources.TRACKERBALL;
                    }
                    else
                    {
                        this.trackerBallToolStripMenuItem.Tag = null;
                        this.trackerBallToolStripMenuItem.Checked = true;
                        this.trackerBallToolStripMenuItem.CheckState = CheckState.Checked;

                        this.crossHairToolStripMenuItem.Checked = false;
                        this.crossHairToolStripMenuItem.Tag = Ui.IGNITE_CROSSHAIR_TEXT;
                    }
                }
                else
                {
                    // When no GraphBaseContainer is found above, tracker ball is the default.
                    this.trackerBallToolStripMenuItem.Tag = null;
                    this.trackerBallToolStripMenuItem.Checked = true;
                    this.trackerBallToolStripMenuItem.CheckState = CheckState.Checked;

                    this.crossHairToolStripMenuItem.Checked = false;
                    this.crossHairToolStripMenuItem.Tag = Ui.IGNITE_CROSSHAIR_TEXT;
                }
            }
            catch (Exception _exp)
            {
                ApplicationLogger.LogError(GeneralEvents.Reference, this, _exp.Message + " - " + _exp.StackTrace);
            }
        }

        #endregion

        #region Navigation Buttons

        public void updateLast10ChartGraphKey(GraphKey gk)
        {
            try
            {
                // These guards only protect the two lower levels. If Parent.Parent.Parent is null
                // or another type, the cast below yields null and is handled per page.
                if (this.Parent == null || this.Parent.Parent == null)
                {
                    return;
                }

                GraphBaseContainer _graphBaseContainer = this.Parent.Parent.Parent as GraphBaseContainer;

                if (GlobalDataReference.SharedBlackBoard.lstLastViewd10Charts == null)
                {
                    // A missing list is only created here. This call then updates nothing, because
                    // a new list has no pages to match.
                    GlobalDataReference.SharedBlackBoard.lstLastViewd10Charts = new List<ChartPage>();
                }
                else
                {
                    // ToList takes a snapshot of the pages whose UIInstanceID matches, so several
                    // pages from the same chart instance are all updated.
                    var PageList = GlobalDataReference.SharedBlackBoard.lstLastViewd10Charts.Where(x => x.UIInstanceID == gk.UIInstanceID).ToList();

                    foreach (ChartPage Page in PageList)
                    {
                        Page.Ticker = gk.Ticker;
                        // The page's time frame fields are copied into a new object before its
                        // text is built. If Page.ChartTimeFrame is null this throws, and the
                        // remaining pages are left unchanged.
                        ChartTimeFrames _chartTimeFrame = new ChartTimeFrames();
                        _chartTimeFrame.Interval = Page.ChartTimeFrame.Interval;
                        _chartTimeFrame.BarSize = Page.ChartTimeFrame.BarSize;
                        _chartTimeFrame.DataType = Page.ChartTimeFrame.DataType;
                        _chartTimeFrame.CandleTimeFrameType = Page.ChartTimeFrame.CandleTimeFrameType;
                        _chartTimeFrame.DataTimeZone = Page.ChartTimeFrame.DataTimeZone;

                        ChartTimeFrames _ChartTimeFrame = _chartTimeFrame;
                        // Exchange becomes the ticker, " : " and the time frame text. Without a
                        // container only Ticker changes and an info entry is logged.
                        if (_graphBaseContainer != null)
                            Page.Exchange = Page.Ticker + " : " + _graphBaseContainer.GetChartTimeFrameText(_ChartTimeFrame);
                        else
                        {
                            ApplicationLogger.LogInfo(GeneralEvents.Reference, this, "_graphBaseContainer is null at updateLast10ChartGraphKey method");
                        }
                    }
                }
            }
            catch (Exception _exp)
            {
                // A failure on one page stops the loop, so pages after it keep their old Ticker
                // and Exchange.
                ApplicationLogger.LogError(GeneralEvents.Reference, this, _exp.Message + " - " + _exp.StackTrace);
            }
        }

        #endregion
    }
}
