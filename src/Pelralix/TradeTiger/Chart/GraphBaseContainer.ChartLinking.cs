using System.Windows.Forms;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphBaseContainer
    {
        /// <summary>
        /// Ticks the tool window's link item (scrip, period, exchange or none) that the charts' link flags
        /// (Constants.isEnabledGraphLinkBy*) now name.
        /// </summary>
        public void EnableChartLinking()
        {
            tsLinkByScripSub.Checked = Constants.isEnabledGraphLinkByScrip;
            tsLinkByPeriodSub.Checked = Constants.isEnabledGraphLinkByPeriod;
            tsLinkByExchangeSub.Checked = Constants.isEnabledGraphLinkByExchange;
            tsLinkByNoneSub.Checked = !Constants.isEnabledGraphLinkByScrip && !Constants.isEnabledGraphLinkByPeriod && !Constants.isEnabledGraphLinkByExchange;
        }

        /// <summary>
        /// Lays the tool window's chart out again and draws it again.
        /// </summary>
        public void RefreshLayout()
        {
            this.PerformLayout();
            this.Invalidate(true);
        }

        /// <summary>
        /// The tool window's cursor for the mouse pointer (tracker ball): the plain arrow.
        /// </summary>
        public void SetupMouseCursor()
        {
            this.Cursor = Cursors.Default;
        }
    }
}
