/*
 * Defines four data-holder classes for report and response rows: a derivative order row, a cash
 * trade row, a depository holding line and an exchange transfer message. Each class is built the
 * same way, as private backing fields behind public get/set properties plus an empty public
 * constructor, with no methods, validation or derived values. Properties can be set in any order,
 * and each value is read back as it was written. The order and trade classes share several
 * property names with matching types, such as ORDER_ID, CUSTOMER_ID and EXCH_ORDER_ID. Rows can
 * therefore be matched by value, but no object holds a reference to another.
 */
using Pelralix.TradeTiger.Global;

namespace Pelralix.PridaNia.Global.DFT
{
    /// <summary>
    /// Holds one derivative order row as received, with no checks: every setter stores the value
    /// unchanged, so ranges, formats and consistency between fields depend entirely on whoever
    /// fills the object. Unset numbers read as 0, and unset strings read as null.
    /// </summary>
    public class FnoOrderDetailDFTRptRespStruct
    {
        /// <summary>
        /// The property names are upper case with underscores. Renaming one changes the member name
        /// that any reflection-based binder, grid column or serializer sees, even though the
        /// backing field keeps its name.
        /// </summary>
        private string contractField;
        /// <summary>
        /// ORDER_ID, ORS_ORDER_ID and EXCH_ORDER_ID are three separate longs. Setting one never
        /// fills or checks the others, so a row can carry any mix of them, including all three at
        /// 0.
        /// </summary>
        private long orderIDField;
        /// <summary>
        /// A 64-bit signed value, so any long is accepted, including negatives.
        /// </summary>
        private long dpIDField;
        /// <summary>
        /// Codes are free text compared by exact characters, so "ab" and "AB " are different values
        /// under ordinary string equality, and null is also accepted.
        /// </summary>
        private string exchangeCodeField;
        /// <summary>
        /// Quantities are 64-bit signed. An int quantity widens into them implicitly, and a
        /// negative value is stored just as readily as a positive one.
        /// </summary>
        private long orderQTyField;
        /// <summary>
        /// Prices here are single-precision floats, which hold about seven significant digits. For
        /// example, 123456.78 is stored as 123456.78125, because values near that size are spaced
        /// 0.0078125 apart, so compare them with a tolerance rather than exact equality.
        /// </summary>
        private float orderPriceField;
        /// <summary>
        /// The scrip code is a string rather than a number, so leading zeros survive: "00123" and
        /// "123" stay distinct here, but would merge if parsed to a long.
        /// </summary>
        private string pelralixScripCodeField;
        private string orsExchangeMarketCodeField;
        private string channelCodeField;
        /// <summary>
        /// An ID assigned outside the exchange order ID. Both are longs and are set independently,
        /// so neither can be derived from the other here.
        /// </summary>
        private long orsOrderIDField;
        private long exchOrderIDField;
        /// <summary>
        /// Date and time values are kept as the strings received, with no parsing or format checks.
        /// Sorting or comparing them as strings follows character order, not time order, unless the
        /// incoming format happens to sort that way.
        /// </summary>
        private string orderDateTimeField;
        /// <summary>
        /// GOOD_TILL and GOOD_TILL_DATE are two independent strings, and nothing requires one to be
        /// filled when the other is.
        /// </summary>
        private string goodTillField;
        private string goodTillDateField;
        /// <summary>
        /// Shares its name and long type with CUSTOMER_ID in the cash trade class, which allows
        /// rows to be grouped by customer across both classes.
        /// </summary>
        private long customerIDField;
        /// <summary>
        /// Order type and side are plain strings, not enums, so any text, empty or null is
        /// accepted, and tests on them depend on the exact characters supplied.
        /// </summary>
        private string orderTypeField;
        private string buySellField;
        private string lastModDateTimeField;
        /// <summary>
        /// An average price of 0 looks the same whether 0 was supplied or nothing was set.
        /// </summary>
        private float avgPriceField;
        /// <summary>
        /// Open, disclosed, MIF and executed quantities are stored independently. Nothing here
        /// keeps them in step with ORDER_QTY, so any relation between them must be checked by the
        /// code that uses them.
        /// </summary>
        private long openQTyField;
        /// <summary>
        /// Status is free text. Any state machine over these values lives outside this class, which
        /// accepts any transition.
        /// </summary>
        private string orderStatusField;
        private string pvtOrderIndField;
        private long orderDisclosedQTyField;
        private long orderMifQTyField;
        private long orderExecQTyField;
        /// <summary>
        /// A trigger price of 0 cannot be told apart from one that was never set, because float
        /// fields default to 0.
        /// </summary>
        private float orderTriggerPriceField;
        private string segmentCodeField;
        /// <summary>
        /// The branch trader ID is a long while USER_ID is a string, so comparing the two needs a
        /// conversion.
        /// </summary>
        private long branchTraderIDField;
        private string userIDField;
        private string clientAccountField;
        private string clientGroupField;
        private string requestStatusField;
        /// <summary>
        /// Kept as text rather than bool, so any yes/no test on it depends on the exact string
        /// supplied.
        /// </summary>
        private string afterHourField;
        /// <summary>
        /// OH_ENTRY_DATE_TIME, WEB_RESPONSE_TIME, FOH_EXIT_DATE_TIME and EXCH_ACK_DATE_TIME are
        /// four independent strings. Their order in time is never checked, and any of them may be
        /// null.
        /// </summary>
        private string ohEntryDateTimeField;
        private string webResponseTimeField;
        private string fohExitDateTimeField;
        private string exchAckDateTimeField;
        /// <summary>
        /// As a float, a brokerage of 0.1 is stored as about 0.100000001490116, so summing many
        /// rows accumulates this rounding.
        /// </summary>
        private float brokerageField;
        private long dpClientIDField;
        private long participantCodeField;
        private long orsTokenIDField;
        /// <summary>
        /// UPDATE_DATE and UPDATE_USER are plain strings that are set only when assigned. Changing
        /// any other property does not touch them.
        /// </summary>
        private string updateDateField;
        private string updateUserField;
        private string instrumentTypeField;
        /// <summary>
        /// The expiry is raw text like the other date fields, so option rows with the same expiry
        /// may still differ if their formats differ.
        /// </summary>
        private string expiryDateField;
        private string optionTypeField;
        private float strikePriceField;
        /// <summary>
        /// CA_LEVEL is a long, stored as given, with no range check.
        /// </summary>
        private long caLevelField;
        private string allOrNoneField;
        private string openOrCloseField;
        private string fnoOrderTypeField;
        private string fnoSquareOffField;
        /// <summary>
        /// COVER_ORDER_ID is a string while ORDER_ID is a long. Matching them requires parsing, and
        /// parsing "007" to a long gives 7, which formats back as "7".
        /// </summary>
        private string coverOrderIDField;
        private float orderTrailingPriceField;
        private float orderTargetPriceField;
        /// <summary>
        /// UPPER_PRICE and LOWER_PRICE are independent floats. A lower value above the upper one is
        /// stored without complaint.
        /// </summary>
        private float upperPriceField;
        private float lowerPriceField;
        /// <summary>
        /// The child stop-loss and trailing prices are separate floats from the parent order's
        /// trailing and target prices, and none is derived from another.
        /// </summary>
        private float childSLPriceField;
        private float childTrailingPriceField;
        private string trailingStatusField;
        private string advOrderTypeField;
        private float childTrailByPriceField;
        /// <summary>
        /// PRODUCT_CODE and CHANNEL_USER are floats while most other codes and users are strings or
        /// longs. Any value placed here goes through single-precision rounding, so integer codes
        /// above 16,777,216 cannot all be represented exactly.
        /// </summary>
        private float productCodeField;
        /// <summary>
        /// For example, 16,777,217 assigned here is stored as 16,777,216, the nearest float with an
        /// even mantissa.
        /// </summary>
        private float channelUserField;

