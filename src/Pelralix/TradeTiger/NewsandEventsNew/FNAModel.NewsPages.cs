using System;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    /// <summary>
    /// The FNA item values the FNA page's columns, detail pane and filters read.
    /// </summary>
    public partial class FNAModel
    {
        /// <summary>
        /// The company code the FNA page's "Code" column and symbol box show: the item's Symbol, which
        /// FNAController's filters and groups match on.
        /// </summary>
        public string CompanyCode { get { return Symbol; } set { Symbol = value; } }

        /// <summary>
        /// The date the item was published, which the FNA page sorts and filters by: the item's Time,
        /// the date FNAController's filters compare with.
        /// </summary>
        public DateTime PublishedDate { get { return Time; } set { Time = value; } }

        /// <summary>The date of the event the item reports, shown in the detail pane.</summary>
        public DateTime EventDate { get; set; }

        /// <summary>The item's full text, shown in the detail pane (Description holds its first line).</summary>
        public string Details { get; set; }

        /// <summary>The item's news category, shown in the detail pane.</summary>
        public string NewsCategory { get; set; }

        /// <summary>The item's FNA type, shown in the "Type" column and the grouped list's links.</summary>
        public string FNAType { get; set; }
    }
}
