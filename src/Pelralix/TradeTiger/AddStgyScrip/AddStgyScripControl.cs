using System.Collections.Generic;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.AddStgyScrip
{
    /// <summary>
    /// The add-scrip screen of the strategy market watch. A strategy's pick comes back as a
    /// CScripCombination: its legs in pairs, the price ratio of each leg of a pair, and whether the
    /// pair is priced by difference.
    /// </summary>
    public class AddStgyScripControl : UserControl
    {
        public class CScripCombination
        {
            public List<MarketWatchItem> lmktitem;
            public int price1ratio;
            public int price2ratio;
            public bool isPr2diff;
        }
    }
}
