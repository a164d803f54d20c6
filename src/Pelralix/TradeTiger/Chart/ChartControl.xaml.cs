/*
 * WPF user control code-behind; the constructor loads the XAML-defined content through
 * InitializeComponent.
 */
namespace Pelralix.TradeTiger.Chart
{
    using System.Windows.Controls;

    public partial class ChartControl : System.Windows.Controls.UserControl
    {
        public ChartControl()
        {
            this.InitializeComponent();
        }
    }
}
