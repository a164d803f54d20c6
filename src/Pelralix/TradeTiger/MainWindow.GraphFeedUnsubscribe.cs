using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls.Primitives;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.UserSettings;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        /// <summary>
        ///     Unsubscribe the live price feed for a instrument whose graph is closed.  
        /// </summary>
        /// <param name="graphKey"></param>
        public void CheckFeedUnSubscriptionOnGraph(GraphKey graphKey)
        {
            bool unsubscribe = true;
            // A chart for the same instrument is still open only if both Token and Segment match.
            // The same token in another segment does not keep the feed alive.
            foreach (GraphContainer gContainer in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection.Values)
            {
                if (gContainer.GKey.Token == graphKey.Token)
                {
                    if (gContainer.GKey.Segment == graphKey.Segment)
                    {
                        unsubscribe = false;
                        break;
                    }
                }

            }
            // The feed is removed only when no remaining graph uses this token and segment. The
            // item is built from just those two fields, because they are all RemoveToken is given
            // to identify the subscription here.
            if (unsubscribe)
            {
                MarketWatchItem mwi = new MarketWatchItem();
                mwi.Token = graphKey.Token;
                mwi.Segment = graphKey.Segment;
                // The result of RemoveToken is not used, so a failed removal goes unnoticed by the
                // caller.
                bool result = TradeTigerController.Instance.RemoveToken(mwi, false, Constants.TTModules.GraphModule);
            }
        }
    }
}
