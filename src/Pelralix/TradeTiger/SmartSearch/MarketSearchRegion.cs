using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger.SmartSearch
{
    /// <summary>
    /// The market region of the smart search's results (SmartSearchWindow's PerformSearch and
    /// SearchATMIVScrip read it from the view model's regions): it runs the typed text through its
    /// modules, the scrip search first, as the other regions of the search pass their input to each module.
    /// </summary>
    public class MarketSearchRegion : SmartSearchRegion
    {
        private bool isExpand;

        public MarketSearchRegion(string header) : base(header)
        {
            Modules.Add(new ScripSearchModule());
        }

        public override bool IsExpand
        {
            get { return isExpand; }
            set { isExpand = value; OnPropertyChanged("IsExpand"); }
        }

        /// <summary>The names the region's modules list, offered as the keywords of the search.</summary>
        internal override List<KeywordDetail> GetAutoSearchResult(string topErrorMessage)
        {
            return Modules.OfType<ScripSearchModule>().SelectMany(m => m.Result.OfType<SS_ScripModel>(), (m, row) => new KeywordDetail(row.ScripName, KeyWordType.SCRIPNAME, m)).ToList();
        }

        internal override void SearchCommand(SmartSearchInput searchInput)
        {
            foreach (IModule module in Modules)
            {
                module.UpdateResult(searchInput, false);
            }
            OnPropertyChanged("Modules");
        }

        internal override void ClearCommand()
        {
            foreach (IModule module in Modules)
            {
                module.ClearResult();
            }
            OnPropertyChanged("Modules");
        }

        internal override void ExpandCommand(bool expand)
        {
            IsExpand = expand;
        }
    }
}
