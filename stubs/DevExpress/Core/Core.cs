// Part of a plain stand-in for DevExpress WPF 18.1: DXWindow, DXTabControl, the best-fit modes and the theme helper.
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Core
{
    public enum BestFitMode { Default, VisibleRows }

    public class DXWindow : Window
    {
        public bool ShowIcon { get; set; } = true;
    }

    public class DXTabControl : TabControl
    {
        public TabItem SelectedContainer => SelectedItem as TabItem ?? ItemContainerGenerator.ContainerFromIndex(SelectedIndex) as TabItem;
    }

    public static class ApplicationThemeHelper
    {
        public static bool UseLegacyDefaultTheme { get; set; }
    }
}
