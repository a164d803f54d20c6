/// <summary>
///PortFolioGreeksWatchControl class is used to fetching values from the
///source file and dispplay corresponding values in the Argument to the Greek UI.
/// </summary>

#region USING DIRECTIVES

using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.Common;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Threading;
using Pelralix.TradeTiger.AdvanceOptionChain;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Charts;

#endregion USING DIRECTIVES

namespace Pelralix.TradeTiger.PortFolioGreeksWatch
{
    /// <summary>
    /// Interaction logic for PortFolioGreeksWatchControl.xaml
    /// </summary>
    public partial class PortFolioGreeksWatchControl : UserControl
    {
        /// <summary>
        /// Rebuilds the underlying list from the manual trade portfolio, maps tokens to their
        /// reports, shows the latest trade time and raises OnGetScripFeed with the instruments to subscribe.
        /// </summary>
        private void UpdateUndlying()
        {
            try
            {
                dl = UserPositionManualTrade.Instance.Portfolio();

                // Convert.ToDateTime(null) gives DateTime.MinValue, which serves as "no trade
                // seen" for the latest trade time found below.
                DateTime dateTimeFilter = Convert.ToDateTime(null,Util.GetConvertDateInfo());
                
                List<MarketWatchItem> itemscash = new List<MarketWatchItem>();
                List<MarketWatchItem> itemscurrency = new List<MarketWatchItem>();

                foreach (ManualTradeReport report in dl.Values)
                {
                    #region Collecting details per report in MarketWatchItem List.
                    IEnumerable<MarketWatchItem> item = null;
                    // Holds at most 10 parts; a symbol with more than 10 non-empty space-separated
                    // parts throws IndexOutOfRange and the whole update ends in the catch.
                    string[] split = new string[10];
                    int i = 0;

                    foreach (string _split in report.Symbol.Split(' '))
                    {
                        if (!string.IsNullOrEmpty(_split.Trim()))
                        {
                            split[i] = _split.Trim(); i++;
                        }
                    }
                    if (report.ExchangeName == Constants.CFO)
                    {
                        // Futures are matched by name alone, so every contract with that name
                        // matches and only the first one found is used.
                        if (report.OptionType == Constants.C_XX || report.OptionType == Constants.Future)
                        {
                            item = nfScripMaster.Values.Where((script) => script.Name.ToUpper().Equals(report.Symbol.ToUpper())).Select((script) => new MarketWatchItem
                            {
                                Token = script.Token,
                                KSymbol = script.KompanyName,
                                KexType = Constants.C_FO,
                                Expiry = script.Expiry,
                                OptionType = script.OptionType,                                
                                StrikePrice = Convert.ToDecimal(script.StrikePrice),
                                Name = script.Name,
                                LTP = Convert.ToDecimal(script.LTP),
                                FutLTP = Convert.ToDecimal(script.FUTLTP),
                                GainerLoserVal = Convert.ToDecimal(script.GainerLoser),
                                BidIV = Convert.ToDecimal(script.BidIV),
                                IV = Convert.ToDecimal(script.IV)

                            });

                        }
                        else
                        {
                            // Options are matched on name, an option type containing the report's
                            // type, and the strike truncated to an integer; a strike with a
                            // fractional part may match no script.
                            item = nfScripMaster.Values.Where((script) => script.Name.ToUpper().Equals(report.Symbol.ToUpper()) &&
                            script.OptionType.ToUpper().Contains(report.OptionType) &&
                            script.StrikePrice == Convert.ToInt32(report.StrikePrice)).Select((script) =>
                           new MarketWatchItem
                           {
                               Token = script.Token,
                               KSymbol = script.KompanyName,
                               KexType = Constants.C_FO,
                               Expiry = script.Expiry,
                               OptionType = script.OptionType,
                               StrikePrice = Convert.ToDecimal(script.StrikePrice),
                               Name = script.Name,
                               LTP = Convert.ToDecimal(script.LTP),
                               FutLTP = Convert.ToDecimal(script.FUTLTP),
                               GainerLoserVal = Convert.ToDecimal(script.GainerLoser),
                               BidIV = Convert.ToDecimal(script.BidIV),
                               IV = Convert.ToDecimal(script.IV)

                           });
                        }

                        // The query runs lazily, and FirstOrDefault re-runs it on each call; the
                        // master must not change between these calls or the items may differ.
                        if (item.FirstOrDefault() != null)
                        {
                            itemscash.Add(item.FirstOrDefault());
                        }
                    }
                    else
                    {
                        // Currency futures compare names case-sensitively, unlike the other
                        // branches.
                        if (report.OptionType == Constants.FUTCUR)
                        {
                            item = rnScripMaster.Values.Where((script) => script.Name.Equals(report.Symbol) &&
                            script.ExchangeInstrumentType.Equals(Constants.C_FO)).Select((script) => new MarketWatchItem
                            {
                                Token = script.Token,
                                KSymbol = script.KompanyName,
                                KexType = Constants.C_FO,
                                Expiry = script.Expiry,
                                OptionType = script.OptionType,
                                StrikePrice = Convert.ToDecimal(script.StrikePrice),
                                Name = script.Name,
                                LTP = Convert.ToDecimal(script.LTP),
                                FutLTP = Convert.ToDecimal(script.FUTLTP),
                                GainerLoserVal = Convert.ToDecimal(script.GainerLoser),
                                BidIV = Convert.ToDecimal(script.BidIV),
                                IV = Convert.ToDecimal(script.IV)

                            });
                        }
                        else
                        {
                            item = rnScripMaster.Values.Where((script) => script.Name.ToUpper().Equals(report.Symbol.ToUpper()) &&
                            script.OptionType.Contains(report.OptionType) &&
                            Convert.ToInt32(script.StrikePrice) == Convert.ToInt32(report.StrikePrice) &&
                            script.ExchangeInstrumentType.Equals(Constants.CO)).Select((script) => new
                           MarketWatchItem
                           {
                               Token = script.Token,
                               KSymbol = script.KompanyName,
                               KexType = Constants.C_FO,
                               Expiry = script.Expiry,
                               OptionType = script.OptionType,
                               StrikePrice = Convert.ToDecimal(script.StrikePrice),
                               Name = script.Name,
                               LTP = Convert.ToDecimal(script.LTP),
                               FutLTP = Convert.ToDecimal(script.FUTLTP),
                               GainerLoserVal = Convert.ToDecimal(script.GainerLoser),
                               BidIV = Convert.ToDecimal(script.BidIV),
                               IV = Convert.ToDecimal(script.IV)
                           });
                        }

                        if (item.FirstOrDefault() != null)
                        {
                            itemscurrency.Add(item.FirstOrDefault());
                        }
                    }
                    if (item.FirstOrDefault() != null)
                    {
                        // The first report seen for a token wins; later reports for the same token
                        // do not replace it in dm.
                        if (!dm.ContainsKey(Convert.ToInt32(item.FirstOrDefault().Token)))
                        {
                            dm.Add(Convert.ToInt32(item.FirstOrDefault().Token), report);
                        }
                    }
                    #endregion

                    // Keeps the latest manual trade time across all reports for the label.
                    if (DateTime.Compare(report.ManualTradeDate, dateTimeFilter) > 0)
                    {
                        dateTimeFilter = report.ManualTradeDate;
                    }
                };

                // The label is left unchanged when no report had a time later than MinValue.
                if (DateTime.Compare(dateTimeFilter, Convert.ToDateTime(null, Util.GetConvertDateInfo())) != 0)
                {
                    //update the labels only when its not default value
                    if (Thread.CurrentThread == Dispatcher.Thread)
                    {
                        fw.Text = dateTimeFilter.ToString("dd/MM/yyyy" + " " + "HH':'mm':'ss");
                    }
                    else
                    {
                        Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                        {
                            fw.Text = dateTimeFilter.ToString("dd/MM/yyyy" + " " + "HH':'mm':'ss");
                        }));
                    }
                }

                if (OnGetScripFeed != null)
                {                    
                    // Cash and currency lists are raised as separate events, and only when
                    // non-empty, so subscribers never get an empty list.
                    if (itemscash.Count() > 0)
                    {
                        OnGetScripFeed(this, itemscash);
                    }
                    if (itemscurrency.Count() > 0)
                    {
                        OnGetScripFeed(this, itemscurrency);
                    }
                }
            }
            catch (InvalidCastException ex)
            {
                // Any failure leaves the partly filled dm as it is and raises no OnGetScripFeed event for this
                // call.
                CLogger.LogError("UpdateUndlying()  DataFeed ", ex);
            }
            catch (Exception ex)
            {
                CLogger.LogError("UpdateUndlying()  DataFeed ", ex);
            }
        }
    }
}
