using System;

namespace Pelralix.TradeTiger.StockBoard
{
    /// <summary>A customer's holding of a scrip.</summary>
    [Serializable]
    public class CustomerHolding
    {
        public int ScripCode { get; set; }
        public double Margin { get; set; }
    }

    /// <summary>The holding summary of a scrip.</summary>
    [Serializable]
    public class ScripHolding
    {
        public int ScripCode { get; set; }
        public string Source { get; set; }
        public string TickerSymbol { get; set; }
        public string Alert { get; set; }
        public double InProfitLossPrice { get; set; }
        public double OutProfitLossPrice { get; set; }
        public int InPendingPositions { get; set; }
        public int OutPendingPositions { get; set; }
    }

    /// <summary>A scrip holding summary as the server sends it in JSON.</summary>
    public class JasonScripHolding
    {
        public int ScripCode { get; set; }
        public double InProfitLossPrice { get; set; }
        public double OutProfitLossPrice { get; set; }
        public int InPendingPositions { get; set; }
        public int OutPendingPositions { get; set; }
    }

    /// <summary>A customer holding as the server sends it in JSON; status carries the customer id.</summary>
    public class JasonCustHolding
    {
        public string status { get; set; }
    }

    /// <summary>The count of net positions of a scrip.</summary>
    public class NetPositionCount
    {
        public int ScripCode { get; set; }
        public int Count { get; set; }
    }

    /// <summary>The stock board layout saved with a workspace: the scrip and the tab shown.</summary>
    [Serializable]
    public class SaveStockViewLayout
    {
        public int ScripCode { get; set; }
        public string Option { get; set; }
        public eCompanyTab eTabSelected { get; set; }
    }

    /// <summary>A pending net position request: session id and scrip name; equal when both match.</summary>
    public class PWM
    {
        public object Key { get; set; }
        public string Value { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as PWM;
            return other != null && Equals(Key, other.Key) && Value == other.Value;
        }

        public override int GetHashCode()
        {
            return (Key == null ? 0 : Key.GetHashCode()) ^ (Value == null ? 0 : Value.GetHashCode());
        }
    }
}
