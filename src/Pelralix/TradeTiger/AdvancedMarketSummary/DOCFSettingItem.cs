using System;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    [Serializable]
    public class DOCFSettingItem
    {
        /// <summary>
        /// A null argument is replaced by a plain object, so Settings is never null. Callers must
        /// still check the type before casting it to a specific settings class.
        /// </summary>
        public DOCFSettingItem(object settings)
        {
            if (settings != null)
            {
                Settings = settings;
            }
            else
            {
                Settings = new object();
            }
        }

        /// <summary>
        /// Gets or sets the Title.
        /// </summary>
        /// <value>The Title.</value>
        public string Title { get; set; }

        /// <summary>
        /// Gets the settings.
        /// </summary>
        /// <value>The settings.</value>
        public object Settings { get; private set; }
    }
}
