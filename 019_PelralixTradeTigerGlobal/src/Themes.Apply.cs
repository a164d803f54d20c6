using System;
using System.IO;
using System.Windows;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The theme parts the main window applies by name at start (skin, style, grid theme): each is the resource
    /// dictionary of that name in the theme folder (ThemePath), merged into the application's resources; a part whose
    /// file is not there leaves the resources as they are.
    /// </summary>
    public partial class Themes
    {
        public static void ApplySkin(string name) { ApplyPart(name); }

        public static void ApplyStyle(string name) { ApplyPart(name); }

        public static void ApplyGridTheme(string name) { ApplyPart(name); }

        private static void ApplyPart(string name)
        {
            string file = Path.Combine(ThemePath, name + ".xaml");
            if (File.Exists(file))
            {
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri(Path.GetFullPath(file), UriKind.Absolute) });
            }
        }
    }
}
