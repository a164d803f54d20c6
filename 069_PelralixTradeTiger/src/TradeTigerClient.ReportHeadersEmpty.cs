using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
	public sealed partial class TradeTigerClient
	{















	}
}
