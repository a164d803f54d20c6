/*
 * Drives the paging controls of the advanced market summary: the four navigation buttons and the
 * page-number box all turn user input into GotoPage calls, with be and bf as the shared state they
 * read. ResetPagerInfo puts those controls back into an empty state. IsMarketOpen maps an exchange
 * code to the open or closed status string held in Constants.
 */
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




        /// <summary>
        /// Zeroes the page text and count labels and bf, then disables all four navigation buttons;
        /// any exception is written to the file log rather than rethrown.
        /// </summary>
        private void ResetPagerInfo()
        {
            try
            {
                txtPageInfo.Text = "Contracts : 0 / 0/0";
                // Zeroing bf before setting txtNav makes the TextChanged event raised by the next
                // line return early instead of navigating.
                bf = 0;
                txtNav.Text = "0";
                lblPageCount.Content = "0";
                btnFirst.IsEnabled = false;
                btnPrev.IsEnabled = false;
                btnNext.IsEnabled = false;
                btnLast.IsEnabled = false;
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

        private void txtNav_TextChanged(object sender, TextChangedEventArgs e)
        {
            // While bf is zero, no text change navigates, including the "0" written during a
            // reset.
            if (bf == 0)
            {
                return;
            }
            int pageNo = 0;
            if (int.TryParse(txtNav.Text, out pageNo))
            {
                // With bf at 5, typing 3 calls GotoPage(3) without the second argument, while
                // typing 7 clears the box and calls GotoPage(1, true).
                if (pageNo <= bf)
                {
                    this.GotoPage(pageNo);

                }
                else
                {
                    txtNav.Text = "";
                    this.GotoPage(1, true);
                }
            }
            else
            {
                // Any text that does not parse as an int, including empty text, is cleared.
                txtNav.Text = "";
            }
        }

        private void txtNav_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Once the box holds two or more characters, every further key press is marked
            // handled, whatever the key.
            if (txtNav.Text.Length > 1)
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
        /// Returns true for a null exchange or any code not matched below; a matched code is open
        /// only when its status string is exactly "Open", compared case-sensitively.
        /// </summary>
        private static bool IsMarketOpen(string exchange)
        {
            if (exchange != null)
            {
                if (exchange == "NC")
                {
                    return Constants.NCMktStatus == "Open";
                }
                // This branch compares against the tool-name constant rather than a literal code,
                // and reads NFMktStatus.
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
