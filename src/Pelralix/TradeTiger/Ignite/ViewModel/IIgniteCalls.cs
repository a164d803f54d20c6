/*
 * Declares a call-watch view model. It holds a selected call and selections for asset, trade type
 * and status, each with a settable option list, plus a get-only call collection and an update
 * visibility. Its events cover orders, popups and alerts, and the alert delegate is declared
 * alongside.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Ignite.Model;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.Ignite.ViewModel
{
    public interface IIgniteCalls 
    {
        IgniteCallWatchVM SelectedIgniteCall { get; set; }
        IgniteAssetType SelectedAsset { get; set; }
        IgniteCallTradeType SelectedTradeType { get; set; }
        IgniteDetailCallStatus SelectedCallStatus { get; set; }
        Visibility SetupdateVisib { get; }
        ObservableCollectionEx<IgniteCallWatchVM> IgniteCalls { get; }
        List<IgniteAssetType> IgniteAsset { get; set; }
        List<IgniteCallTradeType> IgniteTrade { get; set; }
        List<IgniteDetailCallStatus> IgniteCallStatus { get; set; }
        event IgniteOrderPlaceAgrs OnIgniteOrderPlace;
        event IgniteShowPopupAgrs OnIgniteShowPopup;
        event IgniteSetAlertAgrs OnIgniteSetAlert;        
        /// <summary>
        /// LoadCalls receives a list of ids and an int flag. Since the flag is not an enum, the
        /// values it accepts are defined by the implementer.
        /// </summary>
        void LoadCalls(List<int> lstIds, int updateFlag);
    }   
    
    public delegate void IgniteSetAlertAgrs(SetAlert openStatus, IgniteCallWatchVM orderInfo);
}
