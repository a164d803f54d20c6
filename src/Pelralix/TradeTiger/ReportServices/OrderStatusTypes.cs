namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// Order status texts that NCOrder compares and writes in the status and condition columns.
    /// Each text is its own member name.
    /// </summary>
    public static class OrderStatusTypes
    {
        public const string AMO = "AMO";
        public const string CANCELLED = "CANCELLED";
        public const string DELETED = "DELETED";
        public const string EXECUTED = "EXECUTED";
        public const string EXPIRED = "EXPIRED";
        public const string FREEZED = "FREEZED";
        public const string LAPSED = "LAPSED";
        public const string MODIFIED = "MODIFIED";
        public const string NOT_APPLICABLE = "NOT_APPLICABLE";
        public const string OPEN = "OPEN";
        public const string PARTIALLY_CANCELLED = "PARTIALLY_CANCELLED";
        public const string PENDING = "PENDING";
        public const string QUEUED = "QUEUED";
        public const string REJECTED = "REJECTED";
        public const string REPLACED = "REPLACED";
        public const string REQUESTED = "REQUESTED";
        public const string SENT = "SENT";
        public const string STOP_LOSS = "STOP_LOSS";
        public const string STOP_LOSS_PENDING = "STOP_LOSS_PENDING";
        public const string TRADED = "TRADED";
        public const string TRIGGERED = "TRIGGERED";
        public const string TRIGGER_PENDING = "TRIGGER_PENDING";
        public const string UNTRIGGERED = "UNTRIGGERED";
        public const string WAITING = "WAITING";
    }
}
