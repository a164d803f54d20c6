using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.UserSettings;
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {















    }
}
