using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.AdvanceAndComplex
{
    /// <summary>
    /// Lookup key for a per-stock margin request. ReqID is not part of equality or the hash, so two
    /// requests that differ only by ReqID are treated as the same key.
    /// </summary>
    internal class SpecificStockParams : System.IEquatable<SpecificStockParams>
    {
		public Pelralix.TradeTiger.Global.BuySellType BuySell
		{
			get => _buySell;
            set => _buySell = value;
        }

        private Pelralix.TradeTiger.Global.BuySellType _buySell;
        private Pelralix.TradeTiger.Global.Exchange _exchange;
        public Pelralix.TradeTiger.Global.Exchange Exchange
        {
			get => _exchange;
            set => _exchange = value;
        }

		public Pelralix.TradeTiger.Global.ProductType ProductType
        {
			get => _productType;
            set => _productType = value;
        }

		public string ScripName
        {
			get => _scripName;
            set => _scripName = value;
        }

		public string CustomerID
        {
			get => _customerId;
            set => _customerId = value;
        }

		public string ReqID
        {
			get => _reqId;
            set => _reqId = value;
        }

		private Pelralix.TradeTiger.Global.ProductType _productType;
        private string _scripName;

        private string _customerId;
        private string _reqId;

        #region IEquatable<SpecificStockParams> Members

        /// <summary>
        /// Scrip name and customer ID compare case-insensitively, and null equals empty. For
        /// example, "abc" matches "ABC", and null matches "".
        /// </summary>
        public bool Equals(SpecificStockParams other)
        {
            try
            {
                if (other == null) return (false);
                return ((this.BuySell == other.BuySell) &&
                        (this.Exchange == other.Exchange) &&
                        (this.ProductType == other.ProductType) &&
                        ((this.ScripName == null ? "" :
                            this.ScripName.ToUpperInvariant()) ==
                            (other.ScripName == null ? "" :
                            other.ScripName.ToUpperInvariant())) &&
                        ((this.CustomerID == null ? "" :
                            this.CustomerID.ToUpperInvariant()) ==
                            (other.CustomerID == null ? "" :
                            other.CustomerID.ToUpperInvariant())));
            }
            catch (System.Exception exp)
            {
                // Any failure during comparison is logged and reported as not equal, so callers
                // never see an exception from here.
                Pelralix.TradeTiger.Logger.Logger.LogException(
                    Pelralix.TradeTiger.Global.GeneralEvents.Reference,
                    exp, StringDecryptor.Get(24208));
                return (false);
            }
        }

        public override int GetHashCode()
        {
            // XORs the same fields Equals uses, upper-cased the same way, so keys that compare
            // equal always hash equal. A null string contributes 0.
            return ((int)BuySell ^ (int)Exchange ^
                (int)ProductType ^
                (this.ScripName == null ? 0 :
                    this.ScripName.ToUpperInvariant().GetHashCode()) ^
                (this.CustomerID == null ? 0 :
                    this.CustomerID.ToUpperInvariant().GetHashCode()));
        }

        #endregion
    }
}
