namespace Pelralix.TradeTiger.Properties
{
    using System.CodeDom.Compiler;
    using System.Configuration;

    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)SettingsBase.Synchronized(new Settings()));
        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }
        public Settings()
        {
        }
    }
}
