using Microsoft.Windows.Controls;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.UserSettings;
using FeedStructures;
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Drawing;
using System.Net.NetworkInformation;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using static System.Windows.Forms.AxHost;
using DevExpress.Xpf.Core.Native;
using Timer = System.Timers.Timer;
using Point = System.Windows.Point;
using Application = System.Windows.Application;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
	{
		private const string SelectedMenuItemMark = "";

		/// <summary>
		/// Attaches the chart context menu items to their handlers. Every line uses +=, so calling
		/// this more than once would attach duplicates and each click would run its handler again.
		/// The items are wired in order, so an exception stops the wiring at that point. Items that
		/// come after the failing one stay unwired, and only a log entry shows it.
		/// </summary>
		private void InitHandlerForChartContextMenu()
		{
			try
			{
				contextMenu.mnuWPFChartChangeScrip.Click += mnuWPFChartChangeScrip_Click;
				contextMenu.mnuWPFChartSymbol.Click += mnuWPFChartSymbol_Click;
				contextMenu.mnuWPFChartText.Click += mnuWPFChartText_Click;
				contextMenu.mnuWPFChartPeriod0.Click += mnuWPFChartPeriod0_Click;
				contextMenu.mnuWPFChartPeriod1.Click += mnuWPFChartPeriod1_Click;
				contextMenu.mnuWPFChartPeriod3.Click += mnuWPFChartPeriod3_Click;
				contextMenu.mnuWPFChartPeriod5.Click += mnuWPFChartPeriod5_Click;
				contextMenu.mnuWPFChartPeriod10.Click += mnuWPFChartPeriod10_Click;
				contextMenu.mnuWPFChartPeriod15M.Click += mnuWPFChartPeriod15M_Click;
				contextMenu.mnuWPFChartPeriod30.Click += mnuWPFChartPeriod30_Click;
				contextMenu.mnuWPFChartPeriod60.Click += mnuWPFChartPeriod60_Click;
				contextMenu.mnuWPFChartPeriod5Day.Click += mnuWPFChartPeriod5Day_Click;
                contextMenu.mnuWPFChartPeriodCustom.Click += mnuWPFChartPeriodCustom_Click;
				contextMenu.mnuWPFChartPeriodIntraday.Click += mnuWPFChartPeriodIntraday_Click;
				contextMenu.mnuWPFChartPeriodDaily.Click += mnuWPFChartPeriodDaily_Click;
				contextMenu.mnuWPFChartPeriodWeekly.Click += mnuWPFChartPeriodWeekly_Click;
				contextMenu.mnuWPFChartPeriodMonthly.Click += mnuWPFChartPeriodMonthly_Click;
				contextMenu.mnuWPFChartPeriodQuarterly.Click += mnuWPFChartPeriodQuarterly_Click;
				contextMenu.mnuWPFChartPeriodHalfYearly.Click += mnuWPFChartPeriodHalfYearly_Click;
				contextMenu.mnuWPFChartPeriodYearly.Click += mnuWPFChartPeriodYearly_Click;
				contextMenu.mnuWPFChartLine.Click += mnuWPFChartLine_Click;
				contextMenu.mnuWPFChartBar.Click += mnuWPFChartBar_Click;
				contextMenu.mnuWPFChartCandleStick.Click += mnuWPFChartCandleStick_Click;
				contextMenu.mnuWPFChartPolyLine.Click += mnuWPFChartPolyLine_Click;
				contextMenu.mnuWPFChartSaveFile.Click += mnuWPFChartSaveFile_Click;
                contextMenu.mnuWPFChartSaveImage.Click += mnuWPFChartSaveImage_Click;
				contextMenu.mnuWPFChartSave.Click += mnuWPFChartSave_Click;
				contextMenu.mnuWPFChartLoad.Click += mnuWPFChartLoad_Click;
				contextMenu.mnuWPFChartLogScale.Click += mnuWPFChartLogScale_Click;
                contextMenu.mnuWPFChartAdjustCorpAction.Click += mnuWPFChartAdjustCorpAction_Click;
                contextMenu.mnuFormatCandleStickPattern.Click += mnuFormatCandleStickPattern_Click;
				contextMenu.mnuWPFChartRSI.Click += mnuWPFChartRSI_Click;
				contextMenu.mnuWPFChartSTOC.Click += mnuWPFChartSTOC_Click;
				contextMenu.mnuWPFChartROC.Click += mnuWPFChartROC_Click;
				contextMenu.mnuWPFChartMovingAvg.Click += mnuWPFChartMovingAvg_Click;
				contextMenu.mnuWPFChartBolBand.Click += mnuWPFChartBolBand_Click;
				contextMenu.mnuWPFChartMACD.Click += mnuWPFChartMACD_Click;
				contextMenu.mnuWPFChartMACDHistogram.Click += mnuWPFChartMACDHistogram_Click;
				contextMenu.mnuWPFChartKST.Click += mnuWPFChartKST_Click;
				contextMenu.mnuWPFChartADX.Click += mnuWPFChartADX_Click;
				contextMenu.mnuWPFChartCCI.Click += mnuWPFChartCCI_Click;
				contextMenu.mnuWPFChartMovingAvgDouble.Click += mnuWPFChartMovingAvgDouble_Click;
				contextMenu.mnuWPFChartATR.Click += mnuWPFChartATR_Click;
				contextMenu.mnuWPFChartFullScreen.Click += mnuWPFChartFullScreen_Click;
				contextMenu.mnuWPFChartDataWindow.Click += mnuWPFChartDataWindow_Click;
				contextMenu.mnuWPFChartDataListing.Click += mnuWPFChartDataListing_Click;
				contextMenu.mnuWPFChartVolumePlus.Click += mnuWPFChartVolumePlus_Click;
				contextMenu.mnuWPFChartScripSummary.Click += mnuWPFChartScripSummary_Click;
				contextMenu.mnuWPFChartFormatTool.Click += mnuWPFChartFormatTool_Click;
				contextMenu.mnuWPFChartTrendLine.Click += mnuWPFChartTrendLine_Click;
				contextMenu.mnuWPFChartFreeLine.Click += mnuWPFChartFreeLine_Click;
				contextMenu.mnuWPFChartRetracementLine.Click += mnuWPFChartRetracementLine_Click;
				contextMenu.mnuWPFChartFibonacciExtension.Click += mnuWPFChartFibonacciExtension_Click;
				contextMenu.mnuWPFChartVerticalLine.Click += mnuWPFChartVerticalLine_Click;
				contextMenu.mnuWPFChartHorizontalLine.Click += mnuWPFChartHorizontalLine_Click;
				contextMenu.mnuWPFChartRemoveAllTools.Click += mnuWPFChartRemoveAllTools_Click;
				contextMenu.mnuWPFChartZoomIn.Click += mnuWPFChartZoomIn_Click;
				contextMenu.mnuWPFChartZoomOut.Click += mnuWPFChartZoomOut_Click;
				contextMenu.mnuWPFChartZoomBox.Click += mnuWPFChartZoomBox_Click;
				contextMenu.mnuWPFChartZoomReset.Click += mnuWPFChartZoomReset_Click;
				contextMenu.mnuWPFChartTemplateSave.Click += mnuWPFChartTemplateSave_Click;
				contextMenu.mnuWPFChartTemplateLoad.Click += mnuWPFChartTemplateLoad_Click;

				// These study toggles share one handler, which tells them apart by the clicked
				// item's DataContext.
				contextMenu.mnuWPFChartOpenInterest.Click += mnuWPFChartAdvanceGraphOptions_Click;
				contextMenu.mnuWPFChartPutCallRatio.Click += mnuWPFChartAdvanceGraphOptions_Click;
				contextMenu.mnuWPFChartVolatility.Click += mnuWPFChartAdvanceGraphOptions_Click;
				contextMenu.mnuWPFChartWeighted.Click += mnuWPFChartAdvanceGraphOptions_Click;
                contextMenu.mnuWPFChartDeliveryPercent.Click += mnuWPFChartAdvanceGraphOptions_Click;

                contextMenu.mnuWPFChartRefreshChart.Click += mnuWPFChartRefreshChart_Click;
                contextMenu.mnuWPFChartFormatChart.Click += mnuWPFChartFormatChart_Click;
                contextMenu.mnuWPFChartFormatIndicator.Click += mnuWPFChartFormatIndicator_Click;

                // Every bullish and bearish pattern item shares one handler, so the pattern has to
                // be identified from the sender, not from the event.
                contextMenu.mnuWPFChartBullishEngulf.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBullishPiercingLine.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBullishThreeInsideUp.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBullishThreeOutSideUp.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBullishHarami.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBullishThreeWhiteSoldiers.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBullishAbandonedBaby.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBullishGapUp.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBullishDragonFlyDoji.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBullishGraveStoneDoji.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBullishMorningDojiStar.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBullishMorningStar.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBullishHammer.Click += mnuWPFChartCandleStickPattern_Click;

                contextMenu.mnuWPFChartBearishEngulf.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBearishDarkCloudCover.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBearishThreeInsideDown.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBearishThreeOutSideDown.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBearishHarami.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBearishThreeBlackCrows.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBearishAbandonedBaby.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBearishGapDown.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBearishDragonFlyDoji.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBearishGraveStoneDoji.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBearishEveningDojiStar.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBearishEveningStar.Click += mnuWPFChartCandleStickPattern_Click;
                contextMenu.mnuWPFChartBearishHangingMan.Click += mnuWPFChartCandleStickPattern_Click;
			}
			catch (Exception ex)
			{
				Logger.Logger.Instance.LogException(ex);
			}
		}

        private void mnuFormatCandleStickPattern_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Turns the chart ribbon buttons on or off together. The same flag goes to every button,
        /// so no partial state is set here. If one call throws, the buttons after it keep their old
        /// state.
        /// </summary>
        private void EnableChartMenuItems(bool enable)
		{
			try
			{
				GlobalMethods.SetIsEnabled(afq, enable);
				GlobalMethods.SetIsEnabled(afi, enable);
				GlobalMethods.SetIsEnabled(afj, enable);
				GlobalMethods.SetIsEnabled(aek, enable);
				GlobalMethods.SetIsEnabled(ael, enable);
				GlobalMethods.SetIsEnabled(aem, enable);
				GlobalMethods.SetIsEnabled(aen, enable);
				GlobalMethods.SetIsEnabled(afg, enable);
				GlobalMethods.SetIsEnabled(afh, enable);
				GlobalMethods.SetIsEnabled(afl, enable);
				GlobalMethods.SetIsEnabled(afm, enable);
				GlobalMethods.SetIsEnabled(afn, enable);
				GlobalMethods.SetIsEnabled(afp, enable);
				GlobalMethods.SetIsEnabled(afs, enable);
				GlobalMethods.SetIsEnabled(aft, enable);
				GlobalMethods.SetIsEnabled(aga, enable);
				GlobalMethods.SetIsEnabled(afr, enable);
				GlobalMethods.SetIsEnabled(afv, enable);
				GlobalMethods.SetIsEnabled(afw, enable);
				GlobalMethods.SetIsEnabled(afx, enable);
				GlobalMethods.SetIsEnabled(afy, enable);
				GlobalMethods.SetIsEnabled(afz, enable);
				GlobalMethods.SetIsEnabled(afk, enable);
			}
			catch (Exception ex)
			{
				Logger.Logger.Instance.LogException(ex);
			}
		}
        /// <summary>
        /// Marks the current chart type, data setting and period in the chart context menu. Each
        /// argument is a MenuItem or null. Which ones are non-null picks the branch: all three,
        /// data and period only, or chart type and data only. Any other mix clears all three marks.
        /// The fields lg, lh and li hold the items marked last time, so each previous mark can be
        /// undone before a new one is set.
        /// </summary>
        public void WPFChartContextMenuHighLights(object senderChartType, object senderDataType, object senderInterval)
        {
            MenuItem menuItemChartType = null;
            MenuItem menuItemData = null;
            MenuItem menuItemTimePeriod = null;

            try
            {
                // Runs before the branch logic on every call, so each branch starts from the
                // default selection state.
                RestoreToDefaultSelectionMenuItem();

                // All three given. Each group follows the same order: restore the old item's
                // header from its DataContext, append the mark to the new item, then remember the
                // new item. If the old item is restored after the new one is marked, reselecting
                // the same item would lose its mark.
                if (senderChartType != null && senderDataType != null && senderInterval != null)
                {
                    menuItemChartType = senderChartType as MenuItem;
                    // lg is null before the first selection, so the restore is skipped then.
                    if (lg != null)
                    {
                        lg.Header = lg.DataContext;
                    }
                    if (menuItemChartType != null)
                    {
                        // The header is rebuilt from DataContext rather than appended to the
                        // current Header. Selecting the same item twice therefore never adds the
                        // mark twice. A null DataContext leaves only the mark.
                        menuItemChartType.Header = menuItemChartType.DataContext?.ToString() + SelectedMenuItemMark;
                    }
                    // Stored even when the cast failed, so lg can become null here. The next call
                    // then has nothing to restore.
                    lg = menuItemChartType;

                    menuItemData = senderDataType as MenuItem;
                    if (lh != null)
                    {
                        lh.Header = lh.DataContext;
                    }
                    if (menuItemData != null)
                    {
                        menuItemData.Header = menuItemData.DataContext?.ToString() + SelectedMenuItemMark;
                    }
                    lh = menuItemData;

                    menuItemTimePeriod = senderInterval as MenuItem;
                    if (menuItemTimePeriod != null)
                    {
                        // The period item's DataContext also becomes the ribbon button label.
                        // Unlike the header lines, this has no null-conditional, so a null
                        // DataContext throws here. The exception is logged and the rest of the
                        // update is skipped.
                        aen.Label = menuItemTimePeriod.DataContext.ToString();

                        if (li != null)
                        {
                            li.Header = li.DataContext;
                        }
                        menuItemTimePeriod.Header = menuItemTimePeriod.DataContext?.ToString() + SelectedMenuItemMark;
                        // li is replaced only when the cast succeeded. A non-MenuItem period
                        // argument keeps the previous period marked.
                        li = menuItemTimePeriod;
                    }
                }
                else if (senderDataType != null && senderInterval != null)
                {
                    menuItemData = senderDataType as MenuItem;
                    if (lh != null)
                    {
                        lh.Header = lh.DataContext;
                    }
                    if (menuItemData != null)
                    {
                        menuItemData.Header = menuItemData.DataContext?.ToString() + SelectedMenuItemMark;
                    }
                    lh = menuItemData;

                    menuItemTimePeriod = senderInterval as MenuItem;
                    if (menuItemTimePeriod != null)
                    {
                        aen.Label = menuItemTimePeriod.DataContext.ToString();

                        if (li != null)
                        {
                            li.Header = li.DataContext;
                        }
                        menuItemTimePeriod.Header = menuItemTimePeriod.DataContext?.ToString() + SelectedMenuItemMark;
                        li = menuItemTimePeriod;
                    }

                    // Clears the chart type mark only after the other two groups are done, so an
                    // exception above leaves it in place.
                    if (lg != null)
                    {
                        lg.Header = lg.DataContext;
                    }
                }
                else if (senderChartType != null && senderDataType != null)
                {
                    menuItemChartType = senderChartType as MenuItem;
                    if (lg != null)
                    {
                        lg.Header = lg.DataContext;
                    }
                    if (menuItemChartType != null)
                    {
                        menuItemChartType.Header = menuItemChartType.DataContext?.ToString() + SelectedMenuItemMark;
                    }
                    lg = menuItemChartType;

                    menuItemData = senderDataType as MenuItem;
                    if (menuItemData != null)
                    {
                        // Same rule as the period label: a null DataContext throws before the data
                        // header is touched.
                        aen.Label = menuItemData.DataContext.ToString();

                        if (lh != null)
                        {
                            lh.Header = lh.DataContext;
                        }
                        menuItemData.Header = menuItemData.DataContext?.ToString() + SelectedMenuItemMark;
                        lh = menuItemData;
                    }

                    if (li != null)
                    {
                        li.Header = li.DataContext;
                    }
                }
                else
                {
                    if (lg != null)
                    {
                        lg.Header = lg.DataContext;
                    }
                    if (li != null)
                    {
                        li.Header = li.DataContext;
                    }
                    if (lh != null)
                    {
                        lh.Header = lh.DataContext;
                    }
                }
                
            }
            catch (Exception ex)
            {
                // This method logs the text through LogMessage, while the other handlers in this
                // file use LogException.
                Logger.Logger.Instance.LogMessage(ex.ToString());
            }
		}

		private void InvokeMenuItemClickHandlerForChart(string senderMsg)
		{

		}
        /// <summary>
        /// Every zoom and drawing handler below acts on whatever GlobalMethods.GetGraphBoard()
        /// returns when the click happens. Any exception from the helper is logged and swallowed,
        /// so a failed action shows the user nothing.
        /// </summary>
        private void mnuWPFChartZoomReset_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                HelperClass.ZoomChart(GlobalMethods.GetGraphBoard(), null);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        private void mnuWPFChartZoomBox_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                HelperClass.ZoomBoxChart(GlobalMethods.GetGraphBoard(), null);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        private void mnuWPFChartZoomOut_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                HelperClass.ZoomOutChart(GlobalMethods.GetGraphBoard(), null);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        private void mnuWPFChartZoomIn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                HelperClass.ZoomInChart(GlobalMethods.GetGraphBoard(), null);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        public void mnuWPFChartFullScreen_Click(object sender, RoutedEventArgs e)
        {
        }

        private void mnuWPFChartRemoveAllTools_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                HelperClass.SendRemoveAllMessage(GlobalMethods.GetGraphBoard(), null);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        private void mnuWPFChartHorizontalLine_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                HelperClass.AddHorizontalLine(GlobalMethods.GetGraphBoard(), null);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        private void mnuWPFChartVerticalLine_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                HelperClass.AddVerticalLine(GlobalMethods.GetGraphBoard(), null);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        private void mnuWPFChartFibonacciExtension_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                HelperClass.AddDxWPFChartFibonacci(GlobalMethods.GetGraphBoard(), null);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        private void mnuWPFChartRetracementLine_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                HelperClass.AddDxWPFChartRetracement(GlobalMethods.GetGraphBoard(), null);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        private void mnuWPFChartFreeLine_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                HelperClass.AddDxWPFChartFree(GlobalMethods.GetGraphBoard(), null);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        private void mnuWPFChartTrendLine_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                HelperClass.AddTrendLine(GlobalMethods.GetGraphBoard(), null);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        private void mnuWPFChartFormatTool_Click(object sender, RoutedEventArgs e)
        {
        }

        private void mnuWPFChartSymbol_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                HelperClass.AddSymbol(GlobalMethods.GetGraphBoard(), null);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        private void mnuWPFChartText_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                HelperClass.AddText(GlobalMethods.GetGraphBoard(), null);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }


        /// <summary>
        /// The chart identifier message goes out before the add-scrip popup opens. The popup is
        /// then launched for the chart view key.
        /// </summary>
        private void mnuWPFChartChangeScrip_Click(object sender, RoutedEventArgs e)
        {
           try
           {
               Utilities.SendChartIdentifierMessage(this, CurrentInteractionLayerConstants.CurrentChartOriginator, null, false);
               HelperClass.LaunchAddScripPopup(GlobalMethods.GetGraphBoard(), TradeTigerViewKeys.Chart);

           }
           catch (Exception ex)
           {
               Logger.Logger.Instance.LogException(ex);
           }
		}

        private void mnuWPFChartScripSummary_Click(object sender, RoutedEventArgs e)
        {
        }

        private void mnuWPFChartVolumePlus_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Toggles a study item's checked state, then sets its header from the new state. The
        /// header must be computed after the toggle, because it reads IsChecked again. A sender
        /// that is not a MenuItem is ignored.
        /// </summary>
        public void mnuWPFChartAdvanceGraphOptions_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MenuItem e1 = sender as MenuItem;
                if (e1 == null)
                {
                    return;
                }

                GlobalMethods.SetIsChecked(e1, !GlobalMethods.GetIsChecked(e1));
                // When the item is checked, the header text swaps the Show resource string for the
                // Hide one. When it is unchecked, Hide is swapped back to Show.
                GlobalMethods.SetHeader(e1, GlobalMethods.GetIsChecked(e1) ? GlobalMethods.GetLclString(GlobalMethods.ToString(e1), ResourceManager.GetString("58263" /* Hide  */), ResourceManager.GetString("58264" /* Show  */)) : GlobalMethods.GetLclString(GlobalMethods.ToString(e1), ResourceManager.GetString("58264" /* Show  */), ResourceManager.GetString("58263" /* Hide  */)));
                // Enum.Parse throws if the DataContext text is not a StudyType name. The exception
                // lands in the catch after the check state and header have already changed.
                Constants.StudyType studyType = (Constants.StudyType)Enum.Parse(typeof(Constants.StudyType), GlobalMethods.ToString(e1.DataContext));
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        private void mnuWPFChartDataListing_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                HelperClass.ShowDataListWindow(GlobalMethods.GetGraphBoard());
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Flips the data window on the current graph board. The checked state is then read from
        /// the board found by the recently opened graph key, which is looked up again separately.
        /// If that lookup returns something that is not a GraphContainer, the 'as' cast gives null
        /// and the next line throws, which is logged.
        /// </summary>
        private void mnuWPFChartDataWindow_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Passes the opposite of the current ShowDataWindow value, so each click toggles
                // it.
                HelperClass.SetDataWindow(GlobalMethods.GetGraphBoard(), (GlobalMethods.GetGraphBoard()).WPFDataWindow.ShowDataWindow == false);
                var graphContainer = GlobalMethods.GetGraphBoard(HelperClass.DicGraphCollection, (string)Constants.RecentlyOpenedGraph) as GraphContainer;
                // Reads ShowDataWindow after SetDataWindow has run, so the check mark follows the
                // new state.
                GlobalMethods.SetIsChecked(graphContainer, graphContainer.WPFDataWindow.ShowDataWindow);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        private void mnuWPFChartATR_Click(object sender, RoutedEventArgs e)
        {
        }

        private void mnuWPFChartMovingAvgDouble_Click(object sender, RoutedEventArgs e)
        {
        }

        private void mnuWPFChartCCI_Click(object sender, RoutedEventArgs e)
        {
        }

        private void mnuWPFChartADX_Click(object sender, RoutedEventArgs e)
        {
        }

        private void mnuWPFChartKST_Click(object sender, RoutedEventArgs e)
        {
        }

        private void mnuWPFChartMACDHistogram_Click(object sender, RoutedEventArgs e)
        {
        }

        private void mnuWPFChartMACD_Click(object sender, RoutedEventArgs e)
        {
        }

        private void mnuWPFChartBolBand_Click(object sender, RoutedEventArgs e)
        {
        }

	}
}
