using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.RelativeStrength
{
    public partial class UCRelativeStrength
    {
        /// <summary>
        /// This method will be executed when user click all period with respect to sector vs stocks
        /// </summary>
        /// <param name="sender">Object type argument</param>
        /// <param name="e">Routed event args type</param>
        private void mnuSectorPerfAllPeriod_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.GetStocksForAllPeriod(Constants.eRSUserAction.Click);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionLog(MZKC.JXKC.MexZKC(9919), ex);
            }
        }
        /// <summary>
        /// This method will be executed when user click stocks with respect to sector
        /// </summary>
        /// <param name="sender">Object type argument</param>
        /// <param name="e">Routed event args type</param>
        private void mnuSectorVsStock_Click(object sender, RoutedEventArgs e)
        {
            this.GetDtForAllIndexVsScrips(Constants.eRSUserAction.Click);
        }
        /// <summary>
        /// This method is used to log the user action data for the RelativeStrength control
        /// </summary>
        /// <param name="action">eRSUserAction</param>
        private void LogUserAction(Constants.eRSUserAction action)
        {
            try
            {
                // With df null the display value stays empty, and the log parameter still carries
                // index, symbol and time frame.
                string display = string.Empty;
                if (df != null)
                {
                    // df takes precedence over dp. The third value is logged only when neither is
                    // checked.
                    if (df.IsChecked == true)
                    {
                        display = MZKC.JXKC.MexZKC(9791);
                    }
                    else
                    {
                        display = dp.IsChecked == true ? MZKC.JXKC.MexZKC(9784) : MZKC.JXKC.MexZKC(9779);
                    }
                }

                UATRSData uatData = new UATRSData();
                uatData.Parameter = string.Concat(new string[] { MZKC.JXKC.MexZKC(9806), CStore.SelectedIndex, MZKC.JXKC.MexZKC(9819), CStore.SelectedSymbol, MZKC.JXKC.MexZKC(9834), CStore.SelectedTimeFrame, MZKC.JXKC.MexZKC(9851), display });
                uatData.UserAction = action;
                UATLogger.Log(uatData);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionLog(MZKC.JXKC.MexZKC(9868), ex);
            }
        }
    }
}
