/*
 * Int-backed sub-codes naming one operation inside a transaction group. Most six-digit values are
 * a four-digit group code times 100 plus an index: LOGIN 200001 is 2000 × 100 + 1, and 2000 is the
 * value of TransCode.Login. Members are not listed in numeric order, some numbers appear under two
 * names, and a few values have four, five or seven digits.
 */
namespace Pelralix.TradeTiger.Global.DFT
{
    public enum SubTransCode
    {
        /// <summary>
        /// Zero means no sub-operation and is also the default of any uninitialized SubTransCode.
        /// </summary>
        NONE = 0,

        LOGIN = 200001,
        //This is used for 2 reason 1. Activate AES if browsing password is correct 2. Activate Trading Login if TradingPassword is correct
        TERMINALUNLOCK = 200003,
        VALIDATEBYTRADE = 200004,
        TWOFA_VERIFY_OTP = 200005, //Added this 2FA feature
        TWOFA_VERIFY_TOTP = 200006,//Added this 2FA feature

        /// <summary>
        /// These use prefix 2104, the value of TransCode.TWOFAOTP, unlike the 2000xx verify codes
        /// above.
        /// </summary>
        TWOFA_OTP_GEN = 210401,//Added this 2FA feature
        TWOFA_OTP_ACTIVATE = 210402, //Added this 2FA feature
        TWOFA_OTP_TERMINALUNLOCK = 210403, //Added this 2FA feature
        TWOFA_TOTP_TERMINALUNLOCK = 210404,  //Added this 2FA feature

        LOGOFF = 200101,
        APPEXIT = 200102,

        /// <summary>
        /// Prefix 2005 matches TransCode.ForgotPwd.
        /// </summary>
        CHANGEPWD_OTP_GEN = 200501,
        CHANGEPWD_OTP_VER = 200502,
        RESETPWD = 200503,

        SPANCALC = 201901,
        SPANCALC_CNF = 201902,
        SPANCALC_MISPLUS = 201903,

        /// <summary>
        /// EMF and BTP below reuse 202401 and 202402, so converting either number to a name may
        /// return either member, and one switch cannot list both as separate cases.
        /// </summary>
        USERSERVICES_EMF_ACTIVATION = 202401,
        USERSERVICES_FUNDAMENTALS_DATA = 202402,

        /// <summary>
        /// FO_MAXTRADE_INFO takes index 00 of the 3002 ScripMaster group although it is listed
        /// second.
        /// </summary>
        SCRIPMASTER = 300201,
        FO_MAXTRADE_INFO = 300200,
        SplitOrderFreezeQty = 300202,

        /// <summary>
        /// Report codes share prefix 3008, the value of TransCode.Report, but are listed out of
        /// order: 300838 and 300839 appear among lower indices.
        /// </summary>
        ORDER_REPORT = 300801,
        NETPOSTION_REPORT = 300802,
        DPSR_REPORT = 300803, //single call DP holding,bulk sell,realized
        DPAR_MARGIN_REPORT = 300804,
        LIMIT_REPORT = 300805,
        EMFLIMIT_REPORT = 300806,
        NCCURLIMIT_REPORT = 300807,
        COMMLIMIT_REPORT = 300808,
        CLIENT_AVAIL_LIMIT_REPORT = 300809,
        INTRADAYLIMIT_REPORT = 300810,
        EQSCRIPMARGIN_REPORT = 300811,
        BIGTOINVEST_REPORT = 300812,
        /// <summary>
        /// This value has seven digits, unlike its 3008xx neighbours; the seven-digit run resumes
        /// at 3008014 at the end of the enum.
        /// </summary>
        UNSETTLEDPOS_REPORT = 3008013,
        NFULWISEMARGIN_REPORT = 300814,
        EMFHOLDING_REPORT = 300815,
        EMFCOLATERAL_REPORT = 300816,
        ORDERDETAILS_REPORT = 300817,
        TRADEDETAILS_REPORT = 300818,
        TRAILDETAILS_REPORT = 300819,

        NFTRADEHISTORY_REPORT = 300820,
        NFTRADEDETAIL_REPORT = 300821,
        NFORDERDETAIL_REPORT = 300822,
        NFTRAILDETAILS_REPORT = 300839,
        DPDETAILS_REPORT = 300823,
        DPSRDPTOMARGIN_REPORT = 300824,
        DPSRMARGINTODP_REPORT = 300825,
        EXCHANGETRANSFER_REPORT = 300826,
        CAPITALGAIN_REPORT = 300827,

