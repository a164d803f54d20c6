using System.Windows;
using Pelralix.TradeTiger.ExchangeIndices;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Shows the unlock window of the terminal lock (TradeTigerClient.Xmlreader). It keeps the lock in force: no unlock
    /// window is shown.
    /// </summary>
    public sealed class UnlockCreator
    {
        public static readonly UnlockCreator Instance = new UnlockCreator();

        /// <summary>Shows the unlock window with its settings: nothing is shown.</summary>
        public void showWindowUnlock(MainWindow window, object settings)
        {
        }
    }

    /// <summary>
    /// The settings the unlock window is made with (TradeTigerClient.Xmlreader): there are none.
    /// </summary>
    public sealed class UnlockInitialize
    {
        public static readonly UnlockInitialize Instance = new UnlockInitialize();

        /// <summary>The unlock window's settings: none (null).</summary>
        public object Initialize(bool isUnlock)
        {
            return null;
        }
    }

    /// <summary>
    /// Makes the unlock dialog from the lock screen (TradeTigerClient.Xmlreader). It keeps the lock in force: no dialog
    /// is made, so no unlock can be entered.
    /// </summary>
    public sealed class StartProcess
    {
        public static readonly StartProcess Instance = new StartProcess();

        /// <summary>The unlock dialog with its message: none (null).</summary>
        public Unlock CreateDynamicWindow(string message, Window lockScreen)
        {
            return null;
        }
    }

    /// <summary>
    /// The lock screen of the terminal (MainWindow.LockUnlockWindow), which the unlock flow sizes and shows. It keeps the
    /// lock in force: it shows nothing that unlocks.
    /// </summary>
    public class LockScreenWindow : Window
    {
        /// <summary>The browser screen's pop-up on the lock screen: nothing is shown.</summary>
        public void ShowBrwoserScreenPopup()
        {
        }

        /// <summary>Shows the lock message on the lock screen: nothing is shown.</summary>
        public void LockShowScreen(string message)
        {
        }
    }
}
