namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    /// <summary>
    /// What the main window's saved-layout save (MainWindow.SaveLayout1_Click) keeps of a DOCF view beside the layout.
    /// </summary>
    public partial class DOCFView
    {
        /// <summary>The settings file the view was opened from or last saved to (empty for a view not yet saved).</summary>
        public string FileName { get; set; }

        /// <summary>The view's title, as its tool window shows it.</summary>
        public string Title { get; set; }

        /// <summary>The name of the source the view's settings came from.</summary>
        public string SourceName { get; set; }
    }
}
