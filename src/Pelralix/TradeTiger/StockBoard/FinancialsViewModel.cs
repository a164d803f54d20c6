/*
 * Exposes the financial table for the selected scrip. When the company-data refresh event fires
 * while the Financials tab is active, it raises a change notice so bindings read the table again.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Data;

namespace Pelralix.TradeTiger.StockBoard
{
    class FinancialsViewModel: Notifier
    {
        public static FinancialsViewModel m_DSource;

        public FinancialsViewModel()
        {
            m_DSource = this;
            StockViewCoreData.OnRefreshCompanyData += this.OnRefreshCompanyData;
        }
        
        public DataTable FinancialData
        {
            // Nothing is cached, so each read fetches the table for the scrip selected at that
            // moment.
            get {return StockViewCoreData.Reference.GetFinancialView(StockViewCoreData.Reference.SelectedScripCode);   }
        }

        public void OnRefreshCompanyData()
        {
            try
            {
                var model = StockViewCoreData.Reference;
                // Other tabs get no notice, so a hidden view does not trigger a fetch.
                if (model.CurrentCompanyTab == eCompanyTab.Financials)
                    NotifyPropertyChanged(nameof(FinancialData));
            }
            catch (Exception tEx)
            {
                // Errors are logged and swallowed so they never reach the code raising the event.
                GeneralEvents.Reference.PublishLogMessage(this, tEx.ToString());
            }
        }

    }
}
