namespace Pelralix.TradeTiger.TS.Commodity
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using Pelralix.TradeTiger.Global;

    #region OrderReportResponse

    /// <summary>
    /// Corespond to OrderReport in Trade Tiger API
    /// </summary>
    public class OrderReportResponse
    {
        #region Private Member

        /// <summary>
        /// Indicates whether the Order Report request is parsed successfully.
        /// </summary>
        private bool isParsed;


        /// <summary>
        /// Collection that carries actual data of order report response
        /// </summary>
        private Dictionary<string, string> dicOrderReport;

        #endregion

        #region Constructor
        /// <summary>
        ///  Default Constructor that initializes the OrderReportResponse object.
        /// </summary>
        public OrderReportResponse()
        {
            // Quantities start at INITIAL_VALUE and prices at ZERO, not at empty text. The numeric
            // getters therefore read a set default on a new report.
            this.dicOrderReport = new Dictionary<string, string>();
            this.dicOrderReport.Add(Variables.OrderHistoryKeys.ExchangeCode, string.Empty);      //Exchange Code 
            this.dicOrderReport.Add(Variables.OrderHistoryKeys.OrderID, string.Empty);           //Order ID
            this.dicOrderReport.Add(Variables.OrderHistoryKeys.InstrumentType, string.Empty);    //InstrumentType 
            this.dicOrderReport.Add(Variables.OrderHistoryKeys.ScripCode, string.Empty);         //Scrip Code
            this.dicOrderReport.Add(Variables.OrderHistoryKeys.Symbol, string.Empty);            //Scrip Name 
            this.dicOrderReport.Add(Variables.OrderHistoryKeys.ExpiryDate, string.Empty);        //Expiry Date
            this.dicOrderReport.Add(Variables.OrderHistoryKeys.OrderStatus, string.Empty);       //Order Status
            this.dicOrderReport.Add(Variables.OrderHistoryKeys.RequestStatus, string.Empty);     //Request Status
            this.dicOrderReport.Add(Variables.OrderHistoryKeys.OrderType, string.Empty);         //Order Type
            // NoOfLot and CustomerId exist only on the report. The history object has no entry for
            // them.
            this.dicOrderReport.Add(Variables.OrderHistoryKeys.OrderQty, Variables.Constant.INITIAL_VALUE);//Order Qty< atleast one lot>
            this.dicOrderReport.Add(Variables.OrderHistoryKeys.NoOfLot, Variables.Constant.INITIAL_VALUE);//NO of Lot
            this.dicOrderReport.Add(Variables.OrderHistoryKeys.ExecutedQty, Variables.Constant.INITIAL_VALUE);//Exe Qty
            this.dicOrderReport.Add(Variables.OrderHistoryKeys.DisclosedQty, Variables.Constant.INITIAL_VALUE);//Disc Qty
            // The trigger, order and executed prices start from ZERO, which is the same constant
            // their setters use as a format string.
            this.dicOrderReport.Add(Variables.OrderHistoryKeys.OrderTrigPrice, Variables.Constant.ZERO);    //Order Trigger Price
            this.dicOrderReport.Add(Variables.OrderHistoryKeys.GoodTill, string.Empty);          //Good Till
            this.dicOrderReport.Add(Variables.OrderHistoryKeys.GoodTillDate, string.Empty);      //Good Till Date
            this.dicOrderReport.Add(Variables.OrderHistoryKeys.OrderPrice, Variables.Constant.ZERO);       //Order Price
            this.dicOrderReport.Add(Variables.OrderHistoryKeys.ExectedPrice, Variables.Constant.ZERO);     //Execuated Price
            this.dicOrderReport.Add(Variables.OrderHistoryKeys.PriceQuotation, string.Empty);    //Price Quotation
            // TradingUnit appears only in the report's key set.
            this.dicOrderReport.Add(Variables.OrderHistoryKeys.TradingUnit, string.Empty);       //TradingUnint
            this.dicOrderReport.Add(Variables.OrderHistoryKeys.ExchOrderID, string.Empty);       //Exch Order ID
            this.dicOrderReport.Add(Variables.OrderHistoryKeys.OrderDateTime, string.Empty);     //Order Date Time
            this.dicOrderReport.Add(Variables.OrderHistoryKeys.ExchDateTime, string.Empty);      //Exch Date Time
            this.dicOrderReport.Add(Variables.OrderHistoryKeys.OrderValue, string.Empty);        //Order Value
            this.dicOrderReport.Add(Variables.OrderHistoryKeys.TenderPeriod, string.Empty);      //Tender Period 
            this.dicOrderReport.Add(Variables.OrderHistoryKeys.RMSCode, string.Empty);           //RMS Code  
            this.dicOrderReport.Add(Variables.OrderHistoryKeys.CustomerId, string.Empty);           //Customer Id
        }

        /// <summary>
        ///  Constructor that initializes the OrderReportResponse object with the message reply 
        /// which is provided. 
        /// </summary>
        /// <param name="param">Message Reply</param>
        public OrderReportResponse(string param)
        {
            // A null reply throws NullReferenceException here.
            string[] arr = param.Split('|');
            // This dictionary starts empty and takes none of the defaults from the other
            // constructor. Only keys present in the reply exist, and ToString writes only those,
            // in the order they arrived.
            this.dicOrderReport = new Dictionary<string, string>();
            // IsParsed turns true after the first stored pair. An empty reply gives no pair and
            // leaves it false.
            this.IsParsed = false;
            foreach (string val in arr)
            {
                try
                {
                    if (val.Contains(Variables.Constant.EQUAL))
                    {
                        // Only the text between the first and second '=' is kept as the value.
                        string[] ar = val.Split('=');
                        // Keys and values are upper-cased, so a reply key in lower case still
                        // matches an upper-case key constant.
                        this.dicOrderReport.SetValue(ar[0].ToUpper(), ar[1].ToUpper());
                        this.IsParsed = true;
                    }
                }
                catch (Exception)
                {
                    // A failure clears IsParsed and skips the rest of the reply, but earlier pairs
                    // are kept.
                    this.IsParsed = false;
                    break;
                }
            }
        }
        #endregion
        #region Public Members

        /// <summary>
        /// Indicates whether the order report request is parsed successfully.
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
            get { return this.dicOrderReport.GetValue(Variables.OrderHistoryKeys.ExchangeCode); }
            set { this.dicOrderReport.SetValue(Variables.OrderHistoryKeys.ExchangeCode, value); }
        }

        /// <summary>
        /// Gets or sets the Order Id.
        /// Field Represent OrderID
        /// </summary>
        public string OrderID
        {
            get { return this.dicOrderReport.GetValue(Variables.OrderHistoryKeys.OrderID); }
            set { this.dicOrderReport.SetValue(Variables.OrderHistoryKeys.OrderID, value); }
        }

        /// <summary>
        /// Gets or sets the Type of Instrument.
        /// Field Represent InstrumentType
        /// </summary>
        public string InstrumentType
        {
            get { return this.dicOrderReport.GetValue(Variables.OrderHistoryKeys.InstrumentType); }
            set { this.dicOrderReport.SetValue(Variables.OrderHistoryKeys.InstrumentType, value); }
        }


        /// <summary>
        /// Gets or Sets the Scrip Code.
        /// Field Represent ScripCode
        /// </summary>
        public string ScripCode
        {
            get { return this.dicOrderReport.GetValue(Variables.OrderHistoryKeys.ScripCode); }
            set { this.dicOrderReport.SetValue(Variables.OrderHistoryKeys.ScripCode, value); }
        }

        /// <summary>
        /// Gets or sets the Script Name.
        /// Field Represent Symbol
        /// </summary>
        public string Symbol
        {
            get { return this.dicOrderReport.GetValue(Variables.OrderHistoryKeys.Symbol); }
            set { this.dicOrderReport.SetValue(Variables.OrderHistoryKeys.Symbol, value); }
        }

         /// <summary>
        /// Gets or sets the Expiry date.
        /// Field Represent ExpiryDate
        /// </summary>
        public string ExpiryDate
        {
            get { return this.dicOrderReport.GetValue(Variables.OrderHistoryKeys.ExpiryDate); }
            set { this.dicOrderReport.SetValue(Variables.OrderHistoryKeys.ExpiryDate, value); }
        }

        /// <summary>
        ///  Gets or sets the Order Status.
        ///  Field Represent OrderStatus
        /// </summary>
        public string OrderStatus
        {
            get { return this.dicOrderReport.GetValue(Variables.OrderHistoryKeys.OrderStatus); }
            set { this.dicOrderReport.SetValue(Variables.OrderHistoryKeys.OrderStatus, value); }
        }

        /// <summary>
        /// Gets or sets the Request Status.
        /// Field Represent RequestStatus
        /// </summary>
        public string RequestStatus
        {
            get { return this.dicOrderReport.GetValue(Variables.OrderHistoryKeys.RequestStatus); }
            set { this.dicOrderReport.SetValue(Variables.OrderHistoryKeys.RequestStatus, value); }
        }

        /// <summary>
        /// Gets or sets the Order Type.
        /// Field Represent OrderType
        /// </summary>
        public string OrderType
        {
            get { return this.dicOrderReport.GetValue(Variables.OrderHistoryKeys.OrderType); }
            set { this.dicOrderReport.SetValue(Variables.OrderHistoryKeys.OrderType, value); }
        }

        /// <summary>
        ///  Gets or sets the Order Qty.
        ///  Field Represent OrderQty
        /// </summary>
        public long OrderQty
        {
            // With the parsing constructor this key may be missing. What is returned then depends
            // on GetValue and Conversion.GetLong.
            get { return Conversion.GetLong(this.dicOrderReport.GetValue(Variables.OrderHistoryKeys.OrderQty)); }
            // Quantities use the default, culture-dependent ToString, while the price fields pass
            // ZERO as a format string.
            set { this.dicOrderReport.SetValue(Variables.OrderHistoryKeys.OrderQty, value.ToString()); }
        }

        /// <summary>
        /// Gets or sets the Number of Lots
        /// Fied Represent NoOfLot
        /// </summary>
        public long NoOfLot
        {
            get { return Conversion.GetLong(this.dicOrderReport.GetValue(Variables.OrderHistoryKeys.NoOfLot)); }
            set { this.dicOrderReport.SetValue(Variables.OrderHistoryKeys.NoOfLot, value.ToString()); }
        }

        /// <summary>
        /// Gets or sets the Executed Qty.
        /// Field Represent OrderExeQty
        /// </summary>
        public long ExecutedQty
        {
            get { return Conversion.GetLong(this.dicOrderReport.GetValue(Variables.OrderHistoryKeys.ExecutedQty)); }
            set { this.dicOrderReport.SetValue(Variables.OrderHistoryKeys.ExecutedQty, value.ToString()); }
        }

        /// <summary>
        /// Gets or sets the Disclosed Qty.
        /// Field Represent DisQty
        /// </summary>
        public long DisclosedQty
        {
            get { return Conversion.GetLong(this.dicOrderReport.GetValue(Variables.OrderHistoryKeys.DisclosedQty)); }
            set { this.dicOrderReport.SetValue(Variables.OrderHistoryKeys.DisclosedQty, value.ToString()); }
        }

        /// <summary>
        /// Gets or sets the Order Trigger Price.
        /// Field Represent OrderTrigPrice
        /// </summary>
        public float TriggerPrice
        {
            get { return Conversion.GetFloat(this.dicOrderReport.GetValue(Variables.OrderHistoryKeys.OrderTrigPrice)); }
            // ZERO serves here as a numeric format string, so its text sets how many places are
            // written.
            set { this.dicOrderReport.SetValue(Variables.OrderHistoryKeys.OrderTrigPrice, value.ToString(Variables.Constant.ZERO)); }
        }

        /// <summary>
        /// Gets or sets the Good Till value.
        /// Field Represent GoodTill
        /// </summary>
        public string GoodTill
        {
            get { return this.dicOrderReport.GetValue(Variables.OrderHistoryKeys.GoodTill); }
            set { this.dicOrderReport.SetValue(Variables.OrderHistoryKeys.GoodTill, value); }
        }

        /// <summary>
        /// Gets or sets the Good Date Till date .
        /// Field Represent GoodTillDate
        /// </summary>
        public string GoodTillDate
        {
            get { return this.dicOrderReport.GetValue(Variables.OrderHistoryKeys.GoodTillDate); }
            set { this.dicOrderReport.SetValue(Variables.OrderHistoryKeys.GoodTillDate, value); }
        }

        /// <summary>
        /// Gets or sets the Order Price.
        /// Field Represent OrderPrice 
        /// </summary>
        public float OrderPrice
        {
            get { return Conversion.GetFloat(this.dicOrderReport.GetValue(Variables.OrderHistoryKeys.OrderPrice)); }
            // Order price is a float, so about seven significant digits survive. For example,
            // 98765.4321 reads back as about 98765.43.
            set { this.dicOrderReport.SetValue(Variables.OrderHistoryKeys.OrderPrice, value.ToString(Variables.Constant.ZERO)); }
        }

        /// <summary>
        /// Gets or sets the Order Execuation Price .
        /// Field Represent OrderExePrice
        /// </summary>
        public float ExectedPrice
        {
            get { return Conversion.GetFloat(this.dicOrderReport.GetValue(Variables.OrderHistoryKeys.ExectedPrice)); }
            set { this.dicOrderReport.SetValue(Variables.OrderHistoryKeys.ExectedPrice, value.ToString(Variables.Constant.ZERO)); }
        }

        /// <summary>
        /// Gets or sets the Price Quotation.
        /// Field Represent PriceQuotation
        /// </summary>
        public string PriceQuotation
        {
            get { return this.dicOrderReport.GetValue(Variables.OrderHistoryKeys.PriceQuotation); }
            set { this.dicOrderReport.SetValue(Variables.OrderHistoryKeys.PriceQuotation, value); }
        }

        /// <summary>
        /// Gets or sets the Trading Unit
        /// Field represent TradingUnit
        /// </summary>
        public string TradingUnit
        {
            get { return this.dicOrderReport.GetValue(Variables.OrderHistoryKeys.TradingUnit); }
            set { this.dicOrderReport.SetValue(Variables.OrderHistoryKeys.TradingUnit, value); }
        }

        /// <summary>
        /// Gets or sets the Exchange Order Id.
        /// Field Represent ExchOrderID
        /// </summary>
        public string ExchOrderID
        {
            get { return this.dicOrderReport.GetValue(Variables.OrderHistoryKeys.ExchOrderID); }
            set { this.dicOrderReport.SetValue(Variables.OrderHistoryKeys.ExchOrderID, value); }
        }

        /// <summary>
        /// Gets or sets the Order Date & Time.
        /// Field Represent OrderDateTime
        /// </summary>
        public string OrderDateTime
        {
            get { return this.dicOrderReport.GetValue(Variables.OrderHistoryKeys.OrderDateTime); }
            set { this.dicOrderReport.SetValue(Variables.OrderHistoryKeys.OrderDateTime, value); }
        }

        /// <summary>
        /// Gets or sets the Exchange Date and Time.
        /// Field Represent ExchDateTime
        /// </summary>
        public string ExchDateTime
        {
            get { return this.dicOrderReport.GetValue(Variables.OrderHistoryKeys.ExchDateTime); }
            set { this.dicOrderReport.SetValue(Variables.OrderHistoryKeys.ExchDateTime, value); }
        }

        /// <summary>
        /// Gets or sets the Order Value.
        /// Field Represent OrderValue
        /// </summary>
        public float OrderValue
        {
            // The history object keeps OrderValue as text, but here it is parsed to a float and
            // rewritten through the ZERO format, so large values lose digits.
            get { return Conversion.GetFloat(this.dicOrderReport.GetValue(Variables.OrderHistoryKeys.OrderValue)); }
            set { this.dicOrderReport.SetValue(Variables.OrderHistoryKeys.OrderValue, value.ToString(Variables.Constant.ZERO)); }
        }

        /// <summary>
        /// Gets or sets the Tender Period.
        /// Field Represent TenderPeriod
        /// </summary>
        public string TenderPeriod
        {
            get { return this.dicOrderReport.GetValue(Variables.OrderHistoryKeys.TenderPeriod); }
            set { this.dicOrderReport.SetValue(Variables.OrderHistoryKeys.TenderPeriod, value); }
        }
        /// <summary>
        /// Gets or sets the RMS Code for order.
        /// Field Represent RMSCode.
        /// </summary>
        public string RMSCode
        {
            get { return this.dicOrderReport.GetValue(Variables.OrderHistoryKeys.RMSCode); }
            set { this.dicOrderReport.SetValue(Variables.OrderHistoryKeys.RMSCode, value); }
        }
        /// <summary>
        /// Gets or sets the CustomerId for the order
        /// Field represent CustomerId
        /// </summary>
        public string CustomerId
        {
            get { return this.dicOrderReport.GetValue(Variables.OrderHistoryKeys.CustomerId); }
            set { this.dicOrderReport.SetValue(Variables.OrderHistoryKeys.CustomerId, value); }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns the string representation of the OrderReportResponse.
        /// </summary>
        /// <returns>Returns the  formatted string</returns>
        public override string ToString()
        {
            StringBuilder objBuilder = new StringBuilder();
            string formattedStr = string.Empty;
            try
            {
                // Output follows the entries in the dictionary. A parsed report gives only the
                // keys from its reply, and a default report gives all preset keys.
                foreach (KeyValuePair<string, string> item in this.dicOrderReport)
                {
                    // Each pair is followed by PIPE, including the last, which the parsing
                    // constructor skips as an empty piece.
                    objBuilder.Append(item.Key).Append(Variables.Constant.EQUAL).Append(item.Value).Append(Variables.Constant.PIPE);
                }
                formattedStr = objBuilder.ToString();
                // The builder is local, so this clear does not change the returned text.
                objBuilder.Remove(0, objBuilder.Length);
                return formattedStr;
            }
            catch (Exception ex)
            {
                // Errors are reported through the log event and come back as an empty string.
                GeneralEvents.Reference.FireShowExceptionLogEvent(this, ex.ToString());
                return "";
            }
        }
        #endregion
    }
    #endregion
}
