using System.Drawing;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The colour form a saved layout keeps (MainWindow.SaveLayout1_Click writes a chart's background with it).
    /// </summary>
    public partial class Serializer
    {
        /// <summary>A colour in the HTML form ColorTranslator writes and reads back ("#RRGGBB" or its name).</summary>
        public static string GetColor(Color color)
        {
            return ColorTranslator.ToHtml(color);
        }

        /// <summary>The program's folder, where the stock view keeps the scrips' details it read (StockView.Core's reader).</summary>
        public static string ApplicationPath
        {
            get { return Pelralix.TradeTiger.Tools.FoldersPath.Reference.ApplicationPath; }
        }
    }
}
