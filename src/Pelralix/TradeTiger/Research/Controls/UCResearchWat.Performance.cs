using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.Tools;
using Xceed.Zip;
using DevExpress.Xpf.Grid;
using DevExpress.XtraPrinting;

namespace Pelralix.TradeTiger.Research.Controls
{
    public partial class UCResearchWat
    {
        public string KnowthisProductLink
        {
            set
            {
                tg.ResearchProductToOpen = value;
            }
        }

        #region Function to Fill Res_Performance data on Grid
        private void DrawPerformance()
        {
            try
            {
                // The grid is refilled on the UI thread. Calls from other threads are re-posted
                // through the Dispatcher and return at once without waiting.
                if (Dispatcher.CheckAccess() == false)
                {
                    Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (System.Threading.ThreadStart)(() =>
                    {
                        DrawPerformance();
                    }));
                }
                else
                {
                    FillPerformanceGrid();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseError(LanguageManager.Reference.GetValue("RESEARCH014"), ex);
            }
        }

        private void FillPerformanceGrid()
        {
            try
            {
                lock (ti)
                {
                    // ItemsSource is cleared first so that the grid rebinds even when the same
                    // collection is assigned again. A product type with no case leaves the grid
                    // empty.
                    ti.ItemsSource = null;
                    switch (currentProductType)
                    {
                        case "IntraDaySimple":
                            ti.ItemsSource = ((IEnumerable<SimpleResearchCall>)((Functions.GetResearchMidCall().objResIntraday)));
                            break;
                        case "BTST":
                            ti.ItemsSource = ((IEnumerable<SimpleResearchCall>)((Functions.GetResearchMidCall().objResBTST)));
                            break;
                        case "MID":
                            ti.ItemsSource = ((IEnumerable<SimpleResearchCall>)((Functions.GetResearchMidCall().objResMID)));
                            break;
                        case "Momentum":
                            ti.ItemsSource = ((IEnumerable<SimpleResearchCall>)((Functions.GetResearchMidCall().objResMomentum)));
                            break;
                        case "Positional":
                            ti.ItemsSource = ((IEnumerable<SimpleResearchCall>)((Functions.GetResearchMidCall().objResPositional)));
                            break;
                        case "Hot Chocolate":
                            ti.ItemsSource = ((IEnumerable<SimpleResearchCall>)((Functions.GetResearchMidCall().objResHotChocolates)));
                            break;
                        case "Smart Trade Ideas":
                            ti.ItemsSource = ((IEnumerable<SimpleResearchCall>)((Functions.GetResearchMidCall().objResSmartTradeIdeas)));
                            break;
                        case "Top 5 Stock":
                            ti.ItemsSource = ((IEnumerable<SimpleResearchCall>)((Functions.GetResearchMidCall().objResSmartTrade250)));
                            break;
                        case "Best 10 Stock":
                            ti.ItemsSource = ((IEnumerable<SimpleResearchCall>)((Functions.GetResearchMidCall().objResSmartTrade500)));
                            break;
                        case "Top 20 Stock":
                            ti.ItemsSource = ((IEnumerable<SimpleResearchCall>)((Functions.GetResearchMidCall().objResSmartTradeMega)));
                            break;
                        case "IntraDayAdvanced":
                            ti.ItemsSource = ((IEnumerable<AdvancedResearchCall>)((Functions.GetResearchMidCall().objResDeliverySeries)));
                            break;
                        case "Option Analyser":
                            ti.ItemsSource = ((IEnumerable<SimpleResearchCall>)((Functions.GetResearchMidCall().objResNiftyDerivatives)));
                            break;
                        case "Technical View":
                            ti.ItemsSource = ((IEnumerable<AdvancedResearchCall>)((Functions.GetResearchMidCall().objResNiftyDerivStrategy)));
                            break;
                        case "En2en":
                            ti.ItemsSource = ((IEnumerable<SimpleResearchCall>)((Functions.GetResearchMidCall().objResAlphaDelivery)));
                            break;
                        case "Premium Technical View":
                            ti.ItemsSource = ((IEnumerable<SimpleResearchCall>)((Functions.GetResearchMidCall().objResPremiumTechnicalView)));
                            break;
                    }
                    GridControlService.ApplyTTGridDefaultSetting(ti);
                    NotifyPropertyChanged(this);
                    // A handler is added on every refill and is never removed here, so repeated
                    // refills attach gridControl_LayoutUpdated more than once.
                    ti.LayoutUpdated += new EventHandler(gridControl_LayoutUpdated);
                }
            }
            catch (Exception exInner)
            {
                GeneralEvents.Reference.RaiseError(LanguageManager.Reference.GetValue("RESEARCH015"), exInner);
            }
        }
        #endregion
		public void ProcessSubscripUnSubscriptionForRsrchWat()
		{
			try
			{
				// Each tab header must be a StackPanel whose second child is a TextBlock holding
				// the exchange name; any other header shape throws and skips the remaining tabs.
				foreach (TabItem e in tg.researchTabControl.Items)
				{
					string exchange = (((StackPanel)(e.Header)).Children[1] as TextBlock).Text;
					NativeMethods.AddExchangeToSubscriber(DataSource.Reference, "ResearchWatch", exchange);
				}

				// Runs only after every open exchange has been added to the "ResearchWatch"
				// subscriber, once per call of this method.
				NativeMethods.ClearWatchData(DataSource.Reference, "ResearchWatch");
			}
			catch (Exception _e)
			{
				GeneralEvents.Reference.OnAppLog(this, "UCResearchWat.ProcessSubscripUnSubscriptionForRsrchWat : " + _e.Message + " : " + _e.Source);
			}
		}

    }
}