        /// <summary>
        /// A public parameterless constructor lets reflection-based serializers and data binders
        /// create instances. Removing it, or adding only constructors with parameters, stops them
        /// from doing so.
        /// </summary>
        public FnoOrderDetailDFTRptRespStruct()
        {
        }

        public string CONTRACT
        {
            // Every getter in this file returns the field with no side effects, so reading a
            // property any number of times never changes the object.
            get
            {
                return this.contractField;
            }
            // String setters store null as null rather than converting it to empty, so readers
            // must handle both.
            set
            {
                this.contractField = value;
            }
        }

        /// <summary>
        /// A zero ID is indistinguishable from an ID that was never set, because long fields
        /// default to 0.
        /// </summary>
        public long ORDER_ID
        {
            get
            {
                return this.orderIDField;
            }
            set
            {
                this.orderIDField = value;
            }
        }

        public long DP_ID
        {
            get
            {
                return this.dpIDField;
            }
            set
            {
                this.dpIDField = value;
            }
        }

        public string EXCHANGE_CODE
        {
            get
            {
                return this.exchangeCodeField;
            }
            set
            {
                this.exchangeCodeField = value;
            }
        }

        public long ORDER_QTY
        {
            get
            {
                return this.orderQTyField;
            }
            set
            {
                this.orderQTyField = value;
            }
        }

