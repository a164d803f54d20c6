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
        #region RemoveLayout
        private void RemoveLayout_Click(object sender, RoutedEventArgs e)
        {
            // Only a custom layout can be removed; while the label shows the lite mode text, an
            // information message is shown instead.
            if (mbtnLoadLayout.Label != LiteModeText)
            {
                CustomMessageBox.CustomMessageBox.MessageBoxResult res = CustomMessageBox.CustomMessageBox.Show(
                 RemoveLayoutText + mbtnLoadLayout.Tag.ToString().Substring(2) + LayoutQMarkText,
                    this.Title, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question,
                    CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                try
                {
                    if (res == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                    {
                        // Tag carries a two-character prefix before the layout file name;
                        // Substring(2) strips it. The file and the folder named after it are both
                        // deleted, then the menu is rebuilt and the mode falls back to lite.
                        File.Delete(FoldersPath.Reference.LayoutUserDefinedFolderPath + @"\" + mbtnLoadLayout.Tag.ToString().Substring(2));
                        // Directory.Delete throws if the folder is missing, after the file is
                        // already gone. The menu is then left unrefreshed and the error is only
                        // logged.
                        Directory.Delete(FoldersPath.Reference.LayoutUserDefinedFolderPath + @"\" + Path.GetFileNameWithoutExtension(mbtnLoadLayout.Tag.ToString().Substring(2)), true);
                        mbtnLoadLayout.Items.Clear();
                        LoadLayoutMenu();
                        mbtnLoadLayout.Label = LiteModeText;
                        GlobalChartSettings.saveLayout = string.Empty;
                    }
                    else
                    {
                        e.Handled = true;
                        return;
                    }
                }
                catch (Exception ex)
                {
                    Constants.Logger.Error(ex.ToString());
                }
                e.Handled = true;
                return;
            }
            CustomMessageBox.CustomMessageBox.MessageBoxResult reslts = CustomMessageBox.CustomMessageBox.Show(
              XmlLayoutModeText,
                this.Title, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information,
                 CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
        }
        #endregion
    }
}
