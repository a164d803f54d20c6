using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        /// <summary>
        /// A feed request of the scrips in scrips ("exchange+instrument+scrip code" joined by "|") under the
        /// transaction code, in the layout of the feed link's scrip requests (Reference_OnFeedRequest):
        /// "T=T", the session id, the transaction code and the scrips. descriptor is the scrips field, by which
        /// the reply is matched to the module that asked (Constants.dicMultipleScripReq).
        /// </summary>
        internal string BuildFeedRequest(StringBuilder scrips, string transCode, out string descriptor)
        {
            descriptor = scrips.ToString();
            StringBuilder buffer = new StringBuilder();
            buffer.Append("T=T").Append(Constants.RequestSplit).Append(Constants.SessionID).Append(Constants.RequestSplit);
            buffer.Append(transCode).Append(Constants.RequestSplit);
            buffer.Append(descriptor).Append(Constants.RequestEnd);
            return buffer.ToString();
        }
    }
}
