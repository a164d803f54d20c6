/*
 * Adds to the partial FeedServerExchanges class a method that accepts a list of NewsDataStore
 * entries and takes no action on them.
 */
using FeedStructures;
using Constants = Pelralix.TradeTiger.Global.Constants;

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.UserSettings;

using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading;
using System.Windows.Threading;
using System;

using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.SpanCalculator;


namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        /// <summary>
        /// Returns at once without reading, changing or keeping the passed list, so calling it has
        /// no effect on class state.
        /// </summary>
        void NXExchange_OnHeckylDataUpdated(List<NewsDataStore> obj_HeckylCount)
        {

        }
    }
}