        CORPORATEACTIONS_REPORT = 300828,
        CHECKSELLDPQTY_REPORT = 300829,
        STOCKSQOFF_REPORT = 300830,
        BIGTOCNC_REPORT = 300831,
        BTPSQOFF_REPORT = 300832,
        BTPSQOFFEQ_REPORT = 300833,
        BTPSQOFFFO_REPORT = 300834,
        BASKETORDERRPT = 300838,

        IPOReports = 300835,
        OFSReports = 300836,
        BondReports = 300837,


        /// <summary>
        /// Order codes use prefix 3009, the value of TransCode.Order; the basket-order codes
        /// continue that run at indices 05 to 07.
        /// </summary>
        IPOOrder = 300901,
        IPOPendingOrderStatus = 300902,

        OFSOrder = 300903,
        BondOrder = 300904,

        CREATEUPDATEDELETE_BASKETORDER = 300905,
        RETRIEVE_BASKETORDER = 300906,
        RETRIEVEONE_BASKETORDER = 300907,


        /// <summary>
        /// Price alerts use prefix 3023 and alert-to-trade codes 3031, each the value of the
        /// TransCode member with that name.
        /// </summary>
        CREATE_PRICEALERT = 302301,
        UPDATE_PRICEALERT = 302302,
        RETRIEVEALL_PRICEALERT = 302303,
        RETRIEVE_PRICEALERT_BY_ID = 302304,
        RETRIEVE_PRICEALERT_BY_DATE = 302305,
        DELETE_PRICEALERT_ID = 302306,
        DELETE_All_PRICEALERT = 302307,

        CREATE_ALERTTOTRADE = 303101,
        UPDATE_ALERTTOTRADE = 303102,
        DELETE_ALERTTOTRADE = 303103,

        NEWS = 301601,
        NEWS_BY_ID = 301602,

        CREATE_MARKETWATCH = 301501,
        UPDATE_MARKETWATCH = 301502,
        RENAME_MARKETWATCH = 301503,
        /// <summary>
        /// Here RENAME is 03 and DELETE 04, while the DOCF group below swaps them, so the last two
        /// digits alone do not tell the operation.
        /// </summary>
        DELETE_MARKETWATCH = 301504,
        RETRIEVE_MARKETWATCH = 301505,
        RETRIEVEALL_MARKETWATCH = 301506,

        CREATE_DOCF = 201801,
        UPDATE_DOCF = 201802,
        DELETE_DOCF = 201803,
        RENAME_DOCF = 201804,
        RETRIEVEALL_DOCF = 201805,

        SUBSCRIBE_DOCF = 201806,

        /// <summary>
        /// Chart codes use prefix 3006, the value of TransCode.ChartData, with indices 01 to 16 and
        /// no gaps.
        /// </summary>
        INTRADAY_CHART = 300601,
        DAILY_CHART = 300602,

        HISTORY_CHART = 300603,
        DAILY_FUT_CONTRACT_CHART = 300604,
        HISTORY_FUT_CONTRACT_CHART = 300605,

        PIVOT_DATA = 300606,
        OI_DATA = 300607,
        IV_DATA = 300608,
        PUTCALL_RATIO = 300609,
        DELIVERY_QTY_PER = 300610,
        CORPORATEACTION_DATA = 300611,
        STOCK_PERFORMANCE = 300612,
        DATR_DATA = 300613,
        CORPORATEACTION_VERSION_DATA = 300614,
        CUSTOM_OI_DATA = 300615,
        VOLATILITY = 300616,

        SAVE_CHART_TEMPLATE = 303601,
        RETRIEVE_CHART_TEMPLATE = 303602,

        CREATE_CHART_TOOLINFO = 202501,
        UPDATE_CHART_TOOLINFO = 202502,
        DELETE_CHART_TOOLINFO = 202503,
        RETRIEVE_CHART_TOOLINFO = 202504,

        /// <summary>
        /// Prefix 2008 matches TransCode.Setting; MISPLUSRISKMARGIN is index 05 of the same group.
        /// </summary>
        SAVE_SETTING = 200801,
        UPDATE_SETTING = 200802,
        DELETE_SETTING = 200803,
        RETRIEVE_SETTING = 200804,
        MISPLUSRISKMARGIN = 200805,

