using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Where the chart settings file stands (GlobalChartSettings.DeSerializeGraphData): the charts' base folder, the
    /// user data folder under it and the logged-in user's folder; the user's settings files stand in the user's folder
    /// (the file found at the base folder is moved there).
    /// </summary>
    public static class TTPath
    {
        private static string chartBasePath;
        private static string userId;

        /// <summary>The charts' folder (FoldersPath.ChartFolderPath) unless set.</summary>
        public static string ChartBasePath
        {
            get { return chartBasePath ?? Pelralix.TradeTiger.Tools.FoldersPath.Reference.ChartFolderPath; }
            set { chartBasePath = value; }
        }

        /// <summary>The users' data folder under the charts' folder.</summary>
        public static string UserDataPath = @"\UserData\";

        /// <summary>The logged-in user (UserInfo.LoginID) unless set.</summary>
        public static string UserId
        {
            get { return userId ?? UserInfo.LoginID; }
            set { userId = value; }
        }

        /// <summary>The logged-in user's folder of settings files.</summary>
        public static string CurrentSettingFilesPath()
        {
            return ChartBasePath + UserDataPath + UserId;
        }
    }

    /// <summary>The chart settings a user starts with, before any are saved.</summary>
    public static class CSSettings
    {
        public static ChartSettings Set()
        {
            return new ChartSettings();
        }
    }

    public static partial class GlobalChartSettings
    {
        /// <summary>
        /// Makes the settings read the program's chart settings: those GlobalChartSettings holds and those the charts'
        /// tools read (ChartSettings.Current).
        /// </summary>
        public static ChartSettings SetChartSettingValues(ChartSettings chartSettings)
        {
            chartSettingValues = chartSettings;
            ChartSettings.Current = chartSettings;
            return chartSettings;
        }

        /// <summary>
        /// Writes the program's chart settings where DeSerializeGraphData reads them back (GraphSettings.sc in the
        /// user's settings folder, made when missing), as the settings window's save does.
        /// </summary>
        public static void SerializeGraphData()
        {
            string folder = TTPath.CurrentSettingFilesPath();
            System.IO.Directory.CreateDirectory(folder);
            using (System.IO.FileStream stream = new System.IO.FileStream(folder + @"\GraphSettings.sc", System.IO.FileMode.Create))
            {
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, chartSettingValues);
            }
        }
    }
}
