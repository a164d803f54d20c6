namespace Pelralix.TradeTiger.TS.Commodity
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using Pelralix.TradeTiger.Global;

    #region OrderHistoryResponse

    /// <summary>
    /// Corespond to OrderHistory in Trade Tiger API
    /// </summary>
    public class OrderHistoryResponse
    {
        #region Private Members

        /// <summary>
        /// Indicates whether the order history request is parsed successfully.
        /// </summary>
        private bool isParsed;



        /// <summary>
        /// Collection that carries actual data of order History response. 
        /// </summary>
        Dictionary<string, string> data;
        #endregion

        #region Constructor
        /// <summary>
        ///  Default Constructor that initializes the OrderHistoryResponse object.
        /// </summary>
        public OrderHistoryResponse()
        {
            this.initialize();
        }

        /// <summary>
        ///  Constructor that initializes the OrderHistoryResponse object with the message reply 
        /// which is provided. 
        /// </summary>
        /// <param name="param">Message Reply</param>
        public OrderHistoryResponse(string param)
        {
            // A null reply throws NullReferenceException here, before any field is set up. An
            // empty reply gives one empty piece, so no pair is read and IsParsed stays false.
            string[] arr = param.Split('|');
            // The defaults go in before parsing. Every field then has an entry and is written by
            // ToString, even when the reply leaves it out.
            this.initialize();
            // This becomes true as soon as one pair is stored. A reply that holds a single
            // readable pair already counts as parsed.
            this.IsParsed = false;
            foreach (string val in arr)
            {
                try
                {
                    // Pieces with no EQUAL, such as an empty piece after a trailing pipe, are
                    // skipped without changing IsParsed.
                    if (val.Contains(Variables.Constant.EQUAL))
                    {
                        // The split is on '=', whatever EQUAL holds. With "K=A=B" only "A" is kept
                        // and the text after the second '=' is dropped.
                        string[] ar = val.Split('=');
                        // Keys and values are upper-cased only here. Text given through the
                        // setters later keeps its case, so a compare against a parsed value should
                        // not depend on case.
                        this.data.SetValue(ar[0].ToUpper(), ar[1].ToUpper());
                        this.IsParsed = true;
                    }
                }
                catch (Exception)
                {
                    // A failing piece clears IsParsed and stops the loop. Pairs stored before it
                    // stay in the object, so fields can be partly filled while IsParsed is false.
                    this.IsParsed = false;
                    break;
                }
            }
        }

        #endregion
        #region Public Members

        /// <summary>
        /// Indicates whether the order history request is parsed successfully.
        /// </summary>
        public bool IsParsed
        {
            get { return isParsed; }
            set { isParsed = value; }
        }


        /// <summary>
        /// Gets or sets the Exchange Code.
        /// Field Represent ExchangeCode
        /// </summary>
        public string ExchangeCode
        {
            get { return this.data.GetValue(Variables.OrderHistoryKeys.ExchangeCode); }
            set { this.data.SetValue(Variables.OrderHistoryKeys.ExchangeCode, value); }
        }

        /// <summary>
        /// Gets or sets the Order Id.
        /// Field Represent OrderID
        /// </summary>
        public string OrderId
        {
            get { return this.data.GetValue(Variables.OrderHistoryKeys.OrderID); }
            set { this.data.SetValue(Variables.OrderHistoryKeys.OrderID, value); }
        }

        /// <summary>
        /// Gets or sets the Type of Instrument.
        /// Field Represent InstrumentType
        /// </summary>
        public string InstrumentType
        {
            get { return this.data.GetValue(Variables.OrderHistoryKeys.InstrumentType); }
            set { this.data.SetValue(Variables.OrderHistoryKeys.InstrumentType, value); }
        }


        /// <summary>
        /// Gets or Sets the Scrip Code.
        /// Field Represent ScripCode
        /// </summary>
        public string ScripCode
        {
            get { return this.data.GetValue(Variables.OrderHistoryKeys.ScripCode); }
            set { this.data.SetValue(Variables.OrderHistoryKeys.ScripCode, value); }
        }

        /// <summary>
        /// Gets or sets the Script Name.
        /// Field Represent Symbol
        /// </summary>
        public string Symbol
        {
            get { return this.data.GetValue(Variables.OrderHistoryKeys.Symbol); }
            set { this.data.SetValue(Variables.OrderHistoryKeys.Symbol, value); }
        }

        /// <summary>
        /// Gets or sets the Expiry date.
        /// Field Represent ExpiryDate
        /// </summary>
        public string ExpiryDate
        {
            get { return this.data.GetValue(Variables.OrderHistoryKeys.ExpiryDate); }
            set { this.data.SetValue(Variables.OrderHistoryKeys.ExpiryDate, value); }
        }

        /// <summary>
        ///  Gets or sets the Order Status.
        ///  Field Represent OrderStatus
        /// </summary>
        public string OrderStatus
        {
            get { return this.data.GetValue(Variables.OrderHistoryKeys.OrderStatus); }
            set { this.data.SetValue(Variables.OrderHistoryKeys.OrderStatus, value); }
        }

        /// <summary>
        /// Gets or sets the Request Status.
        /// Field Represent RequestStatus
        /// </summary>
        public string RequestStatus
        {
            get { return this.data.GetValue(Variables.OrderHistoryKeys.RequestStatus); }
            set { this.data.SetValue(Variables.OrderHistoryKeys.RequestStatus, value); }
        }

        /// <summary>
        /// Gets or sets the Order Type.
        /// Field Represent OrderType
        /// </summary>
        public string OrderType
        {
            get { return this.data.GetValue(Variables.OrderHistoryKeys.OrderType); }
            set { this.data.SetValue(Variables.OrderHistoryKeys.OrderType, value); }
        }

        /// <summary>
        ///  Gets or sets the Order Qty.
        ///  Field Represent OrderQty
        /// </summary>
        public long OrderQty
        {
            // The text is read through Conversion.GetLong, so a value that is empty or not a
            // number is handled there, not here.
            get { return Conversion.GetLong(this.data.GetValue(Variables.OrderHistoryKeys.OrderQty)); }
            // The value is written with the default ToString, which uses the current culture,
            // while the price setters pass a format string.
            set { this.data.SetValue(Variables.OrderHistoryKeys.OrderQty, value.ToString()); }
        }

        /// <summary>
        /// Gets or sets the Executed Qty.
        /// Field Represent OrderExeQty
        /// </summary>
        public long OrderExeQty
        {
            get { return Conversion.GetLong(this.data.GetValue(Variables.OrderHistoryKeys.ExecutedQty)); }
            set { this.data.SetValue(Variables.OrderHistoryKeys.ExecutedQty, value.ToString()); }
        }

        /// <summary>
        /// Gets or sets the Disclosed Qty.
        /// Field Represent DisQty
        /// </summary>
        public long DisQty
        {
            get { return Conversion.GetLong(this.data.GetValue(Variables.OrderHistoryKeys.DisclosedQty)); }
            set { this.data.SetValue(Variables.OrderHistoryKeys.DisclosedQty, value.ToString()); }
        }

        /// <summary>
        /// Gets or sets the Order Trigger Price.
        /// Field Represent OrderTrigPrice
        /// </summary>
        public float OrderTrigPrice
        {
            get { return Conversion.GetFloat(this.data.GetValue(Variables.OrderHistoryKeys.OrderTrigPrice)); }
            // Prices are float, which keeps about seven significant digits. For example,
            // 12345678.9 is stored as 12345679, so large prices lose their fraction.
            set { this.data.SetValue(Variables.OrderHistoryKeys.OrderTrigPrice, value.ToString(Variables.Constant.INITIAL_VALUE)); }
        }

        /// <summary>
        /// Gets or sets the Good Till value.
        /// Field Represent GoodTill
        /// </summary>
        public string GoodTill
        {
            get { return this.data.GetValue(Variables.OrderHistoryKeys.GoodTill); }
            set { this.data.SetValue(Variables.OrderHistoryKeys.GoodTill, value); }
        }

        /// <summary>
        /// Gets or sets the Good Date Till date .
        /// Field Represent GoodTillDate
        /// </summary>
        public string GoodTillDate
        {
            get { return this.data.GetValue(Variables.OrderHistoryKeys.GoodTillDate); }
            set { this.data.SetValue(Variables.OrderHistoryKeys.GoodTillDate, value); }
        }

        /// <summary>
        /// Gets or sets the Order Price.
        /// Field Represent OrderPrice 
        /// </summary>
        public float OrderPrice
        {
            get { return Conversion.GetFloat(this.data.GetValue(Variables.OrderHistoryKeys.OrderPrice)); }
            set { this.data.SetValue(Variables.OrderHistoryKeys.OrderPrice, value.ToString(Variables.Constant.INITIAL_VALUE)); }
        }

        /// <summary>
        /// Gets or sets the Order Execuation Price .
        /// Field Represent OrderExePrice
        /// </summary>
        public float OrderExePrice
        {
            get { return Conversion.GetFloat(this.data.GetValue(Variables.OrderHistoryKeys.ExectedPrice)); }
            set { this.data.SetValue(Variables.OrderHistoryKeys.ExectedPrice, value.ToString(Variables.Constant.INITIAL_VALUE)); }
        }


        /// <summary>
        /// Gets or sets the Modified Order Qty.
        /// Field Represent ModOrderQty
        /// </summary>
        public long ModOrderQty
        {
            get { return Conversion.GetLong(this.data.GetValue(Variables.OrderHistoryKeys.ModifiedOrderQty)); }
            // The quantity goes through the same format string as the prices. The text written can
            // therefore differ from OrderQty's plain ToString form for the same number.
            set { this.data.SetValue(Variables.OrderHistoryKeys.ModifiedOrderQty, value.ToString(Variables.Constant.INITIAL_VALUE)); }
        }

        /// <summary>
        /// Gets or sets the Modified Order Price.
        /// Field Represent ModOrderPrice
        /// </summary>
        public float ModOrderPrice
        {
            get { return Conversion.GetFloat(this.data.GetValue(Variables.OrderHistoryKeys.ModifiedOrderPrice)); }
            set { this.data.SetValue(Variables.OrderHistoryKeys.ModifiedOrderPrice, value.ToString(Variables.Constant.INITIAL_VALUE)); }
        }

        /// <summary>
        /// Gets or sets the Modified Disclosed Qty  
        /// Field Represent ModDisQty
        /// </summary>
        public long ModDisQty
        {
            get { return Conversion.GetLong(this.data.GetValue(Variables.OrderHistoryKeys.ModifiedDisclosedQty)); }
            set { this.data.SetValue(Variables.OrderHistoryKeys.ModifiedDisclosedQty, value.ToString(Variables.Constant.INITIAL_VALUE)); }
        }

        /// <summary>
        /// Gets or sets the Modified Order Trigger Price.
        /// Field Represent ModOrderTrigPrice
        /// </summary>
        public float ModOrderTrigPrice
        {
            get { return Conversion.GetFloat(this.data.GetValue(Variables.OrderHistoryKeys.ModifiedOrderTrigPrice)); }
            set { this.data.SetValue(Variables.OrderHistoryKeys.ModifiedOrderTrigPrice, value.ToString(Variables.Constant.INITIAL_VALUE)); }
        }

        /// <summary>
        ///  Gets or sets the Modified Good Till time.
        ///  Field Represent ModGoodTill
        /// </summary>
        public string ModGoodTill
        {
            get { return this.data.GetValue(Variables.OrderHistoryKeys.ModifiedGoodTill); }
            set { this.data.SetValue(Variables.OrderHistoryKeys.ModifiedGoodTill, value); }
        }

        /// <summary>
        /// Gets or sets the Modified Good Till Date.
        /// Field Represent ModGoodTillDate
        /// </summary>
        public string ModGoodTillDate
        {
            get { return this.data.GetValue(Variables.OrderHistoryKeys.ModifiedGoodTillDate); }
            set { this.data.SetValue(Variables.OrderHistoryKeys.ModifiedGoodTillDate, value); }
        }

        /// <summary>
        /// Gets or sets the Error Message.
        /// Field Represent ErrorMSG
        /// </summary>
        public string ErrorMSG
        {
            get { return this.data.GetValue(Variables.OrderHistoryKeys.ErrorMSG); }
            set { this.data.SetValue(Variables.OrderHistoryKeys.ErrorMSG, value); }
        }

        /// <summary>
        /// Gets or sets the Price Quotation.
        /// Field Represent PriceQuotation
        /// </summary>
        public string PriceQuotation
        {
            get { return this.data.GetValue(Variables.OrderHistoryKeys.PriceQuotation); }
            set { this.data.SetValue(Variables.OrderHistoryKeys.PriceQuotation, value); }
        }

        /// <summary>
        /// 	Gets or sets the Exchange Order Id.
        /// Field Represent ExchOrderID
        /// </summary>
        public string ExchOrderID
        {
            get { return this.data.GetValue(Variables.OrderHistoryKeys.ExchOrderID); }
            set { this.data.SetValue(Variables.OrderHistoryKeys.ExchOrderID, value); }
        }

        /// <summary>
        /// Gets or sets the Order Date & Time.
        /// Field Represent OrderDateTime
        /// </summary>
        public string OrderDateTime
        {
            get { return this.data.GetValue(Variables.OrderHistoryKeys.OrderDateTime); }
            set { this.data.SetValue(Variables.OrderHistoryKeys.OrderDateTime, value); }
        }

        /// <summary>
        /// Gets or sets the Exchange Date and Time.
        /// Field Represent ExchDateTime
        /// </summary>
        public string ExchDateTime
        {
            get { return this.data.GetValue(Variables.OrderHistoryKeys.ExchDateTime); }
            set { this.data.SetValue(Variables.OrderHistoryKeys.ExchDateTime, value); }
        }

        /// <summary>
        /// Gets or sets the Order Value.
        /// Field Represent OrderValue
        /// </summary>
        public string OrderValue
        {
            get { return this.data.GetValue(Variables.OrderHistoryKeys.OrderValue); }
            set { this.data.SetValue(Variables.OrderHistoryKeys.OrderValue, value); }
        }

        /// <summary>
        /// Gets or sets the Tender Period.
        /// Field Represent TenderPeriod
        /// </summary>
        public string TenderPeriod
        {
            get { return this.data.GetValue(Variables.OrderHistoryKeys.TenderPeriod); }
            set { this.data.SetValue(Variables.OrderHistoryKeys.TenderPeriod, value); }
        }
        /// <summary>
        /// Gets or sets the RMS Code for order.
        /// Field Represent RMSCode.
        /// </summary>
        public string RMSCode
        {
            get { return this.data.GetValue(Variables.OrderHistoryKeys.RMSCode); }
            set { this.data.SetValue(Variables.OrderHistoryKeys.RMSCode, value); }
        }


        #endregion


        #region Private Method
        /// <summary>
        /// Initializes the OrderHistoryResponse object with data.
        /// </summary>
        private void initialize()
        {
            // Each key is added once. Dictionary.Add throws ArgumentException on a duplicate, so
            // two key constants with the same text would fail every construction.
            this.data = new Dictionary<string, string>();
            this.data.Add(Variables.OrderHistoryKeys.ExchangeCode, string.Empty);      //Exchange Code 
            this.data.Add(Variables.OrderHistoryKeys.OrderID, string.Empty);           //Order ID
            this.data.Add(Variables.OrderHistoryKeys.InstrumentType, string.Empty);    //InstrumentType 
            this.data.Add(Variables.OrderHistoryKeys.ScripCode, string.Empty);         //Scrip Code
            this.data.Add(Variables.OrderHistoryKeys.Symbol, string.Empty);            //Scrip Name 
            this.data.Add(Variables.OrderHistoryKeys.ExpiryDate, string.Empty);        //Expiry Date
            this.data.Add(Variables.OrderHistoryKeys.OrderStatus, string.Empty);       //Order Status
            this.data.Add(Variables.OrderHistoryKeys.RequestStatus, string.Empty);     //Request Status
            this.data.Add(Variables.OrderHistoryKeys.OrderType, string.Empty);         //Order Type
            this.data.Add(Variables.OrderHistoryKeys.OrderQty, string.Empty);          //Order Qty
            this.data.Add(Variables.OrderHistoryKeys.ExecutedQty, string.Empty);       //Exe Qty
            this.data.Add(Variables.OrderHistoryKeys.DisclosedQty, string.Empty);      //DiscQty
            this.data.Add(Variables.OrderHistoryKeys.OrderTrigPrice, string.Empty);    //Order Trigger Price
            this.data.Add(Variables.OrderHistoryKeys.GoodTill, string.Empty);          //Good Till
            this.data.Add(Variables.OrderHistoryKeys.GoodTillDate, string.Empty);      //Good Till Date
            this.data.Add(Variables.OrderHistoryKeys.OrderPrice, string.Empty);        //Order Price
            this.data.Add(Variables.OrderHistoryKeys.ExectedPrice, string.Empty);      //Execuated Price
            this.data.Add(Variables.OrderHistoryKeys.ModifiedOrderQty, string.Empty);  //Mod Order Qty
            this.data.Add(Variables.OrderHistoryKeys.ModifiedOrderPrice, string.Empty);//Mod  OrderPrice
            this.data.Add(Variables.OrderHistoryKeys.ModifiedDisclosedQty, string.Empty);//Mod  Disc  Qty
            this.data.Add(Variables.OrderHistoryKeys.ModifiedOrderTrigPrice, string.Empty);//Mod  Order  Trig   Price
            this.data.Add(Variables.OrderHistoryKeys.ModifiedGoodTill, string.Empty);  //Mod  Good  Till
            this.data.Add(Variables.OrderHistoryKeys.ModifiedGoodTillDate, string.Empty);  //Mod  Good  Till Date
            this.data.Add(Variables.OrderHistoryKeys.ErrorMSG, string.Empty);          //Error  Msg
            this.data.Add(Variables.OrderHistoryKeys.PriceQuotation, string.Empty);    //Price  Quotation
            this.data.Add(Variables.OrderHistoryKeys.ExchOrderID, string.Empty);       //Exch  Order ID
            this.data.Add(Variables.OrderHistoryKeys.OrderDateTime, string.Empty);     //Order Date Time
            this.data.Add(Variables.OrderHistoryKeys.ExchDateTime, string.Empty);      //Exch Date Time
            this.data.Add(Variables.OrderHistoryKeys.OrderValue, string.Empty);        //Order Value
            this.data.Add(Variables.OrderHistoryKeys.TenderPeriod, string.Empty);      //Tender Period 
            this.data.Add(Variables.OrderHistoryKeys.RMSCode, string.Empty);           //RMS Code            
        }
        #endregion Private Method

        #region Public Methods
        /// <summary>
        /// Returns the string representation of the OrderHistoryResponse
        /// </summary>
        /// <returns>Returns the  formatted string.</returns>
        public override string ToString()
        {
            // The reply format is rebuilt as key, EQUAL, value and PIPE for each entry. A pipe
            // also follows the last pair, and the parsing constructor skips that empty tail piece.
            StringBuilder objBuilder = new StringBuilder();
            string formattedStr = string.Empty;
            try
            {
                foreach (KeyValuePair<string, string> item in this.data)
                {
                    // Values are written as stored. A value that holds a pipe or '=' would split
                    // into other pieces when the string is parsed again.
                    objBuilder.Append(item.Key).Append(Variables.Constant.EQUAL).Append(item.Value).Append(Variables.Constant.PIPE);
                }
                formattedStr = objBuilder.ToString();
                // The builder is local and is dropped on return, so this clear has no effect on
                // the result.
                objBuilder.Remove(0, objBuilder.Length);
                return formattedStr;
            }
            catch (Exception ex)
            {
                // On failure the error is raised as a log event and an empty string is returned,
                // so callers get "" and not an exception.
                GeneralEvents.Reference.FireShowExceptionLogEvent(this, ex.ToString());
                return string.Empty;
            }
        }
        #endregion
    }
    #endregion
}
