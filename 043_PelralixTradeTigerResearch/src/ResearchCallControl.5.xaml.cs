namespace Pelralix.TradeTiger.Research
{
    #region NameSpace are using here.
    using DataModel;
    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.Grid;
    using Global;
    using OrderReport;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;
    using Tools;
    #endregion
    public partial class ResearchCallControl : UserControl
    {
        #region Methods
        /// <summary>
        /// Runs on each text change of the amount and price boxes and writes the derived quantity
        /// into mk.
        /// </summary>
        private void QuantityCalculation(object sender, TextChangedEventArgs e)
        {
            double openPriceFrom = 0, LTP = 0;
            try
            {
                // A quantity is only derived for the option and commodity instrument types. For
                // other types, typing in these boxes leaves the quantity alone.
                if (kh.SelectedValue.Equals(Constants.InstrumentType.OPTIDX.ToString()) || kh.SelectedValue.Equals(Constants.InstrumentType.OPTSTK.ToString()) || kh.SelectedValue.Equals(Constants.InstrumentType.OPTFUT.ToString()) || kh.SelectedValue.Equals(Constants.InstrumentType.OPTCUR.ToString()) || kh.SelectedValue.Equals(Constants.InstrumentType.COM.ToString()))
                {
                    if (!string.IsNullOrEmpty(ks.Text) && !string.IsNullOrEmpty(GB.Text))
                    {
                        // If either box does not parse as a number, the method returns and leaves
                        // the quantity box unchanged.
                        if (!Double.TryParse(ks.Text, out openPriceFrom))
                            return;
                        if (!Double.TryParse(GB.Text, out LTP))
                            return;
                        try
                        {
                            // The quantity is the first amount divided by the second, rounded to
                            // the nearest whole number. For example, 1000 / 240 = 4.17 gives 4.
                            mk.Text = Math.Round(openPriceFrom / LTP).ToString();
                        }
                        catch (DivideByZeroException)
                        {
                            mk.Text = "0";
                        }
                    }

                }
            }
            catch (DivideByZeroException)
            {

            }
        }
        /// <summary>
        /// This method is used to validate percentage values in field Price Change %
        /// </summary>
        /// <param name="txtBox"> FillsControl TextBox</param>
        /// <param name="e">Key Event</param>
        private static void PercentageValidation(TextBox txtBox, KeyEventArgs e)
        {
            var regex = new Regex("^([0-9]{0,2})*(\\.{1}[0-9]{0,2}){0,1}$");
            // Return and Delete are passed through without checking, so they always reach the box.
            if (e.Key == Key.Return || e.Key == Key.Delete)
               return;
            string enteredKey = string.Empty;
            GetEnteredKey(e, out enteredKey);
            // An empty key means navigation or editing. It is left unhandled, so the normal key
            // behaviour applies.
            if (string.IsNullOrEmpty(enteredKey))
            {
                return;
            }

            try
            {
                string txt = txtBox.Text;
                if (txtBox.SelectionLength != 0)
                {
                    // The selection must be removed before the insert, because a typed key
                    // replaces the selected text rather than being added beside it.
                    txt = txt.Remove(txtBox.SelectionStart, txtBox.SelectionLength);
                }

                // The candidate text is built before WPF applies the key: a selection is removed
                // first, then the key is inserted at the caret. With text "12.5", caret at the end
                // and "6" pressed, the candidate is "12.56".
                txt = txt.Insert(txtBox.CaretIndex, enteredKey);
                // The text may contain at most one dot, followed by at most two digits. If the
                // candidate does not match, the key is marked handled so the box never receives
                // it.
                if (regex.IsMatch(txt))
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Converts the int to string based on keyboard input service
        /// </summary>
        /// <param name="e">Represents the event data.</param>
        /// <param name="enteredKey">The input key.</param>
        private static void GetEnteredKey(KeyEventArgs e, out string enteredKey)
        {
            int key = (int)e.Key;
            // These key codes and Shift+Tab give an empty string, so PercentageValidation lets
            // them through without testing them against the pattern.
            if ((((Keyboard.Modifiers == ModifierKeys.Shift) && (e.Key == Key.Tab)) || (key == 2)) || ((key == 3) || (key == 0x20)) || ((key == 0x16) || (key == 0x15)) || ((key == 0x17) || (key == 0x19)))
            {
                enteredKey = string.Empty;
            }
            else
            {
                int value;
                // Only keys with no modifier become digits, so a shifted number key is not read as
                // a digit. Each of the two key ranges becomes a digit by subtracting its own fixed
                // offset.
                if ((Keyboard.Modifiers == ModifierKeys.None) && (key > 0x49) && (key < 0x54))
                {
                    value = key - 74;
                    enteredKey = value.ToString();
                }
                else if ((Keyboard.Modifiers == ModifierKeys.None) && (key > 0x21) && (key < 0x2c))
                {
                    value = key - 34;
                    enteredKey = value.ToString();
                }
                else if ((key == 0x58) || (key == 0x90))
                {
                    enteredKey = ".";
                }
                else
                {
                    // Any other key keeps its enum name, for example "A". Such a name never
                    // matches the numeric pattern, so the key is blocked.
                    enteredKey = e.Key.ToString();
                }
            }
        }
        #region TextKeyDown
        /// <summary>
        /// Handles Preview KeyDown of Price Change % Textbox.
        /// </summary>
        /// <param name="sender">Source of event</param>
        /// <param name="e">Key Event Arguments.</param>
        private void textboxPercentage_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                var txtBox = sender as TextBox;
                if (txtBox != null)
                {
                    PercentageValidation(txtBox, e);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(MethodBase.GetCurrentMethod(), ex);
            }
        }
        #endregion

        /// <summary>
        /// Gets lot size from scripmaster based on passed scrip name.
        /// </summary>
        /// <param name="segment">Instrument segment value.</param>
        /// <param name="scripName">Script name.</param>
        /// <returns>The lot size of corresponded script.</returns>
        private long GetLotSize(string segment, string scripName)
        {
            long lotSize = 0;
            object objScripmaster = null;
            try
            {
                if (segment != null)
                {
                    // Only these segment spellings are handled. Any other segment, a null segment
                    // or a failed lookup returns 0.
                    if (segment == "FNO" || segment == "Fno")
                    {
                        if (!string.IsNullOrEmpty(scripName))
                        {
                            objScripmaster = Utilities.GetScripMaster(segment, Utilities.GetScripToken(segment, scripName));
                        }
                        // When scripName is empty, the object stays null, so the cast gives null
                        // and the method returns 0.
                        DerScripMaster derObj = (DerScripMaster)objScripmaster;
                        if (derObj != null)
                            return derObj.LotSize;
                        else
                            return lotSize;
                    }
                    else if (segment == "COMM" || segment == "COM" || segment == "BASE METAL" || segment == "BULLION")
                    {
                        if (!string.IsNullOrEmpty(scripName))
                        {
                            objScripmaster = Utilities.GetScripMaster(segment, Utilities.GetScripToken(segment, scripName));
                        }
                        CommScripMaster commObj = (CommScripMaster)objScripmaster;
                        if (commObj != null)
                            return commObj.LotSize;
                        else
                            return lotSize;
                    }
                }
            }
            catch (Exception ex)
            {
                // On a failure the error is logged and a lot size of 0 is returned, the same as
                // when no scrip is found.
                GeneralEvents.Reference.LogError(this, new Messages("GetLotSize", ex.Message, "Error logged.", ex.ToString()));
            }

            return lotSize;
        }

        /// <summary>
        /// Sets the quantity limits and increments from the lot size of the entered scrip.
        /// </summary>
        /// <param name="segment">Instrument segment value.</param>
        private void SetPriceRange(string segment)
        {
            try
            {
                DerScripMaster derObj = null;
                CurrencyScripMaster scripObj = null;
                long lotSize = 0;
                if (segment != null)
                {
                    switch (segment)
                    {
                        case "B":
                        case "P":
                            {
                                // For these segments, the quantity is counted in single units with
                                // no lot rule.
                                mk.Value = 1;
                                mk.Increment = 1;
                                mk.MinValue = 0;
                                if (kh.SelectedValue.ToString().ToUpper() == "N")
                                {
                                    if (jq.ToUpperInvariant() == "F")
                                    {
                                        lj.MinValue = 1;
                                        lj.Value = 1;
                                        lj.Increment = 1;
                                    }
                                    if (jq.ToUpperInvariant() == "M-CX")
                                    {
                                        ls.MinValue = 1;
                                        ls.Value = 1;
                                        ls.Increment = 1;
                                    }
                                }
                                break;
                            }
                        case "COMM":
                        case "COM":
                        case "BASE METAL":
                        case "BULLION":
                            {
                                CommScripMaster commObj = null;
                                if (!string.IsNullOrEmpty(kv.Text) && !string.IsNullOrEmpty(segment))
                                {
                                    commObj = Utilities.GetScripMaster(segment, Utilities.GetScripToken(segment, kv.Text)) as CommScripMaster;
                                }
                                if (commObj != null)
                                {
                                    lotSize = commObj.LotSize;
                                }
                                if (lotSize != 0)
                                {
                                    // Text is set before MinValue and Value, so the shown text and
                                    // the bound value agree.
                                    mk.Text = lotSize.ToString();
                                    mk.MinValue = lotSize;
                                    mk.Value = lotSize;
                                    mk.Increment = lotSize;
                                }
                                else
                                {
                                    mk.Text = "1";
                                    mk.Value = 1;
                                    mk.Increment = 1;
                                    mk.MinValue = 0;
                                }
                                break;
                            }
                        case "FNO":
                        case "Fno":
                            {
                                if (kh.SelectedValue.ToString().ToUpper() == "N")
                                {
                                    // Which box supplies the scrip name depends on jq. A value of
                                    // "V" reads la and "BM" reads ld. Any other value leaves
                                    // derObj null and drops to the fallback of 1.
                                    if (!string.IsNullOrEmpty(la.Text) && !string.IsNullOrEmpty(segment) && jq == "V")
                                    {
                                        derObj = Utilities.GetScripMaster(segment, Utilities.GetScripToken(segment, la.Text)) as DerScripMaster;
                                    }
                                    else if (!string.IsNullOrEmpty(ld.Text) && !string.IsNullOrEmpty(segment) && jq == "BM")
                                    {
                                        derObj = Utilities.GetScripMaster(segment, Utilities.GetScripToken(segment, ld.Text)) as DerScripMaster;
                                    }
                                    if (derObj != null)
                                    {
                                        lotSize = derObj.LotSize;
                                    }
                                    // The lot size goes to lj or ls depending on jq. When no lot
                                    // size is found, both boxes are reset to 1, so neither keeps
                                    // the limits of an earlier scrip.
                                    if (lotSize != 0 && jq.ToUpperInvariant() == "F")
                                    {
                                        lj.MinValue = lotSize;
                                        lj.Text = lotSize.ToString();
                                        lj.Value = lotSize;
                                        lj.Increment = lotSize;
                                    }
                                    else if (lotSize != 0 && jq.ToUpperInvariant() == "M-CX")
                                    {
                                        ls.MinValue = lotSize;
                                        ls.Text = lotSize.ToString();
                                        ls.Value = lotSize;
                                        ls.Increment = lotSize;
                                    }
                                    else
                                    {
                                        lj.Text = "1";
                                        lj.MinValue = 1;
                                        lj.Value = 1;
                                        lj.Increment = 1;
                                        ls.Text = "1";
                                        ls.MinValue = 1;
                                        ls.Value = 1;
                                        ls.Increment = 1;
                                    }
                                }
                                else if (!string.IsNullOrEmpty(kv.Text) && !string.IsNullOrEmpty(segment))
                                {
                                    derObj = Utilities.GetScripMaster(segment, Utilities.GetScripToken(segment, kv.Text)) as DerScripMaster;
                                    if (derObj != null)
                                    {
                                        lotSize = derObj.LotSize;
                                    }
                                    if (lotSize != 0)
                                    {
                                        mk.Text = lotSize.ToString();
                                        mk.Value = lotSize;
                                        mk.Increment = lotSize;
                                        mk.MinValue = lotSize;
                                    }
                                    else
                                    {
                                        mk.Text = "1";
                                        mk.Value = 1;
                                        mk.MinValue = 0;
                                        mk.Increment = 1;
                                    }
                                }
                                break;
                            }
                        case "FUTIDX":
                        case "FUTSTK":
                        case "CDX":
                            {
                                if (kh.SelectedValue.ToString().ToUpper() == "R")
                                {
                                    if (!string.IsNullOrEmpty(U.Text) && !string.IsNullOrEmpty(segment) && jr == "F")
                                    {
                                        scripObj = Utilities.GetScripMaster(segment, Utilities.GetScripToken(segment, U.Text)) as CurrencyScripMaster;
                                    }
                                    else if (!string.IsNullOrEmpty(V.Text) && !string.IsNullOrEmpty(segment) && jr == "M-CX")
                                    {
                                        scripObj = Utilities.GetScripMaster(segment, Utilities.GetScripToken(segment, V.Text)) as CurrencyScripMaster;
                                    }
                                    if (scripObj != null)
                                    {
                                        // A CDX contract takes its size from MarketLot, while the
                                        // other segments here use LotSize.
                                        if (segment == "CDX")
                                        {
                                            lotSize = scripObj.MarketLot;
                                        }
                                        else
                                        {
                                            lotSize = scripObj.LotSize;
                                        }
                                    }
                                    if (lotSize != 0 && jr.ToUpperInvariant() == "F")
                                    {
                                        md.MinValue = lotSize;
                                        md.Text = lotSize.ToString();
                                        md.Value = lotSize;
                                        md.Increment = lotSize;
                                    }
                                    else if (lotSize != 0 && jr.ToUpperInvariant() == "M-CX")
                                    {
                                        mg.MinValue = lotSize;
                                        mg.Text = lotSize.ToString();
                                        mg.Value = lotSize;
                                        mg.Increment = lotSize;
                                    }
                                    else
                                    {
                                        // The fallback minimum here is 1, not the 0 used for mk,
                                        // so these boxes never accept a quantity of 0.
                                        md.Text = "1";
                                        md.MinValue = 1;
                                        md.Value = 1;
                                        md.Increment = 1;
                                        mg.Text = "1";
                                        mg.MinValue = 1;
                                        mg.Value = 1;
                                        mg.Increment = 1;
                                    }
                                }
                                else if (!string.IsNullOrEmpty(kv.Text))
                                {
                                    if (!string.IsNullOrEmpty(segment))
                                    {
                                        scripObj = Utilities.GetScripMaster(segment, Utilities.GetScripToken(segment, kv.Text)) as CurrencyScripMaster;
                                        if (scripObj != null)
                                        {
                                            if (segment == "CDX")
                                            {
                                                lotSize = scripObj.MarketLot;
                                            }
                                            else
                                            {
                                                lotSize = scripObj.LotSize;
                                            }
                                        }
                                        if (lotSize != 0)
                                        {
                                            mk.Text = lotSize.ToString();
                                            mk.Value = lotSize;
                                            mk.Increment = lotSize;
                                            mk.MinValue = lotSize;
                                        }
                                        else
                                        {
                                            mk.Text = "1";
                                            mk.Value = 1;
                                            mk.MinValue = 0;
                                            mk.Increment = 1;
                                        }
                                    }
                                }
                                break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, new Messages("SetPriceRange", ex.Message, "Error logged.", ex.ToString()));
            }
        }
        #endregion

        #region Public Methods To Update Research fields
        /// <summary>
        /// Initilize window fields with selected research call.
        /// </summary>
        /// <param name="advResCall">The research call used to initilize window fields.</param>
        public void InitilizeResearchCallData(AdvancedResearchCall advResCall)
        {
            // The controls belong to the UI thread. A call from another thread is queued with
            // BeginInvoke and returns before the fields are filled.
            if (Dispatcher.CurrentDispatcher != Application.Current.Dispatcher)
            {
                var result = this.Dispatcher.BeginInvoke((ThreadStart)delegate()
               {
                   try
                   {
                       // A research type of "C" opens the form in edit mode, and any other value
                       // opens it as a new call.
                       if (researchType == "C")
                       {
                           ml.Text = "Edit Research Call";
                       }
                       else
                       {
                           ml.Text = "New Research Call";
                       }
                       InitilizeControls(advResCall);
                   }
                   catch (Exception ex)
                   {
                       GeneralEvents.Reference.LogError(MethodBase.GetCurrentMethod(), ex);
                   }
               }
               );
            }
            else
            {
                try
                {
                    if (researchType == "C")
                    {
                        ml.Text = "Edit Research Call";
                    }
                    else
                    {
                        ml.Text = "New Research Call";
                    }
                    InitilizeControls(advResCall);
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.LogError(MethodBase.GetCurrentMethod(), ex);
                }
            }
        }

        /// <summary>
        /// Clears the fields of the current research call.
        /// </summary>
        private void ClearResearch()
        {
            try
            {
                jl.SellPrice = string.Empty;
                jl.SegmentId = string.Empty;
                jl.ExpireDate = string.Empty;
                jl.BuyPrice = string.Empty;
                jl.ResearchType = string.Empty;
                jl.Mode = string.Empty;
                jl.MitType = string.Empty;
                jl.ReceiverType = string.Empty;
                jl.AssetClass = string.Empty;
                jl.ReceiverMode = string.Empty;
                jl.PriceChangePercentage = string.Empty;
                jl.CloseStatus = string.Empty;
                // The legs and the fields of jl are cleared together, so no leg outlives its
                // header.
                jl.Data.Clear();
                jp.Clear();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Initilize window fields with selected research call.
        /// </summary>
        /// <param name="e">The research call used to initilize window fields.</param>
        private void InitilizeControls(AdvancedResearchCall e)
        {
            try
            {
                // Old values are cleared first, so fields left out of the new call do not keep
                // data from the previous one.
                ClearResearch();
                if (kh.Items.Contains(e.ResearchType))
                {
                    kh.SelectedIndex = kh.Items.IndexOf(e.ResearchType);
                }

                UIUtility.EnableResearch(this, "C");
                if (e.ResearchType.ToUpper() == "CSH")
                {
                    // A single-leg call reads only the first data entry. An empty ResearchDataList
                    // throws, and the error is logged.
                    ResearchCallBaseData objData = e.ResearchDataList.ElementAt(0);
                    // The asset class is parsed without regard to case. A value that does not
                    // match the enum throws, so the rest of the loading is skipped.
                    Constants.InstrumentType instrumentType = ((Constants.InstrumentType)Enum.Parse(typeof(Constants.InstrumentType), objData.AssetClass.Trim().ToUpper(), true));
                    switch (instrumentType)
                    {
                        case Constants.InstrumentType.OPTIDX:
                            kg.Text = "New Research OPTIDX Call";
                            break;
                        case Constants.InstrumentType.OPTSTK:
                            kg.Text = "New Research OPTSTK Call";
                            break;
                        case Constants.InstrumentType.OPTFUT:
                            kg.Text = "New Research OPTFUT Call";
                            break;
                        case Constants.InstrumentType.COM:
                            kg.Text = "New Research COMM Call";
                            break;
                        case Constants.InstrumentType.OPTCUR:
                            kg.Text = "New Research OPTCUR Call";
                            break;
                    }

                    switch (objData.Segment)
                    {
                        case "F":
                            kl.SelectedIndex= 0;
                            break;
                        case "M-CX":
                            kl.SelectedIndex = 1;
                            break;
                        case "OPTIDX":
                            kl.SelectedIndex = 2;
                            break;
                        case "OCX":
                            kl.SelectedIndex = 3;
                            break;
                    }

                    jc = true;
                    je = objData.SecirityName;
                    jf = objData.ExpiryDate;
                    jh = objData.ExchcodeLTP;
                    jd = objData.ExchangeCode.ToString();
                    // D runs only when both the exchange code and the expiry are present.
                    if (!string.IsNullOrEmpty(jd) && !string.IsNullOrEmpty(jf))
                    {
                        this.D(jd, jf);
                        jm = false;
                    }

                    JB.Text = objData.TPrice;
                    KB.Text = objData.SuggestedPrice;
                    LB.Text = objData.SellRange;
                    // Convert.ToInt32 throws on text that is not a number, and the loading stops
                    // there.
                    mk.Value = Convert.ToInt32(objData.Quantity);
                    NB.Text = objData.Instrument;
                    kv.Text = objData.SecirityName;
                    GB.Text = objData.ExchcodeLTP;
                    HB.Text = objData.ProductType;
                    IB.Text = objData.CMT;
                    kn.Text = objData.OpenPriceFrom;
                    kq.Text = objData.OpenPriceTo;
                    kr.Text = objData.BuyRange;
                    ks.Text = objData.StrikePrice;
                    PB.Text = objData.Premium;

                    // A call closed at its target cannot have its target price edited. A call
                    // closed at its stop loss cannot have its sell range edited.
                    if (objData.CloseStatus == ResearchUtility.CloseCallStatus.T1.ToString())
                    {
                        JB.IsEnabled = false;

                    }
                    if (objData.CloseStatus == ResearchUtility.CloseCallStatus.SL1.ToString())
                    {
                        LB.IsEnabled = false;
                    }
                    jl.Data.Add(e.ResearchDataList.ElementAt(0));
                    jk = 0;
                    // mr.Items[0] is read after the leg is added to jl.Data, so the grid must
                    // already show that leg.
                    jo = (ResearchCallBaseData)mr.Items[0];
                }
                else if (e.ResearchType.ToUpper() == "MULTILEG")
                {
                    // A multi-leg call copies every leg, in order, into the working call.
                    foreach (var  ArrayData in e.ResearchDataList)
                    {
                        jl.Data.Add(ArrayData);
                    }
                }
                // The header fields are loaded last, after the legs, whatever the research type.
                LoadResearchCallData(e);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(this, new Messages("InitilizeControls", ex.Message, "Error occurred.", ex.ToString()));
            }
        }

        /// <summary>
        /// Loads the receiver, channel and price fields of the research call.
        /// </summary>
        /// <param name="e">RESEARCH CALL BASE DATA</param>
        private void LoadResearchCallData(AdvancedResearchCall e)
        {
            try
            {

                // Every comma-separated receiver must map to a ReceiverTypes name. Parsing that
                // name is case-sensitive, and an unknown value throws, so the header fields below
                // are skipped.
                foreach (string platform in e.ReceiverType.Split(','))
                {
                    Constants.ReceiverTypes receiverType;
                    receiverType = (Constants.ReceiverTypes)Enum.Parse(typeof(Constants.ReceiverTypes), UIUtility.GetPlatformFromNotationValue(platform));
                    int index = kx.Items.IndexOf(receiverType.ToString());
                }

                foreach (string priceChange in e.MitType.Split(','))
                {
                    Constants.RecChannelTypes recChannenType;
                    // Channel names are parsed without regard to case. An unknown name throws,
                    // like an unknown receiver.
                    recChannenType = (Constants.RecChannelTypes)Enum.Parse(typeof(Constants.RecChannelTypes), priceChange, true);
                    int index = ky.Items.IndexOf(recChannenType.ToString());

                }

                OB.Text = e.BuyPrice;
                kj.Text = e.SellPrice;
                ko.SelectedItem = e.Mode;

                // The working call jl receives the header values so that they match the boxes
                // filled above.
                this.jl.SellPrice = e.SellPrice;
                this.jl.ExpireDate = e.ExpireDate;
                this.jl.SegmentId = e.SegmentId;
                this.jl.BuyPrice = e.BuyPrice;
                this.jl.ResearchType = e.ResearchType;
                this.jl.Mode = e.Mode;
                this.jl.MitType = e.MitType;
                this.jl.ReceiverType = e.ReceiverType;
                this.jl.AssetClass = e.AssetClass;
                this.jl.ReceiverMode = e.ReceiverMode;
                this.jl.CloseStatus = e.CloseStatus;
                this.jl.PriceChangePercentage = e.PriceChangePercentage;

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(MethodBase.GetCurrentMethod(), ex);
            }
        }

        #endregion

        public void DisResearch(string callType)
        {
            // This follows the same dispatcher rule as InitilizeResearchCallData. A call from
            // another thread is queued and runs later on the UI thread.
            if (Dispatcher.CurrentDispatcher != Application.Current.Dispatcher)
            {
                var result = this.Dispatcher.BeginInvoke((ThreadStart)delegate()
               {
                   try
                   {
                       UIUtility.DisableResearch(this, callType);
                   }
                   catch (Exception ex)
                   {
                       GeneralEvents.Reference.LogError(MethodBase.GetCurrentMethod(), ex);
                   }
               }
               );
            }
            else
            {
                try
                {
                    UIUtility.DisableResearch(this, callType);
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.LogError(MethodBase.GetCurrentMethod(), ex);
                }
            }
        }
    }

}
