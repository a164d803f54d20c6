/*
 * Adds a "Load" and a "Remove" ribbon menu item for a market watch, labelled with its name, moving
 * the work onto the UI thread when called from another thread. Each item's Name is the action word
 * plus a counter that rises once per item, and the Remove item goes into the Remove Scrip menu.
 * Errors are logged, not thrown.
 */
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.DFT;
using Pelralix.PridaNia.Global.DFT;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public void CreateLoadRemoveScripList(string mktWatchName)
        {
            try
            {
                // Load is built before Remove, so with the counter at 3 the items are named
                // "Load3" and "Remove4".
                CreateMnuItemforScripList("Load", mktWatchName);
                CreateMnuItemforScripList("Remove", mktWatchName);
                // This flag is cleared only when both calls return without an exception.
                IsPopulateToList = false;
            }
            catch (Exception e)
            {
                Logger.Logger.Instance.LogException(e);
            }
        }

        public void CreateMnuItemforScripList(string name, string header)
        {
            try
            {
                // WPF controls may only be touched on the dispatcher's thread. Invoke blocks the
                // caller until the item has been added.
                if (Application.Current.Dispatcher.Thread != Thread.CurrentThread)
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() => AddScripListMenuItem(name, header)));
                else
                    AddScripListMenuItem(name, header);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        private void AddScripListMenuItem(string name, string header)
        {
            try
            {
                // Appending the counter keeps each item's Name distinct when the same action is
                // added for several market watches.
                var MnuItemHeader = name + gm.ToString();
                var MnuItem = new RibbonMenuItem();
                MnuItem.Name = MnuItemHeader;
                MnuItem.Header = header;
                if (name == "Load")
                {
                    MnuItem.Click += LoadScripListMenuItem_Click;
                }
                else if (name == "Remove")
                {
                    MnuItem.Click += RemoveScripListMenuItem_Click;
                    mniRemoveScrip.Items.Add(MnuItem);
                    sbtnRemoveScrip.Label = "Scrip List";
                    if (mniRemoveScrip.Items.Count > 0)
                    {
                        mniRemoveScrip.IsEnabled = true;
                    }
                    else
                    {
                        mniRemoveScrip.IsEnabled = false;
                    }
                }

                // The counter is raised after every item, even one whose action word matches
                // neither branch.
                gm++;
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError("AddScripListMenuItem error: " + ex.ToString());
            }
        }
    }
}
