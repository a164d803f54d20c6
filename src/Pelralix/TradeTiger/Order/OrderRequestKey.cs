/*
 * Identifies an order request by side, exchange, product type, scrip name and customer ID, so it
 * can serve as a key in hashed collections. Equals compares the three enum fields exactly and the
 * two strings without regard to case, with null treated as an empty string. GetHashCode applies
 * the same null rule to both strings. ReqID is carried along but plays no part in Equals or
 * GetHashCode, so two requests that differ only in ReqID are equal keys.
 */
using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Order
{
    internal class OrderRequestKey
    {
        #region Fields

        private BuySellType _buySell;
        private Exchange _exchange;
        private ProductType _productType;
        private string _scripName;
        private string _customerId;
        /// <summary>
        /// Not part of equality or the hash code.
        /// </summary>
        private string _reqId;

        #endregion

        #region Properties

        public BuySellType BuySell
        {
            get { return _buySell; }
            set { _buySell = value; }
        }

        public Exchange Exchange
        {
            get { return _exchange; }
            set { _exchange = value; }
        }

        public ProductType ProductType
        {
            get { return _productType; }
            set { _productType = value; }
        }

        public string ScripName
        {
            get { return _scripName; }
            set { _scripName = value; }
        }

        public string CustomerID
        {
            get { return _customerId; }
            set { _customerId = value; }
        }

        public string ReqID
        {
            get { return _reqId; }
            set { _reqId = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Any exception is logged and reported as "not equal".
        /// </summary>
        public override bool Equals(object obj)
        {
            try
            {
                if (obj == null)
                {
                    return false;
                }
                var other = obj as OrderRequestKey;
                if (other == null)
                {
                    return false;
                }
                // The enum fields are checked first because they are cheap and reject most
                // mismatches.
                if (BuySell != other.BuySell || Exchange != other.Exchange || ProductType != other.ProductType)
                {
                    return false;
                }
                // Null becomes "", so a null and an empty scrip name match, and "Abc" matches
                // "ABC".
                string scripName = ScripName == null ? "" : ScripName.ToLower();
                string otherScripName = other.ScripName != null ? other.ScripName.ToLower() : "";
                if (scripName != otherScripName)
                {
                    return false;
                }
                // The same null and case rule applies to the customer ID, so "c1" equals "C1".
                string customerId = CustomerID == null ? "" : CustomerID.ToUpper();
                string otherCustomerId = other.CustomerID != null ? other.CustomerID.ToUpper() : "";
                return customerId == otherCustomerId;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteIntoLog(ex, "OrderRequestKey : Equals");
                return false;
            }
        }

        /// <summary>
        /// Must agree with Equals: case is folded with ToUpper for both strings, and null hashes the
        /// same as "".
        /// </summary>
        public override int GetHashCode()
        {
            // XOR of the enum values; values 1, 2 and 3 give 1^2^3 = 0. Swapping values between
            // fields gives the same hash, which is allowed because equal hashes need not mean
            // equal keys.
            int hash = (int)BuySell ^ (int)Exchange ^ (int)ProductType;
            int customerHash = (CustomerID ?? "").ToUpper().GetHashCode();
            return hash ^ customerHash ^ (ScripName ?? "").ToUpper().GetHashCode();
        }

        #endregion
    }
}
