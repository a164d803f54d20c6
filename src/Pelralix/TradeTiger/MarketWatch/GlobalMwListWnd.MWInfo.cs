using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Pelralix.TradeTiger.MarketWatch
{
    public partial class GlobalMwListWnd
    {
        /// <summary>
        /// Gives the window the names of the global market watch lists to pick from (lstMarketWatch), before it is shown
        /// (MainWindow.mnuItemLoadScripList_Click, with Constants.listForGMWData).
        /// </summary>
        public void setData(List<string> marketWatchNames)
        {
            this.lstMarketWatch = new ObservableCollection<string>(marketWatchNames);
        }

        /// <summary>The list picked (SelectedMarketWatch), which the caller loads; empty after Cancel.</summary>
        public string FileName
        {
            get { return this.SelectedMarketWatch; }
        }
    }
}
