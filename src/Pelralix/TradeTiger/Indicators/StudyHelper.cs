using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Indicators
{
    /// <summary>
    /// Helpers the studies share.
    /// </summary>
    internal static class StudyHelper
    {
        /// <summary>Separates the parameters in a study name.</summary>
        internal const string UnderScore = "_";
        /// <summary>Closes a study name.</summary>
        internal const string Bracket = ")";

        /// <summary>
        /// Copy of a study's result series: new dictionary, new lists and new items, so a caller
        /// changing the copy leaves the study's own results untouched. Null gives null.
        /// </summary>
        /// <summary>
        /// The study's text at the given offset of its string table.
        /// </summary>
        internal static string STR(this int offset)
        {
            return EncodedStrings.Get(offset);
        }

        /// <summary>
        /// A bar's date and time as the label of its result.
        /// </summary>
        internal static string GetSessionDateTime(GraphDataItem item)
        {
            return item.Date + " " + item.Time;
        }

        internal static Dictionary<string, List<ResultData>> CloneResults(Dictionary<string, List<ResultData>> results)
        {
            if (results == null) return null;
            return results.ToDictionary(pair => pair.Key, pair => pair.Value == null ? null : pair.Value.Select(item => item == null ? null : new ResultData
            {
                Index = item.Index, Key = item.Key, Result = item.Result, Time = item.Time,
                Tempdata = item.Tempdata, IsPositive = item.IsPositive, CCClose = item.CCClose
            }).ToList());
        }
    }
}
