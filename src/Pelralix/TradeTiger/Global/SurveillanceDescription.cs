/*
 * Loads the surveillance master, a list of indicator codes with descriptions and a version, into
 * MarketData.SurveillanceMaster and keeps a copy in a local XML file. AddUpdateSurveillance
 * collects string-field packets into a static list until the expected packet count is reached.
 * DFTSurveillanceReq instead fetches the whole list in one web call and parses it from binary.
 * Both paths save the list to localFilePath, which only DeserializeSurveillanceData sets, so it
 * must run first for saves to reach the combined path. SendSurveillanceDataReq builds a text
 * request that carries message code 3076 and a version.
 */
using Pelralix.TradeTiger.Global.DFT;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Class is used to add/update data contracts of surveillance
    /// </summary>
    public static class SurveillanceDescription
    {
        /// <summary>
        /// Number of packets received in the current download; it is reset to zero each time the
        /// list is published.
        /// </summary>
        private static int counter = 0;
        /// <summary>
        /// Entries gathered across packets until the download completes. Once published it is
        /// replaced, so MarketData keeps the old instance.
        /// </summary>
        private static List<SurveillanceData> lstSD = new List<SurveillanceData>();
        /// <summary>
        /// Path fragment that DeserializeSurveillanceData combines with a caller-supplied folder.
        /// </summary>
        private static string filePathSurveil = Constants.studyPathPrefix + @"\SurveillanceDescription.xml";
        /// <summary>
        /// Target of SerializeSurveillanceData; it stays empty until DeserializeSurveillanceData
        /// sets it.
        /// </summary>
        private static string localFilePath = string.Empty;
        /// <summary>
        /// Function to add/update surveillance description data in a local xml
        /// </summary>
        /// <param name="data">Stream</param>
        /// <param name="fileName">Path of the xml file</param>
        public static void AddUpdateSurveillance(string[] data, string fileName)
        {
            try
            {
                //Getting information from book type message
                int noOfPackets = Convert.ToInt32(Convert.ToInt32(data[8]));
                // Header fields: index 8 is the packet count, 9 the indicator count and 11 the
                // data version. Index 10 is not read, and fields 0 to 11 are skipped before the
                // pairs are parsed.
                int noOfIndices = Convert.ToInt32(Convert.ToInt32(data[9]));
                int lastSurvillSprVer = Convert.ToInt32(data[11]);
                // A packet whose packet or indicator count is zero adds nothing and does not
                // advance the counter, but it still reaches the completion check. With a packet
                // count of 0, the check 0 >= 0 publishes whatever list is pending, even an empty
                // one.
                if (noOfPackets > 0)
                {
                    if (noOfIndices > 0)
                    {
                        //Removing book type info
                        data = data.Skip(12).ToArray();
                        // Counter grows by one per packet; the list is published once the
                        // running total reaches noOfPackets.
                        counter++;
                        //Parsing the stream
                        for (int i = 0; i < data.Length; i += 2)
                        {
                            //2 fields indicating surver code and description
                            if (i <= data.Length - 2)
                            {
                                // Reached only when a description field follows, so an odd
                                // trailing field is ignored. The fields ["X$12", "Desc"] give code
                                // "12" and description "Desc", while a field without '$' is used
                                // whole.
                                SurveillanceData objSd = new SurveillanceData();
                                string[] Split = data[i].Split('$');
                                if (Split.Length >= 2)
                                {
                                    objSd.SurveillanceIndCode = Split[1];
                                }
                                else
                                {
                                    objSd.SurveillanceIndCode = Split[0];
                                }
                                objSd.SurveillanceDescribtion = data[i + 1];
                                // Every entry gets the packet's header version. Entries whose code
                                // and description are both empty are skipped after this.
                                objSd.Version = lastSurvillSprVer;

                                //check for empty entries
                                if (string.IsNullOrEmpty(objSd.SurveillanceDescribtion) && string.IsNullOrEmpty(objSd.SurveillanceIndCode))
                                    continue;


                                //Adding to the list
                                lstSD.Add(objSd);
                            }
                        }
                    }
                }
                //Check for message completion
                if (counter >= noOfPackets)
                {
                    // Reset before publishing so the next download starts counting from zero;
                    // lstSD is replaced after publishing, so later batches start a new list.
                    counter = 0;
                    // The completion check uses the count in the packet just received, so three
                    // packets that each declare 3 publish on the third. The same list goes to
                    // MarketData, to the XML file and to MasterServices.
                    MarketData.SurveillanceMaster = lstSD;
                    //Serialize
                    SerializeSurveillanceData(lstSD);
                    //Filling market data
                    MasterServices.SurveillanceData(lstSD);
                    lstSD = new List<SurveillanceData>();
                }
            }
            catch (Exception ex)
            {
                // Errors such as a non-numeric header field are logged. The counter and the
                // pending list keep their state at the point of failure, so a later packet
                // continues the same download.
                GeneralEvents.Reference.Write("Email:Alex_Morgan.", ex.ToString());
            }
        }

        /// <summary>
        /// With session "S" and the default version "0", the result is
        /// "0|S|3076|30760000|1|0000\r\n0|\n".
        /// </summary>
        public static string SendSurveillanceDataReq(string version = "0")
        {
            try
            {
                StringBuilder request = new StringBuilder();
                int messageCode = 3076;
                request.Append("0" + "|");
                request.Append(Constants.SessionID + "|");
                request.Append(messageCode + "|");
                request.Append(messageCode.ToString() + "0000" + "|");
                request.Append("1" + "|");
                request.Append("0000" + "\r\n");
                request.Append(version + "|");
                request.Append("\n");
                return request.ToString();
            }
            catch(Exception ex)
            {
                // On error the method logs and returns null, so callers must handle a null
                // request.
                GeneralEvents.Reference.Write("Email:Alex_Morgan.", ex.ToString());
            }
            return null;
        }
        /// <summary>
        /// Function to send request to server to download surveillance info data
        /// </summary>
        /// <param name="version">Suveillance data version</param>
        public static bool DFTSurveillanceReq(string version)
        {
            try
            {
                // Builds a JSON request, posts it, post-processes the returned bytes and parses
                // them into SurveillanceData entries. Each failure returns false, and only a
                // non-empty result replaces the master.
                TTWebRequest request = new TTWebRequest();
                string data = string.Empty;
                //Constructing request message
                byte[] transCode= CommonConversions.ConvertInt32ToByteArray(3002);
                // The four bytes of transaction code 3002 are reversed before the string
                // conversion, which flips the byte order that ConvertInt32ToByteArray returns.
                Array.Reverse(transCode);
                string tcode = CommonConversions.GetString(transCode);

                // Convert.ToInt32 throws on a non-numeric version, and the catch below turns that
                // into false.
                int ver = Convert.ToInt32(version);
                // The request body is a DFTSurveillanceMasterRequest for exchange
                // Constants.DFTSurvaillance and this version, converted to bytes and then to a
                // string.
                data = CommonConversions.GetString(MarketData.BSCConvertion.BPlusConverter.ConverToBytes(new DFTSurveillanceMasterRequest(Convert.ToInt16(Constants.DFTSurvaillance), ver), true, true, true));
                request.AppRequest= new AppRequest { transCode = tcode, apiKey = "", reqData = data };
                string json = request.ToStringJson();
                // Posts the JSON to the scrip-master URI with operation "getdata" and the online
                // token; a null reply returns false below.
                string strResult = Common.G60_1520(CommonMethods.GetOnlineToken(), Constants.scripMasterURI, HttpMethod.POST, "getdata", json);

              
                if (strResult == null)
                {
                    GeneralEvents.Reference.Write(null, "Email:Sam_Taylor." + "Response is null");
                    return false;
                }
                var JsonResult = JsonParser.ConverToObject<TTWebResponse>(strResult);
                if (JsonResult.ResData == null)
                {
                    return false;
                }

                // ResData is converted to bytes and passed through Source.PostProcess, and the
                // result replaces ResData. A null result returns false.
                var decryptedData = CommonConversions.ConvertStringToByteDFT(CommonConversions.GetString(JsonResult.ResData));
                Source objSrc = new Source();
                decryptedData = objSrc.PostProcess(decryptedData, -1);
                JsonResult.ResData = decryptedData;
                if (JsonResult.ResData == null)
                {
                    GeneralEvents.Reference.Write(null, "Email:Sam_Taylor." + "Response in null after decryption");
                    return false;
                }

                int _index = 0;
                // Parses ResData from index 0 into a SurveillanceData array.
                var resDData = BSConverter.ConvertToStruct<SurveillanceData[]>(JsonResult.ResData, ref _index, null, false, 4, 2, true, true);

                // A null or empty array returns false here, so the code that follows always sees
                // at least one entry.
                if (resDData == null || resDData.Length == 0)
                {
                    GeneralEvents.Reference.Write(null, "Email:Sam_Taylor." + "Response parsed data is null or empty");
                    return false;

                }
                #region Response from Server

                if (resDData != null)
                {

                    if (resDData.Count() > 0)
                    {
                        // On this path only MarketData and the XML file are updated, and
                        // MasterServices is not called.
                        MarketData.SurveillanceMaster = resDData.ToList();
                        //Serialize
                        SerializeSurveillanceData(MarketData.SurveillanceMaster);
                    }

                    else
                    {

                     return false ;
                    }
                }
                else
                {

                   return false;
                }
                #endregion
                return  true;
            }
            catch (Exception ex)
            {
                // Any exception, such as a bad version or a failed parse, is logged and reported
                // as false.
                GeneralEvents.Reference.Write("Email:Sam_Taylor." + "Exception", ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Function to deserialize the surveillance info data
        /// </summary>
        /// <returns>Version of the stored surveillance data</returns>
        public static string DeserializeSurveillanceData(string localFilePath)
        {
            try
            {
                // Stores the combined path for later saves whether or not the file exists yet.
                SurveillanceDescription.localFilePath = Common.GetFilePathCombine(localFilePath,filePathSurveil);
                //Check for file existence
                SurveillanceDesc desc = null;
                // Returned unchanged when the file is missing or deserializes to null.
                string surveillanceVersion = Constants.blank;
                if (CommonMethods.IsFileExists(SurveillanceDescription.localFilePath))
                {                  
                    desc = Serializer.Deserialize<SurveillanceDesc>(SurveillanceDescription.localFilePath);
                    if (desc != null)
                    {
                        // A loaded file replaces the in-memory master and yields its stored
                        // version as a string, so version 5 returns "5".
                        MarketData.SurveillanceMaster = desc.LstSurveillanceData;

                        surveillanceVersion = desc.Version.ToString();
                    }
                }
                return surveillanceVersion;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Write("Email:Alex_Morgan.", ex.ToString());
            }
            // Reached only after an exception, and it returns the same value as a missing file.
            return Constants.blank;
        }
        /// <summary>
        /// Function to serialize the surveillance data
        /// </summary>
        /// <param name="lstSD"></param>
        private static void SerializeSurveillanceData(List<SurveillanceData> lstSD)
        {
            try
            {
                //Check for list null or empty
                if (lstSD == null || lstSD.Count == 0)
                    return;
                //Creating the object to save
                SurveillanceDesc desc = new SurveillanceDesc();
                // The empty-list return above guarantees that a first entry exists. The file
                // version comes from that entry, and the packet path stamps every entry with the
                // same header version.
                desc.Version = lstSD[0].Version;
                desc.LstSurveillanceData = lstSD;
                //Serialization
                bool status = Serializer.Serialize<SurveillanceDesc>(desc, localFilePath);
            }
            catch (Exception ex)
            {
                // Serialization errors are logged and not rethrown, so callers such as
                // AddUpdateSurveillance still go on to MasterServices.
                GeneralEvents.Reference.Write("Email:Alex_Morgan.", ex.ToString());
            }
        }
    }
}
