using System.Collections.Generic;

namespace Pelralix.TradeTiger.AlertToTrade
{
    /// <summary>
    /// The codes of the alert-settings request that the alert group window sends and of its reply.
    /// Each holds its own name.
    /// </summary>
    public static class ESConstants
    {
        public enum ALERT_TYPE_DATA { ALERT_SETTINGS }

        public enum REQUEST_TYPE_DATA { SAVE }

        public const string APPID = "APPID";
        public const string NEW_MESSAGE_TYPE = "NEW_MESSAGE_TYPE";
        public const string SUCCESS_RESPONSE_CODE = "SUCCESS_RESPONSE_CODE";

        public static readonly Dictionary<ALERT_TYPE_DATA, string> ALERT_TYPE = new Dictionary<ALERT_TYPE_DATA, string>
        {
            { ALERT_TYPE_DATA.ALERT_SETTINGS, "ALERT_SETTINGS" }
        };

        public static readonly Dictionary<REQUEST_TYPE_DATA, string> REQUEST_TYPE = new Dictionary<REQUEST_TYPE_DATA, string>
        {
            { REQUEST_TYPE_DATA.SAVE, "SAVE" }
        };
    }

    /// <summary>The texts the alert group window shows; each holds its own name.</summary>
    public static class ResourceConstants
    {
        public const string ALERT_GROUPSAVE_CANCEL = "ALERT_GROUPSAVE_CANCEL";
        public const string ENTER_ALERT_TITLE = "ENTER_ALERT_TITLE";
        public const string ENTER_ALERT_TEXT = "ENTER_ALERT_TEXT";
    }

    /// <summary>
    /// The chart tools that are global (shared with every user) rather than personal, by tool id;
    /// the alert-to-trade view marks the alerts of those tools public.
    /// </summary>
    public static class ToolInfo
    {
        public static readonly HashSet<string> GlobalToolIDs = new HashSet<string>();

        public static bool IsToolGlobalbyToolID(string toolId)
        {
            return toolId != null && GlobalToolIDs.Contains(toolId);
        }
    }
}
