using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TS.Commodity;
using Pelralix.TradeTiger.TS.Derivatives;
using Pelralix.TradeTiger.TS.Equity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

namespace Pelralix.TradeTiger.Order
{
    public partial class OrderControl
    {
        public void LoadScripList(string exchange, Dictionary<string, string> dicScrip)
        {
            this.CreateDateMapping(exchange, dicScrip);
        }
    }
}
