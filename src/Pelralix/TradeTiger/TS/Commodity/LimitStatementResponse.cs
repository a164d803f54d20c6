namespace Pelralix.TradeTiger.TS.Commodity
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using Pelralix.TradeTiger.Global;

    #region LimitStatementResponse

    /// <summary>
    /// Corespond to LimitStatement in Trade Tiger API
    /// </summary>
    public class LimitStatementResponse
    {
        #region Private Members

        /// <summary>
        /// Indicates whether the limit statement request is parsed successfully.
        /// </summary>
        private bool isParsed;

        #endregion

        #region Public Fields

        /// <summary>
        /// Collection that carries actual data of limit statement response.
        /// </summary>
        public Dictionary<string, string> data;

        #endregion

        #region Constructor
        /// <summary>
        ///  Default Constructor that initializes the LimitStatementResponse object.
        /// </summary>
        public LimitStatementResponse()
        {
            // The default object holds every limit key with empty text. The float getters then
            // read them through Conversion.GetFloat.
            this.initialize();
        }

        /// <summary>
        ///  Constructor that initializes the LimitStatementResponse object with the message reply 
        /// which is provided. 
        /// </summary>
        /// <param name="param">Message Reply</param>
        public LimitStatementResponse(string param)
        {
            // A null reply throws NullReferenceException, and an empty one leaves IsParsed false.
            string[] arr = param.Split('|');
            // The defaults are set before parsing, so keys the reply leaves out still appear in
            // ToString with empty values.
            this.initialize();
            this.IsParsed = false;
            foreach (string val in arr)
            {
                try
                {
                    if (val.Contains(Variables.Constant.EQUAL))
                    {
                        // Only the first value segment is stored, and text after a second '=' is
                        // lost.
                        string[] ar = val.Split('=');
                        // Keys are upper-cased before they are stored. A reply key that differs
                        // from the key constants only in case still lands on the same entry.
                        this.data.SetValue(ar[0].ToUpper(), ar[1].ToUpper());
                        this.IsParsed = true;
                    }
                }
                catch (Exception)
                {
                    // A failing piece ends parsing with IsParsed false, while values stored before
                    // it remain.
                    this.IsParsed = false;
                    break;
                }
            }
        }
        #endregion

        #region Public Members

        /// <summary>
        /// Indicates whether the limit statement request is parsed successfully.
        /// </summary>
        public bool IsParsed
        {
            get { return isParsed; }
            set { isParsed = value; }
        }

        /// <summary>
        /// Gets or sets the Commodity Deposit.
        /// </summary>
        public float CommodityDeposit
        {
            get { return Conversion.GetFloat(this.data.GetValue(Variables.LimitStatementKeys.CommodityDeposit)); }
            // Amounts are float. A deposit of 123456789.5 is held as 123456792, so large amounts
            // are approximate.
            set { this.data.SetValue(Variables.LimitStatementKeys.CommodityDeposit, value.ToString(Variables.Constant.ZERO)); }
        }

        /// <summary>
        /// Gets or sets the Commodity Non Cash Limit.
        /// </summary>
        public float CommodityNonCashLimit
        {
            get { return Conversion.GetFloat(this.data.GetValue(Variables.LimitStatementKeys.CommodityNonCashLimit)); }
            set { this.data.SetValue(Variables.LimitStatementKeys.CommodityNonCashLimit, value.ToString(Variables.Constant.ZERO)); }
        }

        /// <summary>
        /// Gets or sets the NSE Withdrawal Amount.
        /// </summary>
        public float NSEWithdrawalAmount
        {
            get { return Conversion.GetFloat(this.data.GetValue(Variables.LimitStatementKeys.NSEWithdrawalAmount)); }
            set { this.data.SetValue(Variables.LimitStatementKeys.NSEWithdrawalAmount, value.ToString(Variables.Constant.ZERO)); }
        }

        /// <summary>
        /// Gets or sets the Commodity Withdrawal Amount.
        /// </summary>
        public float CommodityWithdrawalAmount
        {
            get { return Conversion.GetFloat(this.data.GetValue(Variables.LimitStatementKeys.CommodityWithdrawalAmount)); }
            set { this.data.SetValue(Variables.LimitStatementKeys.CommodityWithdrawalAmount, value.ToString(Variables.Constant.ZERO)); }
        }

        /// <summary>
        /// Gets or sets the Combine Margin.
        /// </summary>
        public float CombineMargin
        {
            get { return Conversion.GetFloat(this.data.GetValue(Variables.LimitStatementKeys.CombineMargin)); }
            set { this.data.SetValue(Variables.LimitStatementKeys.CombineMargin, value.ToString(Variables.Constant.ZERO)); }
        }

        /// <summary>
        /// Gets or sets the Book Profit Loss.
        /// </summary>
        public float BookProfitLoss
        {
            get { return Conversion.GetFloat(this.data.GetValue(Variables.LimitStatementKeys.BookProfitLoss)); }
            set { this.data.SetValue(Variables.LimitStatementKeys.BookProfitLoss, value.ToString(Variables.Constant.ZERO)); }
        }

        /// <summary>
        /// Gets or sets the MTM Loss.
        /// </summary>
        public float MTMLoss
        {
            get { return Conversion.GetFloat(this.data.GetValue(Variables.LimitStatementKeys.MTMLoss)); }
            set { this.data.SetValue(Variables.LimitStatementKeys.MTMLoss, value.ToString(Variables.Constant.ZERO)); }
        }

        /// <summary>
        /// Gets or sets the Commodity Available Limit.
        /// </summary>
        public float CommodityAvailableLimit
        {
            get { return Conversion.GetFloat(this.data.GetValue(Variables.LimitStatementKeys.CommodityAvailableLimit)); }
            set { this.data.SetValue(Variables.LimitStatementKeys.CommodityAvailableLimit, value.ToString(Variables.Constant.ZERO)); }
        }

        /// <summary>
        /// Gets or sets the Withdrawal Pending Request amount.
        /// </summary>
        public float WithdrawalPendingRequest
        {
            get { return Conversion.GetFloat(this.data.GetValue(Variables.LimitStatementKeys.WithdrawalPendingRequest)); }
            set { this.data.SetValue(Variables.LimitStatementKeys.WithdrawalPendingRequest, value.ToString(Variables.Constant.ZERO)); }
        }

        #endregion

        #region Private Method
        /// <summary>
        /// Initializes the LimitStatementResponse object with data.
        /// </summary>
        private void initialize()
        {
            // The data field is public, so callers can add or remove keys directly. ToString
            // writes whatever the dictionary then holds.
            this.data = new Dictionary<string, string>();
            // Each limit key must be distinct, or Add throws ArgumentException and construction
            // fails.
            this.data.Add(Variables.LimitStatementKeys.CommodityDeposit, string.Empty);
            this.data.Add(Variables.LimitStatementKeys.CommodityNonCashLimit, string.Empty);
            this.data.Add(Variables.LimitStatementKeys.NSEWithdrawalAmount, string.Empty);
            this.data.Add(Variables.LimitStatementKeys.CommodityWithdrawalAmount, string.Empty);
            this.data.Add(Variables.LimitStatementKeys.CombineMargin, string.Empty);
            this.data.Add(Variables.LimitStatementKeys.BookProfitLoss, string.Empty);
            this.data.Add(Variables.LimitStatementKeys.MTMLoss, string.Empty);
            this.data.Add(Variables.LimitStatementKeys.CommodityAvailableLimit, string.Empty);
            this.data.Add(Variables.LimitStatementKeys.WithdrawalPendingRequest, string.Empty);
        }
        #endregion Private Method

        #region Public Methods
        /// <summary>
        /// Returns the string representation of the LimitStatementResponse
        /// </summary>
        /// <returns>Returns the  formatted string.</returns>
        public override string ToString()
        {
            StringBuilder objBuilder = new StringBuilder();
            string formattedStr = string.Empty;
            try
            {
                foreach (KeyValuePair<string, string> item in this.data)
                {
                    // Each entry is written as key, EQUAL, value and PIPE, with a pipe after the
                    // last pair, which the parsing constructor reads back.
                    objBuilder.Append(item.Key).Append(Variables.Constant.EQUAL).Append(item.Value).Append(Variables.Constant.PIPE);
                }
                formattedStr = objBuilder.ToString();
                objBuilder.Remove(0, objBuilder.Length);
                return formattedStr;
            }
            catch (Exception ex)
            {
                // On failure the error goes to the log event and an empty string is returned.
                GeneralEvents.Reference.FireShowExceptionLogEvent(this, ex.ToString());
                return string.Empty;
            }
        }
        #endregion
    }
    #endregion
}
