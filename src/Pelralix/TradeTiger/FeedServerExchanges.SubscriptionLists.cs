/*
 * Checks whether particular feed-scrip subscription lists have reached the feed limit, and starts
 * a partial refresh of the exchange scrip masters. Each of the three checks reads one list on the
 * shared TradeTigerClient instance and compares its count against Constants.MaxFeedScrip. When the
 * list is full, it shows a warning on the UI thread, posts the same text to the message board and
 * returns true; otherwise it returns false. These checks only report and warn: none of them
 * changes a list.
 */
namespace Pelralix.TradeTiger
{
    #region Using

    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Threading;


    using FeedStructures;
    using Constants = Pelralix.TradeTiger.Global.Constants;


    using Pelralix.TradeTiger.AdvanceOptionChain;
    using Pelralix.TradeTiger.AdvancedMarketSummary;
    using Pelralix.TradeTiger.Chart;
    using Pelralix.TradeTiger.CustomMessageBox;
    using Pelralix.TradeTiger.Downloader;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Ignite;
    using Pelralix.TradeTiger.IgniteScanner;
    using System.Resources;
    using System.Windows;
    using System.Windows.Threading;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.GraphSettings;
    using Pelralix.TradeTiger.MFMarketWatch;

    using Pelralix.TradeTiger.MFOrder;
    using Pelralix.TradeTiger.OptionCalculator;
    using Pelralix.TradeTiger.Order;
    using Pelralix.TradeTiger.OrderServices;

    using Pelralix.TradeTiger.OptionChain;

    using Pelralix.TradeTiger.Research;
    using Pelralix.TradeTiger.Tools;
    using Pelralix.TradeTiger.TraderLibrary;
    using Pelralix.TradeTiger.RelativeStrength;
    using Pelralix.TradeTiger.SheruAmibroker;
    using Pelralix.TradeTiger.SpanCalculator;
    using System.Windows.Controls;
    using Pelralix.TradeTiger.AdminReport;
    using Pelralix.TradeTiger.UserSettings;

    using System.Windows.Documents;
    using System.Windows.Controls.Primitives;
    using System.ServiceModel;

    using NetFramework = System.Net;
    using Pelralix.TradeTiger.MarketWatch;
    using Pelralix.TradeTiger.StockBoard;
    using Pelralix.TradeTiger.BulkOrder;
    using Pelralix.TradeTiger.Ticker;

    #endregion

    public partial class FeedServerExchanges
    {
        #region Public Methods

        #endregion

        #region Methods

        /// <summary>
        /// Returns true only when the strategy market watch list is already full. The ref argument
        /// is passed through untouched, so callers see the same value afterwards.
        /// </summary>
        private static bool AddScriptsToScannerScripSubscriptionList(ref int completeSubscriptionList)
        {
            try
            {
                // The test is "greater than or equal", so a list at exactly the limit counts as
                // full. With a limit of 50, a count of 50 returns true and a count of 49 returns
                // false.
                if (TradeTigerClient.Reference.StgyMarketWatchScripSubscriptionList.Count >= Constants.MaxFeedScrip)
                {
                    // The message box must be created on the dispatcher thread, since this method
                    // may run on a worker thread. Invoke waits for the delegate to return before
                    // the message-board line is written.
                    MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate()
                    {
                        CustomMessageBox.CustomMessageBox.Show(Pelralix.TradeTiger.Ignite.Properties.Resources.STR_CTE_16100, ApplicationConstants.APPLICATION_NAME, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    });
                    // The message-board entry repeats the box's resource text under the Ignite
                    // prefix, so the warning stays visible after the box is dismissed.
                    Tools.Utility.LogToMessageBoard(TechnicalTigerMain.GetInstance().MessageBoard, ApplicationConstants.PREFIX_IGNITE_MSG, Pelralix.TradeTiger.Ignite.Properties.Resources.STR_CTE_16100);
                    return true;
                }
                return false;
            }
            catch
                (Exception exception)
            {
                // Any exception is only logged. Control then falls to the final return false, so a
                // failed check reads to callers as "not full".
                Logs.WriteLogLine(exception.ToString());
            }
            return false;
        }
        /// <summary>
        /// Follows the same steps as the strategy check, against the portfolio Greeks watch list:
        /// warn and return true at or above the limit, false otherwise or on error.
        /// </summary>
        private static bool AddScriptsToPortFolioGreeksWatchScripSubscriptionList(ref int completeSubscriptionList)
        {
            try
            {
                // This list is a separate collection, so it is measured against MaxFeedScrip on
                // its own count; entries in the other lists are not added in.
                if (TradeTigerClient.Reference.PortFolioGreeksWatchScripSubscriptionList.Count >= Constants.MaxFeedScrip)
                {
                    MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate()
                    {
                        CustomMessageBox.CustomMessageBox.Show(Pelralix.TradeTiger.Ignite.Properties.Resources.STR_CTE_16100, ApplicationConstants.APPLICATION_NAME, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    });
                    Tools.Utility.LogToMessageBoard(TechnicalTigerMain.GetInstance().MessageBoard, ApplicationConstants.PREFIX_IGNITE_MSG, Pelralix.TradeTiger.Ignite.Properties.Resources.STR_CTE_16100);
                    return true;
                }
                return false;
            }
            catch
                (Exception exception)
            {
                Logs.WriteLogLine(exception.ToString());
            }
            return false;
        }
        /// <summary>
        /// Follows the same steps again for the advanced option chain list, with the same resource
        /// message and the same result on error.
        /// </summary>
        private static bool AddScriptsToAdvanceOptionChainScripSubscriptionList(ref int completeSubscriptionList)
        {
            try
            {
                // A count one below MaxFeedScrip still returns false, which leaves room for one
                // more scrip.
                if (TradeTigerClient.Reference.AdvOptionChainScripSubscriptionList.Count >= Constants.MaxFeedScrip)
                {
                    MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate()
                    {
                        CustomMessageBox.CustomMessageBox.Show(Pelralix.TradeTiger.Ignite.Properties.Resources.STR_CTE_16100, ApplicationConstants.APPLICATION_NAME, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    });
                    Tools.Utility.LogToMessageBoard(TechnicalTigerMain.GetInstance().MessageBoard, ApplicationConstants.PREFIX_IGNITE_MSG, Pelralix.TradeTiger.Ignite.Properties.Resources.STR_CTE_16100);
                    return true;
                }
                return false;
            }
            catch
                (Exception exception)
            {
                Logs.WriteLogLine(exception.ToString());
            }
            return false;
        }

        /// <summary>
        /// The argument is ignored, so the method can serve as a button command callback whatever
        /// parameter the command sends.
        /// </summary>
        private void PartialRefreshMasterOnRefreshButtonClick(object obj)
        {
            // Passes both exchanges' scrip master dictionaries in a single call, with the NF
            // dictionary first and the NC dictionary second.
            FeedServerExchangeHelper.RefreshExchange(NFExchange.DicScripMaster, NCExchange.DicScripMaster);
        }
        #endregion
    }
}
