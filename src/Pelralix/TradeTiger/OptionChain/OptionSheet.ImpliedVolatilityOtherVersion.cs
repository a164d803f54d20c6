using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.DataModel;
using System.Windows.Controls.Primitives;
using DevExpress.Data;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Media.Effects;
using DevExpress.Xpf.Editors;
using System.Windows.Interop;
using System.Windows.Documents.Serialization;
using System.Windows.Threading;
using DevExpress.Xpf.Grid;
using DevExpress.XtraPrinting;
using System.Windows.Shell;
using System.Drawing.Printing;

using System.Text;
using Pelralix.TradeTiger.Tools;//RI_7944


namespace Pelralix.TradeTiger.OptionChain
{
	/// <summary>
	/// Interaction logic for OptionSheet.xaml
	/// </summary>
	public partial class OptionSheet : UserControl, INotifyPropertyChanged
	{
		//Panel Visual enchancement-Option sheet-start
        private void CalculateIV(CallsNPuts Movement, float strikePrice, string callput)
        {
            try
            {
                //Call Option IV and P&L calculation START
                decimal newIV = 0;

                if (Movement == null)  //RI_Optimize
                    return; 

                //Convert input values
                double LTP = Math.Round(Convert.ToDouble(_lastTradedPrice), 2);

                if (LTP <= 0)
                    return;

                double ltpOfUnderlying = 0;

                DerivativeOptionChain objOptionChain = GetSelectedOptionChain();
                if (objOptionChain != null)
                {
                    if (callput.Equals("CE") && objOptionChain.CallMarketWatchItem != null)
                    { ltpOfUnderlying = (double)objOptionChain.CallMarketWatchItem.LastTradedPrice; }
                    else if (callput.Equals("PE") && objOptionChain.PutMarketWatchItem != null)
                    { ltpOfUnderlying = (double)objOptionChain.PutMarketWatchItem.LastTradedPrice; }

                    if (ltpOfUnderlying <= 0) return;
                    ltpOfUnderlying /= 100d;
                }
 
                //RI_1334
                double istrikePrice = 0;
                
                //RI_1368
                DateTime CurrentDate = CommonFunctions.CommonFunctions.GetMonthYearDateTime(this.LoginDateTime());
                TimeSpan namountOfTime;
                
                //RI_1338
                DateTime exchTime = Constants.ExchangeTime;
                namountOfTime = CurrentDate - exchTime;

                double ndaytimetomaturity = Math.Round(((Convert.ToDouble(namountOfTime.TotalDays)) / 365), 4);

                //RI_1340
                double k = LTP * Math.Exp(-1 * istrikePrice * ndaytimetomaturity);//</RI_1334>

                double Xval = Convert.ToDouble(strikePrice);

                //RI_1338
                double prcB6Option = LTP;  //7591_536

                double RiskFreeRate = 0.10; //RI_3138

                //Adjusted risk = (RiskFreeRate - Dividend + (Volitality Sq.)/2) x (no. of days to maturity)/365
                double adjustedRisk = (RiskFreeRate - istrikePrice + Math.Pow(ltpOfUnderlying, 2) / 2) * (ndaytimetomaturity);

                //Adjusted volatility = Volitality x Sqrt ((no. of days to maturity) / 365)
                double adjustedVol = (ltpOfUnderlying) * Math.Sqrt(ndaytimetomaturity);

                //Calculate d1 and d2
                double d1 = (Math.Log(prcB6Option / Xval) + adjustedRisk) / adjustedVol;

                double d2 = d1 - adjustedVol;

                double normX1 = NORMSDIST(d1);//RI_3172

                Double secondCalc = Xval * Math.Exp(-1 * RiskFreeRate * ndaytimetomaturity);

                double normX2 = NORMSDIST(d2);

                double normXNeg1 = NORMSDIST(-1 * d1);

                double normXNeg2 = NORMSDIST(-1 * d2);


                if (callput.Equals("CE"))
                {
                    ///RI_3030
                    Movement.Predict = (float)Math.Round(k * normX1 - secondCalc * normX2, 2);
                    //RI_3139
                    newIV = (decimal)(normX1 * Math.Exp(-1 * istrikePrice * ndaytimetomaturity));

                }
                else if (callput.Equals("PE"))
                {
                   ///RI_3030
                    Movement.Predict = (float)Math.Round(secondCalc * normXNeg2 - k * normXNeg1, 2);
                    ///RI_3139
                    newIV = (decimal)(Math.Exp(-istrikePrice * ndaytimetomaturity) * (normX1 - 1));

                }
          
               //RI_3172
                Movement.IV = (float)(double)Math.Round(newIV * 100, 2);
                //RI_3138
                Movement.Reward = 100 - Movement.IV;

            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, Messages.error_OptionSheet_CalculateIV + ex.StackTrace + Messages.error_messagebox_title + ex.Message);
            }
        }
        //Panel Visual enchancement-Option sheet-end

