using System.Collections.Generic;

namespace Pelralix.TradeTiger.Global
{
    public partial class Constants
    {
        /// <summary>An empty result set (lines by key) for a study that has not calculated yet.</summary>
        public static Dictionary<string, List<ResultData>> CreateResultDictionary()
        {
            return new Dictionary<string, List<ResultData>>();
        }
    }
}
