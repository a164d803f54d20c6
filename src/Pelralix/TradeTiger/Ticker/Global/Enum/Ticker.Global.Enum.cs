namespace Pelralix.TradeTiger.Ticker.Global.Enum
{
    /// <summary>
    /// The order types that the scanner's scrip-list request asks for (TradeTigerClient's
    /// ScannerCondition_OnScanListRequest): all scrips, or only those of cash-and-carry (CNC) orders.
    /// The request sends the number of the order type as its transaction code.
    /// </summary>
    public enum eOrderType
    {
        ALL,
        CNC
    }
}
