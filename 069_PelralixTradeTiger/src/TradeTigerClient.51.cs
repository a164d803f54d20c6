#region using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Pelralix.TradeTiger.Order;
using System.Xml.Serialization;
using Pelralix.TradeTiger.TraderLibrary;
using System.Threading;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.DataModel;
using System.Windows.Threading;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.MFOrder;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Data;
using System.Reflection;
using System.ServiceModel;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.AddStgyScrip;
using Pelralix.TradeTiger.MarketWatch;


#endregion

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {







        public void SheruAmiSettingWindow_OnAddFromStgyMktwt(StgyMarketWatchItem e)
        {
        }





        #region Private Methods
        #endregion












    }
}
