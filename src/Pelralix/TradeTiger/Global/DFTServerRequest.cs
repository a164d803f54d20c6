/*
 * Sends a request object to the server and maps exchange names to their server codes. RequestDFT
 * serializes the object with protobuf, encrypts it to Base64 and places it in the caller's web
 * request as AppRequest. It then posts that wrapper as JSON and returns the raw response.
 */
using System;
using Pelralix.TradeTiger.Global.DFT;

namespace Pelralix.TradeTiger.Global
{
    public static class DFTServerRequest
    {
        /// <summary>
        /// The caller's webREq is changed in place; any failure in serializing, encrypting or
        /// posting is logged and null is returned.
        /// </summary>
        public static string RequestDFT(object reqObj, TTWebRequest webREq, string transCode64, string Url)
        {
            string response = null;
            string reqDataEnc = null;
            try
            {
                reqDataEnc = EncrypDecrypt.EncryptToBase64String(ProtoBufSerializer.ProtoBufSerialize(reqObj, true, true, true));
                webREq.AppRequest = new AppRequest
                {
                    transCode = transCode64,
                    apiKey = "",
                    reqData = reqDataEnc
                };
                var webejsonReq = Serializer.JsonSerialize(webREq);
                response = TTApiRequest.MakeRequest(Constants.ContentTypeJSON, Url, HttpMethod.POST, Constants.EncDecKey, webejsonReq);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, null, "InitConnection : " + ex);
            }
            return response;
        }

        /// <summary>
        /// Translates a short exchange name to its server code; unknown names and null fall through
        /// to an empty string.
        /// </summary>
        public static string GetDFTExchangeCode(string ShortExhange)
        {
            switch (ShortExhange)
            {
                case Constants.NC:
                    return Constants.DFTNCEXCode;
                case Constants.BC:
                    return Constants.DFTBCEXCode;
                case Constants.NF:
                    return Constants.DFTNFEXCode;
                case Constants.BF:
                    return Constants.DFTBFEXCode;
                case Constants.RN:
                    return Constants.DFTRNEXCode;
                case Constants.MX:
                    return Constants.DFTMXEXCode;
                case Constants.NX:
                    return Constants.DFTNXEXCode;
                case Constants.RM:
                    return Constants.DFTRMEXCode;
                case Constants.MF:
                    return Constants.DFTMFEXCode;
            }
            return string.Empty;
        }
    }

}
