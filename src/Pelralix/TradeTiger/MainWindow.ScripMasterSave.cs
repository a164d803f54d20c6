using System;
using System.Xml.XPath;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Linq;

using Microsoft.Windows.Controls.Ribbon;
using System.Windows.Threading;
using System.Net;
using Microsoft.Win32;
using System.Data.SqlClient;
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Web.WebView2.Core;
using ActiproSoftware.Windows.Controls.Docking;
using System.Web;
using Pelralix.TradeTiger.Global;
using System.ServiceModel;
using System.Net.NetworkInformation;
using System.Web.UI;
using System.Diagnostics.Eventing.Reader;

using Pelralix.TradeTiger.Global.DFT;

using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>Whether the last scrip master download from the download server came back whole.</summary>
        private bool isScripMasterDwnldSucc;

        /// <summary>The scrip masters the download server sent, per exchange (SaveLocalScripMaster).</summary>
        private DFTCashScripMaster[] cashScripMaster_CM, cashScripMaster_NC;
        private DFTDerivativeScripMaster[] DerMaster_NF;
        private DFTBFDerivativeScripMaster[] DerMaster_BF;
        private DFTCommodityScripMasterNew[] CommoMaster_MC;
        private DFTRNScripMaster[] CurrenyMaster_NFC;
        private DFTCompanyMaster[] CompanyMaster;


        public void AllScripMasterDownloader(object obj)
        {
            try
            {
                List<string> tmpList = new List<string>();

                tmpList.Add("CM_CashScripMaster");
                tmpList.Add("NC_CashScripMaster");
                tmpList.Add("CompanyMaster");
                tmpList.Add("NF_DerivativeScripMaster");
                tmpList.Add("BF_DerivativeScripMaster");
                tmpList.Add("MC_DerivativeScripMaster");
                tmpList.Add("MCX_SXDERIVATIVE_COMMOSCRIPMASTER");
                tmpList.Add("NFC_DerivativeScripMaster");
                tmpList.Add("OtherMasterAll");

                tmpList.ForEach(SingleScripMasterDownloader);

                SaveLocalScripMaster((Dictionary<string, object>)Constants.ScripMaster_Local);

            }
            catch (Exception exp)
            {
                Logger.Logger.LogException(Constants.DownloadScripMasterFailed, exp);
            }
        }

        /// <summary>
        /// Scrip Master Response Downloader
        /// </summary>
        void SaveLocalScripMaster(Dictionary<string, object> localScripMaster)
        {
            try
            {
                string tmpStr = string.Empty;

                TTWebRequest webRequest = new TTWebRequest();
                byte[] transCodeBytes = new byte[] { 0x00 }; // placeholder for the protected request code
                string strTransCode = AES.ByteToString(transCodeBytes);

                string[] transCode = { "CM_CashScripMaster", "NC_CashScripMaster", "CompanyMaster", "NF_DerivativeScripMaster", "BF_DerivativeScripMaster", "MC_DerivativeScripMaster", "MCX_SXDERIVATIVE_COMMOSCRIPMASTER", "NFC_DerivativeScripMaster", "OtherMasterAll" };

                long[] sampleData = new long[transCode.Count()];

                for (int i = 0; i < transCode.Count(); i++)
                {
                    if (localScripMaster == null)
                        sampleData[i] = 0;   // If Master File is Deleted from local
                    else
                        if (localScripMaster.ContainsKey(transCode[i]))
                        sampleData[i] = ((ScripMasterSerialize)localScripMaster[transCode[i]]).LocalVersion;
                    else
                        sampleData[i] = 0;
                }


                try
                {
                    Pelralix.TradeTiger.Global.Constants.ScripMaster_Server.Clear(); // Clear Old

                    string response = WebAgent(webRequest, ref tmpStr, strTransCode, Pelralix.TradeTiger.Global.Constants.allScripMasterDownloadURL, sampleData);
                    if (response == null)
                    {
                        isScripMasterDwnldSucc = false;
                        Logger.Logger.LogInfo("WebResponse received as null");
                        return;
                    }

                    isScripMasterDwnldSucc = true;

                    Logger.Logger.LogInfo("response from ScripMasterServer Length: " + response.Length);
                    TTWebResponse resParentObj = Pelralix.TradeTiger.Global.DFT.JsonParser.ConverToObject<TTWebResponse>(response);

                    int bytesRead = 0;
                    if (resParentObj.ResData == null)
                    {
                        isScripMasterDwnldSucc = false;
                        return; // response null
                    }

                    DFTAllMasterStructureParent masterParent = BSConverter.ConvertToStruct<DFTAllMasterStructureParent>(resParentObj.ResData, ref bytesRead, null, false, 4, 4, true, true);
                    if (masterParent == null)
                    {
                        isScripMasterDwnldSucc = false;
                        return; // response null
                    }

                    byte[] tmp = new byte[resParentObj.ResData.Length - bytesRead];
                    Array.Copy(resParentObj.ResData, bytesRead, tmp, 0, tmp.Length);

                    Constants.ScripMasterSourceFlagForMessageBoard = 'A'; // DownloadServer

                    for (int i = 0; i < transCode.Count(); i++)
                    {
                        switch (transCode[i])
                        {
                            case "CM_CashScripMaster":
                                cashScripMaster_CM = BSConverter.ConvertToStruct<DFTCashScripMaster[]>(resParentObj.ResData, ref bytesRead, null, false, 4, 4, true, true);
                                if (cashScripMaster_CM != null)
                                    Constants.ScripMaster_Server["CM_CashScripMaster"] = new Tuple<long, object>(0, cashScripMaster_CM);
                                else
                                    isScripMasterDwnldSucc = false;
                                break;
                            case "NC_CashScripMaster":
                                cashScripMaster_NC = BSConverter.ConvertToStruct<DFTCashScripMaster[]>(resParentObj.ResData, ref bytesRead, null, false, 4, 4, true, true);
                                if (cashScripMaster_NC != null)
                                    Constants.ScripMaster_Server["NC_CashScripMaster"] = new Tuple<long, object>(0, cashScripMaster_NC);
                                else
                                    isScripMasterDwnldSucc = false;
                                break;
                            case "NF_DerivativeScripMaster":
                                DerMaster_NF = BSConverter.ConvertToStruct<DFTDerivativeScripMaster[]>(resParentObj.ResData, ref bytesRead, null, false, 4, 4, true, true);
                                if (DerMaster_NF != null)
                                    Constants.ScripMaster_Server["NF_DerivativeScripMaster"] = new Tuple<long, object>(0, DerMaster_NF);
                                else
                                    isScripMasterDwnldSucc = false;
                                break;
                            case "BF_DerivativeScripMaster":
                                DerMaster_BF = BSConverter.ConvertToStruct<DFTBFDerivativeScripMaster[]>(resParentObj.ResData, ref bytesRead, null, false, 4, 4, true, true);
                                if (DerMaster_BF != null)
                                    Constants.ScripMaster_Server["BF_DerivativeScripMaster"] = new Tuple<long, object>(0, DerMaster_BF);
                                else
                                    isScripMasterDwnldSucc = false;
                                break;
                            case "MC_DerivativeScripMaster":
                            case "MCX_SXDERIVATIVE_COMMOSCRIPMASTER":
                                CommoMaster_MC = BSConverter.ConvertToStruct<DFTCommodityScripMasterNew[]>(resParentObj.ResData, ref bytesRead, null, false, 4, 4, true, true);
                                if (CommoMaster_MC != null)
                                    Constants.ScripMaster_Server[transCode[i]] = new Tuple<long, object>(0, CommoMaster_MC);
                                else
                                    isScripMasterDwnldSucc = false;
                                break;
                            case "NFC_DerivativeScripMaster":
                                CurrenyMaster_NFC = BSConverter.ConvertToStruct<DFTRNScripMaster[]>(resParentObj.ResData, ref bytesRead, null, false, 4, 4, true, true);
                                if (CurrenyMaster_NFC != null)
                                    Constants.ScripMaster_Server["NFC_DerivativeScripMaster"] = new Tuple<long, object>(0, CurrenyMaster_NFC);
                                else
                                    isScripMasterDwnldSucc = false;
                                break;
                            case "OtherMasterAll":
                                DFTMFMasterResponse[] MFMaster = BSConverter.ConvertToStruct<DFTMFMasterResponse[]>(resParentObj.ResData, ref bytesRead, null, false, 4, 4, true, true);
                                if (MFMaster != null)
                                    Constants.ScripMaster_Server["OtherMasterAll"] = new Tuple<long, object>(0, MFMaster);
                                else
                                    isScripMasterDwnldSucc = false;
                                break;
                            case "CompanyMaster":
                                CompanyMaster = BSConverter.ConvertToStruct<DFTCompanyMaster[]>(resParentObj.ResData, ref bytesRead, null, false, 4, 4, true, true);
                                if (CompanyMaster != null)
                                    Constants.ScripMaster_Server["CompanyMaster"] = new Tuple<long, object>(0, CompanyMaster);
                                else
                                    isScripMasterDwnldSucc = false;
                                break;
                        }
                    }


                    DFTScripMasterVersion[] versionResponse = BSConverter.ConvertToStruct<DFTScripMasterVersion[]>(resParentObj.ResData, ref bytesRead, null, false, 4, 4, true, true);
                    StringBuilder sb = new StringBuilder();
                    foreach (DFTScripMasterVersion master in versionResponse)
                    {
                        string excCode = ((DFTExcCode)master.Exchange).ToString();
                        var oldVersion = Constants.ScripMaster_Server[excCode];
                        Constants.ScripMaster_Server[excCode] = new Tuple<long, object>(master.Version, oldVersion.Item2);
                        sb.Append(excCode + " =ScripMaster Received=== " + (Constants.ScripMaster_Server[excCode].Item2 as Array).Length + ".");
                    }


                    Logger.Logger.LogInfo("Arranging Received ScripMaster");

                    Logger.Logger.LogInfo("Scrip Master Received: " + sb.ToString());
                }
                catch (Exception e)
                {
                    Logger.Logger.LogException("Error in Downloaded ScripMaster:", e);
                }
            }
            catch (Exception e)
            {
                Logger.Logger.LogException("Error in Downloaded ScripMaster:", e);
            }
        }

        string WebAgent(TTWebRequest webRequest, ref string strReqData, string strTransCode, string url, long[] sampleData)
        {
            string str = null;
            try
            {
                DFTScripMasterRequestParent obj = MasterRequestScripMaster.GenerateMasterScripRequestParentObj(PSEndian.Big, DFTMsgCode.ScripMasterRequest);
                DFTCashScripMasterRequest reqCashNse = MasterRequestScripMaster.GenerateCashScripMasterRequestObj(CashSeg.DFTCashNSE, (int)sampleData[0]);
                obj.cashscripMasterReq[0] = reqCashNse;
                DFTCashScripMasterRequest reqCashBse = MasterRequestScripMaster.GenerateCashScripMasterRequestObj(CashSeg.DFTCashBSE, (int)sampleData[1]);
                obj.cashscripMasterReq[1] = reqCashBse;
                DFTCompanyMasterRequest reqCompanyMaster = MasterRequestScripMaster.GenerateDummyCompanyMasterRequest((int)sampleData[2]);
                obj.companyMasterReq[0] = reqCompanyMaster;

                DFTOtherScripMasterRequest reqDerNseFao = MasterRequestScripMaster.GenerateDerScripMasterRequestObj(DerSeg.DFTDerivativeNSEFAO, (int)sampleData[3]);
                obj.derscripMasterReq[0] = reqDerNseFao;
                DFTOtherScripMasterRequest reqDerBseFao = MasterRequestScripMaster.GenerateDerScripMasterRequestObj(DerSeg.DFTDerivativeBSEFAO, (int)sampleData[4]);
                obj.derscripMasterReq[1] = reqDerBseFao;
                DFTOtherScripMasterRequest reqDerMcxSxFao = MasterRequestScripMaster.GenerateDerScripMasterRequestObj(DerSeg.DFTDerivativeMCXSXFAO, (int)sampleData[5]);
                obj.derscripMasterReq[2] = reqDerMcxSxFao;
                DFTOtherScripMasterRequest reqDerMcxCommFao = MasterRequestScripMaster.GenerateDerScripMasterRequestObj(DerSeg.DFTDerivativeMCXCOMMFAO, (int)sampleData[6]);
                obj.derscripMasterReq[3] = reqDerMcxCommFao;
                DFTOtherScripMasterRequest reqDerNcxFao = MasterRequestScripMaster.GenerateDerScripMasterRequestObj(DerSeg.DFTDerivativeCurrenyNCXFAO, (int)sampleData[7]);
                obj.derscripMasterReq[4] = reqDerNcxFao;
                DFTMFMaster reqMF = MasterRequestScripMaster.GenerateMFMasterRequestObj((int)sampleData[8]);// For MUTUALFUND Only
                obj.mfscripMasterReq[0] = reqMF;

                byte[] bytesScripMasterReq = BSConverter.ConvertToByte(obj, true, true, true);
                strReqData = AES.ByteToString(bytesScripMasterReq);

                TTWebRequest mWbReq = webRequest;
                mWbReq.AppRequest = new AppRequest()
                {
                    transCode = strTransCode,
                    apiKey = "",
                    reqData = strReqData
                };

                string jsonRequest = Pelralix.TradeTiger.Global.DFT.JsonParser.ConvertToString(webRequest);

                str = Global.CloudAPI.CBPI(1, url, Global.DFT.HttpMethod.Post, "application/json", jsonRequest);
            }
            catch (Exception e)
            {
                Logger.Logger.LogException("Error in Downloaded ScripMaster WebAgent: ", e);
            }
            return str;
        }
}
}
