using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

        private void DownLoadFile_Reconnect(Downloader.eDownloadFileListType downloadListType)
        {
            this.ManageDownloadStatus(downloadListType);
        }

        private void WaterMarkGridLoaded()
        {
            Globals.LoadWaterMarkImage(WaterMarkGrid);
        }

        private void SetimageWithSize()
        {
            try
            {
                this.WaterMarkGrid.Visibility = Visibility.Collapsed;
                this.WaterMarkGrid.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteErrorLog("Watermarkbasedonsize :" + ex);
            }
        }
        private void SetWaterMarkImageWithSize()
        {
            try
            {
                this.WaterMarkGrid.Visibility = Visibility.Collapsed;
                this.WaterMarkGrid.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteErrorLog("Watermarkbasedonsize :" + ex);
            }
        }
        private void mnuItemWindows_SubItemClicked(object sender, RoutedEventArgs e)
        {
            Microsoft.Windows.Controls.Ribbon.RibbonMenuItem item = new Microsoft.Windows.Controls.Ribbon.RibbonMenuItem();
            item = e.OriginalSource as Microsoft.Windows.Controls.Ribbon.RibbonMenuItem;

            if (item != null)
            {
                string strHeaderTitle = item.Header.ToString();
                if (strHeaderTitle.Length <= 15)
                {
                    this.mnuItemWindows.Label = strHeaderTitle;
                }
                else
                {
                    this.mnuItemWindows.Label = strHeaderTitle.Substring(0, 12) + Constant.DOT_THREE;
                }
                this.mnuItemWindows.Tag = item.Tag.ToString();
            }
        }

        private void OpenHelp()
        {
            ShowHelpDocument();
        }

        private void OpenUserManual()
        {
            GetUserManual();
        }

        private void OpenFtp()
        {
            this.ShowStartUp(false);
            if (Globals.Instance.FtpWindow == null)
            {
                this.FtpButtonEvent(null, null);
            }
            Globals.Instance.FtpWindow.ShowInTaskbar = false;
            Logger.Logger.LogMessage("Btn FTP");
            Globals.UpdateStatusBar("Btn FTP End");
            this.RetriveValue(Constant.SETTINGS_MODE, Constant.XML_FTP_XML_FILEPATH, Globals.UserID);
            bool isActivated = this.ActivateToolWindow("FTP", true);
        }

        private bool IsDurToAvoid(OrderServices.RiskData oriskData)
        {
            return string.Equals(oriskData.TotalDurMarginAsPer, riskSettingsView.riskPosAnalyzer.Text);
        }

        private void ShowHideUserTypeWise()
        {
            if (Globals.NatureOfEntity == Constants.UserType.StockBroker)
            {
                this.MenuItemPortfolio.Visibility = Visibility.Visible;
                this.MenuItemPortfolio.IsEnabled = true;
            }
            else
            {
                this.MenuItemPortfolio.Visibility = Visibility.Collapsed;
            }
            this.NomineeManagementGrid.Visibility = Visibility.Collapsed;
            this.AnnualIncomeGrid.Visibility = Visibility.Collapsed;
            this.RemoteGrid.Visibility = Visibility.Collapsed;
            this.RSSRGrid.Visibility = Visibility.Collapsed;
            if (Globals.NatureOfEntity == Constants.UserType.StockBroker)
            {
                this.RMSStatusGrid.Visibility = Visibility.Visible;
            }
            else
            {
                this.RMSStatusGrid.Visibility = Visibility.Collapsed;
            }
        }

        private void ShowHideChartSettings()
        {
            this.menuOption01.Visibility = Visibility.Collapsed;
            this.menuOption02.Visibility = Visibility.Collapsed;
            this.menuOption03.Visibility = Visibility.Collapsed;
            this.menuOption04.Visibility = Visibility.Collapsed;
            this.menuOption05.Visibility = Visibility.Collapsed;
            this.menuOption02.Visibility = Visibility.Collapsed;
            this.menuOption06.Visibility = Visibility.Collapsed;
            this.menuOption07.Visibility = Visibility.Collapsed;
            this.menuOption08.Visibility = Visibility.Collapsed;
            this.menuOption09.Visibility = Visibility.Collapsed;
            this.menuOption10.Visibility = Visibility.Collapsed;
            this.menuOption11.Visibility = Visibility.Collapsed;
            this.menuOption12.Visibility = Visibility.Collapsed;
            this.menuOption13.Visibility = Visibility.Collapsed;
            this.menuOption14.Visibility = Visibility.Collapsed;
            this.menuOption15.Visibility = Visibility.Collapsed;
            if (Globals.NatureOfEntity == Constants.UserType.Distributor)
            {
                this.RMSStatusGrid.Visibility = Visibility.Collapsed;
            }
            this.menuOption16.Visibility = Visibility.Collapsed;
            this.menuOption17.Visibility = Visibility.Collapsed;
            this.menuOption18.Visibility = Visibility.Collapsed;
            this.menuOption19.Visibility = Visibility.Collapsed;
            this.menuOption20.Visibility = Visibility.Collapsed;
            this.menuOption21.Visibility = Visibility.Collapsed;
            this.menuOption22.Visibility = Visibility.Collapsed;
            this.menuOption23.Visibility = Visibility.Collapsed;
            this.menuOption24.Visibility = Visibility.Collapsed;
            this.menuOption25.Visibility = Visibility.Collapsed;
            this.menuOption26.Visibility = Visibility.Collapsed;
            this.menuOption27.Visibility = Visibility.Visible;
            this.menuOption28.Visibility = Visibility.Collapsed;
            this.menuOption29.Visibility = Visibility.Collapsed;
            this.menuOption30.Visibility = Visibility.Collapsed;
            this.menuOption31.Visibility = Visibility.Collapsed;
            this.menuOption32.Visibility = Visibility.Collapsed;
            this.menuOption33.Visibility = Visibility.Collapsed;
            this.menuOption34.Visibility = Visibility.Collapsed;
            this.menuOption35.Visibility = Visibility.Collapsed;
            this.menuOption36.Visibility = Visibility.Collapsed;
            this.menuOption37.Visibility = Visibility.Collapsed;
            this.menuOption38.Visibility = Visibility.Collapsed;
            this.menuOption39.Visibility = Visibility.Collapsed;
            this.menuOption40.Visibility = Visibility.Collapsed;
            this.menuOption41.Visibility = Visibility.Collapsed;
            this.menuOption42.Visibility = Visibility.Collapsed;
            this.menuOption43.Visibility = Visibility.Collapsed;
            this.menuOption44.Visibility = Visibility.Collapsed;
            this.menuOption45.Visibility = Visibility.Collapsed;
            this.menuOption46.Visibility = Visibility.Collapsed;
            this.menuOption47.Visibility = Visibility.Collapsed;
            this.menuOption48.Visibility = Visibility.Collapsed;
            this.menuOption49.Visibility = Visibility.Collapsed;
            this.menuOption50.Visibility = Visibility.Collapsed;
            this.menuOption51.Visibility = Visibility.Collapsed;
            this.menuOption52.Visibility = Visibility.Collapsed;
            this.menuOption53.Visibility = Visibility.Collapsed;
            this.menuOption54.Visibility = Visibility.Collapsed;
            this.menuOption55.Visibility = Visibility.Collapsed;
            this.menuOption56.Visibility = Visibility.Collapsed;
            this.menuOption06.Visibility = Visibility.Collapsed;
            this.RGCapGainRpts.Visibility = Visibility.Collapsed;
            this.menuOption57.Visibility = Visibility.Collapsed;
            this.menuOption58.Visibility = Visibility.Collapsed;
            this.menuOption59.Visibility = Visibility.Collapsed;
            this.menuOption60.Visibility = Visibility.Collapsed;
            this.menuOption61.Visibility = Visibility.Collapsed;
            this.menuOption62.Visibility = Visibility.Collapsed;
            this.menuOption63.Visibility = Visibility.Collapsed;
            this.menuOption64.Visibility = Visibility.Collapsed;
            this.menuOption65.Visibility = Visibility.Collapsed;
            this.contextMenu.mnuItemImport.Visibility = Visibility.Collapsed;
            Globals.MainWindowInstance.alertToolbar.tbdpAlert.Visibility = Visibility.Collapsed;
        }

        private void ShowAllMenuOptions()
        {
            this.menuOption01.Visibility = Visibility.Visible;
            this.menuOption02.Visibility = Visibility.Visible;
            this.menuOption07.Visibility = Visibility.Visible;
            this.menuOption08.Visibility = Visibility.Visible;
            this.MenuItemPortfolio.Visibility = Visibility.Visible;
            this.menuOption36.Visibility = Visibility.Visible;
            this.menuOption09.Visibility = Visibility.Visible;
            this.menuOption10.Visibility = Visibility.Visible;
            this.menuOption11.Visibility = Visibility.Visible;
            this.menuOption12.Visibility = Visibility.Visible;
            this.menuOption15.Visibility = Visibility.Visible;
            this.menuOption17.Visibility = Visibility.Visible;
            this.menuOption18.Visibility = Visibility.Visible;
            this.menuOption19.Visibility = Visibility.Visible;
            this.RSSRGrid.Visibility = Visibility.Visible;
            this.menuOption26.Visibility = Visibility.Visible;
            this.menuOption27.Visibility = Visibility.Visible;
            this.menuOption28.Visibility = Visibility.Visible;
            this.menuOption29.Visibility = Visibility.Visible;
            this.menuOption28.Visibility = Visibility.Visible;
            this.menuOption31.Visibility = Visibility.Visible;
            this.menuOption32.Visibility = Visibility.Visible;
            this.menuOption33.Visibility = Visibility.Visible;
            this.AnnualIncomeGrid.Visibility = Visibility.Visible;
            this.menuOption34.Visibility = Visibility.Visible;
            this.menuOption35.Visibility = Visibility.Visible;
            this.RemoteGrid.Visibility = Visibility.Visible;
            this.menuOption36.Visibility = Visibility.Visible;
            this.menuOption37.Visibility = Visibility.Visible;
            this.menuOption38.Visibility = Visibility.Visible;
            this.menuOption40.Visibility = Visibility.Visible;
            this.menuOption41.Visibility = Visibility.Visible;
            this.menuOption66.Visibility = Visibility.Visible;
            this.menuOption42.Visibility = Visibility.Visible;
            this.menuOption67.Visibility = Visibility.Visible;
            this.menuOption43.Visibility = Visibility.Visible;
            this.menuOption68.Visibility = Visibility.Visible;
            this.menuOption44.Visibility = Visibility.Visible;
            this.menuOption45.Visibility = Visibility.Visible;
            this.menuOption46.Visibility = Visibility.Visible;
            this.menuOption69.Visibility = Visibility.Visible;
            this.menuOption47.Visibility = Visibility.Visible;
            this.menuOption70.Visibility = Visibility.Visible;
            this.menuOption48.Visibility = Visibility.Visible;
            this.menuOption49.Visibility = Visibility.Visible;
            this.menuOption22.Visibility = Visibility.Visible;
            this.menuOption52.Visibility = Visibility.Visible;
            this.menuOption54.Visibility = Visibility.Visible;
            this.menuOption56.Visibility = this.GetVisibility(UserInfo.DicModule.ContainsKey(Constants.eAccessModule.Equity));
            this.RGCapGainRpts.Visibility = Visibility.Visible;
            this.menuOption59.Visibility = Visibility.Visible;
            this.menuOption61.Visibility = this.GetVisibility(UserInfo.DicModule.ContainsKey(Constants.eAccessModule.MutualFund));
            this.menuOption60.Visibility = Visibility.Visible;
            this.contextMenu.mnuItemImport.Visibility = Visibility.Visible;
        }

        private void ShowMarketEvents()
        {
            this.ShowEventCalendar("Market");
        }

        private void ShowCorporateAction()
        {
            this.ShowEventCalendar("Corporate");
        }

        private void ShowTodaysEvent()
        {
            try
            {
                if (TradeTigerClient.Reference.NETodaysEvents == null)
                {
                    this.populateTodaysEvents();
                    Globals.Instance.ClientManager.ManageFTPReceive(FTPFilePath.GetTodaysEventZip(), false);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteErrorLog("TTProducts : S - btnCalendar_Click : " + ex);
            }
        }

        private void ShowECList()
        {
            DateTime currentDate, eventdate, earningsDate, IpoEventDate;
            try
            {
                DateTime exchangeTime = Constants.ExchangeTime;
                DateTime frmDate = new DateTime(exchangeTime.Year, exchangeTime.Month, exchangeTime.Day, 0, 0, 0);
                currentDate = Globals.Instance.NetModifiedDate == null ? default(DateTime) : Globals.Instance.NetModifiedDate.ResponseDt;

                if (Globals.Instance.NetModifiedDate == null || new DateTime(currentDate.Year, currentDate.Month, currentDate.Day, 0, 0, 0) != frmDate)
                {
                    NewModifiedDownload();
                    Globals.ResetModifiedList();
                    NewModifiedListDownload("ModifiedList", "", true);
                    Globals.Instance.NetModifiedDate.ResponseDt = frmDate;
                    Globals.Instance.ClientManager.ManageFTPReceive(FTPFilePath.GetModifiedListZip(), false);
                }

                eventdate = TradeTigerClient.Reference.NewCA == null ? default(DateTime) : TradeTigerClient.Reference.NewCA.ResponseDt;
                if (TradeTigerClient.Reference.NewCA == null || new DateTime(eventdate.Year, eventdate.Month, eventdate.Day, 0, 0, 0) != frmDate)
                {
                    NewCAListDownload(Constant.DOWNLOAD_CAlIST, "", true);
                    Globals.Instance.ClientManager.ManageFTPReceive(FTPFilePath.GetCAListZip(), false);
                }

                earningsDate = TradeTigerClient.Reference.NewEarnings == null ? default(DateTime) : TradeTigerClient.Reference.NewEarnings.ResponseDt;
                if (TradeTigerClient.Reference.NewEarnings == null || new DateTime(earningsDate.Year, earningsDate.Month, earningsDate.Day, 0, 0, 0) != frmDate)
                {
                    this.NewEarningsDownload();
                    NewEarningsListDownload(Constant.NEW_EARNINGS_LIST, "", true);
                    Globals.Instance.ClientManager.ManageFTPReceive(FTPFilePath.GetEarningListZip(), false);
                }

                IpoEventDate = TradeTigerClient.Reference.NewIpo == null ? default(DateTime) : TradeTigerClient.Reference.NewIpo.IPOResponseDt;
                if (TradeTigerClient.Reference.NewIpo == null || new DateTime(IpoEventDate.Year, IpoEventDate.Month, IpoEventDate.Day, 0, 0, 0) != frmDate)
                {
                    NewIPOListDownload(Constant.DOWNLOAD_IPOLIST, "", true);
                    Globals.Instance.ClientManager.ManageFTPReceive(FTPFilePath.GetIpoListZip(TradeTigerClient.Reference.NewIpo, 2).ToString(), false);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteErrorLog(ex.ToString());
            }
        }

        private void DepthViewPopUp()
        {
            btngrpMarketDepthAll.Tag = "Depth View";
            btngrpMarketDepthAll.ToolTip = this.FindResource("DepthViewToolTip");
        }

        private void OpenFtpFromMenu()
        {
            this.ShowStartUp(false);
            if (Globals.Instance.FtpWindow == null)
            {
                this.ftpToolbar.FtpButtonEvent(null, null);
            }
            Globals.Instance.FtpWindow.Activate();
            Globals.Instance.FtpWindow.ShowInTaskbar = false;
            bool isActivated = this.ActivateToolWindow("FTP", true);
            Logger.Logger.LogMessage("Menu FTP");
            Globals.UpdateStatusBar("Btn FTP End");
            this.RetriveValue(Constant.SETTINGS_MODE, Constant.XML_FTP_XML_FILEPATH, Globals.UserID);
        }

        private void OpenFtpFromShortcut()
        {
            this.ShowStartUp(false);
            if (Globals.Instance.FtpWindow == null)
            {
                this.FtpButtonEvent(null, null);
            }
            Globals.Instance.FtpWindow.ShowInTaskbar = false;
            bool isActivated = this.ActivateToolWindow("FTP", true);
            Globals.UpdateStatusBar("Btn FTP End");
            this.RetriveValue(Constant.SETTINGS_MODE, Constant.XML_FTP_XML_FILEPATH, Globals.UserID);
            Logger.Logger.LogMessage("Shortcut FTP");
        }

        #region Members
        private void MarketIndicesChangeEvent()
        {
            try
            {
                if (Globals.Instance.IndicesTimer != null)
                {
                    Globals.Instance.IndicesTimer.Stop();
                    Globals.Instance.IndicesTimer.Start();
                }
                if (Globals.Instance.IndicesThread != null)
                {
                    if (Globals.Instance.IndicesThread.IsAlive)
                    {
                        Globals.Instance.IndicesThread.Abort();
                    }
                }
                this.ClearMarketIndices();
                if (Constants.IsNetworkAvailable)
                {
                    if (Globals.Instance.ClientManager.PrimClient.Connected)
                    {
                        Globals.Instance.SubscribeMarketIndices(TopBarData.lstMarketIndex, false, true);
                    }
                }
            }
            catch (Exception Ex)
            {
                Logger.Logger.WriteErrorLog("MainWindow_MarketIndicesChangeEvent " + Ex);
            }
        }

        private void RefreshTodaysEvents()
        {
            try
            {
                if (Globals.Instance.NetModifiedDate != null)
                {
                    if (ToolWndNewsNEvents != null)
                    {
                        if (ToolWndNewsNEvents.IsOpen)
                        {
                            if (TradeTigerClient.Reference.NETodaysEvents != null)
                            {
                                TradeTigerClient.Reference.NETodaysEvents.UpdateEvents(true);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteErrorLog(ex);
            }
        }
        #endregion

        private void RefreshSettings()
        {
            if (CustomMessageBox.CustomMessageBox.Show(MessageInfo.PREFERENCE_FACTORY_SETTING_MSG, Constants.MASTER_PELRALIX_APPLICATION_NAME, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, CustomMessageBox.CustomMessageBox.SetButtonFocus.First) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
            {
                this.FactorySettings_Click(null, null);
            }
        }

        private void NGDownload(bool IsDownloadAllowed)
        {
            try
            {
                if (IsDownloadAllowed)
                {
                    string downloadFilePath = string.Empty;

                    if (Environment.Is64BitOperatingSystem)
                    {
                        downloadFilePath = Constants.AddOnDownloadsPath + @"\GlobalNGSetup_X64.msi";
                        if (File.Exists(downloadFilePath))
                        {
                            File.Delete(@downloadFilePath);
                        }
                        Settings.DwnldComponent(Constants.AddOnDownloadsPath + "\\GlobalNGSetup_X64.msi", Constants.AddOnDownloadsPath);
                    }
                    else
                    {
                        downloadFilePath = Constants.AddOnDownloadsPath + @"\GlobalNGSetup.msi";
                        if (File.Exists(downloadFilePath))
                        {
                            File.Delete(@downloadFilePath);
                        }
                        Settings.DwnldComponent(Constants.AddOnDownloadsPath + "\\GlobalNGSetup.msi", Constants.AddOnDownloadsPath);
                    }
                    if (!string.IsNullOrEmpty(downloadFilePath))
                    {
                        if (File.Exists(downloadFilePath))
                        {
                            Process process = System.Diagnostics.Process.Start(downloadFilePath);
                            process.Exited += new EventHandler(Process_Exited);
                            process.WaitForExit();
                            if (process.ExitCode == 0)
                            {
                                Globals.CopyGlobalNGDllFiles();
                            }
                        }
                    }
                }
                else
                {
                    Logger.Logger.LogMessage("Download is in Progress. Please wait..");
                    CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show("Download is in Progress. Please wait..", Constants.MASTER_PELRALIX_APPLICATION_NAME, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteErrorLog("GlobalNGComponentDownload : ", ex);
            }
        }

        private void HideInfoBanner()
        {
            this.infoBanner.Visibility = Visibility.Collapsed;
        }

        private void CloseInfoBanner()
        {
            this.infoBanner.Visibility = Visibility.Collapsed;
        }

        private void UploadAnnualIncomeDocument()
        {
            Tuple<bool, string, string> result = Globals.GetSecureLink(WebLinks.AnnualIncomDocUploadLink);
            if (result.Item1)
            {
                if (!string.IsNullOrEmpty(result.Item2))
                {
                    this.LaunchCustomBrowser(result.Item2, "Annual Income", WebLinks.OpenNewWindow);
                    return;
                }
                Globals.ShowErrorMessage(MessageInfo.AnnualUploadErrorMsg + " Please try again later.", Globals.ApplicationTitle);
                Logger.Logger.LogMessage(MessageInfo.AnnualUploadErrorMsg + " Please try again later.");
                return;
            }
            string errorMessage = string.IsNullOrEmpty(result.Item3) ? MessageInfo.AnnualUploadErrorMsg : result.Item3;
            Globals.ShowErrorMessage(errorMessage, Globals.ApplicationTitle);
            Logger.Logger.LogMessage(MessageInfo.AnnualUploadErrorMsg + " : " + errorMessage);
        }

        private void ResetChartSettings()
        {
            this.ApplyDefaultChartSettings();
            GlobalChartSettings.chartSettingValues = ChartSettingsManager.LoadChartSettingValues();
            CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = CustomMessageBox.CustomMessageBox.Show("Chart settings have been reset.", Constants.MASTER_PELRALIX_APPLICATION_NAME, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
        }

        private void UpdateExchangeTime()
        {
            try
            {
                this.txtExchangeDate.Text = Constants.ExchangeTime.ToString("dd-MMM-yyyy");
                this.txtExchangeTime.Text = Constants.ExchangeTime.ToString("HH:mm:ss");
                this.txtStatusBarDate.Text = Constants.ExchangeTime.ToString("dd-MMM-yyyy");
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteErrorLog("UpdateExchangeTime : " + ex);
            }
        }

        private void ResetMarketStatus()
        {
            try
            {
                foreach (KeyValuePair<string, MarketStatus> item in Globals.DicMarketStatus)
                {
                    item.Value.DisplayStatus = "-";
                }
                if (this.MarketStatusGrid.DataContext != null)
                {
                    Grid grid = this.MarketStatusGrid;
                    KeyValuePair<string, MarketStatus> lastItem = Globals.DicMarketStatus.Last();
                    string marketName = lastItem.Key;
                    Dictionary<string, MarketStatus> dicMarketStatus = Globals.DicMarketStatus;
                    lastItem = Globals.DicMarketStatus.Last();
                    grid.DataContext = new { MarketName = marketName, MarketStatusList = dicMarketStatus, Status = lastItem.Value.Status };
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteErrorLog("ResetMarketStatus : " + ex.Message + " " + ex.StackTrace);
            }
        }
    }
}
