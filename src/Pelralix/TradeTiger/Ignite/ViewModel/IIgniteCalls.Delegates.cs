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
    public delegate void IgniteAlertHLCloseAgrs(string ToolName);
    public delegate void IgniteAlertCloseAgrs();
    /// <summary>
    /// fromToDate carries both ends of the range in a single string, so sender and handler must
    /// agree on its format.
    /// </summary>
    public delegate void IgniteCallPerformAgrs(string fromToDate,TradeRequestTranCode transcode);
    public delegate void OnIgnitecallUpdateHandler(Tuple<IgniteCall, TradeRequestTranCode> inParams, eAccessModule pType);
    /// <summary>
    /// pType names the module that asked, so a shared handler can tell the call and level screens
    /// apart.
    /// </summary>
    public delegate void IgniteShowPopupAgrs(IIgniteCallWatchVM orderInfo, eAccessModule pType);
    public delegate void IgniteOrderPlaceAgrs(OrderInfo orderInfo);
    public delegate void IgniteOrderPlaceAgrsNew(IOrder orderInfo, Tick tick);
    public delegate void IgniteCallSaveAlertAgrs(CIgniteCallAlert igniteCallAlert);
    public delegate void IgniteCallDeleteAlertAgrs(CIgniteCallAlert igniteCallAlert);
    public delegate void IgniteHLSaveAlertAgrs(CIgniteHLAlert igniteHLAlert);
    public delegate void IgniteHLDeleteAlertAgrs(CIgniteHLAlert igniteCallAlert);
    public delegate void IgniteHLShowPopupAgrs(IIgniteHitList orderInfo);
    public delegate void IgniteHLSetAlertAgrs(SetAlert openStatus, IgniteHitListVM orderInfo);
    public delegate void OnIgniteSaveReportAgrs(object grid);
    public delegate void OnIgniteHLSaveReportAgrs(object grid, string fileName);
    /// <summary>
    /// isCarryforNextDay is passed beside the CRUD operation for the selected levels.
    /// </summary>
    public delegate void IgniteHLUpDelAgrs(CRUD e, bool isCarryforNextDay, IEnumerable<IgniteHLs> selectedHitList);
    /// <summary>
    /// The tuple carries a call and a hit list together, and the int beside them is passed on as
    /// given.
    /// </summary>
    public delegate void OnIgniteShowChart(Tuple<int, IgniteCall, IgniteHitList> tup, eAccessModule pType);
}
