namespace Pelralix.TradeTiger.MFOrder
{
    /// <summary>
    /// Plain holder for the values shown in the confirmation dialog; the window's grid binds to it
    /// by property name, so renaming a property silently blanks its row.
    /// </summary>
    public class MFOrderConfirmation
    {
        private string _OrderType;
        private string _FundName;
        private string _SchemeName;
        private string _SchemeType;
        private string _Amount;
        private string _Installment;
        private string _Units;
        private string _TransType;
        private string _SchemeCode;

        /// <summary>
        /// Units is not set here, so it stays null unless assigned afterwards; the Units row then
        /// shows empty text.
        /// </summary>
        public MFOrderConfirmation(string fundName, string schemeName, string schemeType, string orderType, string amount, string installment, string transType, string schemsCode)
        {
            FundName = fundName;
            SchemeName = schemeName;
            SchemeType = schemeType;
            OrderType = orderType;
            Amount = amount;
            Installment = installment;
            TransType = transType;
            // The schemsCode argument feeds SchemeCode, which the dialog layout does not bind or
            // display.
            SchemeCode = schemsCode;
        }

        /// <summary>
        /// Gets or sets the Order Type.
        /// </summary>
        public string OrderType
        {
            get { return _OrderType; }
            set { _OrderType = value; }
        }

        /// <summary>
        /// Gets or sets the Fund Name.
        /// </summary>
        public string FundName
        {
            get { return _FundName; }
            set { _FundName = value; }
        }

        /// <summary>
        /// Gets or sets the SchemeName.
        /// </summary>
        public string SchemeName
        {
            get { return _SchemeName; }
            set { _SchemeName = value; }
        }

        /// <summary>
        /// Gets or sets the SchemeType.
        /// </summary>
        public string SchemeType
        {
            get { return _SchemeType; }
            set { _SchemeType = value; }
        }

        /// <summary>
        /// Gets or sets the Amount.
        /// </summary>
        public string Amount
        {
            get { return _Amount; }
            set { _Amount = value; }
        }

        /// <summary>
        /// Gets or sets the Installment.
        /// </summary>
        public string Installment
        {
            get { return _Installment; }
            set { _Installment = value; }
        }

        /// <summary>
        /// Gets or sets the Units.
        /// </summary>
        public string Units
        {
            get { return _Units; }
            set { _Units = value; }
        }

        /// <summary>
        /// Gets or sets the TransType.
        /// </summary>
        public string TransType
        {
            get { return _TransType; }
            set { _TransType = value; }
        }

        /// <summary>
        /// Gets or sets the SchemeCode.
        /// </summary>
        public string SchemeCode
        {
            get { return _SchemeCode; }
            set { _SchemeCode = value; }
        }
    }
}
