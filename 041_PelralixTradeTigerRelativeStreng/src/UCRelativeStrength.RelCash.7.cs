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
                // The action is logged last, so that CStore and the radio buttons already reflect
                // the new view.
                LogUserAction(action);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionLog(MZKC.JXKC.MexZKC(9698), ex);
            }
}
}
