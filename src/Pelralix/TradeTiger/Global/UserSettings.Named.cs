using System.Collections.Generic;

namespace Pelralix.TradeTiger.Global
{
    public partial class UserSettings
    {
        /// <summary>
        /// The user's settings kept by key (such as Constants.SpanCalcSettingKey); a key that is not
        /// held reads as not set.
        /// </summary>
        public Dictionary<string, string> Settings = new Dictionary<string, string>();
    }
}
