using System;
using Microsoft.Win32;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The program's settings in the registry (values under HKEY_CURRENT_USER\Software\Pelralix\TradeTiger), read at start.
    /// </summary>
    public static class RegDB
    {
        public static string KeyPath = @"Software\Pelralix\TradeTiger";

        /// <summary>The text of the value named, or null while the key or the value is missing.</summary>
        public static string getRegString(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyPath))
                return key?.GetValue(name)?.ToString();
        }

        /// <summary>Sets setting to the number that value holds; false (setting kept) when value is no number.</summary>
        public static bool getRegInt2(string value, ref int setting)
        {
            if (!int.TryParse(value, out int number)) return false;
            setting = number;
            return true;
        }

        /// <summary>Sets the switch setting from the number value holds (0 off, any other on); false (setting kept) when value is no number.</summary>
        public static bool getRegInt3(string value, ref bool setting)
        {
            int number = 0;
            if (!getRegInt2(value, ref number)) return false;
            setting = number != 0;
            return true;
        }
    }
}
