/*
 * Handles input for the trail-by-amount box (txtTrailByAmt) and the bracket price box
 * (txtBktTslPrice), lets the space key open three link elements, and compares an index master's
 * order type with the scrip lookup text. The KeyUp handlers trim typed text to two decimal places.
 * The LostFocus handlers replace blank text with "0.00", then pass the value to Validation with a
 * tick size chosen by the selected exchange: a fixed constant for NSE, or the selected scrip's
 * PriceTick for NSECD and BSECD. The cmbTrailStart selection decides whether txtBktTslPrice can be
 * edited.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Resources;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Pelralix.TradeTiger.Global;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid.LookUp;
using Pelralix.TradeTiger.OrderServices;

using xReports = Pelralix.TradeTiger.ReportServices;

namespace Pelralix.TradeTiger.Order
{
	/// <summary>
	/// Interaction logic for OrderControl.xaml
	/// </summary>
	public partial class OrderControl : UserControl, INotifyPropertyChanged
	{
		void txtTrailByAmt_KeyUp(object sender, KeyEventArgs e)
		{
			if (!Helper.IsNullOrEmptyOrWhiteSpace(Convert.ToString(txtTrailByAmt.Text)))
			{
				// Truncates rather than rounds once two or more digits follow the point. For
				// example, "12.345" has the point at index 2 and length 6, so 6 − 2 = 4 > 2 and
				// Substring(0, 5) gives "12.34". For "12.3", 4 − 2 = 2 does not pass the check.
				if (txtTrailByAmt.Text.IndexOf(".") >= 0 && (txtTrailByAmt.Text.Length - txtTrailByAmt.Text.IndexOf(".")) > 2)
				{
					txtTrailByAmt.Text = txtTrailByAmt.Text.Substring(0, txtTrailByAmt.Text.IndexOf(".") + 3);
				}
			}
		}
        void txtTrailByAmt_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
				if (Helper.IsNullOrEmptyOrWhiteSpace(Convert.ToString(txtTrailByAmt.Text)))
				{
                    txtTrailByAmt.Text = "0.00";
				}


                // No other exchange value is validated. The value still passes through
                // Convert.ToDecimal in these branches, so non-numeric text throws and is logged
                // below.
                switch (Convert.ToString(cmbExchange.SelectedValue))
                {
                    case string nse when nse == Constants.NSE:
                        Validation(Convert.ToDecimal(txtTrailByAmt.Text), Convert.ToDecimal(Constants.NSE_TICK_SIZE));
                        break;
                    // Currency segments take their tick size from the chosen scrip. Nothing is
                    // validated until the lookup has both text and a selected item. The cast
                    // throws if the selected item is not a CashScripMaster.
                    case Constants.NSECD:

                        if (!Helper.IsNullOrEmptyOrWhiteSpace(Convert.ToString(cmbLookUpEditScrip.Text)))
                        {

                            if (cmbLookUpEditScrip.SelectedItem != null)
                            {
                                Validation(Convert.ToDecimal(txtTrailByAmt.Text), ((CashScripMaster)cmbLookUpEditScrip.SelectedItem).PriceTick);
                            }
                        }
                        break;
                    case Constants.BSECD:


                        if (!Helper.IsNullOrEmptyOrWhiteSpace(Convert.ToString(cmbLookUpEditScrip.Text)))
                        {
                            if (cmbLookUpEditScrip.SelectedItem != null)
                            {
                                Validation(Convert.ToDecimal(txtTrailByAmt.Text), ((CashScripMaster)cmbLookUpEditScrip.SelectedItem).PriceTick);
                            }
                        }
                        break;
                }
            }
            catch (Exception exc)
            {
                // A conversion or validation failure is reported through RaiseOnLogger
                // rather than thrown out of the focus event.
                GeneralEvents.Reference.RaiseOnLogger(this, Convert.ToString(exc));
            }
        }

		void cmbTrailStart_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				// The guard is needed because the handler can run before txtBktTslPrice exists,
				// for example while the XAML is still loading.
				if (txtBktTslPrice != null)
				{
					switch (cmbTrailStart.SelectedIndex)
					{
						// Both branches zero the price box. Index 0 also locks it, and index 1
						// opens it for entry. Any other index, including -1 for no selection,
						// leaves the box as it is.
						case 0:
							txtBktTslPrice.Text = "0.00";
							txtBktTslPrice.IsEnabled = false;
							break;
						case 1:
							txtBktTslPrice.Text = "0.00";
							txtBktTslPrice.IsEnabled = true;
							break;
						default:
							break;
					}
				}
			}
			catch (Exception exc)
			{
				GeneralEvents.Reference.RaiseOnLogger(this, Convert.ToString(exc));
			}
		}
		void txtBktTslPrice_LostFocus(object sender, RoutedEventArgs e)
		{
			if (Helper.IsNullOrEmptyOrWhiteSpace(Convert.ToString(txtBktTslPrice.Text)))
			{
				txtBktTslPrice.Text = "0.00";
			}

			// This handler uses the same exchange dispatch as txtTrailByAmt_LostFocus but has no
			// try/catch. A conversion or cast failure here therefore leaves the handler instead of
			// being logged.
			switch (Convert.ToString(cmbExchange.SelectedValue))
			{
				case string nse when nse == Constants.NSE:
					Validation(Convert.ToDecimal(txtBktTslPrice.Text), Convert.ToDecimal(Constants.NSE_TICK_SIZE));
					break;
				case Constants.NSECD:

					if (!Helper.IsNullOrEmptyOrWhiteSpace(Convert.ToString(cmbLookUpEditScrip.Text)))
					{

						if (cmbLookUpEditScrip.SelectedItem != null)
						{
							Validation(Convert.ToDecimal(txtBktTslPrice.Text), ((CashScripMaster)cmbLookUpEditScrip.SelectedItem).PriceTick);
						}
					}
					break;
				case Constants.BSECD:


					if (!Helper.IsNullOrEmptyOrWhiteSpace(Convert.ToString(cmbLookUpEditScrip.Text)))
					{
						if (cmbLookUpEditScrip.SelectedItem != null)
						{
							Validation(Convert.ToDecimal(txtBktTslPrice.Text), ((CashScripMaster)cmbLookUpEditScrip.SelectedItem).PriceTick);
						}
					}
					break;

				default:
					break;
			}
		}

		void txtBktTslPrice_GotFocus(object sender, RoutedEventArgs e)
		{
            // Selects the existing text, such as the "0.00" default, so that typing replaces it.
            txtBktTslPrice.SelectAll();
		}

		void txtBktTslPrice_KeyUp(object sender, KeyEventArgs e)
		{
			try
			{
				if (!Helper.IsNullOrEmptyOrWhiteSpace(Convert.ToString(txtBktTslPrice.Text)))
				{
					if (txtBktTslPrice.Text.IndexOf(".") >= 0 && (txtBktTslPrice.Text.Length - txtBktTslPrice.Text.IndexOf(".")) > 2)
					{
						txtBktTslPrice.Text = txtBktTslPrice.Text.Substring(0, txtBktTslPrice.Text.IndexOf(".") + 3);
					}
				}
			}
			catch (Exception exc)
			{
				GeneralEvents.Reference.RaiseOnLogger(this, Convert.ToString(exc));
			}

		}
        void tbBktLink_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                // Passes null for both sender and event args, while the two handlers below forward
                // theirs. tbBktLink_Click must therefore work without them.
                tbBktLink_Click(null, null);
            }
        }
        void tbNoteTslLink_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                tbNoteTslLink_Click(sender, e);
            }
        }
        void tbNoteLink_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                tbNoteLink_Click(sender, e);
            }
        }
        bool CheckRiskDataValidationForLimitMKT(CashIndexMaster _cashIndexMaster)
        {
            // Returns true only when the order type matches the lookup text exactly, using
            // case-sensitive ordinal string equality. A null argument throws.
            return _cashIndexMaster.ExchangeOrderType == cmbLookUpEditScrip.Text;
        }
		#region IndexControlLocation

		bool CheckRiskDataValidationForSellCNCScrip_Index(CashIndexMaster _cashIndexMaster)
		{
			// Uses the same comparison as CheckRiskDataValidationForLimitMKT.
			return _cashIndexMaster.ExchangeOrderType == cmbLookUpEditScrip.Text;
		}



		#endregion

	}
}
