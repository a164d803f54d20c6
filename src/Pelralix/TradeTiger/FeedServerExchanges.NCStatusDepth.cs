using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Threading;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TraderLibrary;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        private void NCExchange_OnExchangeStatus(object sender, Constants.ExCode exCode, string message)
        {
            // In this mode the exchange status is neither marshalled nor shown.
            if (Constants.AppID == Constants.AppIDs.AdvisorialOn) return;

            // Feed events arrive on a non-UI thread; WPF controls may only be touched on the
            // dispatcher thread, so the update is queued there and this call returns at once.
            if (MainWindow.mainWindow.Dispatcher.CheckAccess() == false)
            {
                DispatcherOperation objDispatcherOperation = MainWindow.mainWindow.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                {
                    // The status control is checked again inside the queued work because it may be
                    // closed between queuing and running.
                    if (MainWindow.Reference.UcExchangeStatus != null)
                    {
                        MainWindow.mainWindow.UpdateExchangeStatus(exCode, message);
                    }
                }));
                // Without this return the update would also run on the feed thread, touching the
                // UI from the wrong thread.
                return;
            }
            try
            {
                if (MainWindow.Reference.UcExchangeStatus != null)
                {
                    MainWindow.mainWindow.UpdateExchangeStatus(exCode, message);
                }
            }
            catch (StackOverflowException sov)
            {
                TTLogger.Instance.FatalError("Stack Overflow generated" + "\r\n" + sov.Source + "\r\n" + sov.StackTrace);
            }
            catch (Exception ex)
            {
                TTLogger.Instance.FatalError("Exception:" + ex.Source + "\r\n" + ex.StackTrace);
            }
        }

        private void NCExchange_OnMarketDepth(object sender, MarketDepthVO obj)
        {
            try
            {
                // The key joins the exchange code and the token, so the same token on two
                // exchanges maps to two separate depth windows.
                string strToken = obj.strExchage + obj.nToken;
                if (MainWindow.mainWindow.Dispatcher.CheckAccess() == false)
                {
                    DispatcherOperation objDispatcherOperation = MainWindow.mainWindow.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        // Only screens that still have a depth window open for this key are
                        // filled; a key that is no longer present is ignored.
                        if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketDepthCollection.ContainsKey(strToken))
                        {
                            GetMarketDepthControl(obj.strExchage, obj.nToken, strToken).FillData(obj);
                        }
                        // The strategy depth lookup is keyed by token alone, not by exchange plus
                        // token as the depth windows are.
                        if (MainWindow.Reference.DicStraggySubscribedMarketDepthToken.ContainsKey(obj.nToken))
                        {
                            DicStgyMarketDepthCollection[obj.nToken].FillData(obj);
                        }
                    }));
                }
                else
                {
                    try
                    {
                        if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketDepthCollection.ContainsKey(strToken))
                        {
                            GetMarketDepthControl(obj.strExchage, obj.nToken, strToken).FillData(obj);
                        }
                        if (MainWindow.Reference.DicStraggySubscribedMarketDepthToken.ContainsKey(obj.nToken))
                        {
                            DicStgyMarketDepthCollection[obj.nToken].FillData(obj);
                        }
                    }

                    catch (StackOverflowException sov)
                    {
                        TTLogger.Instance.FatalError("Stack Overflow generated" + "\r\n" + sov.Source + "\r\n" + sov.StackTrace);
                    }

                    catch (Exception ex)
                    {
                        TTLogger.Instance.FatalError("Exception:" + ex.Source + "\r\n" + ex.StackTrace);
                    }
                }
                try
                {
                    // A graph is filled only when both its token and its exchange segment match,
                    // since a token alone is not unique across segments.
                    foreach (var kvp in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection)
                    {
                        if (kvp.Value.ScripDetails.nToken == obj.nToken)
                        {
                            if (kvp.Value.ScripDetails.ExchangeSegment == obj.strExchage)
                            {
                                kvp.Value.FillData(obj);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    TTLogger.Instance.Error(ex);
                }
                Global.SpanFile.uCSpanCalculator.FillData(obj);
                Global.OptionCalculator.UcOptionCalculatorCTRL.FillData(obj);
            }
            catch (Exception ex)
            {
                TTLogger.Instance.FatalError("NCExchange_OnMarketDepth:" + "\r\n" + ex.Source + ex.StackTrace);
            }
        }
    }
}
