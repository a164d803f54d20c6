/*
 * Adds to the client class a private method that takes an exchange, a token, a name and an index
 * name as strings; its body is empty, so a call reads none of them and changes no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FeedStructures;
using Constants = Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.Subcription;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.XltOption;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Any argument values, including null or empty strings, are accepted without checks and
        /// have no effect.
        /// </summary>
        private void UpdateSectorWindow(string exchange, string token, string name, string indexName)
        {
        }

    }
}
