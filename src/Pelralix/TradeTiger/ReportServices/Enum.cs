/*
 * Integer codes for compression, EDIS OTP steps and actions, result states and sub-transaction
 * codes, with explicit values where they must match fixed numbers.
 */
namespace Pelralix.TradeTiger.ReportServices
{
    public enum CompressTypeCode
    {
        None,//0
        LZMA,//1
        LZO,//2
    }
    public enum EDISOTPType
    {
        None,//0
        Generate,//1
        Verify,//2
        CheckQty,//3
        GenTxnReqId,//4
        TPinGen,//5
    }
    public enum EDISActionType
    { 
        None,//0
        SingleSell,//1
        DpMargin,//2

    }
    public enum ErrorCode
    {
        None,//0
        Success = 100,
        /// <summary>
        /// This is distinct from Success (9 versus 100), so the two never compare equal.
        /// </summary>
        ErrorCodeSucess = 9,
        InvalidTranscode = 102,
        NoRecordFound=301
    }

    public enum SucessFailure
    { 
        /// <summary>
        /// This is zero, so a default SucessFailure value reads as Sucess.
        /// </summary>
        Sucess=0,
        Failure=1
    }

    public enum SubTransCode
    { 
        NONE=0,
        CHECKSELLDPQTY_REPORT=300829,
        /// <summary>
        /// 210301 to 210304 follow EDISOTPType Generate to TPinGen in the same order.
        /// </summary>
        GENERATEEDISOTP=210301,
        VERIFYEDISOTP=210302,
        GENTXNREQID=210303,
        TPINGEN=210304
    }
}
