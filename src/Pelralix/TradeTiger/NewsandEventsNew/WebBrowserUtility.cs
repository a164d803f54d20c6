/*
 * Adds an attached string property that lets a WebBrowser's HTML content be set through data
 * binding. Each change to the value passes the new string to NavigateToString.
 */
using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public static class WebBrowserUtility
    {
        /// <summary>
        /// The default is null, so the callback fires only after a value is assigned.
        /// </summary>
        public static readonly DependencyProperty BindableSourceProperty =
            DependencyProperty.RegisterAttached("BindableSource", typeof(string), typeof(WebBrowserUtility),
            new PropertyMetadata(null, new PropertyChangedCallback(BindableSourcePropertyChanged)));

        public static string GetBindableSource(DependencyObject obj)
        {
            return (string)obj.GetValue(BindableSourceProperty);
        }

        public static void SetBindableSource(DependencyObject obj, string value)
        {
            obj.SetValue(BindableSourceProperty, value);
        }

        /// <summary>
        /// The cast requires the property to be attached to a WebBrowser; on any other element it
        /// throws InvalidCastException.
        /// </summary>
        public static void BindableSourcePropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ((WebBrowser)o).NavigateToString((string)e.NewValue);
        }
    }
}
