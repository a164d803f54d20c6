/*
 * Carries exchange, scrip, chart type and interval for a chart search as unchecked get/set
 * properties; unset strings stay null and Interval stays 0.
 */
namespace A
{
    internal class ChartSearchParameters
    {
        public ChartSearchParameters()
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

        private string type;
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Interval is an int with no range check, so zero or negative values are kept as given.
        /// </summary>
        private int interval;
        public int Interval
        {
            get { return interval; }
            set { interval = value; }
        }
    }
}
