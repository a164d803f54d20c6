/*
 * Computes and checks the risk figures of an order form. It derives a quantity from the jg, jj,
 * kn, ko and iv inputs, shows a target-to-stop-loss ratio in iw, and runs a validation pass that
 * blocks or questions orders whose loss, quantity or ratio break limits. Text inputs are parsed
 * again on each call rather than cached, so results follow the current field contents. Point
 * distances measure from a base price chosen in a fixed order: jg when nonzero, else jj when
 * nonzero, else the hs field. Other helpers fill basket inputs from gw, colour the buy/sell
 * captions, append keypad characters to spin editors, round price strings and reset advanced
 * inputs, and each method catches its own exceptions.
 */
using DevExpress.Xpf.Editors;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// Interaction logic for OrderControl.xaml
    /// </summary>
    public partial class OrderControl : UserControl, INotifyPropertyChanged
    {

          /// <summary>
          /// funcation is used to calculate clip risk quantity
          /// </summary>
          private void CalculateClipRiskQty()
          {
            try
            {
                // The six inputs are packed into one OrderPrice so OrderValueCalculation receives
                // them together; hs is passed as OneLotQtyVal as it stands.
                OrderPrice orderprice = new OrderPrice();
                orderprice.RiskRatio = ConversionExtensions.ToDecimal(jg.Text);
                orderprice.Points = ConversionExtensions.ToDecimal(jj.Text);
                orderprice.TpPoints = ConversionExtensions.ToDecimal(kn.Text);
                orderprice.MaxLoss = ConversionExtensions.ToDecimal(ko.Text);
                orderprice.OneLotQtyVal = hs;
                orderprice.QuantityOnLot = ConversionExtensions.ToDecimal(iv.Text);
                // totalqty stays 0 unless both jg and ko parse to nonzero values, so a zero in
                // either writes 0 into every target below rather than keeping the previous
                // quantity.
                decimal totalqty = 0;
                if (orderprice.RiskRatio != 0)
                {
                    if (ConversionExtensions.ToDecimal(ko.Text) != 0)
                    {
                        totalqty = OrderValueCalculation.CalculateClipRiskQty(orderprice);
                    }
                }
                // The result reaches gw.QuantityOnLot and ix in every case, e.g. jg at 0 gives "0"
                // in both.
                gw.QuantityOnLot = Convert.ToString(totalqty);
                ix.Text = Convert.ToString(totalqty);
                // je is overwritten only when hy is 0 and the order type is not Market; otherwise
                // je keeps whatever it held.
                if (hy == 0)
                {
                    if (gw.OrderType != Constants.OrderType.Market)
                    {
                        je.Text = Convert.ToString(totalqty);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure before the writes above leaves gw, ix and je unchanged and is reported
                // through PelraLixMessageHandler.
                PelraLixMessageHandler(this,ServicePath.ExceptionMessege(MessageCollections.DaskSHRPelraLixAlgoNotifyEvent, ServicePath.ClassNamePath(ex), MessageCollections.StoreExceptionLogger, ServicePath.MethodNamePath(ex)));
            }
        }

        /// <summary>
        /// funcation is used to CalculateRiskRatio
        /// </summary>
        private void CalculateRiskRatio()
        {
            try
            {
                // Both distances start at 0 and stay 0 when no branch applies, which the final
                // check turns into the default text.
                decimal StopLossPoints = 0;
                decimal TargetPoints = 0;
                // The base is jg if nonzero, else jj if nonzero, else hs, and ko counts only when
                // positive; e.g. jg 100 and ko 95 give 5 stop-loss points.
                if (ConversionExtensions.ToDecimal(jg.Text) != 0)
                {
                    if (ConversionExtensions.ToDecimal(ko.Text) > 0)
                    {
                        StopLossPoints = ConversionExtensions.ToDecimal(jg.Text) - ConversionExtensions.ToDecimal(ko.Text);
                    }
                }
                else if (ConversionExtensions.ToDecimal(jj.Text) != 0)
                {
                    if (ConversionExtensions.ToDecimal(ko.Text) > 0)
                    {
                        StopLossPoints = ConversionExtensions.ToDecimal(jj.Text) - ConversionExtensions.ToDecimal(ko.Text);
                    }
                }
                else if (ConversionExtensions.ToDecimal(ko.Text) > 0)
                {
                    // With jg and jj both zero, hs serves as the base price.
                    StopLossPoints = hs - ConversionExtensions.ToDecimal(ko.Text);
                }

                // The target distance uses the same precedence but is measured kn minus base, so
                // jg 100 and kn 110 give 10.
                if (ConversionExtensions.ToDecimal(jg.Text) != 0)
                {
                    if (ConversionExtensions.ToDecimal(kn.Text) > 0)
                    {
                        TargetPoints = ConversionExtensions.ToDecimal(kn.Text) - ConversionExtensions.ToDecimal(jg.Text);
                    }
                }
                else if (ConversionExtensions.ToDecimal(jj.Text) != 0)
                {
                    if (ConversionExtensions.ToDecimal(kn.Text) > 0)
                    {
                        TargetPoints = ConversionExtensions.ToDecimal(kn.Text) - ConversionExtensions.ToDecimal(jj.Text);
                    }
                }
                else if (ConversionExtensions.ToDecimal(kn.Text) > 0)
                {
                    TargetPoints = ConversionExtensions.ToDecimal(kn.Text) - hs;
                }

                // A zero on either side leaves no usable ratio, so iw shows
                // TargetProfitDefaultPoints instead of dividing.
                if (TargetPoints == 0 || StopLossPoints == 0)
                {
                    iw.Text = MessageCollections.TargetProfitDefaultPoints;
                }
                else
                {
                    // Signs are kept here, unlike in CheckRiskRatioValidation: the example above
                    // gives 10 / 5 = 2, while a ko above jg makes the stop-loss points and the
                    // ratio negative.
                    iw.Text = Convert.ToString(Math.Round(TargetPoints / StopLossPoints, 2));
                }
            }
            catch (Exception ex)
            {
                // Only the exception's text reaches the handler here.
                PelraLixMessageHandler(this, ConversionExtensions.ToStringOrDefault(ex));
            }
        }
        /// <summary>
        /// funcation is Check Validation 
        /// </summary>
        /// <returns></returns>
        private bool CheckRiskRatioValidation()
        {
            try
            {
                // _buyLimitRate, read from gw.SLPoints, caps the computed loss value below, and
                // _stopLimitRate, read from gw.TPPoints, caps the je quantity.
                decimal _buyLimitRate =ConversionExtensions.ToDecimal( gw.SLPoints);
                decimal _stopLimitRate =ConversionExtensions.ToDecimal( gw.TPPoints);
                decimal StopLossPoints = 0;
                decimal TargetPoints = 0;
                decimal RiskRatio = 0;
                // When the selected item of it is a RiskData, gw.RiskPosition is updated before
                // any check, so this change stays even if validation fails.
                RiskData riskData = it.SelectedItem as RiskData;
                if (riskData != null)
                {
                    gw.RiskPosition = riskData.RiskPosition;
                }
                // Symbols listed in GeneralProperties.Instance.IgniteRiskPosition get hard checks
                // that show OK-only messages and return false; all other symbols get Yes/No
                // prompts that let the user accept.
                if (GeneralProperties.Instance.IgniteRiskPosition.Any(symbolInfo => symbolInfo.Symbol == gw.Symbol))
                {
                    // Both branches apply the same test, so whether gw.ModuleType is empty or not,
                    // a je value above gw.TPPoints fails and focus moves to je.
                    if (!string.IsNullOrEmpty(gw.ModuleType))
                    {
                        if (_stopLimitRate < ConversionExtensions.ToDecimal(je.Text))
                        {
                            OrderSupport.ErrorMessage(MessageCollections.RiskPositionMaxQuantityMessage, MessageCollections.ConformationCaption, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Hand, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            je.Focus();
                            return false;
                        }
                    }
                    else if (_stopLimitRate < ConversionExtensions.ToDecimal(je.Text))
                    {
                        OrderSupport.ErrorMessage(MessageCollections.RiskPositionMaxQuantityMessage, MessageCollections.ConformationCaption, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Hand, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        je.Focus();
                        return false;
                    }

                    // The loss value is the absolute base-to-ko distance times je, rounded to 2
                    // places; e.g. jg 100, ko 95 and je 20 give 100, which fails when gw.SLPoints
                    // is 80.
                    if (ConversionExtensions.ToDecimal(jg.Text) != 0)
                    {
                        decimal LossValue = Math.Abs(Math.Round((ConversionExtensions.ToDecimal(jg.Text) - ConversionExtensions.ToDecimal(ko.Text)) * ConversionExtensions.ToDecimal(je.Text), 2));
                        StopLossPoints = Math.Abs(ConversionExtensions.ToDecimal(jg.Text) - ConversionExtensions.ToDecimal(ko.Text));
                        // With jg as the base, the loss limit is enforced only while jg is
                        // enabled.
                        if (LossValue > _buyLimitRate && jg.IsEnabled)
                        {
                            OrderSupport.ErrorMessage(MessageCollections.ConformationMessageMaxMarginCHKTMessage, MessageCollections.ConformationCaption, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Hand, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            ko.Focus();
                            return false;
                        }
                    }
                    else if (ConversionExtensions.ToDecimal(jj.Text) != 0)
                    {
                        decimal LossValue = Math.Abs(Math.Round((ConversionExtensions.ToDecimal(jj.Text) - ConversionExtensions.ToDecimal(ko.Text)) * ConversionExtensions.ToDecimal(je.Text), 2));
                        StopLossPoints = Math.Abs(ConversionExtensions.ToDecimal(jj.Text) - ConversionExtensions.ToDecimal(ko.Text));
                        // With jj as the base, the loss limit applies whatever jg's enabled state.
                        if (LossValue > _buyLimitRate)
                        {
                            OrderSupport.ErrorMessage(MessageCollections.ConformationMessageMaxMarginCHKTMessage, MessageCollections.ConformationCaption, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Hand, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            ko.Focus();
                            return false;
                        }
                    }
                    else
                    {
                        // hs is the base when jg and jj are both zero.
                        decimal LossValue = Math.Abs(Math.Round((hs - ConversionExtensions.ToDecimal(ko.Text)) * ConversionExtensions.ToDecimal(je.Text), 2));
                        StopLossPoints = Math.Abs(hs - ConversionExtensions.ToDecimal(ko.Text));
                        if (LossValue > _buyLimitRate)
                        {
                            // Here, exceeding the limit fails only while jg is enabled, and focus
                            // goes to kn rather than ko; with jg disabled the check falls through
                            // to the ratio test.
                            if (jg.IsEnabled)
                            {
                                OrderSupport.ErrorMessage(MessageCollections.ConformationMessageMaxMarginCHKTMessage, MessageCollections.ConformationCaption, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Hand, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                kn.Focus();
                                return false;
                            }
                        }
                    }

                    // The target distance follows the same base precedence as an absolute value,
                    // so the direction of kn from the base does not matter.
                    if (ConversionExtensions.ToDecimal(jg.Text) != 0)
                    {
                        TargetPoints = Math.Abs(ConversionExtensions.ToDecimal(kn.Text) - ConversionExtensions.ToDecimal(jg.Text));
                    }
                    else if (ConversionExtensions.ToDecimal(jj.Text) != 0)
                    {
                        TargetPoints = Math.Abs(ConversionExtensions.ToDecimal(kn.Text) - ConversionExtensions.ToDecimal(jj.Text));
                    }
                    else
                    {
                        TargetPoints = Math.Abs(ConversionExtensions.ToDecimal(kn.Text) - hs);
                    }
                    // RiskRatio stays 0 when either distance is 0, and 0 fails the minimum below,
                    // so an empty or zero ko or kn is rejected.
                    if (StopLossPoints != 0)
                    {
                        if (TargetPoints != 0)
                        {
                            RiskRatio = Math.Round(TargetPoints / StopLossPoints, 2);
                        }
                    }
                    // Example: stop 5 and target 8 give 1.6, under the minimum of 2, so kn gets
                    // focus and false is returned; target 10 gives exactly 2 and passes.
                    if (RiskRatio < 2)
                    {
                        OrderSupport.ErrorMessage(MessageCollections.StoplossGreaterThanTP2, MessageCollections.ConformationCaption, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Hand, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        kn.Focus();
                        return false;
                    }
                }
                else
                {
                    // Convert.ToDecimal throws on text that is not a number; the catch then
                    // reports it and returns false.
                    if (je.Value > Convert.ToDecimal(ix.Text))
                    {
                        // Answering Yes returns true at once and skips the ratio check below; No
                        // sends focus to je.
                        if (OrderSupport.ErrorMessage(MessageCollections.ConformationMessageWantChangeOrderValue,
                            MessageCollections.ConformationCaption,
                            CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Hand,
                            CustomMessageBox.CustomMessageBox.SetButtonFocus.First) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                        {
                            return true;
                        }
                        je.Focus();
                        return false;
                    }
                    // Same absolute distances as the listed-symbol branch, but no loss-value limit
                    // is applied here.
                    if (ConversionExtensions.ToDecimal(jg.Text) != 0)
                    {
                        StopLossPoints = Math.Abs(ConversionExtensions.ToDecimal(jg.Text) - ConversionExtensions.ToDecimal(ko.Text));
                    }
                    else if (ConversionExtensions.ToDecimal(jj.Text) != 0)
                    {
                        StopLossPoints = Math.Abs(ConversionExtensions.ToDecimal(jj.Text) - ConversionExtensions.ToDecimal(ko.Text));
                    }
                    else
                    {
                        StopLossPoints = Math.Abs(hs - ConversionExtensions.ToDecimal(ko.Text));
                    }

                    if (ConversionExtensions.ToDecimal(jg.Text) != 0)
                    {
                        TargetPoints = Math.Abs(ConversionExtensions.ToDecimal(kn.Text) - ConversionExtensions.ToDecimal(jg.Text));
                    }
                    else if (ConversionExtensions.ToDecimal(jj.Text) != 0)
                    {
                        TargetPoints = Math.Abs(ConversionExtensions.ToDecimal(kn.Text) - ConversionExtensions.ToDecimal(jj.Text));
                    }
                    else
                    {
                        TargetPoints = Math.Abs(ConversionExtensions.ToDecimal(kn.Text) - hs);
                    }
                    if (StopLossPoints != 0)
                    {
                        if (TargetPoints != 0)
                        {
                            RiskRatio = Math.Round(TargetPoints / StopLossPoints, 2);
                        }
                    }
                    // A ratio under 2, including 0 from a missing distance, asks the user, and Yes
                    // accepts the order anyway.
                    if (RiskRatio < 2)
                    {
                        if (OrderSupport.ErrorMessage(MessageCollections.ConformationMessageStopLossOrderValidation,
                            MessageCollections.ConformationCaption,
                            CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Hand,
                            CustomMessageBox.CustomMessageBox.SetButtonFocus.First) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                        {
                            return true;
                        }
                        je.Focus();
                        return false;
                    }
                }
                // Reached when no check failed, or when an unlisted symbol met none of the
                // prompts.
                return true;
            }
            catch (Exception ex)
            {
                PelraLixMessageHandler(this, ServicePath.ExceptionMessege(MessageCollections.DaskSHRPelraLixAlgoNotifyEvent, ServicePath.ClassNamePath(ex), MessageCollections.StoreExceptionLogger, ServicePath.MethodNamePath(ex)));
                // Any exception counts as a failed validation.
                return false;
            }
        }
        /// <summary>
        /// funcation is assigned default value basket inputs
        /// </summary>
        private void BasketValueSet()
        {
            try
            {
                // Prices are copied back only when the restriction is REST_MODIFY_EXECUTED or the
                // status is Active, and only for Limit orders; anything else leaves the inputs
                // untouched.
                if (gw.Restrictions == Constants.OrderTradeType.REST_MODIFY_EXECUTED 
                    ||  gw.OrderStatus == Constants.NewOrderStatus.Active )
                {
                    if (gw.OrderType == Constants.OrderType.Limit)
                    {
                        // BUY and SBYT put the target price into kn and the stop price into kp;
                        // other trade types swap those two, while ko gets BuyPrice either way.
                        if (gw.TradeType == Constants.OrderTradeType.BUY ||
                            gw.TradeType == Constants.OrderTradeType.SBYT)
                        {
                            // Null or empty strings from gw are skipped, so each field keeps its
                            // current text.
                            if (!string.IsNullOrEmpty(gw.TargetPrice))
                                kn.Text = ConversionExtensions.ToStringOrDefault(gw.TargetPrice);

                            if (!string.IsNullOrEmpty(gw.BuyPrice))
                                ko.Text = ConversionExtensions.ToStringOrDefault(gw.BuyPrice);

                            if (!string.IsNullOrEmpty(gw.StopPrice))
                                kp.Text = ConversionExtensions.ToStringOrDefault(gw.StopPrice);
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(gw.StopPrice))
                                kn.Text = ConversionExtensions.ToStringOrDefault(gw.StopPrice);

                            if (!string.IsNullOrEmpty(gw.BuyPrice))
                                ko.Text = ConversionExtensions.ToStringOrDefault(gw.BuyPrice);

                            if (!string.IsNullOrEmpty(gw.TargetPrice))
                                kp.Text = ConversionExtensions.ToStringOrDefault(gw.TargetPrice);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                PelraLixMessageHandler(this, ServicePath.ExceptionMessege(MessageCollections.DaskSHRPelraLixAlgoNotifyEvent, ServicePath.ClassNamePath(ex), ServicePath.MethodNamePath(ex)));
            }
        }
        /// <summary>
        /// funcation is used to set buy or sell caption and colour
        /// </summary>
        private void UpdateBuySellCaption()
        {
            try
            {
                // Index 0 of iz selects the buy styling; any other index, including -1 when
                // nothing is selected, gives the sell styling.
                if (iz.SelectedIndex == 0)
                {
                    km.Foreground = Brushes.Blue;
                    kl.Foreground = Brushes.Blue;
                    kl.Text = MessageCollections.BuyCaption;
                    km.Text = MessageCollections.BuyCaption;
                }
                else
                {
                    km.Foreground = Brushes.Red;
                    kl.Foreground = Brushes.Red;
                    kl.Text = MessageCollections.SellCaption;
                    km.Text = MessageCollections.SellCaption;
                }
            }
            catch (Exception ex)
            {
                PelraLixMessageHandler(this, ConversionExtensions.ToStringOrDefault(ex));
            }
        }
        /// <summary>
        /// Handler for spinEdit preview Key down help control
        /// </summary>
        /// <param name="objectName"></param>
        /// <param name="controlName"></param>
        static void SpinEditPreviewKeyDown(string objectName, object controlName)
        {
            try
            {
                // A WinForms NumericUpDown is tried first, anything else is tried as a DevExpress
                // SpinEdit, and a control of neither type is left alone.
                System.Windows.Forms.NumericUpDown spintext = controlName as System.Windows.Forms.NumericUpDown;
                SpinEdit spedit;
                if (spintext != null)
                {
                    switch (objectName)
                    {
                        case MessageCollections.DotCharacter:
                            // The dot key removes the first '.' from the text rather than adding
                            // one.
                            int pos = spintext.Text.IndexOf('.');
                            spintext.Text = spintext.Text.Remove(pos, 1);
                            break;
                        case MessageCollections.PlusCharacter:
                        case MessageCollections.MinusCharacter:
                        case MessageCollections.DecimalCharacter:
                            // Plus, minus and decimal keys append the character that
                            // Keyboard.VKKeyboardCharachter returns for the key name.
                            spintext.Text = spintext.Text + Keyboard.VKKeyboardCharachter(objectName);
                            break;
                    }
                }
                else
                {
                    // For a SpinEdit only the plus, minus and decimal keys are handled; the dot
                    // key does nothing.
                    spedit = controlName as SpinEdit;
                    switch (objectName)
                    {
                        case MessageCollections.MinusCharacter:
                        case MessageCollections.DecimalCharacter:
                        case MessageCollections.PlusCharacter:
                            if (spedit != null)
                            {
                                spedit.Text = spedit.Text + Keyboard.VKKeyboardCharachter(objectName);
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PelraLixLogError(MessageCollections.DaskSHRPelraLixAlgoNotifyEvent, ex);
            }
        }
        /// <summary>
        /// funcation is convert stringorder value to short string
        /// </summary>
        /// <param name="stringText"></param>
        /// <returns></returns>
        static string ConvertToStringRoundShort(string stringText)
        {
            string result;
            try
            {
                // Only strings where DotCharacter occurs with more than two characters from its
                // index to the end are examined; other strings are returned unchanged.
                if (stringText.IndexOf(MessageCollections.DotCharacter) >= 0 && stringText.Length - stringText.IndexOf(MessageCollections.DotCharacter) > 2)
                {
                    // The first two digits after '.' are tested for a multiple of 5: "10.25" gives
                    // 25 and is kept, while "10.23" gives 23 and is rounded.
                    if ((double.Parse(stringText.Split('.')[1].Substring(0, 2)) % 5) == 0)
                    {
                        result = stringText;
                    }
                    else
                    {
                       // Rounding is to one decimal place with midpoints away from zero, so 10.23
                       // becomes 10.2 and 10.46 becomes 10.5, then the value is formatted with
                       // TwoDecimalCharacter.
                       Double ToStringTextValue= Math.Round(Convert.ToDouble(stringText), 1, MidpointRounding.AwayFromZero);
                        stringText = ToStringTextValue.ToString(MessageCollections.TwoDecimalCharacter);
                    }
                }
                result = stringText;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PelraLixLogError(MessageCollections.DaskSHRPelraLixAlgoNotifyEvent, ex);
                // Any failure yields an empty string instead of the input.
                result = string.Empty;
            }
            return result;
        }

        public void AdvClearValue(Constants.OrderType ordertype)
        {
            try
            {
                // Market orders keep all their advanced inputs; other order types reset seven text
                // fields to TargetProfitDefaultPoints and two selectors to their first entry.
                if (ordertype != Constants.OrderType.Market)
                {
                    kd.Text = MessageCollections.TargetProfitDefaultPoints;
                    kf.Text = MessageCollections.TargetProfitDefaultPoints;
                    ke.Text = MessageCollections.TargetProfitDefaultPoints;
                    kn.Text = MessageCollections.TargetProfitDefaultPoints;
                    kp.Text = MessageCollections.TargetProfitDefaultPoints;
                    ko.Text = MessageCollections.TargetProfitDefaultPoints;
                    ks.Text = MessageCollections.TargetProfitDefaultPoints;
                    jl.SelectedIndex = 0;
                    ka.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                PelraLixMessageHandler(this, ServicePath.ExceptionMessege(MessageCollections.DaskSHRPelraLixAlgoNotifyEvent, ServicePath.ClassNamePath(ex), MessageCollections.StoreExceptionLogger, ServicePath.MethodNamePath(ex)));
            }
        }

    }
}
