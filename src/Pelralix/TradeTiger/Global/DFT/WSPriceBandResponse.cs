/*
 * Holds the circuit limits for a scrip: the lower circuit, upper circuit and price band arrive as
 * raw ints and are converted to floats by Utility.ConvertToDecimalPrice using Exchange. A raw
 * timestamp is formatted into the DateTime text. Each conversion runs only in its raw setter and
 * only when the value changes, so Exchange has to be set before the limits. ToString joins the
 * converted values into one comma-separated line.
 */
using System;

namespace Pelralix.TradeTiger.Global.DFT
{
    internal class WSPriceBandResponse
    {
        #region Attributes
        /// <summary>
        /// Exchange here is the enum itself, with no text form to parse and no setter logic.
        /// </summary>
        private ExchangeCode exchange;
        private int scripCode;
        private int lowerCircuitValue;
        private float lowerCircuitIn2Decimal;
        private int upperCircuitValue;
        private float upperCircuitIn2Decimal;
        private int priceBandValue;
        private float priceBandIn2Decimal;
        private long dateTimeValue;
        private string dateTimeText;
        #endregion
        #region Constructor

        public WSPriceBandResponse()
        { }
        #endregion
        #region Properties

        public ExchangeCode Exchange
        {
            get { return exchange; }
            set { exchange = value; }

        }

        public int ScripCode
        {
            get { return scripCode; }
            set { scripCode = value; }
        }

        /// <summary>
        /// If lowerCircuit is set before Exchange, it is converted with the default ExchangeCode,
        /// and a later Exchange assignment does not redo that conversion. Reassigning the same raw
        /// value does not redo it either.
        /// </summary>
        public int lowerCircuit
        {
            get { return lowerCircuitValue; }
            set
            {
                if (lowerCircuitValue != value)
                {
                    lowerCircuitValue = value;
                    this.LowerCircuit = Utility.ConvertToDecimalPrice(this.Exchange, lowerCircuitValue);
                }
            }
        }

        [SkipProperty]
        public float LowerCircuit
        {
            get { return lowerCircuitIn2Decimal; }
            set { lowerCircuitIn2Decimal = value; }
        }

        public int upperCircuit
        {
            get { return upperCircuitValue; }
            set
            {
                if (upperCircuitValue != value)
                {
                    upperCircuitValue = value;
                    this.UpperCircuit = Utility.ConvertToDecimalPrice(this.Exchange, upperCircuitValue);
                }
            }
        }

        [SkipProperty]
        public float UpperCircuit
        {
            get { return upperCircuitIn2Decimal; }
            set { upperCircuitIn2Decimal = value; }
        }

        public int priceBand
        {
            get { return priceBandValue; }
            set
            {
                if (priceBandValue != value)
                {
                    priceBandValue = value;
                    this.PriceBand = Utility.ConvertToDecimalPrice(this.Exchange, priceBandValue);
                }
            }
        }

        [SkipProperty]
        public float PriceBand
        {
            get { return priceBandIn2Decimal; }
            set { priceBandIn2Decimal = value; }
        }

        /// <summary>
        /// Setting 0 on a new instance matches the default field, so formatting is skipped and
        /// DateTime stays null.
        /// </summary>
        public long dateTime
        {
            get { return dateTimeValue; }
            set
            {
                if (dateTimeValue != value)
                {
                    dateTimeValue = value;
                    this.DateTime = Utility.ConvertToTimeString(dateTimeValue, Constants.TimeFormat);
                }
            }
        }

        [SkipProperty]
        public String DateTime
        {
            get
            {
                return this.dateTimeText;
            }
            private set {
                this.dateTimeText=value;
            }
        }

        #endregion

        /// <summary>
        /// Field order is: header with context, Exchange, DateTime, context again, ScripCode,
        /// LowerCircuit, UpperCircuit (preceded by ", " with a space), PriceBand, then a trailing
        /// comma. On any exception it logs this instance and returns an empty string.
        /// </summary>
        public override String ToString()
        {
            try
            {
                String context = "while formatting WUD ";
                var sb = new System.Text.StringBuilder();
                sb.Append("sym").Append(",").Append("=").Append(context)
                    .Append(",").Append("=").Append("Exchange")
                    .Append(",").Append(Exchange)
                    .Append(",").Append(DateTime)
                    .Append(",").Append(context)
                    .Append(",").Append(ScripCode)
                    .Append(",").Append(LowerCircuit)
                    .Append(", ").Append(UpperCircuit)
                    .Append(",").Append(PriceBand)
                    .Append(",");
                return sb.ToString();
            }
            catch (Exception ex)
            {
                GeneralFailures.Log(GeneralEvents.Reference, this, ex);
                return string.Empty;
            }
        }
    }
}
