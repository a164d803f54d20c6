using Microsoft.Windows.Controls.Ribbon;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// Ribbon items that the market watch's enable handler (MarketWatch1_enableDisableOnMarketWatch) and the SAM switch
        /// set by segment; MainWindow.xaml names no element that one of them can be told to be, so they show nowhere.
        /// </summary>
        RibbonButton pu = new RibbonButton(), pr = new RibbonButton(), ps = new RibbonButton(), pv = new RibbonButton(),
            yb = new RibbonButton(), wj = new RibbonButton(), nd = new RibbonButton(), qm = new RibbonButton(),
            aeb = new RibbonButton(), agf = new RibbonButton(), acp = new RibbonButton(), ajk = new RibbonButton();
    }
}
