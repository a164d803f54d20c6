using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.UserSettings;
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Cash segments pass the company master alongside the scrip list so both are loaded in one
        /// call.
        /// </summary>
        internal void DownloadedNSECM(DFTCashScripMaster[] MasterResponseCollection, DFTCompanyMaster[] DFTCompanyMasterCollection)
        {
            try
            {
                GlobalMethods.ConsoleWriteLine(TradeTigerClient.Reference.FeedServerExchanges.NCExchange, Constants.MasterWriteLine);
                TradeTigerClient.Reference.FeedServerExchanges.NCExchange.ParseDFTScripMasterData(MasterResponseCollection, DFTCompanyMasterCollection, MasterDownloaderWindow);
            }
            catch (Exception ex)
            {
                TTLogger.GetLogger().Error(ExceptionUtility.FormatException(ex));
            }
        }
    }
}
