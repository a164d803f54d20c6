using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.TS.Derivatives
{
    /// <summary>
    /// Holds one order report row as string values keyed by field name, with up to three legs (the
    /// main fields, then the "2" and "3" suffixed sets). Typed properties convert on each read and
    /// write.
    /// </summary>
    public class OrderReportResponse
    {
        private bool isParsed;
        private Dictionary<string, string> propertyDictionary;

        public OrderReportResponse()
        {
            CreateNewSource();
        }

        /// <summary>
        /// Splits on '|' and then on '='. For "Status=F|OrderQty=50", Status becomes "F" and
        /// OrderQty reads back as 50. Parts without '=' are skipped, and unknown keys are added
        /// alongside the defaults.
        /// </summary>
        public OrderReportResponse(string param) //param: Field=Value|...
        {
            //prop=val|prop=Val|...
            var varPropArray = param.Split('|');            

            // The defaults must be in place before parsing, so that fields missing from the reply
            // still read as empty or zero instead of absent.
            CreateNewSource();
            // IsParsed turns true only once at least one key=value pair has been stored. A reply
            // with no '=' anywhere leaves it false.
            IsParsed = false;

            foreach (var varProp in varPropArray)
            {
                try
                {
                    if (varProp.Contains("="))
                    {
                        //varPropValue[0]:prop, varPropValue[1]:val
                        var varPropValue = varProp.Split('=');
                        // Only the first two pieces of the '=' split are used, so anything after a
                        // second '=' in a value is dropped. A repeated key keeps its last value.
                        propertyDictionary[varPropValue[0].Trim()] = varPropValue[1].Trim();
                        IsParsed = true;
                    }
                }
                catch (Exception varException)
                {
                    // A failure marks the whole reply unparsed and stops the loop. Pairs already
                    // stored stay in the dictionary.
                    IsParsed = false;
                    GeneralEvents.Reference.PushUpdate(this, "Error while parsing |" + varException.Message + "| Stack Trace |" + varException.StackTrace);
                    break;
                }
            }
        }

        /// <summary>
        /// Whether params are parsed into members
        /// </summary>
        public bool IsParsed
        {
            get
            {
                return isParsed;
            }

            set
            {
                isParsed = value;
            }
        }

        /// <summary>
        /// Order Token Number
        /// </summary>
        public string OrderToken
        {
            get { return propertyDictionary.GetValue("OrderToken"); }
            set { propertyDictionary["OrderToken"] = value; }
        }

        /// <summary>
        /// Date Time
        /// </summary>
        public string DateTime
        {
            get { return propertyDictionary.GetValue("DateTime"); }
            set { propertyDictionary["DateTime"] = value; }
        }

        /// <summary>
        /// Order Status
        /// </summary>
        /// <returns>
        /// R= open
        /// F= complete
        /// Y= processing
        /// C= cancelled
        /// Q= queued
        /// P= pending
        /// H= on hold, freezed margin
        /// A= Amended
        /// T= order amended/cfm blocked
        /// X= part complete.
        /// B=Request Pending
        /// W=Price Out Of Proximation
        /// G=Request cancelled
        /// J=For cancel of transaction GTC/GTD
        /// M= Exposure Failed
        /// TA= Transaction Amended
        /// If wrong text - Confirm Error
        /// </returns>
        public string Status
        {
            get { return propertyDictionary.GetValue("Status"); }
            set { propertyDictionary["Status"] = value; }
        }

        /// <summary>
        /// Order Type 
        /// </summary>
        /// <returns>
        /// 1.LO - Limit Order
        /// 2.MO - Market Order
        /// 3.MKTPRO - Market Price Protection
        /// 4.SL - Stop Loss
        /// </returns>
        public string OrderType
        {
            get { return propertyDictionary.GetValue("OrderType"); }
            set { propertyDictionary["OrderType"] = value; }
        }

        /// <summary>
        /// Futures / Options Order type
        /// </summary>
        /// <returns>
        /// 0.Future / Normal Option
        /// 1.Stop Loss
        /// 2.Quote
        /// 3.Buy
        /// 4.Sell
        /// 5.2L (for  Spread book)
        /// 6.Trigger Price (for Pair book)
        /// 7.IOC Order for non Spread book
        /// 8.IOC Order for  Spread book
        /// 9.AON- order for non Spread book
        /// 10.AON- Order for SPR order book
        /// 11.Will/SQM (for UPC book)
        /// 12.Ben/OPM – for UPCbook
        /// 13.RATIO order
        /// 14.Strategy Time Condition Order
        /// 15.Strategy Quantity Condition Order
        /// 16.Strategy Time & Quantity Condition Order
        /// </returns>
        public string FutOptOrderType
        {
            get { return propertyDictionary.GetValue("FutOptOrderType"); }
            set { propertyDictionary["FutOptOrderType"] = value; }
        }

        /// <summary>
        /// Spread Price Difference
        /// </summary>
        /// <returns>
        /// 1. For Spread Book - Price difference to be considered 
        /// 2.For Pair Book – 0/1  Pair Request order in pending message don’t show any price
        /// 0-causes error in conversion /1- Pair Request order in pending message don’t show any price
        /// </returns>
        public string SpreadPriceDiff
        {
            get { return propertyDictionary.GetValue("SpreadPriceDiff"); }
            set { propertyDictionary["SpreadPriceDiff"] = value; }
        }

        /// <summary>
        /// Instrument Name
        /// </summary>
        /// <returns>
        /// 1.FUTIDX
        /// 2.FUTIVX (FNO)
        /// 3.FUTSTK
        /// 4.FUTCOM.
        /// 5.OPTIDX
        /// 6.OPTIVX (FNO)
        /// 7.OPTSTK
        /// 8.OPTCOM
        /// </returns>
        public string Instrument
        {
            get { return propertyDictionary.GetValue("Instrument"); }
            set { propertyDictionary["Instrument"] = value; }
        }

        /// <summary>
		/// Security Name 
		/// </summary>
		public string SecurityName 
		{
			get{return propertyDictionary.GetValue("SecurityName");} 
			set{propertyDictionary["SecurityName"]= value;}
		}

        /// <summary>
        /// BUY / SELL
        /// </summary>
        public string TranType
        {
            get { return propertyDictionary.GetValue("TranType"); }
            set { propertyDictionary["TranType"] = value; }
        }

        /// <summary>
		/// Order Quantity 
		/// </summary>
		public long OrderQty 
		{
			// The setter writes whole numbers with no decimals, so 50 is stored as "50". What the
			// getter returns for text that is not a number depends on ToLong.
			get{return propertyDictionary.GetValue("OrderQty").ToLong();} 
			set{propertyDictionary["OrderQty"]= value.ToString("0");}
		}

        /// <summary>
		/// Order Price 
		/// </summary>
		public float OrderPrice
        {
			get{return propertyDictionary.GetValue("OrderPrice").ToFloat();} 
			// The setter rounds to two decimals when storing, so 12.345f is stored as "12.35" and
			// reads back as 12.35.
			set{propertyDictionary["OrderPrice"] = value.ToString("0.00");}
		}

        /// <summary>
		/// Executed Order Quantity 
		/// </summary>
		public long ExecQty 
		{
			get{return propertyDictionary.GetValue("ExecQty").ToLong();} 
			set{propertyDictionary["ExecQty"]= value.ToString("0");}
		}

        /// <summary>
		/// Executed Order Price 
		/// </summary>
		public float ExecPrice 
		{
			get{return propertyDictionary.GetValue("ExecPrice").ToFloat();} 
			set{propertyDictionary["ExecPrice"] = value.ToString("0.00");}
		}

        /// <summary>
        /// Trigger Price 
        /// </summary>
        public float TriggerPrice
        {
            get { return propertyDictionary.GetValue("TriggerPrice").ToFloat(); }
            set { propertyDictionary["TriggerPrice"] = value.ToString("0.00"); }
        }

        /// <summary>
		/// First Leg Instrument 
		/// </summary>
		public string Instrument2 
		{
			// The "2" fields belong to the first leg, as the existing comments say. They stay at
			// their defaults unless the reply carries them.
			get{return propertyDictionary.GetValue("Instrument2");} 
			set{propertyDictionary["Instrument2"]= value;}
		}

        /// <summary>
        /// First Leg Security Name 
        /// </summary>
        public string SecurityName2
        {
            get { return propertyDictionary.GetValue("SecurityName2"); }
            set { propertyDictionary["SecurityName2"] = value; }
        }

        /// <summary>
        /// First Leg BUY / SELL
        /// </summary>
        public string TranType2
        {
            get { return propertyDictionary.GetValue("TranType2"); }
            set { propertyDictionary["TranType2"] = value; }
        }

        /// <summary>
		/// First Leg Order Quantity 
		/// </summary>
		public long OrderQty2 
		{
			get{return propertyDictionary.GetValue("OrderQty2").ToLong();} 
			set{propertyDictionary["OrderQty2"]= value.ToString("0");}
		}

        /// <summary>
		/// First Leg Order Price 
		/// </summary>
		public float OrderPrice2 
		{
			get{return propertyDictionary.GetValue("OrderPrice2").ToFloat();} 
			set{propertyDictionary["OrderPrice2"] = value.ToString("0.00");}
		}

        /// <summary>
		/// First Leg Executed Order Quantity 
		/// </summary>
		public long ExecQty2 
		{
			get{return propertyDictionary.GetValue("ExecQty2").ToLong();} 
			set{propertyDictionary["ExecQty2"]= value.ToString("0");}
		}

        /// <summary>
		/// First Leg Executed Order Price 
		/// </summary>
		public float ExecPrice2 
		{
			get{return propertyDictionary.GetValue("ExecPrice2").ToFloat();} 
			set{propertyDictionary["ExecPrice2"] = value.ToString("0.00");}
		}

        /// <summary>
        /// Second Leg Instrument 
        /// </summary>
        public string Instrument3
        {
            // The "3" fields belong to the second leg and also default to empty or zero.
            get { return propertyDictionary.GetValue("Instrument3"); }
            set { propertyDictionary["Instrument3"] = value; }
        }

        /// <summary>
        /// Second Leg Security Name 
        /// </summary>
        public string SecurityName3
        {
            get { return propertyDictionary.GetValue("SecurityName3"); }
            set { propertyDictionary["SecurityName3"] = value; }
        }

        /// <summary>
        /// Second Leg BUY / SELL
        /// </summary>
        public string TranType3
        {
            get { return propertyDictionary.GetValue("TranType3"); }
            set { propertyDictionary["TranType3"] = value; }
        }

        /// <summary>
        /// Second Leg Order Quantity 
        /// </summary>
        public long OrderQty3
        {
            get { return propertyDictionary.GetValue("OrderQty3").ToLong(); }
            set { propertyDictionary["OrderQty3"] = value.ToString("0"); }
        }

        /// <summary>
        /// Second Leg Order Price 
        /// </summary>
        public float OrderPrice3
        {
            get { return propertyDictionary.GetValue("OrderPrice3").ToFloat(); }
            set { propertyDictionary["OrderPrice3"] = value.ToString("0.00"); }
        }

        /// <summary>
        /// Second Leg Executed Order Quantity 
        /// </summary>
        public long ExecQty3
        {
            get { return propertyDictionary.GetValue("ExecQty3").ToLong(); }
            set { propertyDictionary["ExecQty3"] = value.ToString("0"); }
        }

        /// <summary>
        /// Second Leg Executed Order Price 
        /// </summary>
        public float ExecPrice3
        {
            get { return propertyDictionary.GetValue("ExecPrice3").ToFloat(); }
            set { propertyDictionary["ExecPrice3"] = value.ToString("0.00"); }
        }

        /// <summary>
        /// Used for IOC & EOS orders for Futures / Options (FNO)
        /// </summary>
        public string Validity
        {
            get { return propertyDictionary.GetValue("Validity"); }
            set { propertyDictionary["Validity"] = value; }
        }

        /// <summary>
        /// GT Order Date
        /// </summary>
        public string GTDate
        {
            get { return propertyDictionary.GetValue("GTDate"); }
            set { propertyDictionary["GTDate"] = value; }
        }

        /// <summary>
        /// Exchange Order ID 
        /// </summary>
        public string ExchOrderID 
		{
			get{return propertyDictionary.GetValue("ExchOrderID");} 
			set{propertyDictionary["ExchOrderID"]= value;}
		}

        /// <summary>
        /// RMS Code
        /// </summary>
        public string RMSCode
        {
            get { return propertyDictionary.GetValue("RMSCode"); }
            set { propertyDictionary["RMSCode"] = value; }
        }

        /// <summary>
        /// Sets the full known key set and its defaults: text fields start empty, quantities at "0"
        /// and prices at "0.00". ToString writes the keys in the order they are added here,
        /// followed by any extra keys that came from parsing.
        /// </summary>
        private void CreateNewSource()
        {
            propertyDictionary = new Dictionary<string, string>();

            propertyDictionary.Add("OrderToken", String.Empty);
            propertyDictionary.Add("DateTime", String.Empty);
            propertyDictionary.Add("Status", String.Empty);
            propertyDictionary.Add("OrderType", String.Empty);
            propertyDictionary.Add("FutOptOrderType", String.Empty);
            propertyDictionary.Add("SpreadPriceDiff", String.Empty);
            propertyDictionary.Add("Instrument", String.Empty);
            propertyDictionary.Add("SecurityName", String.Empty);
            propertyDictionary.Add("TranType", String.Empty);
            propertyDictionary.Add("OrderQty", "0");
            propertyDictionary.Add("OrderPrice", "0.00");
            propertyDictionary.Add("ExecQty", "0");
            propertyDictionary.Add("ExecPrice", "0.00");
            propertyDictionary.Add("TriggerPrice", "0.00");
            propertyDictionary.Add("Instrument2", String.Empty);
            propertyDictionary.Add("SecurityName2", String.Empty);
            propertyDictionary.Add("TranType2", String.Empty);
            propertyDictionary.Add("OrderQty2", "0");
            propertyDictionary.Add("OrderPrice2", "0.00");
            propertyDictionary.Add("ExecQty2", "0");
            propertyDictionary.Add("ExecPrice2", "0.00");
            propertyDictionary.Add("Instrument3", String.Empty);
            propertyDictionary.Add("SecurityName3", String.Empty);
            propertyDictionary.Add("TranType3", String.Empty);
            propertyDictionary.Add("OrderQty3", "0");
            propertyDictionary.Add("OrderPrice3", "0.00");
            propertyDictionary.Add("ExecQty3", "0");
            propertyDictionary.Add("ExecPrice3", "0.00");
            propertyDictionary.Add("Validity", String.Empty);
            propertyDictionary.Add("GTDate", String.Empty);
            propertyDictionary.Add("ExchOrderID", String.Empty);
            propertyDictionary.Add("RMSCode", String.Empty);
        }

        /// <summary>
        /// Rebuilds the Field=Value| form that the constructor reads, with a trailing '|'. Values
        /// that contain '|' or '=' would not survive a round trip.
        /// </summary>
        public override string ToString()
        {
            StringBuilder varStringBuilder = new StringBuilder();

            try
            {
                foreach (var varPair in propertyDictionary)
                {
                    varStringBuilder.Append(varPair.Key).Append("=").Append(varPair.Value).Append("|");
                }

                string varString = varStringBuilder.ToString();
                // Clears the builder after its text has been taken out. The returned string is not
                // affected.
                varStringBuilder.Remove(0, varStringBuilder.Length);

                return varString;
            }
            catch (Exception varException)
            {
                // Errors are reported to the shared event log, and the caller gets an empty string
                // rather than an exception.
                GeneralEvents.Reference.PushUpdate(this, varException.ToString());
                return string.Empty;
            }
        }
    }
}
