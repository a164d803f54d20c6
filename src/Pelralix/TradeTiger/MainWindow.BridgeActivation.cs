using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Windows.Controls.Ribbon;
using System.Threading;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Forms.Integration;
using System.Windows.Markup;
using System.Windows.Controls;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Global;
using ActiproSoftware.Windows.Controls.Docking;
using ActiproSoftware.Windows.Controls.Docking.Primitives;
using Pelralix.TradeTiger.TradeTigerLayer;
using System.Collections.Concurrent;
using System.Windows.Threading;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.CustomMessageBox;
using System.ServiceModel;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MFOrder;
using System.Windows.Input;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Chart;
using IOrder = Pelralix.TradeTiger.OrderServices.IOrder;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region HeatMap_Click
        /// <summary>
        /// <para>HeatMap_Click method us used to Equity Outline</para>
        /// </summary>
        /// <param name="sender">(object) - Sender</param>
        /// <param name="e">(RoutedEventArgs) - Event Value</param>
        /// <returns>Returns the void</returns>
        /// *
        //Ref - Proc - ource 1.2
        //Heat Map form open
        //Proc Code - HeatMap_Click

        private void HeatMap_Click(object sender, RoutedEventArgs e)
        {
            // The post-increment gives each heat map its own name: with HeatmapCount at 4 this
            // pane is "Heat_Chart-4" and the count becomes 5, so two panes never share a name
            // while the count only grows.
            CreateHeatMapToolWindow(string.Format(@"Heat_Chart-{0}", (TradeTigerClient.Reference.FeedServerExchanges.HeatmapCount++)), Constants.FormEquityHeatMaps, null, 30, null);
            // Marks the click handled so the routed event does not bubble up to parent ribbon
            // items.
            e.Handled = true;
        }
        #endregion
        #region Method - Load_DropDownOpened

        /// <expdoc>
        /// <para>Load_DropDownOpened method is used to fill the layout menus with the saved layouts</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(EventArgs ) - Event Value</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2  
        //load menu name Function
        //Proc Code - Load_DropDownOpened

        private void Load_DropDownOpened(object sender, EventArgs e)
        {
            try
            {
                // The split button must hold at least three RibbonMenuItem children; item 0 is
                // cleared but never refilled here, item 1 gets load entries and item 2 gets remove
                // entries.
                RibbonSplitButton rsb = (RibbonSplitButton)sender;
                string folderFiles = FoldersPath.Reference.LayoutUserDefinedFolderPath;
                ((RibbonMenuItem)rsb.Items[0]).Items.Clear();
                ((RibbonMenuItem)rsb.Items[1]).Items.Clear();
                ((RibbonMenuItem)rsb.Items[2]).Items.Clear();
                if (Directory.Exists(folderFiles))
                {
                    // Every file in the layout folder becomes a menu entry whatever its extension;
                    // a missing folder leaves all three lists empty.
                    foreach (string name in Directory.GetFiles(folderFiles))
                    {
                        RibbonMenuItem rmi = new RibbonMenuItem();
                        // Strips the path at the last backslash, so "C:\\L\\Day.xml" gives
                        // "Day.xml".
                        string name_1 = name.Substring(name.LastIndexOf("\\", StringComparison.Ordinal) + 1);
                        // Only the text before the first dot is shown, so "Day.v2.xml" appears as
                        // "Day"; two files that share that part appear under the same name.
                        rmi.Header = name_1.Split('.')[0];
                        // The Tag holds the full path; rb_Click loads from it and rbRemove_Click
                        // deletes it.
                        rmi.Tag = name;
                        rmi.Click += rb_Click;
                        ((RibbonMenuItem)rsb.Items[1]).Items.Add(rmi);

                        RibbonMenuItem rbtnLoadSetting = new RibbonMenuItem();
                        rbtnLoadSetting.Header = name_1.Split('.')[0];
                        rbtnLoadSetting.Tag = name;
                        rbtnLoadSetting.Click += rbRemove_Click;
                        ((RibbonMenuItem)rsb.Items[2]).Items.Add(rbtnLoadSetting);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex.Message + " : " + ex.StackTrace);
            }
        }
        #endregion
        #region Method - rb_Click

        /// <expdoc>
        /// <para>rb_Click is used to load the layout of the clicked menu item.</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Value</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2
        //click event  
        //Proc Code - rb_Click

        private void rb_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                RibbonMenuItem item = (RibbonMenuItem)sender;
                // The parent menu item's Name is passed as the header for the new pane, so each
                // parent item needs a Name.
                RibbonMenuItem ritem = (RibbonMenuItem)item.Parent;
                LibTT_Mdi(item.Tag.ToString(), ritem.Name);
                e.Handled = true;
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex.Message + " : " + ex.StackTrace);
            }
        }
        #endregion
        #region Method - LibTT_Mdi

        /// <expdoc>
        /// <para>LibTT_Mdi is used to Method for Floting window on anywhere.</para>
        /// </expdoc>
        /// <param name="fileName">(string ) - File Name takes as a paramete</param>
        /// <param name="headerName">(string ) - Header name takes as a paramete</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2
        //Method defination  
        //Proc Code - LibTT_Mdi

        private void LibTT_Mdi(string fileName, string headerName)
        {
            // The post-increment on TWDOCF gives every loaded layout pane a new name, even when
            // the same file is loaded twice.
            string docName = string.Format(Constants.DOCLibrarryTradeTiger + "-{0}", Constants.TWDOCF++);
            CreateDOCFWindow(docName, headerName, null, false, fileName, "", null);
            // FocusedDOCFView is set before focusing, so the new pane is the one recorded as
            // focused.
            Constants.FocusedDOCFView = docName;
            TabActive(docName, true);
        }
        #endregion
        #region Method - mnuHeinkinAshi_Click

        /// <expdoc>
        /// <para>mnuHeinkinAshi_Click is used to mnuHeinkinAshi_Click method to open the Heinkin Ashi Chart docForm</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - RoutedEventArgs Value</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2  
        //Heikin Ashi Chart Open

        private void mnuHeinkinAshi_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TradeTigerClient.Reference.LastFocusChart.PerformAction(Constants.ActionName.Heikin_AshiCharttype);
                // The chart window is looked up by ChartCount read after the open call, so the
                // open must have updated the count first for the new chart to be activated.
                TabActive(Constants.RecentlyOpenedGraph, true);
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }
        #endregion


        #region mnuRenkoChart_Click


        private void mnuRenkoChart_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TradeTigerClient.Reference.LastFocusChart.PerformAction(Constants.ActionName.Renko);
                TabActive(Constants.RecentlyOpenedGraph, true);
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }


        #endregion

        #region Method - rbRemove_Click

        /// <expdoc>
        /// <para>rbRemove_Click method is used to Remove layout from layout list</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Value</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2 
        //Remove menu click
        //Proc Code - rbRemove_Click

        private void rbRemove_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The Tag must hold the full file path set in Load_DropDownOpened; the text after
                // the last backslash is used only in the question shown.
                string tag = ((RibbonMenuItem)sender).Tag.ToString();
                string layoutName = tag.Substring(tag.LastIndexOf("\\", StringComparison.Ordinal) + 1);
                // Both branches ask the same question and delete the same file; only the caption
                // differs between the Apex build and the others.
                if (Constants.AppID == Constants.AppIDs.Apex)
                {
                    if (CustomMessageBox.CustomMessageBox.Show(RemoveLayoutText + layoutName + LayoutQMarkText, Constants.TT_APEX, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                    {
                        File.Delete(tag);
                    }
                }
                else
                    if (CustomMessageBox.CustomMessageBox.Show(RemoveLayoutText + layoutName + LayoutQMarkText, Constants.TT_NAME, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                {
                    File.Delete(tag);
                }
                // The ribbon state is refreshed whether or not the user agreed, so it always
                // matches the folder afterwards.
                this.EnableDisableLoadRemoveSettings();
                e.Handled = true;
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }
        #endregion


        #region Method - EnableDisableLoadRemoveSettings
        /// <expdoc>
        /// <para>EnableDisableLoadRemoveSettings is used to EnableDisableLoadRemoveSettings based on conditions</para>
        /// </expdoc>
        /// <param name="none"></param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2  
        // Method Definition
        public void EnableDisableLoadRemoveSettings()
        {
            string folderFiles = FoldersPath.Reference.LayoutUserDefinedFolderPath;
            bool isLayoutSaved = false;
            // A missing folder counts the same as an empty one: all six controls are disabled.
            if (Directory.Exists(folderFiles))
            {
                if (Directory.GetFiles(folderFiles).Count() > 0)
                {
                    isLayoutSaved = true;
                }
                else
                {
                    isLayoutSaved = false;
                }
            }
            // All six controls share one flag, so they are always enabled or disabled together.
            mniDynamicFilterOption2.IsEnabled = isLayoutSaved;
            mniDynamicFilterOption3.IsEnabled = isLayoutSaved;
            mniTickQuery2.IsEnabled = isLayoutSaved;
            mniTickQuery3.IsEnabled = isLayoutSaved;
            mniActionWatch2.IsEnabled = isLayoutSaved;
            mniActionWatch3.IsEnabled = isLayoutSaved;
        }
        #endregion
        #region Method - mnuPitchFork_Click

        /// <expdoc>
        /// <para>mnuPitchFork_Click method is used to mouse click event of Pitchfork menu item using RibbonControlEventHandler event handler </para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Value</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2
        //Pitch Chart Open
        //Proc Code - mnuPitchFork_Click

        private void mnuPitchFork_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TradeTigerClient.Reference.LastFocusChart.PerformAction(Constants.ActionName.Pitch_Fork);
            }
            catch (Exception ex)
            {
                Logger.Logger.Log(ex);
            }
        }
        #endregion
        #region Method - rbtWhatsNew_Click
        /// <expdoc>
        /// <para>rbtWhatsNew_Click method is used to open the What's New window</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Value</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2  
        private void rbtWhatsNew_Click(object sender, RoutedEventArgs e)
        {
            OpenWhatsNew();
        }

        private void OpenWhatsNew()
        {
            try
            {
                // Only one pane with this title is kept: an open one is brought forward instead of
                // opening a second browser pane.
                foreach (ToolWindow window in MainWindow.Reference.dockSiteMain.ToolWindows)
                {
                    if (!string.IsNullOrEmpty(window.Title))
                    {
                        if (window.Title.Contains(Constants.DOCNameAdvanceStgySet))
                        {
                            window.Activate();
                            return;
                        }
                    }
                }
                Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.WhatsNewLink, Constants.DOCNameAdvanceStgySet, Links.WebLinks.OpenSecure);
            }
            catch (Exception ex)
            {

                Logger.Logger.Log(ex);
            }
        }
        #endregion
        #region Method - rbtnApiActivation_Click

        /// <expdoc>
        /// <para>rbtnApiActivation_Click is used to API Library Mouse click event </para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Arguments(Param)</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2  
        //Libaray of TradeTouch and TFE

        private void rbtnApiActivation_Click(object sender, RoutedEventArgs e)
        {


            implementALibrayActivation(Constants.StrAPIActivation);
        }

        private void rbtnTFExActivation_Click(object sender, RoutedEventArgs e)
        {
            implementALibrayActivation(Constants.StrLibActivation);
        }

        private void rbtnAmbActivation_Click(object sender, RoutedEventArgs e)
        {
            implementALibrayActivation(Constants.StrAMIBrokerActivation);
        }

        private void rbtnAOCActivation_Click(object sender, RoutedEventArgs e)
        {
            implementALibrayActivation(Constants.StrAOCActivation);
        }



        private void implementALibrayActivation(string strActivation)
        {
            // Nothing opens before login; the user is told to log in and the request is dropped.
            if (!TradeTigerClient.Reference.IsLoggedIn)
            {
                CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show("Please login to activate this service.", Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                return;
            }
            if (strActivation != null)
            {
                switch (strActivation)
                {
                    case Constants.StrAPIActivation:
                        // Admin users get the demo parameter and all others the new-user one; the
                        // same rule holds in each case below, and only the first argument differs.
                        Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.GetTTPActivationLink("WB_RapiActivation", (UserInfo.UserType == Constants.UserType.Admin) ? "AdmTapiDemo" : "For_new_user", Constants.UCC, Constants.PartnerKey), "Activation", Links.WebLinks.OpenSecure);
                        break;
                    case Constants.StrLibActivation:
                        Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.GetTTPActivationLink("WB_MEExcelActivation", (UserInfo.UserType == Constants.UserType.Admin) ? "AdmTapiDemo" : "For_new_user", Constants.UCC, Constants.PartnerKey), "Activation", Links.WebLinks.OpenSecure);
                        break;
                    case Constants.StrAMIBrokerActivation:
                        Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.GetTTPActivationLink("WB_AMIBridgeActivation", (UserInfo.UserType == Constants.UserType.Admin) ? "AdmTapiDemo" : "For_new_user", Constants.UCC, Constants.PartnerKey), "Activation", Links.WebLinks.OpenSecure);
                        break;
                    case Constants.StrAOCActivation:
                        Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.GetTTPActivationLink("WB_AOCActivation", (UserInfo.UserType == Constants.UserType.Admin) ? "AdmTapiDemo" : "For_new_user", Constants.UCC, Constants.PartnerKey), "Activation", Links.WebLinks.OpenSecure);
                        break;
                    // An unknown activation name is ignored without a message.
                    default:
                        break;

                }
            }
        }

        #endregion
        #region Method - rmnuitmAPIHelpInfo_Click

        /// <expdoc>
        /// <para>rmnuitmAPIHelpInfo_Click is used to mouse click event of API Forum menu item using RoutedEventHandler event handler</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Arguments(Param)</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2 
        //Click event
        //Proc Code - rmnuitmAPIHelpInfo_Click

        private void rmnuitmAPIHelpInfo_Click(object sender, RoutedEventArgs e)
        {
            Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.LinkAPIForumInfo, "", "");
        }
        #endregion
        #region Method - rmnuitmAPIHelpDemo_Click

        /// <expdoc>
        /// <para>rmnuitmAPIHelpDemo_Click is used to mouse click event of API Demo menu item using RoutedEventHandler event handler</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Arguments(Param)</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2  
        //Proc Code - rmnuitmAPIHelpDemo_Click

        private void rmnuitmAPIHelpDemo_Click(object sender, RoutedEventArgs e)
        {
            Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.LinkAPIdemo, "", "");
        }
        #endregion
        #region Method - rmnuitmExlHelpInfo_Click

        /// <expdoc>
        /// <para>rmnuitmExlHelpInfo_Click is used to mouse click event of Library Info menu item using RoutedEventHandler event handler</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Arguments(Param)</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2 
        //Proc Code - rmnuitmExlHelpInfo_Click
        private void rmnuitmExlHelpInfo_Click(object sender, RoutedEventArgs e)
        {
            Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.LinkSnap2ExcelInfo, "", "");
        }
        #endregion
        #region Method - rmnuitmExlHelpDemo_Click

        /// <expdoc>
        /// <para>rmnuitmExlHelpDemo_Click is used to mouse click event of Library Demo menu item using RoutedEventHandler event handler</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Arguments(Param)</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2
        //Proc Code - rmnuitmExlHelpDemo_Click

        private void rmnuitmExlHelpDemo_Click(object sender, RoutedEventArgs e)
        {
            Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.LinkSnap2Exceldemo, "", "");
        }
        #endregion
        #region Method - rmnuitmAmibrokerHelpInfo_Click

        /// <expdoc>
        /// <para>rmnuitmAmibrokerHelpInfo_Click is used to mouse click event of AmiBroker Info menu item using RoutedEventHandler event handler</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Arguments(Param)</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2  
        //Proc Code - rmnuitmAmibrokerHelpInfo_Click
        private void rmnuitmAmibrokerHelpInfo_Click(object sender, RoutedEventArgs e)
        {
            Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.LinkAMIBridgeInfo, "", "");
        }
        #endregion
        #region Method - rmnuitmAmibrokerHelpDemo_Click

        /// <expdoc>
        /// <para>rmnuitmAmibrokerHelpDemo_Click is used to mouse click event of AmiBroker Demo menu item using RoutedEventHandler event handler</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Arguments(Param)</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2
        //Proc Code - rmnuitmAmibrokerHelpDemo_Click

        private void rmnuitmAmibrokerHelpDemo_Click(object sender, RoutedEventArgs e)
        {
            Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.LinkAMIBridgeVDemo, "", "");
        }
        #endregion

        #region Method - rmnuitmAOCHelpInfo_Click

        /// <expdoc>
        /// <para>rmnuitmAOCHelpInfo_Click is used to mouse click event of Advanced Option Chain Info menu item using RoutedEventHandler event handler</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Arguments(Param)</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2  
        //Proc Code - rmnuitmAOCHelpInfo_Click
        private void rmnuitmAOCHelpInfo_Click(object sender, RoutedEventArgs e)
        {
            Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.LinkAOCInfo, "", "");
        }
        #endregion
        #region Method - rmnuitmAOCHelpDemo_Click

        /// <expdoc>
        /// <para>rmnuitmAOCHelpDemo_Click is used to mouse click event of Advanced Option Chain Demo menu item using RoutedEventHandler event handler</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Arguments(Param)</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2
        //Proc Code - rmnuitmAOCHelpDemo_Click

        private void rmnuitmAOCHelpDemo_Click(object sender, RoutedEventArgs e)
        {
            Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.LinkAOCViewDemo, "", "");
        }
        #endregion


        #region Method - rbtnTFE_Click

        /// <expdoc>
        /// <para>rbtnTFE_Click method is used to select the TFE ribbon tab</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Value</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2
        //Proc Code - rbtnTFE_Click

        private void rbtnTFE_Click(object sender, RoutedEventArgs e)
        {
            // The TFE tab is selected without a visibility check, unlike the other tab buttons.
            ribbonMain.SelectedItem = tabMarketWatch;
        }
        #endregion
        #region Method - rbtnApi_Click

        /// <expdoc>
        /// <para>rbtnApi_Click method is used to select the API ribbon tab when it is visible</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Value</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2
        //Proc Code - rbtnApi_Click
        private void rbtnApi_Click(object sender, RoutedEventArgs e)
        {

            // A tab is selected only when it is visible, so a hidden tab is never brought forward
            // by these buttons.
            if (tabTradingPlatforms.Visibility == Visibility.Visible)
            {
                ribbonMain.SelectedItem = tabTradingPlatforms;
            }
        }

        #endregion
        #region Method - rbtnAmb_Click

        /// <expdoc>
        /// <para>rbtnAmb_Click method is used to select the Amibroker Bridge ribbon tab when it is visible</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Value</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2 
        //Proc Code - rbtnAmb_Click
        private void rbtnAmb_Click(object sender, RoutedEventArgs e)
        {
            if (tabAmiBroker.Visibility == Visibility.Visible)
            {
                ribbonMain.SelectedItem = tabAmiBroker;
            }
        }

        #endregion
        #region Method - rbtnAOC_Click

        /// <expdoc>
        /// <para>rbtnAOC_Click method is used to select the Advanced Option Chain ribbon tab when it is visible</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Value</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2
        //AOC click 
        //Proc Code - rbtnAOC_Click

        private void rbtnAOC_Click(object sender, RoutedEventArgs e)
        {
            if (tabAdvanceOptionChain.Visibility == Visibility.Visible)
            {
                ribbonMain.SelectedItem = tabAdvanceOptionChain;
            }
        }
        #endregion
        #region Method - AdvanceOption_Help_FAQ_Click

        /// <expdoc>
        /// <para>AdvanceOption_Help_FAQ_Click method is used to AOC frequently Asked Question's</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Value</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2
        //Proc Code - AdvanceOption_Help_FAQ_Click
        private void AdvanceOption_Help_FAQ_Click(object sender, RoutedEventArgs e)
        {
            Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.LinkAdvanceOptionChainHelp, "", "");
        }

        #endregion
        #region Method - AmiBrokerBridge_Help_FAQ_Click

        /// <expdoc>
        /// <para>AmiBrokerBridge_Help_FAQ_Click method is used to AmiBroker frequently Asked Question's</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Value</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2
        //Proc Code - AmiBrokerBridge_Help_FAQ_Click
        private void AmiBrokerBridge_Help_FAQ_Click(object sender, RoutedEventArgs e)
        {
            Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.LinkAmibrokerBridgeHelp, "", "");
        }

        #endregion
        #region Method - rmnuitmAmibrokerHowTAddStgy_Click

        /// <expdoc>
        /// <para>rmnuitmAmibrokerHowTAddStgy_Click method is used to AmiBroker Add Stratedy Video</para>
        /// </expdoc>
        /// <param name="sender">(object ) - Sender</param>
        /// <param name="e">(RoutedEventArgs ) - Event Value</param>
        /// <returns>Returns the void</returns>
        /// * 
        //Ref - Proc - ource 1.2 
        //Proc Code - rmnuitmAmibrokerHowTAddStgy_Click

        private void rmnuitmAmibrokerHowTAddStgy_Click(object sender, RoutedEventArgs e)
        {

            Links.WebLinks.OpenBrowserWindow(this, Links.WebLinks.LinkAMIBridgeHTAddStgyDemo, "", "");
        }
        #endregion

    }
}
