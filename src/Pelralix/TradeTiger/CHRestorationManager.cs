using System.Collections.Generic;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Remembers, per window, whether each named screen is to be shown when the window is restored: the main window's start-up
    /// registers a screen, sets it shown (the server selection) and reads it back with the value to use when none is set.
    /// </summary>
    public static class CHRestorationManager
    {
        private static readonly Dictionary<MainWindow, Dictionary<string, bool>> values = new Dictionary<MainWindow, Dictionary<string, bool>>();

        private static Dictionary<string, bool> Of(MainWindow owner)
        {
            Dictionary<string, bool> named;
            if (!values.TryGetValue(owner, out named))
            {
                named = new Dictionary<string, bool>();
                values[owner] = named;
            }
            return named;
        }

        /// <summary>Registers the named screen of the window (shown until set otherwise).</summary>
        public static void Register(MainWindow owner, string name)
        {
            Dictionary<string, bool> named = Of(owner);
            if (!named.ContainsKey(name))
                named[name] = true;
        }

        public static void SetValue(MainWindow owner, string name, bool value)
        {
            Of(owner)[name] = value;
        }

        /// <summary>The value set for the named screen, or defaultValue when none is set.</summary>
        public static bool GetValue(MainWindow owner, string name, bool defaultValue)
        {
            bool value;
            return Of(owner).TryGetValue(name, out value) ? value : defaultValue;
        }
    }
}
