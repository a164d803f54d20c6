using System;
using System.Drawing;
using System.Windows.Media;

namespace Pelralix.TradeTiger.Global
{
    public static partial class Utility
    {
        /// <summary>
        /// The program's folder with '/' separators and no separator at the end.
        /// </summary>
        public static string GetBasePath()
        {
            return ExecutablePath().Replace('\\', '/').TrimEnd('/');
        }

        public static Font GetFont(string familyName, float emSize, System.Drawing.FontStyle style)
        {
            return new Font(familyName, emSize, style);
        }

        public static SolidColorBrush GetBrush(System.Windows.Media.Color color)
        {
            return new SolidColorBrush(color);
        }
    }
}
