using System;
using System.ComponentModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderServices
{
    /// <summary>
    /// Full order contract combining customer, detail and tracking data; INotifyPropertyChanged
    /// lets bound Windows Forms controls refresh when a field changes.
    /// </summary>
    public partial interface IOrder: ICustomer, IOrderDetail, ITracking, INotifyPropertyChanged, ICloneable
    {
        //Margin    
        IMargin RiskMargin { get; set; }

        // Read and set by the plan panel (UCPlan): whether a plan change recalculates risk and
        // reward, the plan's risk-reward figures, and the deposit percent it writes back.
        bool AutoCalculate { get; }
        IRiskRewardObject RiskRewardObject { get; }
        decimal CurrentDepositPercent { get; set; }

        //Control
        bool IsPlanExists { get; }
        /// <summary>
        /// Two plan members exist: Plan of type IgnitePlan and IgPlan of type IPlan.
        /// </summary>
        IgnitePlan Plan { get; set; }

        //Scrip Info
        IScripInfo ScripInfo { get; set; }
        IPlan IgPlan { get; set; }

        string ScripName { get; set; }
        /// <summary>
        /// Name variants beside ScripName; SetScripName and GetScripName work on these names.
        /// </summary>
        string ScripNameNF { get; set; }
        string ScripNameBF { get; set; }
        Exchange Exchange { get; set; }
        string SegmentName { get; set; }
        string DisplaySegmentName { get; set; }

        //TradeInfo
        BuySellType BuySell { get; set; }
        OrderType OrderType { get; set; }
        int Quantity { get; set; }
        int DisclosedQty { get; set; }
        decimal OrderPrice { get; set; }
        decimal TriggerPrice { get; set; }
        ProductType ProductType { get; set; }
        bool IsSAM { get; set; }
        // Set by the Ignite order rights (OrderTypeRights) when an order is built from a call.
        bool ValidatePriceFlage { get; set; }
        decimal ProfitOrder { get; set; }
        bool IsProfitOrder { get; set; }
        string ERMode { get; set; }
        string PortfolioName { get; set; }

        OrderValidity Validity { get; set; }
        /// <summary>
        /// Held as a string; it is only relevant when Validity is good-till-date.
        /// </summary>
        string GTDDate { get; set; }

        /// <summary>
        /// Read-only; implementers are free to derive these from other order fields.
        /// </summary>
        AdvOrderType AdvOrderType { get; }
        OrderPriceType OrderPriceType { get; }

        string GetScripCode();
        string GetScripName();

        void SetScripName(string scrpName);
        OrderTradeType GetOrderTradeType();
        ProductCode ProductID { get; set; }
        string ProductSubCode { get; set; }
        string EDISRefNo { get; set; }
        /// <summary>
        /// The terminal (CTCL) id and the platform the order factories stamp on each order.
        /// </summary>
        string CTCLID { get; set; }
        string OriginalPlatform { get; set; }
        /// <summary>
        /// The strategy modules read these when an order's status comes back: the note they wrote on
        /// the order, its scrip code, its order type (as the transaction type) and its status.
        /// </summary>
        string OrderNote { get; set; }
        string ScripCode { get; }
        OrderType TransactionType { get; }
        OrderCurrentStatus SKOrderStatus { get; }
    }
}