        /// <summary>
        /// Assigning a double here needs an explicit (float) cast, which rounds to the nearest
        /// float, while an int or long converts implicitly and may also round.
        /// </summary>
        public float ORDER_PRICE
        {
            get
            {
                return this.orderPriceField;
            }
            set
            {
                // At this scale the rounding is visible: 17500.05 lands on a grid spaced
                // 0.001953125 apart and is stored as 17500.05078125.
                this.orderPriceField = value;
            }
        }

        public string PELRALIX_SCRIP_CODE
        {
            get
            {
                return this.pelralixScripCodeField;
            }
            set
            {
                this.pelralixScripCodeField = value;
            }
        }

        public string ORS_EXCHANGE_MARKET_CODE
        {
            get
            {
                return this.orsExchangeMarketCodeField;
            }
            set
            {
                this.orsExchangeMarketCodeField = value;
            }
        }

        public string CHANNEL_CODE
        {
            get
            {
                return this.channelCodeField;
            }
            set
            {
                this.channelCodeField = value;
            }
        }

        public long ORS_ORDER_ID
        {
            get
            {
                return this.orsOrderIDField;
            }
            set
            {
                this.orsOrderIDField = value;
            }
        }

        /// <summary>
        /// A long holds up to 9,223,372,036,854,775,807, so any exchange order number within that
        /// range round-trips exactly, unlike the float fields.
        /// </summary>
        public long EXCH_ORDER_ID
        {
            get
            {
                return this.exchOrderIDField;
            }
            set
            {
                this.exchOrderIDField = value;
            }
        }

        /// <summary>
        /// Kept as received. Converting it to a time needs a parse with the source's format, and a
        /// null here fails most parsers.
        /// </summary>
        public string ORDER_DATE_TIME
        {
            get
            {
                return this.orderDateTimeField;
            }
            set
            {
                this.orderDateTimeField = value;
            }
        }

        public string GOOD_TILL
        {
            get
            {
                return this.goodTillField;
            }
            set
            {
                this.goodTillField = value;
            }
        }

        public string GOOD_TILL_DATE
        {
            get
            {
                return this.goodTillDateField;
            }
            set
            {
                this.goodTillDateField = value;
            }
        }

        public long CUSTOMER_ID
        {
            get
            {
                return this.customerIDField;
            }
            set
            {
                this.customerIDField = value;
            }
        }

        public string ORDER_TYPE
        {
            get
            {
                return this.orderTypeField;
            }
            set
            {
                this.orderTypeField = value;
            }
        }

        public string BUY_SELL
        {
            get
            {
                return this.buySellField;
            }
            set
            {
                this.buySellField = value;
            }
        }

        public string LAST_MOD_DATE_TIME
        {
            get
            {
                return this.lastModDateTimeField;
            }
            set
            {
                this.lastModDateTimeField = value;
            }
        }

        public float AVG_PRICE
        {
            get
            {
                return this.avgPriceField;
            }
            set
            {
                this.avgPriceField = value;
            }
        }

