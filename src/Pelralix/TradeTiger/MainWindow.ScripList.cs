using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.DFT;
using Pelralix.TradeTiger.Tools;
using Pelralix.PridaNia.Global.DFT;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members the scrip list menus (CreateLoadRemoveScripList, which the start calls, and the menu builders it calls) read.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// The count appended to the names of the generated menu items so each Name is distinct; each builder advances it
        /// after creating an item (CreateMnuItemforScripList, AddScripListMenuItem and the other menu builders).
        /// </summary>
        int gm;

        /// <summary>The "Local Scrip List" menu (one Load item per saved list file), made anew by BuildLocalScripListMenu.</summary>
        RibbonMenuItem RbnmnuitmMainLocal;

        /// <summary>The "Server Scrip List" menu (the server's lists), made anew by BuildServerScripListMenu.</summary>
        RibbonMenuItem RbnmnuitmMain;

        /// <summary>The menus' build queued on the dispatcher by CreateLoadRemoveScripList when called off the UI thread.</summary>
        private void BuildScripListMenusCallback()
        {
            BuildScripListMenus();
        }

        /// <summary>The server menu's build queued on the dispatcher by CreateServerScripListMenu when called off the UI thread.</summary>
        private void BuildServerScripListMenuCallback()
        {
            BuildServerScripListMenu();
        }

        /// <summary>
        /// The resource key of a scrip list menu's image: the name itself. The program ships no such image, so a name the
        /// window's resources do not hold is given an empty image there, and FindResource finds it.
        /// </summary>
        private string GetImageResourceKey(string name)
        {
            if (TryFindResource(name) == null)
                Resources[name] = new DrawingImage();
            return name;
        }

        /// <summary>
        /// The server's reply to the scrip list request (GetLoadScripList), read as the built request of the same service
        /// reads it (Constants.GetLoadScripList): the envelope, decrypted with DftAES, holds the lists as ResRetMarketWatch
        /// records. Their names are kept in hg and Constants.listForGMWData, and each becomes an item of the server menu.
        /// </summary>
        private void ProcessLoadScripListResponse(string response)
        {
            if (response == null)
                return;
            DFTResponse dftResponse = JsonParser.ConverToObject<DFTResponse>(response);
            if (dftResponse == null || dftResponse.skRes == null)
                return;
            DFTWebResponse webResponse = JsonParser.ConverToObject<DFTWebResponse>(WebServiceRequest.DftAES.Decrypt(dftResponse.skRes));
            if (webResponse == null || webResponse.ResData == null || webResponse.ResData.Length == 0)
                return;
            int decodePtr = 0;
            hg = BSConverter.ConvertToStruct<ResRetMarketWatch[]>(webResponse.ResData, ref decodePtr, null, false, 4, 2, true, true);
            Constants.listForGMWData.Clear();
            if (hg == null)
                return;
            foreach (ResRetMarketWatch marketWatch in hg)
            {
                Constants.listForGMWData.Add(marketWatch.MktName);
                RibbonMenuItem item = new RibbonMenuItem();
                item.Header = marketWatch.MktName;
                item.Click += LoadServerScripListMenuItem_Click;
                RbnmnuitmMain.Items.Add(item);
            }
        }

        /// <summary>A local list's Load item: a new market watch titled with the list's name loads the list's file.</summary>
        private void LoadScripListMenuItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string name = Convert.ToString(((RibbonMenuItem)sender).Header);
                CreateBlankMarketWatchWindow(name, true).AsyncLoadScripList(FoldersPath.Reference.ScripListPath + name + ".dat", false, false);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        /// <summary>A local list's Remove item: the list's file is deleted and the scrip list menus are built again.</summary>
        private void RemoveScripListMenuItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string name = Convert.ToString(((RibbonMenuItem)sender).Header);
                File.Delete(FoldersPath.Reference.ScripListPath + name + ".dat");
                CreateLoadRemoveScripList();
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        /// <summary>A bull/bear preset's item: the preset's market watch (keyed by its name) loads the preset's file.</summary>
        private void BullBearScripListMenuItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string name = Convert.ToString(((RibbonMenuItem)sender).Header);
                CreateBullBearMarketWatchWindow(name, name, true).AsyncLoadScripList(FoldersPath.Reference.BullBearScripListPath + name + ".dat", false, true);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        /// <summary>A server list's item: a new cloud market watch titled with the list's name loads the list from the service.</summary>
        private void LoadServerScripListMenuItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string name = Convert.ToString(((RibbonMenuItem)sender).Header);
                CreateBlankMarketWatchWindow(name, true, null, null, false, false, false, true).AsyncLoadScripListForCMW(name, false);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// The steps of the scrip list request (GetLoadScripList), as the built requests of the same service take them
        /// (Constants.GetLoadScripList, DFTSessionValidatorRequest).
        /// </summary>
        private static class DFTHelper
        {
            /// <summary>The request record in the service's binary layout.</summary>
            internal static byte[] Serialize(object request, bool isBse64Encoding, bool isLittleEndian, bool isRootObject)
            {
                return BSConverter.ConvertToByte(request, isBse64Encoding, isLittleEndian, isRootObject);
            }

            /// <summary>The request data as Base64 text.</summary>
            internal static string EncodeRequestData(byte[] data)
            {
                return Convert.ToBase64String(data);
            }

            /// <summary>An object as JSON text.</summary>
            internal static string ToJson(object value)
            {
                return JsonParser.ConvertToString(value);
            }

            /// <summary>Text encrypted with the service's key.</summary>
            internal static string Encrypt(DataProcessor aes, string text)
            {
                return aes.Encrypt(text);
            }
        }
    }
}
