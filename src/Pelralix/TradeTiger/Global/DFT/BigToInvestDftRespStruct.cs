/*
 * Carries one response record for a customer request. It groups who asked (custid, channelcode,
 * channeluser), which scrip and how much (exchangecode, ScripSymbol, qty, ptype, buyselltype,
 * PurchaseValue), the outcome (errorcode, errorMsg) and the last update (updatedate, updateuser).
 * Every member is a private backing field behind a get/set property with no checks, so any value,
 * including null strings or negative numbers, is stored and returned exactly as given.
 */
#region Using

using System.Xml.Serialization;

#endregion

namespace Pelralix.TradeTiger.Global.DFT
{
    public class BigToInvestDftRespStruct
    {
        #region Data Members

        private long _custid;
        private long _qty;
        private ExchangeCode _exchangecode;
        private string _ScripSymbol;
        private string _ptype;
        private BuySellType _buyselltype;
        private short _channelcode;
        private string _channeluser;
        /// <summary>
        /// PurchaseValue is held as text while qty is a long, so a caller that needs arithmetic on
        /// the value has to parse it first.
        /// </summary>
        private string _PurchaseValue;
        /// <summary>
        /// errorcode and errorMsg are set independently and nothing here keeps them consistent, so
        /// a nonzero code may come with a null message, or the reverse.
        /// </summary>
        private int _errorcode;
        private string _errorMsg;
        /// <summary>
        /// updatedate is a raw long with no conversion in this class; its unit is whatever the code
        /// that fills it uses.
        /// </summary>
        private long _updatedate;
        private string _updateuser;
        #endregion

        #region Accessors and Mutators
        public long custid
        {
            get { return _custid; }
            set { _custid = value; }
        }
        public long qty
        {
            get { return _qty; }
            set { _qty = value; }
        }
        public ExchangeCode exchangecode
        {
            get { return _exchangecode; }
            set { _exchangecode = value; }
        }
        public string ScripSymbol
        {
            get { return _ScripSymbol; }
            set { _ScripSymbol = value; }
        }
        public string ptype
        {
            get { return _ptype; }
            set { _ptype = value; }
        }
        public BuySellType buyselltype
        {
            get { return _buyselltype; }
            set { _buyselltype = value; }
        }
        public short channelcode
        {
            get { return _channelcode; }
            set { _channelcode = value; }
        }
        public string channeluser
        {
            get { return _channeluser; }
            set { _channeluser = value; }
        }
        public string PurchaseValue
        {
            get { return _PurchaseValue; }
            set { _PurchaseValue = value; }
        }
        public int errorcode
        {
            get { return _errorcode; }
            set { _errorcode = value; }
        
        }
        public long updatedate
        {
            get { return _updatedate; }
            set { _updatedate = value; }
        }
        public string updateuser
        {
            get { return _updateuser; }
            set { _updateuser = value; }
        }
        public string errorMsg
        {
            get { return _errorMsg; }
            set { _errorMsg = value; }
        }

        #endregion
    }
}
