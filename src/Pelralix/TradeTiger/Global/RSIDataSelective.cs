/*
 * Serializable records holding an RSI value for a ScripName and PeriodName, along with change, old
 * and new values, close, token and band fields. RSData bundles these records both as a flat list
 * and as lists keyed by string. Equality and hashing depend only on ScripName, PeriodName, RSI and
 * PerChange.
 */
namespace Pelralix.TradeTiger.Global
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class RSIDataSelective
    {
        public RSIDataSelective() { }

        public decimal RSI { get; set; }
        public string ScripName { get; set; }
        public string PeriodName { get; set; }
        public double PerChange { get; set; }
        public decimal OldValue { get; set; }
        public decimal NewValue { get; set; }
        public string IndexCode { get; set; }
        public string ExchangeCode { get; set; }
        public decimal Close { get; set; }
        public int Token { get; set; }
        public int BBUpper { get; set; }
        public int BBLower { get; set; }

        public override bool Equals(Object other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;

            RSIDataSelective selective = other as RSIDataSelective;

            if (selective == null)
                return false;

            // Only these four fields decide equality, so two records that differ only in Close,
            // Token, OldValue or NewValue count as equal.
            if (this.ScripName == selective.ScripName && this.PeriodName == selective.PeriodName
                && this.RSI == selective.RSI && this.PerChange == selective.PerChange)
            {
                return true;
            }

            return false;
        }

        public override int GetHashCode()
        {
            // Null names hash as 0, so this never throws; XOR-ing the same four fields keeps equal
            // records at equal hash codes, as Equals requires.
            int hashProductID = ScripName == null ? 0 : ScripName.GetHashCode();
            int hashProductName = PeriodName == null ? 0 : PeriodName.GetHashCode();
            int hashProductPrice = this.RSI.GetHashCode();
            int hashProductQuatity = this.PerChange.GetHashCode();
            return hashProductID ^ hashProductName ^ hashProductPrice ^ hashProductQuatity;
        }
    }

    [Serializable]
    public class RSData
    {
        public RSData() { }
        public List<RSIDataSelective> RsiDataList { get; set; }
        public Dictionary<string, List<RSIDataSelective>> RsiSubDictionary { get; set; }
    }
}
