using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Research;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members the trading server's general link handlers read.
    /// </summary>
    public partial class TradeTigerClient
    {
        /// <summary>
        /// The research square-off pop-up (CloseResearchAlertPopUp), made on first use.
        /// </summary>
        private CloseResearchAlertPopUp researchSquareOffPopUp;

        private CloseResearchAlertPopUp ResearchSquareOffPopUp
        {
            get { return researchSquareOffPopUp ?? (researchSquareOffPopUp = new CloseResearchAlertPopUp()); }
        }

        /// <summary>
        /// Shows the square-off calls of a scrip in the research square-off pop-up.
        /// </summary>
        public void ShowResearchSquareOff(List<ResSqOffData> squareOffData)
        {
            ResearchSquareOffPopUp.queue.Enqueue(new object[] { "CloseResearchPopUp", squareOffData });
        }

        /// <summary>
        /// Adds the square-off calls of a scrip to the research square-off pop-up without showing it.
        /// </summary>
        public void AddResearchSquareOff(List<ResSqOffData> squareOffData)
        {
            ResearchSquareOffPopUp.queue.Enqueue(new object[] { "UpdateCloseResearchPopUp", squareOffData });
        }

        /// <summary>
        /// Refreshes the order report windows (UpdateReportWindow for the order report).
        /// </summary>
        internal void RefreshOrderReports()
        {
            UpdateReportWindow(Global.ReportsName.Order, null);
        }
    }
}
