/*
 * Supports a chart control with helpers that turn a segment label into a token number, attach
 * drawn tools to a matching style key, snapshot chart state into a GDataChrtFormat, copy window
 * pixels into a Bitmap, and project dates beyond the last loaded bar. Date projection enters
 * through GetDateFromX, which uses seriesTypeTerm to pick one of six period helpers. Each helper
 * starts from ChartBaseData.Last().Date, steps diff periods, and passes each candidate through
 * GetNextTradingDate or GetLastTradingDate with graphContainerwSymbolName. Every method catches
 * its own exceptions and reports them through
 * GeneralEvents.Reference.Fn_InvokeProcessCatchedException. It then returns null, an empty string
 * or nothing instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;

using System.Windows;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer : System.Windows.Forms.UserControl, IDisposable
    {
        /// <summary>
        /// strName selects which master type the looked-up object is cast to, and
        /// strExchangeSegment is the second argument to WSClientFcs.GetScript. The result is the
        /// TokenNo of the cast object. It is null when strName is null or unlisted, when the lookup
        /// gives null, or when the cast throws; a thrown cast is reported before null is returned.
        /// </summary>
        private string GetScripIdByName(string strName, string strExchangeSegment)
        {
            object obj = null;
            try
            {
                if (strName != null)
                {
                    switch (strName)
                    {
                        case "NSE_CAPITAL":
                        case "BSE_CAPITAL":
                            {
                                // With an empty or null segment no lookup is made, so obj stays
                                // null, the cast of null below succeeds and the branch returns
                                // null.
                                if (!string.IsNullOrEmpty(strExchangeSegment))
                                {
                                    obj = WSClientFcs.GetScript(strName, strExchangeSegment);
                                }
                                // An explicit cast of a non-null object of another type throws
                                // InvalidCastException here, which the catch reports before the
                                // method returns null.
                                CashScripMaster cashScripMaster = (CashScripMaster)obj;
                                if (cashScripMaster != null)
                                {
                                    return cashScripMaster.TokenNo;
                                }
                                return null;
                            }
                        // The derivative labels share one branch that reads DerScripMaster; the
                        // four branches differ only in the master type they cast to.
                        case "NSE_FUTURES":
                        case "BSE_FUTURES":
                        case "NSE_OPTIONS":
                            {
                                if (!string.IsNullOrEmpty(strExchangeSegment))
                                {
                                    obj = WSClientFcs.GetScript(strName, strExchangeSegment);
                                }
                                DerScripMaster derScripMaster = (DerScripMaster)obj;
                                if (derScripMaster != null)
                                {
                                    return derScripMaster.TokenNo;
                                }
                                return null;
                            }
                        // CSE_CASH is grouped with the currency labels, so its lookup result must
                        // be a CurrencyScripMaster or the cast fails.
                        case "CSE_CASH":
                        case "NSE_CD":
                        case "BSE_CD":
                            {
                                if (!string.IsNullOrEmpty(strExchangeSegment))
                                {
                                    obj = WSClientFcs.GetScript(strName, strExchangeSegment);
                                }
                                CurrencyScripMaster currencyScripMaster = (CurrencyScripMaster)obj;
                                if (currencyScripMaster != null)
                                {
                                    return currencyScripMaster.TokenNo;
                                }
                                return null;
                            }
                        case "MCX_FUTURES":
                            {
                                if (!string.IsNullOrEmpty(strExchangeSegment))
                                {
                                    obj = WSClientFcs.GetScript(strName, strExchangeSegment);
                                }
                                CommScripMaster commScripMaster = (CommScripMaster)obj;
                                if (commScripMaster != null)
                                {
                                    return commScripMaster.TokenNo;
                                }
                                return null;
                            }
                    }
                }
                // Reached for a null strName or for any label the switch does not list.
                return null;
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.Fn_InvokeProcessCatchedException(this, "TradeTiger.ExProDataChart.GraphContainer.GetScripIdByName(): " + exc.Message);
            }
            return null;
        }

        /// <summary>
        /// Gives a drawn tool the key of the first graphInstContainer entry that starts with the
        /// tool's name up to and including its first ')'. ttTool decides which concrete type oTool
        /// is cast to, and a mismatched pair throws InvalidCastException, which is reported. Tool
        /// types not listed leave the tool unchanged.
        /// </summary>
        private void AddToolStyleModeToChildTool(object oTool, Constants.ToolType ttTool)
        {
            try
            {
                switch (ttTool)
                {
                    case Constants.ToolType.FibonacciExtensionLine:
                        {
                            FibonacciExtensionLineNew fibonacciExtensionLineNew = (FibonacciExtensionLineNew)oTool;
                            char strEnd = ')';
                            // The prefix keeps everything through the first ')', so a name such as
                            // "Trend(2)_7" gives "Trend(2)". With no ')', IndexOf returns -1,
                            // Substring(0, 0) gives an empty prefix and the length check skips the
                            // tool.
                            int num = fibonacciExtensionLineNew.Name.IndexOf(strEnd);
                            string value = fibonacciExtensionLineNew.Name.Substring(0, num + 1);
                            if (value.Length != 0)
                            {
                                // The first key in enumeration order that starts with the prefix
                                // wins, so when several keys share the prefix the dictionary's
                                // order decides which one is used. If no key matches, StyleManager
                                // keeps its previous value.
                                Dictionary<string, GraphDesigner>.KeyCollection.Enumerator enumerator = graphInstContainer.Keys.GetEnumerator();
                                try
                                {
                                    while (enumerator.MoveNext())
                                    {
                                        string text = enumerator.Current;
                                        if (text.StartsWith(value))
                                        {
                                            fibonacciExtensionLineNew.StyleManager = text;
                                            break;
                                        }
                                    }
                                    // This break leaves the switch case from inside try; finally
                                    // still runs and disposes the enumerator.
                                    break;
                                }
                                finally
                                {
                                    enumerator.Dispose();
                                }
                            }
                            break;
                        }
                    // Each case below repeats the same prefix match, differing only in the type
                    // oTool is cast to.
                    case Constants.ToolType.HLine:
                        {
                            HorizontalLineNew horizontalLineNew = (HorizontalLineNew)oTool;
                            char strEnd2 = ')';
                            int num2 = horizontalLineNew.Name.IndexOf(strEnd2);
                            string value2 = horizontalLineNew.Name.Substring(0, num2 + 1);
                            if (value2.Length != 0)
                            {
                                Dictionary<string, GraphDesigner>.KeyCollection.Enumerator enumerator = graphInstContainer.Keys.GetEnumerator();
                                try
                                {
                                    while (enumerator.MoveNext())
                                    {
                                        string text2 = enumerator.Current;
                                        if (text2.StartsWith(value2))
                                        {
                                            horizontalLineNew.StyleManager = text2;
                                            break;
                                        }
                                    }
                                    break;
                                }
                                finally
                                {
                                    enumerator.Dispose();
                                }
                            }
                            break;
                        }
                    case Constants.ToolType.LetterLine:
                        {
                            LetterNew letterNew = (LetterNew)oTool;
                            char strEnd3 = ')';
                            int num3 = letterNew.Name.IndexOf(strEnd3);
                            string value3 = letterNew.Name.Substring(0, num3 + 1);
                            if (value3.Length != 0)
                            {
                                Dictionary<string, GraphDesigner>.KeyCollection.Enumerator enumerator = graphInstContainer.Keys.GetEnumerator();
                                try
                                {
                                    while (enumerator.MoveNext())
                                    {
                                        string text3 = enumerator.Current;
                                        if (text3.StartsWith(value3))
                                        {
                                            letterNew.StyleManager = text3;
                                            break;
                                        }
                                    }
                                    break;
                                }
                                finally
                                {
                                    enumerator.Dispose();
                                }
                            }
                            break;
                        }
                    case Constants.ToolType.ReTracementLine:
                        {
                            ReTracementLineNew reTracementLineNew = (ReTracementLineNew)oTool;
                            char strEnd4 = ')';
                            int num4 = reTracementLineNew.Name.IndexOf(strEnd4);
                            string value4 = reTracementLineNew.Name.Substring(0, num4 + 1);
                            if (value4.Length != 0)
                            {
                                Dictionary<string, GraphDesigner>.KeyCollection.Enumerator enumerator = graphInstContainer.Keys.GetEnumerator();
                                try
                                {
                                    while (enumerator.MoveNext())
                                    {
                                        string text4 = enumerator.Current;
                                        if (text4.StartsWith(value4))
                                        {
                                            reTracementLineNew.StyleManager = text4;
                                            break;
                                        }
                                    }
                                    break;
                                }
                                finally
                                {
                                    enumerator.Dispose();
                                }
                            }
                            break;
                        }
                    case Constants.ToolType.SymbolLine:
                        {
                            SymbolNew symbolNew = (SymbolNew)oTool;
                            char strEnd5 = ')';
                            int num5 = symbolNew.Name.IndexOf(strEnd5);
                            string value5 = symbolNew.Name.Substring(0, num5 + 1);
                            if (value5.Length != 0)
                            {
                                Dictionary<string, GraphDesigner>.KeyCollection.Enumerator enumerator = graphInstContainer.Keys.GetEnumerator();
                                try
                                {
                                    while (enumerator.MoveNext())
                                    {
                                        string text5 = enumerator.Current;
                                        if (text5.StartsWith(value5))
                                        {
                                            symbolNew.StyleManager = text5;
                                            break;
                                        }
                                    }
                                    break;
                                }
                                finally
                                {
                                    enumerator.Dispose();
                                }
                            }
                            break;
                        }
                    // TrendLine and Channel both cast to TTTrendLineNew, so either enum value must
                    // come with an object of that type.
                    case Constants.ToolType.TrendLine:
                    case Constants.ToolType.Channel:
                        {
                            TTTrendLineNew tttrendLineNew = (TTTrendLineNew)oTool;
                            char strEnd6 = ')';
                            int num6 = tttrendLineNew.Name.IndexOf(strEnd6);
                            string value6 = tttrendLineNew.Name.Substring(0, num6 + 1);
                            if (value6.Length != 0)
                            {
                                Dictionary<string, GraphDesigner>.KeyCollection.Enumerator enumerator = graphInstContainer.Keys.GetEnumerator();
                                try
                                {
                                    while (enumerator.MoveNext())
                                    {
                                        string text6 = enumerator.Current;
                                        if (text6.StartsWith(value6))
                                        {
                                            tttrendLineNew.StyleManager = text6;
                                            break;
                                        }
                                    }
                                    break;
                                }
                                finally
                                {
                                    enumerator.Dispose();
                                }
                            }
                            break;
                        }
                    case Constants.ToolType.VLine:
                        {
                            VerticalLineNew verticalLineNew = (VerticalLineNew)oTool;
                            char strEnd7 = ')';
                            int num7 = verticalLineNew.Name.IndexOf(strEnd7);
                            string value7 = verticalLineNew.Name.Substring(0, num7 + 1);
                            if (value7.Length != 0)
                            {
                                Dictionary<string, GraphDesigner>.KeyCollection.Enumerator enumerator = graphInstContainer.Keys.GetEnumerator();
                                try
                                {
                                    while (enumerator.MoveNext())
                                    {
                                        string text7 = enumerator.Current;
                                        if (text7.StartsWith(value7))
                                        {
                                            verticalLineNew.StyleManager = text7;
                                            break;
                                        }
                                    }
                                    break;
                                }
                                finally
                                {
                                    enumerator.Dispose();
                                }
                            }
                            break;
                        }
                    // Label tools are cast to RectangleBox rather than to a line type.
                    case Constants.ToolType.Label:
                        {
                            RectangleBox rectangleBox = (RectangleBox)oTool;
                            char strEnd8 = ')';
                            int num8 = rectangleBox.Name.IndexOf(strEnd8);
                            string value8 = rectangleBox.Name.Substring(0, num8 + 1);
                            if (value8.Length != 0)
                            {
                                Dictionary<string, GraphDesigner>.KeyCollection.Enumerator enumerator = graphInstContainer.Keys.GetEnumerator();
                                try
                                {
                                    while (enumerator.MoveNext())
                                    {
                                        string text8 = enumerator.Current;
                                        if (text8.StartsWith(value8))
                                        {
                                            rectangleBox.StyleManager = text8;
                                            break;
                                        }
                                    }
                                    break;
                                }
                                finally
                                {
                                    enumerator.Dispose();
                                }
                            }
                            break;
                        }
                }
            }
            catch (Exception exc)
            {
                // A null Name on the tool also ends up here, through the IndexOf call.
                GeneralEvents.Reference.Fn_InvokeProcessCatchedException(this, "GraphContainer.AddToolStyleModeToChildTool(): " + exc.Message);
            }
        }

        /// <summary>
        /// Builds a snapshot of chart state. Scale and axis values and ChartDataInfo are read from
        /// oGraphContainer, while the data source, date, symbol, period term and chart type come
        /// from this instance. Passing a container other than this one therefore mixes the state of
        /// two charts. Returns null if any step throws.
        /// </summary>
        public GDataChrtFormat GetChartFormatObject(GraphContainer oGraphContainer)
        {
            GDataChrtFormat result;
            try
            {
                GDataChrtFormat gdataChrtFormat = new GDataChrtFormat();
                // The lock on GraphDataItems is held only while ChartData is assigned; any later
                // use of ChartData through the snapshot happens outside this lock.
                lock (ChartProvider.DataSource.GraphDataItems)
                {
                    gdataChrtFormat.ChartData = ChartProvider.DataSource.GraphDataItems;
                }
                // The HH:mm:ss exchange time is appended directly after chartDate, with no
                // separator added here.
                gdataChrtFormat.InsertionDate = chartDate + Constants.ExchangeTime.ToString("HH:mm:ss");
                gdataChrtFormat.ChartToolListObject = oGraphContainer.GetToolList();
                gdataChrtFormat.SymbolName = graphContainerwSymbolName;
                gdataChrtFormat.ChartDateRange = seriesTypeTerm;
                // Scale and axis bounds are stored through the default ToString of their types,
                // except MaxAxisY, which is assigned as it is.
                gdataChrtFormat.MinXScaleValue = oGraphContainer.minScaleValue.ToString();
                gdataChrtFormat.MaxXScaleValue = oGraphContainer.maxScaleValue.ToString();
                gdataChrtFormat.MinYScaleValue = oGraphContainer.minYScaleValue.ToString();
                gdataChrtFormat.MaxYScaleValue = oGraphContainer.maxYScaleValue.ToString();
                gdataChrtFormat.MinAxisX = oGraphContainer.MinAxisX.ToString();
                gdataChrtFormat.MaxAxisX = oGraphContainer.MaxAxisX.ToString();
                gdataChrtFormat.MinAxisY = oGraphContainer.MinAxisY.ToString();
                gdataChrtFormat.MaxAxisY = oGraphContainer.MaxAxisY;
                gdataChrtFormat.GRAPHChartData_TYPE = ChartType;
                gdataChrtFormat.ChartDataInfo = oGraphContainer.ChartDataInfo;
                result = gdataChrtFormat;
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.Fn_InvokeProcessCatchedException(null, "GraphContainer.GetChartFormatObject(): " + exc.Message + " :: " + exc.StackTrace);
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Copies a Width by Height block of pixels from the window's device context into a new
        /// Bitmap, using the Win32 BitBlt with SRCCOPY. The block is read from SrcX,SrcY and placed
        /// at DesX,DesY. GetWindowDC covers the whole window, including its non-client area, so
        /// source coordinates are measured from the window's outer corner. The caller owns the
        /// returned Bitmap and must dispose it.
        /// </summary>
        public static Bitmap GetWindowCaptureAsBitmap(IntPtr hWnd, int DesX, int DesY, int Width, int Height, int SrcX, int SrcY)
        {
            try
            {
                // Only a 0 by 0 request returns null here. If just one side is zero, or either
                // side is negative, the Bitmap constructor throws ArgumentException, which is
                // reported and also gives null.
                if (Width != 0 || Height != 0)
                {
                    Bitmap bitmap = new Bitmap(Width, Height);
                    Graphics graphics = Graphics.FromImage(bitmap);
                    // GetHdc locks the Graphics for GDI use until ReleaseHdc, so no Graphics
                    // drawing may run between these two calls.
                    IntPtr hdc = graphics.GetHdc();
                    IntPtr hdc2 = GetWindowDC(hWnd);
                    bool flag =
                        BitBlt(hdc, DesX, DesY, Width, Height, hdc2, SrcX, SrcY, TernaryRasterOperations.SRCCOPY);
                    // Both device contexts are released before the Graphics is disposed, and the
                    // window DC goes back through ReleaseDC with the same hWnd it came from.
                    graphics.ReleaseHdc(hdc);
                    int returnValue = ReleaseDC(hWnd, hdc2);
                    graphics.Dispose();
                    return bitmap;
                }
                return null;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Fn_InvokeProcessCatchedException(null,
                    "GraphContainer.GetWindowCaptureAsBitmap(): " + ex.Message + " :: " + ex.StackTrace);
            }
            return null;
        }

        /// <summary>
        /// Returns the date reached by stepping diff times from the last bar, as text in
        /// Constants.StrDateFormat. Each step adds one calendar day and passes the result to
        /// GetNextTradingDate for this symbol. For diff of zero or less the loop never runs, and
        /// the last bar's Date.ToString() text is returned as it is, not reformatted. Returns null
        /// on any exception, including the one Last() throws on an empty ChartBaseData.
        /// </summary>
        public string GetNextDate(int diff)
        {
            string text;
            string result;
            try
            {
                text = string.Empty;
                text = ChartBaseData.Last().Date.ToString();
                while (diff > 0)
                {
                    // The first pass is recognised by text still equal to the last bar's date
                    // string. Both branches add a day and resolve a trading date; they differ only
                    // in whether they start from the bar's date or from the previous step's
                    // result. For diff = 2, the first pass advances one day from the bar's date
                    // and resolves it, and the second advances one day from that resolved date.
                    if (text == ChartBaseData.Last().Date.ToString())
                    {
                        DateTime dateTime =
                            DateTime.Parse(ChartBaseData.Last().Date.ToString()).AddDays(1.0);
                        text = dateTime.ToString(Constants.StrDateFormat);
                        // Convert.ToDateTime reparses the just-formatted text, so StrDateFormat
                        // output must be readable by the current culture's parsing; otherwise the
                        // catch returns null.
                        dateTime = GetNextTradingDate(graphContainerwSymbolName, Convert.ToDateTime(text));
                        text = dateTime.ToString(Constants.StrDateFormat);
                    }
                    else
                    {
                        DateTime dateTime = DateTime.Parse(text).AddDays(1.0);
                        text = dateTime.ToString(Constants.StrDateFormat);
                        dateTime = GetNextTradingDate(graphContainerwSymbolName, Convert.ToDateTime(text));
                        text = dateTime.ToString(Constants.StrDateFormat);
                    }
                    diff--;
                }
                result = text;
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.Fn_InvokeProcessCatchedException(this,
                    "GraphContainer.GetNextDate(): " + exc.Message);
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Returns the trading date that GetLastTradingDate picks for the Saturday diff weeks after
        /// the Saturday ending the last bar's week, formatted with Constants.StrDateFormat. It
        /// returns an empty string for diff of zero or less, and null if anything throws.
        /// </summary>
        public string GetWeekEnd(int diff)
        {
            string result;
            try
            {
                DateTime dateTime = DateTime.Parse(ChartBaseData.Last().Date.ToString());
                // DayOfWeek runs from Sunday = 0 to Saturday = 6, so adding 6 minus it lands on
                // that week's Saturday. A Wednesday (3) moves forward 3 days, a Saturday stays put
                // and a Sunday moves 6 days.
                DateTime dateTime2 = dateTime.AddDays(6 - Convert.ToInt32(dateTime.DayOfWeek));
                string text = string.Empty;
                while (diff > 0)
                {
                    // This test is true only on the first pass, while dateTime2 still holds the
                    // first Saturday. That pass moves one week ahead before resolving and another
                    // week after, so the else branch can resolve dateTime2 directly. With diff = 2
                    // the passes resolve the Saturdays 7 and 14 days after the first one, and the
                    // second result is returned.
                    if (dateTime2 == dateTime.AddDays(6 - Convert.ToInt32(dateTime.DayOfWeek)))
                    {
                        dateTime2 = dateTime2.AddDays(7.0);
                        // Each pass overwrites text, so only the date resolved on the final pass
                        // is returned.
                        DateTime dateTime3 = GetLastTradingDate(graphContainerwSymbolName,
                            Convert.ToDateTime(dateTime2.ToString(Constants.StrDateFormat)));
                        text = dateTime3.ToString(Constants.StrDateFormat);
                        dateTime2 = dateTime2.AddDays(7.0);
                    }
                    else
                    {
                        DateTime dateTime3 = GetLastTradingDate(graphContainerwSymbolName,
                            Convert.ToDateTime(dateTime2.ToString(Constants.StrDateFormat)));
                        text = dateTime3.ToString(Constants.StrDateFormat);
                        dateTime2 = dateTime2.AddDays(7.0);
                    }
                    diff--;
                }
                result = text;
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.Fn_InvokeProcessCatchedException(this,
                    "GraphContainer.GetWeekEnd(): " + exc.Message);
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Returns the trading date that GetLastTradingDate picks for the last calendar day of the
        /// month diff months after the last bar's month, formatted with StrDateFormat. It returns
        /// an empty string for diff of zero or less, and null on any exception.
        /// </summary>
        public string GetMonthEnd(int diff)
        {
            string result;
            try
            {
                DateTime dateTime = DateTime.Parse(ChartBaseData.Last().Date.ToString());
                DateTime dateTime2 = dateTime.AddMonths(1);
                string text = string.Empty;
                while (diff > 0)
                {
                    // dateTime2 starts one month past the bar, so this test matches only on the
                    // first pass, which adds a second month before stepping back. For a bar on day
                    // 15 of month M, the pass gives day 15 of M+2 and steps back 15 days to the
                    // last day of M+1. dateTime2 then moves to day 15 of M+3 for the next pass.
                    if (dateTime2 == dateTime.AddMonths(1))
                    {
                        dateTime2 = dateTime2.AddMonths(1);
                        // Subtracting the day of the month always lands on the last day of the
                        // previous month. The day clamping that AddMonths applies to bars on the
                        // 29th to 31st therefore does not shift the result.
                        DateTime dateTime3 = dateTime2.AddDays(-dateTime2.Day);
                        DateTime dateTime4 = GetLastTradingDate(graphContainerwSymbolName,
                            Convert.ToDateTime(dateTime3.ToString(Constants.StrDateFormat)));
                        text = dateTime4.ToString(Constants.StrDateFormat);
                        dateTime2 = dateTime2.AddMonths(1);
                    }
                    else
                    {
                        DateTime dateTime3 = dateTime2.AddDays(-dateTime2.Day);
                        DateTime dateTime4 = GetLastTradingDate(graphContainerwSymbolName,
                            Convert.ToDateTime(dateTime3.ToString(Constants.StrDateFormat)));
                        text = dateTime4.ToString(Constants.StrDateFormat);
                        dateTime2 = dateTime2.AddMonths(1);
                    }
                    diff--;
                }
                result = text;
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.Fn_InvokeProcessCatchedException(this,
                    "GraphContainer.GetMonthEnd(): " + exc.Message);
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Returns the trading date that GetLastTradingDate picks for 31 December of the year diff
        /// years after the last bar's year, formatted with StrDateFormat. It returns an empty
        /// string for diff of zero or less, and null on any exception.
        /// </summary>
        public string GetYearEnd(int diff)
        {
            DateTime dateTime2;
            int num;
            DateTime dateTime = default(DateTime);
            string result;
            try
            {
                dateTime2 = DateTime.Parse(ChartBaseData.Last().Date.ToString());
                string text = string.Empty;
                while (diff > 0)
                {
                    // This test matches only on the first pass, while dateTime2 still equals the
                    // bar's date.
                    if (dateTime2 == DateTime.Parse(ChartBaseData.Last().Date.ToString()))
                    {
                        // With a divisor of 12, num is 1 for every month, so dateTime is 1 January
                        // of the bar's year and dateTime3 is 31 December. Adding 13 months gives
                        // 31 January two years on. Stepping back 31 days then gives 31 December of
                        // the next year. dateTime2 moves a further 12 months before the second
                        // pass, which steps back to the following 31 December.
                        num = (dateTime2.Month - 1) / 12 + 1;
                        dateTime = new DateTime(dateTime2.Year, (num - 1) * 12 + 1, 1);
                        DateTime dateTime3 = dateTime.AddMonths(12).AddDays(-1.0);
                        dateTime2 = dateTime3.AddMonths(13);
                        DateTime dateTime4 = dateTime2.AddDays(-dateTime2.Day);
                        DateTime dateTime5 = GetLastTradingDate(graphContainerwSymbolName,
                            Convert.ToDateTime(dateTime4.ToString(Constants.StrDateFormat)));
                        text = dateTime5.ToString(Constants.StrDateFormat);
                        dateTime2 = dateTime2.AddMonths(12);
                    }
                    else
                    {
                        DateTime dateTime3 = dateTime2.AddDays(-dateTime2.Day);
                        DateTime dateTime5 = GetLastTradingDate(graphContainerwSymbolName,
                            Convert.ToDateTime(dateTime3.ToString(Constants.StrDateFormat)));
                        text = dateTime5.ToString(Constants.StrDateFormat);
                        // From the third pass on, the anchor comes from the resolved date. A
                        // result on day d of December, plus 13 months, is day d of January, and
                        // stepping back d days lands on 31 December of the following year.
                        // DateTime.Parse must be able to read StrDateFormat text, or the catch
                        // returns null.
                        dateTime5 = DateTime.Parse(text);
                        dateTime2 = dateTime5.AddMonths(13);
                    }
                    diff--;
                }
                result = text;
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.Fn_InvokeProcessCatchedException(this,
                    "GraphContainer.GetYearEnd(): " + exc.Message);
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Returns the trading date that GetLastTradingDate picks for the end of the half-year diff
        /// halves after the one holding the last bar, formatted with StrDateFormat. Unlike the
        /// weekly, monthly and yearly helpers, it returns an empty string, not null, when an
        /// exception occurs. A diff of zero or less also gives an empty string.
        /// </summary>
        public string GetHalfYearlyEnd(int diff)
        {
            DateTime dateTime2;
            int num;
            DateTime dateTime = default(DateTime);
            string result;
            try
            {
                dateTime2 = DateTime.Parse(ChartBaseData.Last().Date.ToString());
                string text = string.Empty;
                while (diff > 0)
                {
                    if (dateTime2 == DateTime.Parse(ChartBaseData.Last().Date.ToString()))
                    {
                        // num is 1 for months 1 to 6 and 2 for months 7 to 12, and dateTime is the
                        // first day of that half. A bar in month 4 gives day 1 of month 1, then
                        // day 30 of month 6. Adding 7 months gives day 30 of month 1 next year,
                        // and stepping back 30 days gives the last day of month 12, the end of the
                        // following half.
                        num = (dateTime2.Month - 1) / 6 + 1;
                        dateTime = new DateTime(dateTime2.Year, (num - 1) * 6 + 1, 1);
                        DateTime dateTime3 = dateTime.AddMonths(6).AddDays(-1.0);
                        dateTime2 = dateTime3.AddMonths(7);
                        DateTime dateTime4 = dateTime2.AddDays(-dateTime2.Day);
                        DateTime dateTime5 = GetLastTradingDate(graphContainerwSymbolName,
                            Convert.ToDateTime(dateTime4.ToString(Constants.StrDateFormat)));
                        text = dateTime5.ToString(Constants.StrDateFormat);
                        // In that example, adding 6 months puts dateTime2 at day 30 of month 7, so
                        // the next pass steps back to the last day of month 6.
                        dateTime2 = dateTime2.AddMonths(6);
                    }
                    else
                    {
                        DateTime dateTime3 = dateTime2.AddDays(-dateTime2.Day);
                        DateTime dateTime5 = GetLastTradingDate(graphContainerwSymbolName,
                            Convert.ToDateTime(dateTime3.ToString(Constants.StrDateFormat)));
                        text = dateTime5.ToString(Constants.StrDateFormat);
                        dateTime5 = DateTime.Parse(text);
                        // Later anchors are the resolved date plus 7 months. Stepping back by the
                        // day of the month returns to a half-year end when the resolved date lies
                        // in the last month of a half.
                        dateTime2 = dateTime5.AddMonths(7);
                    }
                    diff--;
                }
                result = text;
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.Fn_InvokeProcessCatchedException(this,
                    "GraphContainer.GetHalfYearlyEnd(): " + exc.Message);
                result = string.Empty;
            }
            return result;
        }

        /// <summary>
        /// Uses the half-yearly scheme with three-month periods. The result is the trading date
        /// that GetLastTradingDate picks for the end of the quarter diff quarters after the one
        /// holding the last bar, formatted with StrDateFormat. It is an empty string for diff of
        /// zero or less or on any exception.
        /// </summary>
        public string GetQuarterlyMonthEnd(int diff)
        {
            DateTime dateTime2;
            int num;
            DateTime dateTime = default(DateTime);
            string result;
            try
            {
                dateTime2 = DateTime.Parse(ChartBaseData.Last().Date.ToString());
                string text = string.Empty;
                while (diff > 0)
                {
                    if (dateTime2 == DateTime.Parse(ChartBaseData.Last().Date.ToString()))
                    {
                        // num is the quarter number, 1 to 4. A bar in month 5 gives quarter 2, a
                        // start on day 1 of month 4 and an end on day 30 of month 6. Adding 4
                        // months gives day 30 of month 10, and stepping back 30 days gives the
                        // last day of month 9.
                        num = (dateTime2.Month - 1) / 3 + 1;
                        dateTime = new DateTime(dateTime2.Year, (num - 1) * 3 + 1, 1);
                        DateTime dateTime3 = dateTime.AddMonths(3).AddDays(-1.0);
                        dateTime2 = dateTime3.AddMonths(4);
                        DateTime dateTime4 = dateTime2.AddDays(-dateTime2.Day);
                        DateTime dateTime5 = GetLastTradingDate(graphContainerwSymbolName,
                            Convert.ToDateTime(dateTime4.ToString(Constants.StrDateFormat)));
                        text = dateTime5.ToString(Constants.StrDateFormat);
                        // In that example, adding 3 months makes day 30 of month 1 next year,
                        // which the next pass turns into the last day of month 12.
                        dateTime2 = dateTime2.AddMonths(3);
                    }
                    else
                    {
                        DateTime dateTime3 = dateTime2.AddDays(-dateTime2.Day);
                        DateTime dateTime5 = GetLastTradingDate(graphContainerwSymbolName,
                            Convert.ToDateTime(dateTime3.ToString(Constants.StrDateFormat)));
                        text = dateTime5.ToString(Constants.StrDateFormat);
                        dateTime5 = DateTime.Parse(text);
                        // Later anchors are the resolved date plus 4 months, one month past the
                        // next quarter's last month. A resolved day 29 of month 9 becomes day 29
                        // of month 1, and stepping back 29 days gives the last day of month 12.
                        dateTime2 = dateTime5.AddMonths(4);
                    }
                    diff--;
                }
                result = text;
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.Fn_InvokeProcessCatchedException(this,
                    "GraphContainer.GetQuarterlyMonthEnd(): " + exc.Message);
                result = string.Empty;
            }
            return result;
        }

        /// <summary>
        /// Picks the period helper by the exact lower-case value of seriesTypeTerm and passes diff
        /// through as the number of periods beyond the last bar. A null or unlisted term leaves the
        /// result an empty string. The helpers report their own exceptions, so a null from the
        /// daily, weekly, monthly or yearly helper is returned as it is; exceptions raised here
        /// give an empty string.
        /// </summary>
        public string GetDateFromX(int diff)
        {
            string result;
            try
            {
                string text = string.Empty;
                string text2 = seriesTypeTerm;
                if (text2 != null)
                {
                    switch (text2)
                    {
                        case "daily":
                            text = GetNextDate(diff);
                            break;
                        case "weekly":
                            text = GetWeekEnd(diff);
                            break;
                        case "monthly":
                            text = GetMonthEnd(diff);
                            break;
                        case "yearly":
                            text = GetYearEnd(diff);
                            break;
                        case "halfyearly":
                            text = GetHalfYearlyEnd(diff);
                            break;
                        case "quarterly":
                            text = GetQuarterlyMonthEnd(diff);
                            break;
                    }
                }
                result = text;
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.Fn_InvokeProcessCatchedException(this,
                    "GraphContainer.GetDateFromX(): " + exc.Message);
                result = string.Empty;
            }
            return result;
        }
    }
}
