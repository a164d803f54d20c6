using System.Collections.Generic;

namespace Pelralix.TradeTiger.TradeHunter
{
    public partial class THCallDetails
    {
        /// <summary>
        /// The instant-call rows that the general trading server's TradeHunter instant-call and performance replies
        /// hand with each call (GETExchange.ParseData).
        /// </summary>
        public List<THCallDetails> ListInstantCallObject { get; set; }
    }

    public partial class THZoneDetails
    {
        /// <summary>
        /// The IH levels of the zone record, as DataConvertor.CreateIHLevelList reads them from its IH field.
        /// </summary>
        public List<string> ListIHLevels { get; set; }

        /// <summary>
        /// The IS levels of the zone record, as DataConvertor.CreateISLevelList reads them from its IS field.
        /// </summary>
        public List<string> ListISLevels { get; set; }
    }
}
