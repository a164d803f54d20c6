/*
 * Keeps drawn alert tools and their price alerts in step with server replies and saved alert
 * records, and writes a chart's tool data to disk. The instance side is a string-keyed dictionary
 * of hashtables plus a date value; only these two travel through binary serialization. Every
 * static method works on the shared list liTool. Retrieve calls parse '$'-separated tool details,
 * reuse a listed tool with the same type and coordinates or build and add a new one, then attach
 * an AlertList to it. Later calls find the same tool by the same coordinate tests to set ids,
 * store trigger data, replace or remove it, and GetAlertTools filters tools by the chart's
 * interval.
 */
namespace Pelralix.TradeTiger.Chart
{
    using Pelralix.TradeTiger.Global;
    using static Pelralix.TradeTiger.Global.Constants;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Security;
    using GraphKey = Pelralix.TradeTiger.Global.GraphKey;

    /// <summary>
    /// Serialization goes through the GetObjectData override below, so what is written is the
    /// dictionary entries plus currDate, and the protected constructor rebuilds both; a new field
    /// must be added in both places under one name or it is lost on load.
    /// </summary>
    [Serializable]
    public class NewToolHolder : Dictionary<string, Hashtable>
    {
        /// <summary>
        /// Plain stored value. It is written and read under the name "currDate" and nothing else in
        /// this class uses it.
        /// </summary>
        private long currDate;
        /// <summary>
        /// Lock object used only around the file write in SerializeGraphToolobj. It is per
        /// instance, so only saves through the same holder wait for each other. GetObjectData does
        /// not write it, and because the deserialization constructor chains to a base constructor,
        /// the field initializer runs there too and a loaded holder gets a fresh lock.
        /// </summary>
        public object serialProcess = new object();
        /// <summary>
        /// One list shared by every holder and chart. The two Retrieve methods add to it,
        /// UpdateAlertTools and DeleteAlertTools replace or remove entries, and UpdateUniqueID and
        /// UpdateTriggeredTool search it. Being static, it is never part of the serialized holder,
        /// so it has to be rebuilt from alerts after a load.
        /// </summary>
        public static List<ITradeAlertNew> liTool = new List<ITradeAlertNew>();

        /// <summary>
        /// Starts with no entries and currDate at zero.
        /// </summary>
        public NewToolHolder()
        {
        }

        /// <summary>
        /// The base constructor restores the dictionary entries from info. The name "currDate" must
        /// match the one written in GetObjectData, or GetValue throws a SerializationException and
        /// the load fails.
        /// </summary>
        protected NewToolHolder(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            currDate = (long) info.GetValue("currDate", typeof(long));
        }

        public long CurrDate
        {
            get
            {
                return currDate;
            }
            set
            {
                currDate = value;
            }
        }

        /// <summary>
        /// The base call writes the dictionary entries, and currDate is added after them under the
        /// name the deserialization constructor reads back.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            info.AddValue("currDate", currDate);
        }

        /// <summary>
        /// Returns the highest number found among the hashtable's keys after removing every "L"
        /// from each key. For example, keys "L1", "L7" and "L3" give 7. The running maximum starts
        /// at 0, so keys that all parse to negative numbers still give 0. The foreach casts each
        /// key to string, so a key of another type throws InvalidCastException.
        /// </summary>
        private static int GetObjectCount(Hashtable ht)
        {
            // An empty table returns 0 before any key is parsed.
            if (ht.Values.Count == 0)
            {
                return 0;
            }
            int num = 0;
            foreach (string current in ht.Keys)
            {
                num = Math.Max(TypeCaster.ToInt32(current.Replace("L", string.Empty)), num);
            }
            return num;
        }

        /// <summary>
        /// Takes GetObjectCount of every hashtable in the holder and returns the largest. For
        /// example, two tables whose highest keys are "L3" and "L5" give 5.
        /// </summary>
        public static int GetObjectCountFromToolHolder(NewToolHolder th)
        {
            List<int> source = new List<int>();
            // The Count check is needed because Max on an empty list throws
            // InvalidOperationException; an empty holder returns 0 instead.
            if (th.Count > 0)
            {
                foreach (KeyValuePair<string, Hashtable> pair in th)
                {
                    source.Add(GetObjectCount(pair.Value));
                }
                return source.Max();
            }
            return 0;
        }

        /// <summary>
        /// Builds an interval id from the container's key. Continuous data gives the data type's
        /// numeric value, a colon and the container's BaseInterval. Raw and end-of-day data give
        /// "0:" plus the graph type, so a graph type "5" becomes "0:5". Any other data type keeps
        /// the default "0:RT".
        /// </summary>
        public static string GetIntervalDataType(GraphContainer currContainer)
        {
            string intervalDataType = "0:RT";
            switch (TypeCaster.ToGraphDataType(currContainer.GraphKey))
            {
                case GraphDataType.ContinuousData:
                    intervalDataType = string.Concat(new object[] { ((int) TypeCaster.ToGraphDataType(currContainer.GraphKey)).ToString(), ":", currContainer.dateTimeProperties.BaseInterval });
                    return intervalDataType;

                case GraphDataType.RawData:
                case GraphDataType.EndOfTheDayData:
                    intervalDataType = "0:" + currContainer.GraphKey.GraphType;
                    return intervalDataType;
            }
            return intervalDataType;
        }

        /// <summary>
        /// Same idea as the overload above, but continuous data maps the graph type to a fixed id
        /// instead of reading BaseInterval. The result then has three colon-separated parts,
        /// because each id already starts with "0:". For example, "15" becomes the numeric data
        /// type, then ":0:15min".
        /// </summary>
        public static string GetIntervalDataType(GraphKey key)
        {
            string intervalDataType = "0:RT";
            string intervalId = string.Empty;
            switch (TypeCaster.ToGraphDataType(key))
            {
                case GraphDataType.ContinuousData:
                    intervalDataType = ((int) TypeCaster.ToGraphDataType(key)).ToString();
                    // Only the listed graph types have an id. Any other value, such as "10",
                    // leaves intervalId empty and the result ends in a bare colon.
                    switch (key.GraphType)
                    {
                        case "0":
                            intervalId = "0:RT";
                            break;

                        case "1":
                            intervalId = "0:1min";
                            break;

                        case "2":
                            intervalId = "0:2min";
                            break;

                        case "3":
                            intervalId = "0:3min";
                            break;

                        case "5":
                            intervalId = "0:5min";
                            break;

                        case "15":
                            intervalId = "0:15min";
                            break;

                        case "30":
                            intervalId = "0:30min";
                            break;

                        case "60":
                            intervalId = "0:60min";
                            break;
                    }
                    intervalDataType = intervalDataType + ":" + intervalId;
                    break;

                // Raw and end-of-day data ignore the interval table and use the graph type as it
                // is, exactly as in the container overload.
                case GraphDataType.RawData:
                case GraphDataType.EndOfTheDayData:
                    intervalDataType = "0:" + key.GraphType;
                    break;
            }
            return intervalDataType;
        }

