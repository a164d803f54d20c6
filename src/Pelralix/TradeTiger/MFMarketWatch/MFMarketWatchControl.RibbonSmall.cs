namespace Pelralix.TradeTiger.MFMarketWatch
{
    public partial class MFMarketWatchControl
    {
        /// <summary>Whether the watch's grid shows its row lines (the MF ribbon's Grid Lines item toggles it).</summary>
        public bool IsShowGridLines
        {
            get { return this.gridView1.ShowHorizontalLines; }
        }

        /// <summary>Shows (true) or hides (false) the grid's row lines (MainWindow.MFGridLines_Click).</summary>
        public void SetProperty(bool showGridLines)
        {
            this.gridView1.ShowHorizontalLines = showGridLines;
        }
    }
}
