namespace Pelralix.TradeTiger.TS.MutualFund
{
    /// <summary>
    /// Keys of the fields in the mutual-fund server's messages. The code names them but does not show their wire text, so each key is its field name.
    /// </summary>
    internal static class FormConstants
    {
        public const string CUSTOMERID = "CUSTOMERID";
        public const string ChannelCode = "ChannelCode";
        public const string ChannelUser = "ChannelUser";
        public const string DIVREINVEST = "DIVREINVEST";
        public const string FOLIONO = "FOLIONO";
        public const string INVESTOR_TYPE = "INVESTOR_TYPE";
        public const string InitialAmt = "InitialAmt";
        public const string InstallmentAmt = "InstallmentAmt";
        public const string MUTCODE = "MUTCODE";
        public const string NextInstallmentDate = "NextInstallmentDate";
        public const string ORDER_AMOUNT = "ORDER_AMOUNT";
        public const string PrevInstallmentDate = "PrevInstallmentDate";
        public const string REASONCODE = "REASONCODE";
        public const string REMARKS = "REMARKS";
        public const string REQUESTSTATUS = "REQUESTSTATUS";
        public const string REQUESTTYPE = "REQUESTTYPE";
        public const string SCHCODE = "SCHCODE";
        public const string SCHTYPE = "SCHTYPE";
        public const string SIPEndDate = "SIPEndDate";
        public const string SIPFREQUENCY = "SIPFREQUENCY";
        public const string SIPINSTALLMENTS = "SIPINSTALLMENTS";
        public const string SIPStartDate = "SIPStartDate";
        public const string SIPTYPE = "SIPTYPE";
        public const string TRANTYPE = "TRANTYPE";
        public const string UPDATEUSER = "UPDATEUSER";
    }
}
