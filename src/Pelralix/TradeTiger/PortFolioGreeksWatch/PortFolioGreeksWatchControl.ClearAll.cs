namespace Pelralix.TradeTiger.PortFolioGreeksWatch
{
    public partial class PortFolioGreeksWatchControl
    {
        /// <summary>
        /// Empties the portfolio and hedge tables, as the constructor calls it once both are bound.
        /// </summary>
        private void btnClearAll()
        {
            this.dt.Rows.Clear();
            this.dt.AcceptChanges();
            this.dthedge.Rows.Clear();
            this.dthedge.AcceptChanges();
        }
    }
}
