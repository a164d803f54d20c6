using System.Collections.Generic;

namespace Pelralix.TradeTiger.Global
{
    public static partial class Util
    {
        /// <summary>
        /// Reads and writes the request parameters the parameter classes keep by their one-letter
        /// keys.
        /// </summary>
        public static class Constants
        {
            public static string getVal(Dictionary<string, string> parameters, string key) { return parameters[key]; }

            public static void setVal(Dictionary<string, string> parameters, string key, string value) { parameters[key] = value; }
        }
    }
}
