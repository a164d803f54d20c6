/*
 * Describes one basket row of exchange, scrip code, name, quantity and price, with Amount derived
 * from them.
 */
namespace Pelralix.TradeTiger.Tools
{
    using System;

    [Serializable]
    public class ScripList
    {
        public string CCB { get; set; }

        public string Exchange { get; set; }

        public string ScripCode { get; set; }

        public string ScripName { get; set; }

        public int Quantity { get; set; }

        public double Price { get; set; }

        public double Amount
        {
            get
            {
                try
                {
                    // Example: Price 12.5 and Quantity 4 give 50.0; any exception here falls back
                    // to 0.0.
                    return Convert.ToDouble(this.Price) * Convert.ToDouble(this.Quantity);
                }
                catch (Exception)
                {
                    return 0.0;
                }
            }
        }

        /// <summary>
        /// True marks a row that exists only to carry CCB into the saved file, not a real scrip.
        /// </summary>
        public bool delIndex;
    }
}
