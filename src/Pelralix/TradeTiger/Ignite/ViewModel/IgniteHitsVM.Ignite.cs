namespace Pelralix.TradeTiger.Ignite.ViewModel
{
    public partial class IgniteHitsVM
    {
        /// <summary>
        /// Closes the selected hit of the watch (the row's Close menu and close image of IgniteHitListWatch, which
        /// that view blocks while a chart command is received): the row leaves the list.
        /// </summary>
        public void OnIgHitListClose(object obj)
        {
            var hit = SelectedIgniteHL;
            if (hit == null)
                return;
            lock (lstIgniteHL)
            {
                lstIgniteHL.Remove(hit);
            }
        }

        /// <summary>
        /// The report of the hit list grid (IgniteHitListWatch's Report menu): handed to the report handler as the
        /// save command hands its grid (SaveMethod).
        /// </summary>
        public void ViewIndraReport(object grid)
        {
            SaveMethod(grid);
        }
    }
}
