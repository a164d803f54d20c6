/*
 * Builds the market watch grid's row style from the saved text font and general settings, and
 * reads the focused grid row into request objects for the option-chain and order windows.
 * SetGridAppearanceSettings swaps grdView.RowStyle for a new style based on the current one, binds
 * the row colours through converters, adds font setters, and reloads column display templates when
 * a row is focused. FetchOptionChainInfo and FetchOrderInfo both depend on
 * grdView.FocusedRowHandle being non-negative and read cells from gridControl column by column.
 * They store their result in the optionChainInfo and orderInfo fields as well as returning it.
 * Each method reports exceptions through GeneralEvents.Reference.OnShowGeneralException instead of
 * throwing them.
 */
#region USING REGION
using Pelralix.TradeTiger.Global;
using System.Windows.Controls;
using System;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Baml2006;
using System.ComponentModel;
using System.Windows;
using DevExpress.Data;
using System.Windows.Markup;
using System.Windows.Media;

#endregion

namespace Pelralix.TradeTiger.MarketWatch
{
    public partial class MarketWatchControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Each call builds a fresh Style whose BasedOn is whatever RowStyle the view holds at that
        /// moment, so after an earlier call the base is the previous custom style.
        /// </summary>
        public void SetGridAppearanceSettings()
        {
            try
            {
                // Falls back to 12 when no text font is saved; the size is cast to int, so 10.5
                // becomes 10.
                textFontSize = (MKTSettings.Reference.TextFont != null) ? (int)MKTSettings.Reference.TextFont.Size : 12;
                customStyle = new Style(typeof(DevExpress.Xpf.Grid.RowControl), grdView.RowStyle);
                InitilizeMarketWatchChangeTab();

                // The first binding has no path and passes the row's whole data context to Conv,
                // and the second passes its BackColor; whatever Conv returns from the two becomes
                // Border.Background.
                Setter backgroundSetter = new Setter();
                backgroundSetter.Property = Border.BackgroundProperty;
                MultiBinding backgroundBinding = new MultiBinding();
                backgroundBinding.Converter = new Conv();
                backgroundBinding.Bindings.Add(new Binding());
                Binding backColorBinding = new Binding();
                backColorBinding.Path = new PropertyPath("BackColor");
                backgroundBinding.Bindings.Add(backColorBinding);
                backgroundSetter.Value = backgroundBinding;
                customStyle.Setters.Add(backgroundSetter);

                // Same pattern as the background: ForegndConv gets the data context and ForeColor,
                // and its result is applied through TextBlock.Foreground.
                Setter foregroundSetter = new Setter();
                foregroundSetter.Property = TextBlock.ForegroundProperty;
                MultiBinding foregroundBinding = new MultiBinding();
                foregroundBinding.Converter = new ForegndConv();
                foregroundBinding.Bindings.Add(new Binding());
                Binding foreColorBinding = new Binding();
                foreColorBinding.Path = new PropertyPath("ForeColor");
                foregroundBinding.Bindings.Add(foreColorBinding);
                foregroundSetter.Value = foregroundBinding;
                customStyle.Setters.Add(foregroundSetter);

                System.Drawing.Font textFont = MKTSettings.Reference.TextFont;
                // The System.Drawing size, measured in the font's own unit, is used as is for the
                // WPF font size, which WPF reads in device-independent pixels.
                customStyle.Setters.Add(new Setter(TextElement.FontSizeProperty, (double)textFont.Size));
                customStyle.Setters.Add(new Setter(TextElement.FontFamilyProperty, new FontFamily(textFont.Name)));
                // Weight and style are set together in each branch. Bold gives Bold with Italic or
                // Normal, and italic alone gives Italic with Normal weight.
                if (textFont.Bold)
                {
                    customStyle.Setters.Add(new Setter(TextElement.FontWeightProperty, FontWeights.Bold));
                    if (textFont.Italic)
                    {
                        customStyle.Setters.Add(new Setter(TextElement.FontStyleProperty, FontStyles.Italic));
                    }
                    else
                    {
                        customStyle.Setters.Add(new Setter(TextElement.FontStyleProperty, FontStyles.Normal));
                    }
                }
                else if (textFont.Italic)
                {
                    customStyle.Setters.Add(new Setter(TextElement.FontStyleProperty, FontStyles.Italic));
                    customStyle.Setters.Add(new Setter(TextElement.FontWeightProperty, FontWeights.Normal));
                }
                else if (textFont.Style == System.Drawing.FontStyle.Regular)
                {
                    customStyle.Setters.Add(new Setter(TextElement.FontWeightProperty, FontWeights.Normal));
                    customStyle.Setters.Add(new Setter(TextElement.FontStyleProperty, FontStyles.Normal));
                }

                // Each path adds at least one TextDecorations setter. The final else sets it to
                // null, so the row shows no decoration.
                if (textFont.Underline)
                {
                    customStyle.Setters.Add(new Setter(TextBlock.TextDecorationsProperty, TextDecorations.Underline));
                    if (textFont.Strikeout)
                    {
                        customStyle.Setters.Add(new Setter(TextBlock.TextDecorationsProperty, TextDecorations.Strikethrough));
                    }
                }
                else if (textFont.Strikeout)
                {
                    customStyle.Setters.Add(new Setter(TextBlock.TextDecorationsProperty, TextDecorations.Strikethrough));
                }
                else
                {
                    customStyle.Setters.Add(new Setter(TextBlock.TextDecorationsProperty, null));
                }

                // The view first gets null and then customStyle, so it goes through a change from
                // no style to the new one.
                grdView.RowStyle = null;
                grdView.RowStyle = customStyle;
                grdView.ShowHorizontalLines  = GeneralSettings.Instance.GridHorzLines;
                // If Convert.ToBoolean cannot convert the stored setting it throws, and the catch
                // then skips the template and indicator steps, while the new RowStyle stays in
                // place.
                IsMenuVisibleFlag = Convert.ToBoolean(GeneralSettings.Instance.ShowMenuInMW);
                // Templates are reloaded only while a row is focused. With a negative handle, the
                // columns keep the templates they already have.
                if (grdView.FocusedRowHandle >= 0)
                {
                    // Every listed column is cleared before any assignment, so each later
                    // assignment changes the property even if FindResource returns the template
                    // already set.
                    hy.DisplayTemplate = ia.DisplayTemplate = M.DisplayTemplate = O.DisplayTemplate = P.DisplayTemplate = Q.DisplayTemplate = XB.DisplayTemplate = YB.DisplayTemplate = ZB.DisplayTemplate = AC.DisplayTemplate = BC.DisplayTemplate = CC.DisplayTemplate = DC.DisplayTemplate = null;
                    // FindResource throws when a key is missing, which ends the method through the
                    // catch. The as cast leaves a null template when the resource is not a
                    // ControlTemplate.
                    hy.DisplayTemplate = gridControl.FindResource("TemplateIndicator") as ControlTemplate;
                    ia.DisplayTemplate = gridControl.FindResource("Offer1Price") as ControlTemplate;
                    M.DisplayTemplate = gridControl.FindResource("Bid1Price") as ControlTemplate;
                    O.DisplayTemplate = gridControl.FindResource("BidPrice") as ControlTemplate;
                    P.DisplayTemplate = gridControl.FindResource("LowPrice") as ControlTemplate;
                    Q.DisplayTemplate = gridControl.FindResource("HighPrice") as ControlTemplate;
                    // Seven columns, XB through DC, all get the same NetChange template.
                    XB.DisplayTemplate = gridControl.FindResource("NetChange") as ControlTemplate;
                    YB.DisplayTemplate = gridControl.FindResource("NetChange") as ControlTemplate;
                    ZB.DisplayTemplate = gridControl.FindResource("NetChange") as ControlTemplate;
                    AC.DisplayTemplate = gridControl.FindResource("NetChange") as ControlTemplate;
                    BC.DisplayTemplate = gridControl.FindResource("NetChange") as ControlTemplate;
                    CC.DisplayTemplate = gridControl.FindResource("NetChange") as ControlTemplate;
                    DC.DisplayTemplate = gridControl.FindResource("NetChange") as ControlTemplate;
                }
                // ShowIndicator simply mirrors the ShowIndicatorInMW setting.
                if (GeneralSettings.Instance.ShowIndicatorInMW)
                {
                    grdView.ShowIndicator = true;

                }
                else
                {
                    grdView.ShowIndicator = false;
                }
            }
            catch (Exception ex)
            {
                // The error is reported and swallowed. A failure before RowStyle is assigned
                // leaves the grid with its old style.
                GeneralEvents.Reference.OnShowGeneralException(this, Convert.ToString(ex));
                return;
            }

        }

