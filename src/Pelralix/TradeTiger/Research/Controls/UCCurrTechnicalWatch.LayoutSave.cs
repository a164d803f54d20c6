namespace Pelralix.TradeTiger.Research.Controls
{
    /// <summary>
    /// What the main window's saved-layout save (MainWindow.SaveLayout1_Click) reads of the currency technical watch.
    /// </summary>
    public partial class UCCurrTechnicalWatch
    {
        /// <summary>
        /// Saves the watch's layout into layoutPath. The watch holds no grid or setting of its own, so there is nothing to write.
        /// </summary>
        public void Save(string layoutPath)
        {
        }
    }
}
