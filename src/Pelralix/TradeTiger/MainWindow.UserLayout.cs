using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.IO;
using System.Xml.Serialization;
using Pelralix.TradeTiger.MarketWatch;
using System.Windows.Forms.Integration;
using System.Windows.Media.Effects;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using ActiproSoftware.Windows.Controls.Docking.Serialization;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using System.Text.RegularExpressions;
using Pelralix;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Windows.Interop;
using Pelralix.TradeTiger.Order;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Docking;
using System.Drawing.Imaging;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.StrategyMarketWatch;
using System.ServiceModel;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public void UserIdSpecificLayout()
        {
            try
            {
                var path1 = Path.Combine(FolderPath(), "AllWindowsLayoutSave");

                var path2 = Path.Combine(FolderPath(), "Layout" + TTGlobal.EasylotUserid);

                if (!Directory.Exists(path1)) // folder contains all windows layout
                {
                    DirectoryInfo sr = Directory.CreateDirectory(path1);
                    if (!Directory.Exists(path2)) { DirectoryInfo dir = Directory.CreateDirectory(path2); }

                }
                else if (!Directory.Exists(path2))
                {
                    DirectoryInfo d = Directory.CreateDirectory(path2);

                    DirectoryCopy(path1, path2, true);//it can do recursively
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Error(ex);
            }

        }
    }
}
