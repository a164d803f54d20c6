using System;
using System.Linq;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.TradeTigerLayer;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient 
    {




















        #region Research Calls

        private void OnTradeCalculatorClosing()
        {
            UCTradeCalculator = null;
        }



        private void OnTodaysCallClosing()
        {
            UCTodaysCall = null;
        }

        private void OnIgniteClientSummaryClosing()
        {
            UCIgniteClientSummary = null;
        }

        private void OnTodayCallClosed()
        {
            UCTodaysCallStatement = null;
        }

        /// <summary>
        /// Each closed research view clears its open flag together with its field, so the next
        /// request creates the view again.
        /// </summary>
        private void OnResearchCallEquityClosed()
        {
            Constants.IsResCallOpen = false;
            UCResearchWatch = null;
        }

        private void OnCommCallEquityClosed()
        {
            UCCommWat = null;
            Constants.IsCommCallOpen = false;
        }

        private void OnStratCallEquityClosed()
        {
            Constants.IsStratCallOpen = false;
            UCStrategyWat = null;
        }

        private void OnResearchCallEquityPerformanceClosed()
        {
            UCResearchPerform = null;
            Constants.IsPerformanceCallOpen = false;
        }

        /// <summary>
        /// Both stock-idea flags are cleared, so the window and its tool-window state are rebuilt
        /// on the next open.
        /// </summary>
        private void OnStockIdeasClosed()
        {
            UCStockIdeas = null;
            Constants.IsStockIdeaOpen = false;
            Constants.IsTwdStockIdeaCreated = false;
        }

        private void OnResearchCallCurrFundamentalClosed()
        {
            Constants.IsCurrencyCallOpen = false;
            UCCurrFundWatch = null;
        }

        private void OnResearchCallCurrTechnicalClosed()
        {

            Constants.IsCurrencyTechCallOpen = false;
            UCCurrTechWatch = null;
        }



        #endregion

        private void OnStockViewBoardClosing()
        {
            UcStockViewDashBoard =null;
        }


    }
}