        SAVE_NOTES = 202001,
        UPDATE_NOTES = 202002,
        DELETE_NOTES = 202003,
        RETRIEVE_NOTES = 202004,
        RETRIEVEALL_NOTES = 202005,

        /// <summary>
        /// Prefix 3034 matches TransCode.OCF; indices jump from 17 to 31, leaving 303418 to 303430
        /// unassigned.
        /// </summary>
        HIGHEST_GAINER = 303401,
        HIGHEST_LOOSER = 303402,
        TOP_TRADED_QTY = 303403,
        TOP_TRADED_TURNOVER = 303404,
        WEEK_52_HIGH = 303405,
        WEEK_52_LOW = 303406,
        VOLUMESHOCKER = 303407,

        OPEN_HIGH = 303408,
        OPEN_LOW = 303409,
        NEW_HIGH = 303410,
        NEW_LOW = 303411,
        LONG_BUILDUP = 303412,
        SHORT_BUILUP = 303413,
        LONG_UNWINDING = 303414,
        SHORT_COVERING = 303415,
        GREATEST_PREMIUM = 303416,
        GREATEST_DISCOUNT = 303417,

        CROSSING_52_WEEK_HIGH = 303431,
        CROSSING_52_WEEK_LOW = 303432,
        OI_NEW_DATA = 303437,

        FEED = 300501,
        GRAPH_HEAD = 300502,
        FEED_BY_COLUMN = 300503,
        FEED_TIME = 300504,
        PRE_OHLC = 300505,

        /// <summary>
        /// These repeat the two user-services values above; APPUPDATEINFO 202403 continues the 2024
        /// group of TransCode.AppUpdationInfo.
        /// </summary>
        EMF = 202401,
        BTP = 202402,

        APPUPDATEINFO = 202403,

        GENTXNREQID = 210303,
        TPINGEN = 210304,

        USEREXPERIENCE = 502101,
        DNTCUSTINFO = 202301,

        NEWLISTING = 301701,
        UPCOMING = 301702,
        CURRENTLIST = 301703,
        OFS = 301704,
        UPIHandler = 301705,
        Bond = 301706,

        /// <summary>
        /// These three are four-digit values, the width of TransCode codes, and 305901 to 305903
        /// below extend NormalAdmin's 3059.
        /// </summary>
        ScanRegister = 3027, //Retrieveal
        ScanRun = 3028,

        NormalAdmin = 3059,
        NormalAdminRegisterScan = 305901,
        NormalAdminDeleteScan = 305902,
        NormalAdminScanList = 305903,
        NormalAdminScanSubscribe = 30594,
        /// <summary>
        /// From BestFiveInquiry to VALIDATE_LOGIN_TOTP, the 36 members take consecutive values
        /// 3008014 to 3008049 in listing order.
        /// </summary>
        BestFiveInquiry = 3008014, BigToInvest = 3008015, CancelLongTermOrder = 3008016, DoPosPrintWithoutQuality = 3008017, DpCollateralDetails = 3008018, EquityBackUpDetails = 3008019, EquityLimitsAndMargins = 3008020, EquityOneCxlMsgRq = 3008021,
        EquityOrderDetails = 3008022, EquityOrderUpdate = 3008023, ExchangeMessage = 3008024, ExposureCommVarDetails = 3008025, FutureOptionLerSlpr = 3008026, GTTOrderPlace = 3008027, HomeEquityPositions = 3008028, LOGIN_WITH_OTP = 3008029,
        LOGIN_WITH_TOTP = 3008030, LongTermOrderStatus = 3008031, LongtermHolding = 3008032, MarginPledgeDoPosPrintRequest = 3008033, ModifyLongTermOrder = 3008034, ModifyOrder = 3008035, NonSurveillanceScripCTCLFlagListWithAlgoId = 3008036, OrderPadOrderConfirmation = 3008037,
        PanAssetClassAssociation = 3008038, PanwiseDpPendingWithdrawal = 3008039, PlaceLongTermOrderWithoutBO = 3008040, PlaceOrder = 3008041, ReportqueueResult = 3008042, SPECIFIC_DAILY_CHART = 3008043, SPECIFIC_HISTORY_CHART = 3008044, ScripMarginDetails = 3008045,
        SpanCalculatorHistory = 3008046, UCCPanAssetClassAssociationWithAPID = 3008047, VALIDATE_LOGIN_OTP = 3008048, VALIDATE_LOGIN_TOTP = 3008049
    }
}
