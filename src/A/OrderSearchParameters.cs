/*
 * Holds the fields of an order search as get/set properties on top of PFPB, with no validation:
 * strings default to null, numbers to 0, and every value is stored as given. TradeSearchParameters
 * derives from this class and hides OrderType with its own field.
 */
namespace A
{
    internal class OrderSearchParameters : PFPB
    {
        public OrderSearchParameters()
        {
        }

        /// <summary>
        /// A TradeSearchParameters hides this property, so a value set through the base type is
        /// kept in this field only.
        /// </summary>
        private string orderType;
        public string OrderType
        {
            get { return orderType; }
            set { orderType = value; }
        }

        private string exch;
        public string Exch
        {
            get { return exch; }
            set { exch = value; }
        }

        private string scrip;
        public string Scrip
        {
            get { return scrip; }
            set { scrip = value; }
        }

        private float price;
        public float Price
        {
            get { return price; }
            set { price = value; }
        }

        /// <summary>
        /// Qty and DiscQty are long while Price and TriggerPrice are float; nothing checks that
        /// DiscQty stays at or below Qty.
        /// </summary>
        private long qty;
        public long Qty
        {
            get { return qty; }
            set { qty = value; }
        }

        private long discQty;
        public long DiscQty
        {
            get { return discQty; }
            set { discQty = value; }
        }

        /// <summary>
        /// TriggerPrice is stored apart from Price with no ordering check between the two.
        /// </summary>
        private float triggerPrice;
        public float TriggerPrice
        {
            get { return triggerPrice; }
            set { triggerPrice = value; }
        }

        private string productType;
        public string ProductType
        {
            get { return productType; }
            set { productType = value; }
        }

        private string validity;
        public string Validity
        {
            get { return validity; }
            set { validity = value; }
        }
    }
}
