/*
 * Builds a brokerage request string from a login id, a customer id and a list of order lines.
 * GetBrokerageLink checks its inputs and serializes the list with Json.NET. It then places the
 * JSON after a token from GetPostToken, between fixed markers. Both methods pass any exception to
 * Logger.Logger.LogError and return a failure value instead of throwing.
 */
using Newtonsoft.Json;


using System;
using System.Collections.Generic;
using System.Text;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Brokerage and Taxes Class for GetBrokerageLink &amp; GetPostToken Method
    /// </summary>
    public class BrokerageTaxes
    {
        public BrokerageTaxes()
        {
            
        }

        public string GetBrokerageLink(string loginId, string custId, List<BrokerageDtls> lst)
        {
            try
            {
                // Blank ids or a null or empty list give null rather than an empty string, so
                // callers must test for null.
                if (string.IsNullOrWhiteSpace(loginId) || string.IsNullOrWhiteSpace(custId) || lst == null || lst.Count <= 0)
                {
                    return null;
                }
                var brokerageDtls = JsonConvert.SerializeObject(lst);

                var param = "&";
                var underscore = "_";

                var sb = new StringBuilder();
                sb.Append("amp;");
                sb.Append(GetPostToken(loginId, custId) + param + underscore);
                sb.Append("cmd=");
                sb.Append(brokerageDtls + param + underscore);
                // For loginId L1 and custId C9 the result reads
                // amp;UserIdL1ClientCodeC9ProductId…TimeStamp followed by the tick count, then
                // &_cmd= and the JSON array, then &_.
                return sb.ToString();
            }

            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "Creating Brokerage Link", ex);
                return null;
            }
        }

        private string GetPostToken(string userId, string clientCode)
        {
            try
            {
                var bldr = new StringBuilder();

                bldr.Append("UserId").Append(userId).Append("ClientCode").Append(clientCode)
                    .Append("ProductId").Append(Constants.ProductId).Append("TimeStamp");

                var timeStamp = Constants.ExchangeTime.Ticks;
                bldr.Append(timeStamp.ToString());

                return bldr.ToString();
            }

            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, "Creating PosToken", ex);
                return string.Empty;
            }
        }
    }
}
