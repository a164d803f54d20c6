namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The fields of a close-call response, in the order the message carries them after the
    /// command; each name is the key ResCloseCallCommand stores the field under.
    /// </summary>
    public enum CCRsp
    {
        SENDER = 1, EXCHANGE, INSTTYPE, SCRIPCODE, SCRIPNAME, ORD_TYPE, BUYRANGE, BUYPRICE,
        SELLRANGE, SELLPRICE, CMP, TARGET1, TARGET2, STOPLOSS, RECOMBY, RECCHANNEL,
        RECTYPE, CALLVALIDITY, TIMEFRAME, MSG, CREATEDDATE, UPDATEDDATE, HOT_FLAG, CLOSE_CALL_TYPE
    }
}
