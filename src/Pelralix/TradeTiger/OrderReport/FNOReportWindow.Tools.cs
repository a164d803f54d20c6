namespace Pelralix.TradeTiger.OrderReport {
	using System;
	using System.Data;
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Input;
	using System.Windows.Controls;
	using System.Windows.Documents;
	using DevExpress.Data.Filtering;
	using DevExpress.Xpf;
	using DevExpress.Xpf.Core;
	using DevExpress.Xpf.Grid;
	using DevExpress.Xpf.Bars;
	using DevExpress.Xpf.Printing;
	using Pelralix.TradeTiger.Tools;
	using Pelralix.TradeTiger.Global;
	using Pelralix.TradeTiger.DataModel;
	using Pelralix.TradeTiger.ReportServices;
	using Pelralix.TradeTiger.TS.Equity;
	using Pelralix.TradeTiger.TS.Commodity;
	using Pelralix.TradeTiger.OrderServices;

	public partial class FNOReportWindow : UserControl {
		private ReportsName xBasicReportType;
		public ReportsName ReportType {
			get { return xBasicReportType; }
			private set {
				xBasicReportType = value;
			}
		}
	}
}
