/*
 * Adds to the partial CashReportWindow a public method whose body holds no statements, so calling
 * it leaves the window's focus and state unchanged.
 */
namespace Pelralix.TradeTiger.OrderReport
{
    using DevExpress.Data.Filtering;
    using DevExpress.Xpf.Grid;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.ReportServices;
    using Pelralix.TradeTiger.OrderServices;
    using Pelralix.TradeTiger.TS.Equity;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;
    using Keys = System.Windows.Forms.Keys;

    public partial class CashReportWindow : UserControl, IComponentConnector
    {



        /// <summary>
        /// With an empty body this needs no preconditions, so callers may invoke it at any point
        /// and in any order.
        /// </summary>
        public void SetOrderGridInitialFocus()
        {
        }


    }
}
