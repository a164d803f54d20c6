/*
 * Shows or collapses the equity, F&O, commodity and currency report toolbars according to the
 * global segregation flags, and lets callers swap the control's theme or refresh its appearance
 * from any thread. The toolbar choice is made once in the constructor, so flags changed later have
 * no effect on a control that already exists.
 */
using Pelralix.TradeTiger.Global;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Forms.Integration;
using System.Windows.Threading;
using System.Threading;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class DynamicReportOption : UserControl
    {
        public DynamicReportOption()
        {
            InitializeComponent();

            // When all reports are enabled, all four toolbars are shown and stacked by explicit
            // Z-index, with currency on top. Otherwise the equity flag wins over the commodity
            // flag. If neither flag is set, the visibilities declared in XAML stay as they are.
            if (Pelralix.TradeTiger.Global.Segregation.IsAllReportsEnabled)
            {
                this.tlbEquityReports.Visibility = Visibility.Visible;
                this.tlbFOReports.Visibility = Visibility.Visible;
                this.tlbCommodityReports.Visibility = Visibility.Visible;
                this.tlbCurrencyReports.Visibility = Visibility.Visible;

                Panel.SetZIndex(this.tlbEquityReports, 0);
                Panel.SetZIndex(this.tlbFOReports, 1);
                Panel.SetZIndex(this.tlbCommodityReports, 2);
                Panel.SetZIndex(this.tlbCurrencyReports, 3);
            }else
            {
                // The equity flag also brings in F&O and currency but hides commodity, while the
                // commodity flag shows commodity alone.
                if (Pelralix.TradeTiger.Global.Segregation.IsEquityReportEnabled)
                {
                    this.tlbEquityReports.Visibility = Visibility.Visible;
                    this.tlbFOReports.Visibility = Visibility.Visible;
                    this.tlbCurrencyReports.Visibility = Visibility.Visible;
                    this.tlbCommodityReports.Visibility = Visibility.Collapsed;
                }
                else if (Pelralix.TradeTiger.Global.Segregation.IsCommodityReportEnabled)
                {
                    this.tlbEquityReports.Visibility = Visibility.Collapsed;
                    this.tlbFOReports.Visibility = Visibility.Collapsed;
                    this.tlbCurrencyReports.Visibility = Visibility.Collapsed;
                    this.tlbCommodityReports.Visibility = Visibility.Visible;
                }
            }

        }

        public void ApplyTheme(ResourceDictionary themeData)
        {
            // Clearing first means only one theme dictionary is merged at a time, so the new
            // theme's resources replace the old ones instead of piling up.
            this.Resources.MergedDictionaries.Clear();
            this.Resources.MergedDictionaries.Add(themeData);
        }


        public void UpdateColorFont()
        {
            // CheckAccess is true on the control's own UI thread, where the work runs directly.
            // Any other thread blocks on Dispatcher.Invoke until the UI thread has run it.
            if (this.Dispatcher.CheckAccess())
            {
                SetGridAppearanceSettings();
            }
            else
            {
                this.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(()=> 
                {
                    SetGridAppearanceSettings();
                }));
            }
        }

        public static void SetGridAppearanceSettings()
        {
           
        }

    }
}
