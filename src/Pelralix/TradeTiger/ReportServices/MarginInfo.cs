/*
 * Compound key made of a scrip name, a customer ID and an equity group ID, with value equality
 * over those three strings. Two instances are equal only when all three strings match exactly, and
 * null matches only null.
 */
namespace Pelralix.TradeTiger.ReportServices
{
    public class MarginInfo
    {
        private string scripName;
        private string custID;
        private string eqGroupId;

        public MarginInfo()
        {            
        }

        public string ScripName
        {
            get
            {
                return scripName;
            }
            set
            {
                scripName = value;
            }
        }
        public string CustID
        {
            get
            {
                return custID;
            }
            set
            {
                custID = value;
            }
        }
        public string EqGroupId
        {
            get
            {
                return eqGroupId;
            }
            set
            {
                eqGroupId = value;
            }
        }

        /// <summary>
        /// XORs the three string hashes, counting null or empty as 0, so equal instances always
        /// hash alike. Swapping the same values between fields gives the same hash, and Equals then
        /// tells the two apart.
        /// </summary>
        public override int GetHashCode()
        {
            int hashScripName = string.IsNullOrEmpty(EqGroupId) ? 0 : EqGroupId.GetHashCode();
            int hashCustID = string.IsNullOrEmpty(CustID) ? 0 : CustID.GetHashCode();
            int hashTxnType = string.IsNullOrEmpty(ScripName) ? 0 : ScripName.GetHashCode();
            return hashScripName ^ hashCustID ^ hashTxnType;
        }

        public override bool Equals(object oth)
        {
            if (oth == null)
                return false;

            // The as cast also accepts subclasses of MarginInfo and turns any other type into a
            // false result.
            var temp = oth as MarginInfo;
            if (temp == null)
                return false;

            return EqGroupId == temp.EqGroupId &&
                   CustID == temp.CustID &&
                   ScripName == temp.ScripName;
        }
    }
}
