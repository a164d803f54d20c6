/*
 * Adds a nested delegate type to the partial CashReportWindow user control; its handlers take no
 * arguments and return nothing, so subscribers learn only that the call happened.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using Constants = Pelralix.TradeTiger.Global.Constants;


namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    ///     Interaction logic for CashReportWindow.xaml
    /// </summary>
    public partial class CashReportWindow : UserControl
    {
        public delegate void OnFundTrasferHandler();

    }
}
