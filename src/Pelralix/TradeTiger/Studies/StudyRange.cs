using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Studies
{
    /// <summary>
    /// Reads over a study's result series that the studies of Pelralix.TradeTiger.Studies share for the IStudy
    /// members that look back along a series or across a range of bars.
    /// </summary>
    internal static class StudyRange
    {
        /// <summary>
        /// The result the given number of entries before the last one (0 is the last); 0 when the
        /// series is shorter.
        /// </summary>
        internal static float NthPrevious(Dictionary<string, List<ResultData>> results, string key, int value)
        {
            List<ResultData> list;
            if (!results.TryGetValue(key, out list) || list.Count <= value) return 0;
            return list[list.Count - 1 - value].Result;
        }

        /// <summary>
        /// Lowest and highest result of every series over the bars startIndex to endIndex + 1;
        /// both -9999 when no result falls in the range, as the studies of the Indicators part give.
        /// </summary>
        internal static void GetMinMaxValue(Dictionary<string, List<ResultData>> results, int startIndex, int endIndex, out float minVal, out float maxVal)
        {
            minVal = -9999;
            maxVal = -9999;
            List<float> values = results.Values.SelectMany(list => list.Where(item => item.Index >= startIndex && item.Index <= endIndex + 1))
                .Select(item => item.Result).ToList();
            if (values.Count == 0) return;
            minVal = values.Min();
            maxVal = values.Max();
        }
    }
}
