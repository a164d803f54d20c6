/*
 * Data contract that maps the serialized names p_status and msg onto Status and Msg.
 */
using System.Runtime.Serialization;

namespace Pelralix.TradeTiger.ReportServices
{
    [DataContract]
    public class ResponseAddNewPortfolio
    {
        public ResponseAddNewPortfolio()
        {            
        }

        [DataMember(Name = "p_status")]
        public int Status { get; set; }
        [DataMember(Name = "msg")]
        public string Msg { get; set; }
    }
}
