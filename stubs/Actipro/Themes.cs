// A plain stand-in for Actipro themes: a theme is a resource dictionary merged into the resources of the window that hosts an element.
using System.Windows;

namespace ActiproSoftware.Windows.Themes
{
    /// <summary>The dark theme; the stand-in draws nothing, so it holds no resources.</summary>
    public class DarkTheme : ResourceDictionary { }

    public static class WindowHelper
    {
        static readonly DependencyProperty AppliedThemeProperty = DependencyProperty.RegisterAttached("AppliedTheme", typeof(ResourceDictionary), typeof(WindowHelper));

        /// <summary>Readies a window for themes; the stand-in needs nothing for it.</summary>
        public static void InitializeWindow(Window window) { }
        public static FrameworkElement GetHostWindowHelper(FrameworkElement element) => Window.GetWindow(element) ?? element;

        public static void ApplyTheme(FrameworkElement host, ResourceDictionary theme)
        {
            ClearTheme(host);
            host.Resources.MergedDictionaries.Add(theme);
            host.SetValue(AppliedThemeProperty, theme);
        }

        public static void ClearTheme(FrameworkElement host)
        {
            if (host.GetValue(AppliedThemeProperty) is ResourceDictionary theme) host.Resources.MergedDictionaries.Remove(theme);
            host.ClearValue(AppliedThemeProperty);
        }
    }
}
