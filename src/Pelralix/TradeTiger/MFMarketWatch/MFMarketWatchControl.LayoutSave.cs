namespace Pelralix.TradeTiger.MFMarketWatch
{
    /// <summary>
    /// What the main window's saved-layout save (MainWindow.SaveLayout1_Click) reads of a fund watch.
    /// </summary>
    public partial class MFMarketWatchControl
    {
        /// <summary>
        /// Writes the watch's grid layout to fileName, the file LoadLayout(fileName) restores it from.
        /// </summary>
        public void SaveFile(string fileName)
        {
            this.gridControl1.SaveLayoutToXml(fileName);
        }
    }
}
