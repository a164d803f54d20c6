using System;
using System.Threading;
using System.Windows;
using System.Windows.Markup;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    /// <summary>
    /// The session's culture as the macro events page applies it to what it is given (MacroEvents' constructor
    /// calls it with the page's controller).
    /// </summary>
    internal static class SessionSettings
    {
        /// <summary>
        /// Gives an element the language of the thread's culture, as MainWindow.ApplyCulture does at start;
        /// any other target (the macro controller keeps no culture of its own) reads the thread's culture as it is.
        /// </summary>
        public static void ApplyCulture(object target)
        {
            FrameworkElement element = target as FrameworkElement;
            if (element != null)
                element.Language = XmlLanguage.GetLanguage(Thread.CurrentThread.CurrentCulture.Name);
        }
    }

    /// <summary>
    /// The date steps of the macro events page's ranges (MacroEvents.GetDateRange).
    /// </summary>
    internal static class MacroEventsDateExtensions
    {
        /// <summary>
        /// The days from the date back to the nearest weekday: 0 from Monday to Friday, 1 on Saturday, 2 on Sunday
        /// (the "today's events" range of a weekend is the last weekday's).
        /// </summary>
        public static int ConvertDateTimeFormat(this DateTime date)
        {
            if (date.DayOfWeek == DayOfWeek.Saturday)
                return 1;
            if (date.DayOfWeek == DayOfWeek.Sunday)
                return 2;
            return 0;
        }

        /// <summary>
        /// The date moved by the given number of weekdays (forward when positive, back when negative), Saturdays
        /// and Sundays not counted.
        /// </summary>
        public static DateTime AddDaysExpectWeekends(this DateTime date, int days)
        {
            int step = days < 0 ? -1 : 1;
            int left = Math.Abs(days);
            while (left > 0)
            {
                date = date.AddDays(step);
                if (date.DayOfWeek != DayOfWeek.Saturday && date.DayOfWeek != DayOfWeek.Sunday)
                    left--;
            }
            return date;
        }
    }

    /// <summary>
    /// An error entry for the error log (GeneralEvents.PublishErrorLog): where it arose, its message, the method
    /// and the full exception text.
    /// </summary>
    internal class ExceptionFormat
    {
        private readonly string source;
        private readonly string message;
        private readonly string method;
        private readonly string detail;

        public ExceptionFormat(string source, string message, string method, string detail)
        {
            this.source = source;
            this.message = message;
            this.method = method;
            this.detail = detail;
        }

        public override string ToString()
        {
            return source + " " + method + ": " + message + Environment.NewLine + detail;
        }
    }

    public partial class MacroEvents
    {
        /// <summary>The sequence number of a macro events reply that carries no events (UpdateData, field 13).</summary>
        private const string defaultValue = "0";
    }

    /// <summary>The reading of a reply's field by the macro events page (MacroEvents.UpdateData).</summary>
    internal static class StringLibrary
    {
        /// <summary>The field's text, trimmed (empty for none), which the page reads as text or as a number.</summary>
        internal static ParsedText Parse(object value)
        {
            return new ParsedText(System.Convert.ToString(value));
        }
    }

    /// <summary>A reply field's text, taken as the text or as its number (0 when it is none).</summary>
    internal struct ParsedText
    {
        private readonly string text;

        internal ParsedText(string text)
        {
            this.text = (text ?? string.Empty).Trim();
        }

        public static implicit operator string(ParsedText value)
        {
            return value.text ?? string.Empty;
        }

        public static implicit operator double(ParsedText value)
        {
            double number;
            return double.TryParse(value.text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out number) ? number : 0;
        }
    }
}
