/*
 * Two serializable style holders for studies: one holds a single fore color and the other holds
 * separate up and down colors. All of these colors are grouped under Settings for a property grid.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace Pelralix.TradeTiger.WpfChart
{
    [Serializable]
    public class StudyStyles
    {
        public StudyStyles()
        {
        }

        [DisplayName("Fore Color"), Category("Settings")]
        public Color ForeColor { get; set; }
    }

    [Serializable]
    public class MacdStudyStyles
    {
        public MacdStudyStyles()
        {
        }

        /// <summary>
        /// Colors that are never set keep the default value Color.Empty.
        /// </summary>
        [Category("Settings"), DisplayName("Fore Color Up")]
        public Color ForeColorUp { get; set; }

        [Category("Settings"), DisplayName("Fore Color Down")]
        public Color ForeColorDown { get; set; }


    }
}
