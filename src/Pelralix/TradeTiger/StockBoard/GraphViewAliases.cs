using System.Linq;

// The members the stock board's chart canvas (ChartCanvas) and the data holder's graph getters read of these view
// classes under other names, written as the members that hold them.
namespace Pelralix.TradeTiger.StockBoard
{
    public partial class TechnicalViewGraph
    {
        /// <summary>The scrip of the view (the data holder's graph getters match it as NameID).</summary>
        public int ScripCode { get; set; }
        public int NameID { get { return ScripCode; } set { ScripCode = value; } }

        /// <summary>The view's entry: its price when it was made.</summary>
        public float Entry { get { return InitPrice; } }

        /// <summary>The view's target: its first target.</summary>
        public float Target { get { return TargetOne; } }

        /// <summary>The view's stop loss: its reversal level.</summary>
        public float StopLoss { get { return Reversal; } }

        /// <summary>The view's kind (its trend: 1 and 4 buy, 2 and 3 sell).</summary>
        public int TechViewType { get { return TrendId; } }

        /// <summary>When the view was made, in ticks (the newest view of a day wins).</summary>
        public long Ticks { get { return InitDate.Ticks; } }
    }

    public partial class FundamentalViewGraph
    {
        /// <summary>The scrip of the view (the data holder's graph getters match it as NameID).</summary>
        public int NameID { get; set; }

        /// <summary>When the view was made, in ticks.</summary>
        public long Ticks { get { return InitDate.Ticks; } }

        /// <summary>The view's value: its recommended price.</summary>
        public float FmtalValue { get { return RecoPrice; } }

        /// <summary>The view's value as text: its target.</summary>
        public string StrFmtalValue { get { return Target; } }

        /// <summary>The view's importance: its rating.</summary>
        public string BNPData { get { return Rating; } }
    }

    public partial class IndexView
    {
        /// <summary>The index's name.</summary>
        public string Symbol { get { return IndexName; } }

        /// <summary>The index view's buy level: its first target.</summary>
        public float BuyLevel { get { return TargetOne; } }

        /// <summary>The index view's sell level: its second target.</summary>
        public float SellLevel { get { return TargetTwo; } }

        /// <summary>The index view's reversal level.</summary>
        public float RcbLevel { get { return Reversal; } }
    }

    public partial class StockViewScripMaster
    {
        /// <summary>Whether a scrip of the name is listed.</summary>
        public bool ContainsScripName(string scripName)
        {
            return this.Any(e => e.ScripName == scripName);
        }
    }
}
