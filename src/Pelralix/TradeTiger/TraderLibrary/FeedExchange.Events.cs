using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Chart;

namespace Pelralix.TradeTiger.TraderLibrary
{
    /// <summary>
    /// The raisers of the exchange's events.
    /// </summary>
    public abstract partial class FeedExchange
    {
        #region WWL
        /// <summary>
        /// Each Raise method checks for subscribers and then invokes the event, so with no handlers
        /// the call does nothing. The event field is read twice, so a handler removed between the
        /// check and the call on another thread can still be hit.
        /// </summary>
        public void RaiseOnWorldIndicesCompleted(WorldIndice worldIndice)
        {
            if (OnWorldIndicesCompleted != null)
                OnWorldIndicesCompleted(this, worldIndice);
        }
        #endregion

        #region ScripMaster Version

        public void RaiseOnScripMasterVersionUpdate(Constants.ExCode code, long ver)
        {
            if (dl != null)
                dl(this, code, ver);
        }

        #endregion

        #region Market Summary(FT and MF)

        public void RaiseOnMarketSummaryCompleted(Constants.MarketSummaryType type, List<MarketSummaryData> lstSummary)
        {
            if (OnMarketSummaryCompleted != null)
                OnMarketSummaryCompleted(this, type, lstSummary);
        }

        public void RaiseOnBasicMarketSummaryCompleted(Constants.MarketSummaryType type, List<MarketSummaryData> lstSummary)
        {
            if (OnBasicMarketSummaryCompleted != null)
                OnBasicMarketSummaryCompleted(this, type, lstSummary);
        }

        public void RaiseOnMarketSummaryErrorMessge()
        {
            if (OnErrorMessage != null)
                OnErrorMessage();
        }

        public void RaiseOnDOCFCompleted(string[] data)
        {
            if (OnDOCFCompleted != null)
                OnDOCFCompleted(this, data);
        }

        #region==>advMarketSummary
        public void RaiseOnAdvMarketSummaryCompleted(String[] data)
        {
            if (OnAdvMarketSummaryCompleted != null)
                OnAdvMarketSummaryCompleted(this, data);
        }

        public void RaiseOnBasicMarketSummaryCompletedByte(string reqId, string lastUpdatedDate, List<MarketSummaryData> lstSummary)
        {
            if (OnBasicMarketSummaryCompletedByte != null)
                OnBasicMarketSummaryCompletedByte(this, reqId, lastUpdatedDate, lstSummary);

        }

        public void RaiseOnAdvMarketSummaryCompletedByte(string reqId, string lastUpdatedDate, List<object[]> liObjArray)
        {
            if (OnAdvMarketSummaryCompletedByte != null)
                OnAdvMarketSummaryCompletedByte(this, reqId, lastUpdatedDate, liObjArray);

        }

        #endregion==>endAdvMarketSummary
        #endregion

        #region RS Summary
        public void RaiseOnRelativeStrengthCompleted(string reqID, string[] data, int reqType)
        {
            if (OnRelativeStrength != null)
                OnRelativeStrength(this, data, reqID, reqType);
        }
        public void RaiseOnRsCompletedByte(string reqId, List<RSIDataSelective> lirsDataSelective, int reqType)
        {
            if (OnRelativeStrengthByte != null)
                OnRelativeStrengthByte(this, lirsDataSelective, reqId, reqType);

        }
        #endregion

        #region ATT
        public void RaiseOnAlertToTrade(string reqId, String[] data, string transCode)
        {
            if (OnAlertToTrade != null)
                OnAlertToTrade(this, data, reqId, transCode);
        }

        public void RaiseOnLoadAlertList(String[] data)
        {
            if (OnLoadAlertToList != null)
                OnLoadAlertToList(this, data);
        }
        #endregion

        #region BO
        public void RaiseOnActionWatch(ActionWatchItem aw)
        {
            if (OnActionWatch != null)
                OnActionWatch(this, aw);
        }
        #endregion

        #region MarketStatusChanged
        public void RaiseOnMarketStatusChanged(Constants.ExCode excode, String status)
        {
            if (OnMarketStatusChange != null)
                OnMarketStatusChange(this, excode, status);
        }

        #region OnMarketIndex

        public void RaiseOnMarketIndex(MarketIndex mi)
        {
            if (OnIndicesComplete != null)
                OnIndicesComplete(this, mi);
        }

        #endregion

        #region OnMarketIndexCURR
        public void RaiseOnMarketIndexCURR(MarketIndex mi)
        {
            if (OnIndicesCompleteCURR != null)
                OnIndicesCompleteCURR(this, mi);
        }
        #endregion

        #region OnADSComplete

        public void RaiseOnADSComplete(MarketADS ADS)
        {
            if (OnADSComplete != null)
                OnADSComplete(this, ADS);
        }
        #endregion