        /// <summary>
        /// Code that checks OPEN_QTY plus ORDER_EXEC_QTY against ORDER_QTY does the sum in long
        /// arithmetic. Nothing here guarantees that the numbers agree.
        /// </summary>
        public long OPEN_QTY
        {
            get
            {
                return this.openQTyField;
            }
            set
            {
                this.openQTyField = value;
            }
        }

        public string ORDER_STATUS
        {
            get
            {
                return this.orderStatusField;
            }
            set
            {
                this.orderStatusField = value;
            }
        }

        public string PVT_ORDER_IND
        {
            get
            {
                return this.pvtOrderIndField;
            }
            set
            {
                this.pvtOrderIndField = value;
            }
        }

        public long ORDER_DISCLOSED_QTY
        {
            get
            {
                return this.orderDisclosedQTyField;
            }
            set
            {
                this.orderDisclosedQTyField = value;
            }
        }

        public long ORDER_MIF_QTY
        {
            get
            {
                return this.orderMifQTyField;
            }
            set
            {
                this.orderMifQTyField = value;
            }
        }

        public long ORDER_EXEC_QTY
        {
            get
            {
                return this.orderExecQTyField;
            }
            set
            {
                this.orderExecQTyField = value;
            }
        }

        /// <summary>
        /// A NaN stored in this or any other float property compares unequal to everything, itself
        /// included, so equality tests on it always fail.
        /// </summary>
        public float ORDER_TRIGGER_PRICE
        {
            get
            {
                return this.orderTriggerPriceField;
            }
            set
            {
                this.orderTriggerPriceField = value;
            }
        }

        public string SEGMENT_CODE
        {
            get
            {
                return this.segmentCodeField;
            }
            set
            {
                this.segmentCodeField = value;
            }
        }

        public long BRANCH_TRADER_ID
        {
            get
            {
                return this.branchTraderIDField;
            }
            set
            {
                this.branchTraderIDField = value;
            }
        }

        public string USER_ID
        {
            get
            {
                return this.userIDField;
            }
            set
            {
                this.userIDField = value;
            }
        }

        public string CLIENT_ACCOUNT
        {
            get
            {
                return this.clientAccountField;
            }
            set
            {
                this.clientAccountField = value;
            }
        }

        public string CLIENT_GROUP
        {
            get
            {
                return this.clientGroupField;
            }
            set
            {
                this.clientGroupField = value;
            }
        }

        public string REQUEST_STATUS
        {
            get
            {
                return this.requestStatusField;
            }
            set
            {
                this.requestStatusField = value;
            }
        }

        public string AFTER_HOUR
        {
            get
            {
                return this.afterHourField;
            }
            set
            {
                this.afterHourField = value;
            }
        }

        public string OH_ENTRY_DATE_TIME
        {
            get
            {
                return this.ohEntryDateTimeField;
            }
            set
            {
                this.ohEntryDateTimeField = value;
            }
        }

        public string WEB_RESPONSE_TIME
        {
            get
            {
                return this.webResponseTimeField;
            }
            set
            {
                this.webResponseTimeField = value;
            }
        }

        public string FOH_EXIT_DATE_TIME
        {
            get
            {
                return this.fohExitDateTimeField;
            }
            set
            {
                this.fohExitDateTimeField = value;
            }
        }

        public string EXCH_ACK_DATE_TIME
        {
            get
            {
                return this.exchAckDateTimeField;
            }
            set
            {
                this.exchAckDateTimeField = value;
            }
        }

        /// <summary>
        /// Decimal amounts need an explicit (float) cast to be assigned here, and the cast loses
        /// precision beyond about seven significant digits.
        /// </summary>
        public float BROKERAGE
        {
            get
            {
                return this.brokerageField;
            }
            set
            {
                this.brokerageField = value;
            }
        }

        public long DP_CLIENT_ID
        {
            get
            {
                return this.dpClientIDField;
            }
            set
            {
                this.dpClientIDField = value;
            }
        }

        public long PARTICIPANT_CODE
        {
            get
            {
                return this.participantCodeField;
            }
            set
            {
                this.participantCodeField = value;
            }
        }

        public long ORS_TOKEN_ID
        {
            get
            {
                return this.orsTokenIDField;
            }
            set
            {
                this.orsTokenIDField = value;
            }
        }

