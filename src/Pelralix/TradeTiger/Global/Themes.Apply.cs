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

        /// <summary>Merges the theme resources of the name given (the theme menu's choice), as the parts above.</summary>
        public static void LoadThemeResources(string name) { ApplyPart(name); }

        /// <summary>Takes the theme of the name given out of the application's resources, where it was merged.</summary>
        public static void RemoveThemeResources(string name)
        {
            string file = Path.GetFullPath(Path.Combine(ThemePath, name + ".xaml"));
            foreach (ResourceDictionary merged in new System.Collections.Generic.List<ResourceDictionary>(Application.Current.Resources.MergedDictionaries))
            {
                if (merged.Source != null && merged.Source.IsAbsoluteUri && string.Equals(merged.Source.LocalPath, file, StringComparison.OrdinalIgnoreCase))
                    Application.Current.Resources.MergedDictionaries.Remove(merged);
            }
        }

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
