/*
 * One company record keyed by scrip symbol; DelDeactActFlag returns the char whose code is the
 * flag byte.
 */
using System;

namespace Pelralix.TradeTiger.Global
{
    public class DFTCompanyMaster
    {
        public string ScripSymbol;
        public string CompanyName;
        public string AliasName;
        public byte flag;
        public char DelDeactActFlag
        { get { return Convert.ToChar(flag); } }
    }
}
