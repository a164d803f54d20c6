using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Holds ScripData, Used In TT- Chart Component
    /// </summary>
    [Serializable]
    public class ScripData 
    {
        string exchange;
        string scripCode;
        public ScripData() { }
        public ScripData(string exchange, string scripCode)
        {
            this.Exchange = exchange;
            this.ScripCode = scripCode;
        }

        public string Exchange
        {
            get { return exchange; }
            set
            {
                // Assignment is skipped when the value is unchanged. sExchange is separate and is
                // never updated from this property.
                if (exchange != value)
                {
                    exchange = value;
                }
            }
        }

        public string sExchange
        {
            get;
            set;
        }

        public string ScripCode
        {
            get { return scripCode; }
            set
            {
                // AssignDetail runs only when the code actually changes, so setting the same code
                // again does nothing further.
                if (scripCode != value)
                {
                    scripCode = value;
                    AssignDetail();
                }
            }
           
        }
        public string ScripName
        {
            get;set;
        }
        void AssignDetail()
        {
        }

        public override bool Equals(object oth)
        {
            try
            {
                if (oth == null)
                {
                    return false;
                }
                ScripData oScripData = oth as ScripData;
                if (oScripData == null)
                {
                    return false;
                }
                // When exchanges match and the other code is non-null, codes compare after
                // trimming, so "ABC " equals "ABC". Otherwise the raw codes are compared.
                if (this.Exchange == oScripData.Exchange && oScripData.ScripCode != null)
                {
                    return this.ScripCode.Trim() == oScripData.ScripCode.Trim();
                }
                return this.ScripCode == oScripData.ScripCode;
            }
            catch (Exception Ex)
            {
                // Any exception, such as a null code on this side, is logged and treated as not
                // equal.
                TTTrace.Write(GeneralEvents.Reference, this, Ex.Message);
            }
            return false;
        }
        public override int GetHashCode()
        {
            int hashId = this.Exchange.GetHashCode();
            // Combines the exchange hash with the trimmed code hash, or 0 for a null or empty
            // code. Trimming makes codes that differ only in outer spaces hash alike.
            return hashId ^ (string.IsNullOrEmpty(ScripCode) ? 0 : ScripCode.Trim().GetHashCode());

        }
    }
}
