/*
 * Holds the market watch display settings: up, down, background and text colors, the text font,
 * the column list and seven pivot level colors. One shared instance comes from the settings
 * repository when the type's statics are first initialized, and it is read through Reference. The
 * WPF brush fields are marked to be skipped by formatter-based serialization, so only the Drawing
 * colors, the font and the columns are stored.
 */
using System;
using System.Drawing;
using System.ComponentModel;

namespace Pelralix.TradeTiger.Global
{
    [Serializable]
    public class MKTSettings
    {
        public Color UPColor;
        public Color DownColor;
        public Color BackgroundColor;
        public Color TextColor;
        public Font TextFont;
        /// <summary>
        /// A BindingList tells bound controls when columns are added or removed; it is created with
        /// each instance, so a constructed instance never starts with a null list.
        /// </summary>
        public BindingList<MktWatchColumn> MktColumnCollection = new BindingList<MktWatchColumn>();

        private static MKTSettings mktRef = TradeTiger.Pool.AppSettingsRepo.GMKTSettings();
        public static MKTSettings Reference { get { return mktRef; } }

        /// <summary>Whether a saved layout has filled the watch's columns; the market watch keeps its EC column hidden until it has.</summary>
        public static bool LayoutIsFilled;

        #region Pivot Colors

        /// <summary>
        /// Each pivot color has a private field behind a plain get and set, and formatter-based
        /// serialization stores the private fields.
        /// </summary>
        private Color pivotResistance3Color;

        public Color PivotResistance3Color
        {
            get { return pivotResistance3Color; }
            set { pivotResistance3Color = value; }
        }
        private Color pivotResistance2Color;

        public Color PivotResistance2Color
        {
            get { return pivotResistance2Color; }
            set { pivotResistance2Color = value; }
        }
        private Color pivotResistance1Color;

        public Color PivotResistance1Color
        {
            get { return pivotResistance1Color; }
            set { pivotResistance1Color = value; }
        }
        private Color pivotColor;

        public Color PivotColor
        {
            get { return pivotColor; }
            set { pivotColor = value; }
        }
        private Color pivotSupport1Color;

        public Color PivotSupport1Color
        {
            get { return pivotSupport1Color; }
            set { pivotSupport1Color = value; }
        }
        private Color pivotSupport2Color;

        public Color PivotSupport2Color
        {
            get { return pivotSupport2Color; }
            set { pivotSupport2Color = value; }
        }
        private Color pivotSupport3Color;

        public Color PivotSupport3Color
        {
            get { return pivotSupport3Color; }
            set { pivotSupport3Color = value; }
        }

        [NonSerialized()]
        public System.Windows.Media.Brush PivotResistance3ColorBrush;
        [NonSerialized()]
        public System.Windows.Media.Brush PivotResistance2ColorBrush;
        [NonSerialized()]
        public System.Windows.Media.Brush PivotResistance1ColorBrush;
        [NonSerialized()]
        public System.Windows.Media.Brush PivotColorBrush;
        [NonSerialized()]
        public System.Windows.Media.Brush PivotSupport1ColorBrush;
        [NonSerialized()]
        public System.Windows.Media.Brush PivotSupport2ColorBrush;
        [NonSerialized()]
        public System.Windows.Media.Brush PivotSupport3ColorBrush;

        #endregion

        /// <summary>
        /// Nothing in this class fills these brushes from UPColor and DownColor, so after a
        /// formatter load they are null until something assigns them.
        /// </summary>
        [NonSerialized()]
        public System.Windows.Media.Brush UpColorBrush;
        [NonSerialized()]
        public System.Windows.Media.Brush DownColorBrush;

    }
}
