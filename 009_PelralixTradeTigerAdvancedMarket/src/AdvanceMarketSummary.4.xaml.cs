using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Tools;
using DevExpress.Xpf.Grid;
using System.Windows.Threading;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    public partial class AdvanceMarketSummary : UserControl
    {
        #region UpdateData




        private void ResetPagerInfo()
        {
            try
            {
                dk.Text = "Contracts : 0 / 0/0";
                bf = 0;
                dn.Text = "0";
                dp.Content = "0";
                dl.IsEnabled = false;
                dm.IsEnabled = false;
                dq.IsEnabled = false;
                dr.IsEnabled = false;
            }
            catch (Exception ex)
            {
                Logger.Logger.FileLog(GeneralEvents.Reference, this, ExceptionUtility.FormatException(ex));
            }
        }

        #region paging

        #region Change Present Page

        private void btnFirst_Click(object sender, RoutedEventArgs e)
        {
            this.GotoPage(1, true);
        }

        private void btnPrev_Click(object sender, RoutedEventArgs e)
        {
            this.GotoPage(be - 1, true);
        }

        /// <summary>
        /// Typed page numbers within the page count jump straight to that page without rewriting
        /// the text. A number that is too high resets the box and returns to page 1. Non-numeric
        /// text is cleared.
        /// </summary>
        private void txtNav_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (bf == 0)
            {
                return;
            }
            int pageNo = 0;
            if (int.TryParse(dn.Text, out pageNo))
            {
                if (pageNo <= bf)
                {
                    this.GotoPage(pageNo);

                }
                else
                {
                    dn.Text = "";
                    this.GotoPage(1, true);
                }
            }
            else
            {
                dn.Text = "";
            }
        }

        /// <summary>
        /// The box is limited to two characters. Once it holds more than one character, further
        /// keys are swallowed, which includes editing keys.
        /// </summary>
        private void txtNav_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (dn.Text.Length > 1)
            {
                e.Handled = true;
            }
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            this.GotoPage(be + 1, true);
        }

        private void btnLast_Click(object sender, RoutedEventArgs e)
        {
            this.GotoPage((int)bf, true);
        }

        #endregion Change Present Page

        #endregion paging


        /// <summary>
        /// A tick is applied only when the panel name matches the exchange, the market is open, and
        /// the last traded price is positive. The row update is marshalled to the UI thread.
        /// </summary>
        public void UpdateSingleTickInMktSummary(string exchName, Tick currentTick)
        {
            try
            {
                if (this.Name != exchName || !IsMarketOpen(this.Name))
                {
                    return;
                }
                if (currentTick.LastTradedPrice <= 0f)
                {
                    return;
                }
                MarketSummaryData summaryData = v.FirstOrDefault(x => x.Token == currentTick.Token);
                if (summaryData != null)
                {
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() => UpdateSummaryFromTick(summaryData, currentTick)));
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.FileLog(GeneralEvents.Reference, this, ex.Message);
            }
        }

        /// <summary>
        /// Panel names that are not listed here are treated as open, and so is a null name.
        /// </summary>
        private static bool IsMarketOpen(string exchange)
        {
            if (exchange != null)
            {
                if (exchange == "NC")
                {
                    return Constants.NCMktStatus == "Open";
                }
                if (exchange == Constants.AdvanceMktSummaryToolname)
                {
                    return Constants.NFMktStatus == "Open";
                }
                if (exchange == "BC")
                {
                    return Constants.BCMktStatus == "Open";
                }
                if (exchange == "MX")
                {
                    return Constants.MXMktStatus == "Open";
                }
                if (exchange == "NX")
                {
                    return Constants.NXMktStatus == "Open";
                }
            }
            return true;
        }

        #endregion UpdateData

    }
}
