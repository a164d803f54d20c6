using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Threading;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {





    }
}
