/*
 * Hosts the report option toolbar and lets a caller restyle it at run time by replacing its merged
 * resources with a supplied theme dictionary.
 */
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TS.Equity;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for ReportOptionToolBar.xaml
    /// </summary>
    public partial class ReportOptionToolBar : UserControl
    {
        public ReportOptionToolBar()
        {
            InitializeComponent();
        }

        public void ApplyTheme(ResourceDictionary themeData)
        {
            // Clearing first keeps only one theme merged, so repeated calls replace earlier themes
            // instead of stacking them.
            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(themeData);
        }
    }
}
