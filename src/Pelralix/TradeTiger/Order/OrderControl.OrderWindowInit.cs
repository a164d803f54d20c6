using System.Windows.Resources;
using DevExpress.Xpf.Editors;
using xReports = Pelralix.TradeTiger.ReportServices;
using System.Windows.Media;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.TS.Commodity;
using Pelralix.TradeTiger.TS.Derivatives;
using Pelralix.TradeTiger.TS.Equity;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.Order
{
    using DevExpress.Xpf.Grid;
    using DevExpress.Xpf.Grid.LookUp;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.OrderReport;
    using Pelralix.TradeTiger.OrderServices;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Markup;

    public partial class OrderControl
    {
        public void InitializePreOrdersWindow()
        {
            try
            {
                // The window and its Load handler are made only once. Calling this again reuses
                // the same window and doesn't attach btnLoad_Click a second time.
                if (this.PreOrdersWindow == null)
                {
                    this.PreOrdersWindow = new PreOrders(im);
                    this.PreOrdersWindow.btnLoad.Click += new RoutedEventHandler(this.btnLoad_Click);
                }
                // This runs on every call, including when the window already exists, with the
                // application's main window as the argument.
                this.PreOrdersWindow.B(Application.Current.MainWindow);
            }
            catch (Exception exception)
            {
                this.RaiseOnLogger(this, "InitializePreOrdersWindow : " + exception.Message + " : " + exception.StackTrace);
            }
        }

        public void cmbExchange_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Commodity spot and basket orders skip the per-segment setup below. The label
                // changes after this block still run for every order type.
                if ((this.gw.OrderType != Constants.OrderType.CommoditySPOT) && (this.gw.OrderType != Constants.OrderType.Basket))
                {
                    this.B();
                    // Each helper gets the segment name as a string, so an empty selection passes
                    // an empty string rather than null.
                    this.C(Convert.ToString(this.cmbExchange.SelectedItem));
                    this.E(Convert.ToString(this.cmbExchange.SelectedItem));
                    this.S(Convert.ToString(this.cmbExchange.SelectedItem), string.Empty);
                    this.B(Convert.ToString(this.cmbExchange.Text));
                    this.B(this.gw.OrderType);
                    this.H();
                    // The tool window is resized to the height of ka only when hx is set. The
                    // customer-change handler clears hx before choosing a default segment.
                    if (this.hx)
                    {
                        if (this.OnToolWindowSize != null)
                        {
                            this.OnToolWindowSize(this, this.ka.ActualHeight, 0, 0);
                        }
                        this.hx = true;
                    }
                    this.cmbExchange.Focus();
                }
                // The two currency segments get the shorter "Exp." label. Every other segment, and
                // no selection at all, shows "Expiry".
                if ((Convert.ToString(this.cmbExchange.Text) == "USDINR") || (Convert.ToString(this.cmbExchange.Text) == "EURINR"))
                {
                    this.iy.Text = "Exp.";
                }
                else
                {
                    this.iy.Text = "Expiry";
                }
                // The strike label jh is shown only for MCXCOMDEX. Its text is reset to "Strike"
                // only when it is hidden, so while shown it keeps whatever text it last had.
                if (Convert.ToString(this.cmbExchange.Text) == "MCXCOMDEX")
                {
                    this.jh.Visibility = Visibility.Visible;
                }
                else
                {
                    this.jh.Visibility = Visibility.Collapsed;
                    this.jh.Text = "Strike";
                }
            }
            catch (Exception exception)
            {
                // Errors while switching segment are logged and not rethrown, so the labels may
                // keep the previous segment's values.
                this.RaiseOnLogger(this, "cmbExchange_SelectionChanged : " + exception.Message + exception.StackTrace);
            }
        }

        /// <summary>
        /// Event handler for updating as per the selected order type
        /// </summary>
        /// <param name="sender"> sender represents the object which has raised this    Event </param>
        /// <param name="e"> e represents the event details</param>
        private void cmbAdvOrderType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Index 0 is a normal order, 1 is book profit/book loss and 2 is bracket. The
                // TradeType set on gw must stay in step with the panels shown for each index.
                switch (ka.SelectedIndex)
                {
                    case 0:
                        // Case 0 null-checks the panels because this handler can fire while XAML
                        // is still loading, before the named elements exist. Cases 1 and 2 have no
                        // such checks, and an early call throws and is logged.
                        if (ka.SelectedIndex == 0)
                        {
                            if (ju != null)
                                ju.Visibility = Visibility.Visible;
                            if (jv != null)
                                jv.Visibility = Visibility.Visible;
                            if (kb != null)
                                kb.Visibility = Visibility.Collapsed;
                            if (kk != null)
                                kk.Visibility = Visibility.Collapsed;
                            jk.IsChecked = false;
                            jl.SelectedIndex = 0;
                        }
                        gw.TradeType = Constants.OrderTradeType.NormalOrder;
                        jk.IsEnabled = true;
                        jl.IsEnabled = true;
                        break;

                    case 1:
                        ju.Visibility = Visibility.Collapsed;
                        jv.Visibility = Visibility.Collapsed;
                        kb.Visibility = Visibility.Visible;
                        kk.Visibility = Visibility.Collapsed;
                        jk.IsChecked = true;
                        jk.IsEnabled = true;

                        gw.TradeType = Constants.OrderTradeType.BookProfitBookLoss;

                        break;

                    case 2:
                        ju.Visibility = Visibility.Collapsed;
                        jv.Visibility = Visibility.Collapsed;
                        kb.Visibility = Visibility.Collapsed;
                        kk.Visibility = Visibility.Visible;
                        // Forces advance type index 1 before CmbBracket runs, so the bracket setup
                        // sees the bracket selection.
                        jl.SelectedIndex = 1;
                        gw.TradeType = Constants.OrderTradeType.Bracket;
                        CmbBracket();
                        kk.IsEnabled = true;
                        break;
                }



            }
            catch (Exception ex)
            {
                RaiseOnLogger(this, Messages.Message147 + ex.StackTrace.ToString() + " : " + ex.Message.ToString());
            }
        }

        private void CmbSymbol_RegToPIChngEvntHndlr()
        {
            try
            {
                // BindInstruments gets the exchange text exactly as typed, while
                // BindContractDetails gets it upper-cased. Both run in this order, and
                // gw.InstrumentName is read after instruments are bound.
                BindInstruments(cmbExchange.Text);
                BindContractDetails(null, cmbExchange.Text.ToUpper(), gw.InstrumentName);
            }
            catch (Exception exception)
            {
                RaiseOnLogger(this, "Function CmbSymbol_RegToPIChngEvntHndlr : " + exception.ToString());
            }
        }

        private void txtTrailByAmt_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            HandlePreviewKeyDownAsButtonClick(txtTrailByAmt, e);
        }

        private void txtBktTslPrice_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            HandlePreviewKeyDownAsButtonClick(txtBktTslPrice, e);
        }

        void tbTSLLink_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                tbTSLLink_Click(sender, e);
            }
        }

        void linkVTD_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                linkVTD_Click(sender, e);
            }
        }

		private void linkBKT_Click(object sender, RoutedEventArgs e)
		{
			if (_soundManager != null)
			{
				_soundManager.PlaySoundOnHyperlink(Pelralix.TradeTiger.Global.Constants.LinkName.BKT, Constants.BrowserOption.OnHyperLinkClick);
			}
		}

		private void Hyperlink_Click(object sender, RoutedEventArgs e)
		{
			if (_soundManager != null)
			{
				_soundManager.PlaySoundOnHyperlink(Pelralix.TradeTiger.Global.Constants.LinkName.CancelAll, Constants.BrowserOption.OnHyperLinkClick);
			}
		}

		/// <summary>
		/// Returns true only when the risk setting's allowed order type equals the current order's
		/// type.
		/// </summary>
		bool CheckRiskDataValidationForLimitMKT(RiskData _userRiskData)
		{
			return _userRiskData.AllowLimitOrMarketOrder == _orderInfo.OrderType;
		}

        bool CheckRiskDataValidationForSellCNCScrip(RiskData _userRiskData)
        {
            return _userRiskData.AllowLimitOrMarketOrder == _orderInfo.OrderType;
        }

        private void InitializeOrderWindow()
        {
            try
            {
                // A failure while clearing is reported with its message and stack trace and does
                // not stop the window from opening.
                ClearOrderWindow();
            }
            catch (Exception exc)
            {
                GeneralEvents.Reference.RaiseOnLogger(this, String.Format(Constants.OnActivateOrder, exc.Message, exc.StackTrace));
            }
        }

		private void SetOrderInfo(OrderInfo _orderInfo)
		{
            NoSel = false;
			// The field must be assigned before FormOrderControlData runs, because that method
			// fills the control from the stored order.
			this._orderInfo = _orderInfo;
			FormOrderControlData();
        }

        void linkBKT_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                // Passes null arguments. linkBKT_Click does not read them and only plays the
                // hyperlink sound.
                linkBKT_Click(null, null);
            }
        }

        void Hyperlink_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                Hyperlink_Click(null, null);
            }
        }
    }
}
