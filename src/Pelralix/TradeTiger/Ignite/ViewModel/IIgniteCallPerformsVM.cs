/*
 * Declares a call-performance view model. It holds asset and trade-type selections drawn from
 * settable option lists, a date range, a culture and the result collection, plus events for
 * performance and order placement.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Collections.ObjectModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Ignite.Model;
using Pelralix.TradeTiger.Ignite;
using System.Globalization;
namespace Pelralix.TradeTiger.Ignite.ViewModel
{
    public interface IIgniteCallPerformsVM
    {
        IgniteAssetType SelectedAsset { get; set; }
        IgniteCallTradeType SelectedTradeType { get; set; }
        DateTime FromDate { get; set; }
        DateTime ToDate { get; set; }
        List<IgniteAssetType> IgniteAsset { get; set; }
        List<IgniteCallTradeType> IgniteTrade { get; set; }
        CultureInfo SetCultureInfo { get; }
        ObservableCollection<IgniteCallPerformanceVM> IgniteCallPers { get; set; }
        event IgniteCallPerformAgrs OnIgniteCallPerformance;
        event IgniteOrderPlaceAgrs OnIgniteOrderPlace;
        /// <summary>
        /// LoadCalls takes no arguments, so it can only act on state the implementer already holds.
        /// </summary>
        void LoadCalls();

    }

}
