/*
 * Serializable data holders for strategy subscriptions: status and product master records filled
 * through their constructors, and a per-strategy subscription that gathers scrip details and
 * subscribed contracts for one asset on one exchange. StrategyStatusMaster values can be set only
 * by its constructor, while ProductMaster properties stay writable afterwards. SubscribeScripName
 * creates its own ScripDetail list, and callers fill it through AddScripDetail.
 */
using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.StrategyRepository
{
    [Serializable]
    public class StrategyStatusMaster
    {
        public StrategyStatusMaster(int statusID, string statusName, string statusCode)
        {
            this.StatusID = statusID;
            this.StatusName = statusName;
            this.StatusCode = statusCode;
        }
        public string StatusName { get; private set; }
        public int StatusID { get; private set; }
        public string StatusCode { get; private set; }

    }
    [Serializable]
    public class ProductMaster
    {
        public ProductMaster(int productID, string productName, string displayName, string channelCode, int moduleID, int version)
        {
           this.ProductID = productID;
           this.ProductName = productName;
           this.DisplayName = displayName;
           this.ChannelCode = channelCode;
           this.ModuleID = moduleID;
           // The version argument is stored as ProductVersion.
           this.ProductVersion = version;

        }

        public int ProductID { get; set; }
        public string ProductName { get; set; }
        public string DisplayName { get; set; }
        public string ChannelCode { get; set; }
        public int ModuleID { get; set; }
        public int ProductVersion { get; set; }
    }
    [Serializable]
    public class SubscribeScripName
    {

        public SubscribeScripName()
        {
            // ScripDetail has a private setter, so the list created here is the one callers read
            // and add to through AddScripDetail.
            this.ScripDetail = new List<SubscribeScrip>();
        }
        public int ProductID { get; set; }

        public int StrategyID { get; set; }

        public int SubscribeScripVersion { get; set; }

        public List<SubscribeScrip> ScripDetail { get; private set; }

        public int AssetId { get; set; }
        public int ExchangeId { get; set; }

        /// <summary>
        /// The contracts subscribed for the asset on the exchange.
        /// </summary>
        public List<SubscribeProduct> lstProduct = new List<SubscribeProduct>();
        public void AddScripDetail(SubscribeScrip scrScrip)
        {
            try
            {
                // A null item is accepted by List.Add. Any exception is passed to the system error
                // event rather than rethrown, so the caller never sees a failure from this method.
                this.ScripDetail.Add(scrScrip);
            }
            catch (Exception e)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.InvokeSystemErrorEvent("Strategy repositoty SUBSCRIPE SCRIP Error", e);
            }

        }

    }
    /// <summary>
    /// One subscribed contract of an asset.
    /// </summary>
    [Serializable]
    public class SubscribeProduct
    {
        public int ProductId { get; set; }
        public string ContractSeries { get; set; }
        public int ContractYear { get; set; }
        /// <summary>
        /// The month is held as a full DateTime, while the year is also kept separately in
        /// ContractYear.
        /// </summary>
        public DateTime ContractMonth { get; set; }
    }
}
