namespace Pelralix.TradeTiger.Ignite.Model
{
    /// <summary>
    /// The separators and cache names the Ignite business objects use; the cache names are keys
    /// inside the program and are valued by their names.
    /// </summary>
    public static class GlobalConstants
    {
        public const string SPACE = " ";
        public const string COLON = ":";
        public const string UNDERSCORE = "_";
        public const string _EMPTY_STRING = "";
        public const string General = "General";
        public const string IGNITE_BUSINESS_OBJECTS = "IgniteBusinessObjects";
        public const string _IGNITE_ALERT = "_IGNITE_ALERT";
        public const string _IGNITE_HITLIST = "_IGNITE_HITLIST";
        public const string _IGNITE_CALLS = "_IGNITE_CALLS";
        public const string _IGNITE_ALLOCATION = "_IGNITE_ALLOCATION";
        public const string _IGNITE_PERF_ALLOCATION = "_IGNITE_PERF_ALLOCATION";
        public const string _IGNITE_IGNITE_OPEN_CALL = "_IGNITE_IGNITE_OPEN_CALL";
        public const string _IGNITE_OPEN_CALL_NEW = "_IGNITE_OPEN_CALL_NEW";
    }
}
