using System;

namespace Pelralix.TradeTiger.StrategyRepository
{
    /// <summary>
    /// A trade kind of the trade master feed.
    /// </summary>
    [Serializable]
    public class TradeMaster
    {
        public TradeMaster(int tradeID, string tradeName)
        {
            TradeID = tradeID;
            TradeName = tradeName;
        }

        public int TradeID { get; private set; }
        public string TradeName { get; private set; }
    }

    /// <summary>
    /// An exchange an asset trades on, from the strategy exchange map feed.
    /// </summary>
    [Serializable]
    public class AssetExchangeDetail
    {
        public AssetExchangeDetail(int exchangeID, string exchangeShortName, string exchangeLong, int assetID, string assetName, bool isActive)
        {
            ExchangeID = exchangeID;
            ExchangeShortName = exchangeShortName;
            ExchangeLong = exchangeLong;
            AssetID = assetID;
            AssetName = assetName;
            IsActive = isActive;
        }

        public int ExchangeID { get; private set; }
        public string ExchangeShortName { get; private set; }
        public string ExchangeLong { get; private set; }
        public int AssetID { get; private set; }
        public string AssetName { get; private set; }
        public bool IsActive { get; private set; }
    }

    /// <summary>
    /// An asset (segment) by id and name.
    /// </summary>
    [Serializable]
    public class Asset
    {
        public Asset(int assetID, string name)
        {
            AssetID = assetID;
            Name = name;
        }

        public int AssetID { get; private set; }
        public string Name { get; private set; }
    }
}
