/*
 * Carries one mutual fund order through the application as a mutable record: identifiers for the
 * fund, scheme and customer, the order's amount or units, the systematic plan schedule, and the
 * scheme's purchase, redemption and top-up limits. Each property reads or writes its own private
 * field, so no value is derived from another and nothing is validated. Setting one property never
 * changes a different one. Callers can fill the properties in any order, read them back later, and
 * call Clone to take a separate snapshot before editing. No locking is done, so this code does
 * nothing to coordinate several threads writing one instance at once.
 */
using System;

using Newtonsoft.Json;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Holds one mutual fund order together with the scheme's investment, redemption, switch and
    /// systematic plan limits, so a single object can carry an order from entry screens through to
    /// submission and reports.
    /// </summary>
    public partial class MFOrderInfo : ICloneable
    {
        #region Private Variables

        /// <summary>
        /// Every field is a plain backing store with no validation, so callers must check ranges,
        /// formats and nulls themselves before using a value.
        /// </summary>
        private string m_fundName;
        /// <summary>
        /// Code and name are separate fields, so a caller that changes FundCode must also update
        /// FundName, or the two can describe different funds.
        /// </summary>
        private string m_fundCode;
        private string m_schemeName;
        /// <summary>
        /// Like the fund pair, SchemeCode and SchemeName are never checked against each other here.
        /// </summary>
        private string m_schemeCode;
        /// <summary>
        /// Enum fields default to the member whose value is zero when the object is freshly
        /// constructed.
        /// </summary>
        private Constants.MFOrderType m_orderType;
        /// <summary>
        /// Both enum fields start at their zero member, so a fresh object already reports an order
        /// type and a trade type. A caller cannot tell from these values alone whether a type was
        /// actually chosen.
        /// </summary>
        private Constants.MFOrderTradeType m_tradeType;
        /// <summary>
        /// m_dividOption, m_reInvt and m_dividReInvest are three unrelated strings, and writing one
        /// leaves the other two as they were.
        /// </summary>
        private string m_dividOption;
        /// <summary>
        /// Date and time values are kept as strings, so their format is whatever the producer
        /// supplied and nothing here parses or checks it.
        /// </summary>
        private string m_closeDate;
        /// <summary>
        /// Numeric fields default to zero, so zero cannot be told apart from a value that was never
        /// set.
        /// </summary>
        private double m_currentAmt;
        /// <summary>
        /// Doubles use binary floating point, so sums drift: 0.1 + 0.2 yields 0.30000000000000004.
        /// Figures such as NAV times units therefore need rounding or a tolerance before they are
        /// compared with ==.
        /// </summary>
        private double m_currentNAV;
        /// <summary>
        /// Identifiers are strings, so a value like "00123" keeps its leading zeros and is compared
        /// character by character; "00123" and "123" are not equal.
        /// </summary>
        private string m_shareOrdID;
        private string m_orderRMSCode;
        /// <summary>
        /// The price is a plain double, and nothing in this class ties it to CurrentNAV or
        /// CurrentAmt.
        /// </summary>
        private double m_ltp;
        /// <summary>
        /// Held as text and passed through untouched.
        /// </summary>
        private string m_s2kID;
        /// <summary>
        /// The full name and the three name parts are separate fields. CustomerName is not built
        /// from the first, middle and last names, so changing a part leaves CustomerName unchanged.
        /// </summary>
        private string m_customerName;
        private string m_customerID;
        private string m_customerFirstName;
        private string m_customerMiddleName;
        private string m_customerLastName;
        /// <summary>
        /// m_requestID and m_recommendedRequestID are distinct fields, and filling one never fills
        /// the other.
        /// </summary>
        private string m_requestID;
        /// <summary>
        /// Kept as text, so any arithmetic on it needs the caller to parse it first, and int.Parse
        /// throws on null or non-numeric input.
        /// </summary>
        private string m_exchIndex;
        private double m_amount;
        private double m_units;
        private double m_extAmount;
        private double m_extUnits;
        /// <summary>
        /// Folio numbers are strings, so leading zeros and any letters survive unchanged.
        /// </summary>
        private string m_folioNo;
        private string m_schemeType;
        private string m_transType;
        private double m_initialAmount;
        /// <summary>
        /// InstallmentAmount is not checked against SipMinInvest or SIPMinInvestMulti here. An
        /// installment below the scheme minimum is stored as readily as any other value.
        /// </summary>
        private double m_installmentAmount;
        /// <summary>
        /// The sequence is text, and ordinal sorting puts "10" before "9", so numeric ordering
        /// needs parsing.
        /// </summary>
        private string m_sipSeq;
        private string m_sipDates;
        private string m_sipStartDate;
        /// <summary>
        /// The next installment date is stored, not calculated, so it does not move when
        /// SipStartDate, SipFrequency or SipDates change.
        /// </summary>
        private string m_nextInstallmentDate;
        private string m_sipType;
        /// <summary>
        /// Comparing date strings directly depends on their format. Ordinal comparison looks at the
        /// first characters, so a day-first string starting with 05 sorts before one starting with
        /// 10 whatever their years. Parse both before checking that the end follows the start.
        /// </summary>
        private string m_sipEndDate;
        /// <summary>
        /// Request status is free text, so any state check must match the producer's exact string,
        /// including case.
        /// </summary>
        private string m_requestStatus;
        /// <summary>
        /// Installment count is stored as a double, so a fractional count is accepted here and must
        /// be rejected elsewhere if it matters.
        /// </summary>
        private double m_sipInstallments;
        /// <summary>
        /// The schedule total is not computed here: 12 installments of 1000 come to 12000 only if a
        /// caller multiplies SipInstallments by InstallmentAmount.
        /// </summary>
        private string m_sipFrequency;
        private string m_reInvt;
        /// <summary>
        /// Type2 and Type3 are opaque strings passed through unchanged.
        /// </summary>
        private string m_type2;
        private string m_type3;
        /// <summary>
        /// The redeem minimum and multiple pairs work together: with a minimum of 500 and a
        /// multiple of 100, amounts of 500, 600 and 700 pass, while 550 does not.
        /// </summary>
        private double m_minRedeemAmt;
        /// <summary>
        /// A multiple left at its default of zero needs care. In C#, 550 % 0.0 gives NaN rather
        /// than throwing, and any comparison with NaN is false, so a test written as remainder == 0
        /// fails for every amount.
        /// </summary>
        private double m_mulRedeemAmt;
        private double m_minRedeemUnit;
        /// <summary>
        /// Unit multiples meet binary rounding: 0.3 % 0.1 gives 0.09999999999999998 rather than 0.
        /// A units check against a fractional multiple therefore needs a tolerance.
        /// </summary>
        private double m_mulRedeemUnit;
        /// <summary>
        /// The AddInvest and AddMultiInvest pair is stored apart from the MinInvest pair, so a
        /// caller must choose whichever pair fits the order being checked.
        /// </summary>
        private double m_addMultiInvest;
        private double m_addInvest;
        private double m_minInvestMulti;
        /// <summary>
        /// The purchase minimum and its multiple follow the same pattern: a minimum of 5000 with a
        /// multiple of 1 allows any amount from 5000 upward.
        /// </summary>
        private double m_minInvest;
        private double m_sipMinInvestMulti;
        /// <summary>
        /// SIPFstInvest, SipMinInvest and InstallmentAmount are separate values, and none is copied
        /// into another.
        /// </summary>
        private double m_sipFstInvest;
        /// <summary>
        /// m_switchScheme and m_switchCode are separate strings, and filling one does not fill the
        /// other.
        /// </summary>
        private string m_switchScheme;
        /// <summary>
        /// Availability flags are strings rather than booleans, so comparisons must match the exact
        /// text the source sends.
        /// </summary>
        private string m_sipAvailable;
        /// <summary>
        /// The four availability flags are independent. Nothing here requires any combination, so
        /// switch can read as available while purchase does not.
        /// </summary>
        private string m_switchAvailable;
        private string m_redeemAvailable;
        private string m_purchaseAvailable;
        /// <summary>
        /// These three flags are text like the availability flags, and this class fixes no set of
        /// allowed values for them.
        /// </summary>
        private string m_sk_Flag;
        private string m_nfo_Flag;
        private string m_fmp_Flag;
        /// <summary>
        /// The report name is stored with the order, and no other member here reads it.
        /// </summary>
        private string m_reportName;
        private double m_sipMinInvest;
        private double m_sipIncrInvest;
        private double m_sipIncrInvestMul;
        /// <summary>
        /// Cut-off times are strings, so deciding whether an order is late means parsing them.
        /// Compared as text, "15:00" sorts before "9:30".
        /// </summary>
        private string m_redeemCutOffTime;
        private string m_purchaseCutOffTime;
        /// <summary>
        /// The recommended group repeats items that also exist for the order itself, such as
        /// request ID and order type, and nothing here keeps the two sets in step.
        /// </summary>
        private string m_recommendedLoginID;
        private string m_recommendedExchangeName;
        private string m_recommendedScripName;
        private string m_recommendedRequestID;
        /// <summary>
        /// RecommendedOrderType is a string while OrderType is an enum, so relating them needs a
        /// conversion such as Enum.TryParse, which returns false when the text matches no member.
        /// </summary>
        private string m_recommendedOrderType;
        private string m_dividReInvest;
        /// <summary>
        /// m_redeemFlag and m_redeemAvailable are separate strings with no link between them.
        /// </summary>
        private string m_redeemFlag;
        private string m_switchCode;
        /// <summary>
        /// Stored as text like the other flags.
        /// </summary>
        private string m_autoSweep;
        /// <summary>
        /// The serial number is kept as a string, so leading zeros survive.
        /// </summary>
        private string m_intInvestmentAccountSerialNo;
        /// <summary>
        /// The advisory code is passed through unchanged.
        /// </summary>
        private string m_advisoryCode;

        #endregion

        /// <summary>
        /// Leaves every field at its default: strings null, numbers zero, enums at their zero
        /// member.
        /// </summary>
        public MFOrderInfo()
        {
        }

        #region Define Properties

        /// <summary>
        /// Under Json.NET's default settings, public read/write properties like this one become
        /// JSON keys under their property names, and private fields are skipped. Renaming a
        /// property therefore changes the key produced.
        /// </summary>
        public string FundName
        {
            get
            {
                return this.m_fundName;
            }

            // The setter stores the reference it is given, including null or an empty string, and
            // the getter returns that same reference.
            set
            {
                this.m_fundName = value;
            }
        }

        public string FundCode
        {
            get
            {
                return this.m_fundCode;
            }

            set
            {
                this.m_fundCode = value;
            }
        }

        public string SchemeName
        {
            get
            {
                return this.m_schemeName;
            }

            set
            {
                this.m_schemeName = value;
            }
        }

        public string SchemeCode
        {
            get
            {
                return this.m_schemeCode;
            }

            set
            {
                this.m_schemeCode = value;
            }
        }

        /// <summary>
        /// Order type and trade type are separate enums, and nothing here keeps them consistent
        /// with each other.
        /// </summary>
        public Constants.MFOrderType OrderType
        {
            get
            {
                return this.m_orderType;
            }

            set
            {
                this.m_orderType = value;
            }
        }

        /// <summary>
        /// TradeType can be changed after OrderType without any check, so code that switches on
        /// both must handle pairings it does not expect.
        /// </summary>
        public Constants.MFOrderTradeType TradeType
        {
            get
            {
                return this.m_tradeType;
            }

            set
            {
                this.m_tradeType = value;
            }
        }

        public string DividOption
        {
            get
            {
                return this.m_dividOption;
            }

            set
            {
                this.m_dividOption = value;
            }
        }

        public string CloseDate
        {
            get
            {
                return this.m_closeDate;
            }

            set
            {
                this.m_closeDate = value;
            }
        }

        public double CurrentAmt
        {
            get
            {
                return this.m_currentAmt;
            }

            // Numeric setters accept any double, including negatives, NaN and infinity, and store
            // them as given.
            set
            {
                this.m_currentAmt = value;
            }
        }

        public double CurrentNAV
        {
            get
            {
                return this.m_currentNAV;
            }

            set
            {
                this.m_currentNAV = value;
            }
        }

        public string ShareOrdID
        {
            get
            {
                return this.m_shareOrdID;
            }

            set
            {
                this.m_shareOrdID = value;
            }
        }

        public string OrderRMSCode
        {
            get
            {
                return this.m_orderRMSCode;
            }

            set
            {
                this.m_orderRMSCode = value;
            }
        }

        /// <summary>
        /// LTP changes only when a caller sets it; nothing in this class refreshes it.
        /// </summary>
        public double LTP
        {
            get
            {
                return this.m_ltp;
            }

            set
            {
                this.m_ltp = value;
            }
        }

        public string S2kID
        {
            get
            {
                return this.m_s2kID;
            }

            set
            {
                this.m_s2kID = value;
            }
        }

        public string CustomerName
        {
            get
            {
                return this.m_customerName;
            }

            set
            {
                this.m_customerName = value;
            }
        }

        /// <summary>
        /// CustomerID is plain text, so two orders belong to the same customer here only if the
        /// strings are exactly equal.
        /// </summary>
        public string CustomerID
        {
            get
            {
                return this.m_customerID;
            }

            set
            {
                this.m_customerID = value;
            }
        }

        public string CustomerFirstName
        {
            get
            {
                return this.m_customerFirstName;
            }

            set
            {
                this.m_customerFirstName = value;
            }
        }

        public string CustomerMiddleName
        {
            get
            {
                return this.m_customerMiddleName;
            }

            set
            {
                this.m_customerMiddleName = value;
            }
        }

        public string CustomerLastName
        {
            get
            {
                return this.m_customerLastName;
            }

            set
            {
                this.m_customerLastName = value;
            }
        }

        public string RequestID
        {
            get
            {
                return this.m_requestID;
            }

            set
            {
                this.m_requestID = value;
            }
        }

        /// <summary>
        /// The property name differs from the backing field name, so serializers and bindings see
        /// ExchangeIndex rather than the field's name.
        /// </summary>
        public string ExchangeIndex
        {
            get
            {
                return this.m_exchIndex;
            }

            set
            {
                this.m_exchIndex = value;
            }
        }

        /// <summary>
        /// Amount and Units are independent, and neither is derived from the other or from
        /// CurrentNAV in this class.
        /// </summary>
        public double Amount
        {
            get
            {
                return this.m_amount;
            }

            set
            {
                this.m_amount = value;
            }
        }

        /// <summary>
        /// Units is not rounded on set, so 1.2345678 units stays exactly as the double holds it.
        /// </summary>
        public double Units
        {
            get
            {
                return this.m_units;
            }

            set
            {
                this.m_units = value;
            }
        }

        /// <summary>
        /// The Ext values are kept alongside Amount and Units, and nothing here ties them to those
        /// figures.
        /// </summary>
        public double ExtAmount
        {
            get
            {
                return this.m_extAmount;
            }

            set
            {
                this.m_extAmount = value;
            }
        }

        public double ExtUnits
        {
            get
            {
                return this.m_extUnits;
            }

            set
            {
                this.m_extUnits = value;
            }
        }

        public string FolioNo
        {
            get
            {
                return this.m_folioNo;
            }

            set
            {
                this.m_folioNo = value;
            }
        }

        public string SchemeType
        {
            get
            {
                return this.m_schemeType;
            }

            set
            {
                this.m_schemeType = value;
            }
        }

        public string TransType
        {
            get
            {
                return this.m_transType;
            }

            set
            {
                this.m_transType = value;
            }
        }

        /// <summary>
        /// InitialAmount and InstallmentAmount are both stored for a systematic plan, and no
        /// relation between them is enforced.
        /// </summary>
        public double InitialAmount
        {
            get
            {
                return this.m_initialAmount;
            }

            set
            {
                this.m_initialAmount = value;
            }
        }

        public double InstallmentAmount
        {
            get
            {
                return this.m_installmentAmount;
            }

            set
            {
                this.m_installmentAmount = value;
            }
        }

        public string SipSeq
        {
            get
            {
                return this.m_sipSeq;
            }

            set
            {
                this.m_sipSeq = value;
            }
        }

        /// <summary>
        /// SipDates holds any number of dates in one string, and its separator is set by whoever
        /// fills it.
        /// </summary>
        public string SipDates
        {
            get
            {
                return this.m_sipDates;
            }

            set
            {
                this.m_sipDates = value;
            }
        }

        public string SipStartDate
        {
            get
            {
                return this.m_sipStartDate;
            }

            set
            {
                this.m_sipStartDate = value;
            }
        }

        public string NextInstallmentDate
        {
            get
            {
                return this.m_nextInstallmentDate;
            }

            set
            {
                this.m_nextInstallmentDate = value;
            }
        }

        public string SipType
        {
            get
            {
                return this.m_sipType;
            }

            set
            {
                this.m_sipType = value;
            }
        }

        public string SipEndDate
        {
            get
            {
                return this.m_sipEndDate;
            }

            set
            {
                this.m_sipEndDate = value;
            }
        }

        public string RequestStatus
        {
            get
            {
                return this.m_requestStatus;
            }

            set
            {
                this.m_requestStatus = value;
            }
        }

        /// <summary>
        /// A value such as 11.5 installments is stored as given. Callers that need a whole count
        /// can test Math.Floor(value) == value.
        /// </summary>
        public double SipInstallments
        {
            get
            {
                return this.m_sipInstallments;
            }

            set
            {
                this.m_sipInstallments = value;
            }
        }

        public string SipFrequency
        {
            get
            {
                return this.m_sipFrequency;
            }

            set
            {
                this.m_sipFrequency = value;
            }
        }

        public string ReInvt
        {
            get
            {
                return this.m_reInvt;
            }

            set
            {
                this.m_reInvt = value;
            }
        }

        public string Type2
        {
            get
            {
                return this.m_type2;
            }

            set
            {
                this.m_type2 = value;
            }
        }

        public string Type3
        {
            get
            {
                return this.m_type3;
            }

            set
            {
                this.m_type3 = value;
            }
        }

        /// <summary>
        /// MinRedeemAmt stays 0 until filled, so a minimum check against the default passes any
        /// positive amount.
        /// </summary>
        public double MinRedeemAmt
        {
            get
            {
                return this.m_minRedeemAmt;
            }

            set
            {
                this.m_minRedeemAmt = value;
            }
        }

        public double MulRedeemAmt
        {
            get
            {
                return this.m_mulRedeemAmt;
            }

            set
            {
                this.m_mulRedeemAmt = value;
            }
        }

        public double MinRedeemUnit
        {
            get
            {
                return this.m_minRedeemUnit;
            }

            set
            {
                this.m_minRedeemUnit = value;
            }
        }

        public double MulRedeemUnit
        {
            get
            {
                return this.m_mulRedeemUnit;
            }

            set
            {
                this.m_mulRedeemUnit = value;
            }
        }

        public double AddMultiInvest
        {
            get
            {
                return this.m_addMultiInvest;
            }

            set
            {
                this.m_addMultiInvest = value;
            }
        }

        public double AddInvest
        {
            get
            {
                return this.m_addInvest;
            }

            set
            {
                this.m_addInvest = value;
            }
        }

        public double MinInvestMulti
        {
            get
            {
                return this.m_minInvestMulti;
            }

            set
            {
                this.m_minInvestMulti = value;
            }
        }

        public double MinInvest
        {
            get
            {
                return this.m_minInvest;
            }

            set
            {
                this.m_minInvest = value;
            }
        }

        /// <summary>
        /// SIPMinInvestMulti pairs with SipMinInvest the way MinInvestMulti pairs with MinInvest.
        /// </summary>
        public double SIPMinInvestMulti
        {
            get
            {
                return this.m_sipMinInvestMulti;
            }

            set
            {
                this.m_sipMinInvestMulti = value;
            }
        }

        public double SIPFstInvest
        {
            get
            {
                return this.m_sipFstInvest;
            }

            set
            {
                this.m_sipFstInvest = value;
            }
        }

        public string SwitchScheme
        {
            get
            {
                return this.m_switchScheme;
            }

            set
            {
                this.m_switchScheme = value;
            }
        }

        /// <summary>
        /// Comparing this flag with == is case-sensitive, so text differing only in case compares
        /// unequal unless the caller uses StringComparison.OrdinalIgnoreCase.
        /// </summary>
        public string SIPAvailable
        {
            get
            {
                return this.m_sipAvailable;
            }

            set
            {
                this.m_sipAvailable = value;
            }
        }

        public string SwitchAvailable
        {
            get
            {
                return this.m_switchAvailable;
            }

            set
            {
                this.m_switchAvailable = value;
            }
        }

        public string RedeemAvailable
        {
            get
            {
                return this.m_redeemAvailable;
            }

            set
            {
                this.m_redeemAvailable = value;
            }
        }

        public string PurchaseAvailable
        {
            get
            {
                return this.m_purchaseAvailable;
            }

            set
            {
                this.m_purchaseAvailable = value;
            }
        }

        /// <summary>
        /// SKFlag, NFOFlag and FMPFlag read and write m_sk_Flag, m_nfo_Flag and m_fmp_Flag. The
        /// property names drop the underscore, so a search for the field name will not find the
        /// public name.
        /// </summary>
        public string SKFlag
        {
            get
            {
                return this.m_sk_Flag;
            }

            set
            {
                this.m_sk_Flag = value;
            }
        }

        public string NFOFlag
        {
            get
            {
                return this.m_nfo_Flag;
            }

            set
            {
                this.m_nfo_Flag = value;
            }
        }

        public string FMPFlag
        {
            get
            {
                return this.m_fmp_Flag;
            }

            set
            {
                this.m_fmp_Flag = value;
            }
        }

        public string ReportName
        {
            get
            {
                return this.m_reportName;
            }

            set
            {
                this.m_reportName = value;
            }
        }

        public double SipMinInvest
        {
            get
            {
                return this.m_sipMinInvest;
            }

            set
            {
                this.m_sipMinInvest = value;
            }
        }

        /// <summary>
        /// The increment amount and its multiple act like the other min and multiple pairs for
        /// top-up steps.
        /// </summary>
        public double SipIncrInvest
        {
            get
            {
                return this.m_sipIncrInvest;
            }

            set
            {
                this.m_sipIncrInvest = value;
            }
        }

        public double SipIncrInvestMul
        {
            get
            {
                return this.m_sipIncrInvestMul;
            }

            set
            {
                this.m_sipIncrInvestMul = value;
            }
        }

        /// <summary>
        /// Returned exactly as stored, with no time zone or format attached.
        /// </summary>
        public string RedeemCutOffTime
        {
            get
            {
                return this.m_redeemCutOffTime;
            }

            set
            {
                this.m_redeemCutOffTime = value;
            }
        }

        public string PurchaseCutOffTime
        {
            get
            {
                return this.m_purchaseCutOffTime;
            }

            set
            {
                this.m_purchaseCutOffTime = value;
            }
        }

        /// <summary>
        /// The Recommended fields are only meaningful when the order comes from a recommendation
        /// and otherwise stay null.
        /// </summary>
        public string RecommendedLoginID
        {
            get
            {
                return this.m_recommendedLoginID;
            }

            set
            {
                this.m_recommendedLoginID = value;
            }
        }

        public string RecommendedExchangeName
        {
            get
            {
                return this.m_recommendedExchangeName;
            }

            set
            {
                this.m_recommendedExchangeName = value;
            }
        }

        public string RecommendedScripName
        {
            get
            {
                return this.m_recommendedScripName;
            }

            set
            {
                this.m_recommendedScripName = value;
            }
        }

        public string RecommendedRequestID
        {
            get
            {
                return this.m_recommendedRequestID;
            }

            set
            {
                this.m_recommendedRequestID = value;
            }
        }

        public string RecommendedOrderType
        {
            get
            {
                return this.m_recommendedOrderType;
            }

            set
            {
                this.m_recommendedOrderType = value;
            }
        }

        public string DividReInvest
        {
            get
            {
                return this.m_dividReInvest;
            }

            set
            {
                this.m_dividReInvest = value;
            }
        }

        public string RedeemFlag
        {
            get
            {
                return this.m_redeemFlag;
            }

            set
            {
                this.m_redeemFlag = value;
            }
        }

        public string SwitchCode
        {
            get
            {
                return this.m_switchCode;
            }

            set
            {
                this.m_switchCode = value;
            }
        }

        public string AutoSweep
        {
            get
            {
                return this.m_autoSweep;
            }

            set
            {
                this.m_autoSweep = value;
            }
        }

        /// <summary>
        /// Unlike ExchangeIndex, this property and its field share a name apart from the prefix.
        /// </summary>
        public string IntInvestmentAccountSerialNo
        {
            get
            {
                return this.m_intInvestmentAccountSerialNo;
            }

            set
            {
                this.m_intInvestmentAccountSerialNo = value;
            }
        }

        /// <summary>
        /// Like every property here, getting it has no side effects, so repeated reads return the
        /// same reference until it is set again.
        /// </summary>
        public string AdvisoryCode
        {
            get
            {
                return this.m_advisoryCode;
            }

            set
            {
                this.m_advisoryCode = value;
            }
        }

        #endregion

        #region Clone

        /// <summary>
        /// This is a shallow copy, but since every field is a string, double or enum, editing the
        /// copy's properties never changes the original.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone creates a new object of the instance's runtime type and copies each
            // field value without running the constructor. The result is typed as object, so
            // callers cast it back, as in (MFOrderInfo)order.Clone().
            return this.MemberwiseClone();
        }

        #endregion
    }
}
