using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.ServiceModel;
using System.Timers;
using System.Data;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Global;
using System.Windows.Input;
using Pelralix.TradeTiger.NewsandEventsNew;
using Pelralix.TradeTiger.ReportServices;
using System.Linq;
using Pelralix.TradeTiger.PriceAlert;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// shows the price alert pop up for the given scrip
        /// </summary>
        internal void ShowPriceAlertPopUp(string strScripCode, string strExchange, string strScripName)
        {
            try
            {
                // The pop-up is built for one scrip. Its add-to-alert and chart handlers are
                // attached before it is shown, so clicks made while it is open reach this client.
                PriceAlertPopUp alert = new PriceAlertPopUp(strScripCode, strExchange, strScripName);
                alert.OnAddToPriceAlertFromPopUP += new PriceAlertPopUp.OnAddToPriceAlertFromPopUPHandler(Alert_OnAddToPriceAlertFromPopUPHandler);
                alert.OnChartAlertFromPopUP += new PriceAlertPopUp.OnChartFromPopUPHandler(Alert_OnChartFromPopUPHandler);
                alert.Show();
                bool? response = alert.ShowDialog();
            }
            catch (Exception ex)
            {
                // Any failure while building or showing the pop-up is logged here and does not
                // reach the caller.
                ErrorLogger.LogError(ex);
            }
        }
        /// <summary>
        /// this is hooked on the event to invoke the chart that appar* when icon chart is clicked
        /// </summary>
        /// <param name="strScripCode">the scrip code of the scrip</param>
        /// <param name="strExchange">the exchange</param>
        private void Alert_OnChartFromPopUPHandler(string strScripCode, string strExchange)
        {
            // A chart opened from the alert pop-up passes only the first flag as true.
            InvokeGraph(strScripCode, strExchange, true, false, false, false);
        }

        private void Alert_OnAddToPriceAlertFromPopUPHandler(string strScripCode, string strExchange)
        {
            // Adding from the pop-up goes through the common Alert entry and is tagged with the
            // PriceAlert module.
            Alert(strScripCode, strExchange, Constants.TTModules.PriceAlert);
        }
    }
}
