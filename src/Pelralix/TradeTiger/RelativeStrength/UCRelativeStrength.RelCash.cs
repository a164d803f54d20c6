using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using DevExpress.Xpf.Charts;

namespace Pelralix.TradeTiger.RelativeStrength
{
    public partial class UCRelativeStrength
    {
        /// <summary>
        /// Action logging sits in its own try so that a logging failure cannot stop the data
        /// request below.
        /// </summary>
        private void btnGetData_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                LogUserAction(Constants.eRSUserAction.HitGo);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(Constants.UserIdForErrorLogging, ex);
            }
            try
            {
                // The Go button is disabled before any request is built. This method never
                // re-enables it.
                MenuIsEnabled(false);

                // Cleared here and set only on the branch that asks the feed for both data sets.
                Globals.AskForCurrentDataMessageByType = false;
                LoadComboBoxData();

                if (_ETFsCodeNamelist.Any(x => x.IndexName == cmbIndexSeleted.Text.Trim()) || _ETFsCodeNamelist.Any(x => x.IndexName == cmbIndexSeleted.Text.Trim()))
                {
                    if (cmbTimePeriod.SelectedIndex == 0)//Live
                    {
                        string strIndexCode = "";
                        strIndexCode = GetIndexCodeFromName(cmbIndexSeleted.Text);
                        Globals.CurrentPositionDate(1);

                        List<RSIDataSelective> tempRSData = Globals.GetSPOutputFormat(strIndexCode);
                        List<RSIDataSelective> tempRSScripList = Globals.GetSPOutputFormat(GetScripCode());

                        // Neither the index nor the scrip has cached stored-procedure output. Both
                        // the full-scrip grid and the live market-watch data are requested, and
                        // the grid request is sent first.
                        if (tempRSData == null && tempRSScripList == null)
                        {
                            GeneralEvents.Reference.LogToFile(7);
                            Globals.AskForCurrentDataMessageByType = true;
                            string ClexInput = string.Concat(SAConstants.Header, frmOffline_Trade(Globals.GetLoadAllScripGridContainer(), Constants.eClientSide.LoadAllScrip50.ToString()));
                            UseExternalConnection(ClexInput);

                            Thread.Sleep(50);
                            string strDBLoading = BuildScripRequest(GetScripCode(), new string[] { ((int)SAConstants.FeedData.RSIScripData).ToString() });
                            string ClexInput1 = string.Concat(SAConstants.Header, frmMW_Trade(strDBLoading, "KE"));
                            UseExternalConnection(ClexInput1);
                        }

                        // Index output is missing: the scrip rows tagged with the selected index
                        // code are kept, and only the full-scrip grid is requested.
                        if (tempRSData == null)
                        {
                            GeneralEvents.Reference.LogToFile(10);
                            RSdata = tempRSScripList.Where(x => x.IndexCode == strIndexCode).ToList();
                            string ClexInput = string.Concat(SAConstants.Header, frmOffline_Trade(Globals.GetLoadAllScripGridContainer(), Constants.eClientSide.LoadAllScrip50.ToString()));
                            UseExternalConnection(ClexInput);
                        }
                        else if (tempRSScripList == null)
                        {
                            GeneralEvents.Reference.LogToFile(8);
                            RSdata = tempRSData.ToList();
                            string strDBLoading = BuildScripRequest(GetScripCode(), new string[] { ((int)SAConstants.FeedData.RSIScripData).ToString() });
                            string strMWtradeinput = string.Concat(SAConstants.Header, frmMW_Trade(strDBLoading, "KE"));
                            UseExternalConnection(strMWtradeinput);
                        }
                        else
                        {
                            // Both sets are cached, so no request is sent. RSdata holds the index
                            // rows followed by the scrip rows for the selected index, and the grid
                            // fills straight away.
                            RSdata = tempRSData.ToList();
                            RSdata.AddRange(tempRSScripList.Where(x => x.IndexCode == strIndexCode));
                            this.FillGrid_r();
                        }

                        // The previous state is saved on every live request, whether data came
                        // from cache or a request was sent. It takes the index and date from the
                        // Globals last-request values rather than from the combo boxes.
                        prevStateObj.oldAllIndex = Globals.RS_LAST_REQUEST_IDX;
                        prevStateObj.oldSelectiveIndex = GetScripCode();
                        prevStateObj.oldTimePeriod = Globals.RS_LAST_REQUEST_DATE;
                        SavePreviousState(true);
                        // Key layout: last request date, a fixed marker, last request index, an
                        // empty part, and the scrip code, joined with no separator.
                        _strIndexCode = string.Concat(new string[] { Globals.RS_LAST_REQUEST_DATE, "Global.RS*50", Globals.RS_LAST_REQUEST_IDX, "", GetScripCode() });
                    }//End of Live
                    else if (Globals.GetTradesArea() == 3)
                    {
                        Globals.ShowUSRelativeStrength(this, Constants.eRSUserAction.HitGo);
                    }
                    else
                    {
                        Globals.CurrentPositionDate(2);
                        Globals.ShowRelativeStrength(this, Constants.eRSUserAction.HitGo);
                    }
                }

                else if (sender == btnGetData || sender == btnShow)
                {
                    if (cmbTimePeriod.SelectedIndex == 0)//Live
                    {
                        string strIndexCode = "";
                        strIndexCode = GetIndexCodeFromName(cmbIndexSeleted.Text);
                        Globals.CurrentPositionDate(1);

                        // A feed request or grid fill happens only when the date check passes. The
                        // previous-state save below still runs when it fails.
                        if (Globals.IsValidDate(strIndexCode, cmbTimePeriod.Text))
                        {
                            Globals.RS_LAST_REQUEST_IDX = strIndexCode;
                            List<RSIDataSelective> tempRSData = Globals.GetSPOutputFormat(strIndexCode);
                            // Only index data is looked up on this path; scrip output is not
                            // consulted.
                            if (tempRSData == null)
                            {
                                GeneralEvents.Reference.LogToFile(19);
                                string ClexInput = string.Concat(SAConstants.Header, frmOffline_Trade(Globals.GetLoadAllScripGridContainer(), ((int)SAConstants.FeedData.RSIAllIndex).ToString()));
                                UseExternalConnection(ClexInput);
                            }
                            else
                            {
                                RSdata = tempRSData.ToList();
                                this.FillGrid_r();
                            }
                        }

                        prevStateObj.oldAllIndex = Globals.RS_LAST_REQUEST_IDX;
                        prevStateObj.oldSelectiveIndex = GetScripCode();
                        prevStateObj.oldTimePeriod = Globals.RS_LAST_REQUEST_DATE;
                        SavePreviousState(true);
                        _strIndexCode = string.Concat(new string[] { Globals.RS_LAST_REQUEST_DATE, "Global.RS*50", Globals.RS_LAST_REQUEST_IDX, "", GetScripCode() });
                    }
                    else if (Globals.GetTradesArea() == 3)
                    {
                        Globals.ShowUSRelativeStrength(this, Constants.eRSUserAction.HitGo);
                    }
                    else
                    {
                        Globals.ShowRelativeStrength(this, Constants.eRSUserAction.HitGo);
                    }
                }
                else if (Globals.GetSelectedTradeType() == 3)
                {
                    Globals.CurrentPositionDate(3);
                }
                else
                {
                    Globals.SetTradesArea(Globals.GetSelectedTradeType());
                    Globals.CurrentPositionDate(2);
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(Constants.UserIdForErrorLogging, ex);
            }
        }
        /// <summary>
        /// Points without a SeriesTag keep the chart's default drawing. With colour difference on
        /// in trade areas 1 and 3, the lists are checked in order higher, lower, between. The first
        /// list that holds the point's date sets its colour and label, and the later lists are
        /// skipped.
        /// </summary>
        private void chartControl1_CustomDrawSeriesPoint(object sender, CustomDrawSeriesPointEventArgs e)
        {
            try
            {
                bool blnHighBrushModified = false;
                var tag = e.SeriesPoint.Tag as SeriesTag;

                if (null == tag) return;

                if (_blnShowColorDifference)
                {
                    switch (Globals.GetTradesArea())
                    {
                        case 1:
                        case 3:
                            foreach (RSIDataSelective dptPoint in SC_higherRSRS100)
                            {
                                if (dptPoint.ScripName == tag.ScripName)
                                {
                                    // Green is given only to negative RLP values at or above the
                                    // threshold. Any positive RLP gets the control colour. Example
                                    // with a threshold of -5: an RLP of -3 is green, while -7 and
                                    // 2 both get the control colour.
                                    if (dptPoint.PerChange < 0)
                                    {
                                        if (dptPoint.PerChange >= _dblHigherThresholdEqualPoint)
                                        {
                                            e.SeriesPointDrawOptions.Color = Color.FromRgb(Convert.ToByte(96), Convert.ToByte(181), Convert.ToByte(56));
                                        }
                                        else
                                            e.SeriesPointDrawOptions.Color = SystemColors.ControlColor;
                                    }
                                    else
                                        e.SeriesPointDrawOptions.Color = SystemColors.ControlColor;

                                    // The label is the argument and the value with no separator
                                    // between them. Points in none of the three lists keep their
                                    // default label.
                                    e.LabelText = tag.ScripName + "" + tag.RSI.ToString() + "";
                                    blnHighBrushModified = true;
                                    break;
                                }
                            }
                            if (blnHighBrushModified) { break; }
                            //************************************************************************
                            foreach (RSIDataSelective dptPoint in SC_lowerRSRS100)
                            {
                                if (dptPoint.ScripName == tag.ScripName)
                                {
                                    e.SeriesPointDrawOptions.Color = Colors.Red;
                                    e.LabelText = tag.ScripName + "" + tag.RSI.ToString() + "";
                                    blnHighBrushModified = true;
                                    break;
                                }
                            }
                            if (blnHighBrushModified) { break; }
                            //************************************************************************
                            foreach (RSIDataSelective dptPoint in SC_HigherRSBetInd)
                            {
                                if (dptPoint.ScripName == tag.ScripName)
                                {
                                    e.SeriesPointDrawOptions.Color = Colors.Green;
                                    e.LabelText = tag.ScripName + "" + tag.RSI.ToString() + "";
                                    break;
                                }
                            }
                            break;
                        // Trade areas 0, 2 and 4 colour by scrip. The selected scrip is green and
                        // every other scrip takes the colour from the shared picker. Areas outside
                        // 0 to 4 leave both colour and label untouched.
                        case 0:
                        case 2:
                        case 4:
                            if (tag.ScripName == GetScripCode())
                            {
                                e.SeriesPointDrawOptions.Color = Colors.Green;
                            }
                            else
                            {
                                // The picker is read through RunOnUiThread, and the colour is
                                // assigned inside that callback.
                                Globals.RunOnUiThread(Globals.OthersScripColorPicker, picker => { e.SeriesPointDrawOptions.Color = picker.SelectedColor; });
                            }
                            e.LabelText = tag.ScripName + "" + tag.RSI.ToString() + "";
                            break;
                    }
                }
                else//DON'T SHOW COLOR DIFFRENCE
                {
                    // With colour difference off, all three lists are scanned with no early exit,
                    // so the last list that matches wins. A date found in several lists ends green
                    // over red over the control colour.
                    switch (Globals.GetTradesArea())
                    {
                        case 1:
                        case 3:
                            foreach (RSIDataSelective dptPoint in SC_higherRSRS100)
                            {
                                if (dptPoint.ScripName == tag.ScripName)
                                {
                                    e.SeriesPointDrawOptions.Color = SystemColors.ControlColor;
                                }
                            }
                            foreach (RSIDataSelective dptPoint in SC_lowerRSRS100)
                            {
                                if (dptPoint.ScripName == tag.ScripName)
                                {
                                    e.SeriesPointDrawOptions.Color = Colors.Red;
                                }
                            }
                            foreach (RSIDataSelective dptPoint in SC_HigherRSBetInd)
                            {
                                if (dptPoint.ScripName == tag.ScripName)
                                {
                                    e.SeriesPointDrawOptions.Color = Colors.Green;
                                }
                            }
                            // This mode labels with ActualValue instead of Value. Every point in
                            // areas 1 and 3 gets a label, even one found in no list.
                            e.LabelText = tag.ScripName + "" + tag.RSI.ToString();
                            break;
                        case 0:
                        case 2:
                        case 4:
                            if (tag.ScripName == GetScripCode())
                            {
                                e.SeriesPointDrawOptions.Color = Colors.Green;
                            }
                            else
                            {
                                Globals.RunOnUiThread(Globals.OthersScripColorPicker, picker => { e.SeriesPointDrawOptions.Color = picker.SelectedColor; });
                            }
                            e.LabelText = tag.ScripName + "" + tag.RSI.ToString();
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(Constants.UserIdForErrorLogging, ex);
            }
        }
    }
}