        #region OnMarketIndex

        #region==>advMarketIndex
        public void RaiseOnAdvMarketIndex(MarketIndex mi)
        {
            if (OnAdvIndicesComplete != null)
                OnAdvIndicesComplete(this, mi);
        }
        #endregion==>endAdvMarketIndex

        #endregion

        #region OnADSComplete

        #region==>advADSComplete
        public void RaiseOnAdvADSComplete(MarketADS ADS)
        {
            if (OnAdvADSComplete != null)
                OnAdvADSComplete(this, ADS);
        }
        #endregion==>endAdvADSComplete
        #endregion

        #endregion

        #region OnMarketWatch
        public void RaiseOnMarketWatch(MarketWatchVO mw)
        {
            if (OnMarketWatch != null)
                OnMarketWatch(this, mw);
        }
        public void RaiseOnMFMarketWatch(MFTick mfTick)
        {
            if (OnMFMarketWatch != null)
                OnMFMarketWatch(this, mfTick);
        }
        public void RaiseFundamentalOnMarketWatch(Fundamental e)
        {
            if (OnFundamentalonMarketWatch != null)
                OnFundamentalonMarketWatch(this, e);
        }
        #endregion

        #region OnMarketDepth
        public void RaiseOnMarketDepth(MarketDepthVO md)
        {
            if (OnMarketDepth != null)
                OnMarketDepth(this, md);
        }
        #endregion

        #region OnGraphProgress
        /// <summary>
        /// Subscriber exceptions are logged here instead of propagating into the graph worker that
        /// raised the progress.
        /// </summary>
        public void RaiseOnGraphProgress(string scrip, Constants.GraphDataType type, string percent)
        {
            try
            {
                if (OnGraphProgress != null)
                    OnGraphProgress(this, scrip, type, percent);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogPredefinedError(GeneralEvents.Reference, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        #endregion

        /// <summary>
        /// Guarded for the same reason as progress: a failing chart subscriber must not break the
        /// caller.
        /// </summary>
        public void RaiseOnSubGraphCompleted(string scrip, WinFormChartConstant.GraphType type)
        {
            try
            {
                if (OnSubGraphCompleted != null)
                    OnSubGraphCompleted(this, scrip, type);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogPredefinedError(GeneralEvents.Reference, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        #region Logger

        public void RaiseOnLogger(string msg)
        {
            if (OnLogger != null)
                OnLogger(this, msg);
        }

        #endregion

        #region ==> Master Download

        public void RaiseOnMasterProgress(string percent)
        {
            if (dk != null)
                dk(this, percent);
        }

        public void RaiseOnMasterCompleted(Char source, int count, String error)
        {
            if (OnMasterCompleted != null)
                OnMasterCompleted(this, source, count, error);
        }

        public void RaiseOnMasterCompletedFromFile(Char source, int count, String error)
        {
            if (dj != null)
                dj(this, source, count, error);
        }

        #endregion

        #region ==> LastQuote Download

        public void RaiseOnLMasterProgress(string percent)
        {
            if (dn != null)
                dn(this, percent);
        }

        public void RaiseOnLMasterCompleted(String error)
        {
            if (dm != null)
                dm(this, error);
        }
        public void RaiseOnAddInMasterWindow(MasterDateItem masterDateItem, Boolean isVisible)
        {
            if (dp != null)
                dp(this, masterDateItem, isVisible);
        }


        #endregion

        #region RaiseOnTickQueryData
        public void RaiseOnTickQueryData(TickQueryData tickQueryData)
        {
            if (dq != null)
                dq(this, tickQueryData);
        }
        #endregion

        #region Access

        public void RaiseOnLogon(String primID)
        {
            if (dr != null)
                dr(this, primID);
        }
        public void RaiseOnLogoff()
        {
            if (ds != null)
                ds(this);
        }
        public void RaiseOnInvalidLogProcess()
        {
            if (dt != null)
                dt(this);
        }
        #endregion

        #region Feed events (FeedServerExchanges subscribes to them)
        public event OnIgniteWndwOpenHandler? OnIgniteWndwOpen;
        public event OnAllDFTServerResponseCompletedHandler? OnAllDFTServerResponseCompleted;
        public event OnMCDEXPredefinedScripsHandler? OnMCDEXPredefinedScrips;
        public event OnOISRDataCompletedHandler? OnOISRDataCompleted;
        public event OnTotalOIDataCompletedHandler? OnTotalOIDataCompleted;
        public event OnHotListResponseHandler? OnHotListResponse;
        public event OnSecondaryDisconnectedHanlder? OnSecondaryDisconnected;
        public event OnOIDataUpdateHandler? OnOIDataUpdate;
        public event OnAllScripMarketWatchHandler? OnAllScripMarketWatch;
        #endregion

    }
}