        /// <summary>
        /// Applies one server reply row. data[2] holds the tool details and data[1] the graph key.
        /// Other indices of data fill the AlertList. The tool is looked up in liTool by type and
        /// coordinates; when none matches, a new tool is built and added, so the same drawing is
        /// not added twice. The new AlertList is then attached to that tool. Any exception is
        /// reported through RaiseError and nothing is rethrown, so a bad row leaves liTool as it
        /// was at the failing step.
        /// </summary>
        public static void RetrieveToolAlerts(string reqID, string[] data, GraphContainer oGraphContainer)
        {
            try
            {
                ITradeAlertNew currentTool = null;
                // The tool details are '$'-separated. Field 0 is the tool type and field 1 is
                // passed to each new tool. The meaning of the other indices depends on the type,
                // as shown in each case below.
                string[] retData = data[2].Split(new char[] { '$' });
                // This key, parsed from data[1], is used only in the string tests inside the
                // retracement level loop. The time positions use oGraphContainer's own key
                // instead.
                GraphKey graphKey = TypeCaster.ToGraphKey(data[1]);
                ToolType tAlertType = (ToolType) EnumParser.Parse(typeof(ToolType), retData[0]);
                // The same-type tools are copied with ToList, so tools added to liTool later in
                // this call do not change the list being searched.
                List<ITradeAlertNew> source = (from tool in liTool
                    where tool.toolType == tAlertType
                    select tool).ToList<ITradeAlertNew>();
                switch (tAlertType)
                {
                    case ToolType.HorizontalLine:
                    {
                        // A horizontal line is matched on y1 alone, rounded to two decimals and
                        // compared as text. For example, 101.004 and 101.0 both round to "101" and
                        // match, while 101.006 rounds to "101.01" and does not.
                        List<HorizontalLineNew> list2 = (from line in source.OfType<HorizontalLineNew>()
                            where (Math.Round(TypeCaster.ToDouble(line.y1.ToString()), 2).ToString() == Math.Round(TypeCaster.ToDouble(retData[3]), 2).ToString()) && (line.toolType == tAlertType)
                            select line).ToList<HorizontalLineNew>();
                        if (list2.Count == 0)
                        {
                            // Field 3 is the line's price. The new line is added to liTool so
                            // later replies for the same price reuse it.
                            currentTool = TradeToolAdder.GetNewHorizontalLine(TypeCaster.ToFloat(retData[3]), retData[1], Globals.ChannelPercSelected.HorizontalLineSelected);
                            liTool.Add(currentTool);
                        }
                        else if (list2 != null)
                        {
                            // The first matching line is reused, and the alert built below is
                            // attached to it.
                            currentTool = list2.FirstOrDefault<HorizontalLineNew>();
                        }
                        break;
                    }
                    case ToolType.RetracementLine:
                    {
                        // Retracement lines must match x1 and x2 exactly as text against fields 5
                        // and 8, and y1 and y2 after rounding to two decimals against fields 7 and
                        // 10.
                        List<ReTracementLineNew> list3 = (from line in source.OfType<ReTracementLineNew>()
                            where (line.x1.ToString() == retData[5]) && (line.x2.ToString() == retData[8])
                                && (Math.Round(TypeCaster.ToDouble(line.y1.ToString()), 2).ToString() == Math.Round(TypeCaster.ToDouble(retData[7]), 2).ToString())
                                && (Math.Round(TypeCaster.ToDouble(line.y2.ToString()), 2).ToString() == Math.Round(TypeCaster.ToDouble(retData[10]), 2).ToString())
                                && (line.toolType == tAlertType)
                            select line).ToList<ReTracementLineNew>();
                        if (list3.Count == 0)
                        {
                            string str4;
                            string str6;
                            // Fields 6 and 9 are date tokens. "*" gives no date. A five-character
                            // token becomes "*" plus its slices, so "12345" gives "*1/23/45". Any
                            // other token is cut from its first six characters, so "123456" gives
                            // "12/34/56". A token shorter than six characters that is not five
                            // long makes Substring throw ArgumentOutOfRangeException, which the
                            // catch reports.
                            if (retData[6] != "*")
                            {
                                if (retData[6].Length == 5)
                                {
                                    str4 = "*" + retData[6].Substring(0, 1) + "/" + retData[6].Substring(1, 2) + "/" + retData[6].Substring(3, 2);
                                }
                                else
                                {
                                    str4 = retData[6].Substring(0, 2) + "/" + retData[6].Substring(2, 2) + "/" + retData[6].Substring(4, 2);
                                }
                            }
                            else
                            {
                                str4 = "";
                            }
                            if (retData[9] != "*")
                            {
                                if (retData[9].Length == 5)
                                {
                                    str6 = "*" + retData[9].Substring(0, 1) + "/" + retData[9].Substring(1, 2) + "/" + retData[9].Substring(3, 2);
                                }
                                else
                                {
                                    str6 = retData[9].Substring(0, 2) + "/" + retData[9].Substring(2, 2) + "/" + retData[9].Substring(4, 2);
                                }
                            }
                            else
                            {
                                str6 = "";
                            }
                            // The stored x values of the new line come from GetLineShortestTime
                            // with the parsed x field and its date text. The raw x fields and date
                            // texts are also passed to the constructor unchanged.
                            int num16 = oGraphContainer.GetLineShortestTime(EnumParser.ParseInt32(retData[5]), str4);
                            int num36 = oGraphContainer.GetLineShortestTime(EnumParser.ParseInt32(retData[8]), str6);
                            ReTracementLineNew alert2 = new ReTracementLineNew(num16, TypeCaster.ToFloat(retData[7]), num36, TypeCaster.ToFloat(retData[10]), Globals.ChannelPercSelected.PriceRetracementLineSelected, retData[1], Globals.ChannelPercSelected.PriceRetracementLineSelectedDefault, Globals.ChannelPercSelected.PriceRetracementExtended, Globals.ChannelPercSelected.TimeRetracementLineSelected, Globals.ChannelPercSelected.TimeRetracementExtended, true, Globals.ChannelPercSelected.TimeRetracementLineVisible, Globals.ChannelPercSelected.TimeRetracementLineSelectedDefault, retData[5], retData[8], str4, str6);
                            currentTool = alert2;
                            // Maps each retracement percentage to its price text; it becomes the
                            // line's hRTLinePrices.
                            Dictionary<float, string> dictionary = new Dictionary<float, string>();
                            float startPosition;
                            float endPosition;
                            // The chart's own data type decides whether the date text is used:
                            // continuous charts pass an empty date. These positions are used only
                            // to choose which end the levels are measured from.
                            if (TypeCaster.ToGraphDataType(oGraphContainer.GraphKey) != GraphDataType.ContinuousData)
                            {
                                startPosition = oGraphContainer.GetTimePosition(TypeCaster.ToInt32(retData[5]), str4);
                                endPosition = oGraphContainer.GetTimePosition(TypeCaster.ToInt32(retData[8]), str6);
                            }
                            else
                            {
                                startPosition = oGraphContainer.GetTimePosition(TypeCaster.ToInt32(retData[5]), "");
                                endPosition = oGraphContainer.GetTimePosition(TypeCaster.ToInt32(retData[8]), "");
                            }
                            // num17 is the price range between the two ends, taken from fields 7
                            // and 10 as an absolute difference.
                            float num17 = Math.Abs((float) TypeCaster.ToDouble(retData[7]) - (float) TypeCaster.ToDouble(retData[10]));
                            // For each percentage, the offset is range × percent / 100. When the
                            // start comes before the end, it is measured from the field 10 price,
                            // otherwise from the field 7 price, moving toward the other end.
                            // Example with field 7 = 100 and field 10 = 120 and 25%: the offset is
                            // 5, giving 115 from the end or 105 from the start. The text uses
                            // "0.##", so 115 prints as "115" and 104.567 as "104.57".
                            foreach (float num18 in Globals.ChannelPercSelected.TimeRetracementLineSelected)
                            {
                                float num19 = num17 * num18 / 100f;
                                if (startPosition < endPosition)
                                {
                                    if (TypeCaster.ToDouble(retData[7]) < TypeCaster.ToDouble(retData[10]))
                                    {
                                        num19 = (float) TypeCaster.ToDouble(retData[10]) - num19;
                                    }
                                    else
                                    {
                                        num19 = (float) TypeCaster.ToDouble(retData[10]) + num19;
                                    }
                                }
                                else if (TypeCaster.ToDouble(retData[7]) < TypeCaster.ToDouble(retData[10]))
                                {
                                    num19 = (float) TypeCaster.ToDouble(retData[7]) + num19;
                                }
                                else
                                {
                                    num19 = (float) TypeCaster.ToDouble(retData[7]) - num19;
                                }
                                if (TypeCaster.ToString(graphKey).Equals("34565"))
                                {
                                    if (TypeCaster.ToString(graphKey).Equals("EQ"))
                                    {
                                        dictionary.Add(num18, num19.ToString("0.##"));
                                        continue;
                                    }
                                }
                                // Levels are added with Add, so a percentage listed twice in
                                // TimeRetracementLineSelected throws ArgumentException and the
                                // catch drops the rest of this reply, including the alert.
                                dictionary.Add(num18, num19.ToString("0.##"));
                            }
                            // Field 4 is a percentage and field 3 a price text taken as given. A
                            // percentage that was computed has its text replaced; otherwise it is
                            // added as an extra level. For example, field 4 "50" with field 3
                            // "110.2" overwrites the computed 50% text.
                            if (dictionary.ContainsKey((float) TypeCaster.ToDouble(retData[4])))
                            {
                                dictionary[(float) TypeCaster.ToDouble(retData[4])] = retData[3];
                            }
                            else
                            {
                                dictionary.Add((float) TypeCaster.ToDouble(retData[4]), retData[3]);
                            }
                            alert2.hRTLinePrices = dictionary;
                            // Only a newly built line is added; a matched line keeps its existing
                            // level prices.
                            liTool.Add(alert2);
                        }
                        else if (source != null)
                        {
                            currentTool = list3.FirstOrDefault<ReTracementLineNew>();
                        }
                        break;
                    }
                    case ToolType.FibonacciExtensionLine:
                    {
                        // Fibonacci extensions match x1 and x2 against fields 4 and 7 and y1 and
                        // y2 against fields 6 and 9, all as exact text with no rounding. So a
                        // stored 101.5 prints as "101.5" and does not match a field written as
                        // "101.50".
                        List<FibonacciExtensionLineNew> list4 = (from line in source.OfType<FibonacciExtensionLineNew>()
                            where (line.x1.ToString() == retData[4]) && (line.x2.ToString() == retData[7])
                                && (line.y1.ToString() == retData[6]) && (line.y2.ToString() == retData[9])
                                && (line.toolType == tAlertType)
                            select line).ToList<FibonacciExtensionLineNew>();
                        if (list4.Count == 0)
                        {
                            string str8;
                            string str10;
                            string str11;
                            // Fields 5, 8 and 11 are date tokens for the three points, converted
                            // with the same "*", five-character and six-character rules as above.
                            if (retData[5] != "*")
                            {
                                if (retData[5].Length == 5)
                                {
                                    str8 = "*" + retData[5].Substring(0, 1) + "/" + retData[5].Substring(1, 2) + "/" + retData[5].Substring(3, 2);
                                }
                                else
                                {
                                    str8 = retData[5].Substring(0, 2) + "/" + retData[5].Substring(2, 2) + "/" + retData[5].Substring(4, 2);
                                }
                            }
                            else
                            {
                                str8 = "";
                            }
                            if (retData[8] != "*")
                            {
                                if (retData[8].Length == 5)
                                {
                                    str10 = "*" + retData[8].Substring(0, 1) + "/" + retData[8].Substring(1, 2) + "/" + retData[8].Substring(3, 2);
                                }
                                else
                                {
                                    str10 = retData[8].Substring(0, 2) + "/" + retData[8].Substring(2, 2) + "/" + retData[8].Substring(4, 2);
                                }
                            }
                            else
                            {
                                str10 = "";
                            }
                            if (retData[11] != "*")
                            {
                                if (retData[11].Length == 5)
                                {
                                    str11 = "*" + retData[11].Substring(0, 1) + "/" + retData[11].Substring(1, 2) + "/" + retData[11].Substring(3, 2);
                                }
                                else
                                {
                                    str11 = retData[11].Substring(0, 2) + "/" + retData[11].Substring(2, 2) + "/" + retData[11].Substring(4, 2);
                                }
                            }
                            else
                            {
                                str11 = "";
                            }
                            if (data[1].Split(new char[] { '$' })[2] != "PIP")
                            {
                                oGraphContainer.GetTimePosition(TypeCaster.ToInt32(retData[4]), str8);
                                oGraphContainer.GetTimePosition(TypeCaster.ToInt32(retData[7]), str10);
                            }
                            else
                            {
                                oGraphContainer.GetTimePosition(EnumParser.ParseInt32(retData[4]), "");
                                oGraphContainer.GetTimePosition(EnumParser.ParseInt32(retData[7]), "");
                            }
                            // The third point comes from fields 10 and 11, the first from fields 4
                            // and 5 and the second from fields 7 and 8. Each one goes through
                            // GetLineShortestTime, and the results become the tool's stored times.
                            int num31 = oGraphContainer.GetLineShortestTime(EnumParser.ParseInt32(retData[10]), str11);
                            int num30 = oGraphContainer.GetLineShortestTime(EnumParser.ParseInt32(retData[4]), str8);
                            int num42 = oGraphContainer.GetLineShortestTime(EnumParser.ParseInt32(retData[7]), str10);
                            // Field 3 is passed as an extra price next to the two end prices from
                            // fields 6 and 9. The raw x fields, field 10 and the date texts are
                            // kept as given.
                            currentTool = new FibonacciExtensionLineNew(num30, TypeCaster.ToFloat(retData[6]), num42, TypeCaster.ToFloat(retData[9]), TypeCaster.ToFloat(retData[3]), num31, Globals.ChannelPercSelected.FibonacciExtensionSelected, retData[1], Globals.ChannelPercSelected.FibonacciExtensionSelectedDefault, Globals.ChannelPercSelected.FibonacciExtensionLeftExtended, Globals.ChannelPercSelected.FibonacciExtensionRightExtended, Globals.ChannelPercSelected.FibonacciExtensionReversed, true, Globals.ChannelPercSelected.FibonacciExtensionPriceVisible, Globals.ChannelPercSelected.FibonacciExtensionLevelVisible, retData[4], retData[7], str8, str10, retData[10], str11);
                            liTool.Add(currentTool);
                        }
                        else if (source != null)
                        {
                            currentTool = list4.FirstOrDefault<FibonacciExtensionLineNew>();
                        }
                        break;
                    }
                    case ToolType.TTTrendLine:
                    {
                        // Trend lines match x1 and x2 against fields 3 and 6 exactly as text, and
                        // y1 and y2 against fields 5 and 8 after rounding to two decimals.
                        List<TTTrendLineNew> list5 = (from line in source.OfType<TTTrendLineNew>()
                            where (line.x1.ToString() == retData[3]) && (line.x2.ToString() == retData[6])
                                && (Math.Round(TypeCaster.ToDouble(line.y1.ToString()), 2).ToString() == Math.Round(TypeCaster.ToDouble(retData[5]), 2).ToString())
                                && (Math.Round(TypeCaster.ToDouble(line.y2.ToString()), 2).ToString() == Math.Round(TypeCaster.ToDouble(retData[8]), 2).ToString())
                                && (line.toolType == tAlertType)
                            select line).ToList<TTTrendLineNew>();
                        if (list5.Count == 0)
                        {
                            string str12;
                            string str13;
                            // Fields 4 and 7 are the date tokens for the two ends and follow the
                            // same conversion rules.
                            if (TypeCaster.ToString(retData[4]) != "*")
                            {
                                if (retData[4].Length == 5)
                                {
                                    str12 = "*" + retData[4].Substring(0, 1) + "/" + retData[4].Substring(1, 2) + "/" + retData[4].Substring(3, 2);
                                }
                                else
                                {
                                    str12 = retData[4].Substring(0, 2) + "/" + retData[4].Substring(2, 2) + "/" + retData[4].Substring(4, 2);
                                }
                            }
                            else
                            {
                                str12 = string.Empty;
                            }
                            if (TypeCaster.ToString(retData[7]) != "*")
                            {
                                if (retData[7].Length == 5)
                                {
                                    str13 = "*" + retData[7].Substring(0, 1) + "/" + retData[7].Substring(1, 2) + "/" + retData[7].Substring(3, 2);
                                }
                                else
                                {
                                    str13 = retData[7].Substring(0, 2) + "/" + retData[7].Substring(2, 2) + "/" + retData[7].Substring(4, 2);
                                }
                            }
                            else
                            {
                                str13 = string.Empty;
                            }
                            // The third '$' field of data[1] decides the parsing. Unless it is
                            // "PIP", x values go through TypeCaster.ToInt32 and the date text is
                            // used; when it is "PIP", EnumParser.ParseInt32 is used with no date.
                            // A key with fewer than three fields throws IndexOutOfRangeException,
                            // which the catch reports.
                            string[] strArray3 = data[1].Split(new char[] { '$' });
                            float num38;
                            float num44;
                            if (strArray3[2] != "PIP")
                            {
                                num38 = oGraphContainer.GetTimePosition(TypeCaster.ToInt32(retData[3]), str12);
                                num44 = oGraphContainer.GetTimePosition(TypeCaster.ToInt32(retData[6]), str13);
                            }
                            else
                            {
                                num38 = oGraphContainer.GetTimePosition(EnumParser.ParseInt32(retData[3]), "");
                                num44 = oGraphContainer.GetTimePosition(EnumParser.ParseInt32(retData[6]), "");
                            }
                            // The float positions are cast to int, which truncates toward zero, so
                            // 12.7 becomes 12 before GetEOD turns it into the border stored on the
                            // line.
                            int border = oGraphContainer.GetEOD((int) num38);
                            int endBorder = oGraphContainer.GetEOD((int) num44);
                            bool flag = false;
                            bool flag2 = false;
                            // Fields 9 and 10 each set one constructor flag when they equal "PIP";
                            // any other text leaves the flag false.
                            if (retData[9] == "PIP")
                            {
                                flag = true;
                            }
                            if (retData[10] == "PIP")
                            {
                                flag2 = true;
                            }
                            // The literal true is the only argument that differs from the
                            // FibonacciRetracement branch, which builds the same class with false.
                            currentTool = new TTTrendLineNew(border, TypeCaster.ToFloat(retData[5]), endBorder, TypeCaster.ToFloat(retData[8]), true, retData[1], flag, flag2, Globals.TTTrendlineSelected, retData[3], retData[6], str12, str13, Globals.TTTrendlineSelectedTick, Globals.TrendType);
                            liTool.Add(currentTool);
                        }
                        else if (source != null)
                        {
                            currentTool = list5.FirstOrDefault<TTTrendLineNew>();
                        }
                        break;
                    }
                    case ToolType.FibonacciRetracement:
                    {
                        // Fibonacci retracements are stored as TTTrendLineNew and read the same
                        // fields as trend lines. The toolType filter means a reused line must
                        // carry the FibonacciRetracement type, so it never matches a plain trend
                        // line at the same coordinates.
                        List<TTTrendLineNew> list6 = (from line in source.OfType<TTTrendLineNew>()
                            where (line.x1.ToString() == retData[3]) && (line.x2.ToString() == retData[6])
                                && (Math.Round(TypeCaster.ToDouble(line.y1.ToString()), 2).ToString() == Math.Round(TypeCaster.ToDouble(retData[5]), 2).ToString())
                                && (Math.Round(TypeCaster.ToDouble(line.y2.ToString()), 2).ToString() == Math.Round(TypeCaster.ToDouble(retData[8]), 2).ToString())
                                && (line.toolType == tAlertType)
                            select line).ToList<TTTrendLineNew>();
                        if (list6.Count == 0)
                        {
                            string str14;
                            string str15;
                            if (TypeCaster.ToString(retData[4]) != "*")
                            {
                                if (retData[4].Length == 5)
                                {
                                    str14 = "*" + retData[4].Substring(0, 1) + "/" + retData[4].Substring(1, 2) + "/" + retData[4].Substring(3, 2);
                                }
                                else
                                {
                                    str14 = retData[4].Substring(0, 2) + "/" + retData[4].Substring(2, 2) + "/" + retData[4].Substring(4, 2);
                                }
                            }
                            else
                            {
                                str14 = string.Empty;
                            }
                            if (TypeCaster.ToString(retData[7]) != "*")
                            {
                                if (retData[7].Length == 5)
                                {
                                    str15 = "*" + retData[7].Substring(0, 1) + "/" + retData[7].Substring(1, 2) + "/" + retData[7].Substring(3, 2);
                                }
                                else
                                {
                                    str15 = retData[7].Substring(0, 2) + "/" + retData[7].Substring(2, 2) + "/" + retData[7].Substring(4, 2);
                                }
                            }
                            else
                            {
                                str15 = string.Empty;
                            }
                            string[] strArray5 = data[1].Split(new char[] { '$' });
                            float num47;
                            float num55;
                            if (strArray5[2] != "PIP")
                            {
                                num47 = oGraphContainer.GetTimePosition(TypeCaster.ToInt32(retData[3]), str14);
                                num55 = oGraphContainer.GetTimePosition(TypeCaster.ToInt32(retData[6]), str15);
                            }
                            else
                            {
                                num47 = oGraphContainer.GetTimePosition(EnumParser.ParseInt32(retData[3]), "");
                                num55 = oGraphContainer.GetTimePosition(EnumParser.ParseInt32(retData[6]), "");
                            }
                            int num57 = oGraphContainer.GetEOD((int) num47);
                            int num59 = oGraphContainer.GetEOD((int) num55);
                            bool flag3 = false;
                            bool flag4 = false;
                            if (retData[9] == "PIP")
                            {
                                flag3 = true;
                            }
                            if (retData[10] == "PIP")
                            {
                                flag4 = true;
                            }
                            // Same construction as the trend-line branch except for false in the
                            // fifth argument.
                            currentTool = new TTTrendLineNew(num57, TypeCaster.ToFloat(retData[5]), num59, TypeCaster.ToFloat(retData[8]), false, retData[1], flag3, flag4, Globals.TTTrendlineSelected, retData[3], retData[6], str14, str15, Globals.TTTrendlineSelectedTick, Globals.TrendType);
                            liTool.Add(currentTool);
                        }
                        else if (source != null)
                        {
                            currentTool = list6.FirstOrDefault<TTTrendLineNew>();
                        }
                        break;
                    }
                }
                // The alert comes from the fixed fields of the reply. data[0] is the request id
                // and reqID the unique id. data[3] is parsed as the tool id and also cast to
                // PriceCondition for its name. data[4] is cast to ToolsCondition and also stored
                // as a number. data[5] is stored both as a decimal and as raw text.
                AlertList list8 = new AlertList();
                list8.SetAlertTriggered(false);
                list8.SetRequestId(data[0]);
                list8.SetUniqueId(reqID);
                list8.SetToolID(EnumParser.ParseInt32(data[3]));
                list8.SetTriggering(TypeCaster.ToDecimal(TypeCaster.ToString(data[5])));
                list8.SetCondition(TypeCaster.ToString((Enum) (ToolsCondition) EnumParser.ParseInt32(data[4])));
                list8.SetPriceCondition(TypeCaster.ToString((Enum) (PriceCondition) EnumParser.ParseInt32(data[3])));
                list8.SetTriggeringFrom(TypeCaster.ToString(data[5]));
                list8.SetPriceCondType(EnumParser.ParseInt32(data[4]));
                // Toggle "1" and tool type "0" are fixed for every retrieved alert. UpdateUniqueID
                // later replaces the tool type.
                int number = 1;
                list8.SetToggleTool(number.ToString());
                list8.SetToolType("0");
                list8.SetIsModified(TypeCaster.ToString(data[15]));
                list8.SetIsDeleted(TypeCaster.ToString(data[16]));
                // data[17] is parsed by Convert.ToDateTime under the current culture and stored as
                // day-month-year with a 12-hour clock and AM/PM designator, so a time of 14:05:09
                // is stored as "02:05:09 PM". The colons are escaped to appear as literal text.
                DateTime modifiedTime = Convert.ToDateTime(TypeCaster.ToString(data[17]));
                list8.SetModifiedTime(modifiedTime.ToString(@"dd-MM-yyyy hh\:mm\:ss tt"));
                list8.SetPrimaryKey(TypeCaster.ToString(data[1]));
                list8.SetSecondaryKey(TypeCaster.ToString(data[2]));
                // The first '$' field of data[2] is compared with RetracementLine's integer value
                // as text, so this test only works when the tool type is sent as a number. Only
                // retracements get a trigger price, read from field 4.
                string str20 = TypeCaster.ToString(data[2]).Split(new char[] { '$' })[0];
                number = Convert.ToInt32(ToolType.RetracementLine);
                if (str20 == number.ToString())
                {
                    list8.SetTriggerPrice((float) TypeCaster.ToDouble(TypeCaster.ToString(data[2].Split(new char[] { '$' })[4])));
                }
                // The same numeric test, widened to horizontal lines, decides whether field 3 of
                // data[2] is stored as XValue2.
                string str21 = TypeCaster.ToString(data[2]).Split(new char[] { '$' })[0];
                number = Convert.ToInt32(ToolType.RetracementLine);
                bool hasXValue2 = str21 == number.ToString();
                if (!hasXValue2)
                {
                    string str22 = TypeCaster.ToString(data[2]).Split(new char[] { '$' })[0];
                    number = Convert.ToInt32(ToolType.HorizontalLine);
                    hasXValue2 = str22 == number.ToString();
                }
                if (hasXValue2)
                {
                    list8.SetXValue2(TypeCaster.ToString(data[2].Split(new char[] { '$' })[3]));
                }
                // Empty fields leave triggered date and price unset instead of failing to parse;
                // data[14] is parsed under the current culture.
                if (data[14].Length != 0)
                {
                    list8.SetTriggeredDateTime(new DateTime?(Convert.ToDateTime(data[14], DateTimeFormatInfo.CurrentInfo)));
                }
                if (data[13].Length != 0)
                {
                    list8.SetTriggeredPrice(new decimal?(TypeCaster.ToDecimal(data[13])));
                }
                // When the tool type is none of the five handled cases, currentTool is still null
                // here. The call then throws NullReferenceException, which the catch reports, and
                // no alert is attached.
                currentTool.SetAlertList(list8);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseError(null, exception.ToString());
            }
        }

