/*
 * Reads a study's year-keyed values from the form's text boxes, saves and restores study settings
 * as BinaryFormatter files, and handles the form's key, checkbox, colour and year-paging events.
 * BindUserValueInDictionary builds a sorted int-to-float dictionary from the boxes in na and mz
 * plus ms. updateButton_Click and BindScaleValues store that dictionary in nn, add one key with
 * value 0 after the last key or before the first, and then call InitControls, which enables mt and
 * nb from nn's first and last keys. The Ichimoku and PE band save methods write the form context
 * values "NewIchiMoku" and "NewPEBand", while their load methods fill nc and nd instead. Every
 * method catches its own exceptions and traces them through GeneralEvents, so on failure it
 * returns null, an empty or partial result, or nothing, without throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.Chart
{
    public partial class frmStudy : Form
    {
        #region public Method

        /// <summary>
        /// This Function will return Dictionary of Data From Controls
        /// </summary>
        /// <returns></returns>
        private Dictionary<int, float> BindUserValueInDictionary(bool isSetting1InValid = false)
        {
            Dictionary<int, float> d = new Dictionary<int, float>();
            try
            {
                #region Period

                // Takes the part after the dash of the exchange's financial-year string, e.g.
                // "2023-2024" gives 2024. That number later becomes the key for the value in ms.
                int mNoOfDays = Convert.ToInt32(Constants.ExchangeTime.GetFinancialYear(mx.Text).Split('-')[1]);


                #region Setting 1 Data

                // s1Count and sett1total count all boxes in na and the blank or "11130" boxes
                // among them. nextCount and totalCount do the same for mz. The flags built from
                // these counts decide at the end whether every value is zeroed.
                var setting1NullCheck = false;
                var totalCount = 0;
                var sett1total = 0;
                var s1Count = 0;
                var nextCount = 0;
                var isAllNextFill = false;
                var isAllNextInValid = false;

                // Key into Constants.dicDFTPEBands, whose default values fill blank boxes for this
                // chart's graphContainer.
                var excCode = Constants.DfltStudyParaEntityExcCode(graphContainer);

                // Each box's Tag holds the integer key its value is stored under. A null or
                // non-numeric Tag throws, and the fill stops at that box.
                foreach (Panel panel in na.Controls.OfType<Panel>())
                {
                    foreach (TextBox text in panel.Controls.OfType<TextBox>())
                    {
                        s1Count++;
                        // A box holding "11130" keeps the value nn already has for its key. If nn
                        // lacks the key, d gets no entry for that box.
                        if (text.Text == "11130")
                        {
                            sett1total++;

                            if (nn.ContainsKey(Convert.ToInt32(text.Tag.ToString())))
                            {
                                d[Convert.ToInt32(text.Tag.ToString())] = nn[Convert.ToInt32(text.Tag.ToString())];
                            }
                        }
                        else if (string.IsNullOrEmpty(text.Text))
                        {
                            // A blank box takes the default value only when defaults exist for
                            // excCode, contain this key and carry the same Exchange text as mx. In
                            // every other blank case the key is set to 0.
                            sett1total++;

                            if (Constants.dicDFTPEBands.ContainsKey(excCode))
                            {
                                if (Constants.dicDFTPEBands[excCode].dicPEValues.ContainsKey(Convert.ToInt32(text.Tag.ToString())))
                                {
                                    if (Constants.dicDFTPEBands[excCode].Exchange == mx.Text)
                                    {
                                        d[Convert.ToInt32(text.Tag.ToString())] =
                                            Constants.dicDFTPEBands[excCode].dicPEValues[Convert.ToInt32(text.Tag.ToString())];
                                        continue;
                                    }
                                }

                                d[Convert.ToInt32(text.Tag.ToString())] = 0;
                                continue;
                            }

                            d[Convert.ToInt32(text.Tag.ToString())] = 0;
                        }
                        else
                        {
                            // Other text must parse as a float, e.g. "12.5" becomes 12.5f.
                            // Non-numeric text throws, and the caller receives only the keys
                            // filled before it.
                            d[Convert.ToInt32(text.Tag.ToString())] = Convert.ToSingle(text.Text);
                        }
                    }
                }

                #endregion Setting 1 Data

                #region Setting 2 Data

                // A second pass over the same na boxes sets setting1NullCheck at the first blank
                // or "11130" box, unless the caller passed isSetting1InValid. break leaves only
                // the inner loop, so boxes in later panels see the flag already set.
                foreach (Panel panel in na.Controls.OfType<Panel>())
                {
                    foreach (TextBox text in panel.Controls.OfType<TextBox>())
                    {
                        if (string.IsNullOrEmpty(text.Text) || text.Text == "11130")
                        {
                            if (!setting1NullCheck && !isSetting1InValid)
                            {
                                setting1NullCheck = true;
                                break;
                            }
                        }
                    }
                }

                // isAllNextFill means every na box was blank or "11130", or na held no boxes at
                // all. For example, 4 boxes with 4 blanks sets it, while 4 boxes with 3 blanks
                // does not.
                if (sett1total > 0 && sett1total == s1Count)
                {
                    isAllNextFill = true;
                }

                if (s1Count == 0)
                {
                    isAllNextFill = true;
                }

                #endregion Setting 2 Data

                #region Next Period Data

                // Applies the same three cases as the na pass to the boxes in mz, writing into the
                // same dictionary, so a key found in both groups ends with the mz value.
                foreach (Panel panel in mz.Controls.OfType<Panel>())
                {
                    foreach (TextBox text in panel.Controls.OfType<TextBox>())
                    {
                        nextCount++;
                        if (text.Text == "11130")
                        {
                            totalCount++;
                            if (nn.ContainsKey(Convert.ToInt32(text.Tag.ToString())))
                            {
                                d[Convert.ToInt32(text.Tag.ToString())] = nn[Convert.ToInt32(text.Tag.ToString())];
                            }
                        }
                        else if (string.IsNullOrEmpty(text.Text))
                        {
                            totalCount++;
                            if (Constants.dicDFTPEBands.ContainsKey(excCode))
                            {
                                if (Constants.dicDFTPEBands[excCode].dicPEValues.ContainsKey(Convert.ToInt32(text.Tag.ToString())))
                                {
                                    if (Constants.dicDFTPEBands[excCode].Exchange == mx.Text)
                                    {
                                        d[Convert.ToInt32(text.Tag.ToString())] =
                                            Constants.dicDFTPEBands[excCode].dicPEValues[Convert.ToInt32(text.Tag.ToString())];
                                        continue;
                                    }
                                }

                                d[Convert.ToInt32(text.Tag.ToString())] = 0;
                                continue;
                            }

                            d[Convert.ToInt32(text.Tag.ToString())] = 0;
                        }
                        else
                        {
                            d[Convert.ToInt32(text.Tag.ToString())] = Convert.ToSingle(text.Text);
                        }
                    }
                }

                // isAllNextInValid is set when mz has no boxes, or has some but not all of them
                // blank or "11130". For example, 3 boxes with 1 blank sets it, while 3 boxes with
                // 0 or 3 blanks do not.
                if (totalCount > 0 && totalCount != nextCount)
                {
                    isAllNextInValid = true;
                }

                if (nextCount == 0)
                {
                    isAllNextInValid = true;
                }

                ms.SetText(mNoOfDays);
                // When ms is empty, its Tag key is stored as 0. The message box appears only when
                // every mz box was blank or "11130" (totalCount equals nextCount and is above 0)
                // and neither isSetting1InValid nor setting1NullCheck is set.
                if (string.IsNullOrEmpty(ms.Text))
                {
                    if (!isAllNextInValid && totalCount>0)
                    {
                        if (string.IsNullOrEmpty(ms.Text) || ms.Text=="11130")
                        {
                            if (!isSetting1InValid&&!setting1NullCheck)
                            {
                                var res=CustomMessageBox.CustomMessageBox.Show(Constants.UpdateNoofDaystoEnableThisSecondSetting, Application.ProductName);
                            }
                        }
                    }


                    d[Convert.ToInt32(ms.Tag.ToString())] = 0;
                    
                }
                else
                {
                    // A non-empty ms is parsed as a float and keyed by the financial-year end
                    // year, not by ms.Tag.
                    d[mNoOfDays] = Convert.ToSingle(ms.Text);
                }

                // Every value is zeroed only when all of na was blank or "11130", mz was partly
                // blank or had no boxes, and ms is empty. The keys stay in place. ToArray copies
                // the keys first so the loop writes into d without enumerating its live key
                // collection.
                if (isAllNextFill)
                {
                    if (isAllNextInValid)
                    {
                        if (string.IsNullOrEmpty(ms.Text))
                        {
                            foreach (var key in d.Keys.ToArray<int>())
                            {
                                d[key] = 0;
                            }
                        }
                    }
                }

                #endregion Next Period Data

                // Rebuilds d in ascending key order, since the callers read Keys.First() and
                // Keys.Last() as the lowest and highest years.
                d = d.OrderBy(x => x.Key).ToDictionary(x => x.Key, x => x.Value);
                #endregion Period
            }
            catch (Exception exception)
            {
                // The exception is traced and not rethrown. d is returned holding whatever was
                // filled before the failure, unsorted.
                GeneralEvents.Reference.TraceErrorDirectly(this,
                    string.Concat("Private frmStudy~BindUserValueInDictionary~", exception.Message, "~",
                        exception.StackTrace));
            }

            return d;
        }


        /// <summary>
        /// This will create folder for user details and
        /// Save the user entered details in Bin formatter.
        /// </summary>
        public void SerializeIchiMoku(string infoPath)
        {
            try
            {
                // Saves the form context value stored under "NewIchiMoku", not the nc field that
                // DeserializeIchiMoku fills.
                object stObj = this.GetContextValue("NewIchiMoku");
                // A null path selects the IchiMoku file inside IchimokuStudyFolderPath, creating
                // that folder if needed. A path given by the caller is used as is, so its folder
                // must already exist or the open fails and is traced.
                if (infoPath == null)
                {
                    infoPath = FoldersPath.Reference.IchimokuStudyFolderPath;
                    if (!Directory.Exists(infoPath))
                    {
                        var dirInfo = Directory.CreateDirectory(infoPath);
                    }

                    infoPath = infoPath + @"\IchiMoku";
                }

                // FileMode.Create truncates any existing file, so each save replaces the previous
                // one. Any serialization error is traced only.
                using (System.IO.Stream stream = new FileStream(infoPath, FileMode.Create, FileAccess.Write))
                {
                    var formatter = new BinaryFormatter();
                    formatter.Serialize(stream, stObj);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.TraceErrorDirectly(this,
                    string.Concat("Private frmStudy~SerializeIchiMoku~", ex.Message, "~", ex.StackTrace));
            }
        }

        /// <summary>
        /// This will deserialize Ichimoku
        /// </summary>
        /// <param name="filePath"></param>
        public void DeserializeIchiMoku(string filePath)
        {
            try
            {
                // A null path selects the same default file that SerializeIchiMoku writes when
                // given a null path.
                if (filePath == null)
                {
                    filePath = FoldersPath.Reference.IchimokuStudyFolderPath + @"\IchiMoku";
                }

                if (File.Exists(filePath))
                {
                    using (System.IO.Stream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                    {
                        var bformatter = new BinaryFormatter();
                        // An empty file is skipped and nc keeps its current value. Content that is
                        // not an Ichimoku fails the cast and is only traced.
                        if (stream.Length > 0)
                        {
                            nc = (Ichimoku)bformatter.Deserialize(stream);
                        }
                    }
                }
                else
                {
                    // When the file is missing, nothing is loaded: CreateContext is called for
                    // "NewIchiMoku" with all-null arguments, and nc stays as it is.
                    this.CreateContext("NewIchiMoku", null, null, null, null);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.TraceErrorDirectly(this,
                    string.Concat("Private frmStudy~DeserializeIchiMoku~", ex.Message, "~", ex.StackTrace));
            }
        }


        /// <summary>
        /// This will create folder for user details and
        /// Save the user entered details in Bin formatter.
        /// </summary>
        public void SerializePEBand(string infoPath)
        {
            try
            {
                // Follows the same steps as SerializeIchiMoku, using the "NewPEBand" context value
                // and the PEBand file in PEBandStudyFolderPath.
                object stObj = this.GetContextValue("NewPEBand");
                if (infoPath == null)
                {
                    infoPath = FoldersPath.Reference.PEBandStudyFolderPath;
                    if (!Directory.Exists(infoPath))
                    {
                        var dirInfo = Directory.CreateDirectory(infoPath);
                    }

                    infoPath = infoPath + @"\PEBand";
                }

                using (System.IO.Stream stream = new FileStream(infoPath, FileMode.Create, FileAccess.Write))
                {
                    var formatter = new BinaryFormatter();
                    formatter.Serialize(stream, stObj);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.TraceErrorDirectly(this,
                    string.Concat("Private frmStudy~SerializePEBand~", ex.Message, "~", ex.StackTrace));
            }
        }

        /// <summary>
        /// This will deserialize PE band
        /// </summary>
        /// <param name="filePath"></param>
        public void DeserializePEBand(string filePath)
        {
            try
            {
                if (filePath == null)
                {
                    filePath = FoldersPath.Reference.PEBandStudyFolderPath + @"\PEBand";
                }

                // Mirrors DeserializeIchiMoku: a non-empty file is cast to PEBand and stored in
                // nd, and a missing file leads to CreateContext for "NewPEBand".
                if (File.Exists(filePath))
                {
                    using (System.IO.Stream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                    {
                        var bformatter = new BinaryFormatter();
                        if (stream.Length > 0)
                        {
                            nd = (PEBand)bformatter.Deserialize(stream);
                        }
                    }
                }
                else
                {
                    this.CreateContext("NewPEBand", null, null, null, null);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.TraceErrorDirectly(this,
                    string.Concat("Private frmStudy~DeserializePEBand~", ex.Message, "~", ex.StackTrace));
            }
        }

        /// <summary>
        /// This will create folder for user details and
        /// Save the user entered details in Bin formatter.
        /// </summary>
        public void SerializeLstFourStudyData(IStudy param, int index)
        {
            try
            {
                string infoPath = FoldersPath.Reference.LastStudyFolder;
                if (!Directory.Exists(infoPath))
                {
                    var dirInfo = Directory.CreateDirectory(infoPath);
                }

                // The file name is "Last", then the index, the study's short code and "4Study".
                // For example, index 2 with short code "RSI" gives LastStudyFolder\Last2RSI4Study,
                // so each index and code pair has its own file, overwritten on every save.
                infoPath = infoPath + @"\Last" + index + param.GetStudyCodeShort() + "4Study";
                using (System.IO.Stream stream = new FileStream(infoPath, FileMode.Create, FileAccess.Write))
                {
                    var formatter = new BinaryFormatter();
                    // The study object itself is written, so its runtime type must be serializable
                    // by BinaryFormatter. Otherwise the save is only traced.
                    formatter.Serialize(stream, param);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.TraceErrorDirectly(this,
                    string.Concat("Private frmStudy~SerializeLstFourStudyData~", ex.Message, "~", ex.StackTrace));
            }
        }

        /// <summary>
        /// This will deserialize last four study details
        /// </summary>
        /// <param name="studyName"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public IStudy DeSerializeLastFourStudy(string studyName, int index)
        {
            IStudy stObj = null;
            try
            {
                // studyName and "4Study" are appended directly to LastStudyFolder with no
                // separator. To match a file from SerializeLstFourStudyData, studyName must supply
                // the backslash, "Last", the index and the short code, e.g. "\Last2RSI".
                string filePath = FoldersPath.Reference.LastStudyFolder + studyName + "4Study";
                if (File.Exists(filePath))
                {
                    using (System.IO.Stream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                    {
                        var bformatter = new BinaryFormatter();
                        if (stream.Length > 0)
                        {
                            stObj = (IStudy)bformatter.Deserialize(stream);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.TraceErrorDirectly(this,
                    string.Concat("Private frmStudy~DeSerializeLastFourStudy~", ex.Message, "~", ex.StackTrace));
            }

            // Returns null when the file is missing, empty, or fails to deserialize or cast.
            return stObj;
        }


        /// <summary>
        /// This will create folder for user details and
        /// Save the user entered details in Bin formatter.
        /// </summary>
        public void SerializeRenkoParam(IStudy param)
        {
            try
            {
                string infoPath = FoldersPath.Reference.ChartRenkoParamDataFolderPath;
                if (!Directory.Exists(infoPath))
                {
                    var dirInfo = Directory.CreateDirectory(infoPath);
                }

                infoPath = infoPath + @"\Renko4RenkoStudy";

                var paramType = Constants.StudyType.Renko;

                // A new Renko study comes from StudyFactory, and only Period, BrickSize,
                // ATRLength, PrcDiff and ATR are copied from param. Nothing else on param is
                // saved.
                IStudy stObj = StudyFactory.GetStudy(paramType);

                stObj.AddStudy(StudyConstants.AddStudy.Rate);

                // Each value is read from param by reflection and cast to the target type before
                // being set. If param lacks one of these properties, GetProperty returns null, the
                // call throws, and no file is written.
                var isPeriodUpdate = stObj.GetType().UpdatePropertyValues("Period",
                    typeof(int).CastValue(param.GetType().GetProperty("Period").GetValue(param, null)));

                var isBrickSizeUpdate = stObj.GetType().UpdatePropertyValues("BrickSize",
                    typeof(string).CastValue(param.GetType().GetProperty("BrickSize").GetValue(param, null)));

                var isATRLengthUpdate = stObj.GetType().UpdatePropertyValues("ATRLength",
                    typeof(string).CastValue(param.GetType().GetProperty("ATRLength").GetValue(param, null)));

                var isPrcDiffUpdate = stObj.GetType().UpdatePropertyValues("PrcDiff",
                    typeof(float).CastValue(param.GetType().GetProperty("PrcDiff").GetValue(param, null)));

                var isATRUpdate = stObj.GetType().UpdatePropertyValues("ATR",
                    typeof(float).CastValue(param.GetType().GetProperty("ATR").GetValue(param, null)));


                // The whole file is replaced on every save and holds a single Renko study.
                using (System.IO.Stream stream = new FileStream(infoPath, FileMode.Create, FileAccess.Write))
                {
                    var formatter = new BinaryFormatter();
                    formatter.Serialize(stream, stObj);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.TraceErrorDirectly(this,
                    string.Concat("Private frmStudy~SerializeRenkoParam~", ex.Message, "~", ex.StackTrace));
            }
        }

        /// <summary>
        /// This will deserialize the saved renko parameters
        /// </summary>
        /// <returns></returns>
        public IStudy DeSerializeRenkoParam()
        {
            IStudy stObj = null;
            try
            {
                // Reads the fixed file that SerializeRenkoParam writes. A missing file returns
                // null at once, and an empty or unreadable file also ends as null.
                string filePath = FoldersPath.Reference.ChartRenkoParamDataFolderPath + @"\Renko4RenkoStudy";
                if (File.Exists(filePath))
                {
                    using (System.IO.Stream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                    {
                        var bformatter = new BinaryFormatter();
                        if (stream.Length > 0)
                        {
                            stObj = (IStudy)bformatter.Deserialize(stream);
                        }
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.TraceErrorDirectly(this,
                    string.Concat("Private frmStudy~DeSerializeRenkoParam~", ex.Message, "~", ex.StackTrace));
            }

            return stObj;
        }
        #endregion public Method

        #region Event Handling Methods

        /// <summary>
        /// These four key-press handlers all pass the event to RejectKeyPress.
        /// </summary>
        private void cmbStudy_KeyPress(object sender, KeyPressEventArgs e)
        {
            RejectKeyPress(sender, e);
        }

        private void txtNxtOne_KeyPress(object sender, KeyPressEventArgs e)
        {
            RejectKeyPress(sender, e);
        }

        private void txtNxtTwo_KeyPress(object sender, KeyPressEventArgs e)
        {
            RejectKeyPress(sender, e);
        }

        private void ms_KeyPress(object sender, KeyPressEventArgs e)
        {
            RejectKeyPress(sender, e);
        }

        /// <summary>
        /// qo acts as the check-all box: its state is copied to qp and qq, and also to qr when the
        /// study is "Pivot-0" or qn is visible. The item handlers are detached during the copy so
        /// that setting each item does not run cHKCheckAll_CheckedChange and write back into qo
        /// mid-update.
        /// </summary>
        private void cHKCheckAll_CheckedChanged(object sender, EventArgs e)
        {
            if (cmbStudy.GetValue().ToString() == "Pivot-0" || qn.Visible)
            {
                qp.CheckedChanged -= cHKCheckAll_CheckedChange;
                qq.CheckedChanged -= cHKCheckAll_CheckedChange;
                qr.CheckedChanged -= cHKCheckAll_CheckedChange;
                qp.Checked = qo.Checked;
                qq.Checked = qo.Checked;
                qr.Checked = qo.Checked;
                qp.CheckedChanged += cHKCheckAll_CheckedChange;
                qq.CheckedChanged += cHKCheckAll_CheckedChange;
                qr.CheckedChanged += cHKCheckAll_CheckedChange;
                return;
            }
            qp.CheckedChanged -= cHKCheckAll_CheckedChange;
            qq.CheckedChanged -= cHKCheckAll_CheckedChange;
            qp.Checked = qo.Checked;
            qq.Checked = qo.Checked;
            qp.CheckedChanged += cHKCheckAll_CheckedChange;
            qq.CheckedChanged += cHKCheckAll_CheckedChange;
        }

        /// <summary>
        /// Derives qo from the items (qp and qq, plus qr in the Pivot-0 or qn-visible case). All
        /// checked sets qo, all clear clears it, and a mix sets it with qo's handler detached, so a
        /// partial selection shows qo checked without pushing that state onto the items. In the
        /// first two cases qo's handler stays attached and copies back the same state the items
        /// already hold.
        /// </summary>
        private void cHKCheckAll_CheckedChange(object sender, EventArgs e)
        {
            if (cmbStudy.GetValue().ToString() == "Pivot-0" || qn.Visible)
            {
                if (qp.Checked)
                {
                    if (qq.Checked)
                    {
                        if (qr.Checked)
                        {
                            qo.Checked = true;
                            return;
                        }
                    }
                }

                if (!qp.Checked)
                {
                    if (!qq.Checked)
                    {
                        if (!qr.Checked)
                        {
                            qo.Checked = false;
                            return;
                        }
                    }
                }

                if (qp.Checked || qq.Checked || qr.Checked)
                {
                    qo.CheckedChanged -= cHKCheckAll_CheckedChanged;
                    qo.Checked = true;
                    qo.CheckedChanged += cHKCheckAll_CheckedChanged;
                }
                return;
            }
            if (qp.Checked)
            {
                if (qq.Checked)
                {
                    qo.Checked = true;
                    return;
                }
            }

            if (!qp.Checked)
            {
                if (!qq.Checked)
                {
                    qo.Checked = false;
                    return;
                }
            }

            if (qp.Checked || qq.Checked)
            {
                qo.CheckedChanged -= cHKCheckAll_CheckedChanged;
                qo.Checked = true;
                qo.CheckedChanged += cHKCheckAll_CheckedChanged;
            }
        }

        /// <summary>
        /// Lets the user pick a colour through SelectColor. For Ichimoku the colour goes straight
        /// to om. For PEBand it is stored on the ExhaustCandle param at graphInstContainer[kb] and
        /// mirrored on om, and a param of any other type fails the cast and is traced.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.Text == EditStudyType.Ichimoku.GetStringValue())
                {
                    om.BackColor = SelectColor(om.BackColor);
                }
                else if (this.Text == EditStudyType.PEBand.GetStringValue())
                {
                    ExhaustCandle exhaustCandle = (ExhaustCandle)graphContainer.graphInstContainer[kb].Param;
                    exhaustCandle.CandleColor = SelectColor(om.BackColor);
                    om.BackColor = exhaustCandle.CandleColor;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.TraceErrorDirectly(this,
                    string.Concat("Private frmStudy~btnReset_Click~", ex.Message, "~", ex.StackTrace));
            }
        }

        /// <summary>
        /// For the Pivot text, acts when the last key is fewer than 3 years past ExchangeTime.Year.
        /// The values are re-read with isSetting1InValid set, which suppresses the message box,
        /// then the year after the last key is added with 0. For example, with year 2024 a last key
        /// of 2026 adds 2027, while 2027 adds nothing. An empty nn makes Keys.Last() throw, which
        /// is traced.
        /// </summary>
        private void updateButton_Click(object sender, EventArgs e)
        {
            try
            {
                #region Handling Pivot Study Types across different Markets

                if ((Convert.ToInt32(nn.Keys.Last()) - Constants.ExchangeTime.Year < 3
                     && mx.Text == TechnicalStudy.Pivot.GetStringValue())
                    || (Convert.ToInt32(nn.Keys.Last()) - Constants.ExchangeTime.Year < 1
                        && mx.Text == TechnicalStudy.Pivot.GetStringValue()))
                {
                    nn = BindUserValueInDictionary(true);
                    nn.Add(Convert.ToInt32(nn.Keys.Last()) + 1, 0);
                    PopulatePEValues();
                    InitControls();
                }

                #endregion Handling Pivot Study Types across different Markets
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.TraceErrorDirectly(this,
                    string.Concat("Private frmStudy~updateButton_Click~", ex.Message, "~", ex.StackTrace));
            }
        }

        /// <summary>
        /// For Pivot, mt is disabled when the last key is exactly one past the financial-year end
        /// year or one past ExchangeTime.Year. For example, with an end year of 2025, a last key of
        /// 2026 disables mt and 2025 enables it. Other study texts always enable mt.
        /// </summary>
        private void InitControls()
        {
            try
            {
                int currentYear = Convert.ToInt32(Constants.ExchangeTime.GetFinancialYear(mx.Text).Split('-')[1].Trim());
                if ((Convert.ToInt32(nn.Keys.Last()) - currentYear == 1
                     && mx.Text == TechnicalStudy.Pivot.GetStringValue())
                    || (Convert.ToInt32(nn.Keys.Last()) - Constants.ExchangeTime.Year == 1
                        && mx.Text == TechnicalStudy.Pivot.GetStringValue()))
                {
                    mt.Enabled = false;
                }
                else
                {
                    mt.Enabled = true;
                }

                // The 2014 test is covered by the 2013 one, so nb is enabled for Pivot whenever
                // the first key is above 2013 and disabled otherwise. That matches how far
                // BindScaleValues can step back.
                if ((Convert.ToInt32(nn.Keys.First()) > 2014 && mx.Text == TechnicalStudy.Pivot.GetStringValue())
                    || (Convert.ToInt32(nn.Keys.First()) > 2013 && mx.Text == TechnicalStudy.Pivot.GetStringValue()))
                {
                    nb.Enabled = true;
                }
                else
                {
                    nb.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.TraceErrorDirectly(this,
                    string.Concat("Private frmStudy~InitControls~", ex.Message, "~", ex.StackTrace));
            }
        }

        /// <summary>
        /// The backward step of updateButton_Click: for Pivot with a first key above 2013, the
        /// values are re-read, the year before the first key is added with 0, and
        /// LoadPreviousPEValues and InitControls refresh the form. For example, a first key of 2015
        /// adds 2014, and stepping stops once 2013 has been added.
        /// </summary>
        private void BindScaleValues(object sender, EventArgs e)
        {
            try
            {
                #region Handling Pivot Study Types across different Markets.

                if ((Convert.ToInt32(nn.Keys.First()) > 2014
                     && mx.Text == TechnicalStudy.Pivot.GetStringValue())
                    || (Convert.ToInt32(nn.Keys.First()) > 2013
                        && mx.Text == TechnicalStudy.Pivot.GetStringValue()))
                {
                    nn = BindUserValueInDictionary(true);
                    nn.Add(Convert.ToInt32(nn.Keys.First()) - 1, 0);
                    LoadPreviousPEValues();
                    InitControls();
                }

                #endregion Handling Pivot Study Types across different Markets.
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.TraceErrorDirectly(this,
                    string.Concat("Private frmStudy~BindScaleValues~", ex.Message, "~", ex.StackTrace));
            }
        }

        #endregion Event Handling Methods
    }
}
