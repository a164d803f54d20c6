/*
 * BitSize accumulates a running total, a minimum and a maximum, and DataLog holds one static
 * dictionary of these keyed by string.
 */
using System.Collections.Generic;
namespace Pelralix.TradeTiger.Global
{
    public class BitSize
    {
        private string name;
        private int tot_max;
        /// <summary>
        /// Starts high, so the first recorded value below 9999999 becomes the minimum. The maximum
        /// starts at 0.
        /// </summary>
        private int tot_min = 9999999;
        private double tot;

        public BitSize()
        {

        }
        public string Name
        {
            set { name = value; }
            get { return name; }
        }
        public int Max
        {
            get { return tot_max; }
        }
        public int Min
        {
            get { return tot_min; }
        }
        public double Tot
        {
            // Assigning adds to the total instead of replacing it. For example, setting Tot to 5
            // and then 3 leaves Tot 8, Min 3 and Max 5. Min and Max keep only the integer part of
            // each value.
            set
            {
                tot += value;

                if (value < tot_min)
                    tot_min = (int)value;
                if (value > tot_max)
                    tot_max = (int)value;
            }
            get { return tot; }
        }
    }
    public class DataLog
    {
        public DataLog()
        {

        }

        public static Dictionary<string, BitSize> dicSize = new Dictionary<string, BitSize>();

    }
}
