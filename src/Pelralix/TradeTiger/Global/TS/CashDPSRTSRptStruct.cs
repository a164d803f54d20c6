/*
 * Turns one CashDPSRDFTRptStruct record into a flat row of DPSR report columns and writes that row
 * as one delimited text line. The constructor copies identifiers and quantities, then resolves the
 * exchange from the EXCHANGE string. It uses that exchange to round every price and value column
 * through Utility.GetRoundedValue. ToString writes the columns in a fixed order, separated by
 * VVD.A(4212), and ends the line with the record delimiter. DftTsConverter builds its header from
 * this type's public property names. Adding, removing or reordering a property therefore changes
 * the header, and ToString must be edited to match it.
 */
using global::A;
using Pelralix.TradeTiger.Global.DFT;
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger.Global.TS
{
    public class CashDPSRTSRptStruct
    {

        /// <summary>
        /// A private field rather than a property, so it does not appear among the header columns;
        /// only the rounding calls in the constructor use it.
        /// </summary>
        Exchange _exchangeType;
        /// <summary>
        /// The source record must not be null, because its members are read with no check.
        /// </summary>
        public CashDPSRTSRptStruct(CashDPSRDFTRptStruct dpsrRtpStructure)
        {

            CUSTOMERID = dpsrRtpStructure.CUSTOMERID;
            S2KID = dpsrRtpStructure.S2KID;
            SCRIPCODE = dpsrRtpStructure.SCRIPCODE;
            EXCHANGE = dpsrRtpStructure.EXCHANGE;

            // Must run before the rounding lines below, which depend on the resolved exchange.
            _exchangeType = Utility.GetExchange(EXCHANGE);

            // The mapping does not match by name. RECEIVABLE and DP both take DPQTY, DPMARGINQTY
            // takes SALESQTY, POOL takes EPDPAVALQTY and MARGINQTY takes NETQTY.
            RECEIVABLE = dpsrRtpStructure.DPQTY;
            DPMARGINQTY = dpsrRtpStructure.SALESQTY;
            DP = dpsrRtpStructure.DPQTY;
            POOL = dpsrRtpStructure.EPDPAVALQTY;
            MF = dpsrRtpStructure.MFQTY;
            PLEDGE = dpsrRtpStructure.PLENQTY;
            INVSTQTY = dpsrRtpStructure.INVSTQTY;
            MARGINQTY = dpsrRtpStructure.NETQTY;
            AVAL = dpsrRtpStructure.AVAL;

            // Only the decimal price and value columns are rounded per exchange; quantity columns
            // are copied unchanged.
            HOLDPRICE = Utility.GetRoundedValue(_exchangeType, dpsrRtpStructure.AVGRATE);
            MKTPRICE = Utility.GetRoundedValue(_exchangeType, dpsrRtpStructure.MKTRATE);
            MKTVALUE = Utility.GetRoundedValue(_exchangeType, dpsrRtpStructure.MKTVALUE);
            DPMARGINVALUE = Utility.GetRoundedValue(_exchangeType, dpsrRtpStructure.MARGINVALUE);

            // DP_EMF_NET_QTY takes DPNETQTY and EMF_DP_MARGIN_QTY takes EMF_DP_MARGINQTY.
            EMFRECEIVABLE = dpsrRtpStructure.EMFRECEIVABLE;
            DP_EMF_NET_QTY = dpsrRtpStructure.DPNETQTY;
            EMF_DP_MARGIN_QTY = dpsrRtpStructure.EMF_DP_MARGINQTY;

            EMFMARGINVALUE = Utility.GetRoundedValue(_exchangeType, dpsrRtpStructure.EMFMARGINVALUE);
            EMF_RATE = Utility.GetRoundedValue(_exchangeType, dpsrRtpStructure.EMF_RATE);

            EMFQTY = dpsrRtpStructure.EMFQTY;
            EMFAVAL = dpsrRtpStructure.EMFAVAL;

        }

        long _customerID;
        /// <summary>
        /// Every column has a public setter and ToString reads the current property values, so a
        /// change made after construction appears in the written line.
        /// </summary>
        public long CUSTOMERID
        {
            get { return _customerID; }
            set { _customerID = value; }
        }


        /// <summary>
        /// A null string here adds nothing to the StringBuilder, which leaves an empty column
        /// between two separators.
        /// </summary>
        string _s2kID;
        public string S2KID
        {
            get { return _s2kID; }
            set { _s2kID = value; }
        }

        string _scripCode;
        public string SCRIPCODE
        {
            get { return _scripCode; }
            set { _scripCode = value; }
        }

        string _exchange;
        public string EXCHANGE
        {
            get { return _exchange; }
            set { _exchange = value; }
        }

        long _receivable;
        public long RECEIVABLE
        {
            get { return _receivable; }
            set { _receivable = value; }
        }
        long _dpMarginQty;

        public long DPMARGINQTY
        {
            get { return _dpMarginQty; }
            set { _dpMarginQty = value; }
        }

        long _dp;
        public long DP
        {
            get { return _dp; }
            set { _dp = value; }
        }
        long _pool;
        public long POOL
        {
            get { return _pool; }
            set { _pool = value; }
        }
        long _mf;
        public long MF
        {
            get { return _mf; }
            set { _mf = value; }
        }
        long _pledge;
        public long PLEDGE
        {
            get { return _pledge; }
            set { _pledge = value; }
        }
        long _invstQty;
        public long INVSTQTY
        {
            get { return _invstQty; }
            set { _invstQty = value; }
        }
        long _marginQty;
        public long MARGINQTY
        {
            get { return _marginQty; }
            set { _marginQty = value; }
        }
        long _aval;
        public long AVAL
        {
            get { return _aval; }
            set { _aval = value; }
        }

        /// <summary>
        /// Values set through these decimal setters skip the exchange rounding done in the
        /// constructor and are written as given.
        /// </summary>
        decimal _holdPrice;
        public decimal HOLDPRICE
        {
            get { return _holdPrice; }
            set { _holdPrice = value; }
        }

        decimal _mktPrice;
        public decimal MKTPRICE
        {
            get { return _mktPrice; }
            set { _mktPrice = value; }
        }

        decimal _mktValue;
        public decimal MKTVALUE
        {
            get { return _mktValue; }
            set { _mktValue = value; }
        }

        decimal _dpMarginValue;
        public decimal DPMARGINVALUE
        {
            get { return _dpMarginValue; }
            set { _dpMarginValue = value; }
        }

        long _emfReceivable;
        public long EMFRECEIVABLE
        {
            get { return _emfReceivable; }
            set { _emfReceivable = value; }
        }
        long _dpEmfNetQty;
        public long DP_EMF_NET_QTY
        {
            get { return _dpEmfNetQty; }
            set { _dpEmfNetQty = value; }
        }
        long _emfDpMarginQty;
        public long EMF_DP_MARGIN_QTY
        {
            get { return _emfDpMarginQty; }
            set { _emfDpMarginQty = value; }
        }

        decimal _emfMarginValue;
        public decimal EMFMARGINVALUE
        {
            get { return _emfMarginValue; }
            set { _emfMarginValue = value; }
        }

        decimal _emfRate;
        public decimal EMF_RATE
        {
            get { return _emfRate; }
            set { _emfRate = value; }
        }



        long _emfqty;
        public long EMFQTY
        {
            get { return _emfqty; }
            set { _emfqty = value; }
        }

        long _emfaval;
        public long EMFAVAL
        {
            get { return _emfaval; }
            set { _emfaval = value; }
        }

        /// <summary>
        /// Writes 24 columns in declaration order, with a separator after each of the first 23.
        /// Decimals are formatted by StringBuilder.Append using the current culture.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append(CUSTOMERID).Append(VVD.A(4212));
            sb.Append(S2KID).Append(VVD.A(4212));
            sb.Append(SCRIPCODE).Append(VVD.A(4212));
            sb.Append(EXCHANGE).Append(VVD.A(4212));
            sb.Append(RECEIVABLE).Append(VVD.A(4212));
            sb.Append(DPMARGINQTY).Append(VVD.A(4212));
            sb.Append(DP).Append(VVD.A(4212));
            sb.Append(POOL).Append(VVD.A(4212));
            sb.Append(MF).Append(VVD.A(4212));
            sb.Append(PLEDGE).Append(VVD.A(4212));
            sb.Append(INVSTQTY).Append(VVD.A(4212));
            sb.Append(MARGINQTY).Append(VVD.A(4212));
            sb.Append(AVAL).Append(VVD.A(4212));
            sb.Append(HOLDPRICE).Append(VVD.A(4212));
            sb.Append(MKTPRICE).Append(VVD.A(4212));
            sb.Append(MKTVALUE).Append(VVD.A(4212));
            sb.Append(DPMARGINVALUE).Append(VVD.A(4212));
            sb.Append(EMFRECEIVABLE).Append(VVD.A(4212));
            sb.Append(DP_EMF_NET_QTY).Append(VVD.A(4212));
            sb.Append(EMF_DP_MARGIN_QTY).Append(VVD.A(4212));
            sb.Append(EMFMARGINVALUE).Append(VVD.A(4212));
            sb.Append(EMF_RATE).Append(VVD.A(4212));
            sb.Append(EMFQTY).Append(VVD.A(4212));
            // The last column ends with the first element of Constants.RecordDelimiter instead of
            // the column separator, which marks the end of the record.
            sb.Append(EMFAVAL).Append(Constants.RecordDelimiter[0]);
            return sb.ToString();

        }

    }

}
