namespace Pelralix.TradeTiger.MFMarketWatch
{
    using Pelralix.TradeTiger.Global;

    public partial class MFMarketWatchControl
    {
        /// <summary>
        /// The focused row's scheme with its scrip code (the grid's column E, as FetchOrderInfo reads it), or null when no
        /// row is focused (the MF ribbon's Chart item, MainWindow.MFChart_Click).
        /// </summary>
        public MFOrderInfo GetSelectedMFMarketWatchItem()
        {
            if (this.gridView1.FocusedRowHandle < 0)
                return null;
            MFOrderInfo item = new MFOrderInfo();
            object scripCode = this.gridControl1.GetCellValue(this.gridView1.FocusedRowHandle, this.E);
            item.ScripCode = scripCode == null ? string.Empty : scripCode.ToString();
            return item;
        }
    }
}
