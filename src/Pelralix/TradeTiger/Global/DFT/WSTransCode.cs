/*
 * Short-backed socket codes: 1 to 5 manage the connection, while several higher values equal
 * TransCode numbers, such as FULL 3005 and Feed 3005.
 */
namespace Pelralix.TradeTiger.Global.DFT
{
    public enum WSTransCode:short
    {
        NONE = 0,
        CONNECT = 1,
        DISCONNECT = 2,
        SUBSCRIBE = 3,
        UNSUBSCRIBE = 4,
        HEARTBEAT =5,

        LTP=3030,
        QUOTE=3031,
        FULL=3005,
        DEPTH=3013,
        GRAPH_HEAD=3054,
        BID_OFFER = 4007,
        DPR = 4008,
        PCR = 4009,
        CHART = 3006,
        MKTSTATUS=3001,
        CASH_ORDERACK = 6001,
        FO_ORDERACK = 6002,
        FO_TRADE_CONFIRMATION = 6003,
        FO_ADV_TRADE_CONFIRMATION = 6004,
        GRAPH_DATA = 6005, GRAPH_DETAIL = 6006
    }
}
