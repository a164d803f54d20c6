using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>A fundamental view (recommendation) of a scrip, with the market data shown beside it.</summary>
    [Serializable]
    public class FundamentalView : Notifier
    {
        public FundamentalView()
        {
        }

        /// <summary>Reads a pipe-separated record: model id, scrip code, scrip name, reco price, target, stop loss, view, rating, potential, init date, version.</summary>
        public FundamentalView(string[] sData)
        {
            this.ModelId = Utility.ToInteger(sData[0]);
            this.FundamentalViewId = this.ModelId;
            this.ScripCode = Utility.ToInteger(sData[1]);
            this.ScripName = sData[2];
            this.RecoPrice = Convert.ToSingle(sData[3]);
            this.Target = sData[4];
            this.Stoploss = Convert.ToSingle(sData[5]);
            this.FundView = sData[6];
            this.Rating = sData[7];
            this.PotentialUpDown = sData[8];
            this.InitDate = Convert.ToDateTime(sData[9]);
            this.FundVersion = Convert.ToInt64(sData[10]);
            this.IsActive = 1;
        }

        public int ModelId { get; set; }
        public long FundamentalViewId { get; set; }
        public int ScripCode { get; set; }
        public string ScripName { get; set; }
        public float RecoPrice { get; set; }
        public string Target { get; set; }
        public float Stoploss { get; set; }
        public string FundView { get; set; }
        public string Rating { get; set; }
        public string PotentialUpDown { get; set; }
        public DateTime InitDate { get; set; }
        public long FundVersion { get; set; }
        public byte IsActive { get; set; }
        public int Status { get; set; }
        public long Token { get; set; }
        public string Exchange { get; set; }
        public decimal OpenPrice { get; set; }
        public string LastPrice { get; set; }
        public string MarketStatus { get; set; }
        public decimal ChangePrice { get; set; }
        public string High { get; set; }
        public string Low { get; set; }
        public long Volume { get; set; }
        public string YearHigh { get; set; }
        public string YearLow { get; set; }
        public long TimeStamp { get; set; }
        public int AlertCount { get; set; }
        /// <summary>The scrip's previous close ("Subscribe" when the view's tier shows none), its sub-sector and the change shown.</summary>
        public string CloseprevDay { get; set; }
        public string Subsector { get; set; }
        public string PercentagechangeOne { get; set; }
    }

    /// <summary>The fundamental views of all scrips.</summary>
    [Serializable]
    public class FundamentalViews : List<FundamentalView>
    {
        public FundamentalView BasicDetails(int scripCode)
        {
            return this.FirstOrDefault(e => e.ScripCode == scripCode && e.IsActive == 1);
        }

        public IEnumerable<FundamentalView> GetFundamentalViews(int scripCode)
        {
            return this.Where(e => e.ScripCode == scripCode && e.IsActive == 1);
        }
    }

    /// <summary>The technical views of all scrips.</summary>
    [Serializable]
    public class TechnicalViews : List<TechnicalView>
    {
        public IEnumerable<TechnicalView> GetTechnicalViews(int scripCode)
        {
            return this.Where(e => e.ScripCode == scripCode && e.IsActive == 1);
        }
    }

    /// <summary>A technical view as the dashboard lists it.</summary>
    [Serializable]
    public class TechShortView : TechnicalView
    {
    }
}
