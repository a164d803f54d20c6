using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    /// <summary>
    /// The controller calls the FNA page makes when its filters and rows change.
    /// </summary>
    public partial class FNAController
    {
        /// <summary>The FNA page's notice that the shown description changed, with the changed property's name.</summary>
        public delegate void onDescriptionChangedFNA(string name);

        /// <summary>Raised to the FNA page when the shown description changes (the page hands it on as PropertyChanged).</summary>
        public event onDescriptionChangedFNA onDescriptionFNA;

        /// <summary>
        /// The FNA page calls Atomic(true) when its symbol box holds a single company code and Atomic(false)
        /// for "All" and "Today's Manual": a single company shows each of its items, the others the top-news
        /// view of one row per symbol with its item count (FilterCount, the "FNA Count" column).
        /// </summary>
        public void Atomic(bool isSingleScrip)
        {
            EnableTopFNANews = !isSingleScrip;
        }

        /// <summary>The start date of the FNA page's interval, which FilterFNANews() compares item times with.</summary>
        public void SetDatafromwhichdate(DateTime dtFrom)
        {
            FNANewsDate = dtFrom;
        }

        /// <summary>
        /// The FNA page's request for the details of the shown row: raised to the description handler
        /// (initDescriptionFNA) with the row.
        /// </summary>
        public void getfnadetailsByids(string id, FNAModel nm)
        {
            if (nm != null && initDescriptionFNA != null)
            {
                initDescriptionFNA(nm);
            }
        }
    }
}
