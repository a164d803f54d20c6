namespace Pelralix.TradeTiger.MarketWatch
{
    public partial class MarketWatchControl
    {
        /// <summary>
        /// Puts the focus back on the first row of the grid after its rows changed (true), as the watch does after it adds
        /// its first scrips; nothing when the grid is empty or reset is false (MainWindow's Remove All and Add Blank
        /// Row items).
        /// </summary>
        public void SetCurrentIndexRow(bool reset)
        {
            if (reset && gridControl.VisibleRowCount > 0)
                grdView.FocusedRowHandle = 0;
        }
    }
}
