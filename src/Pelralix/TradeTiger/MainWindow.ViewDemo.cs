using System.Windows;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// The snap help menu's view-demo item (mniViewDemo): opens the demo page, as the research tab's demo
        /// button (rbtnDemo_Click) does.
        /// </summary>
        private void mnuViewDemo_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenPageInTTDweller(this, WebLinks.LinkDemo, "", WebLinks.OpenNewWindow);
        }
    }
}
