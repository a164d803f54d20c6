using System.IO;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// Saves the main layout: the dock site's layout written by dockSiteLayoutSerializer to Layout1.layout (the main layout's
        /// name in SaveLayout1_Click) in the user's layout folder, where LoadLayoutSettings reads the newest *.layout at the start.
        /// </summary>
        internal void SaveMainLayout()
        {
            string folder = FoldersPath.Reference.LayoutUserDefinedFolderPath;
            Directory.CreateDirectory(folder);
            dockSiteLayoutSerializer.SaveToFile(Path.Combine(folder, "Layout1.layout"), dockSiteMain);
        }
    }
}
