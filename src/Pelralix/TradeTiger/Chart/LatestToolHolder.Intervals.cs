#region Assemblies
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Global;
using GraphKey = Pelralix.TradeTiger.Global.GraphKey;
#endregion
namespace Pelralix.TradeTiger.Chart
{
    // LatestToolHolder's voucher and interval-key helpers of another version: nothing calls them, and this file is
    // not compiled.
    public partial class LatestToolHolder : System.Collections.Generic.List<ITool>
    {
        /// <summary>
        /// Returns 0 for an empty list, and the result is never below 0 because the running maximum
        /// starts at 0. Tools with no Container are skipped. A missing "voucherNo" value is read as
        /// an empty string before it is parsed.
        /// </summary>
        private static int GetMaxVoucherNo(System.Collections.Generic.List<ITool> lstolls)
        {
            if (lstolls.Count == 0)
                return 0;
            int maxvoc = 0;
            foreach (ITool ltool in lstolls)
            {
                if (ltool.Container != null)
                    maxvoc = Math.Max(ltool.Container.GetValue("voucherNo", string.Empty).ToParseInt(), maxvoc);
            }
            return maxvoc;
        }
        /// <summary>
        /// The holder is cast to its base list type so the call goes to the List&lt;ITool&gt;
        /// overload and does not recurse into this one. An empty holder returns 0.
        /// </summary>
        private static int GetMaxVoucherNo(LatestToolHolder lstolls)
        {
            System.Collections.Generic.List<int> vochs = new System.Collections.Generic.List<int>();
            if (lstolls.Count > 0)
            {
                vochs.Add(GetMaxVoucherNo((System.Collections.Generic.List<ITool>)lstolls));
                return vochs.Max();
            }
            else
                return 0;
        }
        /// <summary>
        /// Builds the interval names or numbers that a drawn tool is copied to. If drawnInterval is
        /// a DailyIntervals name, the list holds the names from Tick up to that name, then "0"
        /// through "1000". Any other value is parsed as a number, so "5" gives "0" through "5". Any
        /// exception is logged and the list built so far is returned.
        /// </summary>
        public static System.Collections.Generic.List<string> GetHigherToLowerToolReplicationIntervalList(string drawnInterval)
        {
            System.Collections.Generic.List<string> intervalList = new System.Collections.Generic.List<string>();
            try
            {
                string[] enumOfIntervalList = Enum.GetNames(typeof(DailyIntervals));
                if (enumOfIntervalList.ToList().Contains(drawnInterval))
                {
                    int TickIndex = enumOfIntervalList.ToList().IndexOf(DailyIntervals.Tick.ToString());
                    int indexOfInterval = enumOfIntervalList.ToList().IndexOf(drawnInterval);
                    if (indexOfInterval == enumOfIntervalList.Length)
                        indexOfInterval--;
                    // The names come out in enum declaration order. If drawnInterval is declared
                    // before Tick, no names are added and only the numeric entries follow.
                    for (int i = TickIndex; i <= indexOfInterval; i++)
                    {
                        intervalList.Add(enumOfIntervalList[i]);
                    }
                    for (int i = 0; i <= 1000; i++)
                    {
                        intervalList.Add(i.ToString());
                    }
                }
                else 
                {
                    for (int i = 0; i <= drawnInterval.ToParseInt(); i++)
                    {
                        intervalList.Add(i.ToString());
                    }
                }
                return intervalList;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionSender(null, ex.ParseString());
                return intervalList;
            }
        }
        /// <summary>
        /// Data types other than Intraday, TrendIntraday and Daily keep the "Time15Lot" key.
        /// Intraday keys join the lowered type name and the container's ToInt value with "_". Daily
        /// and TrendIntraday append the interval to "Time15Lot".
        /// </summary>
        public static string GetIntervalDataType(GraphContainer currContainer)
        {
            string key = "Time15Lot";
            GraphDataType dataType = currContainer.GraphDataType.ToEnum<GraphDataType>();
            switch (dataType)
            {
                case GraphDataType.Intraday:
                    key = currContainer.GraphDataType.ToEnum<GraphDataType>().ToString().FirstLower() + "_" + currContainer.ToInt().ToString();
                    break;
                case GraphDataType.TrendIntraday:
                case GraphDataType.Daily:
                    key = "Time15Lot".ConcatString(currContainer.GraphDataType.Interval);
                    break;
            }
            return key;
        }

        /// <summary>
        /// This overload builds the same kind of key from a GraphKey. For Intraday, the key's
        /// interval code is mapped to a DailyIntervals name, so "_5" gives the lowered type name,
        /// then "_", then _15min's name.
        /// </summary>
        public static string GetIntervalDataType(GraphKey key)
        {
            string strKey = "Time15Lot";
            string graphInterval = string.Empty;
            Pelralix.TradeTiger.Global.Constants.GraphDataType dataType = key.ToEnum<Pelralix.TradeTiger.Global.Constants.GraphDataType>();
            switch (dataType)
            {
                case Pelralix.TradeTiger.Global.Constants.GraphDataType.Intraday:
                    dataType = key.ToEnum<Pelralix.TradeTiger.Global.Constants.GraphDataType>();
                    strKey = dataType.ToString().FirstLower();
                    string strToll = key.Interval;
                    switch (strToll)
                    {
                        case "_1":
                            graphInterval = DailyIntervals._60min.ToString();
                            break;
                        case "_5":
                            graphInterval = DailyIntervals._15min.ToString();
                            break;
                        case "_15":
                            graphInterval = DailyIntervals._1min.ToString();
                            break;
                        case "_20":
                            graphInterval = DailyIntervals._60min.ToString();
                            break;
                        case "_23":
                            graphInterval = DailyIntervals._10min.ToString();
                            break;
                        case "_29":
                            graphInterval = DailyIntervals._15min.ToString();
                            break;
                        case "_30":
                            graphInterval = DailyIntervals._1min.ToString();
                            break;
                        case "_45":
                            graphInterval = DailyIntervals._10min.ToString();
                            break;
                        // An unlisted code leaves graphInterval empty, so the key ends with a bare
                        // "_".
                        default:
                            break;
                    }
                    dataType = key.ToEnum<Pelralix.TradeTiger.Global.Constants.GraphDataType>();
                    strKey = dataType.ToString().FirstLower() + "_" + graphInterval;
                    break;
                case Pelralix.TradeTiger.Global.Constants.GraphDataType.Daily:
                case Pelralix.TradeTiger.Global.Constants.GraphDataType.TrendIntraday:
                    // Here the interval is appended as it stands, with no mapping.
                    strKey = "Time15Lot" + key.Interval;
                    break;
            }
            return strKey;
        }
    }
}
