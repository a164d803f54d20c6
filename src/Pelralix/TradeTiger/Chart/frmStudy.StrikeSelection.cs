/*
 * Handles option strike selection, default range choices, PE band saving and study input setup for
 * the study form. LoadStrikePrices fetches strike details for the selected expiry and builds one
 * checkbox per call or put strike. The checkbox click handlers keep selectedCallStrikes and
 * selectedPutStrikes in step with the boxes and show the joined selection in the labels.
 * SaveSpecificScripPEBandData sends band data through an encoded, encrypted web request and writes
 * the result into the shared Constants.dicDFTPEBands store and into a PE band graph on the chart.
 * FillComboStudy and fnMakeSelect bind the study list and pick the matching input-type radio
 * button.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.CustomMessageBox;
using Constants = Pelralix.TradeTiger.Global.Constants;
using System.Linq;
using System.Collections.Generic;

using Pelralix.TradeTiger.Global.DFT;

namespace Pelralix.TradeTiger.Chart
{
    #region Indicator Study

    public partial class frmStudy : Form
    {
        #region < Events >

        /// <summary>
        /// Adds the clicked box's text to selectedCallStrikes when it becomes checked and removes
        /// it when unchecked, then rebuilds the label from the whole list. Example: check 100,
        /// check 110, then uncheck 100, and the list and label hold only 110. If the sender is not
        /// a CheckBox, the list is left alone but the label is still rebuilt.
        /// </summary>
        private void chkCallStrike_Click(object sender, EventArgs e)
        {
            try
            {
                CheckBox chkStrike = sender as CheckBox;
                if (chkStrike != null)
                {
                    if (chkStrike.Checked)
                        selectedCallStrikes.Add(chkStrike.Text);
                    else
                        selectedCallStrikes.Remove(chkStrike.Text);
                }

                // The text is rebuilt from scratch on every click, so the label follows the list's
                // order, which is the order in which strikes were checked.
                callStrikesText = "";
                foreach (string strike in selectedCallStrikes)
                {
                    if (callStrikesText == "")
                        callStrikesText = strike;
                    else
                        callStrikesText = callStrikesText + "[Separator]" + strike;
                }

                // An empty list would leave an empty string, so the no-selection message is shown
                // instead.
                if (selectedCallStrikes.Count == 0)
                    callStrikesText = "[No strike selected]";

                lblCallStrikes.Text = callStrikesText;
                // The tooltip gets the same text as the label.
                toolTipStrikes.SetToolTip(lblCallStrikes, callStrikesText);
            }
            catch (Exception ee)
            {
                // Errors are reported through the general error event instead of being thrown, so
                // the label may keep its earlier text.
                GeneralEvents.Reference.RaiseErrorEvents(this, "FrmStudy,chkCallStrike_Click" + ee.Message + "Stack trace:-" + ee.StackTrace);
            }
        }

        /// <summary>
        /// Works the same way as the call handler, using selectedPutStrikes, putStrikesText and
        /// lblPutStrikes.
        /// </summary>
        private void chkPutStrike_Click(object sender, EventArgs e)
        {
            try
            {
                CheckBox chkStrike = sender as CheckBox;
                if (chkStrike != null)
                {
                    if (chkStrike.Checked)
                        selectedPutStrikes.Add(chkStrike.Text);
                    else
                        selectedPutStrikes.Remove(chkStrike.Text);
                }

                putStrikesText = "";
                foreach (string strike in selectedPutStrikes)
                {
                    if (putStrikesText == "")
                        putStrikesText = strike;
                    else
                        putStrikesText = putStrikesText + "[Separator]" + strike;
                }

                if (selectedPutStrikes.Count == 0)
                    putStrikesText = "[No strike selected]";

                lblPutStrikes.Text = putStrikesText;
                toolTipStrikes.SetToolTip(lblPutStrikes, putStrikesText);
            }
            catch (Exception ee)
            {
                GeneralEvents.Reference.RaiseErrorEvents(this, "FrmStudy,chkPutStrike_Click" + ee.Message + "Stack trace:-" + ee.StackTrace);
            }
        }
        #endregion

        #region < Methods >

        /// <summary>
        /// Sets the three input and three output range combos to the fixed indexes 3, 2 and 1, with
        /// matching text. Each combo needs at least four items, or setting SelectedIndex 3 throws
        /// ArgumentOutOfRangeException, which is not caught here.
        /// </summary>
        private void ResetRangeSelection()
        {
            cmbInputRange1.SelectedIndex = 3;
            cmbInputRange1.Text = "[Range 3]";
            cmbInputRange2.SelectedIndex = 2;
            cmbInputRange2.Text = "[Range 2]";
            cmbInputRange3.SelectedIndex = 1;
            cmbInputRange3.Text = "[Range 1]";
            cmbOutputRange1.SelectedIndex = 3;
            cmbOutputRange1.Text = "[Range 3]";
            cmbOutputRange2.SelectedIndex = 2;
            cmbOutputRange2.Text = "[Range 2]";
            cmbOutputRange3.SelectedIndex = 1;
            cmbOutputRange3.Text = "[Range 1]";
        }

        /// <summary>
        /// Sets the four option range combos to their default indexes. When a chart container
        /// exists, it also loads the expiry list and option mode panels and then builds the strike
        /// checkboxes.
        /// </summary>
        private void InitializeOptionSelection()
        {
            try
            {
                cmbOptionRange1.SelectedIndex = 3;
                cmbOptionRange1.Text = "[Range 3]";
                cmbOptionRange2.SelectedIndex = 3;
                cmbOptionRange2.Text = "[Range 3]";
                cmbOptionRange3.SelectedIndex = 1;
                cmbOptionRange3.Text = "[Range 1]";
                // Index 4 needs this combo to hold at least five items; a smaller list throws, and
                // the catch below reports it.
                cmbOptionRange4.SelectedIndex = 4;
                cmbOptionRange4.Text = "[Range 4]";

                if (graphContainer != null)
                {
                    // Two exchange names are rewritten to their segment names before the expiry
                    // lookup; any other exchange passes through unchanged.
                    string exchange = graphContainer.Exchange.ToString();
                    if (exchange == "[Exchange A]")
                        exchange = "[Exchange A segment]";
                    if (exchange == "[Exchange B]")
                        exchange = "[Exchange B segment]";

                    // The symbol is the first space-separated word of ScripName, so "ABC 25JAN
                    // FUT" looks up expiries for "ABC".
                    cmbExpiry.DataSource = GetExpiryDates(exchange, graphContainer.ScripName.Split(new char[] { ' ' })[0]);
                    rbOptionMode3.Checked = true;
                    rbOptionMode4.Checked = true;
                    // Panel visibility is read from the radio buttons after they are set, so each
                    // of the three panels follows its button's final checked state.
                    pnlOptionMode1.Visible = rbOptionMode1.Checked;
                    pnlOptionMode2.Visible = rbOptionMode2.Checked;
                    pnlOptionMode3.Visible = rbOptionMode3.Checked;
                    // Passing false makes LoadStrikePrices load the expiry list again before it
                    // reads the selected expiry.
                    LoadStrikePrices(false);
                }
            }
            catch (Exception ee)
            {
                GeneralEvents.Reference.RaiseErrorEvents(this, "FrmStudy,InitializeOptionSelection" + ee.Message + "Stack trace:-" + ee.StackTrace);
            }
        }

        /// <summary>
        /// Rebuilds the strike combo and the call and put checkbox panels for the selected expiry.
        /// graphContainer must be set, because it is read first; a null throws into the catch. Pass
        /// true to keep the current expiry list and its selection, so the strikes follow the expiry
        /// that is already chosen.
        /// </summary>
        private void LoadStrikePrices(bool keepExpiryList = false)
        {
            try
            {
                // Uses the same exchange mapping as InitializeOptionSelection.
                string exchange = graphContainer.Exchange.ToString();
                if (exchange == "[Exchange A]")
                    exchange = "[Exchange A segment]";
                if (exchange == "[Exchange B]")
                    exchange = "[Exchange B segment]";

                string symbol = graphContainer.ScripName.Split(new char[] { ' ' })[0];
                symbol = symbol.Trim();

                if (!keepExpiryList)
                    cmbExpiry.DataSource = GetExpiryDates(exchange, symbol);

                // With no expiry selected, nothing below runs, and the panels and selections from
                // the previous load stay as they were.
                if (cmbExpiry.SelectedValue != null)
                {
                    // The strikePriceDetails field is replaced, so later readers see only the
                    // strikes of this expiry.
                    strikePriceDetails = GetStrikePriceDetails(exchange, symbol, cmbExpiry.SelectedValue.ToString());

                    // Only call entries are offered in cmbStrikePrice.
                    List<StrikePriceDetails> callStrikes = new List<StrikePriceDetails>();
                    foreach (StrikePriceDetails details in strikePriceDetails)
                    {
                        if (details.OptionType == "[Call]")
                            callStrikes.Add(details);
                    }

                    cmbStrikePrice.DataSource = callStrikes;
                    cmbStrikePrice.DisplayMember = "[Strike display member]";

                    // Clearing the panels and recreating both selection lists drops every earlier
                    // check. The strike labels are not rewritten here; they change on the next
                    // checkbox click.
                    pnlCallStrikes.Controls.Clear();
                    pnlPutStrikes.Controls.Clear();
                    selectedCallStrikes = new List<string>();
                    selectedPutStrikes = new List<string>();

                    // Any entry whose OptionType is not the call value goes to the put panel. Each
                    // box is placed 20 pixels below the previous one in its panel, so the third
                    // call box sits at y = 40.
                    for (int i = 0; i < strikePriceDetails.Count; i++)
                    {
                        float strikePrice;
                        if (strikePriceDetails[i].OptionType == "[Call]")
                        {
                            CheckBox chkStrike = new CheckBox();
                            strikePrice = strikePriceDetails[i].StrikePrice;
                            // The box text is the float formatted with the current culture. The
                            // click handlers store this same text in the selection lists.
                            chkStrike.Text = strikePrice.ToString();
                            chkStrike.Click += new EventHandler(chkCallStrike_Click);
                            chkStrike.Visible = true;
                            chkStrike.Location = new Point(5, pnlCallStrikes.Controls.Count * 20);
                            pnlCallStrikes.Controls.Add(chkStrike);
                        }
                        else
                        {
                            CheckBox chkStrike = new CheckBox();
                            strikePrice = strikePriceDetails[i].StrikePrice;
                            chkStrike.Text = strikePrice.ToString();
                            chkStrike.Click += new EventHandler(chkPutStrike_Click);
                            chkStrike.Visible = true;
                            chkStrike.Location = new Point(5, pnlPutStrikes.Controls.Count * 20);
                            pnlPutStrikes.Controls.Add(chkStrike);
                        }
                    }

                    // Only the call panel is refreshed here.
                    pnlCallStrikes.Refresh();
                }
            }
            catch (Exception ee)
            {
                GeneralEvents.Reference.RaiseErrorEvents(this, "FrmStudy,LoadStrikePrices" + ee.Message + "Stack trace:-" + ee.StackTrace);
            }
        }

        /// <summary>
        /// Saves PE band input for a scrip through the web service and returns the first message in
        /// the response, or an empty string if there is none or an exception occurs. The request is
        /// binary-serialized and Base64-encoded, wrapped in an AppRequest, turned into JSON,
        /// AES-encrypted, wrapped again as DFTRequest JSON and sent by POST. The reply is decrypted
        /// and its ResData is converted to response structs.
        /// </summary>
        public string SaveSpecificScripPEBandData(string ScripName, string InputData, short ActionFlag)
        {
            string result = string.Empty;
            try
            {
                DFTPECreateOrUpdateRequest request = new DFTPECreateOrUpdateRequest(ScripName, InputData, ActionFlag);
                int transCode = Constants.PETranscode;
                // Writes the transaction code to the console.
                Console.WriteLine(Convert.ToString(transCode));
                string transCodeText = transCode.ToString();
                TTWebRequest webRequest = new TTWebRequest();
                string requestData = Convert.ToBase64String(BSConverter.ConvertToByte(request, true, true, true));

                string[] requestIdParts = new string[5];
                requestIdParts[0] = Constants.UserId;
                requestIdParts[1] = "[Id separator]";
                requestIdParts[2] = Constants.SessionId;
                requestIdParts[3] = "[Id separator 2]";
                // DateTime.Now.Ticks counts 100-nanosecond intervals, so the request id changes
                // between calls. The id joins the user id, a separator, the session id, a second
                // separator and the ticks.
                long ticks = DateTime.Now.Ticks;
                requestIdParts[4] = ticks.ToString();
                string requestId = string.Concat(requestIdParts);

                AppRequest appRequest = new AppRequest();
                appRequest.transCode = transCodeText;
                appRequest.apiKey = "";
                appRequest.reqData = requestData;
                appRequest.reqID = requestId;

                string appRequestJson = JsonParser.ConvertToJson(appRequest);
                string encryptedRequest = Pelralix.PridaNia.Global.DFT.WebServiceRequest.DftAES.Encrypt(appRequestJson);

                DFTRequestParent requestParent = new DFTRequestParent();
                DFTRequest dftRequest = new DFTRequest();
                dftRequest.skReq = encryptedRequest;
                requestParent.DFTRequest = dftRequest;

                string requestJson = JsonParser.ConvertToJson(requestParent);
                DFTResponse response = JsonParser.ConverToObject<DFTResponse>(WebServiceRequest.GetResponse(Constants.DFTBaseUrl, Constants.CreateOrUpdatePEURI, HttpMethod.Post, "[Content type]", requestJson));

                // A missing ResponseData shows an error box to the user.
                if (response.ResponseData == null)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult res = CustomMessageBox.CustomMessageBox.Show("[No response message]", "[Message caption]", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                }

                DFTWebResponse webResponse = JsonParser.ConverToObject<DFTWebResponse>(Pelralix.PridaNia.Global.DFT.WebServiceRequest.DftAES.Decrypt(response.ResponseData));
                int offset = 0;
                // offset starts at 0 and is passed by reference, so the converter reads ResData
                // from its start.
                PEBandCreateOrUpdateResponse[] responses = BSConverter.ConvertToStruct<PEBandCreateOrUpdateResponse[]>(webResponse.ResData, ref offset, null, false, 4, 2, true, true);
                if (responses != null && responses.Length > 0)
                    result = responses[0].Message;

                // When no response structs can be read, an error box is shown. If the response
                // code is the session-expired code, the session is also cleared and a logout event
                // is raised.
                if (responses == null)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult res = CustomMessageBox.CustomMessageBox.Show("[No response message]", "[Message caption]", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    if (webResponse.ResponseCode == "[Session expired code]")
                    {
                        Constants.ClearSession();
                        GeneralEvents.Reference.RaiseLogoutEvent(null, "[Session expired message]");
                    }
                }
                else
                {
                    // InputData holds the band input before the first '$' and then one "key,value"
                    // pair per later part. Example: "X$1,10.5$2,11" gives BandInput "X" and the
                    // values 1→10.5 and 2→11. Convert.ToSingle parses with the current culture. On
                    // create, a new DFTPEBandData replaces any entry already stored for ScripName.
                    if (result == "[Created]")
                    {
                        Constants.dicDFTPEBands[ScripName] = new DFTPEBandData();
                        string[] values = InputData.Split(new char[] { '$' });
                        Constants.dicDFTPEBands[ScripName].BandInput = values[0];
                        Constants.dicDFTPEBands[ScripName].dicPEValues.Clear();
                        for (int i = 1; i < values.Length; i++)
                        {
                            string[] pair = values[i].Split(new char[] { ',' });
                            Constants.dicDFTPEBands[ScripName].dicPEValues.Add(Convert.ToInt32(pair[0]), Convert.ToSingle(pair[1]));
                        }
                    }
                    else if (result == "[Updated]")
                    {
                        string[] values = InputData.Split(new char[] { '$' });
                        Constants.dicDFTPEBands[ScripName].BandInput = values[0];
                        Constants.dicDFTPEBands[ScripName].dicPEValues.Clear();
                        for (int i = 1; i < values.Length; i++)
                        {
                            string[] pair = values[i].Split(new char[] { ',' });
                            Constants.dicDFTPEBands[ScripName].dicPEValues.Add(Convert.ToInt32(pair[0]), Convert.ToSingle(pair[1]));
                        }
                    }

                    // Runs for any non-null response. The first chart graph whose Param is a
                    // PEBand receives a new dictionary copied from the shared store, so later
                    // edits to the store do not reach the graph until this runs again.
                    GraphDesigner designer = graphContainer.graphInstContainer.Values.Cast<GraphDesigner>().FirstOrDefault(graph => graph.Param is PEBand);
                    if (designer != null)
                    {
                        PEBand peBand = designer.Param as PEBand;
                        Dictionary<int, float> peValues = new Dictionary<int, float>();
                        foreach (KeyValuePair<int, float> pair in Constants.dicDFTPEBands[ScripName].dicPEValues)
                        {
                            peValues.Add(pair.Key, pair.Value);
                        }

                        // Casting to object forces a plain reference null check and bypasses any
                        // == overload on PEBand.
                        if ((object)peBand != null)
                        {
                            peBand.Parameters["[PE values]"] = peValues;
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                GeneralEvents.Reference.RaiseErrorEvents(this, ee.Message + "Stack trace:-" + ee.StackTrace);
            }
            return result;
        }

        /// <summary>
        /// Maps a code value to its mapped code. The first case and the default return the same
        /// code, so unknown values and null map like the first code.
        /// </summary>
        private static string GetMappedCode(string value)
        {
            switch (value)
            {
                case "[Code A]":
                    return "[Default code]";
                case "[Code B]":
                    return "[Mapped B]";
                case "[Code C]":
                    return "[Mapped C]";
                case "[Code D]":
                    return "[Mapped D]";
                case "[Code E]":
                    return "[Mapped E]";
                default:
                    return "[Default code]";
            }
        }

        /// <summary>
        /// Shows or hides the four parameter text boxes and the count spinner. The note label is
        /// always hidden, and the parameter labels are left unchanged.
        /// </summary>
        private void SetInputVisibility(bool showParam1, bool showParam2, bool showParam3, bool showCount, bool showParam4)
        {
            txtParam1.Visible = showParam1;
            txtParam2.Visible = showParam2;
            txtParam3.Visible = showParam3;
            txtParam4.Visible = showParam4;
            numericUpDownForcom.Visible = showCount;
            lblParamNote.Visible = false;
        }

        /// <summary>
        /// Like SetInputVisibility, but also drives lblParam1 and the min/max labels. The first
        /// flag controls lblParam1 and its min/max labels, and the note label follows the second
        /// flag. txtParam4 is not touched.
        /// </summary>
        private void SetInputAndLabelVisibility(bool showParam1, bool showParam2, bool showParam3, bool showCount)
        {
            lblParam1.Visible = showParam1;
            txtParam1.Visible = showParam1;
            txtParam2.Visible = showParam2;
            txtParam3.Visible = showParam3;
            lblParam1Min.Visible = showParam1;
            lblParam1Max.Visible = showParam1;
            lblParam2Min.Visible = showParam2;
            lblParam2Max.Visible = showParam2;
            lblParam3Min.Visible = showParam3;
            lblParam3Max.Visible = showParam3;
            numericUpDownForcom.Visible = showCount;
            lblParamNote.Visible = showParam2;
        }

        /// <summary>
        /// 
        /// </summary>
        public void fnMakeSelect()
        {
            // Chooses and checks an input-type radio button in flpnlInputType for the selected
            // study, and sets the bar chart and own scaling boxes to match. Each branch returns as
            // soon as it checks a button. Every control in the panel is cast to RadioButton, so
            // any other control type throws into the catch.
            try
            {
                if (cmbStudy.SelectedValue != null)
                {
                    var item = (cmbInput.SelectedItem as DataRowView);

                    // For the ratio colors study with a data row input, two inputs need their
                    // source series already on the chart. Each of these two branches returns, so
                    // the painter and default logic below is not run for them.
                    if (cmbStudy.SelectedValue.ToString() == Constants.Ratiocolor && item != null)
                    {
                        if (item.Row.ItemArray[0].ToString() == Constants.cPervYearToAvgVolume)
                        {
                            for (int i = 0; i < flpnlInputType.Controls.Count; i++)
                            {
                                GraphContainer container = this.graphContainer;
                                // When the chart has the upper series, the radio button with that
                                // name is checked, bar chart is turned on and own scaling is
                                // turned off. Otherwise the user is asked to add the series first
                                // and the input is set back to LTP.
                                if (container != null && container.graphInstContainer.ContainsKey(Constants.cPervYearToAvgVolumeUpper))
                                {
                                    RadioButton rbRatiocolors = (RadioButton)flpnlInputType.Controls[i];
                                    if (rbRatiocolors != null && rbRatiocolors.Name == Constants.cPervYearToAvgVolumeUpper)
                                    {
                                        rbRatiocolors.Checked = true;
                                        BarChartcheckBox.Checked = true;
                                        chkOwnScaling.Checked = false;
                                        return;
                                    }
                                    continue;
                                }

                                CustomMessageBox.CustomMessageBox.MessageBoxResult res = CustomMessageBox.CustomMessageBox.Show("Please select % 1yr to Avg Vol Selected Cmb before Ratiocolors");
                                cmbInput.Text = Constants.cLTP;
                                return;
                            }
                            return;
                        }
                        // Same steps as above for the FF market cap or VWAP input, where the chart
                        // key and the radio button name are the same constant.
                        if (item.Row.ItemArray[0].ToString() == Constants.cFF_Mkt_Cap_OR_VWAP)
                        {
                            for (int i = 0; i < flpnlInputType.Controls.Count; i++)
                            {
                                GraphContainer container = this.graphContainer;
                                if (container != null && container.graphInstContainer.ContainsKey(Constants.cFF_Mkt_Cap_OR_VWAP))
                                {
                                    RadioButton rbRatiocolors = (RadioButton)flpnlInputType.Controls[i];
                                    if (rbRatiocolors != null && rbRatiocolors.Name == Constants.cFF_Mkt_Cap_OR_VWAP)
                                    {
                                        rbRatiocolors.Checked = true;
                                        BarChartcheckBox.Checked = true;
                                        chkOwnScaling.Checked = false;
                                        return;
                                    }
                                    continue;
                                }

                                CustomMessageBox.CustomMessageBox.MessageBoxResult res = CustomMessageBox.CustomMessageBox.Show("Please select FF Mkt Cap/VWAP Sel Cmb before Ratiocolors");
                                cmbInput.Text = Constants.cLTP;
                                return;
                            }
                            return;
                        }
                    }

                    // For painter studies, painterIndex starts at 0. If the first radio button has
                    // blank text, it is taken from the painter series graph's PanelIndex minus
                    // one, so PanelIndex 3 gives index 2 and the third button.
                    if (fnIsPainter(cmbStudy.SelectedValue.ToString()))
                    {
                        int painterIndex = 0;
                        GraphContainer container = this.graphContainer;
                        RadioButton firstRadio = (RadioButton)flpnlInputType.Controls[0];
                        if (firstRadio != null)
                        {
                            if (firstRadio.Text.Trim().Length == 0 && container != null)
                                painterIndex = ((GraphDesigner)container.graphInstContainer["[Painter series]"]).PanelIndex - 1;
                        }

                        for (int i = 0; i < flpnlInputType.Controls.Count; i++)
                        {
                            RadioButton rb = (RadioButton)flpnlInputType.Controls[i];
                            if (rb != null)
                            {
                                // A blank button at painterIndex is renamed to the painter series,
                                // so the check below selects it in the same pass. Otherwise the
                                // first button named for the painter series or containing either
                                // painter source name is chosen.
                                if (rb.Text.Trim().Length == 0 && i == painterIndex)
                                {
                                    rb.Text = "[Painter series]";
                                    rb.Name = "[Painter series]";
                                }
                                if (rb.Name == "[Painter series]" || rb.Name.Contains("[Painter source 1]") || rb.Name.Contains("[Painter source 2]"))
                                {
                                    rb.Checked = true;
                                    BarChartcheckBox.Checked = true;
                                    chkOwnScaling.Checked = false;
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        // For all other studies, the first button whose text is empty or
                        // whitespace is checked, bar chart is turned off and own scaling is turned
                        // on. If no button is blank, nothing changes.
                        for (int i = 0; i < flpnlInputType.Controls.Count; i++)
                        {
                            RadioButton rb = (RadioButton)flpnlInputType.Controls[i];
                            if (rb != null && rb.Text.Trim().Length <= 0)
                            {
                                rb.Checked = true;
                                BarChartcheckBox.Checked = false;
                                chkOwnScaling.Checked = true;
                                return;
                            }
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                GeneralEvents.Reference.RaiseErrorEvents(this, ee.Message + "Stack trace:-" + ee.StackTrace);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public void ClearCCScripName()
        {
            // Puts the symbol prompt back on the label and clears ScripName.
            try
            {
                lblCCScripName.Text = "Select Symbol";
                ScripName = null;
            }
            catch (Exception ee)
            {
                GeneralEvents.Reference.RaiseErrorEvents(this, ee.Message + "Stack trace:-" + ee.StackTrace);
            }
        }

        public void FillComboStudy(bool isFromCompareGraph = false)
        {
            // Binds cmbStudy to the study table, showing column 1 and using column 0 as the value.
            // It then restores the container's last study if the table still has it, and otherwise
            // selects the first row.
            try
            {
                GraphContainer container = this.graphContainer;
                DataTable studyTable = GetStudyTable(container, isFromCompareGraph);
                cmbStudy.DataSource = studyTable;
                cmbStudy.DisplayMember = studyTable.Columns[1].ColumnName;
                cmbStudy.ValueMember = studyTable.Columns[0].ColumnName;

                if (!string.IsNullOrEmpty(container.LastStudy))
                {
                    // The match is on the display column and is applied through Text, so LastStudy
                    // is stored as the display name.
                    if (studyTable.AsEnumerable().Any(row => row[1].ToString() == container.LastStudy))
                        cmbStudy.Text = container.LastStudy;
                    else
                        cmbStudy.SelectedIndex = 0;
                }
                else
                {
                    cmbStudy.SelectedIndex = 0;
                }

                // Enables the study controls and hides the extra study panel and the advanced
                // options.
                EnableStudyControls(true);
                pnlStudyExtras.Visible = false;
                SetAdvancedOptionsVisible(false, false);

                // Each average type combo is filled only while empty, so repeated calls do not add
                // the same items twice.
                if (cmbAvgType2.Items.Count == 0)
                    cmbAvgType2.Items.AddRange(averageTypes);
                if (cmbAvgType3.Items.Count == 0)
                    cmbAvgType3.Items.AddRange(averageTypes);
                if (cmbAvgType.Items.Count == 0)
                    cmbAvgType.Items.AddRange(averageTypes);
                if (cmbAvgType4.Items.Count == 0)
                    cmbAvgType4.Items.AddRange(averageTypes);
                if (cmbAvgType5.Items.Count == 0)
                    cmbAvgType5.Items.AddRange(averageTypes);
                if (cmbAvgType6.Items.Count == 0)
                    cmbAvgType6.Items.AddRange(averageTypes);

                // The index list is loaded once, and only when the app is not Lite. If the default
                // index is not found, selectedIndexName falls back to the default name and
                // selectedIndexToken becomes empty.
                if (cmbIndexList.Items.Count == 0 && Constants.AppID != Constants.AppIDs.Lite)
                {
                    cmbIndexList.DataSource = GetIndexList("[Index exchange]");
                    cmbIndexList.DisplayMember = "[Index display member]";
                    MarketIndex defaultIndex = GetIndexList("[Index exchange]").FirstOrDefault(index => index.IndexName == "[Default index]");
                    cmbIndexList.SelectedItem = defaultIndex;
                    selectedIndexName = cmbIndexList.SelectedItem != null ? ((MarketIndex)cmbIndexList.SelectedItem).IndexName : "[Default index]";
                    selectedIndexToken = cmbIndexList.SelectedItem != null ? ((MarketIndex)cmbIndexList.SelectedItem).IndexToken.ToString() : string.Empty;
                }

                // The nine study option checkboxes are hidden unless the selected study value
                // contains the accumulation study text. When it does, their visibility is left as
                // it is.
                if (!cmbStudy.SelectedValue.ToString().Contains("[Accumulation study]"))
                {
                    chkStudyOption1.Visible = false;
                    chkStudyOption9.Visible = false;
                    chkStudyOption8.Visible = false;
                    chkStudyOption7.Visible = false;
                    chkStudyOption6.Visible = false;
                    chkStudyOption5.Visible = false;
                    chkStudyOption4.Visible = false;
                    chkStudyOption3.Visible = false;
                    chkStudyOption2.Visible = false;
                }
            }
            catch (Exception ee)
            {
                GeneralEvents.Reference.RaiseErrorEvents(this, ee.Message + "Stack trace:-" + ee.StackTrace);
            }
        }

        /// <summary>
        /// Returns a new list of the market indexes whose Exchange equals the given value. The Cast
        /// throws if any stored value is not a MarketIndex.
        /// </summary>
        private static List<MarketIndex> GetIndexList(string exchange)
        {
            return MarketData.IndexValues.Values.Cast<MarketIndex>().Where(index => index.Exchange == exchange).ToList();
        }
        #endregion
    }
    #endregion
}