        private void ShowGreeksColumns(bool? showGreeks = null)
        {
            try
            {
                bool isGreeks = _isGreeksView;
                if (showGreeks.HasValue)
                {
                    isGreeks = showGreeks.Value;
                }

                if (!RestoreColumnLayout(new bool?(isGreeks)))
                {
                    Chng.ShowInColumnChooser = !isGreeks;
                    BestBids.ShowInColumnChooser = !isGreeks;
                    LTP.ShowInColumnChooser = !isGreeks;
                    Ico.ShowInColumnChooser = !isGreeks;
                    OpenInterest.ShowInColumnChooser = !isGreeks;
                    Bidqty.ShowInColumnChooser = true;
                    Bid.ShowInColumnChooser = !isGreeks;
                    Offer.ShowInColumnChooser = !isGreeks;
                    OfferQty.ShowInColumnChooser = !isGreeks;
                    Volume.ShowInColumnChooser = !isGreeks;
                    Strikeprice.ShowInColumnChooser = !isGreeks;
                    Theta.ShowInColumnChooser = !isGreeks;
                    Vega.ShowInColumnChooser = isGreeks;
                    IV.ShowInColumnChooser = isGreeks;
                    Gamma.ShowInColumnChooser = isGreeks;
                    Delta.ShowInColumnChooser = isGreeks;
                    Reward.ShowInColumnChooser = isGreeks;
                    ChartSelector.ShowInColumnChooser = true;
                    ScripColors.ShowInColumnChooser = !isGreeks;
                    ColumnFilter.ShowInColumnChooser = !isGreeks;
                }
                else
                {
                    grdViewOptionChainCall.AllowColumnMoving = !isGreeks;
                }

                Chng.Visible = !isGreeks;
                BestBids.Visible = !isGreeks;
                LTP.Visible = !isGreeks;
                Ico.Visible = !isGreeks;
                OpenInterest.Visible = !isGreeks;
                Bidqty.Visible = false;
                Bid.Visible = !isGreeks;
                Offer.Visible = !isGreeks;
                OfferQty.Visible = !isGreeks;
                Volume.Visible = !isGreeks;
                Strikeprice.Visible = !isGreeks;
                Theta.Visible = !isGreeks;
                Vega.Visible = isGreeks;
                IV.Visible = isGreeks;
                Gamma.Visible = isGreeks;
                Delta.Visible = isGreeks;
                Reward.Visible = isGreeks;
                ChartSelector.Visible = true;
                ScripColors.Visible = !isGreeks;
                ColumnFilter.Visible = !isGreeks;
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, "OptionSheet.cs - ShowGreeksColumns(): " + ex.StackTrace + Messages.error_messagebox_title + ex.Message);
            }
        }

		#region --------- Methods -----------

		#region SubscribeColumnChangedEvent

		//RI_2915 - Optimize,Performance tweaking  - Subscribe to Column Changed Event - ActualWidth, VisibleColumns, VisibleIndex
		public void SubscribeColumnChangedEvent()
		{
			try
			{
				for (int i = 0; i < grdOptionChain.Columns.Count; i++)
				{
					DependencyPropertyDescriptor.FromProperty(BaseColumn.ActualWidthProperty, typeof(GridColumn)).AddValueChanged(grdOptionChain.Columns[i], View_ActualWidthColumnsChanged);
					DependencyPropertyDescriptor.FromProperty(BaseColumn.VisibleProperty, typeof(GridColumn)).AddValueChanged(grdOptionChain.Columns[i], View_VisibleColumnsChanged);
					DependencyPropertyDescriptor.FromProperty(BaseColumn.VisibleIndexProperty, typeof(GridColumn)).AddValueChanged(grdOptionChain.Columns[i], View_VisibleIndexColumnsChanged);
				}

				for (int i = 0; i < grdOptionChainPuts.Columns.Count; i++)
				{
					DependencyPropertyDescriptor.FromProperty(BaseColumn.ActualWidthProperty, typeof(GridColumn)).AddValueChanged(grdOptionChainPuts.Columns[i], View_ActualWidthColumnsChanged);
					DependencyPropertyDescriptor.FromProperty(BaseColumn.VisibleProperty, typeof(GridColumn)).AddValueChanged(grdOptionChainPuts.Columns[i], View_VisibleColumnsChanged);
					DependencyPropertyDescriptor.FromProperty(BaseColumn.VisibleIndexProperty, typeof(GridColumn)).AddValueChanged(grdOptionChainPuts.Columns[i], View_VisibleIndexColumnsChanged);
				}
			}
			catch (Exception ex)
			{
				Logger.Logger.LogError(GeneralEvents.Reference, "OptionSheet.cs - SubscribeColumnChangedEvent(): " , ex);
			}
		}
		#endregion

		#region UnSubscribeColumncanges

		//RI_2915 - Optimize,Performance tweaking - UnSubscribe Column Changed Event - ActualWidths,VisibleColumns,VisibleIndex
		public void UnSubscribeColumnChangedEvent()
		{
			try
			{
				for (int i = 0; i < grdOptionChain.Columns.Count; i++)
				{
					DependencyPropertyDescriptor.FromProperty(BaseColumn.ActualWidthProperty, typeof(GridColumn)).RemoveValueChanged(grdOptionChain.Columns[i], View_ActualWidthColumnsChanged);
					DependencyPropertyDescriptor.FromProperty(BaseColumn.VisibleProperty, typeof(GridColumn)).RemoveValueChanged(grdOptionChain.Columns[i], View_VisibleColumnsChanged);
					DependencyPropertyDescriptor.FromProperty(BaseColumn.VisibleIndexProperty, typeof(GridColumn)).RemoveValueChanged(grdOptionChain.Columns[i], View_VisibleIndexColumnsChanged);
				}

				for (int i = 0; i < grdOptionChainPuts.Columns.Count; i++)
				{
					DependencyPropertyDescriptor.FromProperty(BaseColumn.ActualWidthProperty, typeof(GridColumn)).RemoveValueChanged(grdOptionChainPuts.Columns[i], View_ActualWidthColumnsChanged);
					DependencyPropertyDescriptor.FromProperty(BaseColumn.VisibleProperty, typeof(GridColumn)).RemoveValueChanged(grdOptionChainPuts.Columns[i], View_VisibleColumnsChanged);
					DependencyPropertyDescriptor.FromProperty(BaseColumn.VisibleIndexProperty, typeof(GridColumn)).RemoveValueChanged(grdOptionChainPuts.Columns[i], View_VisibleIndexColumnsChanged);
				}
			}
			catch (Exception ex)
			{
				Logger.Logger.LogError(GeneralEvents.Reference, "OptionSheet.cs - UnSubscribeColumnChangedEvent()" , ex);
			}
		}
		#endregion

		//RI_2915 - Optimize,Performance tweaking - Event called for Column Changed Event - ActualWidths,VisibleColumns,VisibleIndex
		private void View_VisibleColumnsChanged(object sender, EventArgs e)
		{
			ChangeSubscriberComboBox(null);

		}

		//RI_2915 - Optimize,Performance tweaking- Event called for Column Changed Event - ActualWidths,VisibleColumns,VisibleIndex
		private void View_ActualWidthColumnsChanged(object sender, EventArgs e)
		{
			ChangeSubscriberComboBox(null);
		}


		//RI_2915 - Optimize,Performance tweaking- Event called for Column Changed Event - ActualWidths,VisibleColumns,VisibleIndex
		private void View_VisibleIndexColumnsChanged(object sender, EventArgs e)
		{
			ChangeSubscriberComboBox(null);

		}
		#endregion


		#region Helper_Fix Feed 500 LTP ------------------
        
        //BRKR_changes_11Aug
        private void ClearOnNewDataLoad()
        {
            if (this.isDataReceived)
            {
                this.grdOptionChain.RefreshData();
                this.grdOptionChainPuts.RefreshData();
                this.isDataReceived = false;
            }
        }
		private void SetScrollTokenInActive()
		{
			if (this.btnShow.IsEnabled)
			{
				this.btnShow.IsEnabled = false;
			}
		}
		#endregion

        }
}
