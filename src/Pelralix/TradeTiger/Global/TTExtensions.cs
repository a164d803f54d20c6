using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.Global
{
    public static class TTExtensions
    {
        public static T CloneDeep<T>(this Object source)
        {
            return Activator.CreateInstance<T>();
        }

        /// <summary>
        /// Whether the user's module list names the module at all.
        /// </summary>
        public static bool CheckModuleNameDefined(this Dictionary<Constants.eAccessModule, bool> modules, Constants.eAccessModule module)
        {
            return modules != null && modules.ContainsKey(module);
        }

        /// <summary>
        /// Whether the module is in the user's module list and switched on there.
        /// </summary>
        public static bool CheckModuleStatusActive(this Dictionary<Constants.eAccessModule, bool> modules, Constants.eAccessModule module)
        {
            bool active;
            return modules != null && modules.TryGetValue(module, out active) && active;
        }

        /// <summary>
        /// Compares two strings ignoring case; two nulls are equal, a null and a text are not.
        /// </summary>
        public static bool EqualsIgnoreCase(this string value, string other)
        {
            return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The value converted to another type (for example a long of hundredths to decimal).
        /// </summary>
        public static TOut Do<TIn, TOut>(this TIn value)
        {
            return (TOut)Convert.ChangeType(value, typeof(TOut));
        }

        /// <summary>
        /// The name of the object's class, which the message headers write first.
        /// </summary>
        public static string ClassName(this object value)
        {
            return value.GetType().Name;
        }

        /// <summary>
        /// Trims the string; a null stays null.
        /// </summary>
        public static string TryTrim(this string value)
        {
            return value == null ? null : value.Trim();
        }

    }
}