        public string UPDATE_DATE
        {
            get
            {
                return this.updateDateField;
            }
            set
            {
                this.updateDateField = value;
            }
        }

        public string UPDATE_USER
        {
            get
            {
                return this.updateUserField;
            }
            set
            {
                this.updateUserField = value;
            }
        }

        public string INSTRUMENT_TYPE
        {
            get
            {
                return this.instrumentTypeField;
            }
            set
            {
                this.instrumentTypeField = value;
            }
        }

        /// <summary>
        /// Options rows usually set this together with STRIKE_PRICE and OPTION_TYPE. This class
        /// accepts any one of them alone.
        /// </summary>
        public string EXPIRY_DATE
        {
            get
            {
                return this.expiryDateField;
            }
            set
            {
                this.expiryDateField = value;
            }
        }

        public string OPTION_TYPE
        {
            get
            {
                return this.optionTypeField;
            }
            set
            {
                this.optionTypeField = value;
            }
        }

        /// <summary>
        /// Strike price, expiry and option type are only meaningful together for options, but
        /// nothing here enforces that. For futures or cash rows they may be left at 0 or null.
        /// </summary>
        public float STRIKE_PRICE
        {
            get
            {
                return this.strikePriceField;
            }
            set
            {
                this.strikePriceField = value;
            }
        }

        public long CA_LEVEL
        {
            get
            {
                return this.caLevelField;
            }
            set
            {
                this.caLevelField = value;
            }
        }

        public string ALL_OR_NONE
        {
            get
            {
                return this.allOrNoneField;
            }
            set
            {
                this.allOrNoneField = value;
            }
        }

        public string OPEN_OR_CLOSE
        {
            get
            {
                return this.openOrCloseField;
            }
            set
            {
                this.openOrCloseField = value;
            }
        }

        public string FNO_ORDER_TYPE
        {
            get
            {
                return this.fnoOrderTypeField;
            }
            set
            {
                this.fnoOrderTypeField = value;
            }
        }

        public string FNO_SQUAREOFF
        {
            get
            {
                return this.fnoSquareOffField;
            }
            set
            {
                this.fnoSquareOffField = value;
            }
        }

        /// <summary>
        /// Stored as text with no link to ORDER_ID or to any other row.
        /// </summary>
        public string COVER_ORDER_ID
        {
            get
            {
                return this.coverOrderIDField;
            }
            set
            {
                this.coverOrderIDField = value;
            }
        }

        public float ORDER_TRAILING_PRICE
        {
            get
            {
                return this.orderTrailingPriceField;
            }
            set
            {
                this.orderTrailingPriceField = value;
            }
        }

        public float ORDER_TARGET_PRICE
        {
            get
            {
                return this.orderTargetPriceField;
            }
            set
            {
                this.orderTargetPriceField = value;
            }
        }

        /// <summary>
        /// Accepts any float, including a negative value or infinity.
        /// </summary>
        public float UPPER_PRICE
        {
            get
            {
                return this.upperPriceField;
            }
            set
            {
                this.upperPriceField = value;
            }
        }

        public float LOWER_PRICE
        {
            get
            {
                return this.lowerPriceField;
            }
            set
            {
                this.lowerPriceField = value;
            }
        }

        public float CHILD_SL_PRICE
        {
            get
            {
                return this.childSLPriceField;
            }
            set
            {
                this.childSLPriceField = value;
            }
        }

        public float CHILD_TRAILING_PRICE
        {
            get
            {
                return this.childTrailingPriceField;
            }
            set
            {
                this.childTrailingPriceField = value;
            }
        }

        public string TRAILING_STATUS
        {
            get
            {
                return this.trailingStatusField;
            }
            set
            {
                this.trailingStatusField = value;
            }
        }

        public string ADV_ORDER_TYPE
        {
            get
            {
                return this.advOrderTypeField;
            }
            set
            {
                this.advOrderTypeField = value;
            }
        }

        public float CHILD_TRAIL_BY_PRICE
        {
            get
            {
                return this.childTrailByPriceField;
            }
            set
            {
                this.childTrailByPriceField = value;
            }
        }

