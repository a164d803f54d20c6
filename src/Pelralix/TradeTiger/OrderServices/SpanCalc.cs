/*
 * Carries the inputs for one instrument as a plain record. The constructor copies thirteen
 * arguments into properties, and ToString joins five of them into a pipe-delimited string.
 */
using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderServices
{
    /// <summary>
    /// No member validates anything, so every setter stores whatever it is given, including null.
    /// </summary>
    public class SpanCalc
    {
        String _Exchange;
        String _Name;
        String _Segment;
        String _Security;
        String _ScripCode;
        String _OrderType;
        String _Quantity;
        String _Rate;
        String _ExpiryDate;
        float _StrikePrice;
        long _LotSize;
        String _FutOption;
        ProductType _Producttype;

        /// <summary>
        /// The parameter named type is stored in OrderType. Quantity and rate stay strings and are
        /// neither checked nor parsed here, so malformed numbers pass through unchanged.
        /// </summary>
        public SpanCalc(String exchange, String name, String segment, String security, String scripCode, String type,
           String quantity, String rate, String expiryDate, float strikePrice, Int64 lotSize, String futOption, ProductType producttype)
        {
            this.Exchange = exchange;
            this.Name = name;
            this.Segment = segment;
            this.Security = security;
            this.ScripCode = scripCode;
            this.OrderType = type;
            this.Quantity = quantity;
            this.Rate = rate;
            this.ExpiryDate = expiryDate;
            this.StrikePrice = strikePrice;
            this.LotSize = lotSize;
            this.FutOption = futOption;
            this.Producttype= producttype;
        }

        public String Exchange
        {
            get { return _Exchange; }
            set { _Exchange = value; }
        }

        public String Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public String Segment
        {
            get { return _Segment; }
            set { _Segment = value; }
        }

        public String Security
        {
            get { return _Security; }
            set { _Security = value; }
        }
        public String ScripCode
        {
            get { return _ScripCode; }
            set { _ScripCode = value; }
        }

        public String OrderType
        {
            get { return _OrderType; }
            set { _OrderType = value; }
        }

        public String Quantity
        {
            get { return _Quantity; }
            set { _Quantity = value; }
        }

        public String Rate
        {
            get { return _Rate; }
            set { _Rate = value; }
        }

        public String ExpiryDate
        {
            get { return _ExpiryDate; }
            set { _ExpiryDate = value; }
        }

        public float StrikePrice
        {
            get { return _StrikePrice; }
            set { _StrikePrice = value; }
        }

        public long LotSize
        {
            get { return _LotSize; }
            set { _LotSize = value; }
        }

        public String FutOption
        {
            get { return _FutOption; }
            set { _FutOption = value; }
        }

        public ProductType Producttype
        {
            get { return _Producttype; }
            set { _Producttype = value; }
        }

        /// <summary>
        /// The order is Exchange, Segment, Name, Security, ScripCode, which differs from the
        /// constructor's order, and the string ends with a trailing pipe. With the values A, B, C,
        /// D, E the result is "A|B|C|D|E|". A null property adds nothing, so a null Segment gives
        /// "A||C|D|E|". Instances that differ only in the other eight properties produce equal
        /// strings.
        /// </summary>
        public override string ToString()
        {
            return this.Exchange + "|" + this.Segment + "|" + this.Name + "|" + this.Security + "|" +
                this.ScripCode + "|";
        }
    }
}
