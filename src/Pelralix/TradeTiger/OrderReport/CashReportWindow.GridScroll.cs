using Pelralix.TradeTiger.Global;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// The scroll viewer of a grid view: CashReportWindow.ScrollToTop and the bracket scroll sync
    /// (SyncBracketScroll, ScrollToOffset) scroll through it.
    /// </summary>
    public partial class CashReportWindow : UserControl
    {
		private System.Windows.Controls.ScrollViewer GetScrollViewer(DevExpress.Xpf.Grid.TableView e)
		{
			try
			{
				System.Windows.Controls.ScrollViewer p = null;

				// Returns null when the presenter is not a ScrollContentPresenter. Callers then
				// skip scrolling.
				if (((object)e.GridScrollContentPresenter) is System.Windows.Controls.ScrollContentPresenter s)
				{
					p = (System.Windows.Controls.ScrollViewer)(object)s.ScrollOwner;
				}
				return p;

			}
			catch (System.Exception ex)
			{
				GlobalDataAndMessageHandler.WriteLog(GeneralEvents.Reference, "CashReportWindow.GetScrollViewer", ex.ToString() + ": " + ex.StackTrace);
				return null;
			}
		}
    }
}
