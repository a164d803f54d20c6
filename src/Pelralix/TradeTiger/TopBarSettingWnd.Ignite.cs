using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
    public partial class TopBarSettingWnd
    {
        /// <summary>
        /// The top bar's user settings, read by TopBarSettingWnd (ApplyTopBarIndices, btnReplaceScrip_Click,
        /// Window_Closing): the configured indices are saved and the bar's settings kept.
        /// </summary>
        private TopBarUserSetting ObjUserSetting
        {
            get { return TopBarUserSetting.Reference; }
        }

        /// <summary>
        /// The contracts the settings window offers for a currency index, read by
        /// TopBarSettingWnd.UpdateTopBarIndicesList (UsdInrContractExpiry: the USDINR contracts; none until filled).
        /// </summary>
        private TopBarUtility ObjUtility
        {
            get { return TopBarUtility.Reference; }
        }
    }

    /// <summary>The contract lists of the top bar settings window (TopBarSettingWnd.ObjUtility).</summary>
    public class TopBarUtility
    {
        /// <summary>The one instance the settings window uses.</summary>
        public static readonly TopBarUtility Reference = new TopBarUtility();

        /// <summary>The USDINR contracts offered for a currency index of the bar.</summary>
        public List<CurrencyChildIndices> UsdInrContractExpiry { get; } = new List<CurrencyChildIndices>();
    }

    /// <summary>
    /// The top bar's handler, used by TopBarSettingWnd (ApplyTopBarIndices, btnReplaceScrip_Click, Window_Closing,
    /// SelectScrip): the live feed of the bar's indices (the feed's own subscription,
    /// FeedServerExchanges.SubscribeUnsubscribeScrip, for the TopBar module), the bar's tap data, and the add-scrip
    /// window the settings window picks a scrip from (TradeTigerClient.AddScripWindow, opened as the market watch
    /// opens it: MainWindow.CreateAddScripToolWindow).
    /// </summary>
    internal sealed class CHandler
    {
        /// <summary>The one handler of the bar.</summary>
        internal static readonly CHandler Instance = new CHandler();

        /// <summary>The bar's tap data: the settings window's position and the scrip and contract slots' feed.</summary>
        internal TopBarTapData LibTapBarData { get; } = new TopBarTapData();

        /// <summary>The add-scrip window (null until opened).</summary>
        internal Pelralix.TradeTiger.AddScrip.AddScripControl AddScripWindow
        {
            get { return TradeTigerClient.Reference.AddScripWindow; }
        }

        /// <summary>Subscribes (true) or unsubscribes (false) the live feed of an index of the bar.</summary>
        internal void GetLiveData(IIndices index, bool isSubscribe)
        {
            if (index == null)
                return;
            List<MarketWatchItem> items = new List<MarketWatchItem>
            {
                new MarketWatchItem { ExchangeCode = index.ExchShortName, ScripCode = index.ScripCode }
            };
            TradeTigerClient.Reference.FeedServerExchanges.SubscribeUnsubscribeScrip(items, isSubscribe, Constants.TTModules.TopBar);
        }

        /// <summary>Opens the add-scrip window.</summary>
        internal void AddScrip()
        {
            MainWindow.Reference.CreateAddScripToolWindow(Constants.AddScripWindow);
        }

        /// <summary>Shows the named window: the add-scrip window ("AddScripWindow"); other names show nothing.</summary>
        internal void ActivateWindow(string windowName)
        {
            if (windowName == "AddScripWindow")
                AddScrip();
        }
    }

    /// <summary>
    /// The bar's tap data (CHandler.LibTapBarData): where the settings window was last closed and the feed of the
    /// bar's scrip and contract slots.
    /// </summary>
    internal class TopBarTapData
    {
        public double SettingWindowLeft { get; set; }
        public double SettingWindowTop { get; set; }

        /// <summary>
        /// The feed of a scrip or contract slot of the bar: subscribed (isSubscribe true) or unsubscribed through
        /// CHandler.GetLiveData; the second flag is not read.
        /// </summary>
        public void SubscribeTapBareIndices(IIndices index, bool isSubscribe, bool isRemove)
        {
            CHandler.Instance.GetLiveData(index, isSubscribe);
        }
    }

    /// <summary>
    /// The top bar's user settings (TopBarSettingWnd.ObjUserSetting): the saved indices of the bar and its settings.
    /// </summary>
    public class TopBarUserSetting
    {
        /// <summary>The one instance the settings window uses.</summary>
        public static readonly TopBarUserSetting Reference = new TopBarUserSetting();

        /// <summary>The bar's settings: whether it is shown and the named values the settings window updates.</summary>
        public TopBarAppConfigs AppConfigs { get; } = new TopBarAppConfigs();

        /// <summary>
        /// Saves the configured indices of the bar (TopBarData.lstMarketIndex) to the file that
        /// TradeTigerClient.DeSerializeIndexWindow reads them back from.
        /// </summary>
        public void UpdateTopBarIndices()
        {
            string userSettingPath = FoldersPath.Reference.DataFolder + "\\" + Constants.IndexDeSerSettingXmlFile;
            using (Stream path = File.Open(userSettingPath, FileMode.Create))
            {
                new BinaryFormatter().Serialize(path, TopBarData.lstMarketIndex);
            }
        }
    }

    /// <summary>
    /// The top bar's settings (TopBarUserSetting.AppConfigs): whether the bar is shown (set on Apply from whether any
    /// index is configured) and the named values the settings window updates (e.g. "mrktLstViewHeight").
    /// </summary>
    public class TopBarAppConfigs : Dictionary<string, object>
    {
        public bool IsTopBarEnable { get; set; }

        /// <summary>Sets the named value.</summary>
        public void UpdateSetting(string key, object value)
        {
            this[key] = value;
        }
    }
}
