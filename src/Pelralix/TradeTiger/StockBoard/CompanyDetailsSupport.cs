using System.Collections.Generic;
using System.Data;
using Pelralix.TradeTiger.Global;

// The names the company details screen (UCCompanyDetails) and the data holder's financial view read; each hands on
// to the data holder's own members.
namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>The scrip names and details of the company details' search box.</summary>
    internal static class ScripNameList
    {
        /// <summary>The names of the data holder's stock view scrips.</summary>
        internal static List<string> SetScripNameList(StockViewCoreData holder)
        {
            return holder.GetScripName();
        }

        /// <summary>The data holder's details of the scrip named.</summary>
        internal static StockViewScripDetail GetScripDetailsFromName(StockViewCoreData holder, string scripName)
        {
            return holder.GetScripDetailsFromScipName(scripName);
        }

        /// <summary>The data holder's details of the scrip, kept for it from now on when it holds none yet.</summary>
        internal static StockViewScripDetail GetScripDetailsFromCode(StockViewCoreData holder, int scripCode)
        {
            return holder.GetScripDetails(scripCode) ?? holder.AddScripDetails(scripCode);
        }
    }

    /// <summary>The company details' trade and view data requests.</summary>
    internal static class LiveFeedsEvents
    {
        /// <summary>An order of the scrip on its side, at the price given, through the data holder's order placing.</summary>
        internal static void OnScripTickTakenForTrade(StockViewCoreData holder, PriceDetails priceDetails, decimal price, Constants.IgOrderType orderType, bool isSam)
        {
            priceDetails.MarketPrice = price;
            holder.PlaceOrder(priceDetails, priceDetails.BSType, orderType, isSam);
        }

        /// <summary>The selected scrip's view data of the tran code (a chart tab's), asked of the server by the data holder.</summary>
        internal static void OnGetObtainSellBuyRatioData(StockViewCoreData holder, Constants.TradeRequestTranCode transCode, string reqData)
        {
            holder.RequestSelectedScripData(transCode, reqData);
        }
    }

    /// <summary>The sources the company details name in their log lines.</summary>
    internal static class General
    {
        internal const string UI_REFERENCE = "UI";

        internal static class WORKSPACES
        {
            internal const string COMPANY_DETAILS_NAMESPACE = "CompanyDetails";
        }
    }

    /// <summary>The sources a scrip's details name by a character: the server's stock view details come from RTN.</summary>
    internal enum Sources
    {
        RTN = 'R'
    }

    /// <summary>The source the data holder names when a stock view export fails.</summary>
    internal static class ResourceConstants
    {
        internal const string RESOURCE_STOCKVIEWERR_TRANCODE = "RESOURCE_STOCKVIEWERR_TRANCODE";
    }

    /// <summary>The table the financial view is built in.</summary>
    internal static class DataDealer
    {
        /// <summary>An empty financial view table.</summary>
        internal static DataTable CreateFinView()
        {
            return new DataTable("FinancialView");
        }
    }
}
