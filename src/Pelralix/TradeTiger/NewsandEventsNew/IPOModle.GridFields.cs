using System;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    /// <summary>
    /// The IPO rows' fields that the IPO page reads off its replies (IPO.UpdateData) and its grids show by name
    /// (IPO.getIpoGrid): the company, the issue, its price band, dates as text, the minimum order and amount.
    /// </summary>
    public partial class IPOModle
    {
        public string CompanyId { get; set; }
        public string CompanyName { get; set; }
        public string IssueType { get; set; }
        public string OnlyForInst { get; set; }
        public string IPOPriceTo { get; set; }
        public string OpnDtText { get; set; }
        public string CloseDtText { get; set; }
        public string MinOrdQty { get; set; }
        public string MinAmt { get; set; }
        public string Instrument { get; set; }

        /// <summary>The issue's open date (the grid's OpnDt column): the date the row keeps as _open.</summary>
        public DateTime OpnDt
        {
            get { return _open; }
        }

        /// <summary>The issue's close date (the grid's CloseDt column): the date the row keeps as _close.</summary>
        public DateTime CloseDt
        {
            get { return _close; }
        }
    }

    /// <summary>
    /// A new listing's fields that the IPO page reads off its replies and its feed (IPO.UpdateData, UpdateFeed): the
    /// exchange segment and feed token of the issue, its listing date and prices; the current price (Arpu) notifies,
    /// as LTP does, since the feed moves it.
    /// </summary>
    public partial class NewListings
    {
        private float arpu;

        public string ExchangeSegment { get; set; }
        public string IssueTypeName { get; set; }
        public string Duration { get; set; }
        public float IPOPriceFrom { get; set; }
        public DateTime ListingDt { get; set; }
        public string UpdTime { get; set; }
        public float Eps { get; set; }

        public float Arpu
        {
            get { return arpu; }
            set { arpu = value; NotifyPropertyChanged("Arpu"); }
        }
    }

    /// <summary>The lower end of an open issue's price band, as its reply gives it (IPO.UpdateData).</summary>
    public partial class OpenNow
    {
        public string IPOPriceFrom { get; set; }
    }

    /// <summary>The lower end of an upcoming issue's price band, as its reply gives it (IPO.UpdateData).</summary>
    public partial class UPIPO
    {
        public string IPOPriceFrom { get; set; }
    }

    /// <summary>The lower end of a to-be-listed issue's price band, as its reply gives it (IPO.UpdateData).</summary>
    public partial class TObeListed
    {
        public string IPOPriceFrom { get; set; }
    }
}
