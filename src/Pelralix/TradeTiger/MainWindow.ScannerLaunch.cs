namespace Pelralix.TradeTiger
{
    using ActiproSoftware.Windows.Controls.Docking;
    using ActiproSoftware.Windows.Themes;
    using DevExpress.Xpf.Core;
    using Microsoft.Win32;
    using Microsoft.Web.WebView2.Core;
    using Microsoft.Web.WebView2.WinForms;
    using Pelralix.TradeTiger;
    using Pelralix.TradeTiger.Chart;
    using Pelralix.TradeTiger.CustomMessageBox;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Ignite;
    using Pelralix.TradeTiger.MarketWatch;
    using Pelralix.TradeTiger.MFMarketWatch;
    using Pelralix.TradeTiger.Order;
    using Pelralix.TradeTiger.Ticker;
    using Pelralix.TradeTiger.Tools;
    using Pelralix.TradeTiger.TraderLibrary;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography;
    using System.ServiceModel.Channels;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Markup;
    using System.Windows.Media.Media3D;
    using System.Windows.Controls.Primitives;
    using System.Windows.Controls;
    using FeedStructures;
    using Order;
    using Constants = Pelralix.TradeTiger.Global.Constants;
    using Pelralix.TradeTiger.Login;

    public partial class MainWindow
    {
        private void LaunchScanner()
        {
            // The mentor object is created on first use. The scanner opens in non-mentor mode.
            if (TradeTigerClient.Reference.ScannerCondition == null)
            {
                TradeTigerClient.Reference.InitializeMentor();
            }
            TradeTigerClient.Reference.ScannerCondition.IsMentor = false;

            Login.MiniPanel3.ShowIgnScannerStats(this, Constants.IGNITE_SCANNER, false, false, null, false);
            // WriteModulesOpened and WriteModulesClosed bracket the focus call, so the modules are
            // recorded around it.
            AlphaScreenModuleHelper.WriteModulesOpened(TradeTigerClient.Reference.ScannerCondition);
            bool blnResult = GlobalMethods.ManageWindowState(this, Constants.IGNITE_SCANNER, true);
            AlphaScreenModuleHelper.WriteModulesClosed(TradeTigerClient.Reference.ScannerCondition);
        }
    }
}
