using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer
    {
		private string axw; // ScripName
		private WinFormChartConstant.ChartType axv; // ChartType
		private bool azd; // IsTickAvg
		private bool aze; // IsPrevClose
		private bool azf; // IsPrevLow
		private bool azg; // IsPrevOpen
		private bool azh; // IsPrevHigh

		/// <summary>
		/// The setter recomputes the tick average at once. Assigning the same value still triggers
		/// the update.
		/// </summary>
		public bool IsTickAvg
		{
			get { return azd; }
			set
			{
				azd = value;
				UpdateTickAverage();
			}
		}

		/// <summary>
		/// The setter redraws the previous-close marker immediately.
		/// </summary>
		public bool IsPrevClose
		{
			get { return aze; }
			set
			{
				aze = value;
				UpdatePrevClose();
			}
		}

		public bool IsPrevLow
		{
			get { return azf; }
			set { azf = value; }
		}

		public bool IsPrevOpen
		{
			get { return azg; }
			set { azg = value; }
		}

		public bool IsPrevHigh
		{
			get { return azh; }
			set { azh = value; }
		}

		public WinFormChartConstant.ChartType ChartType
		{
			get { return axv; }
			set { axv = value; }
		}

		public string ScripName
		{
			get { return axw; }
			set { axw = value; }
		}
    }
}
