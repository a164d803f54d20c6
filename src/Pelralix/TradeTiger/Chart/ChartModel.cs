/*
 * ChartModel carries the text and price details of one trade alert and turns such details into
 * chart objects on a GraphContainer that the caller passes in. The tool methods turn a DateTime
 * into yyyyMMdd digits and, for intraday charts only, an unpadded hour:minute:second text. They
 * resolve that to a bar position with GetDateTimePosition, build a line, target or symbol object
 * with colours and styles from the application settings, and append it to the container's
 * lstTools. CreateStudyParameters splits a comma-separated parameter string into named study
 * parameters, and AddStudy pairs that study with a graph type chosen from the same label before
 * handing it to AddSubGraph or AddGraph. GetStrategyStudyScaling repeats that label-to-type
 * mapping to answer only the subgraph question, and every method reports failures through
 * GeneralEvents instead of throwing them to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Pelralix.TradeTiger.Indicators;
using System.Drawing.Drawing2D;
using System.Diagnostics;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Instance state is only the set of plain properties below, and AddStudy is the only method
    /// that writes any of it, replacing the three colours on each call. CreateTargetTools and
    /// CreateSymbolTools are static. CreateTools, CreateStudyParameters and GetStrategyStudyScaling
    /// use the instance only as the sender of reported events, so any ChartModel gives them the
    /// same result.
    /// </summary>
    public class ChartModel
    {
        #region "-Variables-"

        List<string> lstNotes;

        /// <summary>
        /// Backs the GraphKey property only. The tool and study methods below never read it; they
        /// take the interval from the GraphKey of the GraphContainer passed to them, which need not
        /// be this one.
        /// </summary>
        private GraphKey oGraphKey;

        /// <summary>
        /// First Color of the Graph
        /// </summary>
        private Color firstColor;

        /// <summary>
        /// Second Color of the graph
        /// </summary>
        private Color secondColor;

        /// <summary>
        /// Third Graph Color
        /// </summary>
        private Color thirdColor;

        /// <summary>
        /// Graph Container Object
        /// </summary>
        private GraphContainer objGraphContainer;

        /// <summary>
        /// Backs StartergyInfo; no method in this class reads or writes it.
        /// </summary>
        private string strategyInfo;

        /// <summary>
        /// The entry, target and stop-loss levels each pair a start date with a float price. Only
        /// their properties store and return them, and until they are set each date is
        /// DateTime.MinValue and each price is 0.
        /// </summary>
        private DateTime entry1StartDate;


        private float entry1Val;

        private DateTime entry2StartDate;

        private float _Entry2Val;

        private DateTime target1StartDate;

        private float target1Val;

        private DateTime target2StartDate;

        private float target2Val;


        private DateTime stopLossStartDate;

        private float stopLossVal;

        /// <summary>
        /// The alert and trade details, including the times, the quantity, MTM and PAndL, are all
        /// held as strings, so this class does no parsing, formatting or arithmetic on them. A null
        /// here means only that the property was never set.
        /// </summary>
        private string _alertCode;
        private string _initiatedDateTime;
        private string _updatedDateTime;
        private string _Message;
        private string _mtm;
        private string _actedQty;
        private string _pAndL;
        private string _newOrUpdate;
        private string _status;
        private string _scripName;
        private string _tradeType;
        private string _strategyName;
        private string _calltype;
        private string _displayStrategyName;
        /// <summary>
        /// StudyType, StudyCaption and StudyParam hold text of the same kinds as the three string
        /// arguments of AddStudy. AddStudy reads only its arguments, though, so a caller has to
        /// pass these values in explicitly.
        /// </summary>
        private string _studyType;
        private string _studyCaption;
        private string _studyParam;
        #endregion

        #region "-Constructors-"

        /// <summary>
        /// Empty Constructor
        /// </summary>
        public ChartModel()
        {
        }

        #endregion

        #region "-Properties-"

        /// <summary>
        /// lstNotes is never assigned in this class, so this stays null unless it is set elsewhere.
        /// </summary>
        public List<string> Note
        {
            get { return lstNotes; }
        }
        
        /// <summary>
        /// Instrument Keys
        /// </summary>
        public GraphKey GraphKey
        {
            set { this.oGraphKey = value; }
            get { return this.oGraphKey; }
        }

        /// <summary>
        ///First Graph Color
        /// </summary>
        public Color FirstColor
        {
            // AddStudy sets FirstColor, SecondColor and ThirdColor to blue, red and green on every
            // call, so any colour stored here before a call to AddStudy is replaced.
            set { this.firstColor = value; }
            get { return this.firstColor; }
        }

        /// <summary>
        /// Second graph color
        /// </summary>
        public Color SecondColor
        {
            set { this.secondColor = value; }
            get { return this.secondColor; }
        }

        /// <summary>
        /// Third Graph Color
        /// </summary>
        public Color ThirdColor
        {
            set { this.thirdColor = value; }
            get { return this.thirdColor; }
        }

        /// <summary>
        /// Graph Container Object
        /// </summary>
        public GraphContainer GraphContainerObj
        {
            // No method in this class reads GraphContainerObj; each one takes its GraphContainer
            // as a parameter instead.
            set { this.objGraphContainer = value; }
            get { return this.objGraphContainer; }
        }

        /// <summary>
        /// This holds the strategy text. The property name is spelled as it stands, and callers
        /// depend on it.
        /// </summary>
        public string StartergyInfo
        {
            set { strategyInfo= value;}
            get { return strategyInfo; }
        }
        public DateTime Entry1StartDate
        {
            set { entry1StartDate = value;}
            get { return entry1StartDate; }
        }
        public float Entry1Val
        {
            set { entry1Val = value;}
            get { return entry1Val; }
        }

        public DateTime Entry2StartDate
        {
            set { entry2StartDate = value; }
            get { return entry2StartDate; }
        }
        public float Entry2Val
        {
            set { _Entry2Val = value; }
            get { return _Entry2Val; }
        }

        public DateTime Target1StartDate
        {
            set { target1StartDate = value;}
            get { return target1StartDate; }
        }
        public float Target1Val
        {
            set { target1Val = value;}
            get { return target1Val; }
        }

        public DateTime Target2StartDate
        {
            set { target2StartDate = value; }
            get { return target2StartDate; }
        }
        public float Target2Val
        {
            set { target2Val = value; }
            get { return target2Val; }
        }

        public DateTime StopLossStartDate
        {
            set { stopLossStartDate = value;}
            get { return stopLossStartDate; }
        }
        public float StopLossVal
        {
            set { stopLossVal = value;}
            get { return stopLossVal; }
        }

        public string AlertCode
        {
            set { this._alertCode = value; }
            get { return this._alertCode; }
        }
        public string InitiatedDateTime
        {
            set { this._initiatedDateTime = value; }
            get { return this._initiatedDateTime; }
        }
        public string UpdatedDateTime
        {
            set { this._updatedDateTime = value; }
            get { return this._updatedDateTime; }
        }
        public string Message
        {
            set { this._Message = value; }
            get { return this._Message; }
        }

        public string MTM
        {
            set { this._mtm = value; }
            get { return this._mtm; }
        }
        public string ActedQty
        {
            set { this._actedQty = value; }
            get { return this._actedQty; }
        }
        public string PAndL
        {
            set { this._pAndL = value; }
            get { return this._pAndL; }
        }
        public string NewOrUpdate
        {
            set { this._newOrUpdate = value; }
            get { return this._newOrUpdate; }
        }
        public string Status
        {
            set { this._status = value; }
            get { return this._status; }
        }
        public string ScripName
        {
            set { this._scripName = value; }
            get { return this._scripName; }
        }
        public string TradeType
        {
            set { this._tradeType = value; }
            get { return this._tradeType; }
        }
        public string StrategyName
        {
            set { this._strategyName = value; }
            get { return this._strategyName; }
        }
        public string CallType
        {
            set { this._calltype = value; }
            get { return this._calltype; }
        }
        public string DisplayStrategyName
        {
            set { this._displayStrategyName = value; }
            get { return this._displayStrategyName; }
        }
        public string StudyType
        {
            set { this._studyType = value; }
            get { return this._studyType; }
        }
        public string StudyCaption
        {
            set { this._studyCaption = value; }
            get { return this._studyCaption; }
        }
        public string StudyParam
        {
            set { this._studyParam = value; }
            get { return this._studyParam; }
        }
        #endregion

        /// <summary>
        /// Used to draw the Target and Entry Lines to the Study or Subgraph
        /// </summary>
        /// <param name="StartDateTime"></param>
        /// <param name="Val"></param>
        /// <param name="toolType"></param>
        /// <param name="objGraphContainer"></param>
        /// <returns></returns>
        public static Target1New CreateTargetTools(DateTime StartDateTime, float Val, Constants.ToolType toolType, GraphContainer objGraphContainer, string BuyOrSell)
        {
            // This blank tool is returned and added when toolType matches no case. It is also
            // returned when an exception occurs before the add.
            Target1New objTools = new Target1New();
            // CreateTargetTools is static and uses no ChartModel state. Its inputs are the
            // arguments, Constants.ExchangeTime and the application settings, and its one side
            // effect is the append to objGraphContainer.lstTools. A null objGraphContainer, or one
            // whose GraphKey is null, throws at the first interval read; the catch reports it and
            // the blank tool is returned.
            try
            {
                // One date string and one time string are enough here, because a target or entry
                // line is located by a single bar.
                string startDateTimeString, endDateTimeString;
                int StartTimePosition;

                // The date goes through long.Parse and back to text, which yields the plain
                // yyyyMMdd digits, for example 20240315.
                startDateTimeString = long.Parse(StartDateTime.Date.ToString("yyyyMMdd")).ToString();

                // The time text stays empty for daily charts, so the lookup below then matches on
                // the date digits alone.
                endDateTimeString = string.Empty;
                // Enum.IsDefined is given the interval's name as text, so a chart counts as daily
                // only when that name matches a DailyIntervals member name exactly, case included.
                // The two enums do not need to share numeric values for this test.
                if (!Enum.IsDefined(typeof(Constants.DailyIntervals), objGraphContainer.GraphKey.Interval.ToString()))
                {
                    // Intraday time is written as "H:M:S:" with a trailing colon and no padding.
                    // For example, 14:05:00 gives "14:5:0:". CreateTools builds the same text
                    // without the final colon.
                    endDateTimeString += StartDateTime.TimeOfDay.Hours.ToString() + ":";
                    endDateTimeString += StartDateTime.TimeOfDay.Minutes.ToString() + ":";
                    endDateTimeString += StartDateTime.TimeOfDay.Seconds.ToString() + ":";
                }
                // Convert.ToInt64 turns the digits back into a number for the lookup. The single
                // position found here is used by every tool type in the switch below.
                StartTimePosition = objGraphContainer.GetDateTimePosition(Convert.ToInt64(startDateTimeString), endDateTimeString);

                // Each case builds its name from a prefix plus the interval text, such as
                // "StopLoss" followed by the interval name. Its date argument comes from
                // Constants.ExchangeTime, not from StartDateTime, so StartDateTime reaches the
                // tool only through StartTimePosition and the two strings.
                switch (toolType)
                {
                    case Constants.ToolType.Target1:
                        // Target1 uses a fixed DashStyle.Dash, while Target2 below reads its dash
                        // style from the settings; both take the same target line and text
                        // colours.
                        objTools = new Target1New("Target1" + objGraphContainer.GraphKey.Interval.ToString(), long.Parse(Constants.ExchangeTime.Date.ToString("yyyyMMdd")), objGraphContainer.GraphKey.Interval.ToString(), null, false, true, Val, StartTimePosition, Val, "Target1", startDateTimeString, endDateTimeString, true, toolType, Properties.Settings.Default.TargetLineColor, DashStyle.Dash, Properties.Settings.Default.TargetTextColor, "");
                        objTools.strLongName = "Target -1";
                        break;
                    case Constants.ToolType.Target2:
                        // As in every case, the literal "Target1" is passed in the slot after the
                        // second Val, so that argument does not tell the tools apart; the name
                        // prefix, toolType and strLongName do.
                        objTools = new Target1New("Target2" + objGraphContainer.GraphKey.Interval.ToString(), long.Parse(Constants.ExchangeTime.Date.ToString("yyyyMMdd")), objGraphContainer.GraphKey.Interval.ToString(), null, false, true, Val, StartTimePosition, Val, "Target1", startDateTimeString, endDateTimeString, true, toolType, Properties.Settings.Default.TargetLineColor, Properties.Settings.Default.Target2DashStyle, Properties.Settings.Default.TargetTextColor, "");
                        objTools.strLongName = "Target -2";
                        break;
                    case Constants.ToolType.Entry1:
                        // Entry1 is the only case that passes a label text from the settings
                        // (EntryText); the others pass an empty string or, for Recommended,
                        // nothing in that slot.
                        objTools = new Target1New("Entry" + objGraphContainer.GraphKey.Interval.ToString(), long.Parse(Constants.ExchangeTime.Date.ToString("yyyyMMdd")), objGraphContainer.GraphKey.Interval.ToString(), null, false, true, Val, StartTimePosition, Val, "Target1", startDateTimeString, endDateTimeString, true, toolType, Properties.Settings.Default.EntryLineColor, Properties.Settings.Default.EntryDashStyle, Properties.Settings.Default.EntryTextColor, Properties.Settings.Default.EntryText);
                        objTools.strLongName = "Entry Price";
                        break;
                    case Constants.ToolType.Recommended:
                        // Recommended lines share the "Entry" name and entry colour with Entry1,
                        // but they are drawn solid and take 3f in place of a text colour and text.
                        objTools = new Target1New("Entry" + objGraphContainer.GraphKey.Interval.ToString(), long.Parse(Constants.ExchangeTime.Date.ToString("yyyyMMdd")), objGraphContainer.GraphKey.Interval.ToString(), null, false, true, Val, StartTimePosition, Val, "Target1", startDateTimeString, endDateTimeString, true, toolType, Properties.Settings.Default.EntryLineColor, DashStyle.Solid, 3f, "");
                        // BuyOrSell must not be null. Any value that does not contain "BUY"
                        // (case-sensitive) is labelled as a sell.
                        if (BuyOrSell.Contains("BUY"))
                        {
                            objTools.strLongName = "BUY :";
                        }
                        else
                        {
                            objTools.strLongName = "SELL :";
                        }
                        break;
                    case Constants.ToolType.StopLoss:
                        // The display names differ in form: the target and entry names have no
                        // colon, while StopLoss, BUY and SELL end in " :".
                        objTools = new Target1New("StopLoss" + objGraphContainer.GraphKey.Interval.ToString(), long.Parse(Constants.ExchangeTime.Date.ToString("yyyyMMdd")), objGraphContainer.GraphKey.Interval.ToString(), null, false, true, Val, StartTimePosition, Val, "Target1", startDateTimeString, endDateTimeString, true, toolType, Properties.Settings.Default.StopLossLineColor, Properties.Settings.Default.StopLossDashStyle, Properties.Settings.Default.StopLossTextColor, "");
                        objTools.strLongName = "StopLoss :";
                        break;
                }
                // The tool is added to lstTools whatever type it was created as, including the
                // blank default.
                objGraphContainer.lstTools.Add(objTools);

            }
            catch (Exception ex)
            {
                // Errors are reported through GeneralEvents and not rethrown, so callers always
                // get a tool back.
                GeneralEvents.Reference.GeneralExceptionEevent(null, ex.Message + " [Error Source]:-" + ex.StackTrace);

            }
            // After an exception the result can be either the blank default or a tool that was
            // built but never reached lstTools. For example, a Recommended call with a null
            // BuyOrSell builds the tool, throws on Contains, and returns that built tool without
            // listing it.
            return objTools;
        }

        /// <summary>
        /// Function to add any tools to the GraphContainer
        /// </summary>
        /// <param name="StartDateTime">DateTime</param>
        /// <param name="EndDateTime">DateTime</param>
        /// <param name="StartPrice">float</param>
        /// <param name="EndPrice">float</param>
        /// <param name="toolType">Constants.ToolType</param>
        /// <param name="objGraphContainer">Graph Container Object</param>
        /// <param name="SubGraphName">null - When operation on Graph ; graphInst.Name - When operation on SubGraph</param>
        /// <returns></returns>
        public ITool CreateTools(DateTime? StartDateTime, DateTime? EndDateTime, float StartPrice, float EndPrice, Constants.ToolType toolType, GraphContainer objGraphContainer, string SubGraphName)
        {
            // This is returned unchanged for unhandled tool types and when an exception is caught
            // outside the trend-line block.
            ITool objTools = new Target1New();
            // Either date may be null. A null date leaves its date and time strings empty and its
            // bar position at 0. The horizontal line ignores the positions, and the trend-line
            // branch tries to resolve them again.
            try
            {
                // Each end has a date string of yyyyMMdd digits and a time string that stays empty
                // unless the chart is intraday.
                string startDateTimeString = string.Empty, startTimeString = string.Empty, endDateTimeString = string.Empty, endTimeString = string.Empty;
                int StartTimePosition, EndTimePosition;

                // The date string is built only when a start is given; otherwise it stays empty,
                // and the start position below stays 0.
                if (StartDateTime != null)
                {
                    DateTime currentDT = (DateTime)StartDateTime;
                    // Only the date part is kept here; the intraday block below reads the time of
                    // day again from StartDateTime.
                    startDateTimeString = long.Parse(currentDT.ToString("yyyyMMdd")).ToString();

                }
                if (EndDateTime != null)
                {
                    DateTime currentDT = (DateTime)EndDateTime;
                    // The end date is truncated with .Date; the start date is not. The "yyyyMMdd"
                    // format drops the time either way.
                    currentDT = currentDT.Date;
                    endDateTimeString = long.Parse(currentDT.ToString("yyyyMMdd")).ToString();
                }
                // Time of day is added only for intraday chart types, meaning graph types that are
                // not in DailyIntervals. Daily charts look up by date alone.
                if (!Enum.IsDefined(typeof(Constants.DailyIntervals), objGraphContainer.GraphKey.Interval.ToString()))
                {
                    // Inside the intraday branch each end is still guarded on its own, so one end
                    // can have date and time text while the other has none.
                    if (StartDateTime != null)
                    {
                        DateTime currentDT = (DateTime)StartDateTime;

                        // For a DateTime, TimeOfDay.Hours equals Hour and TimeOfDay.Seconds equals
                        // Second, so mixing the two forms here gives the same text as the end-time
                        // block.
                        startTimeString += currentDT.TimeOfDay.Hours.ToString() + ":";
                        // Hours, minutes and seconds are not zero-padded. For example, 9:05:07
                        // gives "9:5:7". GetDateTimePosition must accept that form.
                        startTimeString += currentDT.Minute.ToString() + ":";
                        startTimeString += currentDT.TimeOfDay.Seconds.ToString();
                    }
                    if (EndDateTime != null)
                    {
                        DateTime currentDT = (DateTime)EndDateTime;

                        // For example, an end of 15:30:00 gives "15:30:0", with the zero seconds
                        // written as one digit.
                        endTimeString += currentDT.Hour.ToString() + ":";
                        endTimeString += currentDT.Minute.ToString() + ":";
                        endTimeString += currentDT.Second.ToString();

                    }
                }
                // A position stays 0 when no date was given.
                StartTimePosition = 0;
                // Each end is looked up only when its date string is non-empty, so a missing date
                // never reaches Convert.ToInt64 at this point.
                if (!string.IsNullOrEmpty(startDateTimeString))
                {
                    StartTimePosition = objGraphContainer.GetDateTimePosition(Convert.ToInt64(startDateTimeString), startTimeString);
                }
                EndTimePosition = 0;
                if (!string.IsNullOrEmpty(endDateTimeString))
                {
                    EndTimePosition = objGraphContainer.GetDateTimePosition(Convert.ToInt64(endDateTimeString), endTimeString);

                }
                // This is declared once for the whole switch and set inside each handled case; the
                // unhandled types never use it.
                string strPriceTooltip = string.Empty;
                switch (toolType)
                {
                    case Constants.ToolType.HorizontalLine:
                        // The tooltip text is "Price=" followed by the container's current
                        // iCounter, so it reads "Price=7" when iCounter is 7. Vertical lines and
                        // trend lines build the same text.
                        strPriceTooltip = "Price=" + objGraphContainer.iCounter.ToString();
                        // A horizontal line is placed by StartPrice alone; no bar position and no
                        // EndPrice is passed to it. Its tool name is "HorizontalLine" plus the
                        // count plus one, the same prefix and number as the first VersionNo tried
                        // below.
                        HorizontalLineNew objHorizontalLineTools = new HorizontalLineNew(strPriceTooltip, long.Parse(Constants.ExchangeTime.Date.ToString("yyyyMMdd")), objGraphContainer.GraphKey.Interval.ToString(), "HorizontalLine" + (objGraphContainer.iHorizontalLineCount + 1).ToString(), Properties.Settings.Default.HorizontalLineColor, Properties.Settings.Default.HorizontalLineDashStyle, Properties.Settings.Default.HorizontalLineWidth, true, StartPrice, SubGraphName, Properties.Settings.Default.HorizontalLineTooltip, Properties.Settings.Default.HorizontalLineShowPrice, Properties.Settings.Default.HorizontalLineFont, Properties.Settings.Default.HorizontalLineFontColor);
                        // This method only reads iHorizontalLineCount and never increases it. Two
                        // calls with an unchanged count therefore start from the same VersionNo
                        // and depend on the loop below, which sees only tools already in
                        // oToolHolder.
                        objHorizontalLineTools.VersionNo = "HorizontalLine" + (objGraphContainer.iHorizontalLineCount + 1).ToString() + "*" + objGraphContainer.iHorizontalLineCount.ToString();
                        int horizontalLineCount = objGraphContainer.iHorizontalLineCount;
                        // The VersionNo must be unique among the tools already in oToolHolder. On
                        // a clash, the number is taken from horizontalLineCount and rises by one
                        // on each try. The first retry reuses the count itself, which is one lower
                        // than the first attempt. For example, with a count of 3:
                        // "HorizontalLine4*3" clashes, then "HorizontalLine3*3" is tried, then
                        // "HorizontalLine4*3" again, then "HorizontalLine5*3". The part after '*'
                        // never changes.
                        while (objGraphContainer.oToolHolder.Count(A => A.VersionNo == objHorizontalLineTools.VersionNo) > 0)
                        {
                            objHorizontalLineTools.VersionNo = "HorizontalLine" + (horizontalLineCount++).ToString() + "*" + objGraphContainer.iHorizontalLineCount.ToString();

                        }
                        // Uniqueness was checked against oToolHolder, but the new line is appended
                        // to lstTools.
                        objGraphContainer.lstTools.Add(objHorizontalLineTools);
                        return objHorizontalLineTools;
                    // A vertical line is placed by StartTimePosition alone, and StartPrice is not
                    // passed, so a null StartDateTime puts it at position 0. Its VersionNo follows
                    // the same pattern, for example "VerticalLine3*2" for a count of 2, but it
                    // gets no uniqueness check.
                    case Constants.ToolType.VerticalLine:
                        strPriceTooltip = "Price=" + objGraphContainer.iCounter.ToString();
                        VerticalLineNew objVerticalLineTools = new VerticalLineNew(strPriceTooltip, long.Parse(Constants.ExchangeTime.Date.ToString("yyyyMMdd")), objGraphContainer.GraphKey.Interval.ToString(), "VerticalLine" + (objGraphContainer.iVerticalLineCount + 1).ToString(), Properties.Settings.Default.VerticalLineColor, Properties.Settings.Default.VerticalLineDashStyle, Properties.Settings.Default.VerticalLineWidth, false, StartTimePosition, SubGraphName, Properties.Settings.Default.VerticalLineTooltip, Properties.Settings.Default.VerticalLineFont, Properties.Settings.Default.VerticalLineFontColor, Color.Black, Color.White, false);
                        objVerticalLineTools.VersionNo = "VerticalLine" + (objGraphContainer.iVerticalLineCount + 1).ToString() + "*" + objGraphContainer.iVerticalLineCount.ToString();
                        objGraphContainer.lstTools.Add(objVerticalLineTools);
                        return objVerticalLineTools;
                    // Line and Ray share one block, and toolType is tested inside it to pick the
                    // settings and to apply the zero-length rule.
                    case Constants.ToolType.Line:
                    case Constants.ToolType.Ray:
                        TTTrendLineNew objTrendLine = new TTTrendLineNew();
                        // Errors inside this block go to the inner catch, which reports the full
                        // exception text with this ChartModel as sender. Because objTrendLine is
                        // declared outside the try, it is still returned after that catch.
                        try
                        {
                            // A trend line or ray is built only for a named subgraph that exists
                            // in graphInstContainer. Otherwise the break leaves the inner try, and
                            // the default TTTrendLineNew is returned without being added to the
                            // chart.
                            if (SubGraphName == null || !objGraphContainer.graphInstContainer.ContainsKey(SubGraphName))
                            {
                                // This break exits the whole switch, not only the try. Control
                                // then continues after the switch: iCounter is increased, nothing
                                // is added, and the method returns the blank Target1New created at
                                // the top, not objTrendLine.
                                break;
                            }
                            // A position of 0 also stands for "no date supplied". Lookup is
                            // retried here for both ends. If a date string is empty,
                            // Convert.ToInt64 of it throws, and the inner catch returns the
                            // default line.
                            if (StartTimePosition == 0 || EndTimePosition == 0)
                            {
                                // Both ends are looked up again even when only one of them was 0,
                                // with the same strings as the first lookup.
                                StartTimePosition = objGraphContainer.GetDateTimePosition(Convert.ToInt64(startDateTimeString), startTimeString);
                                EndTimePosition = objGraphContainer.GetDateTimePosition(Convert.ToInt64(endDateTimeString), endTimeString);
                            }
                            // The points are normalised so that the start is never to the right of
                            // the end. Each price is swapped with its position, so the line keeps
                            // the same two points.
                            if (StartTimePosition > EndTimePosition)
                            {
                                int tempInt = StartTimePosition;
                                StartTimePosition = EndTimePosition;
                                EndTimePosition = tempInt;
                                float tempFloat = StartPrice;
                                StartPrice = EndPrice;
                                EndPrice = tempFloat;
                            }
                            // The date and time strings are rebuilt from the resolved bar
                            // positions, so the saved strings match the bars the line snaps to.
                            objGraphContainer.GetDateTimeString(StartTimePosition, ref startDateTimeString, ref startTimeString);
                            objGraphContainer.GetDateTimeString(EndTimePosition, ref endDateTimeString, ref endTimeString);
                            strPriceTooltip = "Price=" + objGraphContainer.iCounter.ToString();
                            // Only the Line type has the zero-length check below; a ray is created
                            // and added even when both ends are the same bar and the same price.
                            if (toolType == Constants.ToolType.Line)
                            {
                                // A zero-length line (same bar and same price) is not created or
                                // added. The default object is still returned.
                                if ((StartTimePosition != EndTimePosition) || (StartPrice != EndPrice))
                                {
                                    // This call differs from the ray's call only in the settings
                                    // it reads and in the flag after EndPrice, which is true here
                                    // and false for the ray.
                                    objTrendLine = new TTTrendLineNew(strPriceTooltip, long.Parse(Constants.ExchangeTime.Date.ToString("yyyyMMdd")), objGraphContainer.GraphKey.Interval.ToString(), null, Properties.Settings.Default.TrendLineColor, Properties.Settings.Default.TrendLineDashStyle, Properties.Settings.Default.TrendLineWidth, true, StartTimePosition, StartPrice, EndTimePosition, EndPrice, true, SubGraphName, false, false, Properties.Settings.Default.TrendLineTooltip, startDateTimeString, endDateTimeString, startTimeString, endTimeString, Properties.Settings.Default.TrendLineStartLabel, Properties.Settings.Default.TrendLineEndLabel, Properties.Settings.Default.TrendLineShowLabels);
                                    // With iTrendLineCount at 5, the first VersionNo tried is
                                    // "TrendLine6*5".
                                    objTrendLine.VersionNo = "TrendLine" + (objGraphContainer.iTrendLineCount + 1).ToString() + "*" + objGraphContainer.iTrendLineCount.ToString();

                                    int trendLineCount = objGraphContainer.iTrendLineCount;
                                    // This uses the same uniqueness loop as the horizontal line,
                                    // with trendLineCount as the rising number.
                                    while (objGraphContainer.oToolHolder.Count(A => A.VersionNo == objTrendLine.VersionNo) > 0)
                                    {
                                        objTrendLine.VersionNo = "TrendLine" + (trendLineCount++).ToString() + "*" + objGraphContainer.iTrendLineCount.ToString();
                                    }
                                    // A Line is added only when its ends differ, and only after
                                    // its VersionNo is settled.
                                    objGraphContainer.lstTools.Add(objTrendLine);
                                }
                            }
                            else // for below ray tool
                            {
                                // The ray reads the RayLine settings for colour, style, width,
                                // tooltip and labels. Its VersionNo keeps whatever TTTrendLineNew
                                // gives it unless the loop below replaces it.
                                objTrendLine = new TTTrendLineNew(strPriceTooltip, long.Parse(Constants.ExchangeTime.Date.ToString("yyyyMMdd")), objGraphContainer.GraphKey.Interval.ToString(), null, Properties.Settings.Default.RayLineColor, Properties.Settings.Default.RayLineDashStyle, Properties.Settings.Default.RayLineWidth, true, StartTimePosition, StartPrice, EndTimePosition, EndPrice, false, SubGraphName, false, false, Properties.Settings.Default.RayLineTooltip, startDateTimeString, endDateTimeString, startTimeString, endTimeString, Properties.Settings.Default.RayLineStartLabel, Properties.Settings.Default.RayLineEndLabel, Properties.Settings.Default.RayLineShowLabels);
                                int rayCount = objGraphContainer.iRayPerpendicularLine;
                                // The ray's VersionNo is never set before this loop, so the loop
                                // only runs if an existing tool has the same initial VersionNo.
                                // The suffix uses the trend-line count, not the ray count.
                                while (objGraphContainer.oToolHolder.Count(A => A.VersionNo == objTrendLine.VersionNo) > 0)
                                {
                                    objTrendLine.VersionNo = "RayPerpendicularLine" + (rayCount++).ToString() + "*" + objGraphContainer.iTrendLineCount.ToString();
                                }
                                // Once built, the ray is added with no further condition.
                                objGraphContainer.lstTools.Add(objTrendLine);
                            }
                            // The final start and end positions, after any swap, are recorded on
                            // the container as the RSI divergence range.
                            objGraphContainer.RsiDivergenceStartIndex = StartTimePosition;
                            objGraphContainer.RsiDivergenceEndIndex = EndTimePosition;
                        }
                        catch (Exception exp)
                        {
                            GeneralEvents.Reference.GeneralExceptionEevent(this, exp.ToString());
                        }
                        // This is returned for both Line and Ray. For a zero-length Line it is the
                        // blank TTTrendLineNew made at the start of the case.
                        return objTrendLine;
                }

                // This is reached only for tool types not handled above, because the handled cases
                // return first. So iCounter is not advanced for horizontal, vertical, line or ray
                // tools.
                objGraphContainer.iCounter = objGraphContainer.iCounter + 1;
            }
            catch (Exception ex)
            {
                // The outer catch reports the message and stack trace with a null sender. It
                // covers everything outside the trend-line block, such as a failed date parse or
                // lookup, or a throw while building a horizontal or vertical line.
                GeneralEvents.Reference.GeneralExceptionEevent(null, ex.Message + " [Error Source]:-" + ex.StackTrace);
            }
            // This is reached for unhandled tool types, after an outer exception, and for a Line
            // or Ray with no matching subgraph; each time, the caller gets the blank Target1New.
            return objTools;
        }

        /// <summary>
        /// Function to create symbol tool
        /// </summary>
        /// <param name="StartDateTime"></param>
        /// <param name="EndDateTime"></param>
        /// <param name="StartPrice"></param>
        /// <param name="objGraphContainer"></param>
        /// <param name="SubGraphName"></param>
        /// <param name="font"></param>
        /// <param name="str"></param>
        public static void CreateSymbolTools(DateTime? StartDateTime, DateTime? EndDateTime, float StartPrice, GraphContainer objGraphContainer, string SubGraphName, Font font, string str, string BuyOrSell)
        {
            // Like CreateTargetTools, this is static and works only on the container passed in. It
            // returns nothing, so the new symbol is reachable only through
            // objGraphContainer.lstTools, and a failure shows only as a reported event.
            try
            {
                // Only the start point is resolved, because the symbol is placed at one bar and
                // one price.
                string startDateTimeString = string.Empty, startTimeString = string.Empty;
                int StartTimePosition;

                if (StartDateTime != null)
                {
                    DateTime currentDT = (DateTime)StartDateTime;
                    startDateTimeString = long.Parse(currentDT.ToString("yyyyMMdd")).ToString();

                }

                // The same daily-interval test as in the other tool methods decides whether a time
                // string is added.
                if (!Enum.IsDefined(typeof(Constants.DailyIntervals), objGraphContainer.GraphKey.Interval.ToString()))
                {
                    if (StartDateTime != null)
                    {
                        DateTime currentDT = (DateTime)StartDateTime;

                        // This is the same unpadded form as in CreateTools, so 14:00:30 gives
                        // "14:0:30".
                        startTimeString += currentDT.TimeOfDay.Hours.ToString() + ":";
                        startTimeString += currentDT.Minute.ToString() + ":";
                        startTimeString += currentDT.TimeOfDay.Seconds.ToString();
                    }
                }

                // A null StartDateTime leaves the position at 0 and both strings empty, and the
                // symbol is still built and added at that position.
                StartTimePosition = 0;
                if (!string.IsNullOrEmpty(startDateTimeString))
                {
                    // The lookup uses the date digits converted back to a number, together with
                    // the time text, which is empty on daily charts.
                    StartTimePosition = objGraphContainer.GetDateTimePosition(Convert.ToInt64(startDateTimeString), startTimeString);
                }
                SymbolNew o;
                // A null BuyOrSell throws here and is reported by the catch. In that case no
                // symbol is added.
                if (BuyOrSell.Contains("BUY"))
                {
                    // The buy and sell symbols differ only in their name and in BuySymbolColor or
                    // SellSymbolColor; the font, text, position, price and subgraph are the same.
                    // Contains is case-sensitive, so "buy" in lower case gives a sell symbol.
                    o = new SymbolNew("BuySymbol", long.Parse(Constants.ExchangeTime.Date.ToString("yyyyMMdd")), objGraphContainer.GraphKey.Interval.ToString(), null, false, Properties.Settings.Default.SymbolBackColor, Properties.Settings.Default.SymbolForeColor, true, font, str, StartTimePosition, StartPrice, SubGraphName, Properties.Settings.Default.BuySymbolColor, startDateTimeString, startTimeString);
                }
                else
                {
                    o = new SymbolNew("SellSymbol", long.Parse(Constants.ExchangeTime.Date.ToString("yyyyMMdd")), objGraphContainer.GraphKey.Interval.ToString(), null, false, Properties.Settings.Default.SymbolBackColor, Properties.Settings.Default.SymbolForeColor, true, font, str, StartTimePosition, StartPrice, SubGraphName, Properties.Settings.Default.SellSymbolColor, startDateTimeString, startTimeString);
                }
                // The symbol's VersionNo is its count plus one, then '*', then the index
                // GetSymbolIndex gives for the new symbol. The symbol is not yet in lstTools when
                // that index is computed.
                o.VersionNo = "Symbol" + (objGraphContainer.iSymbolCount + 1).ToString() + "*" + objGraphContainer.GetSymbolIndex(o);
                // The VersionNo is not checked against oToolHolder before this add, unlike the
                // horizontal and trend lines.
                objGraphContainer.lstTools.Add(o);
            }
            catch (Exception ex)
            {
                // As in the other tool methods, the error is reported with a null sender and not
                // rethrown, so the caller cannot tell from the call that no symbol was added.
                GeneralEvents.Reference.GeneralExceptionEevent(null, ex.Message + " [Error Source]:-" + ex.StackTrace);

            }
        }

        /// <summary>
        /// Creates the Study Parameter Array
        /// </summary>
        /// <param name="sStudyType"></param>
        /// <param name="StudyParam"></param>
        /// <returns></returns>
        public object CreateStudyParameters(string sStudyType, string StudyParam)
        {
            // This stays null unless a case builds a study whose IsOperational is true with no
            // exception, so null stands for unknown labels, failed setup and bad input alike.
            object oCurrStudy = null;
            try
            {
                // A null StudyParam throws here, and the catch turns that into a null result.
                string[] strParaArray = StudyParam.Split(',');
                switch (sStudyType)
                {
                    #region "-ADX-"
                    case "ADX":
                        {
                            // Each case follows the same steps: create the study for its type,
                            // call ChangeProperties with PropertyHolder.Default, then set
                            // parameters by name. Each SetValue overwrites bResult from the one
                            // before, so whether the study is returned rests only on IsOperational
                            // at the end.
                            IStudy oStudy = StudyCalculator.CreateInstance(Constants.StudyType.ADX);
                            oStudy.ChangeProperties(PropertyHolder.Default);

                            // The first three parameters are ordered as AverageType, Period,
                            // Source. For example, "Simple,14,Close" gives Simple, 14 and Close.
                            bool bResult = oStudy.Parameter.SetValue("Source", new StudyParameter(typeof(string), strParaArray[2]));
                            // Period is passed as raw text, not parsed, so a non-numeric value
                            // fails here. Only the StudyParameter check would stop it; nothing
                            // else in this method does.
                            bResult = oStudy.Parameter.SetValue("Period", new StudyParameter(typeof(int), strParaArray[1]));
                            // GetAverageTypeEnum turns the text in field 0 into the AverageType
                            // value.
                            bResult = oStudy.Parameter.SetValue("AverageType", new StudyParameter(typeof(Constants.AverageType), Constants.GetAverageTypeEnum(strParaArray[0])));
                            // The ADX level lines are fixed at 40 and 20, and are not read from
                            // StudyParam.
                            bResult = oStudy.Parameter.SetValue("UpperLevel", new StudyParameter(typeof(float), 40));
                            bResult = oStudy.Parameter.SetValue("LowerLevel", new StudyParameter(typeof(float), 20));
                            bResult = oStudy.Parameter.SetValue("ShowLevels", new StudyParameter(typeof(bool), true));

                            // A study that is not operational is dropped and null is returned,
                            // with no event raised.
                            if (oStudy.IsOperational) { oCurrStudy = oStudy; }
                        }
                        break;
                    #endregion
                    #region "--DoubleAverage--"
                    case "Double Average":
                        {
                            // Double Average reads five fields: the type and period for each
                            // average, then the source. For example,
                            // "Simple,10,Exponential,20,Close" gives AverageType1 Simple, Period1
                            // "10", AverageType2 Exponential, Period2 "20" and Source Close. As
                            // with ADX, both periods are passed as the raw field text.
                            IStudy oStudy = StudyCalculator.CreateInstance(Constants.StudyType.DoubleAverage1);
                            oStudy.ChangeProperties(PropertyHolder.Default);

                            bool bResult = oStudy.Parameter.SetValue("Source", new StudyParameter(typeof(string), strParaArray[4]));
                            bResult = oStudy.Parameter.SetValue("Period1", new StudyParameter(typeof(int), strParaArray[1]));
                            bResult = oStudy.Parameter.SetValue("AverageType1", new StudyParameter(typeof(Constants.AverageType), Constants.GetAverageTypeEnum(strParaArray[0])));
                            bResult = oStudy.Parameter.SetValue("Period2", new StudyParameter(typeof(int), strParaArray[3]));
                            bResult = oStudy.Parameter.SetValue("AverageType2", new StudyParameter(typeof(Constants.AverageType), Constants.GetAverageTypeEnum(strParaArray[2])));

                            if (oStudy.IsOperational) { oCurrStudy = oStudy; }
                        }
                        break;
                    #endregion
                    #region "-ParabolicSAR-"
                    case "Parabolic SAR":
                    case "Psar":
                        {
                            IStudy oStudy = StudyCalculator.CreateInstance(Constants.StudyType.ParabolicSAR);
                            oStudy.ChangeProperties(PropertyHolder.Default);
                            // The fields are read in swapped order: Start1 comes from field 1, and
                            // Start2 from field 0.
                            bool bResult = oStudy.Parameter.SetValue("ParabolicSARStart1", new StudyParameter(typeof(double), Convert.ToDouble(strParaArray[1])));
                            bResult = oStudy.Parameter.SetValue("ParabolicSARStart2", new StudyParameter(typeof(double), Convert.ToDouble(strParaArray[0])));

                            if (oStudy.IsOperational) { oCurrStudy = oStudy; }
                        }
                        break;
                    #endregion
                    #region "-CCI-"
                    case "CCI":
                        {
                            // CCI reads two integer fields, field 0 for Periods and field 1 for
                            // Period, so "20,14" gives Periods 20 and Period 14.
                            IStudy oStudy = StudyCalculator.CreateInstance(Constants.StudyType.CCI);
                            oStudy.ChangeProperties(PropertyHolder.Default);
                            // Because int.Parse is used here, "14.0" or an empty field throws
                            // instead of being passed on as text.
                            bool bResult = oStudy.Parameter.SetValue("Period", new StudyParameter(typeof(int), int.Parse(strParaArray[1])));
                            bResult = oStudy.Parameter.SetValue("Periods", new StudyParameter(typeof(int), int.Parse(strParaArray[0])));

                            if (oStudy.IsOperational) { oCurrStudy = oStudy; }
                        }
                        break;
                    #endregion
                    #region "-ATR-"
                    case "ATR":
                        {
                            // ATR reads its fields in the order Source, Periods, AverageType, the
                            // reverse of the ADX order. For example, "Close,14,Simple" gives
                            // Source Close, Periods 14 and a simple average.
                            IStudy oStudy = StudyCalculator.CreateInstance(Constants.StudyType.ATR);
                            oStudy.ChangeProperties(PropertyHolder.Default);
                            bool bResult = oStudy.Parameter.SetValue("AverageType", new StudyParameter(typeof(Constants.AverageType), Constants.GetAverageTypeEnum(strParaArray[2])));
                            bResult = oStudy.Parameter.SetValue("Periods", new StudyParameter(typeof(int), int.Parse(strParaArray[1])));
                            bResult = oStudy.Parameter.SetValue("Source", new StudyParameter(typeof(string), strParaArray[0]));

                            if (oStudy.IsOperational) { oCurrStudy = oStudy; }
                        }
                        break;
                    #endregion
                    #region "-SuperTrend-"
                    case "Supertrend":
                        {
                            IStudy oStudy = StudyCalculator.CreateInstance(Constants.StudyType.SuperTrend);
                            oStudy.ChangeProperties(PropertyHolder.Default);
                            // Supertrend always uses a simple average. The ATR fields come in the
                            // order period, multiplier, source.
                            bool bResult = oStudy.Parameter.SetValue("AverageType", new StudyParameter(typeof(Constants.AverageType), Constants.AverageType.Simple));
                            bResult = oStudy.Parameter.SetValue("ATRPeriod", new StudyParameter(typeof(int), int.Parse(strParaArray[0])));
                            // float.Parse uses the current culture, so a multiplier written "2.5"
                            // reads as 2.5 only where '.' is the decimal separator. For example,
                            // "10,3,Close" gives ATRPeriod 10, ATRMultiplier 3 and Source Close.
                            bResult = oStudy.Parameter.SetValue("ATRMultiplier", new StudyParameter(typeof(float), float.Parse(strParaArray[1])));
                            bResult = oStudy.Parameter.SetValue("Source", new StudyParameter(typeof(string), strParaArray[2]));

                            if (oStudy.IsOperational) { oCurrStudy = oStudy; }
                        }
                        break;
                    #endregion
                    #region "--Average--"
                    case "Average":
                    case "Average KC":
                    case "Average_KC":
                        {
                            // The three average labels build the same simple-average study from
                            // AverageType, Period and Source, in that order. For example,
                            // "Exponential,20,Close" gives an exponential 20-period average of
                            // Close.
                            IStudy oStudy = StudyCalculator.CreateInstance(Constants.StudyType.AverageSimple1);
                            oStudy.ChangeProperties(PropertyHolder.Default);

                            bool bResult = oStudy.Parameter.SetValue("Period", new StudyParameter(typeof(int), int.Parse(strParaArray[1])));
                            bResult = oStudy.Parameter.SetValue("AverageType", new StudyParameter(typeof(Constants.AverageType), Constants.GetAverageTypeEnum(strParaArray[0])));
                            bResult = oStudy.Parameter.SetValue("Source", new StudyParameter(typeof(string), strParaArray[2]));

                            if (oStudy.IsOperational) { oCurrStudy = oStudy; }
                        }
                        break;
                    #endregion
                    #region "-PR-"
                    case "PR":
                        {
                            IStudy oStudy = StudyCalculator.CreateInstance(Constants.StudyType.AverageSimple1);
                            oStudy.ChangeProperties(PropertyHolder.Default);
                            // For example, "Close,Simple,10" gives Period 10, a simple average and
                            // Source Close.
                            bool bResult = oStudy.Parameter.SetValue("Period", new StudyParameter(typeof(int), int.Parse(strParaArray[2])));
                            bResult = oStudy.Parameter.SetValue("AverageType", new StudyParameter(typeof(Constants.AverageType), Constants.GetAverageTypeEnum(strParaArray[1])));
                            bResult = oStudy.Parameter.SetValue("Source", new StudyParameter(typeof(string), strParaArray[0]));
                            // PR is built as a simple-average study, then retagged as the PR type.
                            // Its fields are Source, AverageType, Period.
                            oStudy.Study = Constants.StudyType.PR;

                            if (oStudy.IsOperational) { oCurrStudy = oStudy; }
                        }
                        break;
                    #endregion
                    #region "-Bollingar-"
                    case "Bollingar":
                        {
                            // Bollingar reads its fields as AverageType, Period, BandWidth,
                            // Source. For example, "Simple,20,2,Close" gives a 20-period simple
                            // average with BandWidth 2 on Close. Unlike ADX, Period is parsed to
                            // int here.
                            IStudy oStudy = StudyCalculator.CreateInstance(Constants.StudyType.Bollingar);
                            oStudy.ChangeProperties(PropertyHolder.Default);

                            bool bResult = oStudy.Parameter.SetValue("Source", new StudyParameter(typeof(string), strParaArray[3]));
                            bResult = oStudy.Parameter.SetValue("Period", new StudyParameter(typeof(int), int.Parse(strParaArray[1])));
                            bResult = oStudy.Parameter.SetValue("AverageType", new StudyParameter(typeof(Constants.AverageType), Constants.GetAverageTypeEnum(strParaArray[0])));
                            bResult = oStudy.Parameter.SetValue("BandWidth", new StudyParameter(typeof(float), float.Parse(strParaArray[2])));

                            if (oStudy.IsOperational) { oCurrStudy = oStudy; }
                        }
                        break;
                    #endregion
                    #region "-KST-"
                    // The text "Stochastic" builds a KST study. The real stochastic study is
                    // selected by "Stochastic_KC".
                    case "Stochastic":
                        {
                            IStudy oStudy = StudyCalculator.CreateInstance(Constants.StudyType.KST);
                            oStudy.ChangeProperties(PropertyHolder.Default);

                            // KST needs at least seven fields. Field 6 is the source, fields 5 to
                            // 2 are ROC periods 1 to 4, field 1 is Periods, and field 0 is the
                            // smoothing type.
                            bool bResult = oStudy.Parameter.SetValue("Source", new StudyParameter(typeof(string), strParaArray[6]));
                            // For example, "Simple,9,30,20,15,10,Close" gives Source Close, ROC
                            // periods 1 to 4 of 10, 15, 20 and 30, Periods 9 and a simple
                            // smoothing type.
                            bResult = oStudy.Parameter.SetValue("ROCPeriod1", new StudyParameter(typeof(int), int.Parse(strParaArray[5])));
                            bResult = oStudy.Parameter.SetValue("ROCPeriod2", new StudyParameter(typeof(int), int.Parse(strParaArray[4])));
                            bResult = oStudy.Parameter.SetValue("ROCPeriod3", new StudyParameter(typeof(int), int.Parse(strParaArray[3])));
                            bResult = oStudy.Parameter.SetValue("ROCPeriod4", new StudyParameter(typeof(int), int.Parse(strParaArray[2])));
                            bResult = oStudy.Parameter.SetValue("Periods", new StudyParameter(typeof(int), int.Parse(strParaArray[1])));
                            bResult = oStudy.Parameter.SetValue("SmoothingAverageType", new StudyParameter(typeof(Constants.AverageType), Constants.GetAverageTypeEnum(strParaArray[0])));

                            if (oStudy.IsOperational) { oCurrStudy = oStudy; }
                        }
                        break;
                    #endregion
                    #region "-MACD-"
                    case "MACD":
                        {
                            IStudy oStudy = StudyCalculator.CreateInstance(Constants.StudyType.MACD);
                            oStudy.ChangeProperties(PropertyHolder.Default);

                            // MACD takes seven fields, paired as type then period. For example,
                            // "Exponential,9,Exponential,12,Exponential,26,Close" gives smoothing
                            // 9, fast 12 and slow 26.
                            bool bResult = oStudy.Parameter.SetValue("Source", new StudyParameter(typeof(string), strParaArray[6]));
                            bResult = oStudy.Parameter.SetValue("Period", new StudyParameter(typeof(int), int.Parse(strParaArray[1])));
                            bResult = oStudy.Parameter.SetValue("SmoothingAverageType", new StudyParameter(typeof(Constants.AverageType), Constants.GetAverageTypeEnum(strParaArray[0])));
                            bResult = oStudy.Parameter.SetValue("FastPeriod", new StudyParameter(typeof(int), int.Parse(strParaArray[3])));
                            bResult = oStudy.Parameter.SetValue("FastAverageType", new StudyParameter(typeof(Constants.AverageType), Constants.GetAverageTypeEnum(strParaArray[2])));
                            bResult = oStudy.Parameter.SetValue("SlowPeriod", new StudyParameter(typeof(int), int.Parse(strParaArray[5])));
                            bResult = oStudy.Parameter.SetValue("SlowAverageType", new StudyParameter(typeof(Constants.AverageType), Constants.GetAverageTypeEnum(strParaArray[4])));
                            // MACD turns the histogram off here, while the MACDHistogram case
                            // below does not set ShowHistogram.
                            bResult = oStudy.Parameter.SetValue("ShowHistogram", new StudyParameter(typeof(bool), false));

                            if (oStudy.IsOperational) { oCurrStudy = oStudy; }
                        }
                        break;
                    #endregion
                    #region "-MACDHistogram-"
                    case "MACDHistogram":
                        {
                            IStudy oStudy = StudyCalculator.CreateInstance(Constants.StudyType.MACDHistogram);
                            oStudy.ChangeProperties(PropertyHolder.Default);

                            // MACDHistogram reads its pairs in the reverse order from MACD: the
                            // slow pair is fields 0 and 1, and the smoothing pair is fields 4 and
                            // 5.
                            bool bResult = oStudy.Parameter.SetValue("Source", new StudyParameter(typeof(string), strParaArray[6]));
                            // For example, "Exponential,26,Exponential,12,Exponential,9,Close"
                            // gives slow 26, fast 12 and smoothing 9, all exponential.
                            bResult = oStudy.Parameter.SetValue("Period", new StudyParameter(typeof(int), int.Parse(strParaArray[5])));
                            bResult = oStudy.Parameter.SetValue("SmoothingAverageType", new StudyParameter(typeof(Constants.AverageType), Constants.GetAverageTypeEnum(strParaArray[4])));
                            bResult = oStudy.Parameter.SetValue("FastPeriod", new StudyParameter(typeof(int), int.Parse(strParaArray[3])));
                            bResult = oStudy.Parameter.SetValue("FastAverageType", new StudyParameter(typeof(Constants.AverageType), Constants.GetAverageTypeEnum(strParaArray[2])));
                            bResult = oStudy.Parameter.SetValue("SlowPeriod", new StudyParameter(typeof(int), int.Parse(strParaArray[1])));
                            bResult = oStudy.Parameter.SetValue("SlowAverageType", new StudyParameter(typeof(Constants.AverageType), Constants.GetAverageTypeEnum(strParaArray[0])));

                            if (oStudy.IsOperational) { oCurrStudy = oStudy; }
                        }
                        break;
                    #endregion
                    #region "-ROC-"
                    case "ROC":
                    case "ROC KC":
                    case "ROC_KC":
                        {
                            // The three ROC labels share one layout: SmoothingAverageType,
                            // Periods, Period, Source. For example, "Simple,10,12,Close" gives a
                            // simple smoothing type, Periods 10, Period 12 and Source Close.
                            IStudy oStudy = StudyCalculator.CreateInstance(Constants.StudyType.ROC);
                            oStudy.ChangeProperties(PropertyHolder.Default);

                            bool bResult = oStudy.Parameter.SetValue("Source", new StudyParameter(typeof(string), strParaArray[3]));
                            bResult = oStudy.Parameter.SetValue("Period", new StudyParameter(typeof(int), int.Parse(strParaArray[2])));
                            bResult = oStudy.Parameter.SetValue("Periods", new StudyParameter(typeof(int), int.Parse(strParaArray[1])));
                            bResult = oStudy.Parameter.SetValue("SmoothingAverageType", new StudyParameter(typeof(Constants.AverageType), Constants.GetAverageTypeEnum(strParaArray[0])));

                            if (oStudy.IsOperational) { oCurrStudy = oStudy; }
                        }
                        break;
                    #endregion
                    #region "-RSI-"
                    case "RSI":
                        {
                            IStudy oStudy = StudyCalculator.CreateInstance(Constants.StudyType.RSI);
                            oStudy.ChangeProperties(PropertyHolder.Default);

                            // RSI uses the same four-field layout as ROC, followed by the fixed
                            // levels set below.
                            bool bResult = oStudy.Parameter.SetValue("Source", new StudyParameter(typeof(string), strParaArray[3]));
                            bResult = oStudy.Parameter.SetValue("Period", new StudyParameter(typeof(int), int.Parse(strParaArray[2])));
                            bResult = oStudy.Parameter.SetValue("Periods", new StudyParameter(typeof(int), int.Parse(strParaArray[1])));
                            bResult = oStudy.Parameter.SetValue("SmoothingAverageType", new StudyParameter(typeof(Constants.AverageType), Constants.GetAverageTypeEnum(strParaArray[0])));
                            // The level values are boxed doubles, such as 60d, although the
                            // parameter type is float. Other cases pass ints, such as 40 and 20.
                            bResult = oStudy.Parameter.SetValue("UpperLevel", new StudyParameter(typeof(float), 60d));
                            bResult = oStudy.Parameter.SetValue("LowerLevel", new StudyParameter(typeof(float), 40d));
                            bResult = oStudy.Parameter.SetValue("ShowLevels", new StudyParameter(typeof(bool), true));

                            if (oStudy.IsOperational) { oCurrStudy = oStudy; }
                        }
                        break;
                    #endregion
                    #region "-Stochastic-"
                    case "Stochastic_KC":
                        {
                            // Stochastic_KC reads its fields as KPeriod, AverageType, Period,
                            // Source. For example, "14,Simple,3,Close" gives KPeriod 14, a simple
                            // average, Period 3 and Source Close, and its levels are fixed at 80
                            // and 20.
                            IStudy oStudy = StudyCalculator.CreateInstance(Constants.StudyType.Stochastic);
                            oStudy.ChangeProperties(PropertyHolder.Default);

                            bool bResult = oStudy.Parameter.SetValue("Source", new StudyParameter(typeof(string), strParaArray[3]));
                            bResult = oStudy.Parameter.SetValue("Period", new StudyParameter(typeof(int), int.Parse(strParaArray[2])));
                            bResult = oStudy.Parameter.SetValue("AverageType", new StudyParameter(typeof(Constants.AverageType), Constants.GetAverageTypeEnum(strParaArray[1])));
                            bResult = oStudy.Parameter.SetValue("KPeriod", new StudyParameter(typeof(int), int.Parse(strParaArray[0])));
                            bResult = oStudy.Parameter.SetValue("UpperLevel", new StudyParameter(typeof(float), 80d));
                            bResult = oStudy.Parameter.SetValue("LowerLevel", new StudyParameter(typeof(float), 20));
                            bResult = oStudy.Parameter.SetValue("ShowLevels", new StudyParameter(typeof(bool), true));

                            if (oStudy.IsOperational) { oCurrStudy = oStudy; }
                        }
                        break;
                    #endregion
                    #region "-XLTI VOLATILE-"
                    case "XLTIVolatile":
                        {
                            // XLTIVolatile reads the source first, then the fast and slow periods
                            // as doubles, so "Close,5,20" gives FastPeriod 5 and SlowPeriod 20.
                            IStudy oStudy = StudyCalculator.CreateInstance(Constants.StudyType.XLTIVolatile);
                            oStudy.ChangeProperties(PropertyHolder.Default);
                            bool bResult = oStudy.Parameter.SetValue("Source", new StudyParameter(typeof(string), strParaArray[0]));
                            bResult = oStudy.Parameter.SetValue("FastPeriod", new StudyParameter(typeof(double), Convert.ToDouble(strParaArray[1])));
                            bResult = oStudy.Parameter.SetValue("SlowPeriod", new StudyParameter(typeof(double), Convert.ToDouble(strParaArray[2])));

                            if (oStudy.IsOperational) { oCurrStudy = oStudy; }
                        }
                        break;
                    #endregion
                    #region "-Three level ZZ-"
                    case "Three Level ZZ Semafor":
                        {
                            IStudy oStudy = StudyCalculator.CreateInstance(Constants.StudyType.ThreeLevelZZSemafor);
                            oStudy.ChangeProperties(PropertyHolder.Default);
                            // The source is fixed to "Close". Only the depth comes from field 0.
                            bool bResult = oStudy.Parameter.SetValue("Source", new StudyParameter(typeof(string), "Close"));
                            bResult = oStudy.Parameter.SetValue("Depth", new StudyParameter(typeof(double), Convert.ToDouble(strParaArray[0])));

                            if (oStudy.IsOperational) { oCurrStudy = oStudy; }
                        }
                        break;
                    #endregion
                    #region "-Gann HiLo-"
                    case "Gann.Hilo":
                        {
                            // Only field 0 is read, as a double Period; any further fields are
                            // ignored.
                            IStudy oStudy = StudyCalculator.CreateInstance(Constants.StudyType.GannHiLo);
                            oStudy.ChangeProperties(PropertyHolder.Default);
                            bool bResult = oStudy.Parameter.SetValue("Period", new StudyParameter(typeof(double), Convert.ToDouble(strParaArray[0])));

                            if (oStudy.IsOperational) { oCurrStudy = oStudy; }
                        }
                        break;
                    #endregion
                    #region "-Keltner Channel-"
                    case "Keltner_Ch":
                        {
                            // Only field 0 is read, as an int Period, and the source is fixed to
                            // Close.
                            IStudy oStudy = StudyCalculator.CreateInstance(Constants.StudyType.KeltnerChannel);
                            oStudy.ChangeProperties(PropertyHolder.Default);
                            bool bResult = oStudy.Parameter.SetValue("Period", new StudyParameter(typeof(int), int.Parse(strParaArray[0])));
                            bResult = oStudy.Parameter.SetValue("Source", new StudyParameter(typeof(string), "Close"));

                            if (oStudy.IsOperational) { oCurrStudy = oStudy; }
                        }
                        break;
                    #endregion
                    #region "-BBMACD-"
                    case "BBMACD":
                        {
                            IStudy oStudy = StudyCalculator.CreateInstance(Constants.StudyType.BBMACD);
                            oStudy.ChangeProperties(PropertyHolder.Default);
                            // BBMACD needs six fields but reads only 0, 2, 4 and 5. Both averages
                            // are always exponential.
                            bool bResult = oStudy.Parameter.SetValue("Source", new StudyParameter(typeof(string), strParaArray[5]));
                            bResult = oStudy.Parameter.SetValue("FastPeriod", new StudyParameter(typeof(int), int.Parse(strParaArray[4])));
                            bResult = oStudy.Parameter.SetValue("FastAverageType", new StudyParameter(typeof(Constants.AverageType), Constants.GetAverageTypeEnum("Exponential")));
                            bResult = oStudy.Parameter.SetValue("SlowPeriod", new StudyParameter(typeof(int), int.Parse(strParaArray[2])));
                            bResult = oStudy.Parameter.SetValue("SlowAverageType", new StudyParameter(typeof(Constants.AverageType), Constants.GetAverageTypeEnum("Exponential")));
                            // BandWidth comes from field 0 as a double. In "2,x,26,x,12,Close" the
                            // bandwidth is 2, SlowPeriod 26, FastPeriod 12 and Source Close, and
                            // the x fields are never parsed.
                            bResult = oStudy.Parameter.SetValue("BandWidth", new StudyParameter(typeof(double), Convert.ToDouble(strParaArray[0])));

                            if (oStudy.IsOperational) { oCurrStudy = oStudy; }
                        }
                        break;
                    #endregion
                    #region "-CMO-"
                    case "CMO":
                        {
                            // CMO reads Period from field 0 as a double and Source from field 1,
                            // so "14,Close" gives a 14-period CMO on Close, with levels fixed at
                            // 50 and -50.
                            IStudy oStudy = StudyCalculator.CreateInstance(Constants.StudyType.CMO);
                            oStudy.ChangeProperties(PropertyHolder.Default);
                            bool bResult = oStudy.Parameter.SetValue("Source", new StudyParameter(typeof(string), strParaArray[1]));
                            bResult = oStudy.Parameter.SetValue("Period", new StudyParameter(typeof(double), Convert.ToDouble(strParaArray[0])));
                            bResult = oStudy.Parameter.SetValue("UpperLevel", new StudyParameter(typeof(float), 50));
                            bResult = oStudy.Parameter.SetValue("LowerLevel", new StudyParameter(typeof(float), -50));
                            bResult = oStudy.Parameter.SetValue("ShowLevels", new StudyParameter(typeof(bool), true));
 
                            if (oStudy.IsOperational) { oCurrStudy = oStudy; }
                        }
                        break;
                    #endregion
                    #region "-AGO-"
                    // AGO and HeikinAshi skip ChangeProperties and read no parameters, so
                    // StudyParam is only split for them.
                    case "AGO":
                        {
                            IStudy oStudy = StudyCalculator.CreateInstance(Constants.StudyType.AGO);

                            if (oStudy.IsOperational) { oCurrStudy = oStudy; }
                        }
                        break;
                    #endregion
                    #region "-HL Marker-"
                    case "HLMarker":
                        {
                            IStudy oStudy = StudyCalculator.CreateInstance(Constants.StudyType.HLMarker);
                            oStudy.ChangeProperties(PropertyHolder.Default);
                            bool bResult = oStudy.Parameter.SetValue("Source", new StudyParameter(typeof(string), strParaArray[4]));
                            bResult = oStudy.Parameter.SetValue("Depth", new StudyParameter(typeof(double), Convert.ToDouble(strParaArray[3])));
                            bResult = oStudy.Parameter.SetValue("Period", new StudyParameter(typeof(int), int.Parse(strParaArray[2])));
                            bResult = oStudy.Parameter.SetValue("BandWidth", new StudyParameter(typeof(int), int.Parse(strParaArray[1])));
                            bResult = oStudy.Parameter.SetValue("Lookback", new StudyParameter(typeof(int), int.Parse(strParaArray[0])));
                            bResult = oStudy.Parameter.SetValue("ShowLabels", new StudyParameter(typeof(bool), false));

                            if (oStudy.IsOperational) { oCurrStudy = oStudy; }
                        }
                        break;
                    #endregion
                    #region "-ADV-"
                    case "ADV":
                        {
                            // ADV, OBV and PVT each read only field 0 as the source, so a
                            // one-field string is enough for them.
                            IStudy oStudy = StudyCalculator.CreateInstance(Constants.StudyType.ADV);
                            oStudy.ChangeProperties(PropertyHolder.Default);
                            bool bResult = oStudy.Parameter.SetValue("Source", new StudyParameter(typeof(string), strParaArray[0]));

                            if (oStudy.IsOperational) { oCurrStudy = oStudy; }
                        }
                        break;
                    #endregion
                    #region "-OBV-"
                    case "OBV":
                        {
                            IStudy oStudy = StudyCalculator.CreateInstance(Constants.StudyType.OBV);
                            oStudy.ChangeProperties(PropertyHolder.Default);
                            bool bResult = oStudy.Parameter.SetValue("Source", new StudyParameter(typeof(string), strParaArray[0]));

                            if (oStudy.IsOperational) { oCurrStudy = oStudy; }
                        }
                        break;
                    #endregion
                    #region "-OI Support Resistance-"
                    case "OISupRes":
                        {
                            IStudy oStudy = StudyCalculator.CreateInstance(Constants.StudyType.OISupportresistance);
                            oStudy.ChangeProperties(PropertyHolder.Default);
                            // Both scaling parameters take the same field 0.
                            bool bResult = oStudy.Parameter.SetValue("Scaling", new StudyParameter(typeof(string), strParaArray[0]));
                            bResult = oStudy.Parameter.SetValue("OIScaling", new StudyParameter(typeof(string), strParaArray[0]));

                            if (oStudy.IsOperational) { oCurrStudy = oStudy; }
                        }
                        break;
                    #endregion
                    #region "-Trending OI-"
                    case "TrendingOI":
                        {
                            // TrendingOI takes four text fields in the order Expiry, Strike,
                            // OptionType, Interval. Nothing in this case parses them, so a
                            // non-numeric strike is passed on as it stands.
                            IStudy oStudy = StudyCalculator.CreateInstance(Constants.StudyType.TrendingOI);
                            oStudy.ChangeProperties(PropertyHolder.Default);
                            bool bResult = oStudy.Parameter.SetValue("Expiry", new StudyParameter(typeof(string), strParaArray[0]));
                            bResult = oStudy.Parameter.SetValue("Strike", new StudyParameter(typeof(string), strParaArray[1]));
                            bResult = oStudy.Parameter.SetValue("OptionType", new StudyParameter(typeof(string), strParaArray[2]));
                            bResult = oStudy.Parameter.SetValue("Interval", new StudyParameter(typeof(string), strParaArray[3]));

                            if (oStudy.IsOperational) { oCurrStudy = oStudy; }
                        }
                        break;
                    #endregion
                    #region "-PVT-"
                    case "PVT":
                        {
                            IStudy oStudy = StudyCalculator.CreateInstance(Constants.StudyType.PVT);
                            oStudy.ChangeProperties(PropertyHolder.Default);
                            bool bResult = oStudy.Parameter.SetValue("Source", new StudyParameter(typeof(string), strParaArray[0]));

                            if (oStudy.IsOperational) { oCurrStudy = oStudy; }
                        }
                        break;
                    #endregion
                    #region "-EOM-"
                    case "EOM":
                        {
                            // EOM and MFI share the layout Source, AverageType, Periods, so
                            // "Close,Simple,14" gives a 14-period simple average on Close. MFI
                            // also fixes its levels at 70 and 30.
                            IStudy oStudy = StudyCalculator.CreateInstance(Constants.StudyType.EOM);
                            oStudy.ChangeProperties(PropertyHolder.Default);
                            bool bResult = oStudy.Parameter.SetValue("Periods", new StudyParameter(typeof(int), int.Parse(strParaArray[2])));
                            bResult = oStudy.Parameter.SetValue("AverageType", new StudyParameter(typeof(Constants.AverageType), Constants.GetAverageTypeEnum(strParaArray[1])));
                            bResult = oStudy.Parameter.SetValue("Source", new StudyParameter(typeof(string), strParaArray[0]));

                            if (oStudy.IsOperational) { oCurrStudy = oStudy; }
                        }
                        break;
                    #endregion
                    #region "-MFI-"
                    case "MFI":
                        {
                            IStudy oStudy = StudyCalculator.CreateInstance(Constants.StudyType.MFI);
                            oStudy.ChangeProperties(PropertyHolder.Default);
                            bool bResult = oStudy.Parameter.SetValue("Periods", new StudyParameter(typeof(int), int.Parse(strParaArray[2])));
                            bResult = oStudy.Parameter.SetValue("AverageType", new StudyParameter(typeof(Constants.AverageType), Constants.GetAverageTypeEnum(strParaArray[1])));
                            bResult = oStudy.Parameter.SetValue("Source", new StudyParameter(typeof(string), strParaArray[0]));
                            bResult = oStudy.Parameter.SetValue("UpperLevel", new StudyParameter(typeof(float), 70d));
                            bResult = oStudy.Parameter.SetValue("LowerLevel", new StudyParameter(typeof(float), 30d));
                            bResult = oStudy.Parameter.SetValue("ShowLevels", new StudyParameter(typeof(bool), true));

                            if (oStudy.IsOperational) { oCurrStudy = oStudy; }
                        }
                        break;
                    #endregion
                    #region "-HeikinAshi-"
                    case "HeikinAshi":
                        {
                            // The label "HeikinAshi" maps to the study type spelled HeikenAshi.
                            IStudy oStudy = StudyCalculator.CreateInstance(Constants.StudyType.HeikenAshi);

                            if (oStudy.IsOperational) { oCurrStudy = oStudy; }
                        }
                        break;
                    #endregion

                    // For an unknown type, an information event is raised and null is returned.
                    default:
                        GeneralEvents.Reference.GeneralInformationEvent(this, "In CreateStudyParameters function : [Message]:- Undefined Behaviour on " + sStudyType);
                        break;
                }
            }
            catch (Exception ex)
            {
                // An exception in any case ends here with oCurrStudy still null, even if the study
                // object was already created.
                GeneralEvents.Reference.GeneralExceptionEevent(null, ex.Message + " [Error Source]:-" + ex.StackTrace);

            }
            // The study is returned as object, and AddStudy casts it to IStudy.
            return oCurrStudy;
        }

        /// <summary>
        /// Creates the study from its text parameters. It is added as a subgraph or to the main
        /// graph, depending on its graph type.
        /// </summary>
        public void AddStudy(string sStudyType, string StudyCaption, GraphContainer objGraphContainer, string StudyParam)
        {
            // The pens are declared outside the try so that the finally block can dispose them on
            // whatever path is taken.
            Pen oGraphPen = null, oHighBand = null, oLowBand = null;
            try
            {
                // All three pens start red and are recoloured to FirstColor before use, so the red
                // never reaches AddSubGraph or AddGraph.
                oGraphPen = new Pen(Color.Red);
                oHighBand = new Pen(Color.Red);
                oLowBand = new Pen(Color.Red);

                string sCaption = StudyCaption;
                // GraphType.None is kept for any label the switch does not list, and that value
                // still decides the subgraph-or-graph branch below.
                WinFormChartConstant.GraphType oGraphType = WinFormChartConstant.GraphType.None;

                // This mapping must stay in step with the case labels in CreateStudyParameters.
                // "Psar", "ROC KC" and "Average KC" have no case here, so they keep
                // GraphType.None.
                switch (sStudyType)
                {
                    #region "--WinFormChartConstant.GraphType--"
                    // This switch has the same labels as GetStrategyStudyScaling plus OISupRes,
                    // TrendingOI and the three labels ending in Momentum. A new study label needs
                    // a case in both switches for the two methods to agree.
                    case "Average":
                    case "Average_KC":
                        oGraphType = WinFormChartConstant.GraphType.Average;
                        break;
                    case "Double Average":
                        oGraphType = WinFormChartConstant.GraphType.DoubleAverage;
                        break;
                    case "Bollingar":
                        oGraphType = WinFormChartConstant.GraphType.Bollingar;
                        break;
                    case "CompareChart":
                        oGraphType = WinFormChartConstant.GraphType.CompareChart;
                        break;
                    case "Stochastic":
                        oGraphType = WinFormChartConstant.GraphType.KST;//Here KST is stochastic
                        break;
                    case "MACD":
                        oGraphType = WinFormChartConstant.GraphType.MACD;
                        break;
                    case "MACDHistogram":
                        oGraphType = WinFormChartConstant.GraphType.MACDHistogram;
                        break;
                    case "ROC":
                    case "ROC_KC":
                        oGraphType = WinFormChartConstant.GraphType.ROC;
                        break;
                    case "RSI":
                        oGraphType = WinFormChartConstant.GraphType.RSI;
                        break;
                    case "Stochastic_KC":
                        oGraphType = WinFormChartConstant.GraphType.Stochastic;
                        break;
                    case "ADX":
                        oGraphType = WinFormChartConstant.GraphType.ADX;
                        break;
                    case "Parabolic SAR":
                        oGraphType = WinFormChartConstant.GraphType.ParabolicSar;
                        break;
                    case "CCI":
                        oGraphType = WinFormChartConstant.GraphType.CCI;
                        break;
                    case "ATR":
                        oGraphType = WinFormChartConstant.GraphType.ATR;
                        break;
                    case "Supertrend":
                        oGraphType = WinFormChartConstant.GraphType.SuperTrend;
                        break;
                    case "PR":
                        oGraphType = WinFormChartConstant.GraphType.PR;
                        break;
                    case "XLTIVolatile":
                        oGraphType = WinFormChartConstant.GraphType.XLTIVAnalysis;
                        break;
                    case "Three Level ZZ Semafor":
                        oGraphType = WinFormChartConstant.GraphType.ThreeLevelZZSemafor;
                        break;
                    case "Gann.Hilo":
                        oGraphType = WinFormChartConstant.GraphType.GannHilo;
                        break;
                    case "Keltner_Ch":
                        oGraphType = WinFormChartConstant.GraphType.KeltnerChannel;
                        break;
                    case "BBMACD":
                        oGraphType = WinFormChartConstant.GraphType.BBMACD;
                        break;
                    case "CMO":
                        oGraphType = WinFormChartConstant.GraphType.CMO;
                        break;
                    case "AGO":
                        oGraphType = WinFormChartConstant.GraphType.AGO;
                        break;
                    case "HLMarker":
                        oGraphType = WinFormChartConstant.GraphType.HLMarker;
                        break;
                    case "ADV":
                        oGraphType = WinFormChartConstant.GraphType.ADV;
                        break;
                    case "OBV":
                        oGraphType = WinFormChartConstant.GraphType.OBV;
                        break;
                    case "OISupRes":
                        oGraphType = WinFormChartConstant.GraphType.OISupportResistance;
                        break;
                    case "TrendingOI":
                        oGraphType = WinFormChartConstant.GraphType.TrendingOI;
                        break;
                    case "EOM":
                        oGraphType = WinFormChartConstant.GraphType.EOM;
                        break;
                    case "MFI":
                        oGraphType = WinFormChartConstant.GraphType.MFI;
                        break;
                    case "PVT":
                        oGraphType = WinFormChartConstant.GraphType.PVT;
                        break;
                    case "HeikinAshi":
                        oGraphType = WinFormChartConstant.GraphType.HeikinAshi;
                        break;
                    case "RohitMomentum":
                        oGraphType = WinFormChartConstant.GraphType.RohitMomentum;
                        break;
                    case "RohitLongMomentum":
                        oGraphType = WinFormChartConstant.GraphType.RohitLongMomentum;
                        break;
                    case "RohitShortMomentum":
                        oGraphType = WinFormChartConstant.GraphType.RohitShortMomentum;
                        break;
                    #endregion

                    default:
                        // An unknown label only raises an information event here. The method still
                        // asks CreateStudyParameters for a study, which comes back null for such a
                        // label, and still makes the add call.
                        GeneralEvents.Reference.GeneralInformationEvent(this, "In AddStudy function : [Message]:- Undefined Behaviour on " + sStudyType);
                        break;
                }

                // These three colours are written to the instance on every call, so AddStudy
                // changes the ChartModel's state even when the add fails later.
                this.FirstColor = Color.Blue;
                this.SecondColor = Color.Red;
                this.ThirdColor = Color.Green;

                // The study comes back null when its type is unknown, when it is not operational,
                // or when parsing failed. The cast of null succeeds, and that null is handed on to
                // AddSubGraph or AddGraph.
                object oCurrStudy = CreateStudyParameters(sStudyType, StudyParam);
                // Every non-null value from CreateStudyParameters is an IStudy, so this cast never
                // throws.
                IStudy oStudy = (IStudy)oCurrStudy;

                sCaption = StudyCaption;
                // The caption is copied and rewritten: "R3.4" becomes "R1" and "S3.4" becomes
                // "S1", and the rewritten text is passed only to AddGraph; AddSubGraph gets no
                // caption.
                if (sCaption.Contains("R3.4"))
                {
                    sCaption = sCaption.Replace("R3.4", "R1");
                }
                if (sCaption.Contains("S3.4"))
                {
                    sCaption = sCaption.Replace("S3.4", "S1");
                }

                // All three pens get FirstColor (blue). SecondColor and ThirdColor are set but are
                // not used for the pens in this method.
                oGraphPen.Color = this.FirstColor;
                oHighBand.Color = this.FirstColor;
                oLowBand.Color = this.FirstColor;

                // The subgraph-or-main-graph choice depends only on oGraphType. "CompareChart" and
                // the "Rohit…" types have no case in CreateStudyParameters, so they always reach
                // here with a null study.
                if (WinFormChartConstant.IsSubGraph(oGraphType))
                {
                    // IsSubGraph is called again for the argument, with the same test that chose
                    // this branch. AddSubGraph gets no graph type or caption, only the study, the
                    // three pens and fixed values.
                    objGraphContainer.AddSubGraph(oStudy, oGraphPen, oHighBand, oLowBand, WinFormChartConstant.IsSubGraph(oGraphType), -1, "", null, null);
                }
                else
                {
                    // AddGraph receives the study as object, together with oGraphType, the fixed
                    // name "Target1", false and the rewritten caption.
                    objGraphContainer.AddGraph(oGraphType, oCurrStudy, "Target1", false, sCaption, oGraphPen, oHighBand, oLowBand, WinFormChartConstant.IsSubGraph(oGraphType), null, null);
                }

                return;
            }
            catch (Exception ex)
            {
                // The catch only reports the error; the finally below still disposes the pens
                // before the method returns.
                GeneralEvents.Reference.GeneralExceptionEevent(null, ex.Message + " [Error Source]:-" + ex.StackTrace);
                return;
            }
            finally
            {
                // The pens are disposed here on every path, including after a successful add. Any
                // pen that AddSubGraph or AddGraph keeps a reference to is already disposed by the
                // time it is drawn.
                if (oGraphPen != null) { ObjectCleaner.DisposeObject(oGraphPen); }
                if (oHighBand != null) { ObjectCleaner.DisposeObject(oHighBand); }
                if (oLowBand != null) { ObjectCleaner.DisposeObject(oLowBand); }

            }
        }

        /// <summary>
        /// Tells whether the study of the given type is drawn with its own scaling
        /// </summary>
        /// <param name="sStudyType"></param>
        /// <returns></returns>
        public bool GetStrategyStudyScaling(string sStudyType)
        {
            // The label-to-type mapping matches AddStudy's, except that OISupRes, TrendingOI and
            // the three labels ending in Momentum are not listed. For those labels, as for any
            // unknown one, the answer is whatever IsSubGraph gives for GraphType.None.
            try
            {
                // None is the fallback for any label not listed below.
                WinFormChartConstant.GraphType oGraphType = WinFormChartConstant.GraphType.None;

                switch (sStudyType)
                {
                    case "Average":
                    case "Average_KC":
                        oGraphType = WinFormChartConstant.GraphType.Average;
                        break;
                    case "Double Average":
                        oGraphType = WinFormChartConstant.GraphType.DoubleAverage;
                        break;
                    case "Bollingar":
                        oGraphType = WinFormChartConstant.GraphType.Bollingar;
                        break;
                    case "CompareChart":
                        oGraphType = WinFormChartConstant.GraphType.CompareChart;
                        break;
                    case "Stochastic":
                        oGraphType = WinFormChartConstant.GraphType.KST;
                        break;
                    case "MACD":
                        oGraphType = WinFormChartConstant.GraphType.MACD;
                        break;
                    case "MACDHistogram":
                        oGraphType = WinFormChartConstant.GraphType.MACDHistogram;
                        break;
                    case "ROC":
                    case "ROC_KC":
                        oGraphType = WinFormChartConstant.GraphType.ROC;
                        break;
                    case "RSI":
                        oGraphType = WinFormChartConstant.GraphType.RSI;
                        break;
                    case "Stochastic_KC":
                        oGraphType = WinFormChartConstant.GraphType.Stochastic;
                        break;
                    case "ADX":
                        oGraphType = WinFormChartConstant.GraphType.ADX;
                        break;
                    case "Parabolic SAR":
                        oGraphType = WinFormChartConstant.GraphType.ParabolicSar;
                        break;
                    case "CCI":
                        oGraphType = WinFormChartConstant.GraphType.CCI;
                        break;
                    case "ATR":
                        oGraphType = WinFormChartConstant.GraphType.ATR;
                        break;
                    case "Supertrend":
                        oGraphType = WinFormChartConstant.GraphType.SuperTrend;
                        break;
                    case "PR":
                        oGraphType = WinFormChartConstant.GraphType.PR;
                        break;
                    case "XLTIVolatile":
                        oGraphType = WinFormChartConstant.GraphType.XLTIVAnalysis;
                        break;
                    case "Three Level ZZ Semafor":
                        oGraphType = WinFormChartConstant.GraphType.ThreeLevelZZSemafor;
                        break;
                    case "Gann.Hilo":
                        oGraphType = WinFormChartConstant.GraphType.GannHilo;
                        break;
                    case "Keltner_Ch":
                        oGraphType = WinFormChartConstant.GraphType.KeltnerChannel;
                        break;
                    case "BBMACD":
                        oGraphType = WinFormChartConstant.GraphType.BBMACD;
                        break;
                    case "CMO":
                        oGraphType = WinFormChartConstant.GraphType.CMO;
                        break;
                    case "AGO":
                        oGraphType = WinFormChartConstant.GraphType.AGO;
                        break;
                    case "HLMarker":
                        oGraphType = WinFormChartConstant.GraphType.HLMarker;
                        break;
                    case "ADV":
                        oGraphType = WinFormChartConstant.GraphType.ADV;
                        break;
                    case "OBV":
                        oGraphType = WinFormChartConstant.GraphType.OBV;
                        break;
                    case "EOM":
                        oGraphType = WinFormChartConstant.GraphType.EOM;
                        break;
                    case "MFI":
                        oGraphType = WinFormChartConstant.GraphType.MFI;
                        break;
                    case "PVT":
                        oGraphType = WinFormChartConstant.GraphType.PVT;
                        break;
                    case "HeikinAshi":
                        oGraphType = WinFormChartConstant.GraphType.HeikinAshi;
                        break;

                    // An unknown label raises an information event and still returns a value, the
                    // IsSubGraph result for None.
                    default:
                        GeneralEvents.Reference.GeneralInformationEvent(this, "In GetStrategyStudyScaling function : [Message]:- Undefined Behaviour on " + sStudyType);
                        break;
                }

                // The result is whether the mapped graph type is drawn as a subgraph, the same
                // test AddStudy uses to choose between AddSubGraph and AddGraph, so the two
                // methods agree for every label both switches list.
                return WinFormChartConstant.IsSubGraph(oGraphType);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralExceptionEevent(null, ex.Message + " [Error Source]:-" + ex.StackTrace);
                // Any error is reported and treated as "not a subgraph".
                return false;
            }
        }
    }


}
