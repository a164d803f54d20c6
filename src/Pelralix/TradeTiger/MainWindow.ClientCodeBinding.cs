/*
 * Helpers for the main window: two of them fill and select the private-client combo box, one sets
 * the client-code text box, and static predicates decide when two ticks, market-watch rows,
 * charts, tool windows or directories count as the same item. The two selection setters and the
 * text setter log exceptions to the feed error log instead of rethrowing them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.Windows.Controls.Ribbon;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.TradeTigerLayer;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

        private void SetClientCodeText(string clientCode)
        {
            try
            {
                txtClientCode.Text = clientCode;
            }
            catch (Exception ex)
            {
                _log.WriteFeedErrorLog("MainWindow -> SetClientCodeText() " + ex);
            }
        }

        private void BindPBClientList(List<AdminUserInfo> clients)
        {
            // Clearing ItemsSource first makes the combo rebuild its items even when the same list
            // instance is passed in again.
            cmbPBClientList.ItemsSource = null;
            cmbPBClientList.ItemsSource = clients;
            cmbPBClientList.DisplayMemberPath = "ClientCode";
            cmbPBClientList.SelectedValuePath = "ClientCode";
            cmbPBClientList.SelectedIndex = 0;
        }

        private void SelectPBClient(int index)
        {
            try
            {
                cmbPBClientList.SelectedIndex = index;
            }
            catch (Exception ex)
            {
                _log.WriteFeedErrorLog(ex);
            }
        }

        /// <summary>
        /// A scrip is identified by token together with exchange, so an equal token on two
        /// exchanges is not a match.
        /// </summary>
        private static bool IsSameScrip(Tick first, Tick second)
        {
            return first.Token == second.Token && first.Exchange == second.Exchange;
        }

        /// <summary>
        /// The index must lie within items, or the List indexer throws ArgumentOutOfRangeException.
        /// </summary>
        private static bool IsSameScrip(MarketWatchItem item, List<MarketWatchItem> items, int index)
        {
            return item.Exchange == items[index].Exchange && item.Token == items[index].Token;
        }

        /// <summary>
        /// Only Symbol is compared; the dictionary key and the other GraphKey members are ignored.
        /// </summary>
        private static bool IsChartOfScrip(KeyValuePair<string, GraphContainer> chart, GraphKey graphKey)
        {
            return chart.Value.GraphKey.Symbol == graphKey.Symbol;
        }

        /// <summary>
        /// This is a substring test, so an entry matches a window named Watch1 wherever "[Watch1]"
        /// appears in it.
        /// </summary>
        private static bool IsToolWindowEntry(string entry, ToolWindow toolWindow)
        {
            return entry.Contains("[" + toolWindow.Name + "]");
        }

        private static bool IsSameToolWindow(ToolWindow first, ToolWindow second)
        {
            return first.Name == second.Name;
        }

        /// <summary>
        /// The string comparison is ordinal and case-sensitive.
        /// </summary>
        private static bool HasDirectoryName(DirectoryInfo directory, string name)
        {
            return directory.Name == name;
        }

    }
}
