using A;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.IgniteScanner
{
	// Two closures of ScannerConditionDetWnd of another version: nothing creates, calls or names them (DSR matches a
	// watch item against an index code, ESR two watch items), and they read the obfuscated accessors QTS and TYR, which the
	// program does not have.
	public partial class ScannerConditionDetWnd : UserControl
	{
		private sealed class DSR
		{
			public IndexCode mz;
			public DSR()
			{
			}
			internal bool A(MarketWatchItem e)
			{
				return GVR.A(QTS.A(e), PTS.A(this.mz));
			}
		}
		private sealed class ESR
		{
			public MarketWatchItem na;
			public ESR()
			{
			}
			internal bool A(MarketWatchItem e)
			{
				return IVR.A(TYR.A(e), TYR.A(this.na));
			}
		}
	}
}
