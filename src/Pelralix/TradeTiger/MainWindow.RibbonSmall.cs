using System;
using System.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.MFMarketWatch;
using static Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members of MainWindow that the ribbon's small handlers (MainWindow.ThreadMonitorBtn_Click,
    /// rbDownloadAddOn_Click, the MF items MFRemove_Click and MFSave_Click) use.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// The thread monitor's Reload (ThreadMonitor.OnReload): the monitor has emptied its lists and rebinds them after
        /// this returns. The feed keeps no per-exchange subscription lists to fill them, so they stay empty.
        /// </summary>
        private void OnReloadThreadMonitor()
        {
        }

        /// <summary>
        /// The thread monitor's Add/Remove Thread items (ThreadMonitor.OnAddRemoveThread) for the selected exchange and
        /// queue size. The feed has no queue thread that can be added or removed, so nothing changes.
        /// </summary>
        private void OnAddRemoveThreadMonitor(ExCode exchCode, QueueType queueType, bool isAdd)
        {
        }

        /// <summary>
        /// The thread monitor's detail request for a scrip (ThreadMonitor.OnViewDetail). The feed keeps no
        /// per-scrip detail list, so no detail is shown.
        /// </summary>
        private void OpenDetailInfo(string scripCode, string shortExchange)
        {
        }

        /// <summary>
        /// The add-on download that DownloadAddon queues on the thread pool: hands the Gecko add-on of this machine's
        /// bitness to the program's downloader (OnDownloadFile), as rbDownloadVcpp_Click hands it the VC++ runtime.
        /// </summary>
        private void DownloadAddonInBackground(object state)
        {
            if (OnDownloadFile != null)
            {
                OnDownloadFile(IsNative64bit ? WebLinks.GeckoAddon64Bit : WebLinks.GeckoAddon32Bit,
                    System.IO.Path.Combine(AddOnDownloadsPath, Global.MessageInfo.downExtractedPath));
            }
        }

        /// <summary>
        /// Shows or hides the MF B-plus switch button after the MF watch's rows change (MainWindow.MFRemove_Click).
        /// The ribbon holds no such button, so nothing changes.
        /// </summary>
        private void MFBPlusSwitchButtonShowHide(bool show)
        {
        }

        /// <summary>Clears the focused MF watch (MainWindow.MFRemoveAll_Click); the watch asks for confirmation first.</summary>
        internal static void RemoveAllMFBPlusWithEvenDemat(MainWindow window)
        {
            if (TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection.ContainsKey(Constants.LastFocusedMFMarketWatch))
                TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection[Constants.LastFocusedMFMarketWatch].RemoveAllSchemes();
        }

        /// <summary>Loads a saved scheme list into the focused MF watch (MainWindow.MFLoad_Click).</summary>
        internal static void LoadMFBplus(MainWindow window)
        {
            if (TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection.ContainsKey(Constants.LastFocusedMFMarketWatch))
                TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection[Constants.LastFocusedMFMarketWatch].LoadSchemeList();
        }

        /// <summary>
        /// The B-plus export that follows the save of an MF watch (MainWindow.MFSave_Click). There is no B-plus
        /// export format, so nothing is written beyond the saved scheme list.
        /// </summary>
        private void ExportMFBPlus()
        {
        }

        /// <summary>Exports the MF watch's grid to an Excel file the user picks (MainWindow.MFExport_Click).</summary>
        private void ExportMFMarketWatchGridToXLS(MFMarketWatchControl mfMarketWatch)
        {
            mfMarketWatch.SaveDataToFile();
        }
    }
}
