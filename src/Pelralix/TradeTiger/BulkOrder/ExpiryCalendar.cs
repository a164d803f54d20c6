using System.Globalization;
using System.Windows.Markup;

namespace Pelralix.TradeTiger.BulkOrder
{
    /// <summary>
    /// The composer's expiry calendar (calExpiry): a calendar that shows its dates in the culture
    /// it is given.
    /// </summary>
    public class ExpiryCalendar : System.Windows.Controls.Calendar
    {
        private CultureInfo culture = CultureInfo.CurrentCulture;

        /// <summary>The culture the calendar's dates show in.</summary>
        public CultureInfo Culture
        {
            get { return culture; }
            set
            {
                culture = value ?? CultureInfo.CurrentCulture;
                Language = XmlLanguage.GetLanguage(culture.IetfLanguageTag);
            }
        }

        /// <summary>Whether the header buttons are wanted (the composer sets it; the calendar's template shows them).</summary>
        public bool ShowButtonHeader { get; set; } = true;
    }
}
