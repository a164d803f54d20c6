using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.SheruAmibroker
{
    /// <summary>
    /// One AmiBroker strategy as StrategyMaster.xml stores it (see CAmiStgyHolder). Fields, not
    /// properties: the holder passes several of them by ref to its formatting helpers.
    /// </summary>
    [Serializable]
    public class CAmiStrategyMaster
    {
        public int customerid;
        public string customer;
        public long StgyMasterId;
        public string StgyName;
        public int Token;
        public string ScripName;
        public string AmiSymName;
        public string Exchange;
        public string ExchangeShortName;
        public int LotSize;
        public int Depth;
        public int OrderQuantity;
        public int MaxQuantity;
        public Constants.OrderTradeType BSIndicator;
        public Constants.OrderTradeType BSIndicatorLast;
        public int ExistingQty;
        public int BlockedQty;
        public int BlockedSqOffQty;
        public int PendingQty;
        public int PendingQtyNew;
        public decimal AvgPrice;
        public decimal OrderTol;
        public string AmiBrokerModel;
        public AmiBrokerConstants.StrategyType StrategyType;
        public AmiBrokerConstants.TradeType TradeType;
        public string ExecutionType;
        public bool TakeNewOrderOnSquareoff;
        public bool isNewOrderAllowed;
        public bool isSqOffAllowed;
        public bool isStoplossAllowed;
        public int NewOrderby;
        public decimal NewOrdervalue;
        public string Sqoffby;
        public decimal SqOffValue;
        public string Stoplossby;
        public decimal StoplossValue;
        public decimal PL;
        public decimal M2M;
        public bool isActive;
        public int Nooftries;
        public string Remarks;
        public bool IsRMSRejection;
        public bool IsStoplossHit;
        public bool IsIntraday;
        public string IntraUpDate;
    }
}
