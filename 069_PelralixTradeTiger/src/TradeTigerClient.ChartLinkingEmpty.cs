using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Research;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;

namespace Pelralix.TradeTiger
{
public sealed partial class TradeTigerClient
{
}
}
