using System;
using System.Text;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;
using System.Security.Cryptography;
using DevExpress.XtraEditors.DXErrorProvider;
using Pelralix.TradeTiger.Global;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Ignite.View;
using Pelralix.TradeTiger.Ignite.ViewModel;

namespace Pelralix.TradeTiger.Ignite.Model
{
    #region DataModel
    /// <summary>
    /// class containing all the collectionsmodels required for the ignite system
    /// </summary>
    public sealed partial class IgniteBusinessObjects : IDisposable
    {
        #region Delegates
        #region Call
        /// <summary>
        /// event to notify of call log request
        /// </summary>
        /// <param name="call"></param>
        public delegate void OnProcessCallLogRequest(IgniteCallPerformanceVM call);

        /// <summary>
        /// event to notify on call log 
        /// </summary>
        /// <param name="lstCallLog"></param>
        public delegate void OnCallLogHandler(List<XltCallLogs> lstCallLog);

        /// <summary>
        /// event representing the completion of a download of calls
        /// </summary>
        /// <param name="lstCallId"></param>
        /// <param name="updateFlag"></param>
        public delegate void CallWatchDownloadCompletedargs(List<int> lstCallId, int updateFlag , int moduleId);

        /// <summary>
        /// event representing the open call watch
        /// </summary>
        public delegate void OnXltCallWatchHandler();

        /// <summary>
        /// event representing the open call watch
        /// </summary>
        public delegate void OnXltCallWatchPopUpHandler(eAccessModule type);

        /// <summary>
        /// event representing the completion of a download of hit list items
        /// </summary>
        /// <param name="lstHL"></param>
        /// <param name="lstIds"></param>
        /// <param name="updateFlag"></param>
        public delegate void CallHitListDownloadCompletedargs(List<IgniteHitList> lstHL, List<int> lstIds, int updateFlag);

        /// <summary>
        /// event representing the completion of a download of call performance
        /// </summary>
        /// <param name="pType"></param>
        public delegate void CallPerformanceDownloadCompletedargs(eAccessModule pType);

        /// <summary>
        /// event representing the opening of igniteCall popup
        /// </summary>
        /// <param name="exchange"></param>
        /// <param name="scripName"></param>
        /// <param name="igniteId"></param>
        public delegate void IgniteCallPopupInitiateArgs(String exchange, String scripName, int igniteId,eAccessModule pType);
        /// <summary>
        /// event representing the update of ignite call
        /// </summary>
        /// <param name="IgCallID"></param>
        /// <param name="updatedTime"></param>
        /// <param name="Mode"></param>
        public delegate void IgniteCallUpdate(int IgCallID, DateTime updatedTime, string Mode);

        #endregion

        #region HitList
        /// <summary>
        /// event representing the opening of igniteHitlist popup
        /// </summary>
        /// <param name="exchange"></param>
        /// <param name="scripName"></param>
        /// <param name="igniteId"></param>
        public delegate void IgniteHLPopupInitiateArgs(String exchange, String scripName, int igniteId);
        #endregion

        #region Level
        /// <summary>
        /// event representing the update of ignite level
        /// </summary>
        /// <param name="IgCallID"></param>
        /// <param name="updatedTime"></param>
        /// <param name="Mode"></param>
        public delegate void IgniteLevelUpdate(int IgCallID, DateTime updatedTime, string Mode);
        #endregion

        #region Scrip
        /// <summary>
        /// event that notifies of a scrip request event
        /// </summary>
        /// <param name="e"></param>
        /// <param name="isSubscrib"></param>
        public delegate void OnScripReqHandler(List<MarketWatchItem> e, bool isSubscrib);
        #endregion

        #region PinCall

        /// <summary>
        /// Raised with the removed hit-list item, typed as object, so handlers must cast it
        /// themselves.
        /// </summary>
        public delegate void IgniteRemoveHLItemArgs(Object removedItem);

        #endregion
        #endregion
    }
    #endregion
}
