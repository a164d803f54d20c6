namespace Pelralix.TradeTiger.StockBoard
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Pelralix.TradeTiger.Global;

    // The market view tab's data that MarketViewVM (and with it UCMarketView) reads: the fields _stockRecoTypeList,
    // _marketViews, _scripdetails, CurrentCompanyTab and the event OnRefreshCompanyData, GetStockRecoTypes,
    // GetMarketView, GetCMP and GetScripDetails. GetCMP reads the scrip detail through GetScripDetails (the same look-up by scrip
    // code) and its last close as DayClose; GetMarketView writes the upside into MarketView.PotentialUpDown.
    public partial class StockViewCoreData
    {
        /// <summary>
        /// The stock reco type list
        /// </summary>
        private List<StockRecoTypeMapping> _stockRecoTypeList = new List<StockRecoTypeMapping>();

        /// <summary>
        /// The market views
        /// </summary>
        private MarketViews _marketViews = new MarketViews();

        /// <summary>
        /// The scripdetails
        /// </summary>
        private StockViewScripDetails _scripdetails = new StockViewScripDetails();

        /// <summary>
        /// The selected company tab
        /// </summary>
        internal eCompanyTab CurrentCompanyTab;

        /// <summary>
        /// Occurs when [on company view updation].
        /// </summary>
        public static event OnRefreshCompanyDataHandler OnRefreshCompanyData;

        internal List<StockRecoTypeMapping> GetStockRecoTypes()
        {
            // The live list is returned, not a copy, so callers see later refills and can change
            // it.
            return _stockRecoTypeList;
        }

        public IEnumerable<MarketView> GetMarketView()
        {
            try
            {
                IEnumerable<MarketView> marketView = this._marketViews.GetMarketViewByStock(this.SelectedScripCode);

                if (marketView != null)
                {
                    foreach (MarketView item in marketView)
                    {
                        float lcp = this.GetCMP(item.ScripCode);
                        if (lcp > 0)
                        {
                            // This is float arithmetic, so a zero lcp would give Infinity or NaN
                            // instead of throwing. The lcp > 0 guard skips scrips without a price.
                            // For example, a target of 110 against an lcp of 100 gives 10.
                            item.PotentialUpDown = ((item.Target - lcp) * 100) / lcp;
                        }
                    }
                }
                return marketView;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(StockViewConstants.IssueFrom_StockViewCoreData_GetMarketView, ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// This returns 0 both when the scrip has no detail row and when the lookup fails. Callers
        /// treat a price of 0 or less as "no price" and skip the upside maths.
        /// </summary>
        internal float GetCMP(int scripCode)
        {
            try
            {
                StockViewScripDetail scripDetail = this.GetScripDetails(scripCode);
                if (scripDetail != null)
                {
                    return (float)scripDetail.DayClose;
                }
                return 0f;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseExceptionEvent(StockViewConstants.IssueFrom_StockViewCoreData_GetCMP, ex.ToString());
                return 0f;
            }
        }

        public StockViewScripDetail GetScripDetails(int scripCode)
        {
            try
            {
            lock (this._scripdetails)
            {
                // ScripCode is stored as a string in _scripdetails, so the int is converted before comparing.
                return this._scripdetails.FirstOrDefault(s => s.ScripCode == scripCode.ToString());
            }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogMessage(null, ex.ToString());
            }

            return null;
        }
    }
}
