using System.Windows.Threading;
using Microsoft.Windows.Controls.Ribbon;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// Ribbon items that the market watch's menu reset (EnableDisableMktWatchMenus) shows or hides; MainWindow.xaml names
        /// no element that one of them can be told to be, so they show nowhere (as the segment ribbon items of MarketWatch1_enableDisableOnMarketWatch do).
        /// </summary>
        RibbonButton mnuBtnshowquantity = new RibbonButton(), mnuBtnShowValue = new RibbonButton(), btnAuthorise = new RibbonButton(),
            btnConsolidateMode = new RibbonButton(), btnGenericOrder = new RibbonButton(), btnF6Header = new RibbonButton(),
            btnBulkModifyOption = new RibbonButton(), btnBulkConvertOption = new RibbonButton(), btnBulkCancelOption = new RibbonButton(),
            btnMarketWatchColumn = new RibbonButton(), btnBulkModify = new RibbonButton(), btnBulkCancel = new RibbonButton(),
            btnBulkUpdate = new RibbonButton();

        /// <summary>
        /// The ribbon group of the stock future items that the market watch's menu reset hides; it shows nowhere.
        /// </summary>
        RibbonGroup grpStockFutProLaor = new RibbonGroup();

        /// <summary>
        /// The ribbon's trigger timer that the market watch's menu reset stops; nothing starts it.
        /// </summary>
        DispatcherTimer RibbonTriggerTimer = new DispatcherTimer();
    }
}
