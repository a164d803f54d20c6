using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {

        /// <summary>
        /// Joins scrip codes, each followed by the first character of RecordDelimiter, including
        /// the last one. With codes "11" and "22" and delimiter d, the result is "11d22d". An empty
        /// list gives an empty string, and a null list is caught and returns null.
        /// </summary>
        private string GetScripList(List<string> lstScripCode)
        {
            System.Text.StringBuilder request = new System.Text.StringBuilder();
            try
            {
                foreach (string item in lstScripCode)
                {
                    // Only RecordDelimiter[0] is used, so a multi-character delimiter contributes
                    // just its first character.
                    request = request.Append(item).Append(Constants.RecordDelimiter[0]);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error("GetScripList", ex);
                return null;
            }
            return request.ToString();
        }

        /// <summary>
        /// Builds the scrip list shown by the ticker for one segment, keyed by scrip code. CASH
        /// merges NC and BC, FUTURE merges NF, BF and RN, and COMMODITY merges MX and NX. Any other
        /// segment returns an empty dictionary.
        /// </summary>
        public Dictionary<string, TickerData> GetMarketWatchScripInTicker(Constants.Segement segment)
        {
            // Each call creates a new dictionary, so the Clear calls below never find entries.
            Dictionary<string, TickerData> tickerScrip = new Dictionary<string, TickerData>();
            try
            {
                switch (segment)
                {
                    case Constants.Segement.CASH:
                        // ToList takes a snapshot, so the set can change during the loop without
                        // breaking the enumeration.
                        List<string> lstNCScrip = NCExchange.ScripInMarketWatch.Keys.ToList();
                        if (tickerScrip.Count > 0)
                        {
                            tickerScrip.Clear();
                        }
                        if (lstNCScrip.Count > 0)
                        {
                            lstNCScrip.ForEach(delegate (string scripCode)
                            {
                                TickerData _tickerData = ValueprovidersDS68.GetTickerData(scripCode);
                                // Dictionary.Add throws on a duplicate key. If the same scrip code
                                // is watched on two merged exchanges, the loop stops there. The
                                // caller then gets only the entries added before the duplicate,
                                // and the exception is logged.
                                tickerScrip.Add(scripCode, _tickerData);
                            });
                        }
                        List<string> lstBCScrip = BCExchange.ScripInMarketWatch.Keys.ToList();
                        if (lstBCScrip.Count > 0)
                        {
                            lstBCScrip.ForEach(delegate (string scripCode)
                            {
                                TickerData _tickerData = ValueprovidersDS68.GetTickerData(scripCode);
                                tickerScrip.Add(scripCode, _tickerData);
                            });
                        }
                        break;
                    case Constants.Segement.FUTURE:
                        List<string> lstNFScrip = NFExchange.ScripInMarketWatch.Keys.ToList();

                        if (tickerScrip.Count > 0)
                        {
                            tickerScrip.Clear();
                        }
                        if (lstNFScrip.Count > 0)
                        {
                            lstNFScrip.ForEach(delegate (string scripCode)
                            {
                                TickerData _tickerData = ValueprovidersDS68.GetTickerData(scripCode);
                                tickerScrip.Add(scripCode, _tickerData);
                            });
                        }
                        List<string> lstBFScrip = BFExchange.ScripInMarketWatch.Keys.ToList();
                        if (lstBFScrip.Count > 0)
                        {
                            lstBFScrip.ForEach(delegate (string scripCode)
                            {
                                TickerData _tickerData = ValueprovidersDS68.GetTickerData(scripCode);
                                tickerScrip.Add(scripCode, _tickerData);
                            });
                        }
                        List<string> lstRNScrip = RNExchange.ScripInMarketWatch.Keys.ToList();
                        if (lstRNScrip.Count > 0)
                        {
                            lstRNScrip.ForEach(delegate (string scripCode)
                            {
                                TickerData _tickerData = ValueprovidersDS68.GetTickerData(scripCode);
                                tickerScrip.Add(scripCode, _tickerData);
                            });
                        }
                        break;
                    case Constants.Segement.COMMODITY:
                        List<string> lstMXScrip = MXExchange.ScripInMarketWatch.Keys.ToList();

                        if (tickerScrip.Count > 0)
                        {
                            tickerScrip.Clear();
                        }
                        if (lstMXScrip.Count > 0)
                        {
                            lstMXScrip.ForEach(delegate (string scripCode)
                            {
                                TickerData _tickerData = ValueprovidersDS68.GetTickerData(scripCode);
                                tickerScrip.Add(scripCode, _tickerData);
                            });
                        }
                        List<string> lstNXScrip = NXExchange.ScripInMarketWatch.Keys.ToList();
                        if (lstNXScrip.Count > 0)
                        {
                            lstNXScrip.ForEach(delegate (string scripCode)
                            {
                                TickerData _tickerData = ValueprovidersDS68.GetTickerData(scripCode);
                                tickerScrip.Add(scripCode, _tickerData);
                            });
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error("GetMarketWatchScripInTicker" + ex.StackTrace + ex.Message);
            }

            // On failure this still returns whatever was added before the exception, never null.
            return tickerScrip;
        }
    }
}