        /// <summary>
        /// Returns null when no row is focused, when the grid has no visible rows, or when an
        /// exception occurs. Otherwise it returns a new OptionChainInfo whose filled fields depend
        /// on the exchange.
        /// </summary>
        public OptionChainInfo FetchOptionChainInfo()
        {
            // The field is replaced before the checks, so after a null return it holds an empty
            // OptionChainInfo.
            optionChainInfo = new OptionChainInfo();

            try
            {
                if (grdView.FocusedRowHandle >= 0)
                {
                    if (gridControl.VisibleRowCount > 0)
                    {
                        // The cell in column hr holds the exchange (the program keeps an exchange's
                        // segment under the exchange's own name), compared with the constants below.
                        optionChainInfo.Exchange = Convert.ToString(gridControl.GetCellValue(grdView.FocusedRowHandle, hr));

                        // ScripCode, together with Exchange, is the key for every
                        // MarketData.FetchScrip lookup below.
                        optionChainInfo.ScripCode = Convert.ToString(gridControl.GetCellValue(grdView.FocusedRowHandle, hs));
                        // The future branch takes the symbol from column hv first and replaces it
                        // with the scrip master's Symbol only when that is not empty.
                        if (optionChainInfo.Exchange == Constants.EXCHANGE_NSE_FUTCUR || optionChainInfo.Exchange == Constants.EXCHANGE_NFO_FUTIDX)
                        {
                            optionChainInfo.Symbol = Convert.ToString(gridControl.GetCellValue(grdView.FocusedRowHandle, hv));
                            // The ?. operator turns a missing scrip, or one that is not a
                            // DerScripMaster, into a null symbol, so the grid value stays.
                            string symbol = (MarketData.FetchScrip(optionChainInfo.Exchange, optionChainInfo.ScripCode) as DerScripMaster)?.Symbol;
                            if (!string.IsNullOrEmpty(symbol))
                            {
                                optionChainInfo.Symbol = symbol;
                            }
                            // Convert.ToString gives an empty string for a null cell, so Trim does
                            // not fail on an empty cell.
                            optionChainInfo.ScripName = Convert.ToString(gridControl.GetCellValue(grdView.FocusedRowHandle, hy)).Trim();
                            // TickSize stays unset when the scrip is missing, has another master
                            // type, or has a null TickSize.
                            DerScripMaster derScrip = MarketData.FetchScrip(optionChainInfo.Exchange, optionChainInfo.ScripCode) as DerScripMaster;
                            if (derScrip != null && derScrip.TickSize != null)
                            {
                                optionChainInfo.TickSize = Convert.ToString(derScrip.TickSize);
                            }
                        }
                        else if (optionChainInfo.Exchange == Constants.EXCHANGE_NFO_OPTSTK || optionChainInfo.Exchange == Constants.EXCHANGE_NFO_OPTIDX)
                        {
                            // Only the text before the first '|' is kept: a cell "ABC|X" gives
                            // "ABC", and a cell without '|' is taken whole.
                            optionChainInfo.Symbol = Convert.ToString(gridControl.GetCellValue(grdView.FocusedRowHandle, hv)).Split("|".ToCharArray())[0];
                            object objOT = gridControl.GetCellValue(grdView.FocusedRowHandle, X);
                            // A null cell gives an empty OptionType, never null.
                            optionChainInfo.OptionType = (objOT == null) ? string.Empty : Convert.ToString(objOT);
                            // Stock and index options take ScripName from column EB, while the
                            // other branches read column hy.
                            optionChainInfo.ScripName = Convert.ToString(gridControl.GetCellValue(grdView.FocusedRowHandle, EB)).Trim();
                            DerScripMaster derScrip = MarketData.FetchScrip(optionChainInfo.Exchange, optionChainInfo.ScripCode) as DerScripMaster;
                            if (derScrip != null && derScrip.TickSize != null)
                            {
                                optionChainInfo.TickSize = Convert.ToString(derScrip.TickSize);
                            }
                        }
                        else if (optionChainInfo.Exchange == Constants.EXCHANGE_NCD_OPTIDX || optionChainInfo.Exchange == Constants.EXCHANGE_NCD_OPTSTK)
                        {
                            optionChainInfo.Symbol = Convert.ToString(gridControl.GetCellValue(grdView.FocusedRowHandle, hv)).Split("|".ToCharArray())[0];
                            object objOT = gridControl.GetCellValue(grdView.FocusedRowHandle, X);
                            optionChainInfo.OptionType = (objOT == null) ? string.Empty : Convert.ToString(objOT);
                            optionChainInfo.ScripName = Convert.ToString(gridControl.GetCellValue(grdView.FocusedRowHandle, hy)).Trim();
                            // Currency options look the scrip up as a CurrencyScripMaster, not a
                            // DerScripMaster, and otherwise follow the option pattern above.
                            CurrencyScripMaster ncdScrip = MarketData.FetchScrip(optionChainInfo.Exchange, optionChainInfo.ScripCode) as CurrencyScripMaster;
                            if (ncdScrip != null && ncdScrip.TickSize != null)
                            {
                                optionChainInfo.TickSize = Convert.ToString(ncdScrip.TickSize);
                            }
                        }
                        else if (optionChainInfo.Exchange == Constants.EXCHANGE_MCX_OPTFUT)
                        {
                            optionChainInfo.Symbol = Convert.ToString(gridControl.GetCellValue(grdView.FocusedRowHandle, hv)).Split("|".ToCharArray())[0];
                            object objOT = gridControl.GetCellValue(grdView.FocusedRowHandle, X);
                            optionChainInfo.OptionType = (objOT == null) ? string.Empty : Convert.ToString(objOT);
                            optionChainInfo.ScripName = Convert.ToString(gridControl.GetCellValue(grdView.FocusedRowHandle, hy)).Trim();
                            // A scrip that is missing or not a CommScripMaster leaves TickSize
                            // unset.
                            CommScripMaster scrip = MarketData.FetchScrip(optionChainInfo.Exchange, optionChainInfo.ScripCode) as CommScripMaster;
                            if (scrip != null)
                            {
                                // TickSize is copied from PriceTick only when InstrumentType
                                // equals SECURITY_TYPE_OF. A null InstrumentType throws here, and
                                // the catch then returns null.
                                if (scrip.InstrumentType.Equals(Constants.SECURITY_TYPE_OF))
                                {
                                    optionChainInfo.TickSize = Convert.ToString(scrip.PriceTick);
                                }
                            }
                        }
                        // An exchange that matches none of the branches still returns an
                        // OptionChainInfo, with only Exchange and ScripCode filled in.
                        return optionChainInfo;
                    }
                }
                // Reached when no row is focused or no rows are visible.
                return null;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnShowGeneralException(this, "FetchOptionChainInfo" + Convert.ToString(ex));
                return null;
            }
        }

