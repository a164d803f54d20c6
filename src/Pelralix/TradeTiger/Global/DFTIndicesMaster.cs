/*
 * One index record; here ScripCode is an int, and DelDeactActFlag is the char whose code is the
 * flag byte.
 */
using System;

namespace Pelralix.TradeTiger.Global
{
    public class DFTIndicesMaster
    {
        public int ScripCode;
        public string ScripSymbol;
        public string ScripName;
        public string GroupName;
        public byte flag;
        public char DelDeactActFlag
        { get { return Convert.ToChar(flag); } }
    }
}
