/*
 * Event handlers and helpers for the form's inputs, color controls and OK action. Clicks on the
 * color controls send a control's text to a single-argument DynamicCallPremium and apply the
 * returned color, but only while the form title matches keyPublicHolidays or
 * keyPublicHolidaysTitle. A reset handler restores inputs and colors to defaults taken from
 * CommonFunctions. The OK handler runs its guards in order and, while mr is visible, calls
 * changeInputs, turns the color-fill entries into a settings string and, on success, copies them
 * into nn and marks the band entry saved. The seven-argument DynamicCallPremium takes a percentage
 * of a value from the study's "Call" series.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.CustomMessageBox;
using System.Data;

namespace Pelralix.TradeTiger.Chart
{
    public partial class frmStudy : Form
    {
        /// <summary>
        /// Returns a percentage of a "Call" entry when selectedstudy equals clrLiveBidoffer, or a
        /// float parsed from a for any other study. The percentage comes from numericPerATR, which
        /// is set to 10 when it is 0. g2 is written and returned, and FromBackSessions receives the
        /// matched bar or null. Any exception is logged and 0 is returned, with g2 keeping whatever
        /// was last assigned to it.
        /// </summary>
        private float DynamicCallPremium(string a,List<GraphDataItem> t,ref float g2, string symbol,IStudy Origintal_Study, string selectedstudy,ref GraphDataItem FromBackSessions)
        {
            try
            {
                if (selectedstudy.Equals(clrLiveBidoffer))
                {
                    IndicatorHelper.SetDic(Origintal_Study, t);
                    bool Check_Existing_VIX = IndicatorHelper.Ischecked(Origintal_Study); 
                    IndicatorHelper.IsPreSetTime(Origintal_Study);
                    // Seconds and Minute data look for a bar at PreOpenTime, and other data types
                    // use MarketClose1 below. Only this branch stores the chosen value in
                    // ATRDailyDAta for the symbol.
                    if (_OriginalStudy.SelectedStock.GraphDataType == Constants.GraphDataType.Seconds || _OriginalStudy.SelectedStock.GraphDataType == Constants.GraphDataType.Minute)
                    {
                        if (numericPerATR.Value == 0)
                        {
                            numericPerATR.Value=10;
                        }
                        FromBackSessions = t.FirstOrDefault(t1 => (t1.minute == Constants.ExchangeTime.PreOpenTime));
                        // With no matching bar the latest Call entry is used, and with a match the
                        // entry before it. Example: Call = [40, 50] and percent 10 give 50 * 10 /
                        // 100 = 5 with no match, or 4 with a match. If a bar is found and Call has
                        // at most one entry, ATRDailyDAta[symbol] keeps its earlier value.
                        if (FromBackSessions == null && Origintal_Study.KeyValues["Call"].Count > 0)
                        {
                            ATRDailyDAta[symbol] = Convert.ToSingle(Origintal_Study.KeyValues["Call"][Origintal_Study.KeyValues["Call"].Count - 1]);
                        }
                        else if (Origintal_Study.KeyValues["Call"].Count > 1)
                        {
                            ATRDailyDAta[symbol] = Convert.ToSingle(Origintal_Study.KeyValues["Call"][Origintal_Study.KeyValues["Call"].Count - 2]);
                        }
                        g2 = ATRDailyDAta[symbol] * Convert.ToSingle(numericPerATR.Value) / 100;
                        return g2;
                    }
                    else
                    {
                        if (numericPerATR.Value == 0)
                        {
                            numericPerATR.Value = 10;
                        }
                        FromBackSessions = t.FirstOrDefault(t1 => (t1.minute == Constants.ExchangeTime.MarketClose1));
                        // Picks the entry the same way, against MarketClose1, but writes the
                        // result straight into g2 without storing it. When neither branch applies,
                        // the incoming g2 is returned unchanged.
                        if (FromBackSessions == null && Origintal_Study.KeyValues["Call"].Count > 0)
                        {
                            g2 = Convert.ToSingle(Origintal_Study.KeyValues["Call"][Origintal_Study.KeyValues["Call"].Count - 1]) * Convert.ToSingle(numericPerATR.Value) / 100;
                        }
                        else if (Origintal_Study.KeyValues["Call"].Count > 1)
                        {
                            g2 = Convert.ToSingle(Origintal_Study.KeyValues["Call"][Origintal_Study.KeyValues["Call"].Count - 2]) * Convert.ToSingle(numericPerATR.Value) / 100;
                        }
                        return g2;
                    }
                }
                else
                {
                    // Single.Parse throws on null or non-numeric text, which ends in the catch and
                    // a return of 0.
                    g2 = Single.Parse(a);
                    return g2;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, "Method: VIXCall. Message:" + ex.Message + ". Stack Trace:" + ex.StackTrace);
                return 0;
            }
        }
        private void BtnSonColor_Click(object sender, EventArgs e)
        {
            try
            {
                // A sender that is not a Button throws InvalidCastException here, and the catch
                // below logs it.
                Button btnSender = (Button)sender;
                btnSender.BackColor = DynamicCallPremium(btnSender.Text);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, "Method: btnSeven_Click. Message:" + ex.Message + ". Stack Trace:" + ex.StackTrace);
            }
        }
        private void Tb_KeyPress(object sender, KeyPressEventArgs e)
        {
            CommonFunctions.StudyClass_tb_KeyPress(sender, e);
        }

        private void cmbInput_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Nothing happens until both lists have a selection. Only the EasyOfMovingStudy
                // entry runs the shared CommonFunctions handler; other studies fall through the
                // switch.
                if (cmbStudy.SelectedItem != null && cmbInput.SelectedItem != null)
                {
                    switch (cmbStudy.SelectedItem.ToString())
                    {
                        case Constants.EasyOfMovingStudy:
                            CommonFunctions.GeneralStudy_SelectedIndexChanged(this);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, "Method: cmbStudyList_SelectedIndexChanged. Message:" + ex.Message + ". Stack Trace:" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Under either of the two title keys, lk's text goes to the single-argument
        /// DynamicCallPremium and the returned color becomes lk's BackColor. Any other title leaves
        /// lk unchanged. The handlers that follow use the same pattern for their own controls.
        /// </summary>
        private void result_Determination(object sender, EventArgs e)
        {
            if (this.Text == keyPublicHolidays)
            {
                lk.BackColor = DynamicCallPremium(lk.Text);
            }
            else if (this.Text == keyPublicHolidaysTitle)
            {
                lk.BackColor = DynamicCallPremium(lk.Text);
            }
        }

        private void btnOneColor_Click(object sender, EventArgs e)
        {
            if (this.Text == keyPublicHolidays)
            {
                kt.BackColor = DynamicCallPremium(kt.Text);
            }
            else if (this.Text == keyPublicHolidaysTitle)
            {
                kt.BackColor = DynamicCallPremium(kt.Text);
            }
        }

        private void btnTwoColor_Click(object sender, EventArgs e)
        {
            if (this.Text == keyPublicHolidays)
            {
                ku.BackColor = DynamicCallPremium(ku.Text);
            }
            else if (this.Text == keyPublicHolidaysTitle)
            {
                ku.BackColor = DynamicCallPremium(ku.Text);
            }
        }

        private void btnThreeColor_Click(object sender, EventArgs e)
        {
            if (this.Text == keyPublicHolidays)
            {
                kv.BackColor = DynamicCallPremium(kv.Text);
            }
            else if (this.Text == keyPublicHolidaysTitle)
            {
                kv.BackColor = DynamicCallPremium(kv.Text);
            }
        }
        /// <summary>
        /// This handler, unlike the other title-checked ones, catches and logs an exception instead
        /// of letting it leave the event.
        /// </summary>
        private void EasyColor4_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.Text == keyPublicHolidays)
                {
                    kw.BackColor = DynamicCallPremium(kw.Text);
                }
                else if (this.Text == keyPublicHolidaysTitle)
                {
                    kw.BackColor = DynamicCallPremium(kw.Text);
                }
            }
            catch(Exception ex)
            {
                GeneralEvents.Reference.LogError(this, "Method: btnFourColor_Click. Message:" + ex.Message + ". Stack Trace:" + ex.StackTrace);
            }
        }

        private void btnFiveColor_Click(object sender, EventArgs e)
        {
            if (this.Text == keyPublicHolidays)
            {
                kx.BackColor = DynamicCallPremium(kx.Text);
            }
            else if (this.Text == keyPublicHolidaysTitle)
            {
                kx.BackColor = DynamicCallPremium(kx.Text);
            }
        }

        private void btnSixColor_Click(object sender, EventArgs e)
        {
            if (this.Text == keyPublicHolidays)
            {
                ky.BackColor = DynamicCallPremium(ky.Text);
            }
            else if (this.Text == keyPublicHolidaysTitle)
            {
                ky.BackColor = DynamicCallPremium(ky.Text);
            }
        }

        /// <summary>
        /// Restores defaults: four Text values are cleared, six Value settings become 1, six
        /// Checked flags are set, and seven BackColor values come from the CommonFunctions getters.
        /// The form title is not checked here.
        /// </summary>
        private void btnSevenColor_Click(object sender, EventArgs e)
        {
            try
            {
                pa.Text = string.Empty;
                pb.Text = string.Empty;
                pc.Text = string.Empty;
                pd.Text = string.Empty;
                lr.Value = 1;
                le.Checked = true;
                lf.Checked = true;
                lj.Checked = true;
                li.Checked = true;
                lg.Checked = true;
                lh.Checked = true;
                ky.BackColor = CommonFunctions.GetBackColor();
                kx.BackColor = CommonFunctions.GetDashedColor();
                kv.BackColor = CommonFunctions.GetUpperColor();
                kw.BackColor = CommonFunctions.GetSolidColor();
                ku.BackColor = CommonFunctions.GetLowerColor();
                kt.BackColor = CommonFunctions.GetPassPostsColor();
                lk.BackColor = CommonFunctions.GetDahDotColor();
                ll.Value = 1;
                lp.Value = 1;
                ln.Value = 1;
                lo.Value = 1;
                lm.Value = 1;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, "Method: btnEightColor_Click. Message:" + ex.Message + ". Stack Trace:" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Each failed guard returns early and skips every later step. The order is Check,
        /// CheckGraphId, then the shared CommonFunctions click handler.
        /// </summary>
        private void frmStudy_DialogOkClz(object sender, EventArgs e)
        {
            try
            {
                if (!Check("0.1", true))
                {
                    return;
                }
                if (!CheckGraphId("0.1"))
                {
                    return;
                }
                CommonFunctions.GeneralStudy_Clickring(this, null);
                // The band-settings path runs only while mr is visible. It needs a second Check, a
                // non-null _OriginalStudy and a passing changeInputs(false) before
                // GeneralStudy_DialogOk_Click is called.
                if (mr.Visible)
                {
                    if (!Check("1", true) || _OriginalStudy == null)
                    {
                        return;
                    }
                    if (!changeInputs(false))
                    {
                        return;
                    }
                    CommonFunctions.GeneralStudy_DialogOk_Click(this, null);
                    string GraphID = (_OriginalStudy.Origin.ToString());
                    // ChangeSettingsDftPeBands receives 2 once this graph's band entry has been
                    // saved before, otherwise 1.
                    short NoOfFixedLines = 1;
                    if (Constants.dicDFTPEBands.ContainsKey(GraphID))
                    {
                        if (Constants.dicDFTPEBands[GraphID].IsSaved == true)
                        {
                            NoOfFixedLines = 2;
                        }
                    }
                    // The string starts with mx.Text and a separator. Each key and value are
                    // joined by keyStringformat, and separators go between entries. Example: {1:
                    // 0.5, 2: 0.8} gives mx.Text + sep + "1" + fmt + "0.5" + sep + "2" + fmt +
                    // "0.8", with no trailing separator. The floats are formatted with the current
                    // culture.
                    string buildsettings = mx.Text + keySeparatorCharacter;
                    int Count = 0;
                    Dictionary<int, float> colorFillandGradient = GetColorFillandGradient(false);
                    foreach (KeyValuePair<int, float> item in colorFillandGradient)
                    {
                        buildsettings += (item.Key.ToString() + keyStringformat);
                        // The last-entry test counts against the freshly built dictionary.
                        if (Count == colorFillandGradient.Count - 1)
                        {
                            buildsettings += (item.Value);
                        }
                        else
                        {
                            buildsettings += (item.Value + keySeparatorCharacter);
                        }
                        Count++;
                    }
                    string Str = CommonFunctions.ChangeSettingsDftPeBands(this, GraphID, buildsettings, NoOfFixedLines);
                    // Only a keyOK or keyCan reply replaces nn's contents with the new entries and
                    // marks the band entry saved, so the next save passes 2 fixed lines.
                    if (Str == keyOK || Str == keyCan)
                    {
                        nn.Clear();
                        foreach (KeyValuePair<int, float> item in colorFillandGradient)
                        {
                            nn.Add(item.Key, item.Value);
                        }
                        if (Constants.dicDFTPEBands.ContainsKey(GraphID))
                        {
                            Constants.dicDFTPEBands[GraphID].IsSaved = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, "Method: DialogOk_Click. Message:" + ex.Message + ". Stack Trace:" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Validates three inputs: the TextBoxes in na's panels, the TextBoxes in mz's panels, and
        /// ms. The na boxes must be all filled or all empty/keyMinus, and the mz boxes all values
        /// or all keyMinus. ms must be empty exactly when one group is all blank, and check = true
        /// also accepts an empty ms and empty boxes. Each failure shows keyMsgEnterFibonacci and
        /// returns false. Exceptions are logged and the method still returns true.
        /// </summary>
        private bool changeInputs(bool check = false)
        {
            Dictionary<int, float> colorFillandGradient = new Dictionary<int, float>();
            try
            {
                int i = Constants.ExchangeTime.PreOpenTime;
                string GraphID = (_OriginalStudy.Origin.ToString());
                List<int> DstrHoldingDays = nn.Keys.Where((t1 => ((t1 <= i) && (t1 >= 0)))).OrderBy(t1 => t1).ToList();
                bool check_PublicrHolidays = false;
                int Count = 0;
                int Count1 = 0;
                bool check_HolidaysCount1 = false;
                bool DblPublicHodiays = false;
                // The first pass counts na's boxes (Count1) and those that are empty or keyMinus
                // (Count). The second pass sets check_PublicrHolidays when any such box exists and
                // check is false.
                foreach (Panel panel in na.Controls.OfType<Panel>())
                {
                    foreach (TextBox item in panel.Controls.OfType<TextBox>())
                    {
                        Count1++;
                        if ((string.IsNullOrEmpty(item.Text)) || (item.Text == keyMinus))
                        {
                            Count++;
                        }
                    }
                }
                foreach (Panel item in na.Controls.OfType<Panel>())
                {
                    foreach (TextBox item1 in item.Controls.OfType<TextBox>()) 
                    {
                        if (string.IsNullOrEmpty(item1.Text) || (item1.Text == keyMinus))
                        {
                            if (!check_PublicrHolidays && !check)
                            {
                                check_PublicrHolidays = true;
                            }
                        }
                    }
                }
                // Some but not all na boxes blank fails whatever the value of check, and all blank
                // sets DblPublicHodiays. A group with no boxes leaves both counts at 0 and passes.
                if (Count > 0)
                {
                    if (Count == Count1)
                    {
                        DblPublicHodiays = true;
                    }
                    else
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(keyMsgEnterFibonacci, LocalResourceManger.GetString(keyInformation));
                        return false;
                    }
                }
                // ms.Tag is set to PreOpenTime before the remaining checks, so it is set even when
                // a later check fails.
                ms.Tag = i;
                int count = 0;
                int Holidays_TextBox = 0;
                // Only an exact keyMinus counts here; empty mz boxes are handled by the next loop.
                foreach (Panel panel in mz.Controls.OfType<Panel>())
                {
                    foreach (TextBox item in panel.Controls.OfType<TextBox>())
                    {
                        Holidays_TextBox++;
                        if (item.Text == keyMinus)
                        {
                            count++;
                        }
                        bool blank = string.IsNullOrEmpty(item.Text);
                    }
                }
                // When the na boxes are all blank and check is false, every mz box must be empty,
                // and any non-empty one fails. Otherwise an empty mz box fails unless check is
                // true. Example: na filled, one mz box empty and check false give false.
                foreach (Panel item in mz.Controls.OfType<Panel>())
                {
                    foreach (TextBox item1 in item.Controls.OfType<TextBox>())
                    {
                        if (string.IsNullOrEmpty(item1.Text))
                        {
                            if ((string.IsNullOrEmpty(item1.Text) || (item1.Text == keyMinus)) && (!check && !check_PublicrHolidays))
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(keyMsgEnterFibonacci, LocalResourceManger.GetString(keyInformation));
                                return false;
                            }
                        }
                        else if (check_PublicrHolidays)
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(keyMsgEnterFibonacci, LocalResourceManger.GetString(keyInformation));
                            return false;
                        }
                    }
                }
                // A mix of keyMinus and values in mz fails, and all keyMinus sets
                // check_HolidaysCount1.
                if (count > 0)
                {
                    if (Holidays_TextBox == count)
                    {
                        check_HolidaysCount1 = true;
                    }
                    else
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(keyMsgEnterFibonacci, LocalResourceManger.GetString(keyInformation));
                        return false;
                    }
                }
                // Example: na filled and mz all keyMinus let ms stay empty but reject a value in
                // ms. With na and mz both filled, ms must be filled unless check is true.
                if (string.IsNullOrEmpty(ms.Text))
                {
                    if (!check_HolidaysCount1 && !DblPublicHodiays && ((string.IsNullOrEmpty(ms.Text) || (ms.Text == keyMinus)) && !check))
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(keyMsgEnterFibonacci, LocalResourceManger.GetString(keyInformation));
                        return false;
                    }
                }
                else
                {
                    if (check_HolidaysCount1 || DblPublicHodiays)
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(keyMsgEnterFibonacci, LocalResourceManger.GetString(keyInformation));
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, "Method: setValues. Message:" + ex.Message + ". Stack Trace:" + ex.StackTrace);
            }
            return true;
        }
    }
}
