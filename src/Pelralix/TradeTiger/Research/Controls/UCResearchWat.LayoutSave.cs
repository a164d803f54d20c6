using System.IO;

namespace Pelralix.TradeTiger.Research.Controls
{
    /// <summary>
    /// What the main window's saved-layout save (MainWindow.SaveLayout1_Click) reads of the research watch.
    /// </summary>
    public partial class UCResearchWat
    {
        /// <summary>
        /// Writes the watch's grid layout into layoutPath, under the current product's name as the strategy watch names its
        /// layout files (SaveStrategyWatchLayout).
        /// </summary>
        public void Save(string layoutPath)
        {
            ti.SaveLayoutToXml(Path.Combine(layoutPath, currentProductType + LabelResource.Research_RestoreResearchLayout));
        }
    }
}
