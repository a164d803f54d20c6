/*
 * Holds the fields of an alert search as plain get/set properties with no checks, so unset strings
 * stay null, Price stays 0, and any value given, null included, is stored unchanged.
 */
namespace A
{
    internal class AlertSearchParameters
    {
        public AlertSearchParameters()
        {
        }

        private string exch;
        public string Exch
        {
            get { return this.exch; }
            set { exch = value; }
        }

        private string scrip;
        public string Scrip
        {
            get { return scrip; }
            set { scrip = value; }
        }

        private string condition;
        public string Condition
        {
            get { return condition; }
            set { condition = value; }
        }

        /// <summary>
        /// Price is a single-precision float, as are the price fields of the order search
        /// parameters.
        /// </summary>
        private float price;
        public float Price
        {
            get { return price; }
            set { price = value; }
        }

        private string message;
        public string Message
        {
            get { return message; }
            set { message = value; }
        }
    }
}
