using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.AdvanceAndComplex
{
    /// <summary>
    /// Lookup key for a per-stock portfolio analysis request. Only Exchange, ScripName and
    /// CustomerID take part in equality; ProductType and ReqID are ignored.
    /// </summary>
    internal class SpecificStockPortAnalysisParams : System.IEquatable<SpecificStockPortAnalysisParams>
    {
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

		private Pelralix.TradeTiger.Global.Exchange _exchange;
		private Pelralix.TradeTiger.Global.ProductType _productType;
		private string _scripName;

        private string _customerId;
        private string _reqId;

        #region IEquatable<SpecificStockPortAnalysisParams> Members

        public bool Equals(SpecificStockPortAnalysisParams other)
        {
            try
            {
                if (other == null) return (false);
                // Names compare case-insensitively and null equals empty, mirroring
                // SpecificStockParams without the side and product fields.
                return ((this.Exchange == other.Exchange) &&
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
                // A failure is logged and treated as not equal.
                Pelralix.TradeTiger.Logger.Logger.LogException(
                    Pelralix.TradeTiger.Global.GeneralEvents.Reference,
                    exp, StringDecryptor.Get(24249));
                return (false);
            }
        }

        public override int GetHashCode()
        {
            // Hashes exactly the fields Equals compares, so equal keys share a hash. Adding
            // ProductType to only one of the two methods would break dictionary lookups.
            return ((int)Exchange ^
                (this.ScripName == null ? 0 :
                    this.ScripName.ToUpperInvariant().GetHashCode()) ^
                (this.CustomerID == null ? 0 :
                    this.CustomerID.ToUpperInvariant().GetHashCode()));
        }

        #endregion
    }
}
