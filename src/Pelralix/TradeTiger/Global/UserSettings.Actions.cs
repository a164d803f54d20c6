namespace Pelralix.TradeTiger.Global
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Input;

    // The key-action lookup the market watch calls.
    public partial class UserSettings
    {
        /// <summary>
        /// This overload requires both the key and the modifier to match a stored shortcut, unlike
        /// the window-name overload above.
        /// </summary>
        public Constants.ActionName FetchActionName(ModifierKeys pressedModified, Key pressedKey, Constants.TTModules module)
        {
            try
            {
                List<ShortCuts> listenshortcuts = ShortCutsColleciton.Where(pressedShortcut => pressedShortcut.Key.Equals(pressedKey) && pressedShortcut.ControlName.Equals(pressedModified)).ToList();
                if (listenshortcuts.Count > 0)
                {
                    return (listenshortcuts.ElementAt(0)).ActionName;
                }
                // Escape closes a graph only when no stored shortcut claims Escape with the same
                // modifiers.
                if (pressedKey.Equals(Key.Escape) && (module == Constants.TTModules.Graph))
                {
                    return Constants.ActionName.Exit_Graph;
                }
                return Constants.ActionName.None;
            }
            catch
            {
                // Failures are reported as None, as in the other overload.
                return Constants.ActionName.None;
            }
        }
    }
}
