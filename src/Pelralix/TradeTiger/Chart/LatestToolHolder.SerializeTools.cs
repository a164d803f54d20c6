/*
 * Saves and restores chart drawing tools for LatestToolHolder, a list of ITool.
 * AddAlertFromOverviewSerialized takes an alert and finds the newest stored alert that GetAlert
 * pairs with it. If that alert belongs to the chart's symbol and timeframe, it builds Target1New
 * tools from the alert's '$'-separated trigger values and hands them to the container.
 * UpdateUniqueID copies an identifier pair from a field array into a stored alert and into the
 * downloaded alert of the first live tool of the parsed type. SerializeGraphToolobj stamps
 * unlabelled tools with the chart's symbol and timeframe, then writes the whole holder to a .Bin
 * file under a lock. All three log exceptions to file instead of throwing.
 */
namespace Pelralix.TradeTiger.Chart
{
    using Pelralix.TradeTiger.Data;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Indicators;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;

    public partial class LatestToolHolder : List<ITool>
    {
        #region Private Methods
        /// <summary>
        /// The add alert from overviewSerialized.
        /// </summary>
        /// <param name="e">
        /// The e.
        /// </param>
        private static void AddAlertFromOverviewSerialized(
            GraphContainer graphContainer,
            AlertList e)
        {
            // Any exception is caught below and logged, so a malformed alert leaves the chart as
            // it was and the caller carries on. The exception can come from parsing, from indexing
            // the split field arrays, or from the container calls.
            try
            {
                #region Check For Required Condition

                // An incoming alert whose HorizontalLineSource equals the scanner-trade name is
                // ignored at once. The branches further down test the sources of the recent alert,
                // not of e, against that same name.
                if (e.HorizontalLineSource == Constants.SCANNER_TRADE_NAME)
                {
                    return;
                }
                #endregion

                #region MyAnalysis - Het Correct Latest Tool Forom List

                // Tools are rebuilt only when the mode returned by Get_GColor is MyAnalysis. In
                // every other mode the method returns without touching the container.
                if (Get_GColor(graphContainer) == WinFormChartConstant.Mode.MyAnalysis)
                {
                    AlertList recentAlert;
                    DateTime? recentDateTime;

                    #region Get List Of Similar Tools and then Get That ToolLatest One

                    // GetAlertList supplies the list that collects the candidates. The value
                    // GetNew_AlertList gives recentAlert here is always replaced by the
                    // FirstOrDefault result further down.
                    List<AlertList> similarGraphTools = GetAlertList();
                    recentAlert = GetNew_AlertList();

                    #region Get List Of Similar Graph Tools

                    // A candidate is every stored alert whose GetAlert result equals e's under ==.
                    // e itself is counted if it sits in SerializedAlerts.
                    foreach (AlertList at in AlertList.SerializedAlerts)
                    {
                        if (AlertList.GetAlert(e) == AlertList.GetAlert(at))
                        {
                            similarGraphTools.Add(at);
                        }
                    }

                    #endregion

                    #region Find DateTime From List And It's Matching BusinessID

                    // Get the latest Tool (Which user was working last time) (Using DateTime Parameter)
                    recentDateTime = new DateTime?(default(DateTime));

                    // recentDateTime starts at DateTime.MinValue, and the loop keeps the greatest
                    // ToolData.DateTime seen. For example, candidates dated d1 and d2 with d1
                    // earlier leave d2. The FirstOrDefault after the loop returns the first
                    // candidate in list order that has that date, or null when the list is empty.
                    foreach (AlertList al in similarGraphTools)
                    {
                        if (al.ToolData.DateTime > recentDateTime)
                        {
                            recentDateTime = al.ToolData.DateTime;
                        }
                    }

                    // Get that Null if you are accessing First Time...<-:
                    recentAlert = similarGraphTools.FirstOrDefault(
                        (x) => x.ToolData.DateTime == recentDateTime);

                    #endregion

                    #endregion

                    // The three flags are set only inside the symbol and timeframe branch. When
                    // recentAlert is null, none of the three tool kinds is added.
                    bool hl_added_allready = false, rt_added_allready = false, fe_added_allready = false;
                    if (recentAlert != null)
                    {
                        #region Graph_Tools_To_Date

                        // Get_NameAndHash turns the recent alert's ToolID into a GraphKey. Its
                        // symbol and timeFrame must both equal the chart's for anything to be
                        // rebuilt, and they are later stamped onto each new tool.
                        GraphKey graphKey = APIAdapter.Get_NameAndHash(recentAlert.ToolID);
                        {
                            #region ...
                            if (
                                graphKey.symbol == GetSymbol(graphContainer) &&
                                graphKey.timeFrame == GetTimeFrame(graphContainer))
                            {
                                // baselineToolName is the recent alert's ToolType text. Each
                                // rebuilt tool's name is a migration prefix followed by it, and it
                                // is passed again as the third constructor argument.
                                string baselineToolName = recentAlert.ToolType;

                                // Each flag becomes true when oToolHolder already holds at least
                                // one tool of exactly that runtime type. GetType equality is used,
                                // so subclasses do not count. A true flag stops that kind of tool
                                // from being rebuilt.
                                if (graphContainer.oToolHolder.Count(
                                    w => w.GetType() == typeof(HorizontalLineNew)) > 0)
                                {
                                    hl_added_allready = true;
                                }
                                else
                                {
                                    hl_added_allready = false;
                                }

                                if (graphContainer.oToolHolder.Count(
                                    w => w.GetType() == typeof(ReTracementLineNew)) > 0)
                                {
                                    rt_added_allready = true;
                                }
                                else
                                {
                                    rt_added_allready = false;
                                }

                                if (graphContainer.oToolHolder.Count(
                                    w => w.GetType() == typeof(FibonacciExtensionLineNew)) > 0)
                                {
                                    fe_added_allready = true;
                                }
                                else
                                {
                                    fe_added_allready = false;
                                }

                                // resultX is shared by the three branches below and rewritten by
                                // each one before use. dataFEStart is written only in the
                                // Fibonacci branch and stays empty otherwise.
                                string[] itemsTriggerHL, itemsToolIDHL;
                                float resultX;
                                string[] itemsTriggerRT, itemsToolIDRT;
                                string dataFEStart = string.Empty;

                                // The horizontal-line branch needs three things:
                                // HorizontalLineSource is non-empty, it equals the scanner-trade
                                // name, and no HorizontalLineNew is on the chart yet.
                                if (!recentAlert.HorizontalLineSource.IsNullOrEmpty() && recentAlert.HorizontalLineSource.Equals(Constants.SCANNER_TRADE_NAME) && (hl_added_allready == false))
                                {
                                    // This branch reads trigger fields 3, 4, 7 and 12 and tool-id
                                    // field 2. A string with fewer '$'-separated parts throws
                                    // IndexOutOfRangeException, which the outer catch logs.
                                    itemsTriggerHL = recentAlert.TriggerValues.Split('$');
                                    itemsToolIDHL = recentAlert.ToolID.Split('$');

                                    string hlDate = string.Empty; string dummyDataForNow = String.Empty;
                                    // When tool-id field 2 equals the XML-serialization marker and
                                    // trigger field 4 contains Constants.Beyondpipe, hlDate is
                                    // rebuilt from the first six characters of field 4. They are
                                    // cut into three pairs joined by that separator, so "ABCDEF…"
                                    // gives "AB", separator, "CD", separator, "EF". Field 4 needs
                                    // at least six characters.
                                    if (itemsToolIDHL[2].Equals(Constants.FOR_SERIALIZING_ALERTLIST_AS_XML))
                                    {
                                        if (itemsTriggerHL[4].Contains(Constants.Beyondpipe))
                                        {
                                            hlDate = itemsTriggerHL[4].Substring(0, 2);
                                            hlDate += Constants.Beyondpipe;
                                            hlDate += itemsTriggerHL[4].Substring(2, 2);
                                            hlDate += Constants.Beyondpipe;
                                            hlDate += itemsTriggerHL[4].Substring(4, 2);
                                        }

                                        if (itemsTriggerHL[7].Contains(Constants.Beyondpipe))
                                        {
                                            dummyDataForNow = String.Concat(
                                                itemsTriggerHL[7].Substring(0, 2),
                                                Constants.Beyondpipe,
                                                itemsTriggerHL[7].Substring(2, 2),
                                                Constants.Beyondpipe,
                                                itemsTriggerHL[7].Substring(4, 2));
                                        }
                                    }

                                    // Trigger field 3 goes through Convert.ToInt64, so a
                                    // non-numeric value throws FormatException. GetPricePos_Float
                                    // receives it with the rebuilt date text when the marker is
                                    // present, and with an empty string otherwise.
                                    if (itemsToolIDHL[2].Equals(Constants.FOR_SERIALIZING_ALERTLIST_AS_XML))
                                    {
                                        resultX = graphContainer.GetPricePos_Float(
                                            Convert.ToInt64(itemsTriggerHL[3]), hlDate);
                                    }
                                    else
                                    {
                                        resultX = graphContainer.GetPricePos_Float(
                                            Convert.ToInt64(itemsTriggerHL[3]), string.Empty);
                                    }

                                    // The cast truncates toward zero before GetPricePos computes
                                    // the y position handed to the tool. For example, 123.9
                                    // becomes 123.
                                    int yPos = graphContainer.GetPricePos((int)resultX, false);

                                    // The name is the horizontal-line migration prefix plus the
                                    // baseline tool name. The timestamp is the exchange time in
                                    // local general ("G") format. Trigger field 12 is passed
                                    // twice, along with the y position, trigger field 3, hlDate
                                    // and the horizontal-line reference defaults for index and
                                    // coordinates.
                                    Target1New sample_tool = new Target1New(
                                                            Constants.MIGRATING_HL + baselineToolName,
                                                            Constants.ExchangeTime.ToLocalTime().ToString("G").Trim(),
                                                            baselineToolName,
                                                            null,
                                                            false,
                                                            true,
                                                            itemsTriggerHL[12].Trim(),
                                                            yPos,
                                                            itemsTriggerHL[12].Trim(),
                                                            Constants.ALERT_SCRIPT_CODE,
                                                            itemsTriggerHL[3],
                                                            hlDate,
                                                            true,
                                                            Constants.ToolType.TargetHorizontalLine,
                                                            ToolDefaults.Reference.HorizontalLineIndex,
                                                            ToolDefaults.Reference.HorizontalLineXValue,
                                                            ToolDefaults.Reference.HorizontalLineYValue,
                                                            ToolDefaults.Reference.HorizontalLineIndexOfYValue);
                                    // Symbol and TimeFrame come from the GraphKey, which the
                                    // branch above already matched against the chart.
                                    sample_tool.ScriptCode = InfraConstants.HORIZONTAL_LINE_TOOL_NAME;
                                    sample_tool.Symbol = graphKey.symbol;
                                    sample_tool.TimeFrame = graphKey.timeFrame;
                                    // The tool goes into lstTools, with ToolsCount raised
                                    // alongside it, only when lstTools holds no HorizontalLineNew.
                                    // RepositionAndAddTool is called in both cases.
                                    if (graphContainer.lstTools.Count(
                                        w => w.GetType() == typeof(HorizontalLineNew)) == 0)
                                    {
                                        graphContainer.lstTools.Add(sample_tool);
                                        graphContainer.ToolsCount++;
                                    }

                                    graphContainer.RepositionAndAddTool(sample_tool, true);
                                }

                                // The retracement branch follows the same pattern, keyed on
                                // RetracementSource and on no ReTracementLineNew being present. It
                                // reads trigger fields 3, 4, 7 and 13.
                                if (!recentAlert.RetracementSource.IsNullOrEmpty() && recentAlert.RetracementSource.Equals(Constants.SCANNER_TRADE_NAME) && (rt_added_allready == false))
                                {
                                    itemsTriggerRT = recentAlert.TriggerValues.Split('$');
                                    itemsToolIDRT = recentAlert.ToolID.Split('$');

                                    string dataXEnd = string.Empty, dummyDataForNow = String.Empty;
                                    // dataXEnd gets the same three-pair date rebuild from trigger
                                    // field 4. It stays empty unless the XML marker and the
                                    // separator are both present.
                                    if (itemsToolIDRT[2].Equals(Constants.FOR_SERIALIZING_ALERTLIST_AS_XML))
                                    {
                                        if (itemsTriggerRT[4].Contains(Constants.Beyondpipe))
                                        {
                                            dataXEnd = String.Concat(
                                                itemsTriggerRT[4].Substring(0, 2),
                                                Constants.Beyondpipe,
                                                itemsTriggerRT[4].Substring(2, 2),
                                                Constants.Beyondpipe,
                                                itemsTriggerRT[4].Substring(4, 2));
                                        }

                                        if (itemsTriggerRT[7].Contains(Constants.Beyondpipe))
                                        {
                                            dummyDataForNow = itemsTriggerRT[7].Substring(0, 2) +
                                                      Constants.Beyondpipe + itemsTriggerRT[7].Substring(2, 2) +
                                                      Constants.Beyondpipe + itemsTriggerRT[7].Substring(4, 2);
                                        }
                                    }

                                    if (itemsToolIDRT[2].Equals(Constants.FOR_SERIALIZING_ALERTLIST_AS_XML))
                                    {
                                        resultX = graphContainer.GetPricePos_Float(
                                            Convert.ToInt64(itemsTriggerRT[3]), dataXEnd);
                                    }
                                    else
                                    {
                                        resultX = graphContainer.GetPricePos_Float(
                                            Convert.ToInt64(itemsTriggerRT[3]), string.Empty);
                                    }

                                    // The float position is truncated to an int before
                                    // GetPricePos, just as in the horizontal branch.
                                    int yPos = graphContainer.GetPricePos(
                                        (int)resultX,
                                        false);

                                    // This constructor call uses trigger field 13, the retracement
                                    // reference defaults and an empty last argument, where the
                                    // horizontal branch passes an index-of-y default.
                                    Target1New sample_tool = new Target1New(
                                                            Constants.MIGRATING_RT + baselineToolName,
                                                            Constants.ExchangeTime.ToLocalTime().ToString("G").Trim(),
                                                            baselineToolName,
                                                            null,
                                                            false,
                                                            true,
                                                            itemsTriggerRT[13].Trim(),
                                                            yPos,
                                                            itemsTriggerRT[13].Trim(),
                                                            Constants.ALERT_SCRIPT_CODE,
                                                            itemsTriggerRT[3],
                                                            dataXEnd,
                                                            true,
                                                            Constants.ToolType.TargetRetraceLine,
                                                            ToolDefaults.Reference.RetracementIndex,
                                                            ToolDefaults.Reference.RetracementXValue,
                                                            ToolDefaults.Reference.RetracementYValue,
                                                            string.Empty);
                                    // Symbol and TimeFrame are assigned after the lstTools check
                                    // here. They are still set before RepositionAndAddTool runs.
                                    sample_tool.ScriptCode = InfraConstants.RETRA_TOOL_NAME;
                                    if (graphContainer.lstTools.Count(
                                        w => w.GetType() == typeof(ReTracementLineNew)) == 0)
                                    {
                                        graphContainer.lstTools.Add(sample_tool);
                                        graphContainer.ToolsCount++;
                                    }

                                    sample_tool.Symbol = graphKey.symbol;
                                    sample_tool.TimeFrame = graphKey.timeFrame;
                                    graphContainer.RepositionAndAddTool(sample_tool, true);
                                }

                                // The Fibonacci-extension branch is keyed on FibExtensionSource
                                // and on no FibonacciExtensionLineNew being present. It reads
                                // trigger fields 3, 4, 7 and 14.
                                if (!recentAlert.FibExtensionSource.IsNullOrEmpty() && recentAlert.FibExtensionSource.Equals(Constants.SCANNER_TRADE_NAME) && (fe_added_allready == false))
                                {
                                    string[] itemsTriggerFE = recentAlert.TriggerValues.Split(
                                            '$');
                                    string[] itemsToolIDFE = recentAlert.ToolID.Split(
                                            '$');

                                    string dummyDataForNow = String.Empty;
                                    // dataFEStart receives the three-pair rebuild of trigger field
                                    // 4 only when the XML marker and the separator are present.
                                    if (itemsToolIDFE[2].Equals(Constants.FOR_SERIALIZING_ALERTLIST_AS_XML))
                                    {
                                        if (itemsTriggerFE[4].Contains(Constants.Beyondpipe))
                                        {
                                            dataFEStart = String.Concat(
                                                itemsTriggerFE[4].Substring(0, 2),
                                                Constants.Beyondpipe,
                                                itemsTriggerFE[4].Substring(2, 2),
                                                Constants.Beyondpipe,
                                                itemsTriggerFE[4].Substring(4, 2));
                                        }

                                        if (itemsTriggerFE[7].Contains(Constants.Beyondpipe))
                                        {
                                            dummyDataForNow = itemsTriggerFE[7].Substring(0, 2) +
                                                      Constants.Beyondpipe + itemsTriggerFE[7].Substring(2, 2) +
                                                      Constants.Beyondpipe + itemsTriggerFE[7].Substring(4, 2);
                                        }
                                    }

                                    if (itemsToolIDFE[2].Equals(Constants.FOR_SERIALIZING_ALERTLIST_AS_XML))
                                    {
                                        resultX = graphContainer.GetPricePos_Float(
                                            Convert.ToInt64(itemsTriggerFE[3]), dataFEStart);
                                    }
                                    else
                                    {
                                        resultX = graphContainer.GetPricePos_Float(
                                            Convert.ToInt64(itemsTriggerFE[3]), string.Empty);
                                    }

                                    int yPos = graphContainer.GetPricePos(
                                        (int)resultX,
                                        false);

                                    // The tool uses trigger field 14, the Fibonacci-extension
                                    // reference defaults and the TargetFibonacciExpansionLine tool
                                    // type.
                                    Target1New sample_tool = new Target1New(
                                                            Constants.MIGRATING_FE + baselineToolName,
                                                            Constants.ExchangeTime.ToLocalTime().ToString("G").Trim(),
                                                            baselineToolName,
                                                            null,
                                                            false,
                                                            true,
                                                            itemsTriggerFE[14].Trim(),
                                                            yPos,
                                                            itemsTriggerFE[14].Trim(),
                                                            Constants.ALERT_SCRIPT_CODE,
                                                            itemsTriggerFE[3],
                                                            dataFEStart,
                                                            true,
                                                            Constants.ToolType.TargetFibonacciExpansionLine,
                                                            ToolDefaults.Reference.FibExtensionIndex,
                                                            ToolDefaults.Reference.FibExtensionXValue,
                                                            ToolDefaults.Reference.FibExtensionYValue,
                                                            string.Empty);
                                    sample_tool.ScriptCode = InfraConstants.FIB_EXP_TOOL_NAME;
                                    // lstTools and ToolsCount change only when no
                                    // FibonacciExtensionLineNew is already in lstTools. The tool
                                    // is repositioned and added in either case.
                                    if (graphContainer.lstTools.Count(
                                        w => w.GetType() == typeof(FibonacciExtensionLineNew)) == 0)
                                    {
                                        graphContainer.lstTools.Add(sample_tool);
                                        graphContainer.ToolsCount++;
                                    }

                                    sample_tool.Symbol = graphKey.symbol;
                                    sample_tool.TimeFrame = graphKey.timeFrame;
                                    graphContainer.RepositionAndAddTool(sample_tool, true);
                                }
                            }
                            #endregion
                        }

                        #endregion
                    }
                }

                #endregion
            }
            catch (Exception exObject)
            {
                // The formatted exception is logged under the "SpecifiedGraph Data --" prefix.
                // Nothing is rethrown, and any tools added before the failure stay on the chart.
                GeneralEvents.LogToFile(GeneralEvents.Reference, null, "SpecifiedGraph Data --" + exObject.FormattedString());
            }
        }

