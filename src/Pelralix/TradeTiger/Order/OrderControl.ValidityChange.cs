using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.TS.Derivatives;
using Pelralix.TradeTiger.TS.Commodity;


namespace Pelralix.TradeTiger.Order
{
    public partial class OrderControl
    {
        private void cmbValidity_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Both an exchange and a validity must be chosen. This handler can fire while the
                // combos are still being filled.
                if (cmbExchange.SelectedValue == null || cmbValidity.SelectedItem == null) return;
                string _cmbSelectedExchange = string.Empty;
                // The time label and any previous error are reset on every change. Only the Date
                // branch shows the label again.
                timeLbl.Visibility = Visibility.Collapsed;
                HideControlError();
              
                    string _MobTrade = cmbExchange.SelectedValue.ToString();
                    switch (_MobTrade)
                    {
                        case Constants.NSECM:
                        case Exchanges.BSECM:
                            if (cmbValidity.SelectedItem.ToString() == OrderValidity.Date)
                            {
                                dtpExpiryDate.Visibility = Visibility.Visible;
                                // For a Date validity on the cash exchanges, the expiry window
                                // runs from the next exchange day to 30 days out. The editor
                                // starts at the earliest allowed date.
                                dtpExpiryDate.MinValue = Constants.ExchangeTime.AddDays(1);
                                dtpExpiryDate.MaxValue = Constants.ExchangeTime.AddDays(30);
                                dtpExpiryDate.EditValue = dtpExpiryDate.MinValue;
                                timeLbl.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                dtpExpiryDate.Visibility = Visibility.Collapsed;
                            }
                            break;
                        case Exchanges.MCXSX_COM:
                            // The NCDEX-only GTD dropdown is hidden whenever the MCX commodity
                            // exchange is chosen.
                            cmbGoodTilldayORSpeDate.Visibility = Visibility.Collapsed;
                            switch (cmbValidity.SelectedIndex)
                            {
                                // MCX commodity validity is chosen by position in the list, so
                                // reordering the combo items changes behaviour. Index 1 is the
                                // dated validity, while 0, 2 and 3 hide the date picker.
                                case 1:
                                    dtpExpiryDate.Visibility = Visibility.Visible;
                                    dtpExpiryDate.MinValue = Constants.ExchangeTime.AddDays(1);
                                    dtpExpiryDate.EditValue = Constants.ExchangeTime.AddDays(1);
                                    string[] mcxValidity = GetValidityText().Split(' ');
                                    if (mcxValidity.Length > 1)
                                    {
                                        // The second space-separated token of the validity text is
                                        // parsed with the GTD date format in the picker's mask
                                        // culture. That date, plus the current exchange time of
                                        // day, becomes the upper bound. If the text has no second
                                        // token, MaxValue keeps whatever an earlier selection left
                                        // there.
                                        DateTime lastDate = DateTime.ParseExact(mcxValidity[1], Constants.GTDDateFormat, dtpExpiryDate.MaskCulture);
                                        dtpExpiryDate.MaxValue = lastDate.Add(Constants.ExchangeTime.TimeOfDay);
                                    }
                                    break;
                                case 0:
                                case 2:
                                case 3:
                                    dtpExpiryDate.Visibility = Visibility.Collapsed;
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case Exchanges.NCDEX_COMMODITY:
                            // The date picker is hidden and the GTD dropdown is enabled before the
                            // index switch. The branches below only narrow its visibility.
                            dtpExpiryDate.Visibility = Visibility.Collapsed;
                            cmbGoodTilldayORSpeDate.IsEnabled = true;
                            cmbGoodTilldayORSpeDate.Visibility = Visibility.Visible;
                            switch (cmbValidity.SelectedIndex)
                            {
                                // NCDEX index 1 shows the good-till dates dropdown instead of a
                                // date picker. Indexes 0, 2 and 3 hide that dropdown again.
                                case 1:
                                    cmbGoodTilldayORSpeDate.Visibility = Visibility.Visible;
                                    // The validity text is split on the separator characters with
                                    // empty entries dropped. Only the second piece is used as the
                                    // GTD selection key, and an empty key is passed when there is
                                    // none.
                                    string[] ncdexValidity = GetValidityText().Split(Constants.ValiditySeparator.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                    if (ncdexValidity.Length > 1)
                                    {
                                        _cmbSelectedExchange = ncdexValidity[1];
                                    }
                                    else
                                    {
                                        _cmbSelectedExchange = string.Empty;
                                    }
                                    // A request goes out only when the exchange date differs from
                                    // the first cached GTD date. When they match, the cached list
                                    // is reused to fill the dropdown without a round trip.
                                    if (Constants.ExchangeTime.Date == Convert.ToDateTime(Constants.GTDDates[0]))
                                    {
                                        FillGoodTillDates(_cmbSelectedExchange);
                                    }
                                    else
                                    {
                                        // The request is built as a header, then the session id,
                                        // the message code and seven fixed fields. Each part is
                                        // followed by the request separator and the whole ends
                                        // with the terminator. The receiver depends on this field
                                        // order, so keep it unchanged.
                                        StringBuilder gtdRequest = new StringBuilder();
                                        gtdRequest.Append(Constants.GTDRequestHeader).Append(Constants.RequestSeparator);
                                        gtdRequest.Append(Constants.SessionIdField).Append(Constants.SessionID).Append(Constants.RequestSeparator);
                                        gtdRequest.Append(Constants.MessageCodeField).Append(1003).Append(Constants.RequestSeparator);
                                        gtdRequest.Append(Constants.GTDRequestField1).Append(Constants.RequestSeparator);
                                        gtdRequest.Append(Constants.GTDRequestField2).Append(Constants.RequestSeparator);
                                        gtdRequest.Append(Constants.GTDRequestField3).Append(Constants.RequestSeparator);
                                        gtdRequest.Append(Constants.GTDRequestField4).Append(Constants.RequestSeparator);
                                        gtdRequest.Append(Constants.GTDRequestField5).Append(Constants.RequestSeparator);
                                        gtdRequest.Append(Constants.GTDRequestField6).Append(Constants.RequestSeparator);
                                        gtdRequest.Append(Constants.GTDRequestField7).Append(Constants.RequestSeparator);
                                        gtdRequest.Append(Constants.RequestTerminator);
                                        SendGTDRequest(gtdRequest.ToString());
                                    }
                                    break;
                                case 0:
                                case 2:
                                case 3:
                                    cmbGoodTilldayORSpeDate.Visibility = Visibility.Collapsed;
                                    break;
                                default:
                                    break;
                            }
                            break;
                        default:
                            break;

                    }
            }

            catch (Exception ex)
            {
                oTAPILog_TextBoxChanged(this, new LogEvents("cmbValidity_SelectionChanged", ex.Message, "", ex.ToString()));
            }

        }
    }
}
