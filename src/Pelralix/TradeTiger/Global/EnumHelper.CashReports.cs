using System;
using System.Linq;

namespace Pelralix.TradeTiger.Global
{
    public static partial class EnumHelper
    {
        /// <summary>
        /// The text of an enum member as the report windows' titles show it (TradeTigerClient.UpdateHeaderInformation):
        /// its Description, else its name.
        /// </summary>
        public static string GetEnumString(Enum value)
        {
            string text = value.GetDescription();
            return string.IsNullOrEmpty(text) ? value.ToString() : text;
        }
    }

    public partial class Constants
    {
        /// <summary>
        /// The cash exchange whose report titles the report windows take (TradeTigerClient.UpdateHeaderInformation):
        /// "BSE" when the log-in reply gives the user the BSE cash segment (BCStatus) and not the NSE one (NCStatus),
        /// else "NSE".
        /// </summary>
        public string EXC_TYPE()
        {
            Func<string, bool> given = key => UserInfo.dicUserInfo.Keys.Any(name => string.Equals(name, key, StringComparison.OrdinalIgnoreCase));
            return given("BCStatus") && !given("NCStatus") ? "BSE" : "NSE";
        }
    }
}
