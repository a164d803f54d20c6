/*
 * Holds one header's settings as plain properties with no logic. The two-argument constructor
 * fills only HeaderName and IsShowInPeer, leaving DisplayOrder and HeaderType at 0, AliasName null
 * and IsActive false.
 */
using System;
namespace Pelralix.TradeTiger.StockBoard
{
    [Serializable]
    public class FinancialViewHeaders
    {
        public FinancialViewHeaders() { }
        public FinancialViewHeaders(string headerName,bool isShowInPeer)
        {
            HeaderName = headerName;
            IsShowInPeer = isShowInPeer;
        }
        public string HeaderName { get; set; }
        public bool IsShowInPeer { get; set; }
        public byte DisplayOrder { get; set; }
        public string AliasName { get; set; }
        public byte HeaderType { get; set; }
        public bool IsActive { get; set; }
    }
}