        /// <summary>
        /// Single-precision value; see the note on prices above.
        /// </summary>
        public float PRODUCT_CODE
        {
            get
            {
                return this.productCodeField;
            }
            set
            {
                this.productCodeField = value;
            }
        }

        /// <summary>
        /// CHANNEL_USER is a float like PRODUCT_CODE, so an integer user number goes through the
        /// same rounding as the note on 101 shows.
        /// </summary>
        public float CHANNEL_USER
        {
            get
            {
                return this.channelUserField;
            }
            set
            {
                this.channelUserField = value;
            }
        }
    }

    /// <summary>
    /// Holds one cash-market trade row. As with the order row, values are stored unchecked, and
    /// unset numbers read as 0.
    /// </summary>
    public class CashTradeDetailsDFTRptRespStruct
    {
        /// <summary>
        /// INTERNAL_TRADE_ID and TRADE_ID are two independent longs, and neither is generated or
        /// checked here.
        /// </summary>
        private long internalTradeIDField;
        private string exchangeCodeField;
        private string segmentCodeField;
        private long tradeIDField;
        private string channelCodeField;
        /// <summary>
        /// ORDER_ID and EXCH_ORDER_ID use the same names and long type as in the order class. A
        /// trade can be paired with an order only by comparing these values.
        /// </summary>
        private long orderIDField;
        private long customerIDField;
        private string buySellField;
        private string orsExchangeMarketCodeField;
        private string pelralixScripCodeField;
        /// <summary>
        /// Quantity is a long and price a float. Multiplying them in C# converts the long to float,
        /// so a product computed from these fields is a float too.
        /// </summary>
        private long tradeQTyField;
        private float tradePriceField;
        /// <summary>
        /// The trade time is kept as the raw string, with no parsing.
        /// </summary>
        private string tradeDateTimeField;
        /// <summary>
        /// TRADE_AMOUNT and TOTAL_TRADE_AMOUNT are floats and are not computed from quantity and
        /// price here. At a magnitude of one million, floats are spaced 0.0625 apart, so 1000000.05
        /// is stored as 1000000.0625, and paise-level totals can drift.
        /// </summary>
        private float tradeAmountField;
        private string exchAckDateTimeField;
        /// <summary>
        /// Not computed as a running sum here. It holds whatever total the source supplied, which
        /// may not equal the sum of TRADE_AMOUNT values.
        /// </summary>
        private float totalTradeAmountField;
        private string updateDateField;
        private string updateUserField;
        /// <summary>
        /// Defaults to 0 when the source leaves it out, the same as ORDER_ID.
        /// </summary>
        private long exchOrderIDField;

        /// <summary>
        /// A public parameterless constructor lets reflection-based serializers and binders create
        /// instances.
        /// </summary>
        public CashTradeDetailsDFTRptRespStruct()
        {
        }

        /// <summary>
        /// Unset IDs read as 0, so 0 cannot serve as a real trade ID when telling filled rows from
        /// empty ones.
        /// </summary>
        public long INTERNAL_TRADE_ID
        {
            get
            {
                return this.internalTradeIDField;
            }
            set
            {
                this.internalTradeIDField = value;
            }
        }

        public string EXCHANGE_CODE
        {
            get
            {
                return this.exchangeCodeField;
            }
            set
            {
                this.exchangeCodeField = value;
            }
        }

        public string SEGMENT_CODE
        {
            get
            {
                return this.segmentCodeField;
            }
            set
            {
                this.segmentCodeField = value;
            }
        }

        public long TRADE_ID
        {
            get
            {
                return this.tradeIDField;
            }
            set
            {
                this.tradeIDField = value;
            }
        }

        public string CHANNEL_CODE
        {
            get
            {
                return this.channelCodeField;
            }
            set
            {
                this.channelCodeField = value;
            }
        }

        public long ORDER_ID
        {
            get
            {
                return this.orderIDField;
            }
            set
            {
                this.orderIDField = value;
            }
        }

        public long CUSTOMER_ID
        {
            get
            {
                return this.customerIDField;
            }
            set
            {
                this.customerIDField = value;
            }
        }

        public string BUY_SELL
        {
            get
            {
                return this.buySellField;
            }
            set
            {
                this.buySellField = value;
            }
        }

