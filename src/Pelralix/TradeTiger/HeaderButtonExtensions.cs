using System.Linq;
using System.Windows;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The two helpers MainWindow's learn buttons read (AddLearnIconInHeader, tb_Click): a key compared without its
    /// white space, and the name of a header button.
    /// </summary>
    public static class HeaderButtonExtensions
    {
        /// <summary>
        /// The text with every white-space character taken out ("Market Watch" -> "MarketWatch"); null stays null.
        /// </summary>
        public static string RemoveWhiteSpace(this string value)
        {
            if (value == null)
                return null;
            return new string(value.Where(c => !char.IsWhiteSpace(c)).ToArray());
        }

        /// <summary>
        /// The element's Name (the key its header button is found by).
        /// </summary>
        public static string GetName(this FrameworkElement element)
        {
            return element.Name;
        }
    }
}
