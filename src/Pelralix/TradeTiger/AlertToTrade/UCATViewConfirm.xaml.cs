using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpf.Grid;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.AlertToTrade
{
    /// <summary>
    /// Interaction logic for UCATViewConfirm.xaml
    /// </summary>
    public partial class UCATViewConfirm
    {
        public UCATViewConfirm()
        {
            InitializeComponent();
            
            // The grid is bound to the shared static collection, so rows added by ProcessData
            // appear in every open instance.
            lvTradeAlert.ItemsSource = ResponseATViewConfirmation.col;
            
            // PreviewKeyDown is used so Escape closes the view even when a child control such as
            // the grid has focus.
            PreviewKeyDown += HandleEsc;
        }

        private void HandleEsc(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Escape)
                {
                    Global.GeneralEvents.Reference.CloseATViewConfirmWindow(this, "ATViewConfirm", false);
                }
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.TriggerExceptionOccurred("UCATViewConfirm HandleEsc", ex);
            }
        }

        /// <summary>
        /// Appends matching alerts to the shared collection without clearing it, so repeated calls
        /// add duplicate rows. Spl1 is a '$'-separated string with exchange at index 0 and scrip
        /// code at index 1.
        /// </summary>
        public void ProcessData(string exchangeName, string scripCode,string interval)
        {
            // Filtering runs outside the try, so an alert whose Spl1 lacks a '$' throws
            // IndexOutOfRangeException out of this method.
            List<AlertList> SerList = AlertList.SerializedAlerts.Where(ex => ex.Spl1.Split('$')[0] == exchangeName && ex.Spl1.Split('$')[1] == scripCode).ToList();
            ResponseATViewConfirmation OATViewconfirm = null;

            try
            {
                foreach (AlertList serializedAlerts in SerList)
                {
                    // Per-alert try: a malformed alert (short Spl1, bad ToolType name in Spl2) is
                    // logged and skipped, and the rest are still listed.
                    try
                    {
                        OATViewconfirm = new ResponseATViewConfirmation();

                        string[] temp = serializedAlerts.Spl1.Split('$');

                        // Concatenates Spl1 fields 2, 3 and 7 with no separator; fewer than eight
                        // fields makes this alert fail.
                        string stat = temp[2] + temp[3] + temp[7];

                        ScripMaster sm = (ScripMaster)MarketData.FetchScrip(temp[0], temp[1]);

                        // Alerts whose scrip is not in the dictionary are skipped silently,
                        // without logging.
                        if(sm == null) continue;

                        OATViewconfirm.Symbol = sm.ShortName;

                        // To check the alert is global or personal
                        if (ToolInfo.IsToolGlobalbyToolID(serializedAlerts.Id))
                        {
                            OATViewconfirm.Type = Constants.PublicAlert;
                        }
                        OATViewconfirm.Tool = serializedAlerts.IsScrip ? Constants.PersonalAlert : Constants.PublicAlert;

                        OATViewconfirm.Conditions = serializedAlerts.Ds + Constants.At + serializedAlerts.Spl;
                        DateTime? Atime = serializedAlerts.AlertTime;
                        // DateTime.MinValue is treated as "not set" and shown as an empty cell,
                        // like null.
                        if (Atime != null && Atime != DateTime.MinValue)
                        {
                            OATViewconfirm.AlertTime = serializedAlerts.AlertTime;
                        }
                        else
                        {
                            OATViewconfirm.AlertTime = null;
                        }
                        OATViewconfirm.Status = temp[1];
                        OATViewconfirm.Symbol = ((ScripMaster)MarketData.FetchScrip(temp[0], temp[1])).ShortName;
                        OATViewconfirm.StatusDesc = stat;
                        OATViewconfirm.CreatedOn = Enum.Parse(typeof(ToolType), serializedAlerts.Spl2.Split('$')[0]).ToString();
                        DateTime? TrigTime = serializedAlerts.TriggerTime;
                        if (TrigTime != null && TrigTime != DateTime.MinValue)
                        {
                            OATViewconfirm.TriggerTime = serializedAlerts.TriggerTime;
                        }
                        else
                        {
                            OATViewconfirm.TriggerTime = null;
                        }
                        OATViewconfirm.CreatedVia = serializedAlerts.CreatedBy;


                        ResponseATViewConfirmation.col.Add(OATViewconfirm);
                    }
                    catch (Exception ex)
                    {
                        Global.GeneralEvents.Reference.TriggerExceptionOccurred("UCATViewConfirm ProcessData : Error accessing alert", ex.ToString());
                    }
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                GeneralEvents.Reference.TriggerExceptionOccurred(this, "Application Closing");
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.TriggerExceptionOccurred("UCATViewConfirm ProcessData", ex.ToString());
            }

        }

        private void lvTradeAlert_CustomUnboundColumnData(object sender, GridColumnDataEventArgs e)
        {
            if (e.IsGetData)
            {
                if (e.Column.FieldName == "SlNo")
                {
                    // ListSourceRowIndex is zero-based, so the first source row shows 1; numbers
                    // follow source order, not sort order.
                    e.Value = e.ListSourceRowIndex + 1;
                }
            }
        }
    }
}
