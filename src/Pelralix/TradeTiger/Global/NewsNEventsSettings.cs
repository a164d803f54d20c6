/*
 * Holds on/off view and sort order flags for AN and FNA, along with colors and a font. One shared
 * instance is loaded from the settings repository and read through Reference.
 */
using System;
using System.Drawing;

namespace Pelralix.TradeTiger.Global
{
    [Serializable]
    public class NewsNEventsSettings
    {
        #region News&Ezziess

        public bool AN_ViewbyTime;
        public bool AN_ViewbyPer;
        public bool FNA_ViewbyTime;
        public bool FNA_ViewbyPer;

        public bool AN_Sortorder;
        public bool FNA_Sortorder;

        public Color ANUPColor;
        public Color ANDownColor;
        public Color ANBackgroundColor;
        public Color ANTextColor;
        public Font ANTextFont;

        /// <summary>
        /// Skipped by formatter-based serialization, so these are null after such a load until
        /// assigned.
        /// </summary>
        [NonSerialized()]
        public System.Windows.Media.Brush ANDownColorBrush;
        [NonSerialized()]
        public System.Windows.Media.Brush ANUpColorBrush;
        #endregion

        private static NewsNEventsSettings neRef = TradeTiger.Pool.AppSettingsRepo.GNewsNEventsSettings();
        public static NewsNEventsSettings Reference { get { return neRef; } }
    }
}
