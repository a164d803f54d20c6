using Pelralix.TradeTiger;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
namespace Pelralix.TradeTiger
{
    public sealed partial class ProxySettings
    {
        public void GetServers(string LoginID = "")
        {
            try
            {
                try
                {
                    if (ProxySettings.Reference.ServerName == null)
                    {
                        ProxySettings.Reference.ServerName = "DefaultServer";
                    }

                    #region CNSE Connects
                    if (Constants.AppID == Constants.AppIDs.All || Constants.AppID == Constants.AppIDs.Cash_FO)
                    {
                        cDictio = getCnsePriServer();
                    }
                    #region NEW MCX
                    else if (Constants.AppID == Constants.AppIDs.COMM)
                    {
                        if (this.cDictio != null)
                        {
                            if (cDictio.Count > 0)
                            {
                                foreach (var value in getMcxPriServer())
                                {
                                    this.cDictio.Add(value.Key, value.Value);
                                }
                            }
                            else
                            {
                                this.cDictio = getMcxPriServer();

                            }
                        }
                        else
                        {
                            this.cDictio = getMcxPriServer();

                        }
                    }
                    #endregion
                    #endregion

                    if ((ProxySettings.Reference.LDFeedServerName == null || ProxySettings.Reference.LDTradeServerName == null || ProxySettings.Reference.LDISP == null) && cDictio.Count > 0)
                    {
                        var firstcDictio = cDictio.FirstOrDefault();
                        ProxySettings.Reference.LDFeedServerName = firstcDictio.Value.FServerName;
                        ProxySettings.Reference.LDTradeServerName = firstcDictio.Value.TServerName;
                        ProxySettings.Reference.LDISP = firstcDictio.Key;
                    }
                    var ldFeedServerName = ProxySettings.Reference.LDFeedServerName;
                    var ldTradeServerName = ProxySettings.Reference.LDTradeServerName;

                    if (cDictio.ContainsKey(ProxySettings.Reference.LDISP))
                    {
                        ldFeedServerName = cDictio[ProxySettings.Reference.LDISP].FServerName;
                    }
                    else
                    {
                        var firstcDictio = cDictio.FirstOrDefault();
                        ldFeedServerName = firstcDictio.Value.FServerName;
                        ProxySettings.Reference.LDISP = firstcDictio.Key;
                    }

                    if (cDictio.ContainsKey(ProxySettings.Reference.LDISP))
                    {
                        ldTradeServerName = cDictio[ProxySettings.Reference.LDISP].TServerName;
                    }
                    else
                    {
                        var firstcDictio = cDictio.FirstOrDefault();
                        ldFeedServerName = firstcDictio.Value.TServerName;
                        ProxySettings.Reference.LDISP = firstcDictio.Key;
                    }
                    string lServer = ProxySettings.Reference.LDISP;
                    Constants.LiveServerName = lServer;
                    Constants.ServerName = lServer;
                    Constants.LDTradeServerName = lServer;
                    Constants.LDFeedServerName = lServer;
                    ProxySettings.Reference.TradeServerIP = ProxySettings.Reference.LDFeedServerName = ldFeedServerName;
                    ProxySettings.Reference.FeedServerIP = ProxySettings.Reference.LDTradeServerName = ldTradeServerName;
                    Constants.ServerDisplayName = ProxySettings.Reference.LDISP;
                }
                catch (KeyNotFoundException exc)
                {
                    GeneralEvents.Reference.DoStatus(this, ProxySettings.Reference.LDISP + "-" + "Problem Fetching the Servers List from Connection Info " + ExceptionUtility.FormatExceptionMessage(exc));
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.DoStatus(this, ExceptionUtility.FormatExceptionMessage(ex));
                }
                if (Constants.IsLDAvailable && Constants.IsAutoServerSelection)
                {
                    ProxySet DPS = new ProxySet();
                    ProxySet TPS = new ProxySet();
                    DPS = Caching.GetLatestFeedServer(Constants.BestServer.Feed);
                    TPS = Caching.GetLatestFeedServer(Constants.BestServer.Trade);

                    if (DPS != null && TPS != null)
                    {
                        ProxySettings.Reference.TradeServerIP = TPS.ServerIP;
                        ProxySettings.Reference.TradeServerPort = TPS.ActName;
                        ProxySettings.Reference.MCastPort = Convert.ToInt32(TPS.ActMCast);
                        Constants.LDTradeServerName = ProxySettings.Reference.LDTradeServerName;

                        ProxySettings.Reference.FeedServerIP = DPS.ServerIP;
                        ProxySettings.Reference.FeedServerPort = DPS.ActName;
                        ProxySettings.Reference.MCastIP = DPS.ActMCast;
                        Constants.LDFeedServerName = ProxySettings.Reference.LDFeedServerName;

                        Constants.ServerDisplayName = string.Concat(ProxySettings.Reference.LDTradeServerName, ProxySettings.Reference.LDFeedServerName);
                        Constants.ServerName = Constants.LiveServerName = ProxySettings.Reference.LDISP;
                        ProxySettings.Reference.LDServerIP = ProxySettings.Reference.LDServerIP;
                        ProxySettings.Reference.LDServerPort = ProxySettings.Reference.LDServerPort;
                    }
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.DoStatus(null, ExceptionUtility.FormatExceptionMessage(exception));
            }
        }

        public bool LoadConfiguration()
        {
            bool lIsProxySettingsSet = false;
            try
            {
                if (File.Exists(Path.Combine(Constants.AllUsersPath, "ProxySettings.XML")))
                {
                    using (FileStream objfilestream = new FileStream(Path.Combine(Constants.AllUsersPath, "ProxySettings.XML"), FileMode.Open))
                    {
                        proxySettings = new BinaryFormatter { Binder = new ProxySettingsBinder() }.Deserialize(objfilestream) as ProxySettings;
                        lIsProxySettingsSet = true;
                    }

                    File.Delete(Path.Combine(Constants.AllUsersPath, "ProxySettings.XML"));
                    bool r = proxySettings.SaveConfiguration();
                }

                else if (File.Exists(Path.Combine(Constants.AllUsersPath, "ProxySettings.dll")))
                {
                    byte[] encryptedCode = File.ReadAllBytes(Path.Combine(Constants.AllUsersPath, "ProxySettings.dll"));
                    Constants.ExCode code = Constants.ExCode.UnKnown;
                    using (MemoryStream xmlProxyCodeDecrypted = new MemoryStream(Ustl.Easiest.Decrypt(Ustl.Easiest.MD5(code.ToString()), encryptedCode)))
                    {
                        proxySettings = new BinaryFormatter { Binder = new ProxySettingsBinder() }.Deserialize(xmlProxyCodeDecrypted) as ProxySettings;
                        lIsProxySettingsSet = true;
                    }

                    if (proxySettings != null)
                    {
                        if (proxySettings.ServerType == null)
                        {
                            proxySettings.ServerType = "Default";
                        }
                    }
                }
            }
            catch (System.Runtime.Serialization.SerializationException objsrlze)
            {

                GeneralEvents.Reference.DoStatus(this, "GlobalMethods LoadConfiguration: " + objsrlze.Message + objsrlze.StackTrace);
            }


            catch (Exception ex)
            {
                GeneralEvents.Reference.DoStatus(this, "GlobalMethods LoadConfiguration: " + ex.Message + ex.StackTrace);
            }
            return lIsProxySettingsSet;
        }


        //Saving the Config Settings
        public bool SaveConfiguration()
        {
            bool issaved = false;
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    new BinaryFormatter().Serialize(ms, this);

                    byte[] encrypeddll = Ustl.Easiest.Encrypt(Ustl.Easiest.MD5(Constants.ExCode.UnKnown.ToString()), ms.ToArray());
                    string filename = "";
                    if (!Directory.Exists(Constants.AllUsersPath))
                        filename = Path.Combine(Constants.MyDocumentPath, "ProxySettings.dll");
                    else
                        filename = Path.Combine(Constants.AllUsersPath, "ProxySettings.dll");

                    using (FileStream fs = new FileStream(filename, FileMode.Create))
                    {
                        fs.Write(encrypeddll, 0, encrypeddll.Length);
                    }

                    issaved = true;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.DoStatus(this, "GlobalMethods SaveConfiguration: " + ex.Message + ex.StackTrace);
                issaved = false;
            }
            return issaved;
        }

        private sealed class ProxySettingsBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(ProxySettings).FullName)
                    return typeof(ProxySettings);
                throw new SerializationException("Unexpected type in proxy settings: " + typeName);
            }
        }
    }
}
