using System;
using System.Collections.Generic;
using System.Windows;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.MarketDepth;


namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {

        #region mktADS   
        #endregion

        #region- MarketStatus -
        #endregion

        #region- MarketStatus -
        #endregion

        #region- NfMarketStatus-

        #endregion

        #region- UpdateGraphFeedData -

        #endregion

        #region- UpdateMarketHours-
        #endregion

        #region- UpdateScripNames-
        #endregion

        #region- UpdateMarketWatchFeedData -
        #endregion


        #region- UpdateMarketWatchCE1MList -
        #endregion

        #region- UpdateMarketWatchMSList -
        #endregion

        #region- UpdatePriceAlert -
        #endregion


        #region- UpdateAdvMarketWatch -
        #endregion

        #region- Update Multi-legdata -
        #endregion

        #region- DepthPrmAndOldScripResponse_1L -
        #endregion

        #region- DepthPrmAndOldScrip_Lms -
        #endregion

        #region- UpdatePcrData -

        #endregion

        #region- UpdateOiData -

        #endregion


        #region- Ads_Singnal -
        #endregion 


        #region- UpdatePriceFeed_1L -
        #endregion
        #region Mutual Funds Data

        #region- UpdateMFMarketWatchFeedData -
        #endregion

        #region- UpdateMFAdvMarketWatch -
        #endregion

        #region- UpdateOHLCVData -
        #endregion

        #endregion
    }
}
