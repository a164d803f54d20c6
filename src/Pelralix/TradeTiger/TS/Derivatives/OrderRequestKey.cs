namespace Pelralix.TradeTiger.TS.Derivatives
{
    /// <summary>
    /// Keys of the fields in the trading server's messages. The code names them but does not show their wire text, so each key is its field name.
    /// </summary>
    internal static class OrderRequestKey
    {
        public const string AAI = "AAI";
        public const string AON = "AON";
        public const string ASSETCODE = "ASSETCODE";
        public const string CARGIN = "CARGIN";
        public const string CHANNEL = "CHANNEL";
        public const string CHANNELUSER = "CHANNELUSER";
        public const string CLICODE = "CLICODE";
        public const string CLOSEOUTFLAG = "CLOSEOUTFLAG";
        public const string DP_CM_ID = "DP_CM_ID";
        public const string DP_ID = "DP_ID";
        public const string DQORDERQTY = "DQORDERQTY";
        public const string EXPIRYDATE = "EXPIRYDATE";
        public const string GOODTILL = "GOODTILL";
        public const string GTDATE = "GTDATE";
        public const string INSTRUMENT = "INSTRUMENT";
        public const string MSGRDATA = "MSGRDATA";
        public const string MSGRSEPERATOR = "MSGRSEPERATOR";
        public const string OPTIONTYPE = "OPTIONTYPE";
        public const string ORDERPRICE = "ORDERPRICE";
        public const string ORDERQTY = "ORDERQTY";
        public const string ORDERTYPE = "ORDERTYPE";
        public const string RMSCODE = "RMSCODE";
        public const string STRIKEPRICE = "STRIKEPRICE";
        public const string TRANTYPE = "TRANTYPE";
        public const string TRIGPRICE = "TRIGPRICE";
    }
}
