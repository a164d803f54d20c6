using System.Windows;
using System.Windows.Media;

namespace Pelralix.TradeTiger.Services
{
    /// <summary>
    /// The colours of the application's current look, for windows that take them on.
    /// </summary>
    public class ThemeEngineRepository
    {
        private static readonly ThemeEngineRepository instance = new ThemeEngineRepository();

        public static ThemeEngineRepository getInstance()
        {
            return instance;
        }

        /// <summary>
        /// The background of the main window, or the system window colour while there is none.
        /// </summary>
        public Brush GetThemeColor()
        {
            Window mainWindow = Application.Current == null ? null : Application.Current.MainWindow;
            return mainWindow != null && mainWindow.Background != null ? mainWindow.Background : SystemColors.WindowBrush;
        }
    }
}
