/*
 * Two main-window handlers share one pattern: do the work inside a try block, log any exception
 * through Constants.Logger, and show a CustomMessageBox only when every step succeeds.
 * RemoveCreatedWatches takes named tool windows off dockSiteMain. The reset-corporate-action click
 * deletes a dates file, empties the shared CorporateActionHolder state and then rereads the
 * corporate-action CSV.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using ActiproSoftware.Windows.Controls.Docking;
using ActiproSoftware.Windows.Themes;
using Microsoft.Win32;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.TraderLibrary;
using System.Windows.Threading;
using System.Windows.Controls;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.MFOrder;
using System.Data;
using Pelralix.TradeTiger.RelativeStrength;
using System.Linq;
using System.IO;
using System.Diagnostics;
using ActiproSoftware.Windows;
using System.Resources;
using Microsoft.Web.WebView2.WinForms;
using System.Text;
using System.Runtime.InteropServices;
using Pelralix.TradeTiger.Research;
using System.ServiceModel.Channels;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.OrderServices;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : System.Windows.Window
    {


        #region RemoveCreatedWatches
        /// <summary>
        /// Removes each tool window whose key appears in tempWatches from dockSiteMain, then asks
        /// for a restart. Any exception stops the loop partway, skips the message and is only
        /// logged; a null list is logged the same way.
        /// </summary>
        private void RemoveCreatedWatches(List<string> tempWatches)
        {
            try
            {
                for (int i = 0; i < tempWatches.Count; i++)
                {
                    // Looks the window up in the ToolWindows collection by its name string, so
                    // each entry must match a key exactly.
                    ToolWindow toolWindow = dockSiteMain.ToolWindows[tempWatches[i]];
                    bool lResult = dockSiteMain.ToolWindows.Remove(toolWindow);
                }
                // An empty list means nothing was removed, so no restart prompt is shown.
                if (tempWatches.Count > 0)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult resultss = CustomMessageBox.CustomMessageBox.Show("Please restart application to see changes", this.Title, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                    CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                }
            }
            catch (Exception ex)
            {
                Constants.Logger.Error(ex.ToString());
            }
        }
        #endregion





        /// <summary>
        /// Resets corporate-action data: the dates file is removed first, the derived list and
        /// record count are zeroed, and the CSV is reread into CorporateActionHolder.
        /// </summary>
        private void btnResetCorporateAction_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string dateFile = (Constants.AllUsersPath + Constants.cDATESFILENAME);
                if (File.Exists(dateFile))
                {
                    File.Delete(dateFile);
                }
                // Clearing before the reread means the list holds only what ReadCorporateActionCSV
                // adds now, not earlier entries.
                CorporateActionHolder.lstCADerived.Clear();
                CorporateActionHolder.NoOfRecordDownloaded = 0;
                ReadCorporateActionCSV(TradeTigerClient.Reference);
                Constants.Logger.Debug("Corporate action data downloaded" + CorporateActionHolder.lstCADerived.Count);
                // Reached only when every step above succeeded; on failure the user sees nothing
                // and the error is only logged.
                CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Corporate action csv is Updated.");
            }
            catch (Exception ex)
            {
                Constants.Logger.Error(ex);
            }
        }

    }
}