        /// <summary>
        /// Rebuilds tools for one chart from the saved alert records. It keeps records whose
        /// RequestId starts with this chart's key and symbol and that carry tool data. Each kept
        /// record is matched to a listed tool or turned into a new one with the same coordinate
        /// rules as RetrieveToolAlerts. The saved record itself is attached rather than a copy
        /// built from its fields.
        /// </summary>
        public static void RetrieveSerilaizedAlerts(GraphKey graphKey, GraphContainer oGraphContainer)
        {
            List<AlertList> list = new List<AlertList>();
            ITradeAlertNew currentTool = null;
            try
            {
                // The first two '$' fields of RequestId must equal the key's string form and its
                // symbol. A RequestId with fewer fields throws when ToList runs the query, which
                // the catch reports, and no record is processed.
                list = (from ser in AlertList.SerializedAlerts
                    where (ser.RequestId.Split(new char[] { '$' })[0] == TypeCaster.ToString(graphKey)) && (ser.RequestId.Split(new char[] { '$' })[1] == graphKey.Symbol)
                    select ser).ToList<AlertList>();
                // Records with empty tool data are dropped first, since ToolDetails is parsed for
                // a tool type and coordinates below.
                list.RemoveAll(HasNoToolData);
                // The try wraps the whole loop, so an exception in one record stops every record
                // after it, while tools already added to liTool stay.
                foreach (AlertList list2 in list)
                {
                    // ToolDetails uses the same '$' layout as data[2] in RetrieveToolAlerts, with
                    // the same field positions for each tool type.
                    string[] strArray = list2.ToolDetails.Split(new char[] { '$' });
                    ToolType tAlertType = (ToolType) EnumParser.Parse(typeof(ToolType), strArray[0]);
                    List<ITradeAlertNew> source = (from tool in liTool
                        where tool.toolType == tAlertType
                        select tool).ToList<ITradeAlertNew>();
                    switch (tAlertType)
                    {
                        case ToolType.HorizontalLine:
                        {
                            // As in RetrieveToolAlerts, a horizontal line matches on y1 rounded to
                            // two decimals, and field 3 is the price.
                            List<HorizontalLineNew> list3 = (from line in source.OfType<HorizontalLineNew>()
                                where (Math.Round(TypeCaster.ToDouble(line.y1.ToString()), 2).ToString() == Math.Round(TypeCaster.ToDouble(strArray[3]), 2).ToString()) && (line.toolType == tAlertType)
                                select line).ToList<HorizontalLineNew>();
                            if (list3.Count == 0)
                            {
                                currentTool = TradeToolAdder.GetNewHorizontalLine(TypeCaster.ToFloat(strArray[3]), strArray[1], Globals.ChannelPercSelected.HorizontalLineSelected);
                                liTool.Add(currentTool);
                            }
                            else if (list3 != null)
                            {
                                currentTool = list3.FirstOrDefault<HorizontalLineNew>();
                            }
                            break;
                        }
                        case ToolType.RetracementLine:
                        {
                            // The retracement match uses the same fields and rounding as in
                            // RetrieveToolAlerts.
                            List<ReTracementLineNew> list4 = (from line in source.OfType<ReTracementLineNew>()
                                where (line.x1.ToString() == strArray[5]) && (line.x2.ToString() == strArray[8])
                                    && (Math.Round(TypeCaster.ToDouble(line.y1.ToString()), 2).ToString() == Math.Round(TypeCaster.ToDouble(strArray[7]), 2).ToString())
                                    && (Math.Round(TypeCaster.ToDouble(line.y2.ToString()), 2).ToString() == Math.Round(TypeCaster.ToDouble(strArray[10]), 2).ToString())
                                    && (line.toolType == tAlertType)
                                select line).ToList<ReTracementLineNew>();
                            if (list4.Count == 0)
                            {
                                string str4;
                                string str6;
                                // Here an empty token also gives no date, on top of "*", so an
                                // empty field does not reach Substring.
                                if (strArray[6] != "*")
                                {
                                    if (TypeCaster.ToString(strArray[6]).Length != 0)
                                    {
                                        if (strArray[6].Length == 5)
                                        {
                                            str4 = "*" + strArray[6].Substring(0, 1) + "/" + strArray[6].Substring(1, 2) + "/" + strArray[6].Substring(3, 2);
                                        }
                                        else
                                        {
                                            str4 = strArray[6].Substring(0, 2) + "/" + strArray[6].Substring(2, 2) + "/" + strArray[6].Substring(4, 2);
                                        }
                                    }
                                    else
                                    {
                                        str4 = "";
                                    }
                                }
                                else
                                {
                                    str4 = "";
                                }
                                if (strArray[9] != "*")
                                {
                                    if (TypeCaster.ToString(strArray[9]).Length != 0)
                                    {
                                        if (strArray[9].Length == 5)
                                        {
                                            str6 = "*" + strArray[9].Substring(0, 1) + "/" + strArray[9].Substring(1, 2) + "/" + strArray[9].Substring(3, 2);
                                        }
                                        else
                                        {
                                            str6 = strArray[9].Substring(0, 2) + "/" + strArray[9].Substring(2, 2) + "/" + strArray[9].Substring(4, 2);
                                        }
                                    }
                                    else
                                    {
                                        str6 = "";
                                    }
                                }
                                else
                                {
                                    str6 = "";
                                }
                                int num16 = oGraphContainer.GetLineShortestTime(EnumParser.ParseInt32(strArray[5]), str4);
                                int num36 = oGraphContainer.GetLineShortestTime(EnumParser.ParseInt32(strArray[8]), str6);
                                ReTracementLineNew alert2 = new ReTracementLineNew(num16, TypeCaster.ToFloat(strArray[7]), num36, TypeCaster.ToFloat(strArray[10]), Globals.ChannelPercSelected.PriceRetracementLineSelected, strArray[1], Globals.ChannelPercSelected.PriceRetracementLineSelectedDefault, Globals.ChannelPercSelected.PriceRetracementExtended, Globals.ChannelPercSelected.TimeRetracementLineSelected, Globals.ChannelPercSelected.TimeRetracementExtended, true, Globals.ChannelPercSelected.TimeRetracementLineVisible, Globals.ChannelPercSelected.TimeRetracementLineSelectedDefault, strArray[5], strArray[8], str4, str6);
                                currentTool = alert2;
                                Dictionary<float, string> dictionary = new Dictionary<float, string>();
                                float startPosition;
                                float endPosition;
                                if (TypeCaster.ToGraphDataType(oGraphContainer.GraphKey) != GraphDataType.ContinuousData)
                                {
                                    startPosition = oGraphContainer.GetTimePosition(TypeCaster.ToInt32(strArray[5]), str4);
                                    endPosition = oGraphContainer.GetTimePosition(TypeCaster.ToInt32(strArray[8]), str6);
                                }
                                else
                                {
                                    startPosition = oGraphContainer.GetTimePosition(TypeCaster.ToInt32(strArray[5]), "");
                                    endPosition = oGraphContainer.GetTimePosition(TypeCaster.ToInt32(strArray[8]), "");
                                }
                                float num17 = Math.Abs((float) TypeCaster.ToDouble(strArray[7]) - (float) TypeCaster.ToDouble(strArray[10]));
                                // Levels are computed exactly as in RetrieveToolAlerts: a
                                // percentage of the price range measured from one end, chosen by
                                // which time position comes first, and formatted with "0.##". A
                                // duplicate percentage throws in Add.
                                foreach (float num18 in Globals.ChannelPercSelected.TimeRetracementLineSelected)
                                {
                                    float num19 = num17 * num18 / 100f;
                                    if (startPosition < endPosition)
                                    {
                                        if (TypeCaster.ToDouble(strArray[7]) < TypeCaster.ToDouble(strArray[10]))
                                        {
                                            num19 = (float) TypeCaster.ToDouble(strArray[10]) - num19;
                                        }
                                        else
                                        {
                                            num19 = (float) TypeCaster.ToDouble(strArray[10]) + num19;
                                        }
                                    }
                                    else if (TypeCaster.ToDouble(strArray[7]) < TypeCaster.ToDouble(strArray[10]))
                                    {
                                        num19 = (float) TypeCaster.ToDouble(strArray[7]) + num19;
                                    }
                                    else
                                    {
                                        num19 = (float) TypeCaster.ToDouble(strArray[7]) - num19;
                                    }
                                    if (TypeCaster.ToString(graphKey).Equals("34565"))
                                    {
                                        if (TypeCaster.ToString(graphKey).Equals("EQ"))
                                        {
                                            dictionary.Add(num18, num19.ToString("0.##"));
                                            continue;
                                        }
                                    }
                                    dictionary.Add(num18, num19.ToString("0.##"));
                                }
                                // The saved percentage in field 4 overrides or adds its price text
                                // from field 3, as in the reply path.
                                if (dictionary.ContainsKey((float) TypeCaster.ToDouble(strArray[4])))
                                {
                                    dictionary[(float) TypeCaster.ToDouble(strArray[4])] = strArray[3];
                                }
                                else
                                {
                                    dictionary.Add((float) TypeCaster.ToDouble(strArray[4]), strArray[3]);
                                }
                                alert2.hRTLinePrices = dictionary;
                                liTool.Add(alert2);
                            }
                            else if (source != null)
                            {
                                currentTool = list4.FirstOrDefault<ReTracementLineNew>();
                            }
                            break;
                        }
                        case ToolType.FibonacciExtensionLine:
                        {
                            // The Fibonacci extension match uses exact text on all four
                            // coordinates, as in RetrieveToolAlerts.
                            List<FibonacciExtensionLineNew> list6 = (from line in source.OfType<FibonacciExtensionLineNew>()
                                where (line.x1.ToString() == strArray[4]) && (line.x2.ToString() == strArray[7])
                                    && (line.y1.ToString() == strArray[6]) && (line.y2.ToString() == strArray[9])
                                    && (line.toolType == tAlertType)
                                select line).ToList<FibonacciExtensionLineNew>();
                            if (list6.Count == 0)
                            {
                                // GetDateText gives the same result as the inline conversions
                                // above, including an empty date for "*" or an empty token.
                                string str8 = GetDateText(strArray[5]);
                                string str10 = GetDateText(strArray[8]);
                                string str11 = GetDateText(strArray[11]);
                                int num31 = oGraphContainer.GetLineShortestTime(EnumParser.ParseInt32(strArray[10]), str11);
                                int num30 = oGraphContainer.GetLineShortestTime(EnumParser.ParseInt32(strArray[4]), str8);
                                int num42 = oGraphContainer.GetLineShortestTime(EnumParser.ParseInt32(strArray[7]), str10);
                                currentTool = new FibonacciExtensionLineNew(num30, TypeCaster.ToFloat(strArray[6]), num42, TypeCaster.ToFloat(strArray[9]), TypeCaster.ToFloat(strArray[3]), num31, Globals.ChannelPercSelected.FibonacciExtensionSelected, strArray[1], Globals.ChannelPercSelected.FibonacciExtensionSelectedDefault, Globals.ChannelPercSelected.FibonacciExtensionLeftExtended, Globals.ChannelPercSelected.FibonacciExtensionRightExtended, Globals.ChannelPercSelected.FibonacciExtensionReversed, true, Globals.ChannelPercSelected.FibonacciExtensionPriceVisible, Globals.ChannelPercSelected.FibonacciExtensionLevelVisible, strArray[4], strArray[7], str8, str10, strArray[10], str11);
                                liTool.Add(currentTool);
                            }
                            else if (source != null)
                            {
                                currentTool = list6.FirstOrDefault<FibonacciExtensionLineNew>();
                            }
                            break;
                        }
                        case ToolType.TTTrendLine:
                        {
                            // The trend-line match uses x exactly and y rounded to two decimals,
                            // against fields 3, 6, 5 and 8.
                            List<TTTrendLineNew> list5 = (from line in source.OfType<TTTrendLineNew>()
                                where (line.x1.ToString() == strArray[3]) && (line.x2.ToString() == strArray[6])
                                    && (Math.Round(TypeCaster.ToDouble(line.y1.ToString()), 2).ToString() == Math.Round(TypeCaster.ToDouble(strArray[5]), 2).ToString())
                                    && (Math.Round(TypeCaster.ToDouble(line.y2.ToString()), 2).ToString() == Math.Round(TypeCaster.ToDouble(strArray[8]), 2).ToString())
                                    && (line.toolType == tAlertType)
                                select line).ToList<TTTrendLineNew>();
                            if (list5.Count == 0)
                            {
                                string str8;
                                string str10;
                                // Both "*" and an empty token give no date here; the nested checks
                                // keep empty fields away from Substring.
                                if (TypeCaster.ToString(strArray[4]) != "*")
                                {
                                    if (TypeCaster.ToString(strArray[4]).Length != 0)
                                    {
                                        if (strArray[4].Length == 5)
                                        {
                                            str8 = "*" + strArray[4].Substring(0, 1) + "/" + strArray[4].Substring(1, 2) + "/" + strArray[4].Substring(3, 2);
                                        }
                                        else
                                        {
                                            str8 = strArray[4].Substring(0, 2) + "/" + strArray[4].Substring(2, 2) + "/" + strArray[4].Substring(4, 2);
                                        }
                                    }
                                    else
                                    {
                                        str8 = string.Empty;
                                    }
                                }
                                else
                                {
                                    str8 = string.Empty;
                                }
                                if (TypeCaster.ToString(strArray[7]) != "*")
                                {
                                    if (TypeCaster.ToString(strArray[7]).Length != 0)
                                    {
                                        if (strArray[7].Length == 5)
                                        {
                                            str10 = "*" + strArray[7].Substring(0, 1) + "/" + strArray[7].Substring(1, 2) + "/" + strArray[7].Substring(3, 2);
                                        }
                                        else
                                        {
                                            str10 = strArray[7].Substring(0, 2) + "/" + strArray[7].Substring(2, 2) + "/" + strArray[7].Substring(4, 2);
                                        }
                                    }
                                    else
                                    {
                                        str10 = string.Empty;
                                    }
                                }
                                else
                                {
                                    str10 = string.Empty;
                                }
                                // The "PIP" test reads the third '$' field of the saved RequestId,
                                // where the reply path reads it from data[1].
                                string[] strArray3 = list2.RequestId.Split(new char[] { '$' });
                                float num31;
                                float num37;
                                if (strArray3[2] != "PIP")
                                {
                                    num31 = oGraphContainer.GetTimePosition(TypeCaster.ToInt32(strArray[3]), str8);
                                    num37 = oGraphContainer.GetTimePosition(TypeCaster.ToInt32(strArray[6]), str10);
                                }
                                else
                                {
                                    num31 = oGraphContainer.GetTimePosition(EnumParser.ParseInt32(strArray[3]), "");
                                    num37 = oGraphContainer.GetTimePosition(EnumParser.ParseInt32(strArray[6]), "");
                                }
                                // Positions are truncated to int and passed through GetEOD, as in
                                // the reply path.
                                int num46 = oGraphContainer.GetEOD((int) num31);
                                int num52 = oGraphContainer.GetEOD((int) num37);
                                bool flag3 = false;
                                bool flag4 = false;
                                if (strArray[9] == "PIP")
                                {
                                    flag3 = true;
                                }
                                if (strArray[10] == "PIP")
                                {
                                    flag4 = true;
                                }
                                currentTool = new TTTrendLineNew(num46, TypeCaster.ToFloat(strArray[5]), num52, TypeCaster.ToFloat(strArray[8]), true, strArray[1], flag3, flag4, Globals.TTTrendlineSelected, strArray[3], strArray[6], str8, str10, Globals.TTTrendlineSelectedTick, Globals.TrendType);
                                liTool.Add(currentTool);
                            }
                            else if (source != null)
                            {
                                currentTool = list5.FirstOrDefault<TTTrendLineNew>();
                            }
                            break;
                        }
                        case ToolType.FibonacciRetracement:
                        {
                            // Fibonacci retracements again use TTTrendLineNew and trend-line field
                            // positions, restricted by the toolType filter.
                            List<TTTrendLineNew> list7 = (from line in source.OfType<TTTrendLineNew>()
                                where (line.x1.ToString() == strArray[3]) && (line.x2.ToString() == strArray[6])
                                    && (Math.Round(TypeCaster.ToDouble(line.y1.ToString()), 2).ToString() == Math.Round(TypeCaster.ToDouble(strArray[5]), 2).ToString())
                                    && (Math.Round(TypeCaster.ToDouble(line.y2.ToString()), 2).ToString() == Math.Round(TypeCaster.ToDouble(strArray[8]), 2).ToString())
                                    && (line.toolType == tAlertType)
                                select line).ToList<TTTrendLineNew>();
                            if (list7.Count == 0)
                            {
                                string str16;
                                string str18;
                                // In this branch only "*" gives an empty date; every other token
                                // goes straight to the slicing rules.
                                if (TypeCaster.ToString(strArray[4]) != "*")
                                {
                                    if (strArray[4].Length == 5)
                                    {
                                        str16 = "*" + strArray[4].Substring(0, 1) + "/" + strArray[4].Substring(1, 2) + "/" + strArray[4].Substring(3, 2);
                                    }
                                    else
                                    {
                                        str16 = strArray[4].Substring(0, 2) + "/" + strArray[4].Substring(2, 2) + "/" + strArray[4].Substring(4, 2);
                                    }
                                }
                                else
                                {
                                    str16 = string.Empty;
                                }
                                if (TypeCaster.ToString(strArray[7]) != "*")
                                {
                                    if (strArray[7].Length == 5)
                                    {
                                        str18 = "*" + strArray[7].Substring(0, 1) + "/" + strArray[7].Substring(1, 2) + "/" + strArray[7].Substring(3, 2);
                                    }
                                    else
                                    {
                                        str18 = strArray[7].Substring(0, 2) + "/" + strArray[7].Substring(2, 2) + "/" + strArray[7].Substring(4, 2);
                                    }
                                }
                                else
                                {
                                    str18 = string.Empty;
                                }
                                string[] strArray5 = list2.RequestId.Split(new char[] { '$' });
                                float num53;
                                float num58;
                                if (strArray5[2] != "PIP")
                                {
                                    num53 = oGraphContainer.GetTimePosition(TypeCaster.ToInt32(strArray[3]), str16);
                                    num58 = oGraphContainer.GetTimePosition(TypeCaster.ToInt32(strArray[6]), str18);
                                }
                                else
                                {
                                    num53 = oGraphContainer.GetTimePosition(EnumParser.ParseInt32(strArray[3]), "");
                                    num58 = oGraphContainer.GetTimePosition(EnumParser.ParseInt32(strArray[6]), "");
                                }
                                int num57 = oGraphContainer.GetEOD((int) num53);
                                int num59 = oGraphContainer.GetEOD((int) num58);
                                bool flag5 = false;
                                bool flag6 = false;
                                if (strArray[9] == "PIP")
                                {
                                    flag5 = true;
                                }
                                if (strArray[10] == "PIP")
                                {
                                    flag6 = true;
                                }
                                // Built with false in the fifth argument, as in the reply path.
                                currentTool = new TTTrendLineNew(num57, TypeCaster.ToFloat(strArray[5]), num59, TypeCaster.ToFloat(strArray[8]), false, strArray[1], flag5, flag6, Globals.TTTrendlineSelected, strArray[3], strArray[6], str16, str18, Globals.TTTrendlineSelectedTick, Globals.TrendType);
                                liTool.Add(currentTool);
                            }
                            else if (source != null)
                            {
                                currentTool = list7.FirstOrDefault<TTTrendLineNew>();
                            }
                            break;
                        }
                    }
                    // The saved record object itself is attached, so changes made through the tool
                    // later, such as a new request id, also show in AlertList.SerializedAlerts.
                    currentTool.SetAlertList(list2);
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseError(null, exception.ToString());
            }
        }

        /// <summary>
        /// Applies a server reply that assigns ids. data[12] holds tool details, data[3] is the
        /// value matched against each alert's tool type, data[9] the new request id, data[10] the
        /// new tool type and data[13] the expiry date. The saved record gets its request id and
        /// expiry first, then the matching alert on the tool in liTool is updated, and the saved
        /// record's tool type is changed last.
        /// </summary>
        public static void UpdateUniqueID(string[] data)
        {
            try
            {
                ITradeAlertNew newAlert = null;
                string[] toolData = data[12].Split(new char[] { '$' });
                ToolType tt = (ToolType) EnumParser.Parse(typeof(ToolType), toolData[0]);
                // The first saved record whose tool type equals data[3] is taken. When none
                // exists, list stays null and both updates to the saved record are skipped.
                AlertList list = (from alert in AlertList.SerializedAlerts
                    where alert.GetToolType() == data[3]
                    select alert).FirstOrDefault<AlertList>();
                if (list != null)
                {
                    list.SetRequestId(data[9]);
                    // The expiry date is set only when a saved alert was found.
                    list.SetExpiryDate(new DateTime?(Convert.ToDateTime(data[13], DateTimeFormatInfo.CurrentInfo)));
                }
                IEnumerable<ITradeAlertNew> enumerable = from tool in liTool
                    where tool.toolType == tt
                    select tool;
                switch (tt)
                {
                    case ToolType.HorizontalLine:
                    {
                        // Rounding here multiplies by 100, rounds, then divides, which gives two
                        // decimals like the other methods: 101.006 becomes 10100.6, then 10101,
                        // then 101.01.
                        List<HorizontalLineNew> lines = (from line in enumerable.OfType<HorizontalLineNew>()
                            where ((Math.Round(TypeCaster.ToDouble(line.y1.ToString()) * 100.0) / 100.0).ToString() == (Math.Round(TypeCaster.ToDouble(toolData[3]) * 100.0) / 100.0).ToString()) && (line.toolType == tt)
                            select line).ToList<HorizontalLineNew>();
                        if (lines.Count > 0)
                        {
                            newAlert = lines.FirstOrDefault<HorizontalLineNew>();
                            AlertList toolAlert = (from alert in newAlert.AlertList
                                where alert.GetToolType() == data[3]
                                select alert).FirstOrDefault<AlertList>();
                            // A horizontal line updates only when data[8] is exactly "1", while
                            // the other tool types update unless it is exactly "0". A value such
                            // as "2" therefore updates every type but horizontal lines.
                            int flag = 1;
                            if (data[8] == flag.ToString())
                            {
                                toolAlert.SetRequestId(data[9]);
                                toolAlert.SetToolType(data[10]);
                            }
                        }
                        else
                        {
                            // A missing tool is only reported. The saved record's request id and
                            // expiry are already set, and its tool type is still changed at the
                            // end.
                            GeneralEvents.Reference.RaiseError(null, "Alert not found ");
                        }
                        break;
                    }
                    case ToolType.RetracementLine:
                    {
                        List<ReTracementLineNew> lines = (from line in enumerable.OfType<ReTracementLineNew>()
                            where (line.x1.ToString() == toolData[5]) && (line.x2.ToString() == toolData[8])
                                && (Math.Round(TypeCaster.ToDouble(line.y1.ToString()), 2).ToString() == Math.Round(TypeCaster.ToDouble(toolData[7]), 2).ToString())
                                && (Math.Round(TypeCaster.ToDouble(line.y2.ToString()), 2).ToString() == Math.Round(TypeCaster.ToDouble(toolData[10]), 2).ToString())
                                && (line.toolType == tt)
                            select line).ToList<ReTracementLineNew>();
                        if (lines.Count > 0)
                        {
                            newAlert = lines.FirstOrDefault<ReTracementLineNew>();
                            AlertList toolAlert = (from alert in newAlert.AlertList
                                where alert.GetToolType() == data[3]
                                select alert).FirstOrDefault<AlertList>();
                            int flag = 0;
                            if (data[8] != flag.ToString())
                            {
                                toolAlert.SetRequestId(data[9]);
                                toolAlert.SetToolType(data[10]);
                            }
                        }
                        else
                        {
                            GeneralEvents.Reference.RaiseError(null, "Alert not found ");
                        }
                        break;
                    }
                    case ToolType.FibonacciExtensionLine:
                    {
                        // This Fibonacci extension match rounds y1 and y2 to two decimals, while
                        // the Retrieve methods compare them as exact text.
                        List<FibonacciExtensionLineNew> lines = (from line in enumerable.OfType<FibonacciExtensionLineNew>()
                            where (line.x1.ToString() == toolData[4]) && (line.x2.ToString() == toolData[7])
                                && (Math.Round(line.y1, 2).ToString() == Math.Round(TypeCaster.ToDouble(toolData[6]), 2).ToString())
                                && (Math.Round(line.y2, 2).ToString() == Math.Round(TypeCaster.ToDouble(toolData[9]), 2).ToString())
                                && (line.toolType == tt)
                            select line).ToList<FibonacciExtensionLineNew>();
                        if (lines.Count > 0)
                        {
                            newAlert = lines.FirstOrDefault<FibonacciExtensionLineNew>();
                            AlertList toolAlert = (from alert in newAlert.AlertList
                                where alert.GetToolType() == data[3]
                                select alert).FirstOrDefault<AlertList>();
                            int flag = 0;
                            if (data[8] != flag.ToString())
                            {
                                toolAlert.SetRequestId(data[9]);
                                toolAlert.SetToolType(data[10]);
                            }
                        }
                        else
                        {
                            GeneralEvents.Reference.RaiseError(null, "Alert not found ");
                        }
                        break;
                    }
                    case ToolType.TTTrendLine:
                    case ToolType.FibonacciRetracement:
                    {
                        // Trend lines and Fibonacci retracements share one match. The tt filter
                        // still keeps the two kinds apart.
                        List<TTTrendLineNew> lines = (from line in enumerable.OfType<TTTrendLineNew>()
                            where (line.x1.ToString() == toolData[3]) && (line.x2.ToString() == toolData[6])
                                && (Math.Round(TypeCaster.ToDouble(line.y1.ToString()), 2).ToString() == Math.Round(TypeCaster.ToDouble(toolData[5]), 2).ToString())
                                && (Math.Round(TypeCaster.ToDouble(line.y2.ToString()), 2).ToString() == Math.Round(TypeCaster.ToDouble(toolData[8]), 2).ToString())
                                && (line.toolType == tt)
                            select line).ToList<TTTrendLineNew>();
                        if (lines.Count > 0)
                        {
                            newAlert = lines.FirstOrDefault<TTTrendLineNew>();
                            AlertList toolAlert = (from alert in newAlert.AlertList
                                where alert.GetToolType() == data[3]
                                select alert).FirstOrDefault<AlertList>();
                            int flag = 0;
                            if (data[8] != flag.ToString())
                            {
                                toolAlert.SetRequestId(data[9]);
                                toolAlert.SetToolType(data[10]);
                            }
                        }
                        else
                        {
                            GeneralEvents.Reference.RaiseError(null, "Alert not found ");
                        }
                        break;
                    }
                }
                // Running last means the saved record's tool type changes only if nothing above
                // threw.
                if (list != null)
                {
                    list.SetToolType(data[10]);
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseError(null, exception.ToString());
            }
        }

        /// <summary>
        /// Writes this holder to a per-user file named after the chart. The path is
        /// SerializationPath, then Libraries\ToolData\, the user id, and the key's string form
        /// followed directly by the symbol with ".dat". Missing folders are created first. Each
        /// save overwrites the file with the holder's current entries and currDate.
        /// </summary>
        public void SerializeGraphToolobj(GraphContainer oGraphContainer)
        {
            try
            {
                string path = Globals.SerializationPath + @"Libraries\ToolData\";
                // Key text and symbol are joined with no separator, so two different pairs that
                // join to the same text share one file.
                string str2 = TypeCaster.ToString(oGraphContainer.GraphKey) + oGraphContainer.GraphKey.Symbol;
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                string str3 = path + Globals.UserId;
                if (!Directory.Exists(str3))
                {
                    Directory.CreateDirectory(str3);
                }
                string str4 = str3 + @"\" + str2 + ".dat";
                // The only skipped case is a chart with no tools and no saved file. An existing
                // file is still rewritten when the chart has no tools, so removing every tool is
                // saved too.
                if (oGraphContainer.lstTools.Count == 0 && !File.Exists(str4))
                {
                    return;
                }
                lock (serialProcess)
                {
                    // The holder is serialized in memory first, so each save fully replaces the
                    // previous file and a failed one leaves it as it was.
                    using (MemoryStream stream = new MemoryStream())
                    {
                        BinaryFormatter formatter = new BinaryFormatter();
                        // Serializing this goes through GetObjectData, so the file holds the
                        // dictionary entries and currDate but not the static liTool.
                        formatter.Serialize(stream, this);
                        File.WriteAllBytes(str4, stream.ToArray());
                    }
                }
            }
            catch (ArgumentNullException exception)
            {
                // All four catches report the same way through RaiseError with this holder as
                // sender. The specific exception types must come before Exception for the code to
                // build.
                GeneralEvents.Reference.RaiseError(this, exception.ToString());
            }
            catch (SerializationException exception2)
            {
                GeneralEvents.Reference.RaiseError(this, exception2.ToString());
            }
            catch (SecurityException exception3)
            {
                GeneralEvents.Reference.RaiseError(this, exception3.ToString());
            }
            catch (Exception exception4)
            {
                GeneralEvents.Reference.RaiseError(this, exception4.ToString());
            }
        }

        /// <summary>
        /// Replaces the first liTool entry that has the old tool's type and coordinates with
        /// newTool. newTool is appended at the end rather than taking the old position. When
        /// nothing matches, liTool is unchanged and newTool is not added. Errors are reported with
        /// an "UpdateGraphTools:" prefix.
        /// </summary>
        public static void UpdateAlertTools(ITradeAlertNew oldTool, ITradeAlertNew newTool)
        {
            try
            {
                // The loop runs over this copy, so removing from and adding to liTool inside it
                // does not break the enumeration.
                List<ITradeAlertNew> list = (from tool in liTool
                    where tool.toolType == oldTool.toolType
                    select tool).ToList<ITradeAlertNew>();
                switch (oldTool.toolType)
                {
                    case ToolType.HorizontalLine:
                        foreach (ITradeAlertNew alert3 in list)
                        {
                            // Entries are cast to the concrete class for their tool type. An entry
                            // of that type but another class throws InvalidCastException, which
                            // the catch reports.
                            HorizontalLineNew new2 = (HorizontalLineNew) alert3;
                            // Horizontal lines compare only y1 rounded to two decimals, as when
                            // they were created.
                            if (Math.Round(Convert.ToDouble(new2.y1), 2).ToString() == Math.Round(Convert.ToDouble(((HorizontalLineNew) oldTool).y1), 2).ToString())
                            {
                                liTool.Remove(new2);
                                liTool.Add(newTool);
                                // The break stops after one replacement, so a second matching
                                // entry stays in liTool.
                                break;
                            }
                        }
                        break;

                    case ToolType.RetracementLine:
                        foreach (ITradeAlertNew alert in list)
                        {
                            ReTracementLineNew new3 = (ReTracementLineNew) alert;
                            // x values must match exactly as text before the y values are compared
                            // after rounding to two decimals.
                            if ((new3.x1.ToString() == ((ReTracementLineNew) oldTool).x1.ToString()) && (new3.x2.ToString() == ((ReTracementLineNew) oldTool).x2.ToString()))
                            {
                                if ((Math.Round(Convert.ToDouble(new3.y1), 2).ToString() == Math.Round(Convert.ToDouble(((ReTracementLineNew) oldTool).y1), 2).ToString()) && (Math.Round(Convert.ToDouble(new3.y2), 2).ToString() == Math.Round(Convert.ToDouble(((ReTracementLineNew) oldTool).y2), 2).ToString()))
                                {
                                    liTool.Remove(new3);
                                    liTool.Add(newTool);
                                    break;
                                }
                            }
                        }
                        break;

                    case ToolType.FibonacciExtensionLine:
                        foreach (ITradeAlertNew alert4 in list)
                        {
                            FibonacciExtensionLineNew new4 = (FibonacciExtensionLineNew) alert4;
                            // Fibonacci extensions are compared with rounding here, unlike the
                            // exact text match used when they are retrieved.
                            if ((new4.x1.ToString() == ((FibonacciExtensionLineNew) oldTool).x1.ToString()) && (new4.x2.ToString() == ((FibonacciExtensionLineNew) oldTool).x2.ToString()))
                            {
                                if ((Math.Round(Convert.ToDouble(new4.y1), 2).ToString() == Math.Round(Convert.ToDouble(((FibonacciExtensionLineNew) oldTool).y1), 2).ToString()) && (Math.Round(Convert.ToDouble(new4.y2), 2).ToString() == Math.Round(Convert.ToDouble(((FibonacciExtensionLineNew) oldTool).y2), 2).ToString()))
                                {
                                    liTool.Remove(new4);
                                    liTool.Add(newTool);
                                    break;
                                }
                            }
                        }
                        break;

                    case ToolType.TTTrendLine:
                    case ToolType.FibonacciRetracement:
                        foreach (ITradeAlertNew alert2 in list)
                        {
                            TTTrendLineNew new5 = (TTTrendLineNew) alert2;
                            if ((new5.x1.ToString() == ((TTTrendLineNew) oldTool).x1.ToString()) && (new5.x2.ToString() == ((TTTrendLineNew) oldTool).x2.ToString()))
                            {
                                // Trend lines and Fibonacci retracements share this branch, and
                                // both are cast to TTTrendLineNew.
                                if ((Math.Round(Convert.ToDouble(new5.y1), 2).ToString() == Math.Round(Convert.ToDouble(((TTTrendLineNew) oldTool).y1), 2).ToString()) && (Math.Round(Convert.ToDouble(new5.y2), 2).ToString() == Math.Round(Convert.ToDouble(((TTTrendLineNew) oldTool).y2), 2).ToString()))
                                {
                                    liTool.Remove(new5);
                                    liTool.Add(newTool);
                                    break;
                                }
                            }
                        }
                        break;
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseError(null, "UpdateGraphTools:" + exception.ToString());
            }
        }

        /// <summary>
        /// Removes the first liTool entry with the old tool's type and coordinates, using the same
        /// tests as UpdateAlertTools. Later duplicates stay, a missing match changes nothing, and
        /// errors are reported under the same "UpdateGraphTools:" prefix.
        /// </summary>
        public static void DeleteAlertTools(ITradeAlertNew oldTool)
        {
            try
            {
                List<ITradeAlertNew> list = (from tool in liTool
                    where tool.toolType == oldTool.toolType
                    select tool).ToList<ITradeAlertNew>();
                switch (oldTool.toolType)
                {
                    case ToolType.HorizontalLine:
                        foreach (ITradeAlertNew alert3 in list)
                        {
                            HorizontalLineNew new2 = (HorizontalLineNew) alert3;
                            if (Math.Round(Convert.ToDouble(new2.y1), 2).ToString() == Math.Round(Convert.ToDouble(((HorizontalLineNew) oldTool).y1), 2).ToString())
                            {
                                liTool.Remove(new2);
                                break;
                            }
                        }
                        break;

                    case ToolType.RetracementLine:
                        foreach (ITradeAlertNew alert in list)
                        {
                            ReTracementLineNew new3 = (ReTracementLineNew) alert;
                            if ((new3.x1.ToString() == ((ReTracementLineNew) oldTool).x1.ToString()) && (new3.x2.ToString() == ((ReTracementLineNew) oldTool).x2.ToString()))
                            {
                                if ((Math.Round(Convert.ToDouble(new3.y1), 2).ToString() == Math.Round(Convert.ToDouble(((ReTracementLineNew) oldTool).y1), 2).ToString()) && (Math.Round(Convert.ToDouble(new3.y2), 2).ToString() == Math.Round(Convert.ToDouble(((ReTracementLineNew) oldTool).y2), 2).ToString()))
                                {
                                    liTool.Remove(new3);
                                    break;
                                }
                            }
                        }
                        break;

                    case ToolType.FibonacciExtensionLine:
                        foreach (ITradeAlertNew alert4 in list)
                        {
                            FibonacciExtensionLineNew new4 = (FibonacciExtensionLineNew) alert4;
                            if ((new4.x1.ToString() == ((FibonacciExtensionLineNew) oldTool).x1.ToString()) && (new4.x2.ToString() == ((FibonacciExtensionLineNew) oldTool).x2.ToString()))
                            {
                                if ((Math.Round(Convert.ToDouble(new4.y1), 2).ToString() == Math.Round(Convert.ToDouble(((FibonacciExtensionLineNew) oldTool).y1), 2).ToString()) && (Math.Round(Convert.ToDouble(new4.y2), 2).ToString() == Math.Round(Convert.ToDouble(((FibonacciExtensionLineNew) oldTool).y2), 2).ToString()))
                                {
                                    liTool.Remove(new4);
                                    break;
                                }
                            }
                        }
                        break;

                    case ToolType.TTTrendLine:
                    case ToolType.FibonacciRetracement:
                        foreach (ITradeAlertNew alert2 in list)
                        {
                            TTTrendLineNew new5 = (TTTrendLineNew) alert2;
                            if ((new5.x1.ToString() == ((TTTrendLineNew) oldTool).x1.ToString()) && (new5.x2.ToString() == ((TTTrendLineNew) oldTool).x2.ToString()))
                            {
                                if ((Math.Round(Convert.ToDouble(new5.y1), 2).ToString() == Math.Round(Convert.ToDouble(((TTTrendLineNew) oldTool).y1), 2).ToString()) && (Math.Round(Convert.ToDouble(new5.y2), 2).ToString() == Math.Round(Convert.ToDouble(((TTTrendLineNew) oldTool).y2), 2).ToString()))
                                {
                                    liTool.Remove(new5);
                                    break;
                                }
                            }
                        }
                        break;
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseError(null, "UpdateGraphTools:" + exception.ToString());
            }
        }

        /// <summary>
        /// Returns the tools from AlertTools whose alert interval suits the chart's graph type. The
        /// input list is not changed. A tool with no alert that has a RequestId gets an empty data
        /// type and is left out.
        /// </summary>
        public static List<ITradeAlertNew> GetAlertTools(List<ITradeAlertNew> AlertTools, GraphContainer oGraphContainer)
        {
            List<ITradeAlertNew> list = new List<ITradeAlertNew>();
            try
            {
                if (AlertTools.Count > 0)
                {
                    int num = 0;
                    while (num < AlertTools.Count)
                    {
                        string primaryPair = string.Empty;
                        string key = string.Empty;
                        // Only the first alert with a RequestId decides the tool's data type and
                        // interval; later alerts are not looked at.
                        foreach (AlertList current in AlertTools[num].AlertList)
                        {
                            if (current.RequestId != null)
                            {
                                GraphKey key3 = TypeCaster.ToGraphKey(current.RequestId);
                                primaryPair = TypeCaster.ToGraphDataType(key3).ToString();
                                key = key3.GraphType;
                                break;
                            }
                        }
                        string chartType = oGraphContainer.GraphKey.GraphType;
                        // Data type names are compared in upper case, so their case does not
                        // matter.
                        if (primaryPair.ToUpper() == TypeCaster.ToString(GraphDataType.RawData).ToUpper())
                        {
                            // For raw data, each alert interval allows only some chart types. For
                            // example, "0" is kept unless the chart is "15", "2", "3", "30" or
                            // "5", and "15" is kept unless the chart is "30". "30" is always kept,
                            // and intervals not listed, such as "1", are never kept. So an alert
                            // on "3" stays on a "2" chart but not on a "5" chart.
                            switch (key)
                            {
                                case "0":
                                    if ((chartType != "15") && (chartType != "2") && (chartType != "3") && (chartType != "30") && (chartType != "5"))
                                    {
                                        list.Add(AlertTools[num]);
                                    }
                                    break;

                                case "2":
                                    if ((chartType != "15") && (chartType != "3") && (chartType != "30") && (chartType != "5"))
                                    {
                                        list.Add(AlertTools[num]);
                                    }
                                    break;

                                case "3":
                                    if ((chartType != "15") && (chartType != "30") && (chartType != "5"))
                                    {
                                        list.Add(AlertTools[num]);
                                    }
                                    break;

                                case "5":
                                    if ((chartType != "15") && (chartType != "30"))
                                    {
                                        list.Add(AlertTools[num]);
                                    }
                                    break;

                                case "15":
                                    if (chartType != "30")
                                    {
                                        list.Add(AlertTools[num]);
                                    }
                                    break;

                                case "30":
                                    list.Add(AlertTools[num]);
                                    break;
                            }
                        }
                        else if ((primaryPair.ToUpper() == TypeCaster.ToString(GraphDataType.ContinuousData).ToUpper()) || (primaryPair.ToUpper() == TypeCaster.ToString(GraphDataType.GeneralContinuousData).ToUpper()))
                        {
                            // Continuous and general continuous tools are kept when their interval
                            // is at least the chart's numeric graph type. For example, an alert on
                            // "15" stays on a "5" chart but not on a "30" chart. A chart type that
                            // does not parse as an int drops the tool.
                            int num3 = TypeCaster.ToInt32(key);
                            int num4;
                            if (int.TryParse(chartType, out num4) && (num3 >= num4))
                            {
                                list.Add(AlertTools[num]);
                            }
                        }
                        num++;
                    }
                }
            }
            catch (Exception exception)
            {
                // On an exception the tools collected so far are still returned, and the rest of
                // AlertTools is skipped.
                GeneralEvents.Reference.RaiseError(null, "AlertManager.GetAlertTools" + exception.ToString());
            }
            return list;
        }

        /// <summary>
        /// Reads a trigger reply in which data[18] is the trigger time, data[17] the price,
        /// data[12] the tool details, data[10] the alert's tool data and data[11] the user id. The
        /// time is parsed under the current culture, and any parse or lookup failure is reported
        /// with nothing updated.
        /// </summary>
        public static void UpdateTriggeredAlert(string[] data)
        {
            decimal? nullable = null;
            try
            {
                DateTime triggerDate = Convert.ToDateTime(data[18], DateTimeFormatInfo.CurrentInfo);
                nullable = new decimal?(TypeCaster.ToDecimal(data[17]));
                string[] strArray = data[12].Split(new char[] { '$' });
                string toolData = data[10];
                ToolType tType = (ToolType) EnumParser.Parse(typeof(ToolType), strArray[0]);
                // Exceptions thrown in UpdateTriggeredTool land in the catch below, since that
                // method has none of its own.
                UpdateTriggeredTool(tType, strArray, toolData, triggerDate, nullable, data[11]);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseError("UpdateTriggeredAlert", exception);
            }
        }

        /// <summary>
        /// Same as UpdateTriggeredAlert, but with a shorter row: data[9] is the time, data[8] the
        /// price, data[3] the tool details and data[1] the tool data, while the user id is still
        /// read from data[11].
        /// </summary>
        public static void UpdateTriggeredAlertInfo(string[] data)
        {
            decimal? nullable = null;
            try
            {
                DateTime triggerDate = Convert.ToDateTime(data[9], DateTimeFormatInfo.CurrentInfo);
                nullable = new decimal?(TypeCaster.ToDecimal(data[8]));
                string[] strArray = data[3].Split(new char[] { '$' });
                string toolData = data[1];
                ToolType tType = (ToolType) EnumParser.Parse(typeof(ToolType), strArray[0]);
                UpdateTriggeredTool(tType, strArray, toolData, triggerDate, nullable, data[11]);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseError("UpdateTriggeredAlert", exception);
            }
        }

        /// <summary>
        /// Finds the tool in liTool by type and coordinates, then its alert whose tool data equals
        /// toolData, and stores the trigger time and price on that alert. It has no try, so a
        /// missing alert, which leaves FirstOrDefault null, throws into the caller's catch.
        /// </summary>
        private static void UpdateTriggeredTool(ToolType tType, string[] strArray, string toolData, DateTime triggerDate, decimal? nullable, string userId)
        {
            ITradeAlertNew new2;
            AlertList triggeredAlertFromSerialize;
            switch (tType)
            {
                case ToolType.HorizontalLine:
                {
                    // The whole liTool is searched by class instead of a same-type copy. The query
                    // is deferred, so it runs once for Count and again for FirstOrDefault.
                    IEnumerable<ITradeAlertNew> enumerable = from line in liTool.OfType<HorizontalLineNew>()
                        where (Math.Round(TypeCaster.ToDouble(line.y1.ToString()), 2).ToString() == Math.Round(TypeCaster.ToDouble(strArray[3]), 2).ToString()) && (line.toolType == tType)
                        select line;
                    if (enumerable.Count<ITradeAlertNew>() > 0)
                    {
                        new2 = enumerable.FirstOrDefault<ITradeAlertNew>() as HorizontalLineNew;
                        // Alerts are picked by exact tool data text, so a tool with several alerts
                        // updates only the one that matches.
                        triggeredAlertFromSerialize = (from alert in new2.AlertList
                            where alert.GetToolData() == toolData
                            select alert).FirstOrDefault<AlertList>();
                        triggeredAlertFromSerialize.SetTriggeredDateTime(new DateTime?(triggerDate));
                        triggeredAlertFromSerialize.SetTriggeredPrice(nullable);
                        // A trigger is reported through the error event with the alert name and
                        // user id, the same channel used for failures.
                        GeneralEvents.Reference.RaiseError(null, string.Concat(new object[] { "Alert triggered", triggeredAlertFromSerialize.GetAlertName(), "userid =   ", userId }));
                    }
                    else
                    {
                        GeneralEvents.Reference.RaiseError(null, "Alert not found ");
                    }
                    break;
                }
                case ToolType.RetracementLine:
                {
                    IEnumerable<ITradeAlertNew> enumerable = from line in liTool.OfType<ReTracementLineNew>()
                        where (line.x1.ToString() == strArray[5]) && (line.x2.ToString() == strArray[8])
                            && (Math.Round(TypeCaster.ToDouble(line.y1.ToString()), 2).ToString() == Math.Round(TypeCaster.ToDouble(strArray[7]), 2).ToString())
                            && (Math.Round(TypeCaster.ToDouble(line.y2.ToString()), 2).ToString() == Math.Round(TypeCaster.ToDouble(strArray[10]), 2).ToString())
                            && (line.toolType == tType)
                        select line;
                    if (enumerable.Count<ITradeAlertNew>() > 0)
                    {
                        new2 = enumerable.FirstOrDefault<ITradeAlertNew>() as ReTracementLineNew;
                        AlertList list = (from alert in new2.AlertList
                            where alert.GetToolData() == toolData
                            select alert).FirstOrDefault<AlertList>();
                        list.SetTriggeredDateTime(new DateTime?(triggerDate));
                        list.SetTriggeredPrice(nullable);
                        GeneralEvents.Reference.RaiseError(null, string.Concat(new object[] { "Alert triggered", list.GetAlertName(), "userid =   ", userId }));
                    }
                    else
                    {
                        GeneralEvents.Reference.RaiseError(null, "Alert not found ");
                    }
                    break;
                }
                case ToolType.FibonacciExtensionLine:
                {
                    // Fibonacci extensions are matched with two-decimal rounding here, and ToList
                    // runs the query once.
                    IEnumerable<ITradeAlertNew> enumerable = (from line in liTool.OfType<FibonacciExtensionLineNew>()
                        where (line.x1.ToString() == strArray[4]) && (line.x2.ToString() == strArray[7])
                            && (Math.Round(TypeCaster.ToDouble(line.y1.ToString()), 2).ToString() == Math.Round(TypeCaster.ToDouble(strArray[6]), 2).ToString())
                            && (Math.Round(TypeCaster.ToDouble(line.y2.ToString()), 2).ToString() == Math.Round(TypeCaster.ToDouble(strArray[9]), 2).ToString())
                            && (line.toolType == tType)
                        select line).ToList<FibonacciExtensionLineNew>();
                    if (enumerable.Count<ITradeAlertNew>() > 0)
                    {
                        new2 = enumerable.FirstOrDefault<ITradeAlertNew>() as FibonacciExtensionLineNew;
                        triggeredAlertFromSerialize = (from alert in new2.AlertList
                            where alert.GetToolData() == toolData
                            select alert).FirstOrDefault<AlertList>();
                        triggeredAlertFromSerialize.SetTriggeredDateTime(new DateTime?(triggerDate));
                        triggeredAlertFromSerialize.SetTriggeredPrice(nullable);
                        GeneralEvents.Reference.RaiseError(null, string.Concat(new object[] { "Alert triggered", triggeredAlertFromSerialize.GetAlertName(), "userid =   ", userId }));
                    }
                    else
                    {
                        GeneralEvents.Reference.RaiseError(null, "Alert not found ");
                    }
                    break;
                }
                case ToolType.TTTrendLine:
                case ToolType.FibonacciRetracement:
                {
                    // Trend lines and Fibonacci retracements share this branch, with the same
                    // fields as UpdateUniqueID.
                    IEnumerable<ITradeAlertNew> enumerable = from line in liTool.OfType<TTTrendLineNew>()
                        where (line.x1.ToString() == strArray[3]) && (line.x2.ToString() == strArray[6])
                            && (Math.Round(TypeCaster.ToDouble(line.y1.ToString()), 2).ToString() == Math.Round(TypeCaster.ToDouble(strArray[5]), 2).ToString())
                            && (Math.Round(TypeCaster.ToDouble(line.y2.ToString()), 2).ToString() == Math.Round(TypeCaster.ToDouble(strArray[8]), 2).ToString())
                            && (line.toolType == tType)
                        select line;
                    if (enumerable.Count<ITradeAlertNew>() > 0)
                    {
                        new2 = enumerable.FirstOrDefault<ITradeAlertNew>() as TTTrendLineNew;
                        triggeredAlertFromSerialize = (from alert in new2.AlertList
                            where alert.GetToolData() == toolData
                            select alert).FirstOrDefault<AlertList>();
                        triggeredAlertFromSerialize.SetTriggeredDateTime(new DateTime?(triggerDate));
                        triggeredAlertFromSerialize.SetTriggeredPrice(nullable);
                        GeneralEvents.Reference.RaiseError(null, string.Concat(new object[] { "Alert triggered", triggeredAlertFromSerialize.GetAlertName(), "userid =   ", userId }));
                    }
                    else
                    {
                        GeneralEvents.Reference.RaiseError(null, "Alert not found ");
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Turns a saved date token into the date text used for time lookups. "*" or an empty
        /// token gives no date.
        /// </summary>
        private static string GetDateText(string token)
        {
            if ((token == "*") || (TypeCaster.ToString(token).Length == 0))
            {
                return string.Empty;
            }
            // A five-character token keeps one leading character: "12345" becomes "*1/23/45".
            if (token.Length == 5)
            {
                return "*" + token.Substring(0, 1) + "/" + token.Substring(1, 2) + "/" + token.Substring(3, 2);
            }
            // Any other length is cut into three pairs from its first six characters, so "123456"
            // becomes "12/34/56". Characters past the sixth are dropped, and a token shorter than
            // six throws ArgumentOutOfRangeException.
            return token.Substring(0, 2) + "/" + token.Substring(2, 2) + "/" + token.Substring(4, 2);
        }

        /// <summary>
        /// Predicate for RemoveAll in RetrieveSerilaizedAlerts. It drops records with empty tool
        /// data before their ToolDetails are parsed.
        /// </summary>
        private static bool HasNoToolData(AlertList alert)
        {
            return (alert.GetToolData().Length == 0);
        }
    }
}
