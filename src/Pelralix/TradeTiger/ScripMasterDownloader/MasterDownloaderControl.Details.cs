using System.Collections.ObjectModel;

namespace Pelralix.TradeTiger.ScripMasterDownloader
{
    public partial class MasterDownloaderControl
    {
        /// <summary>The exchanges' master download rows, one an exchange, as UpdateMasterDetails last gave them.</summary>
        public readonly ObservableCollection<MasterDateItem> MasterDetails = new ObservableCollection<MasterDateItem>();

        /// <summary>
        /// An exchange's master download row (the feed exchanges' OnAddInMasterWindow): it replaces the row of the same
        /// exchange, else it is added. The visibility flag of the event is not used.
        /// </summary>
        public void UpdateMasterDetails(MasterDateItem item, bool isVisible)
        {
            for (int i = 0; i < MasterDetails.Count; i++)
            {
                if (MasterDetails[i].Exchange == item.Exchange)
                {
                    MasterDetails[i] = item;
                    return;
                }
            }
            MasterDetails.Add(item);
        }
    }
}
