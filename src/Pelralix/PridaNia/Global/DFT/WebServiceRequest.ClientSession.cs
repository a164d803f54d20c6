using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.DFT;

namespace Pelralix.PridaNia.Global.DFT
{
    public partial class WebServiceRequest
    {
        /// <summary>
        /// The DFT session that SendAsync checks before each send and SendSessionValidator records after a renewal
        /// (DFTSessionValidatorRequest).
        /// </summary>
        private static class ClientInfo
        {
            /// <summary>The machine id (Utility.MacAddress) the session was validated for; null until the first renewal.</summary>
            internal static string InfoSID;

            /// <summary>The exchange day the session was validated on.</summary>
            internal static System.DateTime SessionDate;

            /// <summary>The token of the last session validator response (Constants.XSKAuth).</summary>
            internal static string TokenDetails { get { return Constants.XSKAuth; } }

            /// <summary>The user the renewal's request id names (UserInfo.LoginId).</summary>
            internal static string Username { get { return UserInfo.LoginId; } }

            /// <summary>
            /// Runs after the validator's token is stored. The token is not read, so the exchange time stays
            /// as the feed keeps it (Constants.ExchangeTime).
            /// </summary>
            internal static void VerifyExchangeTime(string token)
            {
            }
        }

        /// <summary>
        /// The renewal's payload compression (DFTSessionValidatorRequest): the record in the service's binary layout
        /// (BSConverter.ConvertToByte, with the same flags), LZMA-compressed (LZMAcompression).
        /// </summary>
        private static class LZMACompress
        {
            internal static byte[] Compress(object request, bool isBse64Encoding, bool isLittleEndian, bool isRootObject)
            {
                return new LZMAcompression().Compress(BSConverter.ConvertToByte(request, isBse64Encoding, isLittleEndian, isRootObject));
            }
        }
    }
}
