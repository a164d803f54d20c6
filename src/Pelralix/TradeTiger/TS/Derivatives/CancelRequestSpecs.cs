namespace Pelralix.TradeTiger.TS.Derivatives
{
    /// <summary>
    /// Keys of the fields in the trading server's messages. The code names them but does not show their wire text, so each key is its field name.
    /// </summary>
    internal static class CancelRequestSpecs
    {
        public const string CANCEL_REQUEST_Channel = "Channel";
        public const string CANCEL_REQUEST_CustomerID = "CustomerID";
        public const string CANCEL_REQUEST_FutOptOrderType = "FutOptOrderType";
        public const string CANCEL_REQUEST_OrderID = "OrderID";
        public const string CANCEL_REQUEST_RMSCode = "RMSCode";
    }
}
