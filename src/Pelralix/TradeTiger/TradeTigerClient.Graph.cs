using System;
using System.Windows;
using System.Windows.Input;
using Pelralix.TradeTiger.Ignite;

using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.DFT;
using Pelralix.TradeTiger.Global.Subcription;
using Pelralix.TradeTiger.UserSettings;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Threading;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
    }
}
