namespace Pelralix.TradeTiger
{
    using System.Windows;

    public partial class MainWindow
    {
        /// <summary>
        /// Each handler below opens its tutorial link in the browser with this window as owner.
        /// Both remaining arguments are empty.
        /// </summary>
        public void mnuOneClickFiltrDemo_Click(object sender, RoutedEventArgs e)
        {
            Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.LinkOneClickFltrDemo, string.Empty, string.Empty);
        }
        public void mnusnap2ExlDemo_Click(object sender, RoutedEventArgs e)
        {
            Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.LinkSnap2Exceldemo, string.Empty, string.Empty);
        }
        public void mnuFeelitsayitdemo_Click(object sender, RoutedEventArgs e)
        {
            Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.LinkFeelITSayItDemo, string.Empty, string.Empty);
        }
        public void mnuWrldIndcsDemo_Click(object sender, RoutedEventArgs e)
        {
            Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.LinkWorldIndicesDemo, string.Empty, string.Empty);
        }
        public void mnuResrchDemo_Click(object sender, RoutedEventArgs e)
        {
            Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.LinkResearchDemo, string.Empty, string.Empty);
        }
        public void mnuCndOrderBracketDemo_Click(object sender, RoutedEventArgs e)
        {
            Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.LinkCndOrderBracketDemo, string.Empty, string.Empty);
        }
        public void mnuWatsNewDemo_Click(object sender, RoutedEventArgs e)
        {
            Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.LinkWatsNew, string.Empty, string.Empty);
        }
        public void mnuMWDemo_Click(object sender, RoutedEventArgs e)
        {
            Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.LinkMWDemo, string.Empty, string.Empty);
        }
        public void mnuBuyDemo_Click(object sender, RoutedEventArgs e)
        {
            Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.LinkBuyDemo, string.Empty, string.Empty);
        }
        public void mnuSellDemo_Click(object sender, RoutedEventArgs e)
        {
            Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.LinkSellDemo, string.Empty, string.Empty);
        }
        public void mnuMorOrderDemo_Click(object sender, RoutedEventArgs e)
        {
            Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.LinkMoreOrderDemo, string.Empty, string.Empty);
        }
        public void mnuBascChartDemo_Click(object sender, RoutedEventArgs e)
        {
            Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.LinkBscChartDemo, string.Empty, string.Empty);
        }
        public void mnuChartToolsDemo_Click(object sender, RoutedEventArgs e)
        {
            Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.LinkChrtngTolsDemo, string.Empty, string.Empty);
        }
        public void mnuChartStdyDemo_Click(object sender, RoutedEventArgs e)
        {
            Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.LinkChartStudy, string.Empty, string.Empty);
        }
        public void mnuSetPriceAlertDemo_Click(object sender, RoutedEventArgs e)
        {
            Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.LinkSetPriceDemo, string.Empty, string.Empty);
        }
        public void mnuBasicFilterDemo_Click(object sender, RoutedEventArgs e)
        {
            Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.LinkBasicFltrDemo, string.Empty, string.Empty);
        }
    }
}
