using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.BulkOrder
{
    /// <summary>
    /// The composer's look-ups into the scrip masters the program keeps (MarketData), by the
    /// composer's master names (UIConstants.NSECashScrip, NSEDerScrip, BSECashScrip, BSEDerScrip,
    /// MCXCommScrip, NCDEXCommScrip, NSECurrencyScrip, BSECurrencyScrip).
    /// </summary>
    internal static class ScripMasterDS
    {
        /// <summary>
        /// The master kept under a composer master name, keyed by scrip code; null for a name
        /// the composer does not use.
        /// </summary>
        internal static IDictionary GetScripMaster(string masterName)
        {
            switch (masterName)
            {
                case UIConstants.NSECashScrip: return MarketData.NCScripmaster;
                case UIConstants.NSEDerScrip: return MarketData.NFScripmaster;
                case UIConstants.BSECashScrip: return MarketData.BCScripmaster;
                case UIConstants.BSEDerScrip: return MarketData.BFScripmaster;
                case UIConstants.MCXCommScrip: return MarketData.MXScripmaster;
                case UIConstants.NCDEXCommScrip: return MarketData.NXScripmaster;
                case UIConstants.NSECurrencyScrip: return MarketData.NRScripmaster;
                case UIConstants.BSECurrencyScrip: return MarketData.RMScripmaster;
            }
            return null;
        }

        /// <summary>The scrips of a master, or none for an unknown name.</summary>
        internal static IEnumerable<ScripMaster> GetScrips(string masterName)
        {
            IDictionary master = GetScripMaster(masterName);
            return master == null ? Enumerable.Empty<ScripMaster>() : master.Values.OfType<ScripMaster>();
        }

        /// <summary>
        /// The scrip code of the master's scrip whose company name is the instrument; empty when
        /// none is.
        /// </summary>
        internal static string GetExchangeCode(string masterName, string instrument)
        {
            ScripMaster scrip = GetScrips(masterName).FirstOrDefault(s => s.CompanyName == instrument);
            return scrip == null ? string.Empty : scrip.ScripCode;
        }

        /// <summary>The master's scrip of an exchange (scrip) code, or null.</summary>
        internal static ScripMaster GetScripMasterCompanyRow(string masterName, string exchangeCode)
        {
            IDictionary master = GetScripMaster(masterName);
            if (master == null || string.IsNullOrEmpty(exchangeCode) || !master.Contains(exchangeCode))
            {
                return null;
            }
            return master[exchangeCode] as ScripMaster;
        }
    }
}