        public string ORS_EXCHANGE_MARKET_CODE
        {
            get
            {
                return this.orsExchangeMarketCodeField;
            }
            set
            {
                this.orsExchangeMarketCodeField = value;
            }
        }

        public string PELRALIX_SCRIP_CODE
        {
            get
            {
                return this.pelralixScripCodeField;
            }
            set
            {
                this.pelralixScripCodeField = value;
            }
        }

        /// <summary>
        /// A long quantity, so a negative trade quantity is stored without a check.
        /// </summary>
        public long TRADE_QTY
        {
            get
            {
                return this.tradeQTyField;
            }
            set
            {
                this.tradeQTyField = value;
            }
        }

        public float TRADE_PRICE
        {
            get
            {
                return this.tradePriceField;
            }
            set
            {
                this.tradePriceField = value;
            }
        }

        public string TRADE_DATE_TIME
        {
            get
            {
                return this.tradeDateTimeField;
            }
            set
            {
                this.tradeDateTimeField = value;
            }
        }

        /// <summary>
        /// The setter stores the float as given. A value computed elsewhere in double or decimal is
        /// rounded once by the cast into this property.
        /// </summary>
        public float TRADE_AMOUNT
        {
            get
            {
                return this.tradeAmountField;
            }
            set
            {
                this.tradeAmountField = value;
            }
        }

        public string EXCH_ACK_DATE_TIME
        {
            get
            {
                return this.exchAckDateTimeField;
            }
            set
            {
                this.exchAckDateTimeField = value;
            }
        }

        public float TOTAL_TRADE_AMOUNT
        {
            get
            {
                return this.totalTradeAmountField;
            }
            set
            {
                this.totalTradeAmountField = value;
            }
        }

        public string UPDATE_DATE
        {
            get
            {
                return this.updateDateField;
            }
            set
            {
                this.updateDateField = value;
            }
        }

        public string UPDATE_USER
        {
            get
            {
                return this.updateUserField;
            }
            set
            {
                this.updateUserField = value;
            }
        }

        public long EXCH_ORDER_ID
        {
            get
            {
                return this.exchOrderIDField;
            }
            set
            {
                this.exchOrderIDField = value;
            }
        }
    }

    /// <summary>
    /// Holds one depository holding line. Balances are ints and values are longs, and none of the
    /// values are derived from each other inside this class.
    /// </summary>
    public class DpsrDpDetailsDFTRespStruct
    {
        /// <summary>
        /// Property names in this class are PascalCase, unlike the upper-case names in the order
        /// and trade classes, so binders and serializers see differently cased names.
        /// </summary>
        private string scripCodeField;
        /// <summary>
        /// Balances are 32-bit, so a quantity above 2,147,483,647 cannot be stored. Unset balances
        /// read as 0.
        /// </summary>
        private int dPBalanceACField;
        /// <summary>
        /// The four balances are separate ints. Adding them in default unchecked int arithmetic
        /// wraps past 2,147,483,647 to a negative number, so totals need long arithmetic.
        /// </summary>
        private int offMarketBlockedBalanceField;
        private int pledgedBalanceField;
        private int sKLockedBalanceField;
        /// <summary>
        /// Tradeable defaults to false, so a row whose flag was never filled looks non-tradeable.
        /// </summary>
        private bool tradeableField;
        /// <summary>
        /// LTP and the haircut fields are whole numbers (long), so any fractional part must already
        /// have been removed or scaled before it is set.
        /// </summary>
        private long lTPField;
        /// <summary>
        /// DPHairCut is a long stored as given. Its scale and units are not defined here.
        /// </summary>
        private long dPHairCutField;
        /// <summary>
        /// ValueBeforeHairCut and ValueAfterHairCut are stored as given. This class does not
        /// compute them from LTP, the balances or DPHairCut, so they can disagree with those fields
        /// if the source does.
        /// </summary>
        private long valueBeforeHairCutField;
        private long valueAfterHairCutField;
        /// <summary>
        /// ErrorStatus and ErrorMsg are null until set. Code that reads them should treat null and
        /// empty as possible values.
        /// </summary>
        private string errorStatusField;
        /// <summary>
        /// ErrorMsg is set independently of ErrorStatus, so either can be present without the
        /// other.
        /// </summary>
        private string errorMsgField;

