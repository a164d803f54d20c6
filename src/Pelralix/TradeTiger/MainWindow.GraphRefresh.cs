namespace Pelralix.TradeTiger
{
    using DevExpress.Xpf.Grid;
    using Microsoft.Win32;
    using Microsoft.Windows.Controls.Ribbon;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using NSpring.Logging;
    using Pelralix.TradeTiger.Chart;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.ExchangeIndices;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Ignite.Model;
    using Pelralix.TradeTiger.IgniteScanner;
    using Pelralix.TradeTiger.MarketDepth;
    using Pelralix.TradeTiger.MarketWatch;
    using Pelralix.TradeTiger.Order;
    using Pelralix.TradeTiger.OrderServices;
    using Pelralix.TradeTiger.Tools;
    using Pelralix.TradeTiger.Ticker;
    using Pelralix.TradeTiger.TS.Equity;
    using Pelralix.TradeTiger.UserSettings;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Net.NetworkInformation;
    using System.Threading;
    using System.Timers;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms;
    using System.Windows.Input;
    using System.Windows.Threading;
    using Button = System.Windows.Controls.Button;
    using CheckBox = System.Windows.Controls.CheckBox;
    using ComboBox = System.Windows.Controls.ComboBox;
    using ContextMenu = System.Windows.Controls.ContextMenu;
    using Image = System.Windows.Controls.Image;
    using Label = System.Windows.Controls.Label;
    using RichTextBox = System.Windows.Controls.RichTextBox;
    using Timer = System.Timers.Timer;
    using ToolTip = System.Windows.Controls.ToolTip;
    using UserControl = System.Windows.Controls.UserControl;
    using WindowChrome = System.Windows.Shell.WindowChrome;
    using Orientation = System.Windows.Controls.Orientation;
    using Paragraph = System.Windows.Documents.Paragraph;
    using ComboBoxItem = System.Windows.Controls.ComboBoxItem;
    using ListBoxItem = System.Windows.Controls.ListBoxItem;
    using RadioButton = System.Windows.Controls.RadioButton;
    using RibbonTab = Microsoft.Windows.Controls.Ribbon.RibbonTab;
    using SelectionMode = System.Windows.Controls.SelectionMode;
    using TabControl = System.Windows.Controls.TabControl;
    using TextBox = System.Windows.Controls.TextBox;
    using VerticalAlignment = System.Windows.VerticalAlignment;
    using System.Xml.Serialization;
    using RibbonApplicationMenu = Microsoft.Windows.Controls.Ribbon.RibbonApplicationMenu;

    public partial class MainWindow : Window
    {
        /// <summary>
        /// A chart of key was refreshed: every other open chart (the charts of the feed's chart
        /// collection that show) is redrawn. Bar and tick keys only.
        /// </summary>
        public void GraphWindow_OnRefreshGraph(GraphKey key)
        {
            try
            {
                List<GraphContainer> graphkey = null;
                // The Bar and Tick cases pick the same charts: every open chart except the one
                // that raised the refresh. Any other data type leaves the list null and nothing is
                // sent.
                switch (key.GraphDataType)
                {
                    case Constants.GraphDataType.Bar:
                        graphkey = TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection.Values.ToList().Where(g => g.Visible==true &&  g.GraphKey != key).ToList();
                        break;
                    case Constants.GraphDataType.Tick:
                        graphkey = TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection.Values.ToList().Where(g => g.Visible == true && g.GraphKey != key).ToList();
                        break;
                    default:
                        break;
                }

                // An empty list skips the call altogether, so a single open chart does nothing.
                if (graphkey != null)
                {
                    if (graphkey.Count() > 0)
                    {
                        // Each other chart gets SendKeyToOtherGraph, in the order of the chart collection.
                        graphkey.ForEach(c => SendKeyToOtherGraph(key, c));
                    }
                }
            }
            catch (ArgumentNullException ex)
            {
                Logger.Logger.LogError("Satish-Error in GraphWindow_OnRefreshGraph method\t EoferrMsg :", ex);
            }
            catch (Exception e)
            {
                Logger.Logger.LogError("Satish-Error in GraphWindow_OnRefreshGraph method\t EoferrMsg :", e);
            }


        }

        /// <summary>Hands the refresh of the chart of key on to another open chart: it is redrawn.</summary>
        private void SendKeyToOtherGraph(GraphKey key, GraphContainer chart)
        {
            GraphCommonMethod.RefreshGraphBase(chart);
        }
    }
}

namespace Pelralix.TradeTiger
{
    using System;
    using System.Windows;
    using ActiproSoftware.Windows.Controls.Docking;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.StockBoard;

    public partial class MainWindow
    {
        /// <summary>
        /// Brings the docked tool window of toolWndKey to the front (when isActivate); false when the dock site
        /// holds no such window.
        /// </summary>
        public bool LoadToolWindow(string toolWndKey, bool isActivate)
        {
            if (!dockSiteMain.ToolWindows.ContainsKey(toolWndKey))
            {
                return false;
            }
            if (isActivate)
            {
                dockSiteMain.ToolWindows[toolWndKey].Activate();
            }
            return true;
        }
    }
}

namespace Pelralix.TradeTiger
{
    using ActiproSoftware.Windows.Controls.Docking;
    using ActiproSoftware.Windows.Controls.Docking.Primitives;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Global.UAT;
    using Pelralix.TradeTiger.IgniteScanner;
    using Pelralix.TradeTiger.TradeTigerLayer;
    using System;
    using System.Collections.Generic;
    using System.Dynamic;
    using System.Linq;
    using System.Runtime.Remoting.Messaging;
    using System.Runtime.Remoting.Services;
    using System.Runtime.Versioning;
    using System.Timers;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;
    using Microsoft.Web.WebView2.Core;
    using Pelralix.TradeTiger.TS.Equity;
    using A;

    public partial class MainWindow
    {
        /// <summary>
        /// Shows the turnover summary as a separate owned window rather than a docked panel. It is
        /// placed 220 from the top and aligned with this window's left edge.
        /// </summary>
        public void CreateFOTurnOverSummaryToolWindow()
        {
            try
            {
                CHU.A().InitializeFOTurnOverSummaryWindow();
                // Setting Owner keeps the window above the main window and closes it along with
                // it.
                CHU.A().FOTurnOverSummaryWindow.Owner = this;
                CHU.A().FOTurnOverSummaryWindow.Top = 220;
                CHU.A().FOTurnOverSummaryWindow.Left = this.Left;
                CHU.A().FOTurnOverSummaryWindow.Show();
            }
            catch (Exception fotoex)
            {
                // Only the message and details are written to the debug log; the exception is not
                // rethrown.
                GeneralEvents.Reference.Debug("CreateFOTurnOverSummaryToolWindow | Exception | " + fotoex.Message + " | " + fotoex.GetFullException());
            }
        }
    }
}
