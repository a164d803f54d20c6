/*
 * COM-visible contract for a news record: scrip code and name, company, exchange, and the
 * publication date as both text and DateTime, plus a version and flags for parse state and the
 * last packet. ParseData turns a string array into a list of such records.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// ComVisible(true) exposes this interface to COM clients.
    /// </summary>
    [ComVisibleAttribute(true)]
    public interface NewsDataStore
    {
        #region Properties

        Constants.HeckylConditionCode ConditionCode { get; set; }
        String ExchangeShort { get; set; }
        Boolean IsLastPacket { get; set; }
        Boolean IsParsed { get; set; }
        String ScripCode { get; set; }
        String ScripName { get; set; }
        String CompanyName { get; set; }
        String PubDate { get; set; }
        /// <summary>
        /// PubDate and PubDateT are separate members, so nothing in the contract keeps the text and
        /// the DateTime in step.
        /// </summary>
        DateTime PubDateT { get; set;}
        long Version { get; set; }

        #endregion Properties

        #region Methods

        List<NewsDataStore> ParseData(String[] data);

        #endregion Methods
    }
}
