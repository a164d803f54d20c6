namespace Pelralix.TradeTiger.TS.Equity
{
    //--------------------------------------------------------------------------------------------------//
    //  Class Comment: 	contains Margintoinvestment related  information 
    //  Revision     :  1-- Created  06/05/2013 
    //--------------------------------------------------------------------------------------------------//

    using System;
    using System.Linq;
    using System.Text;
    using System.Collections.Generic;

    using Pelralix.TradeTiger.Global;
   
   
    /// <summary>
    /// Outgoing margin-to-investment transfer request. Only the map entries and the transfer type
    /// are serialized.
    /// </summary>
    public partial class MargintoInvestment
    {
        #region members

        private Dictionary<string, string> _marginTOInvestmentData;
        /// <summary>
        /// Header is carried with the object but is not written by ToString.
        /// </summary>
        private OrderReportHeader _header;

        private Constants.TransferType _type;

        #endregion members

        #region constructor

        //----------------------------------------------//
        // Function Comment : Default Constructor
        //----------------------------------------------//

        public MargintoInvestment()
        {
            _marginTOInvestmentData = new Dictionary<string, string>();

            _marginTOInvestmentData.Add("CustomerID", string.Empty);

            _marginTOInvestmentData.Add("Qty", string.Empty);

            _marginTOInvestmentData.Add("Exchange", string.Empty);

            _marginTOInvestmentData.Add("Scrip", string.Empty);

            // The price type defaults to "LIMIT". Every other field starts empty until a caller
            // sets it.
            _marginTOInvestmentData.Add("PType", "LIMIT");

            _marginTOInvestmentData.Add("BuySell", string.Empty);

            _marginTOInvestmentData.Add("ChannelCode", string.Empty);

            _marginTOInvestmentData.Add("Channeluser", string.Empty);
        }
        #endregion constructor

        #region properties

        //----------------------------------------------//
        // Property Comment : Header
        //----------------------------------------------//

        public OrderReportHeader Header
        {
            get { return _header; }
            set { _header = value; }
        }

        //----------------------------------------------//
        // Property Comment : CustomerID
        //----------------------------------------------//

        public string CustomerID
        {
            get { return _marginTOInvestmentData["CustomerID"]; }
            set { _marginTOInvestmentData["CustomerID"] = value; }
        }

        //----------------------------------------------//
        // Property Comment : Qty
        //----------------------------------------------//

        public string Qty
        {
            // Quantity is kept as text and sent exactly as set, with no numeric check.
            get { return _marginTOInvestmentData["Qty"]; }
            set { _marginTOInvestmentData["Qty"] = value; }
        }

        //----------------------------------------------//
        // Property Comment : Exchange
        //----------------------------------------------//

        public string Exchange
        {
            get { return _marginTOInvestmentData["Exchange"]; }
            set { _marginTOInvestmentData["Exchange"] = value; }
        }

        //----------------------------------------------//
        // Property Comment : Scrip
        //----------------------------------------------//

        public string Scrip
        {
            get { return _marginTOInvestmentData["Scrip"]; }
            set { _marginTOInvestmentData["Scrip"] = value; }
        }

        //----------------------------------------------//
        // Property Comment : Type
        //----------------------------------------------//

        public Constants.TransferType Type
        {
            // Type lives outside the map and is written only as the prefix of ToString.
            get { return _type; }
            set { _type = value; }
        }

        //----------------------------------------------//
        // Property Comment : BuySell
        //----------------------------------------------//

        public string BuySell
        {
            get { return _marginTOInvestmentData["BuySell"]; }
            set { _marginTOInvestmentData["BuySell"] = value; }
        }

        //----------------------------------------------//
        // Property Comment : ChannelCode
        //----------------------------------------------//

        public string ChannelCode
        {
            get { return _marginTOInvestmentData["ChannelCode"]; }
            set { _marginTOInvestmentData["ChannelCode"] = value; }
        }

        //----------------------------------------------//
        // Property Comment : Channeluser
        //----------------------------------------------//

        public string Channeluser
        {
            get { return _marginTOInvestmentData["Channeluser"]; }
            set { _marginTOInvestmentData["Channeluser"] = value; }
        }


        #endregion properties

        #region method overrides

        //----------------------------------------------//
        // Function Comment : ToString
        //----------------------------------------------//

        public override string ToString()
        {

            StringBuilder sb = new StringBuilder();
            string result = string.Empty;

            try
            {
                // The enum name is written directly before the first key with no separator, giving
                // a shape like "<Type>CustomerID=...|Qty=...|" followed by a period.
                sb.Append(Type.ToString());

                foreach (var pr in _marginTOInvestmentData)
                {
                    sb.Append(pr.Key).Append(Constants.TagValueSeperator).
                        Append((pr.Value)).Append(Constants.Pipe);
                }

                // The closing period comes after the final pipe and ends the request.
                sb.Append(Constants.PeriodChar);
                result = sb.ToString();
                sb.Remove(Constants.IntZero, sb.Length);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseByPass(this, ex.ToString());
                // On failure this returns an empty string, so callers never receive a partially
                // built request.
                result = string.Empty;
            }

            return result;
        }
        #endregion
    }

}
