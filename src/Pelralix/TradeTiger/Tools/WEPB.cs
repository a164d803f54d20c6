using System;
using System.Collections.Generic;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Tools
{
    /// <summary>
    /// One search entry: keyword, alias, parameter and the module it belongs to.
    /// </summary>
    public class SearchKeyWord
    {
        string keyword;
        string aliasName;
        string param;
        SSConstants.SS_Modules moduleName;

        public string Keyword
        {
            get { return keyword; }
            set { keyword = value; }
        }
        public string AliasName
        {
            get { return aliasName; }
            set { aliasName = value; }
        }
        public string Param
        {
            get { return param; }
            set { param = value; }
        }

        public SSConstants.SS_Modules ModuleName
        {
            get { return moduleName; }
            set { moduleName = value; }
        }

        /// <summary>
        /// Joins the fields with "!!@@~~"; Keyword "buy", AliasName "order", Param "x" gives
        /// "buy!!@@~~order!!@@~~x". A null field appends nothing.
        /// </summary>
        public override string ToString()
        {

            StringBuilder sb = new StringBuilder();
            sb.Append(Keyword); sb.Append("!!@@~~");
            sb.Append(AliasName); sb.Append("!!@@~~");
            sb.Append(Param);
            return sb.ToString();

        }

    }

    /// <summary>
    /// Keywords match after trimming and uppercasing; AliasName, Param and ModuleName are ignored.
    /// </summary>
    public class SeacrhComparer : IEqualityComparer<SearchKeyWord>
    {
        /// <summary>
        /// Compares two search keywords whether or not those are equals
        /// </summary>
        /// <param name="x">First search keyword</param>
        /// <param name="y">Second search keyword</param> 
        /// <returns></returns> 
        public bool Equals(SearchKeyWord x, SearchKeyWord y)
        {
            // A null item never equals anything, not even another null.
            if (x == null || y == null) return false;

            //Compares the trimmed keywords ignoring case
            if (x.Keyword.Trim().ToUpper() == y.Keyword.Trim().ToUpper()) return true;

            return false;
        }

        /// <summary>
        /// Returns the hash Code of a given object
        /// </summary>
        /// <param name="obj">Search keyword object</param>
        /// <returns>Return object's hashcode</returns>
        public int GetHashCode(SearchKeyWord obj)
        {
            // Must normalise exactly as Equals so equal items hash alike; a null item or Keyword
            // throws.
            return obj.Keyword.Trim().ToUpper().GetHashCode();
        }
    }
}
