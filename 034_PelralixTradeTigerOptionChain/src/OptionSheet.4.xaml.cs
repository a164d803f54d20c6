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
	public partial class OptionSheet : UserControl, INotifyPropertyChanged, System.Windows.Markup.IComponentConnector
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
                double LTP = Global.Round(Global.Convert(_lastTradedPrice), 2);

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

                double ndaytimetomaturity = Global.Round(((Global.Convert(namountOfTime.TotalDays)) / 365), 4);

                //RI_1340
                double k = LTP * Math.Exp(-1 * istrikePrice * ndaytimetomaturity);//</RI_1334>

                double Xval = Global.Convert(strikePrice);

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

                double normX1 = Global.NormalDistribution(d1);//RI_3172

                Double secondCalc = Xval * Math.Exp(-1 * RiskFreeRate * ndaytimetomaturity);

                double normX2 = Global.NormalDistribution(d2);

                double normXNeg1 = Global.NormalDistribution(-1 * d1);

                double normXNeg2 = Global.NormalDistribution(-1 * d2);


                if (callput.Equals("CE"))
                {
                    ///RI_3030
                    Movement.Predict = (float)Global.Round(k * normX1 - secondCalc * normX2, 2);
                    //RI_3139
                    newIV = (decimal)(normX1 * Math.Exp(-1 * istrikePrice * ndaytimetomaturity));

                }
                else if (callput.Equals("PE"))
                {
                   ///RI_3030
                    Movement.Predict = (float)Global.Round(secondCalc * normXNeg2 - k * normXNeg1, 2);
                    ///RI_3139
                    newIV = (decimal)(Math.Exp(-istrikePrice * ndaytimetomaturity) * (normX1 - 1));

                }
          
               //RI_3172
                Movement.IV = (float)(double)Math.Round(newIV / 100, 2);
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

		#region InitializeComponent
		/// <summary>
		/// InitializeComponent
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public void InitializeComponent()
		{
			if (_contentLoaded)
			{
				return;
			}
			_contentLoaded = true;
			System.Uri resourceLocater = new System.Uri("/Pelralix.TradeTiger.OptionChain;component/optionsheet.xaml", System.UriKind.Relative);
			System.Windows.Application.LoadComponent(this, resourceLocater);
		}

		[System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
				case 1:
					this.ucOptionSheet = ((Pelralix.TradeTiger.OptionChain.OptionSheet)(target));
					this.ucOptionSheet.SizeChanged += new System.Windows.SizeChangedEventHandler(this.UCOptionSheet_SizeChanged);
					this.ucOptionSheet.Loaded += new System.Windows.RoutedEventHandler(this.UCOptionSheet_Loaded);
					return;
				case 2:
					this.grid = ((System.Windows.Controls.Grid)(target));
					return;
				case 3:
					this.cmbSelectColor = ((System.Windows.Controls.ComboBox)(target));

					this.cmbSelectColor.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.cmb_PreviewKeyDown);
					return;
				case 4:
					this.cmbScripName = ((Pelralix.TradeTiger.Global.XComboBox)(target));
					this.cmbScripName.LostFocus += new System.Windows.RoutedEventHandler(this.cmbScripName_LostFocus);
					this.cmbScripName.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.cmbScripName_PreviewKeyDown);
					this.cmbScripName.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cmbScripName_SelectionChanged);
					return;
				case 5:
					this.cmbMemberName = ((System.Windows.Controls.ComboBox)(target));

					//RI_OST_CHANGES_NOV
					this.cmbMemberName.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.cmb_PreviewKeyDown);
					return;
				case 6:
					((DevExpress.Xpf.Editors.SpinEdit)(target)).PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.SpinEdit_PreviewKeyDown);
					return;
				case 7:
					this.tsViewChainDepth = ((DevExpress.Xpf.Editors.ToggleSwitch)(target));

					this.tsViewChainDepth.Checked += new System.Windows.RoutedEventHandler(this.ToggleSwitch_Checked);
					this.tsViewChainDepth.Unchecked += new System.Windows.RoutedEventHandler(this.ToggleSwitch_Unchecked);
					return;
				case 8:
					this.btnShow = ((System.Windows.Controls.Button)(target));
					this.btnShow.Click += new System.Windows.RoutedEventHandler(this.btnShow_Click);
					return;
				case 9:
					this.wpLTP = ((System.Windows.Controls.WrapPanel)(target));
					return;
				case 10:
					this.txtXpireDate = ((System.Windows.Controls.TextBlock)(target));
					return;
				case 11:
					this.txtLtp = ((System.Windows.Controls.TextBlock)(target));

					this.txtLtp.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.TextBlock_MouseDown);
					return;
				case 12:
					this.wpPCRatio = ((System.Windows.Controls.WrapPanel)(target));
					return;
				case 13:
					((System.Windows.Controls.TextBlock)(target)).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.TextBlock_MouseDown);
					return;
				case 14:
					this.txtPCRatio = ((System.Windows.Controls.TextBlock)(target));
					return;
				case 15:
					this.SideGrid = ((System.Windows.Controls.Grid)(target));
					return;
				case 16:
					this.grdOptionChain = ((DevExpress.Xpf.Grid.GridControl)(target));

					this.grdOptionChain.ContextMenuOpening += new System.Windows.Controls.ContextMenuEventHandler(this.grdOptionChain_ContextMenuOpening);
					this.grdOptionChain.KeyDown += new System.Windows.Input.KeyEventHandler(this.grdOptionChain_KeyDown);
					this.grdOptionChain.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.grdOptionChain_MouseUp);
					this.grdOptionChain.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(this.grdOptionChain_MouseDoubleClick);

					return;
				case 17:
					this.cmOptionSheetColumn = ((System.Windows.Controls.ContextMenu)(target));

					return;
				case 18:
					this.mnuColumnChooser = ((System.Windows.Controls.MenuItem)(target));
					this.mnuColumnChooser.Click += new System.Windows.RoutedEventHandler(this.mnuColumnChooser_Click);
					return;
				case 19:
					this.grdViewOptionChainCall = ((DevExpress.Xpf.Grid.TableView)(target));

					this.grdViewOptionChainCall.ShowGridMenu += new DevExpress.Xpf.Grid.GridMenuEventHandler(this.grdViewOptionChain_ShowGridMenu);
					this.grdViewOptionChainCall.FocusedColumnChanged += new DevExpress.Xpf.Grid.FocusedColumnChangedEventHandler(this.grdViewOptionChain_FocusedColumnChanged);
					this.grdViewOptionChainCall.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.grdViewOptionChainCall_MouseUp);
					this.grdViewOptionChainCall.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.grdViewOptionChainCall_MouseDown);
					this.grdViewOptionChainCall.MouseMove += new System.Windows.Input.MouseEventHandler(this.grdViewOptionChainCall_MouseMove);

					return;
				case 20:
					this.BestAsks = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 21:
					this.BestBids = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 22:
					this.Chng = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 23:
					this.LTP = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 24:
					this.Ico = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 25:
					this.OpenInterest = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 26:
					this.Bidqty = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 27:
					this.Bid = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 28:
					this.Offer = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 29:
					this.OfferQty = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 30:
					this.Volume = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 31:
					this.Strikeprice = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 32:
					this.Theta = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 33:
					this.Vega = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 34:
					this.IV = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 35:
					this.Gamma = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 36:
					this.Delta = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 37:
					this.Reward = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 38:
					this.ChartSelector = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 39:
					this.ScripColors = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 40:
					this.ColumnFilter = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 41:
					this.grdOptionChainPuts = ((DevExpress.Xpf.Grid.GridControl)(target));

					this.grdOptionChainPuts.ContextMenuOpening += new System.Windows.Controls.ContextMenuEventHandler(this.grdOptionChain_ContextMenuOpening);
					this.grdOptionChainPuts.KeyDown += new System.Windows.Input.KeyEventHandler(this.grdOptionChain_KeyDown);
					this.grdOptionChainPuts.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.grdOptionChain_MouseUp);
					this.grdOptionChainPuts.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(this.grdOptionChain_MouseDoubleClick);
					this.grdOptionChainPuts.EndSorting += new System.Windows.RoutedEventHandler(this.grdOptionChainPuts_EndSorting);
				return;
				case 42:
					this.grdViewOptionChainPuts = ((DevExpress.Xpf.Grid.TableView)(target));

					this.grdViewOptionChainPuts.FocusedColumnChanged += new DevExpress.Xpf.Grid.FocusedColumnChangedEventHandler(this.grdViewOptionChain_FocusedColumnChanged);
					this.grdViewOptionChainPuts.ShowGridMenu += new DevExpress.Xpf.Grid.GridMenuEventHandler(this.grdViewOptionChain_ShowGridMenu);
					this.grdViewOptionChainPuts.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.grdViewOptionChainCall_MouseUp);
					this.grdViewOptionChainPuts.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.grdViewOptionChainCall_MouseDown);
					this.grdViewOptionChainPuts.MouseMove += new System.Windows.Input.MouseEventHandler(this.grdViewOptionChainCall_MouseMove);

					return;
				case 43:
					this.colStrike = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 44:
					this.colColorsPutsSide = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;

				case 45:
					this.colFilterPutsSide = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 46:
					this.OffersQty = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 47:
					this.Offers = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 48:
					this.BidsQty = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 49:
					this.Bids = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 50:
					this.Change = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 51:
					this.Ltp = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 52:
					this.Predict = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 53:
					this.Icons = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 54:
					this.OpenIntrest = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 55:
					this.BidQty = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 56:
					this.Bidprice = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 57:
					this.Offered = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 58:
					this.OfferedQty = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 59:
					this.Vol = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 60:
					this.StrikesPrice = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 61:
					this.ThetaPut = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 62:
					this.VegaPut = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
				case 63:
					this.IVPut = ((DevExpress.Xpf.Grid.GridColumn)(target));
					return;
			}
			this._contentLoaded = true;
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
