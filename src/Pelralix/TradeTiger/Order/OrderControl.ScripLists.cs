using System.Collections.Generic;

namespace Pelralix.TradeTiger.Order
{
    public partial class OrderControl
    {
        /// <summary>
        /// The scrip lists the order window was given, by the name LoadScripList hands them on under
        /// (e.g. "ReverseScripMaster").
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> scripLists = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// Keeps a scrip list under its name, in place of the one given before.
        /// </summary>
        private void CreateDateMapping(string exchange, Dictionary<string, string> dicScrip)
        {
            scripLists[exchange] = dicScrip;
        }
    }
}
