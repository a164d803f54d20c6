using DevExpress.Xpf.Bars;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using System;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for CashReportWindow.xaml
    /// </summary>
    public partial class CashReportWindow : UserControl
    {


    }
}
