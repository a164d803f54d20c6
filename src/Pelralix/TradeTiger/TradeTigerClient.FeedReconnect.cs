/*
 * Restores the top bar's market index list from a binary-serialized file in the user's data
 * folder. Part of the partial client class. DeSerializeIndexWindow reads the file, casts its root
 * object to a collection of IIndices and hands it to TopBarData.lstMarketIndex. Read or format
 * errors are logged and swallowed, so the caller never sees an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.ObjectModel;


using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.DFT;
using Pelralix.TradeTiger.Global.Subcription;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.OrderServices;

using Pelralix.TradeTiger.Indices;
using System.Threading;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.CustomMessageBox;
using System.ServiceModel;


namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {





        #region Main Window
        #region Login Onto Feed Server Callback

        #endregion Login Onto Feed Server Callback

        #region Login Onto Trade Server Callback



        #endregion Login Onto Trade Server Callback

        #region Terminal Re connect Start

        public void FeedServerReconnect()
        {
        }

        #endregion Terminal Re connect Start

        #region Terminal Re Connect


        #endregion Terminal Re Connect

        #region TraderLibrary Request Response Handlers

        #region Smart Search

        #endregion Smart Search

        #endregion TraderLibrary Request Response Handlers





        #region Open Frequently Used Windows


        /// <summary>
        /// Deserialize Index Window
        /// </summary>
        void DeSerializeIndexWindow()
        {
            try
            {
                // The file location is the data folder and a constant file name joined with a
                // backslash, so it only resolves as a Windows-style path.
                string UserSettingPath = FoldersPath.Reference.DataFolder + "\\" + Pelralix.TradeTiger.Global.Constants.IndexDeSerSettingXmlFile;
                ObservableCollection<IIndices> ocIndices = new ObservableCollection<IIndices>();
                // When the file is missing, nothing is assigned and lstMarketIndex keeps whatever
                // list it already held.
                if (File.Exists(UserSettingPath) == true)
                {
                    using (Stream Path = File.Open(UserSettingPath, FileMode.Open))
                    {
                        BinaryFormatter BinDeSerialize = new BinaryFormatter();
                        // The stream's root object must be an ObservableCollection<IIndices>. Any
                        // other type throws InvalidCastException, which is handled by the catch
                        // below.
                        ocIndices = (ObservableCollection<IIndices>)BinDeSerialize.Deserialize(Path);
                        Path.Close();
                    }
                    // The shared list is replaced only after the whole read and cast succeed, so a
                    // failure partway through leaves the existing top bar indices unchanged.
                    TopBarData.lstMarketIndex = ocIndices;

                }
            }
            catch (Exception ex)
            {
                // IO, deserialization and cast failures all land here and are logged with message
                // and stack trace. The method then returns normally.
                Logger.Logger.Reference.LogInfo("Error at TradeTigerClient:DeSerializeIndexWindow()" + ex.Message + "\r\n" + ex.StackTrace);
            }
        }



        #endregion Open Frequently Used Windows

        #region Recently Opened Watchlist
        #endregion Recently Opened Watchlist

        #region Ignite Orders


        private void OnTradeRequestCompleted(Constants.TradeRequestTranCode tranCode)
        {
        }

        #endregion Ignite Orders

        #region GetLoadScrips


        #endregion GetLoadScrips

        #region Create Portfolio Response

        #endregion Create Portfolio Response

        #region Delete Portfolio Response

        #endregion Delete Portfolio Response


        #endregion Main Window
    }
}
