namespace Pelralix.TradeTiger.NewsandEventsNew
{
	using System.Collections.Generic;

	public partial class FNA
	{
        int totalStoryCount;

        /// <summary>
        /// The number of items FNAController shows after a filter; the count column's header shows it
        /// (setHeaderCount).
        /// </summary>
        public int TotalStoryCount
        {
            get { return totalStoryCount; }
            set
            {
                totalStoryCount = value;
                setHeaderCount(value);
            }
        }

        /// <summary>
        /// Redraws the grid once FNAController has put the filtered items (the grid's rows) into the pages.
        /// </summary>
        public void RefreshFNAGrid(IList<FNAModel> items)
        {
            this.grdFNA.RefreshData();
        }
	}
}
