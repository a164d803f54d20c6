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
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private void rbDownload_Click(object sender, RoutedEventArgs e)
        {

            DownloadAndUpdateFiles(null);
        }

        /// <summary>
        /// Deserializer ScripMaster From Local File
        /// </summary>
        public ScripMasterSerialize DeSerializeScripMasterData(string fileName)
        {
            try
            {
                string path = Path.Combine(fileName, "ScripMaster.bin");
                if (File.Exists(path))
                {
                    using (Stream stream = File.Open(path, FileMode.Open, FileAccess.Read))
                    {
                        ScripMasterSerialize sms = (ScripMasterSerialize)(new BinaryFormatter().Deserialize(stream));
                        stream.Close();

                        if (string.IsNullOrEmpty(sms.FilePathForUpdate) || sms.FilePathForUpdate == EnvironmentVariables.logFilePath)
                            sms.LocalVersion = 0;

                        if (path.Contains("MFMaster.bin"))
                            WriteToMsgBoard.GetInstance().ErrorLog("DeSerializeScripMasterData Count:" + sms.DicIndexMasterColl.Count);       //For Fresh Master

                        if (path.Contains("OtherMasterAll.bin"))
                            WriteToMsgBoard.GetInstance().ErrorLog("DeSerializeScripMasterData Count:" + sms.DicIndexMasterColl.Count);

                        if (path.Contains("MCDerScripMaster.bin"))
                            WriteToMsgBoard.GetInstance().ErrorLog("DeSerializeScripMasterData Count:" + sms.DicMasterColleciton.Count);
                        else if (path.Contains("MCXDerivativeScripMaster.bin"))
                            WriteToMsgBoard.GetInstance().ErrorLog("DeSerializeScripMasterData Count:" + sms.DicMasterColleciton.Count);

                        return sms;
                    }
                }
                return null;
            }
            catch (Exception E)
            {
                WriteToMsgBoard.GetInstance().EndPointLog("DeSerializeScripMasterData error: ", E);
                return null;
            }
        }
    }
}
