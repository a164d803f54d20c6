/*
 * Keeps StockViewScrip rows observable and answers lookups over them, but the keys differ. The
 * sector and name lookups match NseScripcode, while IsActiveScrip and Update match ScripName, so a
 * row found by one key is replaced by the other. Each lookup takes the first match only.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;

using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.StockBoard
{
    [Serializable]
    public partial class StockViewScripMaster : ObservableCollection<StockViewScrip>
    {
        public int GetStockViewScripMasterMaxVersion()
        {
            // Max throws InvalidOperationException on an empty collection, so at least one row
            // must be loaded first; versions 3, 7 and 5 give 7.
            return this.Max(e => e.UpdateVersion);
        }

        public string GetSectorName(int scripCode)
        {
            // Returns null both when no row has this NseScripcode and when the matching row's
            // IndustryName is null, so callers cannot tell the two apart.
            var stockViewScrip = this.FirstOrDefault(e => e.NseScripcode == scripCode);
            if (stockViewScrip == null)
            {
                return null;
            }
            return stockViewScrip.IndustryName;
        }

        public new void Add(StockViewScrip item)
        {
            base.Add(item);
        }

        public string GetStockName(int scripCode)
        {
            var stockViewScrip = this.FirstOrDefault(e => e.NseScripcode == scripCode);
            if (stockViewScrip == null)
            {
                return null;
            }
            return stockViewScrip.ScripName;
        }

        public bool IsActiveScrip(string scripName)
        {
            var stockViewScrip = this.FirstOrDefault(e => e.ScripName == scripName);
            if (stockViewScrip == null)
            {
                return false;
            }
            return stockViewScrip.IsActive;
        }

        public void Update(StockViewScrip item)
        {
            try
            {
                var scrip = this.FirstOrDefault(e => e.ScripName == item.ScripName);
                if (scrip == null)
                    Add(item);
                else
                    this[IndexOf(scrip)] = item;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(StockBoardStrings.StockViewScripMasterProblemUpdateMessage, ex.Message);
            }
        }
    }
}
