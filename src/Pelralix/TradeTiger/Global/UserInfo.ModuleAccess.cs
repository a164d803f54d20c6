namespace Pelralix.TradeTiger.Global
{
    public static partial class UserInfo
    {
        /// <summary>True only when the user's rights list the module and mark it active.</summary>
        public static bool HasModuleAccess(Constants.eAccessModule module)
        {
            return DicModule.CheckModuleNameDefined(module) && DicModule.CheckModuleStatusActive(module);
        }

        /// <summary>The news and events section that the settings screen writes the alert-news options to.</summary>
        public static NewsNEventsSettings ANSettingsObserver { get { return NewsNEventsSettings.Reference; } }

        /// <summary>The user-settings copy that the settings screen writes the admin and alert-news options to.</summary>
        public static UserSettings UserSettingsAdminObserver { get { return UserSettings.Reference; } }

        /// <summary>
        /// The right to change the advance order's validity. It is never granted.
        /// </summary>
        public static bool CanChangeAdvanceOrderValidity() { return false; }

        /// <summary>
        /// Saves the user's settings under the area name that the settings screen gives (its alert and
        /// news-and-events saves), in the settings folder, as the settings store writes each area.
        /// </summary>
        public static void SaveUserAdminUserSetting(string settingName)
        {
            string folder = Pelralix.TradeTiger.Tools.FoldersPath.Reference.SettingsFolderPath;
            System.IO.Directory.CreateDirectory(folder);
            using (var stream = new System.IO.FileStream(System.IO.Path.Combine(folder, settingName), System.IO.FileMode.Create))
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, UserSettingsAdminObserver);
        }
    }
}
