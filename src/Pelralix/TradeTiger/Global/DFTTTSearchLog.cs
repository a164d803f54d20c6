/*
 * Holds one search log entry; the three-argument constructor also adds a search id and the current
 * login id from global state.
 */
using Pelralix.TradeTiger.Global;
using System;

namespace Pelralix.TradeTiger.Global
{
    public class DFTTTSearchLogRequest
    {
        public string searchid;
        public string loginid;
        public string category;
        public string keyword;
        public string expresult;
        public DFTTTSearchLogRequest()
        {

        }
        /// <summary>
        /// A failure reading the search id or login id is logged, not thrown, and leaves every
        /// field from that point on null.
        /// </summary>
        public DFTTTSearchLogRequest(string category, string keyword,string expresult)
        {
            try
            {
                this.searchid = EmsCommon.GetSearchId();
                this.loginid = UserInfo.LoginID;
                this.category = category;
                this.keyword = keyword;
                this.expresult = expresult;
            }
            catch(Exception ex)
            {
                Logger.Logger.Log(GeneralEvents.Reference, this, ex);
            }
        }
    }
}
