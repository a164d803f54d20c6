/*
 * Handles chart study menu actions for the main window. It empties the Modify, Remove and
 * Hide/Unhide study submenus on the chart context menu, and it forwards a format-indicator click
 * to the most recently focused chart unless that chart is in MF mode. When the advanced options
 * drop-down opens, it disables an MRU item through the order builder helper. The two event
 * handlers log exceptions instead of letting them propagate.
 */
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

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {




        #region Lefth screen Option Drag event 

        #endregion

        public void DisableRibbonButton()
        {
        }

        public void EnableRibbonButton()
        {
        }

        private void btnAdvancedGOptions_DropDownOpened(object sender, EventArgs e)
        {
            // Any exception from the helper is logged and swallowed, so opening the drop-down
            // never faults the UI event.
            try
            {
                // The MRU item is disabled each time the drop-down opens, and this handler never
                // enables it again.
                OrderBuilderAutomationHelper.SetMruItemEnabled(KL, false);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(ex);
            }
        }
        /// <summary>
        /// Despite its name, the method only empties the Modify, Remove and Hide/Unhide study
        /// submenus and adds no items. It has no exception handling, so a null contextMenu throws
        /// to the caller.
        /// </summary>
        public void AddStudyToMenu()
        {
            contextMenu.mnuWPFChartStudyModify.Items.Clear();
            contextMenu.mnuWPFChartStudyRemove.Items.Clear();
            contextMenu.mnuWPFChartStudyHideUnhide.Items.Clear();
        }



        private void mnuWPFChartFormatIndicator_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Charts in MF mode are skipped, so the study dialog opens only for other modes.
                // If LastFocusChart is null, the exception is caught and logged below.
                if (TradeTigerClient.Reference.LastFocusChart.ChartMode == WinFormChartConstant.Mode.MF)
                    return;
                // Null sender and event arguments are passed because the chart's menu handler is
                // called directly rather than raised by its own menu item.
                TradeTigerClient.Reference.LastFocusChart.mnuGraph_ModifyStudy_Click(null, null);
            }
            catch (Exception f)
            {
                Logger.Logger.LogError(f);
            }
        }


        #region "Method to Create Orderdata with ltp, stop, target 


        #endregion


    }
}
