using System.Windows.Input;

namespace Pelralix.TradeTiger.Global
{
    public sealed partial class GeneralEvents
    {
        /// <summary>
        /// Whether Ctrl is held while the key of e goes down (a report's client list passes Ctrl
        /// shortcuts on to the main window's shortcut handling).
        /// </summary>
        public static bool IsCtrlKeyPressed(KeyEventArgs e)
        {
            return (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;
        }
    }
}
