using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.TradeTigerLayer;

namespace Pelralix.TradeTiger
{
    //Abstraction of all Services exposed to the client
    public sealed partial class TradeTigerClient 
    {
        #region View Methods




        #endregion
    }
}
