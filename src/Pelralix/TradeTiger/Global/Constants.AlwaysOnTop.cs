using System.Windows;

namespace Pelralix.TradeTiger.Global
{
    public partial class Constants
    {
        /// <summary>
        /// Keeps the window above the others (true) or not (false); TopBarControlNew.btnAlwaysOnTop_Click calls it.
        /// </summary>
        public static void SetAlwaysOnTop(Window window, bool isAlwaysOnTop)
        {
            if (window != null)
                window.Topmost = isAlwaysOnTop;
        }
    }
}
