using System;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.XltOption;
using Pelralix.TradeTiger.TradeHunter;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        #region OPENGRAPH_FROM



        #endregion OPENGRAPH_FROM
    }
}
