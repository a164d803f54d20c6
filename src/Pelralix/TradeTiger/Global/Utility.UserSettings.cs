using System;
using System.Drawing;
using System.Windows.Media;

namespace Pelralix.TradeTiger.Global
{
    public static partial class Utility
    {
        /// <summary>
        /// The program's folder with '/' separators and no separator at the end.
        /// </summary>
        public static string GetBasePath()
        {
            return ExecutablePath().Replace('\\', '/').TrimEnd('/');
        }

        public static Font GetFont(string familyName, float emSize, System.Drawing.FontStyle style)
        {
            return new Font(familyName, emSize, style);
        }

        /// <summary>
        /// The WPF font family of the program's default font (the family GetFont is given for
        /// the default settings).
        /// </summary>
        public static System.Windows.Media.FontFamily GetDefaultFont()
        {
            return new System.Windows.Media.FontFamily(Constants.CommonConstants.DefaultFont);
        }

        public static SolidColorBrush GetBrush(System.Windows.Media.Color color)
        {
            return new SolidColorBrush(color);
        }

        /// <summary>
        /// Writes the items to a comma-separated file: a line of the column names, then one line
        /// an item with the values of its properties of those names. False when the file cannot
        /// be written.
        /// </summary>
        public static bool GenerateCsv<T>(System.Collections.Generic.List<T> items, string fileName, string[] columns)
        {
            try
            {
                System.Text.StringBuilder text = new System.Text.StringBuilder();
                text.AppendLine(string.Join(",", columns));
                foreach (T item in items)
                {
                    string[] values = new string[columns.Length];
                    for (int i = 0; i < columns.Length; i++)
                    {
                        System.Reflection.PropertyInfo property = typeof(T).GetProperty(columns[i]);
                        values[i] = property == null ? string.Empty : Convert.ToString(property.GetValue(item, null));
                    }
                    text.AppendLine(string.Join(",", values));
                }
                System.IO.File.WriteAllText(fileName, text.ToString());
                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(null, "GenerateCsv: " + ex.Message);
                return false;
            }
        }
    }
}
