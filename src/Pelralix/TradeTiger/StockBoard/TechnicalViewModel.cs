/*
 * Supplies the short-term and medium-term technical views for the selected scrip, each fetched
 * fresh on every read with term 1 or 2. A refresh while the TechnicalView tab is active announces
 * both as changed.
 */
using Pelralix.TradeTiger.Global;
using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger.StockBoard
{
    class TechnicalViewModel : Notifier
    {
        public static TechnicalViewModel m_DSource;
        public TechnicalViewModel()
        {
            m_DSource = this;
            StockBoardModel.OnRefreshCompanyData += this.OnRefreshCompanyData;
        }
        /// <summary>
        /// Each view getter writes it before querying; nothing else reads it.
        /// </summary>
        int ScripCode;

        public TechnicalView SelectedShortTermView
        {
            get
            {
                ScripCode = StockBoardModel.getInstance().SelectedScripCode;
                return StockBoardDBProvider .GetTechnicalView(StockBoardModel.getInstance(), ScripCode, 1);
            }
        }

        public TechnicalView SelectedMediumTermView
        {
            get
            {
                ScripCode = StockBoardModel.getInstance().SelectedScripCode;
                return StockBoardDBProvider.GetTechnicalView(StockBoardModel.getInstance(), ScripCode, 2);
            }
        }

        public void OnRefreshCompanyData()
        {
            if (StockBoardModel.getInstance().ActiveCompanyTab == eCompanyTab.TechnicalView)
            {
                // Notices go through the static m_DSource, the most recently constructed instance,
                // not necessarily this one.
                m_DSource.NotifyPropertyChanged(CS.SelectedShortTermView);
                m_DSource.NotifyPropertyChanged(CS.SelectedMediumTermView);
            }
        }

        public List<string> TrendNames
        {
            // Lists trend names from the model's views, leaving out any view whose ViewId is 3.
            get { return StockBoardModel.getInstance().Views().Where(o => o.ViewId != 3).Select(o=>o.TrendName).ToList(); }
        }
    }
}
