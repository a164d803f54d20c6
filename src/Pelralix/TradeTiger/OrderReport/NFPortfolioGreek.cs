/*
 * Collects the scrips of every row in the shared NF net position report whose net open position is
 * non-zero, and hands them to the OnAddInPortFolioGreeksWatch subscriber. Execute reads
 * PreRequestPop.oNFNetPostion.dtNFNetPostionReport, builds one MarketWatchItem per row with IID
 * set to Config.PortfolioGreeks, and keeps only the non-flat rows.
 */
namespace Pelralix.TradeTiger.OrderReport
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.ReportServices;
    using Pelralix.TradeTiger.Tools;

    public class NFPortfolioGreek : IExecute
    {
        // Events

        public Action<List<MarketWatchItem>> OnAddInPortFolioGreeksWatch;

        // Constructors

        public NFPortfolioGreek() { }

        // Public Properties

        public Global.ReportOptions rptCommand => Global.ReportOptions.NFPortfolioGreeks;

        // Public Methods

        public void Execute()
        {
            if (this.rptCommand != Global.ReportOptions.NFPortfolioGreeks) return;
            try
            {
                var lstItem = new List<MarketWatchItem>();
                var dt = PreRequestPop.oNFNetPostion.dtNFNetPostionReport as DataTable;
                TMClient.OnAddupdateMarketWatch(lstItem);
                foreach (DataRow dr in dt.Rows)
                {
                    // Each row has its own try, so a bad row is logged and skipped without
                    // dropping the rows already collected.
                    try
                    {
                        MarketWatchItem item = new MarketWatchItem();
                        item.Exchange = EnumConverter.GetExchange(Convert.ToInt32(dr[Config.Exchange]));
                        item.ProductType = EnumConverter.GetProductType(item.Exchange);
                        item.Token = Convert.ToInt32(dr[Config.Token]);
                        item.ScripDetail = DataBaseHelper.GetScripDetails(item.Exchange, item.Token);
                        item.IID = Config.PortfolioGreeks;
                        // The item is built and its scrip details are looked up before the zero
                        // check, so a row with a net of 0 is discarded after that work.
                        if (Convert.ToDecimal(dr[Config.NetOpenPostion]) != 0)
                            lstItem.Add(item);
                    }
                    catch (Exception ex)
                    {
                        Utilities.Util.LogError(GeneralEvents.Reference, Config.Portfoliowaschaginging, ex);
                    }
                }
                // The event is raised only when at least one item survived and a subscriber is
                // attached, so an all-flat report raises nothing.
                if (lstItem.Count > 0 && OnAddInPortFolioGreeksWatch != null)
                    OnAddInPortFolioGreeksWatch(lstItem);
            }
            catch (Exception ex)
            {
                Utilities.Util.LogError(GeneralEvents.Reference, Config.ErrorNFPortFolioGreek, ex);
            }
        }
    }
}
