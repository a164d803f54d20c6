namespace Pelralix.TradeTiger.Global
{
    using System;

    /// <summary>
    /// Model
    /// </summary>
    public class TickQueryData
    {
        /// <summary>
        /// Fields take the language defaults until set: null for strings and 0 for numbers.
        /// </summary>
        private string exchange;

        private string scripCode;

        private string scripName;

        /// <summary>
        /// The time is kept as text and is never parsed, so any format, empty or null value is
        /// accepted.
        /// </summary>
        private string lastTradedTime;

        private float lastTradedPrice;

        private float difference;

        /// <summary>
        /// Quantity, lot size and multiplier are kept as given; nothing here checks or combines
        /// them, so zero or negative values pass through unchanged.
        /// </summary>
        private long quantity;

        private long lotSize;

        private float multiplier;

        private string futOption;

        /// <summary>
        /// No constructor parameter sets this value, so after either constructor it stays 0 until
        /// the property is set.
        /// </summary>
        private float valueInLac;

        /// <summary>
        /// Initializes a new instance of the TickQueryData class
        /// </summary>
        public TickQueryData()
        {
        }

        /// <summary>
        /// Initializes a new instance of the TickQueryData class
        /// </summary>
        /// <param name="exchange">exchange</param>
        /// <param name="scripCode">scrip code</param>
        /// <param name="scripName">scrip name</param>
        /// <param name="lastTradedTime">last traded time</param>
        /// <param name="lastTradedPrice">last traded price</param>
        /// <param name="difference">difference</param>
        /// <param name="quantity">quantity</param>
        /// <param name="lotSize">lot size</param>
        /// <param name="multiplier">multiplier</param>
        /// <param name="futOption">future or option</param>
        public TickQueryData(string exchange, string scripCode, string scripName, string lastTradedTime, float lastTradedPrice, float difference, long quantity, long lotSize, float multiplier, string futOption)
        {
            // Assignments run through the public setters in parameter order; if one throws, the
            // fields after it keep their defaults and the failure is only reported, so a caller
            // can receive a partly filled row.
            try
            {
                this.Exchange = exchange;
                this.ScripCode = scripCode;
                this.ScripName = scripName;
                this.LastTradedTime = lastTradedTime;
                this.LastTradedPrice = lastTradedPrice;
                this.Difference = difference;
                this.Quantity = quantity;
                this.LotSize = lotSize;
                this.Multiplier = multiplier;
                this.FutOption = futOption;
            }
            catch (Exception ex)
            {
                // The exception is reported as a notification with this row as the sender and is
                // not rethrown, so construction always returns an instance.
                GeneralEvents.Reference.AddNotification(this, ex.ToString());
            }
        }

        /// <summary>The same values under the names the tick query list shows.</summary>
        public string ExchangeName { get { return Exchange; } set { Exchange = value; } }
        public string ItemName { get { return ScripName; } set { ScripName = value; } }
        public string ExpiryOption { get { return FutOption; } set { FutOption = value; } }
        public float LTP { get { return LastTradedPrice; } set { LastTradedPrice = value; } }
        public float Change { get { return Difference; } set { Difference = value; } }
        public string DateTimeString { get { return LastTradedTime; } set { LastTradedTime = value; } }
        /// <summary>The interval the tick query list and its export show for a row (0 until set).</summary>
        public float TimeInterval { get; set; }

        /// <summary>
        /// Gets or sets exchange
        /// </summary>
        public string Exchange
        {
            get
            {
                return this.exchange;
            }

            set
            {
                this.exchange = value;
            }
        }

        /// <summary>
        /// Gets or sets ScripCode
        /// </summary>
        public string ScripCode
        {
            get
            {
                return this.scripCode;
            }

            set
            {
                this.scripCode = value;
            }
        }

        /// <summary>
        /// Gets or sets ScripName
        /// </summary>
        public string ScripName
        {
            get
            {
                return this.scripName;
            }

            set
            {
                this.scripName = value;
            }
        }

        /// <summary>
        /// Gets or sets LastTradedTime
        /// </summary>
        public string LastTradedTime
        {
            get
            {
                return this.lastTradedTime;
            }

            set
            {
                this.lastTradedTime = value;
            }
        }

        /// <summary>
        /// Gets or sets LastTradedPrice
        /// </summary>
        public float LastTradedPrice
        {
            get
            {
                return this.lastTradedPrice;
            }

            set
            {
                this.lastTradedPrice = value;
            }
        }

        /// <summary>
        /// Gets or sets Difference
        /// </summary>
        public float Difference
        {
            get
            {
                return this.difference;
            }

            set
            {
                this.difference = value;
            }
        }

        /// <summary>
        /// Gets or sets Quantity
        /// </summary>
        public long Quantity
        {
            get
            {
                return this.quantity;
            }

            set
            {
                this.quantity = value;
            }
        }

        /// <summary>
        /// Gets or sets LotSize
        /// </summary>
        public long LotSize
        {
            get
            {
                return this.lotSize;
            }

            set
            {
                this.lotSize = value;
            }
        }

        /// <summary>
        /// Gets or sets Multiplier
        /// </summary>
        public float Multiplier
        {
            get
            {
                return this.multiplier;
            }

            set
            {
                this.multiplier = value;
            }
        }

        /// <summary>
        /// Gets or sets FutOption
        /// </summary>
        public string FutOption
        {
            get
            {
                return this.futOption;
            }

            set
            {
                this.futOption = value;
            }
        }

        /// <summary>
        /// Gets or sets ValueInLac
        /// </summary>
        public float ValueInLac
        {
            get
            {
                return this.valueInLac;
            }

            set
            {
                this.valueInLac = value;
            }
        }
    }
}
