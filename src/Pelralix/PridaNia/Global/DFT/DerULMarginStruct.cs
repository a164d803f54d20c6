using Pelralix.TradeTiger.Global;

namespace Pelralix.PridaNia.Global.DFT
{
    using System;

    /// <summary>
    /// Represents Structure of DER UL Margin Data Feed response.
    /// </summary>
    public class DerULMarginStruct
    {
        /// <summary>
        /// Represents the Customer ID.
        /// </summary>
        private Int64 customerId;

        /// <summary>
        /// Represents the SCRIPCODE.
        /// </summary>
        private string scripCode;

        /// <summary>
        /// Represents the SPANMARGIN.
        /// </summary>
        private float spanMargin;

        /// <summary>
        /// Represents the GEMARGIN.
        /// </summary>
        private float geMargin;

        /// <summary>
        /// Represents the SPECIALMARGIN.
        /// </summary>
        private float specialMargin;

        /// <summary>
        /// Represents the DIRECTMARGIN.
        /// </summary>
        private float directMargin;

        /// <summary>
        /// Represents the PREMIUM.
        /// </summary>
        private float premium;

        /// <summary>
        /// Represents the EXCHANGE.
        /// </summary>
        private string exchange;

        /// <summary>
        /// Represents the INVESTMENTTYPE.
        /// </summary>
        private string investmentType;

        /// <summary>
        /// Gets or sets the CUSTOMERID.
        /// </summary>
        public Int64 CUSTOMERID
        {
            get
            {
                return customerId;
            }

            set
            {
                customerId = value;
            }
        }

        /// <summary>
        /// Gets or sets the SCRIPCODE.
        /// </summary>
        public string SCRIPCODE
        {
            get
            {
                return scripCode;
            }

            set
            {
                scripCode = value;
            }
        }

        /// <summary>
        /// Gets or sets the SPANMARGIN.
        /// </summary>
        public float SPANMARGIN
        {
            get
            {
                return spanMargin;
            }

            set
            {
                spanMargin = value;
            }
        }

        /// <summary>
        /// Gets or sets the GEMARGIN.
        /// </summary>
        public float GEMARGIN
        {
            get
            {
                return geMargin;
            }

            set
            {
                geMargin = value;
            }
        }

        /// <summary>
        /// Gets or sets the SPECIALMARGIN.
        /// </summary>
        public float SPECIALMARGIN
        {
            get
            {
                return specialMargin;
            }

            set
            {
                specialMargin = value;
            }
        }

        /// <summary>
        /// Gets or sets the DIRECTMARGIN.
        /// </summary>
        public float DIRECTMARGIN
        {
            get
            {
                return directMargin;
            }

            set
            {
                directMargin = value;
            }
        }

        /// <summary>
        /// Gets or sets the PREMIUM.
        /// </summary>
        public float PREMIUM
        {
            get
            {
                return premium;
            }

            set
            {
                premium = value;
            }
        }

        /// <summary>
        /// Gets or sets the EXCHANGE.
        /// </summary>
        public string EXCHANGE
        {
            get
            {
                return exchange;
            }

            set
            {
                exchange = value;
            }
        }

        /// <summary>
        /// Gets or sets the INVSTTYPE.
        /// </summary>
        public string INVSTTYPE
        {
            get
            {
                return investmentType;
            }

            set
            {
                investmentType = value;
            }
        }
    }
}
