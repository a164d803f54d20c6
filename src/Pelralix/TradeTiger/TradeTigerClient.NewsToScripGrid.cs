/*
 * Adds one public handler to the partial TradeTigerClient class that takes a tab name and a list
 * of news items; the method body and all the named regions are empty, so the file adds no state or
 * other behaviour.
 */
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
        #region TodaysEvents

        #endregion
        #region IPO-News and Events

        #region hookings


        /// <summary>
        /// Neither argument is read, so a null or empty list or any tab string has no effect on the
        /// client.
        /// </summary>
        public void NwsNEvnts_OnNewsAddInMyScripGrid(string SelectedTab, List<NewsDataStore> lst)
        {
        }
        #endregion
        #endregion
        #region Trade Performance Report


        #endregion
        #region Mentor Order Report
        #endregion
        #region Ignite

        #endregion
        #region Event Calls

        #endregion
        #region option calculator events

        #endregion 
        #region Market Watch Action
        #endregion
    }
}
