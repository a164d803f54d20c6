using ActiproSoftware.Windows.Controls.Docking;
using DevExpress.Xpf.Grid;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Windows.Controls;
using Microsoft.Windows.Controls.Ribbon;
using System;
using System.ComponentModel;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Xml.Serialization;
using Microsoft.Win32;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Ignite.View;
using Pelralix.TradeTiger.Ignite.ViewModel;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.SmartSearch;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.UserSettings;
using Timer = global::System.Threading.Timer;
namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        private void IGenLogSubMenu_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The kit opens only when login redirection data is present. Otherwise the click
                // does nothing.
                if (DcmBAS.getInstance().Tlogin.redirectionParamInfo.Item1 != null)
                {
                    DcmXMI.getInstance().openIgenKit(DcmBAS.getInstance().Tlogin.redirectionParamInfo.Item1.kycAppTokenNo, DcmBAS.getInstance().Tlogin.redirectionParamInfo.Item1.cmcCustId, DcmBAS.getInstance().Tlogin.redirectionParamInfo.Item1.gCUserId, DcmBAS.getInstance().Tlogin.redirectionParamInfo.Item1.gAmcCode, DcmBAS.getInstance().Tlogin.redirectionParamInfo.Item1.gBranchCode, IgenUpgrade.Classes.Constants.WindowsType.DISCLAIMER, new IGenUpgrade.DataGatherer());
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged under the upgrade module's logger, and the user sees no
                // message.
                IGenUpgrade.Logger.getInstance().Error("Exception" + ex.Message);
            }
        }

        void wt_UserMouseChanged()
        {
            // The call is marshalled to the UI thread because the event may be raised off it and
            // the labels are WPF controls. Invoke blocks the raising thread until the refresh
            // finishes.
            this.Dispatcher.Invoke(new Action(() =>
            {
                fetchMyLimitData();
            }));
        }

        /// <summary>
        /// update myaccount data on space bar. 
        /// </summary>
        private void fetchMyAccountData()
        {
            // With no rows in orderGridData nothing is refreshed, and the labels keep whatever
            // they showed before.
            if (orderGridData != null && orderGridData.Count != 0)
            {
                // A null isLimitMargin means no risk data has arrived yet. The method asks for it
                // and leaves every label unchanged, so the refresh has to be triggered again once
                // the data is in.
                if (InformationData.Instance.isLimitMargin == null)
                {
                    DcmBAS.getInstance().SendRiskDataRequest();
                    return;
                }
                lblTotalCollateralValue.Text = DrmBAS.getRiskData().TOTAL_COLLATERAL;
                lblAmtAvlForTrade.Text = DrmBAS.getRiskData().AVAILABLE_CASH;
                if (!string.IsNullOrEmpty(DcmBAS.getInstance().OptionInformation.NETOPTION))
                {
                    // With SPAN selected, the premium amount is shown before any limit-margin
                    // check. That makes the SPAN test inside the limit-margin chain below
                    // unreachable from this branch.
                    if (rbtnSPANUsed.IsChecked == true)
                    {
                        lblPayIn.Text = DrmBAS.getRiskData().PREMIUMAMOUNT;
                    }
                    else
                    {

                        // isLimitMargin is a nullable bool. It was already checked for null above,
                        // so this parse never sees an empty string. True means the pay-in is
                        // worked out locally as net pay-in limit minus a margin. False means a
                        // server-supplied field is shown as it is.
                        if (bool.Parse(InformationData.Instance.isLimitMargin.ToString()))
                        {

                            // The selected radio button is honoured only when its margin is
                            // non-zero. Otherwise the code falls back to the first non-zero
                            // margin, in the order exposure, peak, SPAN. If all three are zero,
                            // lblPayIn keeps its previous text.
                            if (InformationData.Instance.Exposure.Value != 0 && rbtnExposureUsed.IsChecked == true)
                            {
                                lblPayIn.Text = FetchTotalPayinLimit(DrmBAS.getRiskData().totNetPayinLimit, InformationData.Instance.Exposure).ToString();

                            }
                            else if (InformationData.Instance.PeakMargin.Value != 0 && rbtnExPeakUsed.IsChecked == true)
                            {
                                lblPayIn.Text = FetchTotalPayinLimit(DrmBAS.getRiskData().totNetPayinLimit, InformationData.Instance.PeakMargin).ToString();
                            }
                            else if (InformationData.Instance.Span.Value != 0 && rbtnSPANUsed.IsChecked == true)
                            {
                                lblPayIn.Text = FetchTotalPayinLimit(DrmBAS.getRiskData().totNetPayinLimit, InformationData.Instance.Span).ToString();
                            }
                            else
                            {
                                if (InformationData.Instance.Exposure.Value != 0)
                                {
                                    lblPayIn.Text = FetchTotalPayinLimit(DrmBAS.getRiskData().totNetPayinLimit, InformationData.Instance.Exposure).ToString();
                                }
                                else if (InformationData.Instance.PeakMargin.Value != 0)
                                {
                                    lblPayIn.Text = FetchTotalPayinLimit(DrmBAS.getRiskData().totNetPayinLimit, InformationData.Instance.PeakMargin).ToString();
                                }
                                else if (InformationData.Instance.Span.Value != 0)
                                {
                                    lblPayIn.Text = FetchTotalPayinLimit(DrmBAS.getRiskData().totNetPayinLimit, InformationData.Instance.Span).ToString();
                                }
                            }

                        }
                        else
                        {
                            if (rbtnExposureUsed.IsChecked == true)
                            {
                                lblPayIn.Text = DrmBAS.getRiskData().EXTENDED_LIMIT;
                            }
                            else if (rbtnExPeakUsed.IsChecked == true)
                            {
                                lblPayIn.Text = DrmBAS.getRiskData().Ext_Peak_Orders;
                            }
                            else if (rbtnSPANUsed.IsChecked == true)
                            {
                                lblPayIn.Text = DrmBAS.getRiskData().PREMIUMAMOUNT;
                            }
                        }
                    }

                }

                // This block runs after the NETOPTION branch and can overwrite lblPayIn. When
                // IsSpanMargin is true, the SPAN figure always wins, whatever radio button is
                // selected.
                if (float.TryParse(InformationData.Instance.Span.Value.ToString(), out float spanvalue))
                {
                    if (InformationData.Instance.isLimitMargin != null)
                    {
                        if (InformationData.Instance.IsSpanMargin == true)
                        {
                            if (bool.Parse(InformationData.Instance.isLimitMargin.ToString()))
                            {
                                lblPayIn.Text = FetchTotalPayinLimit(DrmBAS.getRiskData().totNetPayinLimit, spanvalue).ToString();
                            }
                            else
                            {
                                lblPayIn.Text = DrmBAS.getRiskData().PREMIUMAMOUNT;
                            }
                        }
                    }
                }
                // The margin and limit-used labels are refreshed on every call that gets past the
                // guards, even when NETOPTION is empty and the pay-in label was left alone.
                lblMarginAvlForTrade.Text = DrmBAS.getRiskData().netavailableMarginLimit.ToString();
                lblLimitUsed.Text = DrmBAS.getRiskData().totNetAvailableLimit;
            }
        }

        /// <summary>
        /// updates myAccount for more accurate data for CASH
        /// </summary>
        private void fetchMyLimitData()
        {
            // The flag is read once, before the labels are filled, so one refresh uses a single
            // value throughout.
            bool isExposureMarginValue = InformationData.Instance.isExposureMarginValue;

            if (orderGridData != null && orderGridData.Count != 0)
            {
                // Same guard as in fetchMyAccountData: request the risk data and return without
                // touching the labels.
                if (InformationData.Instance.isLimitMargin == null)
                {
                    DcmBAS.getInstance().SendRiskDataRequest();
                    return;
                }
                lblTotalCollateralValue.Text = DrmBAS.getRiskData().TOTAL_COLLATERAL;
                lblAmtAvlForTrade.Text = DrmBAS.getRiskData().AVAILABLE_CASH;
                if (!string.IsNullOrEmpty(DcmBAS.getInstance().OptionInformation.NETOPTION))
                {
                    if (rbtnSPANUsed.IsChecked == true)
                    {
                        lblPayIn.Text = DrmBAS.getRiskData().PREMIUMAMOUNT;
                    }
                    else
                    {
                        // Unlike fetchMyAccountData, limit-margin mode here always subtracts the
                        // exposure margin, whichever radio button is checked. Exposure must be
                        // non-null or .Value throws.
                        if (bool.Parse(InformationData.Instance.isLimitMargin.ToString()))
                        {
                            lblPayIn.Text = FetchTotalPayinLimit(DrmBAS.getRiskData().totNetPayinLimit, InformationData.Instance.Exposure).ToString();

                        }
                        else
                        {
                            if (rbtnExposureUsed.IsChecked == true)
                            {
                                lblPayIn.Text = DrmBAS.getRiskData().EXTENDED_LIMIT;
                            }
                            else if (rbtnExPeakUsed.IsChecked == true)
                            {
                                lblPayIn.Text = DrmBAS.getRiskData().Ext_Peak_Orders;
                            }
                            else if (rbtnSPANUsed.IsChecked == true)
                            {
                                lblPayIn.Text = DrmBAS.getRiskData().PREMIUMAMOUNT;
                            }
                        }
                    }

                }

                // In limit-margin mode the extended margin is always shown. Otherwise
                // isExposureMarginValue decides between the extended margin and the peak margin.
                if (InformationData.Instance.isLimitMargin == true)
                {
                    lblMarginAvlForTrade.Text = DrmBAS.getRiskData().xtdMargin.ToString();
                }
                else
                {
                    lblMarginAvlForTrade.Text = isExposureMarginValue ? DrmBAS.getRiskData().xtdMargin.ToString() : DrmBAS.getRiskData().peakMargin.ToString();
                }

                lblLimitUsed.Text = DrmBAS.getRiskData().totNetAvailableLimit;
            }
        }
    }
}
