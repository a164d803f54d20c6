/*
 * Holds one bid/offer quote and renders it as a "[+]"-separated text line. The raw setters for
 * ltt, bidPrice and offerPrice also compute the display values DateAndTime, BidPrice and
 * OfferPrice, which are marked SkipProperty. Price conversion reads Exchange at the moment a raw
 * price is set, so Exchange must be assigned first. Changing Exchange later does not recompute the
 * stored prices.
 */
namespace Pelralix.TradeTiger.Global.DFT
{
    public class WSBidOfferResponse
    {
        public WSBidOfferResponse()
        {
          
        }

        private ExchangeCode exch;

        public ExchangeCode Exchange
        {
            get { return exch; }
            set { exch = value; }
        }

        private int scripCode;

        public int ScripCode
        {
            get { return scripCode; }
            set { scripCode = value; }
        }

        private long ltT;

        public long ltt
        {
            get { return ltT; }
            set 
            {
                // Because of the change check, a first value of 0 leaves DateAndTime null, since
                // the field already holds 0.
                if (ltT != value)
                {
                    ltT = value;
                    DateAndTime = Utility.GetDateTimeString(ltt, "dd-MM-yyyy HH:mm:ss");
                }
            }
        }

        private string dateAndTime;

        [SkipProperty]
        public string DateAndTime
        {
            get { return dateAndTime;  }
            private set { dateAndTime = value; }
        }

        private long totalBuyQuantity;

        public long TotalBuyQuantity
        {
            get { return totalBuyQuantity; }
            set { totalBuyQuantity = value; }
        }

        private long totalSellQuantity;

        public long TotalSellQuantity
        {
            get { return totalSellQuantity; }
            set { totalSellQuantity = value; }
        }

        private int bidprice;

        public int bidPrice
        {
            get { return bidprice; }
            set 
            {
                // Only a changed value triggers conversion. A raw 0 keeps BidPrice at 0, and a
                // BidPrice assigned directly is overwritten by the next different raw price.
                if (bidprice != value)
                {
                    bidprice = value;
                    BidPrice = Utility.GetPrice(Exchange, bidprice);
                }
            }
        }

        private float bidPriceFloat;

        [SkipProperty]
        public float BidPrice
        {
            get { return bidPriceFloat; }
            set { bidPriceFloat = value; }
        }

        private long buyQuantity;

        public long BidQuantity
        {
            get { return buyQuantity; }
            set { buyQuantity = value; }
        }

        private int offerprice;

        public int offerPrice
        {
            get { return offerprice; }
            set 
            {
                // Follows the same rule as bidPrice and converts with the Exchange current at this
                // moment.
                if (offerprice != value)
                {
                    offerprice = value;
                    OfferPrice = Utility.GetPrice(Exchange, offerprice);
                }
            }
        }

        private float offerPriceFloat;

        [SkipProperty]
        public float OfferPrice
        {
            get { return offerPriceFloat; }
            set { offerPriceFloat = value; }
        }

        private long offerQuantity;

        public long OfferQuantity
        {
            get { return offerQuantity; }
            set { offerQuantity = value; }
        }

        /// <summary>
        /// Emits the label, then "TransCode" joined to the code, then an empty field and a "0"
        /// field. These are followed by exchange, time, the code again, scrip, bid quantity and
        /// price, offer quantity and price, and the two totals. Every field, the last included,
        /// ends with the separator, so splitting on "[+]" yields a trailing empty element.
        /// </summary>
        public override string ToString()
        {
            try
            {
                string space = "[+]";
                string transCode = 7211.ToString();

                return new System.Text.StringBuilder()
                .Append("BidOffer").Append(space).Append("TransCode").Append(transCode).Append(space)
                .Append(space).Append("0").Append(space)
                .Append(Exchange).Append(space)
                .Append(DateAndTime).Append(space)
                .Append(transCode).Append(space)
                .Append(ScripCode).Append(space)
                .Append(BidQuantity).Append(space)
                .Append(BidPrice).Append(space)
                .Append(OfferQuantity).Append(space)
                .Append(OfferPrice).Append(space)
                .Append(TotalBuyQuantity).Append(space)
                .Append(TotalSellQuantity).Append(space)
                .ToString();
            }
            catch (System.Exception ex)
            {
                // On failure the caller gets an empty string rather than a partial line.
                GeneralEvents.Reference.LogException("ToString ->", ex);
                return string.Empty;
            }
        }
    }
}
