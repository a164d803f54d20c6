namespace Pelralix.TradeTiger.AdminReport
{
    /// <summary>
    /// The order side, state and level texts the admin report compares its rows with; each holds its own name.
    /// </summary>
    public static class ConstantLibrary
    {
        public const string ACTIVE = "ACTIVE";
        public const string CANCELLED = "CANCELLED";
        public const string CancelRejected = "CancelRejected";
        public const string Cancelled = "Cancelled";
        public const string EXECUTED = "EXECUTED";
        public const string FilledQty = "FilledQty";
        public const string LinkedOrderFilter = "LinkedOrderFilter";
        public const string ModifyRejected = "ModifyRejected";
        public const string Multiplier = "Multiplier";
        public const string OrderNumber = "OrderNumber";
        public const string P1_1 = "P1_1";
        public const string P4 = "P4";
        public const string P5 = "P5";
        public const string PendingCancel = "PendingCancel";
        public const string PendingQty = "PendingQty";
        public const string PendingReplace = "PendingReplace";
        public const string Quantity = "Quantity";
        public const string REJECTED = "REJECTED";
        public const string REPLACED = "REPLACED";
        public const string Rejected = "Rejected";
        public const string StagedOrder = "StagedOrder";
        public const string buy = "buy";
        public const string sell = "sell";
    }
}