        /// <summary>
        /// data must hold at least 14 fields. Field 3 is compared with stored tool ids and with
        /// downloaded alert symbols, field 8 is a match flag, fields 9 and 10 are the new UniqueID
        /// and ToolID, field 12 starts with a ToolType name, and field 13 is a date. alert2Trade
        /// defaults to CURRENT.
        /// </summary>
        public static void UpdateUniqueID(string[] data, Constants.Alert2Trade alert2Trade = Constants.Alert2Trade.CURRENT)
        {
            try
            {
                #region Variable Declaration

                // Enum.Parse is case-sensitive. Tool-id field 0 must exactly name a
                // Constants.ToolType member, or an ArgumentException is logged and nothing below
                // runs.
                string[] itemsToolID = data[12].Split('$');
                var toolType = (Constants.ToolType)Enum.Parse(typeof(Constants.ToolType), itemsToolID[0]);

                // businessAlert starts as the GetNew_AlertList result. It is replaced by every
                // non-null stored alert whose GetToolID equals data[3], and since the loop never
                // breaks, the last match wins.
                AlertList businessAlert = GetNew_AlertList();
                foreach (AlertList al in AlertList.SerializedAlerts)
                {
                    if (al != null)
                    {
                        if (GetToolID(al) == data[3])
                        {
                            businessAlert = al;
                        }
                    }
                }

                // When no stored alert matched, fields 9 and 10 are written into the object
                // obtained from GetNew_AlertList.
                if (businessAlert != null)
                {
                    businessAlert.UniqueID = data[9];
                    businessAlert.ToolID = data[10];
                }

                #endregion

                #region Loged-in User & Other Data

                // data[13] is parsed with the culture named by Constants.CULTURE_NAME. A bad date
                // throws here after the stored alert above has already been updated, so the tool
                // cases never run.
                DateTime? recentDate_all = Convert.ToDateTime(data[13], CultureInfo.GetCultureInfo(Constants.CULTURE_NAME));
                ToolDataProcessor.CurrentAppplicationUsersSerializedData_DateTime =
                                    recentDate_all;
                #endregion

                // liTool is used from a static method, so it is shared by every instance. Script
                // codes equal to the vertical-line name or the scanner-trade name are dropped,
                // ignoring case. The query is deferred and runs again in whichever case is taken.
                IEnumerable<ITradeAlertNew> uq_sample_toollist =
                    liTool.Where(x => x.ScriptCode.Equals(InfraConstants.VERTICAL_LINE_TOOL_NAME, StringComparison.OrdinalIgnoreCase) == false).Where(x => x.ScriptCode.Equals(Constants.SCANNER_TRADE_NAME, StringComparison.OrdinalIgnoreCase) == false);
                // Each case takes the first live tool of one runtime type whose ScriptCode is that
                // case's name. A ToolType without a case leaves only the stored-alert and date
                // updates in effect.
                switch (toolType)
                {
                    #region MyRegion
                    case Constants.ToolType.HorizontalLine:
                        List<HorizontalLineNew> sample_tool_HLList =
                            uq_sample_toollist.OfType<HorizontalLineNew>().Where(
                                x => x.ScriptCode.Equals(InfraConstants.HORIZONTAL_LINE_TOOL_NAME, StringComparison.OrdinalIgnoreCase) == true).ToList();

                        // When no horizontal line with the horizontal-line script code exists,
                        // only a log entry is written.
                        if (sample_tool_HLList.Count() > 0)
                        {
                            ITradeAlertNew sample_tool = sample_tool_HLList.FirstOrDefault();

                            if (sample_tool != null)
                            {
                                AlertList a = null;
                                // The downloaded alert chosen is the first whose GraphKey symbol
                                // equals data[3], ignoring case.
                                a = sample_tool.GetDownloadedAlerts().Where(
                                        x => x.ToolData.GraphKey.symbol.Equals(data[3], StringComparison.OrdinalIgnoreCase)).FirstOrDefault();

                                {
                                    // Here the identifiers are copied only when data[8] is "1".
                                    // Every other case below requires "0".
                                    string UsMatch = data[8];
                                    int intUS = 1;
                                    {
                                        if (UsMatch == intUS.ToString())
                                        {
                                            a.UniqueID = data[9];
                                            a.ToolID = data[10];
                                        }
                                    }
                                }

                                // Alert2TradeValue is assigned whether or not the data[8] test
                                // passed.
                                a.Alert2TradeValue = alert2Trade;
                            }
                        }
                        else
                        {
                            GeneralEvents.LogToFile(
                                GeneralEvents.Reference,
                                null,
                                "SERIALIZATION: Downloaded tools Incomepleted(with DateTime): " +
                                "Unable To Find Horizontal-Line Alert from the List..");
                        }

                        break;
                    #endregion

                    case Constants.ToolType.RetraceLine:
                        #region MyRegion
                        // The retracement case takes ReTracementLineNew tools whose ScriptCode
                        // matches the retracement tool name, ignoring case.
                        List<ReTracementLineNew> sample_tool_RTist =
                            uq_sample_toollist.OfType<ReTracementLineNew>().Where(
                                x =>
                                x.ScriptCode.Equals(Constants.RETRA_TOOL_NAME, StringComparison.OrdinalIgnoreCase) ==
                                true).ToList();

                        if (sample_tool_RTist.Count() > 0)
                        {
                            ITradeAlertNew sample_tool = sample_tool_RTist.FirstOrDefault();

                            if (sample_tool != null)
                            {
                                AlertList al = null;
                                // As in every case, only the first downloaded alert whose symbol
                                // matches data[3] is updated.
                                al = sample_tool.GetDownloadedAlerts().Where(
                                        x => x.ToolData.GraphKey.symbol.Equals(data[3], StringComparison.OrdinalIgnoreCase)).FirstOrDefault();

                                {
                                    string UsMatch = data[8];
                                    int intUS = 0;
                                    {
                                        // The identifiers are copied only when data[8] is "0".
                                        // Alert2TradeValue is set either way.
                                        if (UsMatch.Equals(intUS.ToString()))
                                        {
                                            al.UniqueID = data[9];
                                            al.ToolID = data[10];
                                        }
                                    }
                                }

                                al.Alert2TradeValue = alert2Trade;
                            }
                        }
                        else
                        {
                            GeneralEvents.LogToFile(
                                GeneralEvents.Reference,
                                null,
                                "SERIALIZATION: Downloaded tools Incomepleted(with DateTime): " +
                                "Unable To Find RetracementLine Alert from the List..");
                        }

                        break;

                        #endregion

                    case Constants.ToolType.FibonacciExpansionLine:
                        #region MyRegion
                        // The Fibonacci case takes FibonacciExtensionLineNew tools with the
                        // Fibonacci-expansion script code.
                        List<FibonacciExtensionLineNew> sample_tool_FEList =
                            uq_sample_toollist.OfType<FibonacciExtensionLineNew>().Where(
                                x =>
                                x.ScriptCode.Equals(Constants.FIB_EXP_TOOL_NAME, StringComparison.OrdinalIgnoreCase) ==
                                true).ToList();

                        if (sample_tool_FEList.Count() > 0)
                        {
                            ITradeAlertNew sample_tool = sample_tool_FEList.FirstOrDefault();

                            if (sample_tool != null)
                            {
                                AlertList al = null;
                                al = sample_tool.GetDownloadedAlerts().Where(
                                        x => x.ToolData.GraphKey.symbol.Equals(data[3], StringComparison.OrdinalIgnoreCase)).FirstOrDefault();

                                {
                                    string UsMatch = data[8];
                                    int intUS = 0;
                                    {
                                        if (UsMatch.Equals(intUS.ToString()))
                                        {
                                            al.UniqueID = data[9];
                                            al.ToolID = data[10];
                                        }
                                    }
                                }

                                // The Fibonacci case stores the alert2Trade value passed in.
                                al.Alert2TradeValue = alert2Trade;
                            }
                        }
                        else
                        {
                            GeneralEvents.LogToFile(
                                GeneralEvents.Reference,
                                null,
                                "SERIALIZATION: Downloaded tools Incomepleted(with DateTime): " +
                                "Unable To Find FibExpansionLine Alert from the List..");
                        }

                        break;

                        #endregion

                    case Constants.ToolType.TrendLine:
                        #region MyRegion
                        // Trend lines are TTTrendLineNew tools with the baseline script code.
                        List<TTTrendLineNew> sample_tool_TTLList =
                            uq_sample_toollist.OfType<TTTrendLineNew>().Where(
                                x =>
                                x.ScriptCode.Equals(Constants.BASELINE_TOOL_NAME, StringComparison.OrdinalIgnoreCase) ==
                                true).ToList();

                        if (sample_tool_TTLList.Count() > 0)
                        {
                            ITradeAlertNew sample_tool = sample_tool_TTLList.FirstOrDefault();

                            if (sample_tool != null)
                            {
                                AlertList al = null;
                                al = sample_tool.GetDownloadedAlerts().Where(
                                        x => x.ToolData.GraphKey.symbol.Equals(data[3], StringComparison.OrdinalIgnoreCase)).FirstOrDefault();

                                {
                                    string UsMatch = data[8];
                                    int intUS = 0;
                                    {
                                        if (UsMatch.Equals(intUS.ToString()))
                                        {
                                            al.UniqueID = data[9];
                                            al.ToolID = data[10];
                                        }
                                    }
                                }

                                al.Alert2TradeValue = alert2Trade;
                            }
                        }
                        else
                        {
                            GeneralEvents.LogToFile(
                                GeneralEvents.Reference,
                                null,
                                "SERIALIZATION: Downloaded tools Incomepleted(with DateTime): " +
                                "Unable To Find TrendLine Alert from the List..");
                        }

                        break;

                        #endregion

                    case Constants.ToolType.RayTrendLine:
                        #region MyRegion
                        // Ray trend lines share the TTTrendLineNew class with plain trend lines,
                        // and only their RayRay script code tells them apart.
                        List<TTTrendLineNew> sample_tool_RayTrendList =
                            uq_sample_toollist.OfType<TTTrendLineNew>().Where(
                                x =>
                                x.ScriptCode.Equals(InfraConstants.RayRay, StringComparison.OrdinalIgnoreCase) ==
                                true).ToList();

                        if (sample_tool_RayTrendList.Count() > 0)
                        {
                            ITradeAlertNew sample_tool = sample_tool_RayTrendList.FirstOrDefault();

                            if (sample_tool != null)
                            {
                                AlertList al = null;
                                al = sample_tool.GetDownloadedAlerts().Where(
                                        x => x.ToolData.GraphKey.symbol.Equals(data[3], StringComparison.OrdinalIgnoreCase)).FirstOrDefault();

                                {
                                    string UsMatch = data[8];
                                    int intUS = 0;
                                    {
                                        if (UsMatch.Equals(intUS.ToString()))
                                        {
                                            al.UniqueID = data[9];
                                            al.ToolID = data[10];
                                        }
                                    }
                                }

                                al.Alert2TradeValue = alert2Trade;
                            }
                        }
                        else
                        {
                            GeneralEvents.LogToFile(
                                GeneralEvents.Reference,
                                null,
                                "SERIALIZATION: Downloaded tools Incomepleted(with DateTime): " +
                                "Unable To Find RayTrendLine Alert from the List..");
                        }

                        break;
                    #endregion

                    // Both react directions share one case, and a tool with either zone script
                    // code qualifies. Unlike the other cases, this one never sets
                    // Alert2TradeValue.
                    case Constants.ToolType.RangeZoneReactDown:
                    case Constants.ToolType.RangeZoneReactUp:
                        List<ZoneRectangleNew> sample_tool_ZRList =
                            uq_sample_toollist.OfType<ZoneRectangleNew>().Where(
                                x =>
                                (x.ScriptCode.Equals(InfraConstants.ZONE_RECTANGLE_REACTDOWN_TOOL_NAME, StringComparison.OrdinalIgnoreCase) ==
                                true) || (x.ScriptCode.Equals(InfraConstants.ZONE_RECTANGLE_REACTUP_TOOL_NAME, StringComparison.OrdinalIgnoreCase) ==
                                true)).ToList();

                        if (sample_tool_ZRList.Count() > 0)
                        {
                            ITradeAlertNew sample_tool = sample_tool_ZRList.FirstOrDefault();

                            if (sample_tool != null)
                            {
                                AlertList al = null;
                                al = sample_tool.GetDownloadedAlerts().Where(
                                        x => x.ToolData.GraphKey.symbol.Equals(data[3], StringComparison.OrdinalIgnoreCase)).FirstOrDefault();

                                {
                                    string UsMatch = data[8];
                                    int intUS = 0;
                                    {
                                        if (UsMatch.Equals(intUS.ToString()))
                                        {
                                            al.UniqueID = data[9];
                                            al.ToolID = data[10];
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The log text names the parsed tool type, so the two zone directions
                            // can be told apart in the log.
                            GeneralEvents.LogToFile(
                                GeneralEvents.Reference,
                                null,
                                String.Concat(
                                    "SERIALIZATION: Downloaded tools Incomepleted(with DateTime): Unable To Find ",
                                    toolType.ToString(),
                                    " Alert from the List.."));
                        }

                        break;
                }
            }
            catch (Exception exObject)
            {
                // Any failure is logged without rethrowing. Updates already made to stored or
                // downloaded alerts are kept.
                GeneralEvents.LogToFile(
                    GeneralEvents.Reference,
                    null,
                    exObject.FormattedString());
            }
        }
        #endregion

        #region Serialization And De-Serialization
        /// <summary>
        /// The serialize graph toolobj.
        /// </summary>
        /// <param name="oGraphContainer">
        /// The o graph container.
        /// </param>
        public void SerializeGraphToolobj(GraphContainer oGraphContainer)
        {
            // Exceptions are logged and never rethrown. A failed save leaves the earlier file
            // untouched, and the caller is not told.
            try
            {
                #region SUPERB-CODE
                // A chart with no loaded bars is never saved.
                if (oGraphContainer.ChartBaseData.Count == 0)
                {
                    return;
                }
                #endregion

                #region PROBLEMATIC_CODE
                // With trade alerts enabled, only the MyAnalysis and StockInvestor modes save.
                // With them disabled, every mode except TradeHunterCalls saves.
                if (ConfigurationInfoTool.IsTradeAlertEnabled)
                {
                    if (Get_GColor(oGraphContainer) != WinFormChartConstant.Mode.MyAnalysis &&
                        Get_GColor(oGraphContainer) != WinFormChartConstant.Mode.StockInvestor)
                    {
                        return;
                    }
                }
                else
                {
                    if (Get_GColor(oGraphContainer) == WinFormChartConstant.Mode.TradeHunterCalls)
                    {
                        return;
                    }
                }
                #endregion

                // The file name is the symbol and timeframe joined with no separator, so symbol
                // "ABC" with timeframe "5" gives ABC5.Bin.
                string serializedFileName = GetSymbol(oGraphContainer) + GetTimeFrame(oGraphContainer);
                string serializedFilePath = FoldersPath.Reference.ToolsFolder;

                if (!Directory.Exists(serializedFilePath))
                {
                    DirectoryInfo oDirectoryInfo =
                        Directory.CreateDirectory(
                            serializedFilePath);
                }

                // The folder path is concatenated directly, so ToolsFolder must already end with a
                // directory separator.
                string serializedPathName = serializedFilePath + serializedFileName + ".Bin";

                // When lstTools is empty and no file exists, nothing is written. When a file
                // exists, the method goes on and rewrites it from this holder.
                if (oGraphContainer.lstTools.Count == 0)
                {
                    if (!File.Exists(serializedPathName))
                    {
                        return;
                    }
                }

                // Price snapping is switched on for every tool on the chart before the checks
                // below.
                oGraphContainer.oToolHolder.ForEach(t => t.IsPricesSnappingEnable = true);

                // ToArray takes a snapshot, so the loop walks a fixed copy while tool properties
                // are changed.
                foreach (ITool sample_tool in oGraphContainer.oToolHolder.ToArray())
                {
                    // A tool with a symbol but a different timeframe falls through. Because its
                    // symbol is not null, the next test leaves it unchanged.
                    if (sample_tool.Symbol != null)
                    {
                        // Any tool that already has a symbol and the chart's timeframe is logged
                        // and skipped. Later tools are still stamped and the holder is written.
                        if (sample_tool.TimeFrame.Equals(GetTimeFrame(oGraphContainer)))
                        {
                            GeneralEvents.LogToFile(
                                GeneralEvents.Reference,
                                null,
                                String.Concat(
                                    new string[]
                                    {
                                        "Tool: ",
                                        sample_tool.ToolType.ToString(),
                                        " & Text: ",
                                        sample_tool.Symbol,
                                        " & TimeFrame: ",
                                        sample_tool.TimeFrame,
                                        " is matching with Symbol: ",
                                        GetSymbol(oGraphContainer),
                                        " & TimeFrame: ",
                                        GetTimeFrame(oGraphContainer)
                                    }));

                            continue;
                        }
                    }

                    // Only tools without a symbol are stamped, and they receive both the chart's
                    // symbol and its timeframe.
                    if (sample_tool.Symbol == null)
                    {
                        sample_tool.Symbol = GetSymbol(oGraphContainer);
                        sample_tool.TimeFrame = GetTimeFrame(oGraphContainer);
                    }
                }

                // serialProcess is an instance field, so the lock orders saves made through the
                // same holder. Saves from other holders to the same file are not ordered by it.
                lock (this.serialProcess)
                {
                    // The holder is serialized in memory first, so an exception during
                    // Serialize leaves the existing file as it was.
                    using (MemoryStream fStream = new MemoryStream())
                    {
                        #region To Serialize Object...

                        // BinaryFormatter writes this list together with every ITool it contains.
                        // A tool whose type cannot be serialized raises SerializationException,
                        // which is logged below.
                        BinaryFormatter serializer = new BinaryFormatter();
                        serializer.Serialize(fStream, this);
                        // WriteAllBytes replaces the whole file in one call.
                        File.WriteAllBytes(serializedPathName, fStream.ToArray());

                        #endregion
                    }
                }
            }
            catch (ArgumentNullException Ex)
            {
                // A null argument is logged with this holder as the source. The catches run from
                // most specific to general, and all four only log.
                GeneralEvents.LogToFile(GeneralEvents.Reference, this, Ex.FormattedString());
            }
            catch (SerializationException Ex)
            {
                GeneralEvents.LogToFile(GeneralEvents.Reference, this, Ex.FormattedString());
            }
            catch (System.Security.SecurityException Ex)
            {
                GeneralEvents.LogToFile(GeneralEvents.Reference, this, Ex.FormattedString());
            }
            catch (Exception ex)
            {
                GeneralEvents.LogToFile(GeneralEvents.Reference, this, ex.FormattedString());
            }
        }
        #endregion
    }
}
