using System.CodeDom.Compiler;
using System.Configuration;

namespace Pelralix.TradeTiger.MFOrder.Properties
{
    #region Application Settings

    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Settings" /> class.
        /// </summary>
        public Settings()
        {
        }

        #region Fields (1)

        private static Settings defaultInstance = (Settings)ApplicationSettingsBase.Synchronized(new Settings());

        #endregion Fields

        #region Properties (1)

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        #endregion Properties
    }

    #endregion Application Settings
}
