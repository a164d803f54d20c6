using System.Web.Script.Serialization;
using System.Net.Http;
using Newtonsoft.Json;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Global.DFT
{
    /// <summary>
    /// used to represent all the details for a request that goes to DFT
    /// </summary>
    public class TrackerParams
    {
        /// <summary>
        /// Trans code of the request being tracked.
        /// </summary>
        public TransCode TCode;
        public SubTransCode SubCode;
        public string OriginalRequest;
        

        public TrackerParams()
        {

        }
    }
}
