using System.Linq;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Scrip and column lookups of the corporate actions page's sort requests.
    /// </summary>
    public static partial class GeneralExtensions
    {
        /// <summary>
        /// Whether the scrip (exchange and code) stands in a market watch: one of the items the market watches
        /// have added (Constants.TotalMktWatchAddedItems). The corporate actions page sends such scrips with the
        /// in-watch sort request and the others with the scrip sort request.
        /// </summary>
        public static bool? IsINWScrip(string exchange, string scripCode)
        {
            return Constants.TotalMktWatchAddedItems.Any(x => x.Exchange == exchange && x.ScripCode == scripCode);
        }

        /// <summary>
        /// The server's sort column number for a corporate actions grid field, or "" for a field the server
        /// does not sort (then no sort request is sent). No corporate actions field has a server column
        /// number, so every field is sorted in the grid alone.
        /// </summary>
        public static string GetCASortColumn(string fieldName)
        {
            return string.Empty;
        }
    }
}