        /// <summary>
        /// Fills an OrderInfo from the focused row for the listed trade types. With no usable
        /// focus, it uses the first action that the CommFunctions checks allow. Trade types not
        /// named in the switch return an empty OrderInfo.
        /// </summary>
        public Global.OrderInfo FetchOrderInfo(Constants.OrderType orderType, Constants.OrderTradeType orderTradeType)
        {
            try
            {
                // A new OrderInfo replaces the field on every call, so no values carry over from
                // an earlier order.
                orderInfo = new OrderInfo();

                switch (orderTradeType)
                {
                    case Constants.OrderTradeType.NORMAL:
                    case Constants.OrderTradeType.STOPLOSS:
                    case Constants.OrderTradeType.AMO:
                    case Constants.OrderTradeType.MF_BUY:
                    case Constants.OrderTradeType.MF_BOTH:
                    case Constants.OrderTradeType.SIP:
                    case Constants.OrderTradeType.MF_SELL:

                        // Both a focused row and at least one visible row are needed; otherwise
                        // the permission fallback below runs.
                        if (grdView.FocusedRowHandle >= 0 && gridControl.VisibleRowCount > 0)
                        {
                            // The row is used only when its hs value, passed through
                            // Utility.ConvertToInt, is above zero. A zero or negative result
                            // returns orderInfo empty.
                            if (Utility.ConvertToInt(Convert.ToString(gridControl.GetCellValue(grdView.FocusedRowHandle, hs))) > 0)
                            {
                                orderInfo.Exchange = Convert.ToString(gridControl.GetCellValue(grdView.FocusedRowHandle, hr));
                                orderInfo.Token = Convert.ToString(gridControl.GetCellValue(grdView.FocusedRowHandle, hs));
                                orderInfo.Symbol = Convert.ToString(gridControl.GetCellValue(grdView.FocusedRowHandle, hv));
                                // ExchangeSegment gets the same value as Exchange.
                                orderInfo.ExchangeSegment = orderInfo.Exchange;
                                orderInfo.OrderType = orderType;
                                orderInfo.OrderTradeType = orderTradeType;

                                orderInfo.ScripName = Convert.ToString(gridControl.GetCellValue(grdView.FocusedRowHandle, hy));
                                orderInfo.BidPrice = Convert.ToString(gridControl.GetCellValue(grdView.FocusedRowHandle, M));
                                orderInfo.OfferPrice = Convert.ToString(gridControl.GetCellValue(grdView.FocusedRowHandle, ia));

                                // When Constants.IsOrdTypeRb is set, the order price is the
                                // ORDER_TYPE_RB constant instead of a price from the grid.
                                if (!Constants.IsOrdTypeRb)
                                {
                                    string exch = orderInfo.Exchange;
                                    if (exch != null && (exch.Equals(Constants.EXCHANGE_BSE_PRECLOSE) || exch.Equals(Constants.EXCHANGE_BSE_TRADING) || exch.Equals(Constants.EXCHANGE_NSE_TRADING)))
                                    {
                                        // NORMAL and MF_BUY take the price from column M, and the
                                        // other trade types in this case list take column ia; for
                                        // example, STOPLOSS uses ia.
                                        if (orderTradeType == Constants.OrderTradeType.NORMAL || orderTradeType == Constants.OrderTradeType.MF_BUY)
                                            orderInfo.OrderPrice = Convert.ToString(gridControl.GetCellValue(grdView.FocusedRowHandle, M));
                                        else
                                            orderInfo.OrderPrice = Convert.ToString(gridControl.GetCellValue(grdView.FocusedRowHandle, ia));
                                    }
                                    else
                                    {
                                        if (orderTradeType == Constants.OrderTradeType.NORMAL || orderTradeType == Constants.OrderTradeType.MF_BUY)
                                            orderInfo.OrderPrice = Convert.ToString(gridControl.GetCellValue(grdView.FocusedRowHandle, M));
                                        else
                                            orderInfo.OrderPrice = Convert.ToString(gridControl.GetCellValue(grdView.FocusedRowHandle, ia));
                                    }
                                }
                                else
                                {
                                    orderInfo.OrderPrice = Constants.ORDER_TYPE_RB;
                                }
                                // Only MF_SELL gets an explicit New order status.
                                if (orderInfo.OrderTradeType == Constants.OrderTradeType.MF_SELL)
                                    orderInfo.OrderStatus = Constants.NewOrderStatus.New;
                            }
                        }
                        else
                        {
                            // With no focused row, the five checks run in order: buy, sell,
                            // cancel, MF buy/sell, then MF both. The first one returning Allowed
                            // fills orderInfo, and if none does, orderInfo is returned empty.
                            Constants.TradeStatus tradeStatusForNormal = Constants.TradeStatus.NotAllowed;
                            string tradeStatusText = string.Empty;
                            for (int num = 0; num < 5; num++)
                            {
                                switch (num)
                                {
                                    case 0:
                                        tradeStatusForNormal = CommFunctions.IsAllowedBuy();
                                        tradeStatusText = Constants.ORDER_BUY;
                                        break;

                                    case 1:
                                        tradeStatusForNormal = CommFunctions.IsAllowedSell();
                                        tradeStatusText = Constants.ORDER_SELL;
                                        break;

                                    case 2:
                                        tradeStatusForNormal = CommFunctions.IsAllowedCancelOrder();
                                        tradeStatusText = Constants.ORDER_CANCEL;
                                        break;

                                    case 3:
                                        tradeStatusForNormal = CommFunctions.IsAllowedMFForBuySell();
                                        tradeStatusText = Constants.ORDER_MF_BUY;
                                        break;

                                    case 4:
                                        tradeStatusForNormal = CommFunctions.IsAllowedMFBoth();
                                        tradeStatusText = Constants.ORDER_MF_BOTH;
                                        break;
                                }
                                if (tradeStatusForNormal == Constants.TradeStatus.Allowed)
                                {
                                    // The text constant of the passing check goes into Exchange,
                                    // and OrderPrice becomes Constants.Buy whichever check passed.
                                    orderInfo.Exchange = tradeStatusText;
                                    orderInfo.OrderType = orderType;
                                    orderInfo.OrderTradeType = orderTradeType;
                                    orderInfo.OrderPrice = Constants.Buy;
                                    // This break leaves the for loop, so later checks are not
                                    // called.
                                    break;
                                }
                            }
                        }
                        break;
                    // BUY does not check for a positive code, and it also fills ScripCode from
                    // column hq.
                    case Constants.OrderTradeType.BUY:
                        if (grdView.FocusedRowHandle >= 0 && gridControl.VisibleRowCount > 0)
                        {
                            orderInfo.Exchange = Convert.ToString(gridControl.GetCellValue(grdView.FocusedRowHandle, hr));
                            orderInfo.Token = Convert.ToString(gridControl.GetCellValue(grdView.FocusedRowHandle, hs));
                            orderInfo.Symbol = Convert.ToString(gridControl.GetCellValue(grdView.FocusedRowHandle, hv));
                            orderInfo.ExchangeSegment = orderInfo.Exchange;
                            orderInfo.OrderType = orderType;
                            orderInfo.OrderTradeType = orderTradeType;
                            orderInfo.ScripCode = Convert.ToString(gridControl.GetCellValue(grdView.FocusedRowHandle, hq));

                            orderInfo.ScripName = Convert.ToString(gridControl.GetCellValue(grdView.FocusedRowHandle, hy));
                            orderInfo.BidPrice = Convert.ToString(gridControl.GetCellValue(grdView.FocusedRowHandle, M));
                            orderInfo.OfferPrice = Convert.ToString(gridControl.GetCellValue(grdView.FocusedRowHandle, ia));

                            if (!Constants.IsOrdTypeRb)
                            {
                                // BUY always takes its price from column ia, unless the
                                // ORDER_TYPE_RB mode applies.
                                orderInfo.OrderPrice = Convert.ToString(gridControl.GetCellValue(grdView.FocusedRowHandle, ia));
                            }
                            else
                            {
                                orderInfo.OrderPrice = Constants.ORDER_TYPE_RB;
                            }
                        }
                        else
                        {
                            // Same ordered permission fallback as in the case above.
                            Constants.TradeStatus tradeStatusForBuy = Constants.TradeStatus.NotAllowed;
                            string tradeStatusText = string.Empty;
                            for (int num = 0; num < 5; num++)
                            {
                                switch (num)
                                {
                                    case 0:
                                        tradeStatusForBuy = CommFunctions.IsAllowedBuy();
                                        tradeStatusText = Constants.ORDER_BUY;
                                        break;

                                    case 1:
                                        tradeStatusForBuy = CommFunctions.IsAllowedSell();
                                        tradeStatusText = Constants.ORDER_SELL;
                                        break;

                                    case 2:
                                        tradeStatusForBuy = CommFunctions.IsAllowedCancelOrder();
                                        tradeStatusText = Constants.ORDER_CANCEL;
                                        break;

                                    case 3:
                                        tradeStatusForBuy = CommFunctions.IsAllowedMFForBuySell();
                                        tradeStatusText = Constants.ORDER_MF_BUY;
                                        break;

                                    case 4:
                                        tradeStatusForBuy = CommFunctions.IsAllowedMFBoth();
                                        tradeStatusText = Constants.ORDER_MF_BOTH;
                                        break;
                                }
                                if (tradeStatusForBuy == Constants.TradeStatus.Allowed)
                                {
                                    orderInfo.Exchange = tradeStatusText;
                                    orderInfo.OrderType = orderType;
                                    orderInfo.OrderTradeType = orderTradeType;
                                    orderInfo.OrderPrice = Constants.Buy;
                                    break;
                                }
                            }
                        }

                        break;
                }

                // Returns the field even when nothing was filled, so callers can receive an
                // OrderInfo with empty members.
                return orderInfo;

            }
            catch (Exception ex)
            {
                // On an error the method returns null, while the orderInfo field keeps whatever
                // was filled before the failure.
                GeneralEvents.Reference.OnShowGeneralException(this, "MWC_FetchOrderInfo_" + Convert.ToString(ex));
                return null;
            }
        }
    }
}
