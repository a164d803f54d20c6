namespace Pelralix.TradeTiger.TS.Derivatives
{
    /// <summary>
    /// Keys of the fields in the trading server's messages. The code names them but does not show their wire text, so each key is its field name.
    /// </summary>
    internal static class ExerciseReportSpecs
    {
        public const string TRADEBOOK_ContractDesc = "ContractDesc";
        public const string TRADEBOOK_Date = "Date";
        public const string TRADEBOOK_ExcercisedQty = "ExcercisedQty";
        public const string TRADEBOOK_InstrumentType = "InstrumentType";
        public const string TRADEBOOK_NetAmount = "NetAmount";
        public const string TRADEBOOK_SettlementPrice = "SettlementPrice";
        public const string TRADEBOOK_StrikePrice = "StrikePrice";
    }
}
