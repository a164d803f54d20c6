/*
 * Builds a flat activity record from a chart drawing tool and hands it to the user-activity
 * service. The single method switches on the tool's reported type, casts the tool to the matching
 * concrete class, and fills a new UATToolData with two kinds of values. Chart-wide context
 * (exchange, scrip code, current interval) comes from this GraphContainer. Tool-specific geometry
 * and settings come from the cast tool. Each record is passed to
 * UserActivityServices.TrackToolActivity once it is fully filled, and any exception on the way is
 * logged rather than thrown to the caller.
 */
namespace Pelralix.TradeTiger.Chart
{
	using DevExpress.Xpf.Core;
	using DevExpress.Xpf.Core.Native;
	using DevExpress.Xpf.Grid;
	using Pelralix.TradeTiger.DataModel;
	using Pelralix.TradeTiger.Global;
	using static Pelralix.TradeTiger.Global.Constants;
	using Pelralix.TradeTiger.Global.UserActivity;
	using Pelralix.TradeTiger.OrderServices;
	using Pelralix.TradeTiger.Research;
	using Pelralix.TradeTiger.Tools;
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Drawing.Drawing2D;
	using System.Drawing.Printing;
	using System.Windows.Forms;
	using System.Xml.Serialization;

	public partial class GraphContainer : System.Windows.Forms.UserControl, System.IDisposable
	{
        /// <summary>
        /// Sends at most one activity record per call. The record is only submitted after every
        /// field for that tool kind has been copied, so an exception partway through the copy means
        /// nothing is tracked for that tool. Tool types with no case below, and tools whose runtime
        /// class does not match the case's cast, produce no record and no log entry.
        /// </summary>
        public void TrackingToolData(ITool tool)
        {
            // The whole body sits in one try block, so a null tool (which throws on GetToolType),
            // a null ReplicationDetails, or a throwing getter on the tool all end up in the catch
            // below and are logged. The caller never sees the exception.
            try
            {
                // The switch has no default branch. A ToolType not listed here falls through to
                // the end of the method silently, so a new tool kind is not tracked until a case
                // is added for it.
                switch (tool.GetToolType())
                {
                    // Ray and infinite trend lines share one branch because both are expected to
                    // be TTTrendLineNew instances. The record does not store which of the two enum
                    // values was reported; only the runtime class name is kept.
                    case ToolType.TREND_RAY:
                    case ToolType.TREND_INFINITE:
                        // The as-cast yields null rather than throwing when the tool's runtime
                        // class is not TTTrendLineNew or a subclass of it, which lets the next
                        // line bail out quietly.
                        TTTrendLineNew trendLineNew = tool as TTTrendLineNew;
                        // Returning here ends the whole method, which is the same outcome as break
                        // since nothing follows the switch.
                        if (trendLineNew == null) { return; }
                        UATToolData trendLineNewData = new UATToolData();

                        // Exchange, scrip and interval describe the chart as it is at the moment
                        // of the call, not the state stored on the tool. A record built after the
                        // user switches instruments would carry the new instrument's values.
                        trendLineNewData.Exchange = this.GetCurrentExchange();
                        // m_CurrentScripName is translated through GetScripCode before being
                        // stored, so ScripName holds the code form rather than the display name
                        // held by the field.
                        trendLineNewData.ScripName = this.GetScripCode(this.m_CurrentScripName);
                        // GetType().Name gives the runtime class name, so a subclass of
                        // TTTrendLineNew reports its own name here, not "TTTrendLineNew" and not
                        // the ToolType enum value.
                        trendLineNewData.ToolType = trendLineNew.GetType().Name;
                        // Interval is the chart's current interval, whereas DrawnInterval a few
                        // lines down is read from the tool. The two can differ when a tool drawn
                        // on one interval is shown on another.
                        trendLineNewData.Interval = this.GetCurrentIntervalName();
                        // DrawnDate takes the tool's creation timestamp, not the time of this
                        // call.
                        trendLineNewData.DrawnDate = trendLineNew.Tool_Created_DateTime;
                        trendLineNewData.DisplayName = trendLineNew.DisplayName;

                        // Graph_Name and Name identify the tool within the chart; both are copied
                        // as-is with no null or empty check.
                        trendLineNewData.GraphName = trendLineNew.Graph_Name;
                        trendLineNewData.Name = trendLineNew.Name;
                        trendLineNewData.DrawnInterval = trendLineNew.DrawnInterval;
                        // A trend line is anchored by two points. Each point is recorded both as a
                        // date/time pair here and as a bar index below, so the record can be read
                        // either by time or by position.
                        trendLineNewData.startDate = trendLineNew.startDate;
                        trendLineNewData.startTime = trendLineNew.startTime;

                        trendLineNewData.endDate = trendLineNew.endDate;
                        trendLineNewData.endTime = trendLineNew.endTime;
                        // startIndex and endIndex are bar positions on the series; they are copied
                        // without any range check against the current data.
                        trendLineNewData.startIndex = trendLineNew.startIndex;
                        trendLineNewData.endIndex = trendLineNew.endIndex;
                        // IsToolReplicate is copied alongside ToolReplicationType and
                        // SpecificIntervalsReplication below. The latter two come from the tool's
                        // ReplicationDetails object, which must be non-null or the catch block is
                        // reached.
                        trendLineNewData.IsToolReplicate = trendLineNew.IsToolReplicate;
                        // Visibility is obtained by calling IsToolVisible() rather than reading a
                        // property, so its value reflects the tool's state at the moment of this
                        // call.
                        trendLineNewData.Visibility = trendLineNew.IsToolVisible();
                        trendLineNewData.IsEditable = trendLineNew.IsEditable;
                        // ReplicationDetails is dereferenced twice; if it is null the first access
                        // throws and no record is sent for this tool.
                        trendLineNewData.ToolReplicationType = trendLineNew.ReplicationDetails.ToolReplication;
                        trendLineNewData.SpecificIntervalsReplication = trendLineNew.ReplicationDetails.SpecificIntervals;
                        trendLineNewData.IsDisplayNameVisible = trendLineNew.IsDisplayNameVisible;
                        // Style and Thickness come from the tool's LType and LThickness, the
                        // line-drawing settings shared by every tool kind in this method.
                        trendLineNewData.Style = trendLineNew.LType;
                        trendLineNewData.Thickness = trendLineNew.LThickness;
                        // IsAlertSet is a method call on the tool, evaluated now; trend lines,
                        // retracements, fans, arcs, measure tools, horizontal lines, extended
                        // lines and both rectangle kinds record it, while symbols, vertical lines,
                        // tunnel targets and pitchforks do not set it.
                        trendLineNewData.IsAlertSet = trendLineNew.IsAlertSet();
                        // Submission happens only after every assignment above succeeded, so the
                        // service never receives a half-filled trend-line record from this path.
                        UserActivityServices.TrackToolActivity(trendLineNewData);
                        break;
                    // Retracements record two anchors as index plus price and also as date plus
                    // time, and add the Fibonacci display options that a plain trend line lacks.
                    case ToolType.RETRACEMENT:
                        // A tool reporting RETRACEMENT but not built as ReTracementLineNew is
                        // skipped by the null check on the next line.
                        ReTracementLineNew retracement = tool as ReTracementLineNew;
                        if (retracement == null) { return; }
                        UATToolData retracementLineNewData = new UATToolData();

                        retracementLineNewData.Exchange = this.GetCurrentExchange();
                        retracementLineNewData.ScripName = this.GetScripCode(this.m_CurrentScripName);
                        retracementLineNewData.ToolType = retracement.GetType().Name;
                        retracementLineNewData.Interval = this.GetCurrentIntervalName();
                        retracementLineNewData.DrawnDate = retracement.Tool_Created_DateTime;
                        retracementLineNewData.DisplayName = retracement.DisplayName;

                        retracementLineNewData.GraphName = retracement.Graph_Name;
                        retracementLineNewData.Name = retracement.Name;
                        retracementLineNewData.DrawnInterval = retracement.DrawnInterval;
                        // For this tool the anchor is stored as an index and a price, unlike the
                        // trend line which stores indices and date/time only; the date/time pair
                        // is copied further down.
                        retracementLineNewData.startIndex = retracement.startIndex;
                        retracementLineNewData.startPrice = retracement.startPrice;

                        retracementLineNewData.endIndex = retracement.endIndex;
                        retracementLineNewData.endPrice = retracement.endPrice;
                        // Snap2Price is read from the tool's snap2PriceVal field; the record's
                        // property name differs from the source member's name.
                        retracementLineNewData.Snap2Price = retracement.snap2PriceVal;
                        // ShowPercent and ShowPrice are copied as display flags for the level
                        // labels.
                        retracementLineNewData.ShowPercent = retracement.ShowPercent;
                        retracementLineNewData.ShowPrice = retracement.ShowPrice;

                        // RetacementFibSeries is copied by reference assignment as whatever object
                        // the tool holds; the spelling of both member names is as declared on the
                        // types.
                        retracementLineNewData.RetacementFibSeries = retracement.RetacementFibSeries;
                        // IsNewLine is carried over unchanged from the tool.
                        retracementLineNewData.IsNewLine = retracement.IsNewLine;
                        retracementLineNewData.startDate = retracement.startDate;
                        retracementLineNewData.endDate = retracement.endDate;
                        retracementLineNewData.startTime = retracement.startTime;

                        retracementLineNewData.endTime = retracement.endTime;
                        retracementLineNewData.IsToolReplicate = retracement.IsToolReplicate;
                        retracementLineNewData.Visibility = retracement.IsToolVisible();
                        retracementLineNewData.IsEditable = retracement.IsEditable;
                        retracementLineNewData.ToolReplicationType = retracement.ReplicationDetails.ToolReplication;
                        retracementLineNewData.SpecificIntervalsReplication = retracement.ReplicationDetails.SpecificIntervals;
                        retracementLineNewData.IsDisplayNameVisible = retracement.IsDisplayNameVisible;
                        retracementLineNewData.Style = retracement.LType;
                        retracementLineNewData.Thickness = retracement.LThickness;
                        // IsAlertSet is evaluated last, just before submission, so an exception
                        // from it also prevents the record from being sent.
                        retracementLineNewData.IsAlertSet = retracement.IsAlertSet();
                        UserActivityServices.TrackToolActivity(retracementLineNewData);
                        break;
                    // The Fibonacci fan copies exactly the same set of members as the retracement
                    // case: two index/price anchors, snap, percent/price labels, Fibonacci series
                    // and date/time pairs.
                    case ToolType.FIBANOCCIFAN:
                        // The cast target is FibonacciFan; the ToolType enum spelling FIBANOCCIFAN
                        // is used as declared.
                        FibonacciFan fibonacciFan = tool as FibonacciFan;
                        if (fibonacciFan == null) { return; }
                        UATToolData fibonacciFanData = new UATToolData();

                        fibonacciFanData.Exchange = this.GetCurrentExchange();
                        fibonacciFanData.ScripName = this.GetScripCode(this.m_CurrentScripName);
                        fibonacciFanData.ToolType = fibonacciFan.GetType().Name;
                        fibonacciFanData.Interval = this.GetCurrentIntervalName();
                        fibonacciFanData.DrawnDate = fibonacciFan.Tool_Created_DateTime;
                        fibonacciFanData.DisplayName = fibonacciFan.DisplayName;

                        fibonacciFanData.GraphName = fibonacciFan.Graph_Name;
                        fibonacciFanData.Name = fibonacciFan.Name;
                        fibonacciFanData.DrawnInterval = fibonacciFan.DrawnInterval;
                        fibonacciFanData.startIndex = fibonacciFan.startIndex;
                        fibonacciFanData.startPrice = fibonacciFan.startPrice;

                        fibonacciFanData.endIndex = fibonacciFan.endIndex;
                        fibonacciFanData.endPrice = fibonacciFan.endPrice;
                        fibonacciFanData.Snap2Price = fibonacciFan.snap2PriceVal;
                        fibonacciFanData.ShowPercent = fibonacciFan.ShowPercent;
                        fibonacciFanData.ShowPrice = fibonacciFan.ShowPrice;

                        fibonacciFanData.RetacementFibSeries = fibonacciFan.RetacementFibSeries;
                        fibonacciFanData.IsNewLine = fibonacciFan.IsNewLine;
                        fibonacciFanData.startDate = fibonacciFan.startDate;
                        fibonacciFanData.endDate = fibonacciFan.endDate;
                        fibonacciFanData.startTime = fibonacciFan.startTime;

                        fibonacciFanData.endTime = fibonacciFan.endTime;
                        fibonacciFanData.IsToolReplicate = fibonacciFan.IsToolReplicate;
                        fibonacciFanData.Visibility = fibonacciFan.IsToolVisible();
                        fibonacciFanData.IsEditable = fibonacciFan.IsEditable;
                        fibonacciFanData.ToolReplicationType = fibonacciFan.ReplicationDetails.ToolReplication;
                        fibonacciFanData.SpecificIntervalsReplication = fibonacciFan.ReplicationDetails.SpecificIntervals;
                        fibonacciFanData.IsDisplayNameVisible = fibonacciFan.IsDisplayNameVisible;
                        fibonacciFanData.Style = fibonacciFan.LType;
                        fibonacciFanData.Thickness = fibonacciFan.LThickness;
                        fibonacciFanData.IsAlertSet = fibonacciFan.IsAlertSet();
                        // Each case builds its own UATToolData instance, so records are never
                        // shared between calls or between tools.
                        UserActivityServices.TrackToolActivity(fibonacciFanData);
                        break;
                    // The Fibonacci arc uses the same field layout as the fan and retracement
                    // cases, so the three branches need to be changed together if UATToolData
                    // gains or drops a Fibonacci-related member.
                    case ToolType.FIBANOCCIARC:
                        FibonacciArc fibonacciArc = tool as FibonacciArc;
                        if (fibonacciArc == null) { return; }
                        UATToolData fibonacciArcData = new UATToolData();

                        fibonacciArcData.Exchange = this.GetCurrentExchange();
                        fibonacciArcData.ScripName = this.GetScripCode(this.m_CurrentScripName);
                        fibonacciArcData.ToolType = fibonacciArc.GetType().Name;
                        fibonacciArcData.Interval = this.GetCurrentIntervalName();
                        fibonacciArcData.DrawnDate = fibonacciArc.Tool_Created_DateTime;
                        fibonacciArcData.DisplayName = fibonacciArc.DisplayName;

                        fibonacciArcData.GraphName = fibonacciArc.Graph_Name;
                        fibonacciArcData.Name = fibonacciArc.Name;
                        fibonacciArcData.DrawnInterval = fibonacciArc.DrawnInterval;
                        fibonacciArcData.startIndex = fibonacciArc.startIndex;
                        fibonacciArcData.startPrice = fibonacciArc.startPrice;

                        fibonacciArcData.endIndex = fibonacciArc.endIndex;
                        fibonacciArcData.endPrice = fibonacciArc.endPrice;
                        fibonacciArcData.Snap2Price = fibonacciArc.snap2PriceVal;
                        fibonacciArcData.ShowPercent = fibonacciArc.ShowPercent;
                        fibonacciArcData.ShowPrice = fibonacciArc.ShowPrice;

                        fibonacciArcData.RetacementFibSeries = fibonacciArc.RetacementFibSeries;
                        fibonacciArcData.IsNewLine = fibonacciArc.IsNewLine;
                        fibonacciArcData.startDate = fibonacciArc.startDate;
                        fibonacciArcData.endDate = fibonacciArc.endDate;
                        fibonacciArcData.startTime = fibonacciArc.startTime;

                        fibonacciArcData.endTime = fibonacciArc.endTime;
                        fibonacciArcData.IsToolReplicate = fibonacciArc.IsToolReplicate;
                        fibonacciArcData.Visibility = fibonacciArc.IsToolVisible();
                        fibonacciArcData.IsEditable = fibonacciArc.IsEditable;
                        fibonacciArcData.ToolReplicationType = fibonacciArc.ReplicationDetails.ToolReplication;
                        fibonacciArcData.SpecificIntervalsReplication = fibonacciArc.ReplicationDetails.SpecificIntervals;
                        fibonacciArcData.IsDisplayNameVisible = fibonacciArc.IsDisplayNameVisible;
                        fibonacciArcData.Style = fibonacciArc.LType;
                        fibonacciArcData.Thickness = fibonacciArc.LThickness;
                        fibonacciArcData.IsAlertSet = fibonacciArc.IsAlertSet();
                        UserActivityServices.TrackToolActivity(fibonacciArcData);
                        break;
                    // The measure tool records two anchors and the snap value but, unlike the
                    // Fibonacci-based cases, copies no ShowPercent, ShowPrice, RetacementFibSeries
                    // or IsNewLine values.
                    case ToolType.MEASURE:
                        // If tool is a MeasureTool under a different reported type, it does not
                        // reach this branch, because selection is by GetToolType(), not by runtime
                        // class.
                        MeasureTool meaureTool = tool as MeasureTool;
                        if (meaureTool == null) { return; }
                        UATToolData fMeaureToolData = new UATToolData();

                        fMeaureToolData.Exchange = this.GetCurrentExchange();
                        fMeaureToolData.ScripName = this.GetScripCode(this.m_CurrentScripName);
                        fMeaureToolData.ToolType = meaureTool.GetType().Name;
                        fMeaureToolData.Interval = this.GetCurrentIntervalName();
                        fMeaureToolData.DrawnDate = meaureTool.Tool_Created_DateTime;
                        fMeaureToolData.DisplayName = meaureTool.DisplayName;

                        fMeaureToolData.GraphName = meaureTool.Graph_Name;
                        fMeaureToolData.Name = meaureTool.Name;
                        fMeaureToolData.DrawnInterval = meaureTool.DrawnInterval;
                        fMeaureToolData.startIndex = meaureTool.startIndex;
                        fMeaureToolData.startPrice = meaureTool.startPrice;

                        fMeaureToolData.endIndex = meaureTool.endIndex;
                        fMeaureToolData.endPrice = meaureTool.endPrice;
                        // Snap2Price is copied here as in the two-point Fibonacci cases.
                        fMeaureToolData.Snap2Price = meaureTool.snap2PriceVal;

                        // Both anchors' dates and times are copied so the measured span can be
                        // located by time as well as by bar index.
                        fMeaureToolData.startDate = meaureTool.startDate;
                        fMeaureToolData.endDate = meaureTool.endDate;
                        fMeaureToolData.startTime = meaureTool.startTime;
                        fMeaureToolData.endTime = meaureTool.endTime;

                        fMeaureToolData.IsToolReplicate = meaureTool.IsToolReplicate;
                        fMeaureToolData.Visibility = meaureTool.IsToolVisible();
                        fMeaureToolData.IsEditable = meaureTool.IsEditable;
                        fMeaureToolData.ToolReplicationType = meaureTool.ReplicationDetails.ToolReplication;
                        fMeaureToolData.SpecificIntervalsReplication = meaureTool.ReplicationDetails.SpecificIntervals;
                        fMeaureToolData.IsDisplayNameVisible = meaureTool.IsDisplayNameVisible;
                        fMeaureToolData.Style = meaureTool.LType;
                        fMeaureToolData.Thickness = meaureTool.LThickness;
                        // The measure record includes the alert flag; the symbol and vertical-line
                        // records below do not.
                        fMeaureToolData.IsAlertSet = meaureTool.IsAlertSet();
                        UserActivityServices.TrackToolActivity(fMeaureToolData);
                        break;
                    // A symbol is a single-point tool, so only the start index, date and time are
                    // recorded; no end point, price or alert state is set on this record.
                    case ToolType.SYMBOL:
                        SymbolNew symbolNew = tool as SymbolNew;
                        if (symbolNew == null) { return; }
                        UATToolData symbolNewData = new UATToolData();

                        symbolNewData.Exchange = this.GetCurrentExchange();
                        symbolNewData.ScripName = this.GetScripCode(this.m_CurrentScripName);
                        symbolNewData.ToolType = symbolNew.GetType().Name;
                        symbolNewData.Interval = this.GetCurrentIntervalName();
                        symbolNewData.DrawnDate = symbolNew.Tool_Created_DateTime;
                        symbolNewData.DisplayName = symbolNew.DisplayName;

                        symbolNewData.GraphName = symbolNew.Graph_Name;
                        symbolNewData.Name = symbolNew.Name;
                        symbolNewData.DrawnInterval = symbolNew.DrawnInterval;
                        // startIndex locates the symbol by bar position; startDate and startTime
                        // locate it by time.
                        symbolNewData.startIndex = symbolNew.startIndex;
                        symbolNewData.startDate = symbolNew.startDate;

                        symbolNewData.startTime = symbolNew.startTime;
                        symbolNewData.IsToolReplicate = symbolNew.IsToolReplicate;
                        symbolNewData.Visibility = symbolNew.IsToolVisible();
                        symbolNewData.IsEditable = symbolNew.IsEditable;
                        symbolNewData.ToolReplicationType = symbolNew.ReplicationDetails.ToolReplication;
                        symbolNewData.SpecificIntervalsReplication = symbolNew.ReplicationDetails.SpecificIntervals;
                        symbolNewData.IsDisplayNameVisible = symbolNew.IsDisplayNameVisible;
                        symbolNewData.Style = symbolNew.LType;
                        // Thickness is the last tool-specific value; this record reaches the
                        // service without an IsAlertSet assignment, leaving that property at
                        // whatever UATToolData initialises it to.
                        symbolNewData.Thickness = symbolNew.LThickness;
                        UserActivityServices.TrackToolActivity(symbolNewData);
                        break;
                    // A vertical line is fixed only in time: the record carries startDate and
                    // startTime, with no index, price or end point.
                    case ToolType.VERTICAL_LINE:
                        VerticalLineNew verticalLineNew = tool as VerticalLineNew;
                        if (verticalLineNew == null) { return; }
                        UATToolData verticalLineNewData = new UATToolData();

                        verticalLineNewData.Exchange = this.GetCurrentExchange();
                        verticalLineNewData.ScripName = this.GetScripCode(this.m_CurrentScripName);
                        verticalLineNewData.ToolType = verticalLineNew.GetType().Name;
                        verticalLineNewData.Interval = this.GetCurrentIntervalName();
                        verticalLineNewData.DrawnDate = verticalLineNew.Tool_Created_DateTime;
                        verticalLineNewData.DisplayName = verticalLineNew.DisplayName;

                        verticalLineNewData.GraphName = verticalLineNew.Graph_Name;
                        verticalLineNewData.Name = verticalLineNew.Name;
                        verticalLineNewData.DrawnInterval = verticalLineNew.DrawnInterval;
                        verticalLineNewData.startDate = verticalLineNew.startDate;
                        verticalLineNewData.startTime = verticalLineNew.startTime;

                        verticalLineNewData.IsToolReplicate = verticalLineNew.IsToolReplicate;
                        verticalLineNewData.Visibility = verticalLineNew.IsToolVisible();
                        verticalLineNewData.IsEditable = verticalLineNew.IsEditable;
                        verticalLineNewData.ToolReplicationType = verticalLineNew.ReplicationDetails.ToolReplication;
                        verticalLineNewData.SpecificIntervalsReplication = verticalLineNew.ReplicationDetails.SpecificIntervals;
                        verticalLineNewData.IsDisplayNameVisible = verticalLineNew.IsDisplayNameVisible;
                        verticalLineNewData.Style = verticalLineNew.LType;
                        verticalLineNewData.Thickness = verticalLineNew.LThickness;
                        // The vertical-line record, like the symbol record, is submitted without
                        // an IsAlertSet value being assigned here.
                        UserActivityServices.TrackToolActivity(verticalLineNewData);
                        break;
                    // A horizontal line is fixed only in price, so instead of anchors the record
                    // carries a single Value taken from the tool.
                    case ToolType.HORIZONTAL_LINE:
                        HorizontalLineNew horizontalLineNew = tool as HorizontalLineNew;
                        if (horizontalLineNew == null) { return; }
                        UATToolData horizontalLineNewData = new UATToolData();

                        horizontalLineNewData.Exchange = this.GetCurrentExchange();
                        horizontalLineNewData.ScripName = this.GetScripCode(this.m_CurrentScripName);
                        horizontalLineNewData.ToolType = horizontalLineNew.GetType().Name;
                        horizontalLineNewData.Interval = this.GetCurrentIntervalName();
                        horizontalLineNewData.DrawnDate = horizontalLineNew.Tool_Created_DateTime;
                        horizontalLineNewData.DisplayName = horizontalLineNew.DisplayName;

                        horizontalLineNewData.GraphName = horizontalLineNew.Graph_Name;
                        horizontalLineNewData.Name = horizontalLineNew.Name;
                        horizontalLineNewData.DrawnInterval = horizontalLineNew.DrawnInterval;
                        // Value is the one geometric field for this tool; no index, date or time
                        // is copied.
                        horizontalLineNewData.Value = horizontalLineNew.Value;

                        horizontalLineNewData.IsToolReplicate = horizontalLineNew.IsToolReplicate;
                        horizontalLineNewData.Visibility = horizontalLineNew.IsToolVisible();
                        horizontalLineNewData.IsEditable = horizontalLineNew.IsEditable;
                        horizontalLineNewData.ToolReplicationType = horizontalLineNew.ReplicationDetails.ToolReplication;
                        horizontalLineNewData.SpecificIntervalsReplication = horizontalLineNew.ReplicationDetails.SpecificIntervals;
                        horizontalLineNewData.IsDisplayNameVisible = horizontalLineNew.IsDisplayNameVisible;
                        horizontalLineNewData.Style = horizontalLineNew.LType;
                        horizontalLineNewData.Thickness = horizontalLineNew.LThickness;
                        // Horizontal lines do record the alert flag, unlike the vertical-line case
                        // above.
                        horizontalLineNewData.IsAlertSet = horizontalLineNew.IsAlertSet();
                        UserActivityServices.TrackToolActivity(horizontalLineNewData);
                        break;
                    // EXTENDED_LINE is handled by casting to FibonacciExtensionLineNew; a tool
                    // reporting this type but of another class is dropped by the null check.
                    case ToolType.EXTENDED_LINE:
                        // The local variable's name does not match its declared type; the cast
                        // target FibonacciExtensionLineNew is what decides which tools pass.
                        FibonacciExtensionLineNew paralleLineNew = tool as FibonacciExtensionLineNew;
                        if (paralleLineNew == null) { return; }
                        UATToolData paralleLineNewData = new UATToolData();

                        paralleLineNewData.Exchange = this.GetCurrentExchange();
                        paralleLineNewData.ScripName = this.GetScripCode(this.m_CurrentScripName);
                        paralleLineNewData.ToolType = paralleLineNew.GetType().Name;
                        paralleLineNewData.Interval = this.GetCurrentIntervalName();
                        paralleLineNewData.DrawnDate = paralleLineNew.Tool_Created_DateTime;
                        paralleLineNewData.DisplayName = paralleLineNew.DisplayName;

                        paralleLineNewData.GraphName = paralleLineNew.Graph_Name;
                        paralleLineNewData.Name = paralleLineNew.Name;
                        paralleLineNewData.DrawnInterval = paralleLineNew.DrawnInterval;
                        paralleLineNewData.startIndex = paralleLineNew.startIndex;
                        paralleLineNewData.startPrice = paralleLineNew.startPrice;

                        paralleLineNewData.endIndex = paralleLineNew.endIndex;
                        paralleLineNewData.endPrice = paralleLineNew.endPrice;
                        paralleLineNewData.Snap2Price = paralleLineNew.snap2PriceVal;
                        paralleLineNewData.ShowPercent = paralleLineNew.ShowPercent;
                        paralleLineNewData.ShowPrice = paralleLineNew.ShowPrice;

                        // The extension line shares the Fibonacci fields of the retracement case
                        // and adds a third, retrace point afterwards.
                        paralleLineNewData.RetacementFibSeries = paralleLineNew.RetacementFibSeries;
                        paralleLineNewData.IsNewLine = paralleLineNew.IsNewLine;
                        paralleLineNewData.startDate = paralleLineNew.startDate;
                        paralleLineNewData.endDate = paralleLineNew.endDate;
                        paralleLineNewData.startTime = paralleLineNew.startTime;

                        paralleLineNewData.endTime = paralleLineNew.endTime;
                        paralleLineNewData.IsToolReplicate = paralleLineNew.IsToolReplicate;
                        paralleLineNewData.Visibility = paralleLineNew.IsToolVisible();
                        paralleLineNewData.IsEditable = paralleLineNew.IsEditable;
                        paralleLineNewData.ToolReplicationType = paralleLineNew.ReplicationDetails.ToolReplication;
                        paralleLineNewData.SpecificIntervalsReplication = paralleLineNew.ReplicationDetails.SpecificIntervals;
                        paralleLineNewData.IsDisplayNameVisible = paralleLineNew.IsDisplayNameVisible;
                        paralleLineNewData.Style = paralleLineNew.LType;
                        paralleLineNewData.Thickness = paralleLineNew.LThickness;
                        paralleLineNewData.IsAlertSet = paralleLineNew.IsAlertSet();
                        // The retrace point is recorded as a price from retraceLevelVal plus a
                        // date and time from Ret_startDate and Ret_startTime; unlike the two main
                        // anchors, it has no index.
                        paralleLineNewData.RetracePrice = paralleLineNew.retraceLevelVal;
                        paralleLineNewData.retDate = paralleLineNew.Ret_startDate;
                        paralleLineNewData.retTime = paralleLineNew.Ret_startTime;
                        // This is the only branch that fills RetracePrice, retDate and retTime.
                        UserActivityServices.TrackToolActivity(paralleLineNewData);
                        break;
                    // Zone rectangles and plain rectangles are both built as ZoneRectangleNew, so
                    // one cast serves both and the type is re-checked below to choose the branch.
                    case ToolType.ZONE_RECTANGLE:
                    case ToolType.RECTANGLE:
                        ZoneRectangleNew rectZoneTool = tool as ZoneRectangleNew;
                        // A null cast result returns before either branch runs, so neither kind of
                        // record is sent.
                        if (rectZoneTool == null) { return; }

                        // GetToolType() is called a second time here rather than reusing the outer
                        // switch value; both branches then copy the same list of members, so a
                        // change to one branch normally needs the same change in the other.
                        if (tool.GetToolType() == ToolType.ZONE_RECTANGLE)
                        {
                            // The zone branch captures the full rectangle state, including
                            // extensions, limits and drag-line anchors.
                            UATToolData zoneToolData = new UATToolData();

                            zoneToolData.Exchange = this.GetCurrentExchange();
                            zoneToolData.ScripName = this.GetScripCode(this.m_CurrentScripName);
                            zoneToolData.ToolType = rectZoneTool.GetType().Name;
                            zoneToolData.Interval = this.GetCurrentIntervalName();
                            zoneToolData.DrawnDate = rectZoneTool.Tool_Created_DateTime;
                            zoneToolData.DisplayName = rectZoneTool.DisplayName;

                            zoneToolData.GraphName = rectZoneTool.Graph_Name;
                            zoneToolData.Name = rectZoneTool.Name;
                            zoneToolData.DrawnInterval = rectZoneTool.DrawnInterval;
                            zoneToolData.startIndex = rectZoneTool.startIndex;
                            zoneToolData.startPrice = rectZoneTool.startPrice;

                            zoneToolData.endIndex = rectZoneTool.endIndex;
                            zoneToolData.endPrice = rectZoneTool.endPrice;
                            // DataType is copied only for the two rectangle kinds; no other case
                            // sets it.
                            zoneToolData.DataType = rectZoneTool.DataType;
                            zoneToolData.Snap2Price = rectZoneTool.snap2PriceVal;
                            zoneToolData.startDate = rectZoneTool.startDate;
                            zoneToolData.endDate = rectZoneTool.endDate;
                            zoneToolData.startTime = rectZoneTool.startTime;

                            zoneToolData.endTime = rectZoneTool.endTime;
                            // ZoneOpacity, Height and Width are copied directly from the tool;
                            // Height and Width are whatever the tool holds, not recomputed from
                            // the anchor prices or indices.
                            zoneToolData.ZoneOpacity = rectZoneTool.ZoneOpacity;
                            zoneToolData.Height = rectZoneTool.Height;
                            zoneToolData.Width = rectZoneTool.Width;
                            // LeftExtension and RightExtension are copied as stored; the right
                            // extension's optional limit follows.
                            zoneToolData.LeftExtension = rectZoneTool.LeftExtension;
                            zoneToolData.RightExtension = rectZoneTool.RightExtension;
                            // The right-extension limit is recorded as a date and time together
                            // with IsRightExtnLimitSet, so a reader of the record should consult
                            // that flag before trusting the limit date and time.
                            zoneToolData.RightExtnLimitDate = rectZoneTool.RightExtnLimitDate;
                            zoneToolData.RightExtnLimitTime = rectZoneTool.RightExtnLimitTime;
                            zoneToolData.IsRightExtnLimitSet = rectZoneTool.IsRightExtnLimitSet;
                            // The drag-line members give a second pair of anchors, each as date,
                            // time, index and price, distinct from the rectangle's own start and
                            // end anchors copied above.
                            zoneToolData.DragLineStartDate = rectZoneTool.DragLineStartDate;
                            zoneToolData.DragLineEndDate = rectZoneTool.DragLineEndDate;
                            zoneToolData.DragLineEndIndex = rectZoneTool.DragLineEndIndex;
                            zoneToolData.DragLineEndPrice = rectZoneTool.DragLineEndPrice;
                            zoneToolData.DragLineEndTime = rectZoneTool.DragLineEndTime;
                            zoneToolData.DragLineStartIndex = rectZoneTool.DragLineStartIndex;
                            zoneToolData.DragLineStartPrice = rectZoneTool.DragLineStartPrice;
                            zoneToolData.DragLineStartTime = rectZoneTool.DragLineStartTime;
                            // WithBorder is copied for both rectangle kinds and for no other tool.
                            zoneToolData.WithBorder = rectZoneTool.WithBorder;
                            zoneToolData.IsToolReplicate = rectZoneTool.IsToolReplicate;
                            zoneToolData.Visibility = rectZoneTool.IsToolVisible();
                            zoneToolData.IsEditable = rectZoneTool.IsEditable;
                            zoneToolData.ToolReplicationType = rectZoneTool.ReplicationDetails.ToolReplication;
                            zoneToolData.SpecificIntervalsReplication = rectZoneTool.ReplicationDetails.SpecificIntervals;
                            zoneToolData.IsDisplayNameVisible = rectZoneTool.IsDisplayNameVisible;
                            zoneToolData.Style = rectZoneTool.LType;
                            zoneToolData.Thickness = rectZoneTool.LThickness;
                            zoneToolData.IsAlertSet = rectZoneTool.IsAlertSet();
                            // Only the zone-rectangle record is submitted from this branch; the
                            // else branch submits its own record, so exactly one is sent per
                            // rectangle.
                            UserActivityServices.TrackToolActivity(zoneToolData);
                        }
                        else
                        {
                            // For a plain rectangle the same members are copied as in the zone
                            // branch; the ToolType string is still the runtime class name, so it
                            // does not by itself tell the two kinds apart.
                            UATToolData rectZoneToolData = new UATToolData();

                            rectZoneToolData.Exchange = this.GetCurrentExchange();
                            rectZoneToolData.ScripName = this.GetScripCode(this.m_CurrentScripName);
                            rectZoneToolData.ToolType = rectZoneTool.GetType().Name;
                            rectZoneToolData.Interval = this.GetCurrentIntervalName();
                            rectZoneToolData.DrawnDate = rectZoneTool.Tool_Created_DateTime;
                            rectZoneToolData.DisplayName = rectZoneTool.DisplayName;

                            rectZoneToolData.GraphName = rectZoneTool.Graph_Name;
                            rectZoneToolData.Name = rectZoneTool.Name;
                            rectZoneToolData.DrawnInterval = rectZoneTool.DrawnInterval;
                            rectZoneToolData.startIndex = rectZoneTool.startIndex;
                            rectZoneToolData.startPrice = rectZoneTool.startPrice;

                            rectZoneToolData.endIndex = rectZoneTool.endIndex;
                            rectZoneToolData.endPrice = rectZoneTool.endPrice;
                            rectZoneToolData.DataType = rectZoneTool.DataType;
                            rectZoneToolData.Snap2Price = rectZoneTool.snap2PriceVal;
                            rectZoneToolData.startDate = rectZoneTool.startDate;
                            rectZoneToolData.endDate = rectZoneTool.endDate;
                            rectZoneToolData.startTime = rectZoneTool.startTime;

                            rectZoneToolData.endTime = rectZoneTool.endTime;
                            rectZoneToolData.ZoneOpacity = rectZoneTool.ZoneOpacity;
                            rectZoneToolData.Height = rectZoneTool.Height;
                            rectZoneToolData.Width = rectZoneTool.Width;
                            rectZoneToolData.LeftExtension = rectZoneTool.LeftExtension;
                            rectZoneToolData.RightExtension = rectZoneTool.RightExtension;
                            rectZoneToolData.RightExtnLimitDate = rectZoneTool.RightExtnLimitDate;
                            rectZoneToolData.RightExtnLimitTime = rectZoneTool.RightExtnLimitTime;
                            rectZoneToolData.IsRightExtnLimitSet = rectZoneTool.IsRightExtnLimitSet;
                            rectZoneToolData.DragLineStartDate = rectZoneTool.DragLineStartDate;
                            rectZoneToolData.DragLineEndDate = rectZoneTool.DragLineEndDate;
                            rectZoneToolData.DragLineEndIndex = rectZoneTool.DragLineEndIndex;
                            rectZoneToolData.DragLineEndPrice = rectZoneTool.DragLineEndPrice;
                            rectZoneToolData.DragLineEndTime = rectZoneTool.DragLineEndTime;
                            rectZoneToolData.DragLineStartIndex = rectZoneTool.DragLineStartIndex;
                            rectZoneToolData.DragLineStartPrice = rectZoneTool.DragLineStartPrice;
                            rectZoneToolData.DragLineStartTime = rectZoneTool.DragLineStartTime;
                            rectZoneToolData.WithBorder = rectZoneTool.WithBorder;
                            rectZoneToolData.IsToolReplicate = rectZoneTool.IsToolReplicate;
                            rectZoneToolData.Visibility = rectZoneTool.IsToolVisible();
                            rectZoneToolData.IsEditable = rectZoneTool.IsEditable;
                            rectZoneToolData.ToolReplicationType = rectZoneTool.ReplicationDetails.ToolReplication;
                            rectZoneToolData.SpecificIntervalsReplication = rectZoneTool.ReplicationDetails.SpecificIntervals;
                            rectZoneToolData.IsDisplayNameVisible = rectZoneTool.IsDisplayNameVisible;
                            rectZoneToolData.Style = rectZoneTool.LType;
                            rectZoneToolData.Thickness = rectZoneTool.LThickness;
                            rectZoneToolData.IsAlertSet = rectZoneTool.IsAlertSet();
                            // The plain-rectangle record is submitted at the end of the else
                            // branch, after the alert flag has been read.
                            UserActivityServices.TrackToolActivity(rectZoneToolData);
                        }

                        // Both rectangle paths reach this break, which ends the method because
                        // nothing follows the switch.
                        break;
                    // All four tunnel-target enum values are handled by one cast to Target1New,
                    // including the two TARGET_2 values.
                    case ToolType.TUNNEL_TARGET_1_LONG:
                    case ToolType.TUNNEL_TARGET_1_SHORT:
                    case ToolType.TUNNEL_TARGET_2_LONG:
                    case ToolType.TUNNEL_TARGET_2_SHORT:
                        // Unlike the earlier cases, a failed cast here does not return; the if
                        // below is skipped and the outer break is reached, with the same result of
                        // no record.
                        Target1New target1New = tool as Target1New;
                        if (target1New != null)
                        {
                            // The inner switch picks the branch by enum value; each of the four
                            // tunnel-target kinds has a case.
                            switch (tool.GetToolType())
                            {
                                // Target-1 long records a single anchor (index, price, date and
                                // time) plus EntryType; no end point and no alert flag are copied.
                                case ToolType.TUNNEL_TARGET_1_LONG:
                                    UATToolData target1LongData = new UATToolData();

                                    target1LongData.Exchange = this.GetCurrentExchange();
                                    target1LongData.ScripName = this.GetScripCode(this.m_CurrentScripName);
                                    target1LongData.ToolType = target1New.GetType().Name;
                                    target1LongData.Interval = this.GetCurrentIntervalName();
                                    target1LongData.DrawnDate = target1New.Tool_Created_DateTime;
                                    target1LongData.DisplayName = target1New.DisplayName;

                                    target1LongData.GraphName = target1New.Graph_Name;
                                    target1LongData.Name = target1New.Name;
                                    target1LongData.DrawnInterval = target1New.DrawnInterval;
                                    target1LongData.startIndex = target1New.startIndex;
                                    target1LongData.startPrice = target1New.startPrice;
                                    target1LongData.startDate = target1New.startDate;
                                    target1LongData.startTime = target1New.startTime;

                                    target1LongData.IsToolReplicate = target1New.IsToolReplicate;
                                    target1LongData.Visibility = target1New.IsToolVisible();
                                    target1LongData.IsEditable = target1New.IsEditable;
                                    target1LongData.ToolReplicationType = target1New.ReplicationDetails.ToolReplication;
                                    target1LongData.SpecificIntervalsReplication = target1New.ReplicationDetails.SpecificIntervals;
                                    target1LongData.IsDisplayNameVisible = target1New.IsDisplayNameVisible;
                                    target1LongData.Style = target1New.LType;
                                    target1LongData.Thickness = target1New.LThickness;
                                    // EntryType is copied only by the three tunnel-target
                                    // branches.
                                    target1LongData.EntryType = target1New.EntryType;
                                    UserActivityServices.TrackToolActivity(target1LongData);
                                    break;
                                // The short variant copies exactly the same members as the long
                                // variant; the long/short distinction is not stored separately in
                                // the record, only implied by the tool's own EntryType and class
                                // name.
                                case ToolType.TUNNEL_TARGET_1_SHORT:
                                    UATToolData target1ShortData = new UATToolData();

                                    target1ShortData.Exchange = this.GetCurrentExchange();
                                    target1ShortData.ScripName = this.GetScripCode(this.m_CurrentScripName);
                                    target1ShortData.ToolType = target1New.GetType().Name;
                                    target1ShortData.Interval = this.GetCurrentIntervalName();
                                    target1ShortData.DrawnDate = target1New.Tool_Created_DateTime;
                                    target1ShortData.DisplayName = target1New.DisplayName;

                                    target1ShortData.GraphName = target1New.Graph_Name;
                                    target1ShortData.Name = target1New.Name;
                                    target1ShortData.DrawnInterval = target1New.DrawnInterval;
                                    target1ShortData.startIndex = target1New.startIndex;
                                    target1ShortData.startPrice = target1New.startPrice;
                                    target1ShortData.startDate = target1New.startDate;
                                    target1ShortData.startTime = target1New.startTime;

                                    target1ShortData.IsToolReplicate = target1New.IsToolReplicate;
                                    target1ShortData.Visibility = target1New.IsToolVisible();
                                    target1ShortData.IsEditable = target1New.IsEditable;
                                    target1ShortData.ToolReplicationType = target1New.ReplicationDetails.ToolReplication;
                                    target1ShortData.SpecificIntervalsReplication = target1New.ReplicationDetails.SpecificIntervals;
                                    target1ShortData.IsDisplayNameVisible = target1New.IsDisplayNameVisible;
                                    target1ShortData.Style = target1New.LType;
                                    target1ShortData.Thickness = target1New.LThickness;
                                    target1ShortData.EntryType = target1New.EntryType;
                                    UserActivityServices.TrackToolActivity(target1ShortData);
                                    break;
                                // TARGET_2 long and short share one branch, and it copies the same
                                // member set as the two target-1 branches.
                                case ToolType.TUNNEL_TARGET_2_LONG:
                                case ToolType.TUNNEL_TARGET_2_SHORT:
                                    UATToolData target2ShortData = new UATToolData();

                                    target2ShortData.Exchange = this.GetCurrentExchange();
                                    target2ShortData.ScripName = this.GetScripCode(this.m_CurrentScripName);
                                    target2ShortData.ToolType = target1New.GetType().Name;
                                    target2ShortData.Interval = this.GetCurrentIntervalName();
                                    target2ShortData.DrawnDate = target1New.Tool_Created_DateTime;
                                    target2ShortData.DisplayName = target1New.DisplayName;

                                    target2ShortData.GraphName = target1New.Graph_Name;
                                    target2ShortData.Name = target1New.Name;
                                    target2ShortData.DrawnInterval = target1New.DrawnInterval;
                                    target2ShortData.startIndex = target1New.startIndex;
                                    target2ShortData.startPrice = target1New.startPrice;
                                    target2ShortData.startDate = target1New.startDate;
                                    target2ShortData.startTime = target1New.startTime;

                                    target2ShortData.IsToolReplicate = target1New.IsToolReplicate;
                                    target2ShortData.Visibility = target1New.IsToolVisible();
                                    target2ShortData.IsEditable = target1New.IsEditable;
                                    target2ShortData.ToolReplicationType = target1New.ReplicationDetails.ToolReplication;
                                    target2ShortData.SpecificIntervalsReplication = target1New.ReplicationDetails.SpecificIntervals;
                                    target2ShortData.IsDisplayNameVisible = target1New.IsDisplayNameVisible;
                                    target2ShortData.Style = target1New.LType;
                                    target2ShortData.Thickness = target1New.LThickness;
                                    target2ShortData.EntryType = target1New.EntryType;
                                    // Each of the three inner branches submits exactly one record,
                                    // so a tunnel target produces one record per call.
                                    UserActivityServices.TrackToolActivity(target2ShortData);
                                    break;
                            }
                        }
                        // This outer break is reached whether or not the Target1New cast
                        // succeeded.
                        break;
                    // The pitchfork records three anchors, each as index, price, date and time,
                    // using its own First, Second and Third members rather than the start and end
                    // members of the other tools.
                    case ToolType.PitchFork:
                        PitchFork pitchFork = tool as PitchFork;
                        if (pitchFork != null)
                        {
                            UATToolData pitchForkData = new UATToolData();

                            pitchForkData.Exchange = this.GetCurrentExchange();
                            pitchForkData.ScripName = this.GetScripCode(this.m_CurrentScripName);
                            pitchForkData.ToolType = pitchFork.GetType().Name;
                            pitchForkData.Interval = this.GetCurrentIntervalName();
                            pitchForkData.DrawnDate = pitchFork.Tool_Created_DateTime;
                            pitchForkData.DisplayName = pitchFork.DisplayName;

                            pitchForkData.GraphName = pitchFork.Graph_Name;
                            pitchForkData.Name = pitchFork.Name;
                            pitchForkData.DrawnInterval = pitchFork.DrawnInterval;
                            // The lowercase "index" in Firstindex, Secondindex and Thirdindex is
                            // how these members are declared on both types.
                            pitchForkData.Firstindex = pitchFork.Firstindex;
                            pitchForkData.FirstPrice = pitchFork.FirstPrice;

                            pitchForkData.FirstDate = pitchFork.FirstDate;
                            pitchForkData.FirstTime = pitchFork.FirstTime;
                            pitchForkData.Secondindex = pitchFork.Secondindex;
                            pitchForkData.SecondPrice = pitchFork.SecondPrice;

                            pitchForkData.SecondDate = pitchFork.SecondDate;
                            pitchForkData.SecondTime = pitchFork.SecondTime;
                            pitchForkData.Thirdindex = pitchFork.Thirdindex;
                            pitchForkData.ThirdPrice = pitchFork.ThirdPrice;

                            pitchForkData.ThirdDate = pitchFork.ThirdDate;
                            pitchForkData.ThirdTime = pitchFork.ThirdTime;
                            pitchForkData.IsToolReplicate = pitchFork.IsToolReplicate;
                            pitchForkData.Visibility = pitchFork.IsToolVisible();
                            pitchForkData.IsEditable = pitchFork.IsEditable;

                            // PitchForkSeries is copied only in this branch; no other tool case
                            // sets it.
                            pitchForkData.PitchForkSeries = pitchFork.PitchForkSeries;
                            pitchForkData.ToolReplicationType = pitchFork.ReplicationDetails.ToolReplication;
                            pitchForkData.SpecificIntervalsReplication = pitchFork.ReplicationDetails.SpecificIntervals;
                            pitchForkData.IsDisplayNameVisible = pitchFork.IsDisplayNameVisible;
                            pitchForkData.Style = pitchFork.LType;
                            pitchForkData.Thickness = pitchFork.LThickness;
                            // The pitchfork record is sent without an IsAlertSet assignment, and a
                            // failed cast above skips it via the surrounding if rather than a
                            // return.
                            UserActivityServices.TrackToolActivity(pitchForkData);
                        }
                        // After this break control leaves the switch and the try, so the method
                        // ends normally.
                        break;
                }
            }
            catch (Exception ex)
            {
                // The log entry combines the text from ex.GetExceptionMessage(), an extension
                // method on the exception, with the stack trace. The message is tagged with the
                // method name so failures from this path can be found in the log, and no exception
                // is rethrown.
                logger.Error(GeneralEvents.Reference, this, "Chart:TrackingToolData:[Exception:" + ex.GetExceptionMessage() + "][stack-trace:" + ex.StackTrace);
            }
        }
    }
}
