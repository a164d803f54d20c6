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
        /// The top bar's user settings, written from TopBarSettingWnd (ApplyTopBarIndices, btnReplaceScrip_Click,
        /// Window_Closing): the configured indices are saved and the bar's settings kept.
        /// </summary>
        private TopBarUserSetting ObjUserSetting
        {
            get { return TopBarUserSetting.Reference; }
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