        /// <summary>
        /// A public parameterless constructor lets reflection-based serializers and binders create
        /// instances.
        /// </summary>
        public DpsrDpDetailsDFTRespStruct()
        {
        }

        /// <summary>
        /// The scrip code is a string, so leading zeros and any padding survive as supplied.
        /// </summary>
        public string ScripCode
        {
            get
            {
                return this.scripCodeField;
            }
            set
            {
                this.scripCodeField = value;
            }
        }

        /// <summary>
        /// Assigning a long requires an explicit (int) cast, which in unchecked code drops the high
        /// bits: (int)3,000,000,000L becomes -1,294,967,296.
        /// </summary>
        public int DPBalanceAC
        {
            get
            {
                return this.dPBalanceACField;
            }
            set
            {
                this.dPBalanceACField = value;
            }
        }

        public int OffMarketBlockedBalance
        {
            get
            {
                return this.offMarketBlockedBalanceField;
            }
            set
            {
                this.offMarketBlockedBalanceField = value;
            }
        }

        public int PledgedBalance
        {
            get
            {
                return this.pledgedBalanceField;
            }
            set
            {
                this.pledgedBalanceField = value;
            }
        }

        public int SKLockedBalance
        {
            get
            {
                return this.sKLockedBalanceField;
            }
            set
            {
                this.sKLockedBalanceField = value;
            }
        }

        /// <summary>
        /// The flag is stored as given and is not derived from the balances or ErrorStatus.
        /// </summary>
        public bool Tradeable
        {
            get
            {
                return this.tradeableField;
            }
            set
            {
                this.tradeableField = value;
            }
        }

        /// <summary>
        /// Assigning a double needs an explicit (long) cast, which truncates toward zero, so 99.99
        /// becomes 99 and -99.99 becomes -99.
        /// </summary>
        public long LTP
        {
            get
            {
                return this.lTPField;
            }
            set
            {
                this.lTPField = value;
            }
        }

        public long DPHairCut
        {
            get
            {
                return this.dPHairCutField;
            }
            set
            {
                this.dPHairCutField = value;
            }
        }

        /// <summary>
        /// ValueBeforeHairCut and ValueAfterHairCut are longs, so a product of a balance and LTP
        /// computed in long arithmetic fits unless it exceeds about 9.2e18.
        /// </summary>
        public long ValueBeforeHairCut
        {
            get
            {
                return this.valueBeforeHairCutField;
            }
            set
            {
                this.valueBeforeHairCutField = value;
            }
        }

        public long ValueAfterHairCut
        {
            get
            {
                return this.valueAfterHairCutField;
            }
            set
            {
                this.valueAfterHairCutField = value;
            }
        }

        /// <summary>
        /// Free text. Deciding whether a row is an error depends on how readers interpret this
        /// string, since the class sets no flag.
        /// </summary>
        public string ErrorStatus
        {
            get
            {
                return this.errorStatusField;
            }
            set
            {
                this.errorStatusField = value;
            }
        }

        public string ErrorMsg
        {
            get
            {
                return this.errorMsgField;
            }
            set
            {
                this.errorMsgField = value;
            }
        }
    }

    /// <summary>
    /// Carries only the text message returned for an exchange transfer. Message is null until it is
    /// set.
    /// </summary>
    public class ExchangeTransferDFTRptRespStruct
    {
        /// <summary>
        /// The only field, so an instance carries no status code. Success or failure can be read
        /// only from the text.
        /// </summary>
        private string messageField;

        /// <summary>
        /// A public parameterless constructor lets reflection-based serializers and binders create
        /// instances.
        /// </summary>
        public ExchangeTransferDFTRptRespStruct()
        {
        }

        /// <summary>
        /// Returns null until assigned, so string.IsNullOrEmpty covers both the unset and the empty
        /// case.
        /// </summary>
        public string Message
        {
            get
            {
                return this.messageField;
            }
            set
            {
                this.messageField = value;
            }
        }
    }
}
