/*
 * Handles the Apply button of a market-summary scan control and takes one of two paths, chosen by
 * the selected run condition. The four basic conditions set a negative BasicConditionIndex, load
 * expiries for the exchange, rebuild the basic grid, log the choice and return without sending
 * anything. Every other condition goes down the advance path: it checks the inputs, works out a
 * sub-condition ID, interval and graph type, and copies them into both this.Request and the shared
 * Constants.lastMKTRequest. It then registers a request key and sends a pipe-delimited message. A
 * failed check returns before any copying or sending, but the IsBasic/IsAdvance flags, the
 * grdAdvance DataContext and the rows of t have already been reset by then.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using MsgBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    public partial class AdvanceMarketSummary : System.Windows.Controls.UserControl
    {
        private void btnApply_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Runs first, before the selected condition is read, so it runs on both paths and
                // also when the click ends in an exception further down.
                this.FailedAttempts();
                // If nothing is selected the cast yields null and reading Name throws
                // NullReferenceException, which the catch at the end reports. The same item is
                // read again when ConditionID is filled in.
                ConditionItem conditionItem = (ConditionItem)this.cmbRunCondition.SelectedItem;
                // Only these four exact names take the basic path. Any other name, including a
                // near match, goes on to the advance code below.
                if (conditionItem.Name == "Stock Price" || conditionItem.Name == "Simple Moving Average" || conditionItem.Name == "Exponential Moving Average" || conditionItem.Name == "Bollinger Bands")
                {
                    this.IsBasic = true;
                    this.IsAdvance = false;
                    string name = conditionItem.Name;
                    if (name != null)
                    {
                        if (name == "Stock Price")
                        {
                            // Each basic condition gets its own negative index. In this method
                            // only -4 (Bollinger Bands) changes anything later, where it picks the
                            // Bollinger grid layout over the standard one.
                            this.BasicConditionIndex = -2;
                        }
                        else if (name == "Simple Moving Average")
                        {
                            this.BasicConditionIndex = -1;
                        }
                        else if (name == "Exponential Moving Average")
                        {
                            this.BasicConditionIndex = -3;
                        }
                        else if (name == "Bollinger Bands")
                        {
                            this.BasicConditionIndex = -4;
                        }
                    }

                    // The exchange label is uppercased and matched exactly, so a label that
                    // differs in more than case matches no case. An unmatched label skips
                    // ExpiryList entirely. The cast throws if the selected item is not a
                    // ContentControl.
                    string text = ((System.Windows.Controls.ContentControl)this.cmbExchange.SelectedItem).Content.ToString().ToUpper();
                    switch (text)
                    {
                        case "NSECUR(1)":
                            this.ExpiryList("NSEFO");
                            break;
                        case "NCOMM(5041)":
                        case "NSECURFU(1051)":
                        case "NSECURD(1025)":
                            // Three different labels share the "NCCD" expiry list.
                            this.ExpiryList("NCCD");
                            break;
                        case "BEON(16082)":
                            this.ExpiryList("BEON");
                            break;
                        case "USEQFU(7069)":
                            this.ExpiryList("USFU");
                            break;
                        case "MCXCOMM(5005)":
                            this.ExpiryList("MCOM");
                            break;
                        case "MCXCURR(5022)":
                            this.ExpiryList("MCUR");
                            break;
                        case "NCOMDTY(7)":
                            this.ExpiryList("NCFE");
                            break;
                        case "USEQCD(7089)":
                            this.ExpiryList("USCD");
                            break;
                    }

                    // Selection and ItemsSource are cleared before the grid host gets new content,
                    // so no stale rows or selection are carried into the rebuilt grid.
                    this.lvBasicMktSummaryData.SelectedItems.Clear();
                    this.lvBasicMktSummaryData.ItemsSource = null;
                    this.lvBasicMktSummaryData.SelectedItem = null;
                    if (this.BasicConditionIndex == -4)
                    {
                        this.basicGridHost.Content = this.CreateBasicGrid(BasicGridLayout.Bollinger);
                    }
                    else
                    {
                        this.basicGridHost.Content = this.CreateBasicGrid(BasicGridLayout.Standard);
                    }
                    // Uses the selectedExchange field, not the label text matched above.
                    this.EnableConditions(this.selectedExchange);
                    UATMarketSummary_Advanced basicUat = new UATMarketSummary_Advanced();
                    basicUat.Exchange = this.selectedExchange;
                    basicUat.Index = this.cmbIndex.Text;
                    basicUat.Condition = this.cmbRunCondition.Text;
                    // The interval is logged only while its combo is visible, so a hidden but
                    // filled combo logs an empty string.
                    basicUat.Interval = this.cmbTimeInterval.Visibility == Visibility.Visible ? this.cmbTimeInterval.Text : string.Empty;
                    UATLogger.Log(basicUat);
                    return;
                }

                // Advance path from here on. The flags are swapped and the grid's DataContext is
                // dropped before any input check, so a rejected input still leaves the grid
                // unbound.
                this.IsBasic = false;
                this.IsAdvance = true;
                this.grdAdvance.DataContext = null;
                // Column visibility, headers and the enabled state of the number inputs are
                // adjusted only when an interval is selected. With no interval, the state left by
                // the previous Apply stays.
                if (this.cmbTimeInterval.SelectedItem != null)
                {
                    if (conditionItem.Id == 5)
                    {
                        // Column indexes are fixed positions in grdAdvance. Adding or
                        // reordering grid columns breaks this and the header code below.
                        this.grdAdvance.Columns[7].Visible = true;
                    }
                    else if (conditionItem.Id == 6)
                    {
                        // Condition 6 gets the same column treatment as condition 5.
                        this.grdAdvance.Columns[7].Visible = true;
                    }
                    else if (conditionItem.Id == 3)
                    {
                        // For condition 3, header text depends on the interval position: index 0
                        // and index 1 each have their own pair of headers. Any other index keeps
                        // whatever headers the columns already had.
                        if (this.cmbTimeInterval.SelectedIndex == 0)
                        {
                            this.grdAdvance.Columns[3].Header = Pelralix.TradeTiger.Global.Languages.Language.GetLangName(6036);
                            this.grdAdvance.Columns[4].Header = Pelralix.TradeTiger.Global.Languages.Language.GetLangName(1532);
                        }
                        else if (this.cmbTimeInterval.SelectedIndex == 1)
                        {
                            this.grdAdvance.Columns[3].Header = Pelralix.TradeTiger.Global.Languages.Language.GetLangName(6085);
                            this.grdAdvance.Columns[4].Header = Pelralix.TradeTiger.Global.Languages.Language.GetLangName(6126);
                        }
                    }
                    // This enabled state feeds the checks below. The range check requires both
                    // number boxes to be enabled, so condition 7 skips it.
                    if (conditionItem.Id == 7)
                    {
                        this.cmbOptions.IsEnabled = false;
                        this.txtNumTwo.IsEnabled = false;
                        this.txtNumOne.IsEnabled = false;
                    }
                    else
                    {
                        this.cmbOptions.IsEnabled = true;
                        this.txtNumTwo.IsEnabled = true;
                        this.txtNumOne.IsEnabled = true;
                    }
                }

                // Cleared before validation, so an input that is rejected below still leaves no
                // rows.
                this.t.Rows.Clear();
                Constants.MktRequest request = new Constants.MktRequest();
                request.Exchange = this.selectedExchange;
                request.ConditionID = ((ConditionItem)this.cmbRunCondition.SelectedItem).Id;
                if (this.selectedExchange == "NCCD")
                {
                    // The expiry combo's item text must be an ExpiryDt member name. Otherwise
                    // Enum.Parse throws ArgumentException, which is caught below. The enum value
                    // is stored as its integer. Other exchanges leave Expiry unset here.
                    request.Expiry = (int)(ExpiryDt)Enum.Parse(typeof(ExpiryDt), this.cmbExpiry.SelectedItem.ToString());
                }

                // The range check runs only when both boxes are enabled and non-empty and the
                // second box is visible. Parsing uses the invariant culture, so "1.5" parses but
                // "1,5" throws FormatException into the catch. The second value must be strictly
                // greater: 10 then 5 is rejected, and so is 10 then 10.
                if (this.txtNumOne.IsEnabled && !string.IsNullOrEmpty(this.txtNumOne.Text) && this.txtNumTwo.IsEnabled && !string.IsNullOrEmpty(this.txtNumTwo.Text) && this.txtNumTwo.Visibility == Visibility.Visible)
                {
                    float firstValue = float.Parse(this.txtNumOne.Text, CultureInfo.InvariantCulture);
                    if (float.Parse(this.txtNumTwo.Text, CultureInfo.InvariantCulture) <= firstValue)
                    {
                        MsgBox.Show(Pelralix.TradeTiger.Global.Languages.Language.GetLangName(6165), Pelralix.TradeTiger.Global.Languages.Language.CaptionLanguageDescription(), MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Hand, MsgBox.SetButtonFocus.None);
                        this.txtNumOne.Focus();
                        return;
                    }
                }

                // In the SMA/EMA crossover group, "By percent" options 0, 1 and 2 map to
                // sub-conditions 6, 7 and 8. If neither radio is checked, or the option index is
                // outside 0 to 2, no sub-condition or compare value is set in this branch.
                if (conditionItem.Name == "SMA Crossover" || conditionItem.Name == "SMA Crossover Difference" || conditionItem.Name == "EMA Crossover" || conditionItem.Name == "EMA Crossover Difference")
                {
                    if (this.rdAll.IsChecked == true)
                    {
                        // The sub-condition ID is the 1-based position of the GetLangName(5076)
                        // text in SubConditions. For a List or array, a missing entry gives
                        // IndexOf -1 and therefore ID 0.
                        request.SubConditionID = conditionItem.SubConditions.IndexOf(Pelralix.TradeTiger.Global.Languages.Language.GetLangName(5076)) + 1;
                    }
                    else if (this.rdByPercent.IsChecked == true)
                    {
                        switch (this.cmbOptions.SelectedIndex)
                        {
                            case 0:
                                request.SubConditionID = 6;
                                // Options 0 and 1 need only the first value. Option 2 needs both
                                // values and puts focus on whichever box is empty, checking the
                                // first box before the second.
                                if (string.IsNullOrEmpty(this.txtNumOne.Text))
                                {
                                    MsgBox.Show(Pelralix.TradeTiger.Global.Languages.Language.GetLangName(6373), Pelralix.TradeTiger.Global.Languages.Language.CaptionLanguageDescription(), MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Hand, MsgBox.SetButtonFocus.None);
                                    this.txtNumOne.Focus();
                                    return;
                                }
                                request.FirstCompareValue = this.txtNumOne.Text;
                                break;
                            case 1:
                                request.SubConditionID = 7;
                                if (string.IsNullOrEmpty(this.txtNumOne.Text))
                                {
                                    MsgBox.Show(Pelralix.TradeTiger.Global.Languages.Language.GetLangName(6373), Pelralix.TradeTiger.Global.Languages.Language.CaptionLanguageDescription(), MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Hand, MsgBox.SetButtonFocus.None);
                                    this.txtNumOne.Focus();
                                    return;
                                }
                                request.FirstCompareValue = this.txtNumOne.Text;
                                break;
                            case 2:
                                request.SubConditionID = 8;
                                if (string.IsNullOrEmpty(this.txtNumOne.Text) || string.IsNullOrEmpty(this.txtNumTwo.Text))
                                {
                                    MsgBox.Show(Pelralix.TradeTiger.Global.Languages.Language.GetLangName(6442), Pelralix.TradeTiger.Global.Languages.Language.CaptionLanguageDescription(), MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Hand, MsgBox.SetButtonFocus.None);
                                    if (string.IsNullOrEmpty(this.txtNumOne.Text))
                                    {
                                        this.txtNumOne.Focus();
                                    }
                                    else
                                    {
                                        this.txtNumTwo.Focus();
                                    }
                                    return;
                                }
                                request.FirstCompareValue = this.txtNumOne.Text;
                                request.SecondCompareValue = this.txtNumTwo.Text;
                                break;
                        }
                    }
                }
                else if (conditionItem.Name == "Bollinger Bands Crossover" || conditionItem.Name == "Volatility Bands" || conditionItem.Name == "High - Low band Distance")
                {
                    // The band conditions use the same layout as the crossover group, but options
                    // 0, 1 and 2 map to 5, 6 and 7.
                    if (this.rdAll.IsChecked == true)
                    {
                        request.SubConditionID = conditionItem.SubConditions.IndexOf(Pelralix.TradeTiger.Global.Languages.Language.GetLangName(5076)) + 1;
                    }
                    else if (this.rdByPercent.IsChecked == true)
                    {
                        switch (this.cmbOptions.SelectedIndex)
                        {
                            case 0:
                                request.SubConditionID = 5;
                                if (string.IsNullOrEmpty(this.txtNumOne.Text))
                                {
                                    MsgBox.Show(Pelralix.TradeTiger.Global.Languages.Language.GetLangName(6373), Pelralix.TradeTiger.Global.Languages.Language.CaptionLanguageDescription(), MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Hand, MsgBox.SetButtonFocus.None);
                                    this.txtNumOne.Focus();
                                    return;
                                }
                                request.FirstCompareValue = this.txtNumOne.Text;
                                break;
                            case 1:
                                request.SubConditionID = 6;
                                if (string.IsNullOrEmpty(this.txtNumOne.Text))
                                {
                                    MsgBox.Show(Pelralix.TradeTiger.Global.Languages.Language.GetLangName(6373), Pelralix.TradeTiger.Global.Languages.Language.CaptionLanguageDescription(), MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Hand, MsgBox.SetButtonFocus.None);
                                    this.txtNumOne.Focus();
                                    return;
                                }
                                request.FirstCompareValue = this.txtNumOne.Text;
                                break;
                            case 2:
                                request.SubConditionID = 7;
                                if (string.IsNullOrEmpty(this.txtNumOne.Text) || string.IsNullOrEmpty(this.txtNumTwo.Text))
                                {
                                    MsgBox.Show(Pelralix.TradeTiger.Global.Languages.Language.GetLangName(6442), Pelralix.TradeTiger.Global.Languages.Language.CaptionLanguageDescription(), MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Hand, MsgBox.SetButtonFocus.None);
                                    if (string.IsNullOrEmpty(this.txtNumOne.Text))
                                    {
                                        this.txtNumOne.Focus();
                                    }
                                    else
                                    {
                                        this.txtNumTwo.Focus();
                                    }
                                    return;
                                }
                                request.FirstCompareValue = this.txtNumOne.Text;
                                request.SecondCompareValue = this.txtNumTwo.Text;
                                break;
                        }
                    }
                }
                else if (conditionItem.Name == "Price Channel" || conditionItem.Name == "Price Channel Crossover" || conditionItem.Name == "Price Change %" || conditionItem.Name == "LTP Difference" || conditionItem.Id >= 20 && conditionItem.Id <= 29 && conditionItem.Id != 24 && conditionItem.Id != 25)
                {
                    // Tests for false rather than "not true", so a null IsChecked runs neither
                    // branch and leaves the sub-condition unset.
                    if (this.rdByPercent.IsChecked == false)
                    {
                        // Price Change %, LTP Difference, Ids 5 and 6, and the same 20–29 Id range
                        // all get a fixed sub-condition 6. Only the remaining members of the group
                        // use the "All" index lookup.
                        if (conditionItem.Name == "Price Change %" || conditionItem.Id == 5 || conditionItem.Id == 6 || conditionItem.Name == "LTP Difference" || conditionItem.Id >= 20 && conditionItem.Id <= 29 && conditionItem.Id != 24 && conditionItem.Id != 25)
                        {
                            request.SubConditionID = 6;
                        }
                        else
                        {
                            request.SubConditionID = conditionItem.SubConditions.IndexOf(Pelralix.TradeTiger.Global.Languages.Language.GetLangName(5076)) + 1;
                        }
                    }
                    else if (this.rdByPercent.IsChecked == true)
                    {
                        // In this group, options 0, 1 and 2 map to 7, 8 and 9.
                        switch (this.cmbOptions.SelectedIndex)
                        {
                            case 0:
                                request.SubConditionID = 7;
                                if (string.IsNullOrEmpty(this.txtNumOne.Text))
                                {
                                    MsgBox.Show(Pelralix.TradeTiger.Global.Languages.Language.GetLangName(6373), Pelralix.TradeTiger.Global.Languages.Language.CaptionLanguageDescription(), MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Hand, MsgBox.SetButtonFocus.None);
                                    this.txtNumOne.Focus();
                                    return;
                                }
                                request.FirstCompareValue = this.txtNumOne.Text;
                                break;
                            case 1:
                                request.SubConditionID = 8;
                                if (string.IsNullOrEmpty(this.txtNumOne.Text))
                                {
                                    MsgBox.Show(Pelralix.TradeTiger.Global.Languages.Language.GetLangName(6373), Pelralix.TradeTiger.Global.Languages.Language.CaptionLanguageDescription(), MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Hand, MsgBox.SetButtonFocus.None);
                                    this.txtNumOne.Focus();
                                    return;
                                }
                                request.FirstCompareValue = this.txtNumOne.Text;
                                break;
                            case 2:
                                request.SubConditionID = 9;
                                if (string.IsNullOrEmpty(this.txtNumOne.Text) || string.IsNullOrEmpty(this.txtNumTwo.Text))
                                {
                                    MsgBox.Show(Pelralix.TradeTiger.Global.Languages.Language.GetLangName(6442), Pelralix.TradeTiger.Global.Languages.Language.CaptionLanguageDescription(), MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Hand, MsgBox.SetButtonFocus.None);
                                    if (string.IsNullOrEmpty(this.txtNumOne.Text))
                                    {
                                        this.txtNumOne.Focus();
                                    }
                                    else
                                    {
                                        this.txtNumTwo.Focus();
                                    }
                                    return;
                                }
                                request.FirstCompareValue = this.txtNumOne.Text;
                                request.SecondCompareValue = this.txtNumTwo.Text;
                                break;
                        }
                    }
                }
                else if (conditionItem.Name == "Circuit Breaker")
                {
                    // These checks are not exclusive, and each checked box overwrites the one
                    // before, so the last checked box in this order wins. With Upper and Hit both
                    // checked, 5 is sent. With none checked, nothing in this branch assigns
                    // SubConditionID.
                    if (this.chkUpper.IsChecked)
                    {
                        request.SubConditionID = 1;
                    }

                    if (this.chkLower.IsChecked)
                    {
                        request.SubConditionID = 2;
                    }

                    if (this.chkApproach.IsChecked)
                    {
                        request.SubConditionID = 3;
                    }

                    if (this.chkNear.IsChecked)
                    {
                        request.SubConditionID = 4;
                    }

                    if (this.chkHit.IsChecked)
                    {
                        request.SubConditionID = 5;
                    }
                }
                else
                {
                    // Every condition outside the groups above sends sub-condition 0.
                    request.SubConditionID = 0;
                }

                if (this.cmbTimeInterval.IsEnabled && this.cmbTimeInterval.SelectedIndex == -1)
                {
                    // The method stops only when the prompt returns OK. Any other result continues
                    // with no interval assigned in this block.
                    if (MsgBox.Show(Pelralix.TradeTiger.Global.Languages.Language.GetLangName(6589), Pelralix.TradeTiger.Global.Languages.Language.CaptionLanguageDescription(), MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Question, MsgBox.SetButtonFocus.None) == MsgBox.MessageBoxResult.OK)
                    {
                        this.cmbTimeInterval.Focus();
                        return;
                    }
                }
                else if (this.cmbTimeInterval.IsEnabled && this.cmbTimeInterval.SelectedIndex >= 0)
                {
                    // The selected TimeInterVal's text is compared with five localized labels. A
                    // match gives graph type 2 and any other interval gives 1.
                    request.Interval = ((TimeInterVal)this.cmbTimeInterval.SelectedItem).ToString();
                    if (request.Interval == Pelralix.TradeTiger.Global.Languages.Language.GetLangName(348) || request.Interval == Pelralix.TradeTiger.Global.Languages.Language.GetLangName(6644) || request.Interval == Pelralix.TradeTiger.Global.Languages.Language.GetLangName(6649) || request.Interval == Pelralix.TradeTiger.Global.Languages.Language.GetLangName(6654) || request.Interval == Pelralix.TradeTiger.Global.Languages.Language.GetLangName(6659))
                    {
                        request.GraphType = 2;
                    }
                    else
                    {
                        request.GraphType = 1;
                    }
                }
                else
                {
                    // A disabled interval combo sends the GetLangName(952) text, and GraphType is
                    // not assigned here.
                    request.Interval = Pelralix.TradeTiger.Global.Languages.Language.GetLangName(952);
                }

                if (conditionItem.Id == 18 || conditionItem.Id == 19)
                {
                    // Conditions 18 and 19 always send this interval text, overriding whatever was
                    // chosen above. GraphType keeps the value set above.
                    request.Interval = Pelralix.TradeTiger.Global.Languages.Language.GetLangName(6664);
                }

                // Each chained assignment writes the value into this.Request and then into the
                // shared Constants.lastMKTRequest, so both hold the same fields after this block.
                Constants.lastMKTRequest.ConditionID = this.Request.ConditionID = request.ConditionID;
                Constants.lastMKTRequest.SubConditionID = this.Request.SubConditionID = request.SubConditionID;
                Constants.lastMKTRequest.Interval = this.Request.Interval = request.Interval;
                Constants.lastMKTRequest.SectorID = this.Request.SectorID = request.SectorID;
                Constants.lastMKTRequest.GraphType = this.Request.GraphType = request.GraphType;
                Constants.lastMKTRequest.Exchange = this.Request.Exchange = request.Exchange;
                // Compare values are copied only when this request set them. Otherwise both
                // targets keep the values from an earlier Apply.
                if (request.FirstCompareValue != null)
                {
                    Constants.lastMKTRequest.FirstCompareValue = this.Request.FirstCompareValue = request.FirstCompareValue;
                }

                if (request.SecondCompareValue != null)
                {
                    Constants.lastMKTRequest.SecondCompareValue = this.Request.SecondCompareValue = request.SecondCompareValue;
                }

                Constants.lastMKTRequest.Expiry = this.Request.Expiry = request.Expiry;

                // The message is built as pipe-separated fields in a fixed order. The segments
                // added below depend on the exchange, checkboxes and radios, so the number of
                // fields can differ between requests.
                StringBuilder message = new StringBuilder();
                message.Append(Pelralix.TradeTiger.Global.Languages.Language.GetLangName(5884)).Append("|");
                message.Append(Constants.SessionID).Append("|");
                message.Append((int)Constants.RequestTranCode.AdvanceMarketSummary).Append("|");
                // The key joins the hash of the enum value with the exchange text. For example, a
                // hash of 12 with exchange "NCCD" gives "12NCCD". It is registered before the
                // message is sent.
                this.RequestKey = Constants.RequestTranCode.AdvanceMarketSummary.GetHashCode().ToString() + request.Exchange;
                SessionData.RegisterRequest(this.RequestKey);
                message.Append(SourceConstants.SourceID).Append("|").Append(Pelralix.TradeTiger.Global.Languages.Language.GetLangName(5894)).Append("|");
                message.Append(request.Exchange).Append("|");
                // This test uses Contains, while the expiry tests use equality, so an exchange
                // that contains "NCCD" but is not exactly "NCCD" gets this segment and then the
                // GetExpiryDt() expiry. If no branch here matches, the message has no segment at
                // this position.
                if (this.selectedExchange.Contains("NCCD"))
                {
                    message.Append(Pelralix.TradeTiger.Global.Languages.Language.GetLangName(4909)).Append("|");
                }
                else if (this.chk6MPerformance.IsChecked)
                {
                    // IsChecked.Value throws InvalidOperationException if a radio's state is null.
                    // The third label is sent when neither High nor Low is checked.
                    if (this.rbHigh.IsChecked.Value)
                    {
                        message.Append(Pelralix.TradeTiger.Global.Languages.Language.GetLangName(6667)).Append("|");
                    }
                    else if (this.rbLow.IsChecked.Value)
                    {
                        message.Append(Pelralix.TradeTiger.Global.Languages.Language.GetLangName(6670)).Append("|");
                    }
                    else
                    {
                        message.Append(Pelralix.TradeTiger.Global.Languages.Language.GetLangName(4942)).Append("|");
                    }
                }
                else if (this.chkPrevious.IsChecked)
                {
                    message.Append(Pelralix.TradeTiger.Global.Languages.Language.GetLangName(4939)).Append("|");
                }

                // Only an exact "NCCD" sends the parsed enum expiry. Every other exchange sends
                // what GetExpiryDt() returns.
                if (this.selectedExchange == "NCCD")
                {
                    message.Append(request.Expiry).Append("|");
                }
                else
                {
                    message.Append(this.GetExpiryDt()).Append("|");
                }

                message.Append(request.ConditionID).Append("|").Append(request.GraphType).Append("|").Append(request.Interval).Append("|");
                if (conditionItem.Name == "Circuit Breaker")
                {
                    // Circuit Breaker sends only its sub-condition ID after the interval, whatever
                    // the radios say.
                    message.Append(request.SubConditionID);
                }
                else if (this.rdAll.IsChecked == true)
                {
                    // For conditions 5 and 6 with the GetLangName(6659) interval, two copies of
                    // the 952 text follow the sub-condition. This keeps three fields here,
                    // matching the by-percent forms below.
                    if ((request.ConditionID == 5 || request.ConditionID == 6) && this.cmbTimeInterval.SelectedValue != null && this.cmbTimeInterval.SelectedValue.ToString() == Pelralix.TradeTiger.Global.Languages.Language.GetLangName(6659))
                    {
                        message.Append(request.SubConditionID).Append("|");
                        message.Append(Pelralix.TradeTiger.Global.Languages.Language.GetLangName(952)).Append("|").Append(Pelralix.TradeTiger.Global.Languages.Language.GetLangName(952));
                    }
                    else
                    {
                        message.Append(request.SubConditionID);
                    }
                }
                else if (this.rdByPercent.IsChecked == true)
                {
                    int compareIndex = this.cmbOptions.SelectedIndex;
                    if (compareIndex == 0 || compareIndex == 1)
                    {
                        if ((request.ConditionID == 5 || request.ConditionID == 6) && this.cmbTimeInterval.SelectedValue != null && this.cmbTimeInterval.SelectedValue.ToString() == Pelralix.TradeTiger.Global.Languages.Language.GetLangName(6659))
                        {
                            // The by-percent forms send "sub|first|952" for conditions 5 and 6
                            // with the 6659 interval, "sub|first" for options 0 and 1 otherwise,
                            // and "sub|first|second" for option 2. Any other option index appends
                            // nothing.
                            message.Append(request.SubConditionID).Append("|").Append(request.FirstCompareValue).Append("|").Append(Pelralix.TradeTiger.Global.Languages.Language.GetLangName(952));
                        }
                        else
                        {
                            message.Append(request.SubConditionID).Append("|").Append(request.FirstCompareValue);
                        }
                    }
                    else if (compareIndex == 2)
                    {
                        message.Append(request.SubConditionID).Append("|").Append(request.FirstCompareValue).Append("|").Append(request.SecondCompareValue);
                    }
                }
                else
                {
                    message.Append(request.SubConditionID);
                }

                if (conditionItem.Id == 5 || conditionItem.Id == 6)
                {
                    if (this.cmbTimeInterval.SelectedValue != null && this.cmbTimeInterval.SelectedValue.ToString() == Pelralix.TradeTiger.Global.Languages.Language.GetLangName(6659))
                    {
                        // Keeps the part after the first '-' in the hour range and turns ':' into
                        // a space. For example, "09:15-10:15" becomes "10 15". A value without '-'
                        // throws IndexOutOfRangeException, and a null SelectedValue throws
                        // NullReferenceException, after the key has been registered but before the
                        // message is sent.
                        string[] array = this.cmbHourInterval.SelectedValue.ToString().Split(new char[] { '-' });
                        string expression = array[1].Replace(':', ' ').Trim();
                        message.Append("|").Append(expression);
                    }
                }

                message.Append("|").Append(Pelralix.TradeTiger.Global.Languages.Language.GetLangName(5900));
                // The GetLangName(5900) text is always the last field before the message is sent.
                this.SendRequest(message.ToString());
                // IsSector is set from whether the sent condition defines a "SubSectorName"
                // column. If the Id is not in lstConditions, the previous flag stays.
                ConditionItem conditionItem2 = this.lstConditions.FirstOrDefault((ConditionItem cond) => cond.Id == request.ConditionID);
                if (conditionItem2 != null)
                {
                    // The column-name match uses ordinal Equals, so it is case-sensitive.
                    if (conditionItem2.ColumnList.FirstOrDefault((XColumn clmn) => clmn.Name.Equals("SubSectorName")) != null)
                    {
                        this.IsSector = true;
                    }
                    else
                    {
                        this.IsSector = false;
                    }
                }

                // Selection is cleared after sending, so rows chosen under the previous result are
                // not kept selected.
                this.grdAdvance.SelectedItems.Clear();
                UATMarketSummary_Advanced uATMarketSummary_Advanced = new UATMarketSummary_Advanced();
                uATMarketSummary_Advanced.Exchange = request.Exchange;
                uATMarketSummary_Advanced.Index = this.cmbIndex.Text;
                uATMarketSummary_Advanced.Condition = this.cmbRunCondition.Text;
                uATMarketSummary_Advanced.Interval = this.cmbTimeInterval.Visibility == Visibility.Visible ? this.cmbTimeInterval.Text : string.Empty;
                // Unlike the basic log, the advance log also records the sub-condition ID that was
                // sent.
                uATMarketSummary_Advanced.SubCondition = request.SubConditionID.ToString();
                UATLogger.Log(uATMarketSummary_Advanced);
            }
            catch (Exception ex)
            {
                // Every failure in the handler ends here, including parse, cast, enum and index
                // errors. Nothing after the failing step runs, so a failure after the state copy
                // leaves this.Request and lastMKTRequest updated without a message being sent.
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.Error(this, Caller.Catch(ex));
            }
        }
    }
}
