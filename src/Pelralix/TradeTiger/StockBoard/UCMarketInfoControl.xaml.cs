/*
 * A user control whose code-behind only loads its XAML-defined layout through the
 * InitializeComponent call in its constructor.
 */
namespace Pelralix.TradeTiger.StockBoard
{
    using DevExpress.Xpf.Grid;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Tools;
    using System.Windows;
    using System.Windows.Controls;

    public partial class UCMarketInfoControl : UserControl
    {
        public UCMarketInfoControl()
        {
            this.InitializeComponent();
        }
    }
}
