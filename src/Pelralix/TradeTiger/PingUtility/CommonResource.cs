namespace Pelralix.TradeTiger.PingUtility
{
    /// <summary>
    /// The names, texts and patterns the proxy window reads by id.
    /// </summary>
    public enum CommonID
    {
        PROXY_FILE_NAME,
        EXCEPTION_FORMAT,
        STACK_TRACE_MSG,
        PROXY_IE_FETCH_MSG,
        PROXY_SAVE_MSG_TITLE,
        PROXY_WARN_TEXT,
        PROXY_ADDRESS_LABE_MSG,
        PROXY_PORT_LABLE_MSG,
        PROXY_PORT_AND_LABLE_MSG,
        PROXY_UNAME_LABE_MSG,
        PROXY_UNAME_AND_LABE_MSG,
        PROXY_PPWORD_LABE_MSG,
        PROXY_PPWORD_AND_LABE_MSG,
        PROXY_PASSWORD_AND_MSG,
        REGEX_ALL_NUMBERS,
        PROXY_ISDEFAULTPROXY_VALUE,
        PROXY_ISCUSTOMPROXY_VALUE,
        PROXY_PROXYPORT_VALUE,
        PROXY_ISAUTHENTREQ_VALUE,
        PROXY_KADAVUSOL_VALUE
    }

    /// <summary>
    /// The value of each CommonID. Where the callers make it plain it is that value: the property
    /// names ProxyData notifies (UserName also for PROXY_UNAME_LABE_MSG, which ProxyData notifies)
    /// and a pattern of digits only for REGEX_ALL_NUMBERS. The other texts, the messages and the
    /// proxy file's name, are each its own id.
    /// </summary>
    public static class CommonResource
    {
        public static string GetConstValue(CommonID id)
        {
            switch (id)
            {
                case CommonID.REGEX_ALL_NUMBERS: return "^[0-9]+$";
                case CommonID.PROXY_ISDEFAULTPROXY_VALUE: return "IsDefaultProxy";
                case CommonID.PROXY_ISCUSTOMPROXY_VALUE: return "IsCustomProxy";
                case CommonID.PROXY_PROXYPORT_VALUE: return "ProxyPort";
                case CommonID.PROXY_ISAUTHENTREQ_VALUE: return "IsAuthentRequired";
                case CommonID.PROXY_KADAVUSOL_VALUE: return "Kadavusol";
                case CommonID.PROXY_UNAME_LABE_MSG: return "UserName";
                default: return id.ToString();
            }
        }
    }
}
