/*
 * Four helpers each set a different group of this control's members to the Visibility value they
 * are given, and each of them also sets dw to Visible whatever the argument. So dw is never hidden
 * by these calls. Repeated calls on the same member overwrite it, so the last call wins.
 */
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
    /// <summary>
    /// Interaction logic for this control.
    /// </summary>
    public partial class UCRelativeStrength
    {
        #region All method








        /// <summary>
        /// Sets du and dt; dt is set only here.
        /// </summary>
        private void DetailViewContextMenu(Visibility showHideStatus)
        {
            du.Visibility = showHideStatus;
            dt.Visibility = showHideStatus;
            dw.Visibility = System.Windows.Visibility.Visible;
        }

        //Display all the menu
        private void CalledForAllMenu(Visibility showHideStatus)
        {
            // du, dt and dv are not set here, so they keep whatever state an earlier call left.
            dx.Visibility = showHideStatus;
            dz.Visibility = showHideStatus;
            dy.Visibility = showHideStatus;
            ea.Visibility = showHideStatus;
            eb.Visibility = showHideStatus;
            ec.Visibility = showHideStatus;
            dw.Visibility = System.Windows.Visibility.Visible;
        }

        private void HideAllMenu(Visibility showHideStatus)
        {
            // du is the only member that follows the argument here.
            du.Visibility = showHideStatus;
            dw.Visibility = System.Windows.Visibility.Visible;
        }

        private void CaseAllPeriodsMenu(Visibility showHideStatus)
        {
            // dv is set only by this method.
            dv.Visibility = showHideStatus;
            dw.Visibility = System.Windows.Visibility.Visible;
        }
        #endregion
    }
}
