using System.Configuration;
using System.Runtime.CompilerServices;

namespace Pelralix.TradeTiger.Links
{
    public static partial class WebLinks
    {
        /// <summary>
        /// The brokerage and taxes service page that the brokerage query is posted to (its setting by name, as the other links).
        /// </summary>
        public static string BrokerageService => Link();
    }
}
