/*
 * Resets and refreshes the new-order entry form of OrderControl. The three public clear methods do
 * nothing while Constants.IsTerminalLocked is set, and they reset different amounts.
 * ClearOrderControl wipes the selections, the values of je and gw's OrderType, OrderStatus,
 * TradeType and ScripName. ClearModifyOrder keeps the selections, and ClearOrderControlData stops
 * early once gw.OrderType is set. RefreshNewOrderFirstTab and ReadyStatusUpdate look up the scrip
 * master for the chosen exchange through Holder, copy its series or units into jd, and work out a
 * contract identifier (ContractGID, or Token for EX_USNSE_NAME). RefreshNewOrderFirstTab stores
 * that identifier in gu and then either pushes data through OrderHelper.MarketWatchDataUpdate or
 * falls back to ResetQuantity.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using System.ComponentModel;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.Tools;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.TS.Derivatives;
using Pelralix.TradeTiger.TS.Commodity;

namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// Interaction logic for OrderControl.xaml
    /// </summary>
    public partial class OrderControl : UserControl, INotifyPropertyChanged
    {
        #region Public Methods

        /// <summary>
        /// Clears the current new order data.
        /// </summary>
        public void ClearOrderControl()
        {
            // Any exception raised during the reset is caught and shown in a message box, so the
            // steps that ran before the failure stay applied.
            try
            {
                // While the terminal is locked the form is left exactly as it is; the other two
                // public clear methods use the same guard.
                if (Constants.IsTerminalLocked)
                {
                    return;
                }

                // Drops the selections in ja and jb and empties jd before any values are reset.
                ja.SelectedItem = null;
                jb.SelectedItem = null;
                jd.Clear();

                // Gives je the same values ResetQuantity does (MinValue 0, Value 1, LotSize 1,
                // EditValue zero), but writes EditValue last and leaves its Text alone.
                je.MinValue = 0;
                je.Value = 1;
                LotSize = 1;
                je.EditValue = decimal.Zero;

                // jg and jj get both a "-" text and a zero Value, while jf gets only the text.
                jg.Text = "-";
                jg.Value = 0;
                jf.Text = "-";
                jj.Text = "-";
                jj.Value = 0;

                // These seven fields are reset to "-" by all three public clear methods, whatever
                // other state is kept.
                kn.Text = "-";
                kp.Text = "-";
                ko.Text = "-";
                kd.Text = "-";
                kf.Text = "-";
                ke.Text = "-";
                ks.Text = "-";

                // Setting OrderType to None is what allows ClearOrderControlData to clear the form
                // later, because that method returns early for any other order type.
                gw.OrderType = Constants.OrderType.None; //to clear the form
                // A pending modification survives the clear only when cmbExchange shows EX_NSE or
                // EX_BSE. For example, status Modify on EX_NSE keeps both Modify and its
                // TradeType, while Modify on any other exchange, or any non-Modify status, goes
                // back to New with TradeType NONE.
                if (gw.OrderStatus == Constants.NewOrderStatus.Modify)
                {
                    // Convert.ToString is used so that a null SelectedItem gives an empty string
                    // instead of throwing.
                    if (Convert.ToString(cmbExchange.SelectedItem) != Constants.EX_NSE &&
                        Convert.ToString(cmbExchange.SelectedItem) != Constants.EX_BSE)
                    {
                        gw.OrderStatus = Constants.NewOrderStatus.New;
                        gw.TradeType = Constants.OrderTradeType.NONE;
                    }
                }
                else
                {
                    gw.OrderStatus = Constants.NewOrderStatus.New;
                    gw.TradeType = Constants.OrderTradeType.NONE;
                }
                // ScripName is cleared on every path that gets past the lock check.
                gw.ScripName = String.Empty;
            }
            catch (Exception ex)
            {
                CMessageBox.ShowInformation(this, "Exception while clearing order control : " + ex.Message + "\n" + ex.ToString());
            }
        }

        /// <summary>
        /// Clears the modify order.
        /// </summary>
        public void ClearModifyOrder()
        {
            // Exceptions are reported in a message box and are not rethrown, so the caller carries
            // on.
            try
            {
                if (Constants.IsTerminalLocked)
                {
                    return;
                }

                // The price-side values are reset only while je is enabled; when je is disabled,
                // je, jg, jf and jj keep their current contents.
                if (je.IsEnabled == true)
                {
                    je.EditValue = decimal.Zero;
                    jg.Text = "-";
                    jf.Text = "-";
                    jj.Text = "-";
                    jg.Value = 0;
                    jj.Value = 0;
                }

                // The same seven fields that ClearOrderControl resets, cleared whether or not je
                // is enabled.
                kn.Text = "-";
                kp.Text = "-";
                ko.Text = "-";
                kd.Text = "-";
                kf.Text = "-";
                ke.Text = "-";
                ks.Text = "-";
            }
            catch (Exception ex)
            {
                CMessageBox.ShowInformation(this, "Exception while clearing order control : " + ex.Message + "\n" + ex.ToString());
            }
        }

        /// <summary>
        /// Clears the order control data for readonly controls like GTC.
        /// </summary>
        public void ClearOrderControlData()
        {
            try
            {
                if (Constants.IsTerminalLocked)
                {
                    return;
                }

                // Any order type other than None means an order is being entered, so nothing is
                // touched; ClearOrderControl is the method in this file that sets OrderType back
                // to None.
                if (gw.OrderType != Constants.OrderType.None)
                {
                    return; //to prevent clearing entered order data
                }

                // Resets the same values as ClearModifyOrder's enabled branch, without checking
                // je.IsEnabled.
                je.EditValue = decimal.Zero;
                jg.Text = "-";
                jf.Text = "-";
                jj.Text = "-";
                jg.Value = 0;
                jj.Value = 0;

                kn.Text = "-";
                kp.Text = "-";
                ko.Text = "-";
                kd.Text = "-";
                kf.Text = "-";
                ke.Text = "-";
                ks.Text = "-";
            }
            catch (Exception ex)
            {
                CMessageBox.ShowInformation(this, "Exception while clearing order control data : " + ex.Message + "\n" + ex.ToString());
            }
        }

        #endregion
        /// <summary>
        /// Picks the text of the input that matches the exchange: jb for EX_NFO_NAME, jc for
        /// EX_BFO_NAME, and ja for the listed cash, currency and commodity exchanges. Any other
        /// exchange gives an empty string. For example, with EX_BFO_NAME selected it returns
        /// jc.Text even if ja also holds text.
        /// </summary>
        private string GetSelectedScrip()
        {
            try
            {
                // A null SelectedValue throws here; the catch below shows the error and returns an
                // empty string.
                switch (cmbExchange.SelectedValue.ToString())
                {
                    case Constants.EX_NFO_NAME:
                        return jb.Text;
                    case Constants.EX_BFO_NAME:
                        return jc.Text;
                    case Constants.EX_CURRENCY_NAME:
                    case Constants.EX_BSE:
                    case Constants.EX_NSE:
                    case Constants.EX_NCD:
                    case Constants.EX_NCDEX_NAME:
                    case Constants.EX_MCD:
                    case Constants.EX_MCX_NAME:
                    case Constants.EX_USNSE_NAME:
                        return ja.Text;
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                CMessageBox.ShowInformation(this, "Exception while getting selected scrip : " + ex.ToString());
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns true only when the upper-cased text of the input for the current exchange is
        /// contained in that exchange's own collection, for example hb for jc.Text under
        /// EX_BFO_NAME. Exchanges without a case, such as EX_NCDEX_NAME and EX_MCX_NAME, return
        /// false, as does a null cmbExchange or ja.
        /// </summary>
        private bool ShowGTCTimeCombo()
        {
            try
            {
                if (cmbExchange != null && ja != null)
                {
                    switch (cmbExchange.SelectedValue.ToString())
                    {
                        case Constants.EX_NSE:
                            // Upper-casing the input means the lookup does not depend on the case
                            // of the typed text, provided the entries in gy to hf are stored in
                            // upper case.
                            return gy.Contains(ja.Text.ToUpper());
                        case Constants.EX_NFO_NAME:
                            return ha.Contains(jb.Text.ToUpper());
                        case Constants.EX_BSE:
                            return gz.Contains(ja.Text.ToUpper());
                        case Constants.EX_BFO_NAME:
                            return hb.Contains(jc.Text.ToUpper());
                        case Constants.EX_NCD:
                            return hc.Contains(ja.Text.ToUpper());
                        case Constants.EX_MCD:
                            return hd.Contains(ja.Text.ToUpper());
                        case Constants.EX_CURRENCY_NAME:
                            return he.Contains(ja.Text.ToUpper());
                        case Constants.EX_USNSE_NAME:
                            return hf.Contains(ja.Text.ToUpper());
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                CMessageBox.ShowInformation(this, "Exception resolving whether to show gtc time combo or not : " + ex.Message + "\n" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Looks up the scrip master for the exchange named in cmbExchange.Text and returns its
        /// contract identifier, or 0 when no scrip is found. As a side effect it writes the series,
        /// unit or a default type text into jd, and for commodity and currency exchanges it stores
        /// QuantityUnit in ht.
        /// </summary>
        private long ReadyStatusUpdate()
        {
            // Zero is the "no contract" result returned on every path that does not find a scrip
            // master, including the catch.
            long nDataCount = 0;
            Object t = null;
            try
            {
                switch (cmbExchange.Text)
                {
                    case Constants.EX_NFO_NAME:
                        // The lookup runs only when the input has text. Otherwise t stays null,
                        // the cast below gives null, and the branch writes the default series and
                        // returns 0.
                        if (!string.IsNullOrEmpty(jb.Text))
                        {
                            t = Holder.GetScripMaster(cmbExchange.Text, Holder.GetScripCode(cmbExchange.Text, GetSelectedScrip()));
                        }
                        // Casting null gives null. A scrip master of another type would throw
                        // InvalidCastException, which the catch turns into a message and a return
                        // value of 0.
                        DerScripMaster derObj = ((DerScripMaster)t);
                        if (derObj != null)
                        {
                            jd.Text = derObj.Series;
                            return derObj.ContractGID;
                        }
                        jd.Text = Constants.DERIVATIVE_SERIES;
                        return nDataCount;

                    case Constants.EX_BFO_NAME:
                        if (!string.IsNullOrEmpty(jc.Text))
                        {
                            t = Holder.GetScripMaster(cmbExchange.Text, Holder.GetScripCode(cmbExchange.Text, GetSelectedScrip()));
                        }
                        DerScripMaster derScrip = ((DerScripMaster)t);
                        if (derScrip != null)
                        {
                            jd.Text = derScrip.Series;
                            return derScrip.ContractGID;
                        }
                        jd.Text = Constants.DERIVATIVE_SERIES;
                        return nDataCount;

                    case Constants.EX_NCDEX_NAME:
                    case Constants.EX_NCD:
                    case Constants.EX_MCX_NAME:
                    case Constants.EX_MCD:
                        if (!string.IsNullOrEmpty(ja.Text))
                        {
                            t = Holder.GetScripMaster(cmbExchange.Text, Holder.GetScripCode(cmbExchange.Text, GetSelectedScrip()));
                        }
                        CommScripMaster commScripMaster = ((CommScripMaster)t);
                        if (commScripMaster != null)
                        {
                            // For commodities, jd shows the price unit wrapped in UNIT_PREFIX and
                            // UNIT_SUFFIX instead of a series, and ht takes the quantity unit.
                            jd.Text = Constants.UNIT_PREFIX + commScripMaster.PriceUnit + Constants.UNIT_SUFFIX;
                            ht = commScripMaster.QuantityUnit;
                            return commScripMaster.ContractGID;
                        }
                        jd.Text = Constants.COMMODITY_SERIES;
                        return nDataCount;

                    case Constants.EX_CURRENCY_NAME:
                        if (!string.IsNullOrEmpty(ja.Text))
                        {
                            t = Holder.GetScripMaster(cmbExchange.Text, Holder.GetScripCode(cmbExchange.Text, GetSelectedScrip()));
                        }
                        CurrencyScripMaster currencyScripMaster = ((CurrencyScripMaster)t);
                        if (currencyScripMaster != null)
                        {
                            jd.Text = currencyScripMaster.Series;
                            ht = currencyScripMaster.QuantityUnit;
                            return currencyScripMaster.ContractGID;
                        }
                        jd.Text = Constants.CURRENCY_INSTRUMENT_TYPE;
                        return nDataCount;

                    case Constants.EX_USNSE_NAME:
                        if (!string.IsNullOrEmpty(ja.Text))
                        {
                            t = Holder.GetScripMaster(cmbExchange.Text, Holder.GetScripCode(cmbExchange.Text, GetSelectedScrip()));
                        }
                        CurrencyScripMaster usnseScripMaster = ((CurrencyScripMaster)t);
                        if (usnseScripMaster != null)
                        {
                            jd.Text = Constants.CURRENCY_INSTRUMENT_TYPE;
                            ht = usnseScripMaster.QuantityUnit;
                            // This exchange returns Token instead of ContractGID, matching how
                            // RefreshNewOrderFirstTab fills gu for the same exchange.
                            return usnseScripMaster.Token;
                        }
                        jd.Text = Constants.CURRENCY_INSTRUMENT_TYPE;
                        return nDataCount;
                }
                // EX_NSE, EX_BSE and any unlisted exchange reach this point, returning 0 without
                // touching jd.
                return nDataCount;
            }
            catch (Exception ex)
            {
                CMessageBox.ShowInformation(this, "Exception while update expiry date value to label : " + ex.Message + "\n" + ex.ToString());
                return nDataCount;
            }
        }

        /// <summary>
        /// Refreshes the first tab of new order.
        /// </summary>
        /// <param name="exchange">The exchange.</param>
        private void RefreshNewOrderFirstTab(string exchange)
        {

            // Exceptions from the lookup or from MarketWatchDataUpdate are caught below and shown,
            // so the form can be left partly refreshed.
            try
            {
                object scripMaster = null;
                // These resets happen before the switch, so an exchange whose lookup fails leaves
                // gu at 0, ji visible and ScripType empty.
                gu = 0;
                ji.Visibility = Visibility.Visible;
                ScripType = "";
                decimal price;
                // If gw.Price cannot be parsed, TryParse leaves price at zero, and that zero is
                // what MarketWatchDataUpdate receives.
                decimal.TryParse(gw.Price, out price);
                switch (exchange)
                {
                    case Constants.EX_NSE:
                    case Constants.EX_BSE:
                        if (!string.IsNullOrEmpty(ja.Text) && !string.IsNullOrEmpty(cmbExchange.Text))
                        {
                            scripMaster = Holder.GetScripMaster(exchange, Holder.GetScripCode(cmbExchange.Text, ja.Text));
                        }
                        // The cash branch sets gu to 1 instead of a contract identifier, only to
                        // mark that a scrip was found.
                        if (scripMaster != null)
                        {
                            CashScripMaster cashObj = (CashScripMaster)scripMaster;
                            gu = 1;
                            SelectedSegment = Utilities.GetScripSegment(exchange);
                            if (cashObj != null)
                            {
                                gw.InstrumentName = cashObj.Series;
                                jd.Text = gw.InstrumentName;
                            }
                            else
                            {
                                jd.Text = Constants.CASH_INSTRUMENT_TYPE;
                            }
                        }
                        // Unlike the other branches, the cash branch calls MarketWatchDataUpdate
                        // even when no scrip master was found. It passes null and a zero
                        // multiplier.
                        OrderHelper.MarketWatchDataUpdate(this, exchange, price, null, decimal.Zero);
                        break;

                    case Constants.EX_NFO_NAME:
                        if (!string.IsNullOrEmpty(jb.Text) && !string.IsNullOrEmpty(cmbExchange.Text))
                        {
                            scripMaster = Holder.GetScripMaster(exchange, Holder.GetScripCode(cmbExchange.Text, jb.Text));
                        }
                        // Breaking out leaves gu at 0 and skips both MarketWatchDataUpdate and
                        // ResetQuantity, but je.Focus after the switch still runs.
                        if (scripMaster == null)
                        {
                            break;
                        }
                        DerScripMaster derObj = ((DerScripMaster)scripMaster);
                        ScripType = Utilities.GetInstrumentName(derObj);
                        SelectedSegment = Utilities.GetScripSegment(exchange);
                        if (derObj != null)
                        {
                            gu = derObj.ContractGID;
                            gw.InstrumentName = Constants.DERIVATIVE_SERIES;
                            gw.Series = Constants.DERIVATIVE_SERIES;
                            jd.Text = derObj.Series;
                            // ji stays visible only when the instrument name is "CELEB"; for every
                            // other derivative found, it is hidden.
                            if (Utilities.GetInstrumentName(derObj) == "CELEB")
                            {
                                ji.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                ji.Visibility = Visibility.Hidden;
                            }
                        }
                        else
                        {
                            jd.Text = Constants.DERIVATIVE_INSTRUMENT_TYPE;
                        }

                        // A ContractGID of 0 counts as no usable contract, so the quantity is
                        // reset instead of requesting market data.
                        if (gu > 0)
                        {
                            OrderHelper.MarketWatchDataUpdate(this, exchange, price, derObj, decimal.Zero);
                        }
                        else
                        {
                            ResetQuantity();
                        }
                        break;

                    case Constants.EX_BFO_NAME:
                        if (!string.IsNullOrEmpty(jc.Text) && !string.IsNullOrEmpty(cmbExchange.Text))
                        {
                            scripMaster = Holder.GetScripMaster(exchange, Holder.GetScripCode(cmbExchange.Text, jc.Text));
                        }
                        if (scripMaster == null)
                        {
                            break;
                        }
                        DerScripMaster derScrip = ((DerScripMaster)scripMaster);
                        ScripType = Utilities.GetInstrumentName(derScrip);
                        SelectedSegment = Utilities.GetScripSegment(exchange);
                        if (derScrip != null)
                        {
                            gu = derScrip.ContractGID;
                            gw.InstrumentName = Constants.DERIVATIVE_SERIES;
                            gw.Series = Constants.DERIVATIVE_SERIES;
                            jd.Text = derScrip.Series;
                            if (Utilities.GetInstrumentName(derScrip) == "CELEB")
                            {
                                ji.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                ji.Visibility = Visibility.Hidden;
                            }
                        }
                        else
                        {
                            jd.Text = Constants.DERIVATIVE_INSTRUMENT_TYPE;
                        }

                        if (gu > 0)
                        {
                            // This branch passes the instrument name string as the fourth
                            // argument, where the NFO branch passes the DerScripMaster itself.
                            ScripType = Utilities.GetInstrumentName(derScrip);
                            OrderHelper.MarketWatchDataUpdate(this, exchange, price, Utilities.GetInstrumentName(derScrip), decimal.Zero);
                        }
                        else
                        {
                            ResetQuantity();
                        }
                        break;

                    case Constants.EX_NCDEX_NAME:
                    case Constants.EX_NCD:
                    case Constants.EX_MCX_NAME:
                    case Constants.EX_MCD:
                        if (!string.IsNullOrEmpty(ja.Text) && !string.IsNullOrEmpty(cmbExchange.Text))
                        {
                            scripMaster = Holder.GetScripMaster(exchange, Holder.GetScripCode(cmbExchange.Text, ja.Text));
                        }
                        if (scripMaster == null)
                        {
                            break;
                        }
                        CommScripMaster commScripMaster = (CommScripMaster)scripMaster;
                        // The multiplier stays zero unless a commodity scrip master is found. The
                        // commodity branch is the only one that passes a non-zero multiplier to
                        // MarketWatchDataUpdate.
                        decimal multiplier = decimal.Zero;
                        SelectedSegment = Utilities.GetScripSegment(exchange);
                        if (commScripMaster != null)
                        {
                            gu = commScripMaster.ContractGID;
                            gw.InstrumentName = Constants.COMMODITY_SERIES;
                            gw.Series = Constants.COMMODITY_SERIES;
                            // ht receives QuantityUnit here, as it does in ReadyStatusUpdate for
                            // the same exchanges.
                            ht = commScripMaster.QuantityUnit;
                            jd.Text = Constants.UNIT_PREFIX + commScripMaster.PriceUnit + Constants.UNIT_SUFFIX;
                            multiplier = Convert.ToDecimal(commScripMaster.Multiplier);
                        }
                        else
                        {
                            gw.InstrumentName = Constants.COMMODITY_INSTRUMENT_TYPE;
                            jd.Text = gw.InstrumentName;
                        }

                        if (gu > 0)
                        {
                            OrderHelper.MarketWatchDataUpdate(this, exchange, price, null, multiplier);
                        }
                        else
                        {
                            ResetQuantity();
                        }
                        break;

                    case Constants.EX_CURRENCY_NAME:
                        if (!string.IsNullOrEmpty(ja.Text) && !string.IsNullOrEmpty(cmbExchange.Text))
                        {
                            scripMaster = Holder.GetScripMaster(exchange, Holder.GetScripCode(cmbExchange.Text, ja.Text));
                        }
                        if (scripMaster == null)
                        {
                            break;
                        }
                        // As in the other branches, a non-null scripMaster of another type would
                        // throw InvalidCastException, which is handled by the outer catch.
                        CurrencyScripMaster currencyScripMaster = (CurrencyScripMaster)scripMaster;
                        ScripType = Utilities.GetInstrumentName(currencyScripMaster);
                        SelectedSegment = Utilities.GetScripSegment(exchange);
                        if (currencyScripMaster != null)
                        {
                            gu = currencyScripMaster.ContractGID;
                            gw.InstrumentName = Constants.CURRENCY_INSTRUMENT_TYPE;
                            gw.Series = Constants.CURRENCY_INSTRUMENT_TYPE;
                            jd.Text = currencyScripMaster.Series;
                            ht = currencyScripMaster.QuantityUnit;
                        }
                        else
                        {
                            gw.InstrumentName = Constants.CURRENCY_INSTRUMENT_TYPE;
                            jd.Text = gw.InstrumentName;
                        }

                        if (gu > 0)
                        {
                            OrderHelper.MarketWatchDataUpdate(this, exchange, price, currencyScripMaster, decimal.Zero);
                        }
                        else
                        {
                            ResetQuantity();
                        }
                        break;

                    case Constants.EX_USNSE_NAME:
                        if (!string.IsNullOrEmpty(ja.Text) && !string.IsNullOrEmpty(cmbExchange.Text))
                        {
                            scripMaster = Holder.GetScripMaster(exchange, Holder.GetScripCode(cmbExchange.Text, ja.Text));
                        }
                        // Nesting the work in this if has the same effect as the early break used
                        // by the other branches: a missing scrip leaves gu at 0 and skips
                        // ResetQuantity.
                        if (scripMaster != null)
                        {
                            CurrencyScripMaster usnseScripMaster = (CurrencyScripMaster)scripMaster;
                            ScripType = Utilities.GetInstrumentName(usnseScripMaster);
                            SelectedSegment = Utilities.GetScripSegment(exchange);
                            if (usnseScripMaster != null)
                            {
                                // gu takes Token here, so the gu > 0 test below depends on the
                                // token value rather than on ContractGID.
                                gu = usnseScripMaster.Token;
                                gw.InstrumentName = Constants.CURRENCY_INSTRUMENT_TYPE;
                                gw.Series = Constants.CURRENCY_INSTRUMENT_TYPE;
                                jd.Text = Constants.DERIVATIVE_INSTRUMENT_TYPE;
                                ht = usnseScripMaster.QuantityUnit;
                            }
                            else
                            {
                                gw.InstrumentName = Constants.CURRENCY_INSTRUMENT_TYPE;
                                jd.Text = gw.InstrumentName;
                            }

                            if (gu > 0)
                            {
                                OrderHelper.MarketWatchDataUpdate(this, exchange, price, usnseScripMaster, decimal.Zero);
                            }
                            else
                            {
                                ResetQuantity();
                            }
                        }
                        break;
                }

                // Runs after every branch, including the early breaks, but not after an exception,
                // since the catch skips it.
                je.Focus();
            }
            catch (Exception ex)
            {
                CMessageBox.ShowInformation(this, "Exception while refreshing new order first form : " + ex.Message + "\n" + ex.ToString());
            }
        }

        /// <summary>
        /// Puts je back to a "-" text, zero EditValue, minimum 0 and value 1, and sets LotSize to
        /// 1. It has no try/catch of its own, so any exception reaches the calling method's catch.
        /// </summary>
        private void ResetQuantity()
        {
            je.Text = "-";
            je.EditValue = decimal.Zero;
            je.MinValue = 0;
            je.Value = 1;
            LotSize = 1;
        }
    }
}
