using Pelralix.TradeTiger.Global;

namespace Pelralix.PridaNia.Global.DFT
{
    using System;
    using System.Text;

    /// <summary>
    /// Represents Structure of cash unSettled Data Feed response
    /// </summary>
    public class CashUNSETTLEDPOSStruct
    {
        /// <summary>
        /// Represents the Customer ID.
        /// </summary>
        private Int64 customerId;

        /// <summary>
        /// Represents the SETTLEMENTNO.
        /// </summary>
        private Int64 settlementNo;

        /// <summary>
        /// Represents the SETTLEMENTDATE.
        /// </summary>
        private string settlementDate;

        /// <summary>
        /// Represents the SCRIPCODE.
        /// </summary>
        private string scripCode;

        /// <summary>
        /// Represents the EXCHANGE.
        /// </summary>
        private string exchange;

        /// <summary>
        /// Represents the TOTALBUYQTY.
        /// </summary>
        private Int64 totalBuyQty;

        /// <summary>
        /// Represents the TOTALBUYVALUE.
        /// </summary>
        private Int64 totalBuyValue;

        /// <summary>
        /// Represents the TOTALSELLQTY.
        /// </summary>
        private Int64 totalSellQty;

        /// <summary>
        /// Represents the TOTALSELLVALUE.
        /// </summary>
        private Int64 totalSellValue;

        /// <summary>
        /// Represents the BUYPL.
        /// </summary>
        private Int64 buyPl;

        /// <summary>
        /// Represents the NETPOSQTY.
        /// </summary>
        private Int64 netPosQty;

        /// <summary>
        /// Represents the NETVALUE.
        /// </summary>
        private Int64 netValue;

        /// <summary>
        /// Represents the MARGIN.
        /// </summary>
        private Int64 margin;

        /// <summary>
        /// Represents the LIMITONPOS.
        /// </summary>
        private Int64 limitOnPos;

        /// <summary>
        /// Represents the NETLIMIT.
        /// </summary>
        private Int64 netLimit;

        /// <summary>
        /// Gets or sets the CUSTOMERID.
        /// </summary>
        public long CUSTOMERID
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
        /// Gets or sets the SETTLEMENTNO.
        /// </summary>
        public long SETTLEMENTNO
        {
            get
            {
                return settlementNo;
            }
            set
            {
                settlementNo = value;
            }
        }

        /// <summary>
        /// Gets or sets the SETTLEMENTDATE.
        /// </summary>
        public string SETTLEMENTDATE
        {
            get
            {
                return settlementDate;
            }
            set
            {
                settlementDate = value;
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
        /// Gets or sets the TOTALBUYQTY.
        /// </summary>
        public long TOTALBUYQTY
        {
            get
            {
                return totalBuyQty;
            }
            set
            {
                totalBuyQty = value;
            }
        }

        /// <summary>
        /// Gets or sets the TOTALBUYVALUE.
        /// </summary>
        public long TOTALBUYVALUE
        {
            get
            {
                return totalBuyValue;
            }
            set
            {
                totalBuyValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the TOTALSELLQTY.
        /// </summary>
        public long TOTALSELLQTY
        {
            get
            {
                return totalSellQty;
            }
            set
            {
                totalSellQty = value;
            }
        }

        /// <summary>
        /// Gets or sets the TOTALSELLVALUE.
        /// </summary>
        public long TOTALSELLVALUE
        {
            get
            {
                return totalSellValue;
            }
            set
            {
                totalSellValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the BUYPL.
        /// </summary>
        public long BPL
        {
            get
            {
                return buyPl;
            }
            set
            {
                buyPl = value;
            }
        }

        /// <summary>
        /// Gets or sets the NETPOSQTY.
        /// </summary>
        public long NETPOSQTY
        {
            get
            {
                return netPosQty;
            }
            set
            {
                netPosQty = value;
            }
        }

        /// <summary>
        /// Gets or sets the NETVALUE.
        /// </summary>
        public long NETVALUE
        {
            get
            {
                return netValue;
            }
            set
            {
                netValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the MARGIN.
        /// </summary>
        public long MARGIN
        {
            get
            {
                return margin;
            }
            set
            {
                margin = value;
            }
        }

        /// <summary>
        /// Gets or sets the LIMITONPOS.
        /// </summary>
        public long LIMITONPOS
        {
            get
            {
                return limitOnPos;
            }
            set
            {
                limitOnPos = value;
            }
        }

        /// <summary>
        /// Gets or sets the NETLIMIT.
        /// </summary>
        public long NETLIMIT
        {
            get
            {
                return netLimit;
            }
            set
            {
                netLimit = value;
            }
        }

        /// <summary>
        /// To display the unsettled position values.
        /// </summary>
        /// <returns>Converts to string.</returns>
        public override string ToString()
        {
            // Builds one comma-separated unsettled position row in a fixed column order. Consumers
            // split on these positions, so the order of the Append calls is part of the format.
            StringBuilder returnString = new StringBuilder();
            // Numeric fields are written with the default ToString of a long and are not passed
            // through Utility.GetDisplayValue. Unlike the limit row, amounts here appear as raw
            // integers with no exchange-specific scaling.
            returnString.Append(CUSTOMERID.ToString() + Constants.Comma);
            returnString.Append(SETTLEMENTNO.ToString() + Constants.Comma);
            // String fields are appended as they are. Concatenating a null string gives an empty
            // field, so the column count holds, but a value that itself contains a comma would add
            // a column.
            returnString.Append(SETTLEMENTDATE + Constants.Comma);
            returnString.Append(SCRIPCODE + Constants.Comma);
            returnString.Append(EXCHANGE + Constants.Comma);
            returnString.Append(TOTALBUYQTY.ToString() + Constants.Comma);
            returnString.Append(TOTALBUYVALUE.ToString() + Constants.Comma);
            returnString.Append(TOTALSELLQTY.ToString() + Constants.Comma);
            returnString.Append(TOTALSELLVALUE.ToString() + Constants.Comma);
            // BPL is backed by the buyPl field; the name of the property and the name of the field
            // differ.
            returnString.Append(BPL.ToString() + Constants.Comma);
            returnString.Append(NETPOSQTY.ToString() + Constants.Comma);
            returnString.Append(NETVALUE.ToString() + Constants.Comma);
            returnString.Append(MARGIN.ToString() + Constants.Comma);
            returnString.Append(LIMITONPOS.ToString() + Constants.Comma);
            // The last field is followed by the first character of Constants.RecordDelimiter
            // instead of a comma, which marks the end of the record. Only index zero is read, so
            // that value must hold at least one character or this line throws.
            returnString.Append(NETLIMIT.ToString() + Constants.RecordDelimiter[0]);

            // The output has fifteen fields: fourteen end in commas and the last ends in the
            // record delimiter character.
            return returnString.ToString();
        }
    }
}
