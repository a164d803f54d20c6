/*
 * Fetches PE band data from a remote service for the signed-in user and rebuilds the shared
 * dictionary Global.Constants.dicDFTPEBands, keyed by scrip symbol. The request JSON is
 * Base64-wrapped inside an AppRequest, encrypted with WebServiceRequest.DftAES and posted. The
 * reply is decrypted and parsed into PEBandResponse records. A missing or unparsable reply resets
 * the dictionary on the dispatcher, and failures are logged rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.DFT;
using Pelralix.TradeTiger.Global.Subcription;

namespace Pelralix.TradeTiger
{
    public partial class TradeTigerClient
    {
        public void GetPEBandData()
        {
            try
            {
                // Returns without sending any request when the user's modules lack
                // RETRIEVE_PE_BAND.
                if (!UserInfo.DicModule.ContainsKey(Constants.eAccessModule.RETRIEVE_PE_BAND))
                    return;
                var retrieveUri = Pelralix.TradeTiger.Global.Constants.RetrievePEURI;
                var reqBandRetrieveObj = new DFTPEBandRetrieveRequest("R");

                // The transaction code is zero-padded to five digits, so 42 becomes "00042".
                var myTransCodeformat = String.Format("{0:00000}", Pelralix.TradeTiger.Global.Constants.PETranscode);
                var encodingTransCode = EncodingUTF8.GetBytes(myTransCodeformat);
                Helper.CryptAES.EncryptStringAES(encodingTransCode);
                var transCode = Convert.ToBase64String(encodingTransCode);
                transCode = String.Format("{0:00000}", Pelralix.TradeTiger.Global.Constants.PETranscode);
                var reqData = Convert.ToBase64String(EncodingUTF8.GetBytes(reqBandRetrieveObj.ConverToJson()));
                // The request ID joins the vendor code, the user id and the current tick count,
                // separated by SpecialChar, so successive calls get different IDs as ticks
                // advance.
                var reqID = string.Format("{0}{1}{2}{3}{4}",
                    Constants.VendorCode, Constants.SpecialChar, Global.Constants.UserId, Constants.SpecialChar,
                    DateTime.Now.Ticks);
                var dftRequest = new AppRequest
                {
                    transCode = transCode,
                    apiKey = "",
                    reqData = reqData,
                    reqID = reqID
                }.ConverToJson();

                // Only the encrypted AppRequest JSON travels inside skReq; the outer envelope is
                // serialized as plain JSON.
                var toEncJson = new DFTRequestParent
                {
                    DFTRequest = new DFTRequest { skReq = WebServiceRequest.DftAES.Encrypt(dftRequest) }
                };
                var wholeReqABC = toEncJson.ConverToJson();
                var returnResponse = HttpHelpers.PostHttpRequestDFT(AesSettings.Reference, retrieveUri, HttpMethod.POST, "11", wholeReqABC);
                var responseData = returnResponse.DFTResponse.AsDecrypt(WebServiceRequest.DftAES);

                var responseObj = responseData.ToDBStructs<DFTWebResponse>(null);
                // With no DFTResponse, the dictionary is replaced with an empty one through
                // SmartDispatcher, so consumers see no bands instead of stale ones.
                if (returnResponse.DFTResponse == null)
                {
                    SmartDispatcher.InvokeAsync(()=> { Global.Constants.dicDFTPEBands = new Dictionary<string, PEBandResponse>(); } );
                    return;
                }
                var position = 0;
                var peResponse = DFTWebResponse.ConvertToStruct<PEBandResponse[]>(responseObj.ResData, ref position, null);
                // A null parse result also clears the bands, but PEBandObjectMaintains is flushed
                // only when the status message is "UserInvalidFromFundsDb".
                if (peResponse == null)
                {
                    SmartDispatcher.InvokeAsync(()=> { Global.Constants.dicDFTPEBands = new Dictionary<string, PEBandResponse>(); } );
                    if (returnResponse.ApiResponseData.StatusMessage == "UserInvalidFromFundsDb")
                    {
                        PEBandObjectMaintains.FlushPEBandData();
                        Logger.Logger.Instance.Debug("PEBands is null and Some issue in sequence", Constants.eModule.BroadCast, "DFTRequest", Constants.eLogOptions.All);
                        Logger.Logger.Instance.Debug("PEBands is null and Some issue in sequence" + returnResponse.ApiResponseData.StatusMessage.ToString(), Constants.eModule.BroadCast, "DFTRequest", Constants.eLogOptions.All);
                    }
                    return;
                }
                // Existing band objects are flushed before repopulating. The dictionary itself is
                // updated in place on the calling thread, not through the dispatcher.
                PEBandObjectMaintains.FlushPEBandData();
                foreach (var item in peResponse)
                {
                    // InputData is '$'-separated. The first segment is kept as InputData, and each
                    // later segment is a "key,value" pair. For example, "X$10,15.5$20,0" stores
                    // "X" and adds 10→15.5, while the 20 pair is dropped because its value is "0".
                    var lstBandValues = item.InputData.Split('$');
                    if (Global.Constants.dicDFTPEBands == null)
                        Global.Constants.dicDFTPEBands = new Dictionary<string, PEBandResponse>();
                    // A repeated symbol gets a fresh PEBandResponse, so the last record for a
                    // symbol replaces earlier ones.
                    if (Global.Constants.dicDFTPEBands.ContainsKey(item.ScripSymbol))
                    {
                        Global.Constants.dicDFTPEBands[item.ScripSymbol] = new PEBandResponse();
                    }
                    else
                    {
                        Global.Constants.dicDFTPEBands.Add(item.ScripSymbol, new PEBandResponse());
                    }

                    Global.Constants.dicDFTPEBands[item.ScripSymbol].InputData = lstBandValues[0];
                    Global.Constants.dicDFTPEBands[item.ScripSymbol].ScripSymbol = item.ScripSymbol;

                    Global.Constants.dicDFTPEBands[item.ScripSymbol].IsSaved = true;
                    for (int i = 1; i < lstBandValues.Length; i++)
                    {
                        // A segment is skipped if it has fewer than two parts, an empty or "0"
                        // value, or a key or value that fails to parse.
                        var peValues = lstBandValues[i].Split(',');
                        if (peValues.Length > 1)
                        {
                            if (peValues[1] != string.Empty)
                            {
                                if (peValues[1] != "0")
                                {
                                    Int32 secondValue;
                                    Single peLineValue;
                                    if (peValues[0].AsInt(out secondValue))
                                    {
                                        // Add throws on a duplicate key within one symbol's
                                        // segments. The outer catch then logs it, and the
                                        // remaining records are not processed.
                                        if (peValues[1].AsFloat(out peLineValue))
                                            Global.Constants.dicDFTPEBands[item.ScripSymbol].dicPEValues.Add(secondValue, peLineValue);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (TimeoutException ex)
            {
                // Timeouts are logged apart from other failures. Neither is rethrown, so the void
                // return looks the same whether the fetch succeeded or failed.
                Logger.Logger.Instance.Error(Constants.eModule.BroadCast, "DFTRequest.PEBand.Retrieve.Response", Constants.eCategory.Others, Constants.eLogOptions.All, "Time out error occured in Request - PE Band " + ExceptionUtility.FormatException(ex));
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(Constants.eModule.BroadCast, "DFTRequest.PEBand.Retrieve.Response", Constants.eCategory.Others, Constants.eLogOptions.All, "Exception :: DFTRequest :: PEBandRetrieveRequest " + ExceptionUtility.FormatException(ex));
            }
        }

    }
}
