/*
 * Holds an exchange's short and long name, with value equality over both strings so instances can
 * be compared or used as hash keys.
 */
namespace Pelralix.TradeTiger.BulkOrder
{
    /// <summary>
    /// Short and long name of an exchange
    /// </summary>
    public class ExchangeName
    {
        private string exchShortName;
        private string exchLongName;

        public string ExchShortName
        {
            get
            {
                return this.exchShortName;
            }
            set
            {
                this.exchShortName = value;
            }
        }

        public string ExchLongName
        {
            get
            {
                return exchLongName;
            }
            set
            {
                exchLongName = value;
            }
        }

        public override bool Equals(object other)
        {
            if (other == null)
            {
                return false;
            }

            ExchangeName exchangeName = other as ExchangeName;
            if (exchangeName == null)
            {
                return false;
            }

            // Both names must match exactly; the non-short-circuit & evaluates both comparisons
            // either way.
            if ((this.ExchShortName == exchangeName.ExchShortName) & (this.ExchLongName == exchangeName.ExchLongName))
            {
                return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            // A null or empty name adds 0, so names that differ only by null versus empty share a
            // hash but are not equal; XOR also gives swapped short and long names the same hash.
            return (string.IsNullOrEmpty(this.ExchShortName) ? 0 : this.ExchShortName.GetHashCode())
                ^ (string.IsNullOrEmpty(this.ExchLongName) ? 0 : this.ExchLongName.GetHashCode());
        }
    }
}
