using StringTable = global::TradeTiger.StringTable;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
                
















    }
}
