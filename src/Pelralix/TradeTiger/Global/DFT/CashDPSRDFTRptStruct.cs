/*
 * Holds one row of a per-customer holdings report for a single scrip. The identifiers come first
 * (CUSTOMERID, S2KID, SCRIPCODE, EXCHANGE), followed by quantity, price and value columns such as
 * RECEIVABLE, DP, POOL, MF, PLEDGE, MARGINQTY, AVAL, HOLDPRICE, MKTPRICE and MKTVALUE, and then a
 * group of EMF-prefixed columns. Each column is a private field exposed through a plain get/set
 * property. The class computes nothing, so derived columns like MKTVALUE or DPMARGINVALUE are only
 * as consistent with the quantities and prices as the code that sets them.
 */
#region Using

using System.Xml.Serialization;

#endregion

namespace Pelralix.TradeTiger.Global.DFT
{
    public class CashDPSRDFTRptStruct
    {
        #region Data Members
        /// <summary>
        /// CUSTOMERID is numeric while S2KID, SCRIPCODE and EXCHANGE are strings, so the exchange
        /// here is free text rather than the ExchangeCode type used by other response types in this
        /// namespace.
        /// </summary>
        private long _CUSTOMERID;
        private string _S2KID;
        private string _SCRIPCODE;
        private string _EXCHANGE;
        /// <summary>
        /// All quantity, price and value columns are long integers with no fractional part. If they
        /// stand for amounts with fractions, the reader has to apply the scaling.
        /// </summary>
        private long _RECEIVABLE;
        private long _DPMARGINQTY;
        private long _DP;
        private long _POOL;
        private long _MF;
        private long _PLEDGE;
        private long _INVSTQTY;
        private long _MARGINQTY;
        private long _AVAL;
        /// <summary>
        /// HOLDPRICE, MKTPRICE and MKTVALUE have independent setters; setting MKTPRICE does not
        /// update MKTVALUE, so a caller changing one must set the other as well.
        /// </summary>
        private long _HOLDPRICE;
        private long _MKTPRICE;
        private long _MKTVALUE;
        private long _DPMARGINVALUE;
        /// <summary>
        /// The EMF columns sit beside the DP ones (receivable, margin quantity, margin value,
        /// available quantity) as separate fields, and nothing links the two groups.
        /// </summary>
        private long _EMFRECEIVABLE;
        private long _DP_EMF_NET_QTY;
        private long _EMF_DP_MARGIN_QTY;
        private long _EMFMARGINVALUE;
        private long _EMF_RATE;
        private long _EMFQTY;
        private long _EMFAVAL;
        #endregion

        #region Accessors & Mutators
        public long CUSTOMERID
        {
            get { return _CUSTOMERID; }
            set { _CUSTOMERID = value; }
        }
        public string S2KID
        {
            get { return _S2KID; }
            set { _S2KID = value; }
        }
        public string SCRIPCODE
        {
            get { return _SCRIPCODE; }
            set { _SCRIPCODE = value; }
        }
        public string EXCHANGE
        {
            get { return _EXCHANGE; }
            set { _EXCHANGE = value; }
        }
        public long RECEIVABLE
        {
            get { return _RECEIVABLE; }
            set { _RECEIVABLE = value; }
        }
        public long DPMARGINQTY
        {
            get { return _DPMARGINQTY; }
            set { _DPMARGINQTY = value; }
        }
        public long DP
        {
            get { return _DP; }
            set { _DP = value; }
        }
        public long POOL
        {
            get { return _POOL; }
            set { _POOL = value; }
        }
        public long MF
        {
            get { return _MF; }
            set { _MF = value; }
        }
        public long PLEDGE
        {
            get { return _PLEDGE; }
            set { _PLEDGE = value; }
        }
        public long INVSTQTY
        {
            get { return _INVSTQTY; }
            set { _INVSTQTY = value; }
        }
        public long MARGINQTY
        {
            get { return _MARGINQTY; }
            set { _MARGINQTY = value; }
        }
        public long AVAL
        {
            get { return _AVAL; }
            set { _AVAL = value; }
        }
        public long HOLDPRICE
        {
            get { return _HOLDPRICE; }
            set { _HOLDPRICE = value; }
        }
        public long MKTPRICE
        {
            get { return _MKTPRICE; }
            set { _MKTPRICE = value; }
        }
        public long MKTVALUE
        {
            get { return _MKTVALUE; }
            set { _MKTVALUE = value; }
        }
        public long DPMARGINVALUE
        {
            get { return _DPMARGINVALUE; }
            set { _DPMARGINVALUE = value; }
        }
        public long EMFRECEIVABLE
        {
            get { return _EMFRECEIVABLE; }
            set { _EMFRECEIVABLE = value; }
        }
        public long DP_EMF_NET_QTY
        {
            get { return _DP_EMF_NET_QTY; }
            set { _DP_EMF_NET_QTY = value; }
        }
        public long EMF_DP_MARGIN_QTY
        {
            get { return _EMF_DP_MARGIN_QTY; }
            set { _EMF_DP_MARGIN_QTY = value; }
        }
        public long EMFMARGINVALUE
        {
            get { return _EMFMARGINVALUE; }
            set { _EMFMARGINVALUE = value; }
        }
        public long EMF_RATE
        {
            get { return _EMF_RATE; }
            set { _EMF_RATE = value; }
        }
        public long EMFQTY
        {
            get { return _EMFQTY; }
            set { _EMFQTY = value; }
        }
        public long EMFAVAL
        {
            get { return _EMFAVAL; }
            set { _EMFAVAL = value; }
        }
        #endregion

    }
}
