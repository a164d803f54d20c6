/*
 * Escapes text before it is placed inside a single-quoted literal of a filter expression, so
 * apostrophes in the value cannot end the literal early.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.ReportServices;

namespace Pelralix.TradeTiger.OrderReport
{
    #region Cash Report Window
    /// <summary>
    /// Represents the cash report window
    /// </summary>
    public partial class CashReportWindow : UserControl
    {
        #region Initializing


        #endregion

        #region Auto Configuration for Filter and Cash Report Window
        #endregion

        /// <summary>
        /// Doubles each single quote, so O'Brien becomes O''Brien, which the quoted literal reads
        /// back as O'Brien.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            // A null input is returned as null, not turned into an empty string or an exception.
            return value == null ? null : value.Replace("'", "''");
        }







    }
    #endregion
}
