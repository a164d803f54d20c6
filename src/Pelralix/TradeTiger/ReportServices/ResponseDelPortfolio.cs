/*
 * Data contract that maps the serialized names m_status and msg onto Status and Msg.
 */
using System.Runtime.Serialization;

namespace Pelralix.TradeTiger.ReportServices
{
    [DataContract]
    public class ResponseDelPortfolio
    {
        public ResponseDelPortfolio()
        {
        }

        [DataMember(Name = "m_status")]
        public int Status { get; set; }
        [DataMember(Name = "msg")]
        public string Msg { get; set; }
    }
}
