using System;
using System.Text;

namespace Pelralix.TradeTiger.Global
{
    public partial class DFTPECreateOrUpdateRequest
    {
        /// <summary>
        /// Returns the first message of the server reply. It returns an empty string when any step
        /// throws, including an empty reply array.
        /// </summary>
        public static string SaveSpecificScripPEBandData(string ScripName, string InputData, Int16 ActionFlag)
        {
            string ret = string.Empty;
            try
            {
                string sPath = Constants.CreateOrUpdatePEURI;
                sPath = "/open/savepe";
                var pecus = new DFTPECreateOrUpdateRequest(ScripName, InputData, ActionFlag);
                byte[] Trans = Encoding.UTF8.GetBytes(Constants.PETranscode);
                // The transcode bytes are changed in place before being turned into text, so their
                // order matters.
                EncryptDecryptTransCode.EncryptTransCode(Trans);
                string TC = Global.GlobalTransaction.DotNetObj.EncryptByteConvertToString(Trans);
                var bus = new TTWebRequest();
                // The body is serialized by BSConverter and then turned into a string the same way
                // as the transcode.
                string reqdatstr = Global.GlobalTransaction.DotNetObj.EncryptByteConvertToString(DFT.BSConverter.ConvertFromStruct(pecus, true, true, true));
                bus.AppRequest = new AppRequest() { transCode = TC, apiKey = "", reqData = reqdatstr };
                string lol = DFT.JsonParser.ConvertToString(bus);
                TTWebResponse httwrs = DFT.JsonParser.ConverToObject<TTWebResponse>(Global.HSWebRequest.GetHttpsResponse(Global.SettingsPath.GetSettingsPath(), sPath, DFT.HttpMethod.POST, "application/json", lol));
                int index = 0;
                // The reply data is decoded into an array of responses, and only element 0 is
                // read.
                var pebcurs = DFT.BSConverter.ConvertToStruct<PEBandCreateOrUpdateResponse[]>(httwrs.ResData, ref index, null, false, 4, 2, true, true);
                ret = pebcurs[0].Message;


            }
            catch (Exception ex)
            {
                Logs.Log.WritetoFile(GeneralEvents.Reference, null, ex.Message + "_" + ex.StackTrace);
            }
            return ret;
        }
    }
}
